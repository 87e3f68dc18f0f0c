/*
 * Lets the user choose one drive description file from the xml folder under the program's base
 * directory, and puts its full path in the static xmlpath. The constructor fills a drop-down list
 * with the file names stripped of their extension and selects the first one; the OK handler
 * rebuilds the path from the chosen name and closes with DialogResult.OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Reusecommon;

namespace ZenlaLin
{
	/// <summary>
	/// The first window: picks the drive description file from the xml folder beside the program.
	/// </summary>
	public class FirstLoadForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Full path of the chosen description file; ParameterForm loads it.
		/// </summary>
		public static string xmlpath;
		private System.ComponentModel.IContainer components = null;
		private ComboBox comboBox1;
		private Label label1;
		private Button Btn_OK;
		private string xmlfolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xml");

		public FirstLoadForm()
		{
			InitializeComponent();
			// A language other than 0 or 1 leaves the designer texts, and the designer gives the
			// label and the button none.
			switch (ZenlaLin.language)
			{
				case 0:
					this.Text = "选择驱动器";
					label1.Text = "驱动器型号";
					Btn_OK.Text = "确定";
					break;
				case 1:
					this.Text = "Select drive";
					label1.Text = "Drive model";
					Btn_OK.Text = "OK";
					break;
			}
			if (Directory.Exists(xmlfolder))
			{
				foreach (string file in Directory.GetFiles(xmlfolder, "*.xml"))
				{
					comboBox1.Items.Add(Path.GetFileNameWithoutExtension(file));
				}
			}
			if (comboBox1.Items.Count > 0)
			{
				comboBox1.SelectedIndex = 0;
			}
		}

		private void Btn_OK_Click(object sender, EventArgs e)
		{
			// A missing or empty xml folder leaves the list empty and the index at -1, so the
			// dialog stays open.
			if (comboBox1.SelectedIndex < 0)
			{
				Reuse.Reportext("请选择驱动器型号!", "Please select a drive model!");
				return;
			}
			xmlpath = Path.Combine(xmlfolder, comboBox1.SelectedItem.ToString() + ".xml");
			this.DialogResult = DialogResult.OK;
			this.Close();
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
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Btn_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 26);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(130, 22);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(220, 23);
			this.comboBox1.TabIndex = 1;
			// 
			// Btn_OK
			// 
			this.Btn_OK.Location = new System.Drawing.Point(130, 64);
			this.Btn_OK.Name = "Btn_OK";
			this.Btn_OK.Size = new System.Drawing.Size(100, 32);
			this.Btn_OK.TabIndex = 2;
			this.Btn_OK.UseVisualStyleBackColor = true;
			this.Btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
			// 
			// FirstLoadForm
			// 
			this.AcceptButton = this.Btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(380, 112);
			this.Controls.Add(this.Btn_OK);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FirstLoadForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
