/*
 * Shows the progress of a read. Another thread sets the static percent and errortext, and a 200 ms
 * timer started in the constructor copies them into the bar and the text box. Closing the window
 * clears formisopen and ZenlaLin.readbtnisopen.
 */
using System;
using System.Windows.Forms;

namespace ZenlaLin
{
	/// <summary>
	/// Progress of ParameterForm's full read. The read thread writes percent and errortext; the
	/// timer copies them to the bar and the text box. Closing the window stops the read between
	/// groups.
	/// </summary>
	public class LoadandSendprogressForm : System.Windows.Forms.Form
	{
		public static int percent;
		public static string errortext;
		public static bool formisopen;
		private System.ComponentModel.IContainer components = null;
		private ProgressBar progressBar1;
		private TextBox textBox1;
		private Timer timer1;

		public LoadandSendprogressForm()
		{
			InitializeComponent();
			switch (ZenlaLin.language)
			{
				case 0:
					this.Text = "读取参数";
					break;
				case 1:
					this.Text = "Read parameters";
					break;
			}
			timer1.Start();
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// Clamps to the bar's default range of 0 to 100, so 130 shows as 100 and -5 as 0
			// instead of throwing.
			progressBar1.Value = Math.Max(0, Math.Min(100, percent));
			if (textBox1.Text != errortext)
			{
				textBox1.Text = errortext;
			}
		}

		private void LoadandSendprogressForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Both flags are reset on every close, whether the user or code closes the window.
			formisopen = false;
			ZenlaLin.readbtnisopen = false;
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
			this.components = new System.ComponentModel.Container();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(12, 12);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(460, 28);
			this.progressBar1.TabIndex = 0;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(12, 50);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(460, 120);
			this.textBox1.TabIndex = 1;
			// 
			// timer1
			// 
			this.timer1.Interval = 200;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// LoadandSendprogressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 182);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoadandSendprogressForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LoadandSendprogressForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
