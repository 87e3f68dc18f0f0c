namespace ZenlaLin
{
    partial class PRModeForm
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Point_data = new System.Windows.Forms.DataGridView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.Btn_JogF = new System.Windows.Forms.Button();
            this.Btn_INCF = new System.Windows.Forms.Button();
            this.Btn_INCR = new System.Windows.Forms.Button();
            this.Btn_JogR = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.Btn_ChangeInc = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.Btn_JogSpeedchange = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Btn_PointStop = new System.Windows.Forms.Button();
            this.Btn_PointRUN = new System.Windows.Forms.Button();
            this.Btn_speedover = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.Btn_Teach = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Label_ReadNumber = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.Point_data)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Point_data
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Point_data.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Point_data.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Point_data.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Point_data.DefaultCellStyle = dataGridViewCellStyle2;
            this.Point_data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Point_data.Location = new System.Drawing.Point(0, 0);
            this.Point_data.Name = "Point_data";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Point_data.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.Point_data.RowHeadersVisible = false;
            this.Point_data.RowHeadersWidth = 51;
            this.Point_data.RowTemplate.Height = 40;
            this.Point_data.Size = new System.Drawing.Size(855, 308);
            this.Point_data.TabIndex = 0;
            this.Point_data.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.Point_data_CellEndEdit);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox3);
            this.splitContainer1.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel1.Controls.Add(this.Btn_Teach);
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.Point_data);
            this.splitContainer1.Size = new System.Drawing.Size(855, 481);
            this.splitContainer1.SplitterDistance = 169;
            this.splitContainer1.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.Btn_JogF);
            this.groupBox3.Controls.Add(this.Btn_INCF);
            this.groupBox3.Controls.Add(this.Btn_INCR);
            this.groupBox3.Controls.Add(this.Btn_JogR);
            this.groupBox3.Controls.Add(this.textBox1);
            this.groupBox3.Controls.Add(this.Btn_ChangeInc);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.Btn_JogSpeedchange);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.numericUpDown2);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Location = new System.Drawing.Point(420, 11);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox3.Size = new System.Drawing.Size(377, 149);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Inching,Jog Motion";
            // 
            // Btn_JogF
            // 
            this.Btn_JogF.Location = new System.Drawing.Point(275, 98);
            this.Btn_JogF.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Btn_JogF.Name = "Btn_JogF";
            this.Btn_JogF.Size = new System.Drawing.Size(88, 50);
            this.Btn_JogF.TabIndex = 16;
            this.Btn_JogF.Text = "JOG+";
            this.Btn_JogF.UseVisualStyleBackColor = true;
            this.Btn_JogF.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_JogF_MouseDown);
            this.Btn_JogF.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_JogF_MouseUp);
            // 
            // Btn_INCF
            // 
            this.Btn_INCF.Location = new System.Drawing.Point(186, 98);
            this.Btn_INCF.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Btn_INCF.Name = "Btn_INCF";
            this.Btn_INCF.Size = new System.Drawing.Size(88, 50);
            this.Btn_INCF.TabIndex = 15;
            this.Btn_INCF.Text = "INCHING+";
            this.Btn_INCF.UseVisualStyleBackColor = true;
            this.Btn_INCF.Click += new System.EventHandler(this.Btn_INCF_Click);
            // 
            // Btn_INCR
            // 
            this.Btn_INCR.Location = new System.Drawing.Point(97, 98);
            this.Btn_INCR.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Btn_INCR.Name = "Btn_INCR";
            this.Btn_INCR.Size = new System.Drawing.Size(88, 50);
            this.Btn_INCR.TabIndex = 14;
            this.Btn_INCR.Text = "INCHING-";
            this.Btn_INCR.UseVisualStyleBackColor = true;
            this.Btn_INCR.Click += new System.EventHandler(this.Btn_INCR_Click);
            // 
            // Btn_JogR
            // 
            this.Btn_JogR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Btn_JogR.Location = new System.Drawing.Point(8, 98);
            this.Btn_JogR.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Btn_JogR.Name = "Btn_JogR";
            this.Btn_JogR.Size = new System.Drawing.Size(88, 50);
            this.Btn_JogR.TabIndex = 13;
            this.Btn_JogR.Text = "JOG-";
            this.Btn_JogR.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Btn_JogR.UseVisualStyleBackColor = true;
            this.Btn_JogR.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_JogR_MouseDown);
            this.Btn_JogR.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_JogR_MouseUp);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(147, 64);
            this.textBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(71, 25);
            this.textBox1.TabIndex = 12;
            this.textBox1.Text = "1.00";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Btn_ChangeInc
            // 
            this.Btn_ChangeInc.Location = new System.Drawing.Point(244, 57);
            this.Btn_ChangeInc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Btn_ChangeInc.Name = "Btn_ChangeInc";
            this.Btn_ChangeInc.Size = new System.Drawing.Size(75, 36);
            this.Btn_ChangeInc.TabIndex = 11;
            this.Btn_ChangeInc.Text = "Change";
            this.Btn_ChangeInc.UseVisualStyleBackColor = true;
            this.Btn_ChangeInc.Click += new System.EventHandler(this.Btn_ChangeInc_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(222, 67);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(23, 15);
            this.label6.TabIndex = 10;
            this.label6.Text = "mm";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 69);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(111, 15);
            this.label7.TabIndex = 8;
            this.label7.Text = "Inching Width";
            // 
            // Btn_JogSpeedchange
            // 
            this.Btn_JogSpeedchange.Location = new System.Drawing.Point(244, 20);
            this.Btn_JogSpeedchange.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Btn_JogSpeedchange.Name = "Btn_JogSpeedchange";
            this.Btn_JogSpeedchange.Size = new System.Drawing.Size(75, 36);
            this.Btn_JogSpeedchange.TabIndex = 7;
            this.Btn_JogSpeedchange.Text = "Change";
            this.Btn_JogSpeedchange.UseVisualStyleBackColor = true;
            this.Btn_JogSpeedchange.Click += new System.EventHandler(this.Btn_JogSpeedchange_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(222, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(15, 15);
            this.label4.TabIndex = 6;
            this.label4.Text = "%";
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new System.Drawing.Point(147, 28);
            this.numericUpDown2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(70, 25);
            this.numericUpDown2.TabIndex = 5;
            this.numericUpDown2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown2.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(37, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 15);
            this.label5.TabIndex = 4;
            this.label5.Text = "Jog Speed";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.Btn_PointStop);
            this.groupBox2.Controls.Add(this.Btn_PointRUN);
            this.groupBox2.Controls.Add(this.Btn_speedover);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.numericUpDown1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(187, 2);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Size = new System.Drawing.Size(218, 157);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Run";
            // 
            // Btn_PointStop
            // 
            this.Btn_PointStop.Location = new System.Drawing.Point(121, 98);
            this.Btn_PointStop.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Btn_PointStop.Name = "Btn_PointStop";
            this.Btn_PointStop.Size = new System.Drawing.Size(70, 50);
            this.Btn_PointStop.TabIndex = 5;
            this.Btn_PointStop.Text = "Stop";
            this.Btn_PointStop.UseVisualStyleBackColor = true;
            this.Btn_PointStop.Click += new System.EventHandler(this.Btn_PointStop_Click);
            // 
            // Btn_PointRUN
            // 
            this.Btn_PointRUN.Location = new System.Drawing.Point(24, 98);
            this.Btn_PointRUN.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Btn_PointRUN.Name = "Btn_PointRUN";
            this.Btn_PointRUN.Size = new System.Drawing.Size(70, 50);
            this.Btn_PointRUN.TabIndex = 4;
            this.Btn_PointRUN.Text = "Start";
            this.Btn_PointRUN.UseVisualStyleBackColor = true;
            this.Btn_PointRUN.Click += new System.EventHandler(this.Btn_PointRUN_Click);
            // 
            // Btn_speedover
            // 
            this.Btn_speedover.Location = new System.Drawing.Point(120, 44);
            this.Btn_speedover.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Btn_speedover.Name = "Btn_speedover";
            this.Btn_speedover.Size = new System.Drawing.Size(75, 38);
            this.Btn_speedover.TabIndex = 3;
            this.Btn_speedover.Text = "Change";
            this.Btn_speedover.UseVisualStyleBackColor = true;
            this.Btn_speedover.Click += new System.EventHandler(this.Btn_speedover_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(100, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(15, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "%";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(24, 52);
            this.numericUpDown1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(70, 25);
            this.numericUpDown1.TabIndex = 1;
            this.numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown1.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.numericUpDown1.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "Speed Override";
            // 
            // Btn_Teach
            // 
            this.Btn_Teach.Location = new System.Drawing.Point(25, 92);
            this.Btn_Teach.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Btn_Teach.Name = "Btn_Teach";
            this.Btn_Teach.Size = new System.Drawing.Size(103, 58);
            this.Btn_Teach.TabIndex = 3;
            this.Btn_Teach.Text = "TEACH";
            this.Btn_Teach.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Btn_Teach.UseVisualStyleBackColor = true;
            this.Btn_Teach.Click += new System.EventHandler(this.Btn_Teach_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Label_ReadNumber);
            this.groupBox1.Location = new System.Drawing.Point(12, 11);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(137, 66);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Run Point";
            // 
            // Label_ReadNumber
            // 
            this.Label_ReadNumber.BackColor = System.Drawing.Color.White;
            this.Label_ReadNumber.Location = new System.Drawing.Point(27, 32);
            this.Label_ReadNumber.Name = "Label_ReadNumber";
            this.Label_ReadNumber.Size = new System.Drawing.Size(89, 19);
            this.Label_ReadNumber.TabIndex = 0;
            this.Label_ReadNumber.Text = "88";
            this.Label_ReadNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column1.HeaderText = "名称";
            this.Column1.MinimumWidth = 6;
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 43;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column2.HeaderText = "值";
            this.Column2.MinimumWidth = 6;
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.Width = 28;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.HeaderText = "说明";
            this.Column3.MinimumWidth = 6;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // PRModeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(855, 481);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PRModeForm";
            this.Text = "PRModeForm";
            ((System.ComponentModel.ISupportInitialize)(this.Point_data)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.DataGridView Point_data;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button Btn_JogF;
        private System.Windows.Forms.Button Btn_INCF;
        private System.Windows.Forms.Button Btn_INCR;
        private System.Windows.Forms.Button Btn_JogR;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button Btn_ChangeInc;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button Btn_JogSpeedchange;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button Btn_PointStop;
        private System.Windows.Forms.Button Btn_PointRUN;
        private System.Windows.Forms.Button Btn_speedover;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button Btn_Teach;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Label Label_ReadNumber;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
    }
}
