namespace ZenlaLin
{
    partial class ZenlaLin
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.TSBtn_Connect = new System.Windows.Forms.ToolStripButton();
            this.TSBtn_Disconnect = new System.Windows.Forms.ToolStripButton();
            this.TSBtn_Read = new System.Windows.Forms.ToolStripButton();
            this.TSBtn_Save = new System.Windows.Forms.ToolStripButton();
            this.TSBtn_Multi = new System.Windows.Forms.ToolStripButton();
            this.TSBtn_Points = new System.Windows.Forms.ToolStripButton();
            this.TSBtn_Language = new System.Windows.Forms.ToolStripDropDownButton();
            this.TSMenu_Chinese = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMenu_English = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSBtn_Connect,
            this.TSBtn_Disconnect,
            this.TSBtn_Read,
            this.TSBtn_Save,
            this.TSBtn_Multi,
            this.TSBtn_Points,
            this.TSBtn_Language});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1280, 27);
            this.toolStrip1.TabIndex = 0;
            // 
            // TSBtn_Connect
            // 
            this.TSBtn_Connect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TSBtn_Connect.Name = "TSBtn_Connect";
            this.TSBtn_Connect.Click += new System.EventHandler(this.TSBtn_Connect_Click);
            // 
            // TSBtn_Disconnect
            // 
            this.TSBtn_Disconnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TSBtn_Disconnect.Name = "TSBtn_Disconnect";
            this.TSBtn_Disconnect.Click += new System.EventHandler(this.TSBtn_Disconnect_Click);
            // 
            // TSBtn_Read
            // 
            this.TSBtn_Read.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TSBtn_Read.Name = "TSBtn_Read";
            this.TSBtn_Read.Click += new System.EventHandler(this.TSBtn_Read_Click);
            // 
            // TSBtn_Save
            // 
            this.TSBtn_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TSBtn_Save.Name = "TSBtn_Save";
            this.TSBtn_Save.Click += new System.EventHandler(this.TSBtn_Save_Click);
            // 
            // TSBtn_Multi
            // 
            this.TSBtn_Multi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TSBtn_Multi.Name = "TSBtn_Multi";
            this.TSBtn_Multi.Click += new System.EventHandler(this.TSBtn_Multi_Click);
            // 
            // TSBtn_Points
            // 
            this.TSBtn_Points.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TSBtn_Points.Name = "TSBtn_Points";
            this.TSBtn_Points.Click += new System.EventHandler(this.TSBtn_Points_Click);
            // 
            // TSBtn_Language
            // 
            this.TSBtn_Language.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TSBtn_Language.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSMenu_Chinese,
            this.TSMenu_English});
            this.TSBtn_Language.Name = "TSBtn_Language";
            // 
            // TSMenu_Chinese
            // 
            this.TSMenu_Chinese.Name = "TSMenu_Chinese";
            this.TSMenu_Chinese.Text = "中文";
            this.TSMenu_Chinese.Click += new System.EventHandler(this.TSMenu_Chinese_Click);
            // 
            // TSMenu_English
            // 
            this.TSMenu_English.Name = "TSMenu_English";
            this.TSMenu_English.Text = "English";
            this.TSMenu_English.Click += new System.EventHandler(this.TSMenu_English_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1280, 773);
            this.panel1.TabIndex = 1;
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ZenlaLin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ZenlaLin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton TSBtn_Connect;
        private System.Windows.Forms.ToolStripButton TSBtn_Disconnect;
        private System.Windows.Forms.ToolStripButton TSBtn_Read;
        private System.Windows.Forms.ToolStripButton TSBtn_Save;
        private System.Windows.Forms.ToolStripButton TSBtn_Multi;
        private System.Windows.Forms.ToolStripButton TSBtn_Points;
        private System.Windows.Forms.ToolStripDropDownButton TSBtn_Language;
        private System.Windows.Forms.ToolStripMenuItem TSMenu_Chinese;
        private System.Windows.Forms.ToolStripMenuItem TSMenu_English;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Timer timer1;
    }
}
