namespace ZenlaLin
{
    partial class PointSettingsForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("节点0");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("节点1");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointSettingsForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.TSBtn_Save = new System.Windows.Forms.ToolStripButton();
            this.TSBtn_Open = new System.Windows.Forms.ToolStripButton();
            this.TSBtn_ReadParameter = new System.Windows.Forms.ToolStripButton();
            this.TSBtn_LoadParameter = new System.Windows.Forms.ToolStripButton();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSBtn_Save,
            this.TSBtn_Open,
            this.TSBtn_ReadParameter,
            this.TSBtn_LoadParameter});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1047, 46);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // TSBtn_Save
            // 
            this.TSBtn_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSBtn_Save.Image = global::ZenlaLin.Properties.Resources.Save_File;
            this.TSBtn_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSBtn_Save.Name = "TSBtn_Save";
            this.TSBtn_Save.Size = new System.Drawing.Size(29, 43);
            this.TSBtn_Save.Text = "Save";
            this.TSBtn_Save.Click += new System.EventHandler(this.TSBtn_Save_Click);
            // 
            // TSBtn_Open
            // 
            this.TSBtn_Open.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSBtn_Open.Image = global::ZenlaLin.Properties.Resources.Open_File;
            this.TSBtn_Open.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSBtn_Open.Name = "TSBtn_Open";
            this.TSBtn_Open.Size = new System.Drawing.Size(29, 43);
            this.TSBtn_Open.Text = "Open";
            this.TSBtn_Open.Click += new System.EventHandler(this.TSBtn_Open_Click);
            // 
            // TSBtn_ReadParameter
            // 
            this.TSBtn_ReadParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSBtn_ReadParameter.Image = global::ZenlaLin.Properties.Resources.ParaRead;
            this.TSBtn_ReadParameter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSBtn_ReadParameter.Name = "TSBtn_ReadParameter";
            this.TSBtn_ReadParameter.Size = new System.Drawing.Size(29, 43);
            this.TSBtn_ReadParameter.Text = "toolStripButton1";
            this.TSBtn_ReadParameter.Click += new System.EventHandler(this.TSBtn_ReadParameter_Click);
            // 
            // TSBtn_LoadParameter
            // 
            this.TSBtn_LoadParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TSBtn_LoadParameter.Image = global::ZenlaLin.Properties.Resources.ParaWrite;
            this.TSBtn_LoadParameter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TSBtn_LoadParameter.Name = "TSBtn_LoadParameter";
            this.TSBtn_LoadParameter.Size = new System.Drawing.Size(29, 43);
            this.TSBtn_LoadParameter.Text = "toolStripButton1";
            this.TSBtn_LoadParameter.Click += new System.EventHandler(this.TSBtn_LoadParameter_Click);
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Indent = 24;
            this.treeView1.ItemHeight = 20;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "节点0";
            treeNode1.Text = "节点0";
            treeNode2.Name = "节点1";
            treeNode2.Text = "节点1";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.treeView1.Size = new System.Drawing.Size(178, 509);
            this.treeView1.TabIndex = 1;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 555);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1047, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 16);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeView1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 46);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(178, 509);
            this.panel1.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(178, 46);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(869, 509);
            this.splitContainer1.SplitterDistance = 581;
            this.splitContainer1.TabIndex = 4;
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // PointSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1047, 577);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PointSettingsForm";
            this.Text = "任务点设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PointSettingsForm_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton TSBtn_Save;
        private System.Windows.Forms.ToolStripButton TSBtn_Open;
        private System.Windows.Forms.ToolStripButton TSBtn_ReadParameter;
        private System.Windows.Forms.ToolStripButton TSBtn_LoadParameter;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Timer timer1;
    }
}
