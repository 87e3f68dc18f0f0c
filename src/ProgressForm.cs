/*
 * Shows a download percentage on a single bar in a fixed dialog titled by the language setting;
 * callers push each new value through progress1.
 */
using System.Windows.Forms;

namespace ZenlaLin
{
	/// <summary>
	/// Download progress of PointSettingsForm; its timer sets the bar and closes the window at 100.
	/// </summary>
	public class ProgressForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private ProgressBar progressBar1;

		public ProgressForm()
		{
			InitializeComponent();
			switch (ZenlaLin.language)
			{
				case 0:
					this.Text = "下载";
					break;
				case 1:
					this.Text = "Download";
					break;
			}
		}

		/// <summary>
		/// percent runs from 0 to 100.
		/// </summary>
		public void progress1(int percent)
		{
			// The bar keeps its default range of 0 to 100, so a value outside it throws
			// ArgumentOutOfRangeException.
			progressBar1.Value = percent;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(12, 12);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(360, 28);
			this.progressBar1.TabIndex = 0;
			// 
			// ProgressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 52);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
