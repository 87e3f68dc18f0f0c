/*
 * Shows 19 motion-controller parameters in a three-column grid (name, value, explanation) and
 * moves their values to and from the controller over Modbus, starting at register 1700. The
 * parallel arrays value, datatype and addr are indexed by grid row; datatype decides whether a row
 * takes one register (UINT) or two (DINT). ReadRegister fills value from the device,
 * changelanguage fills the name and explanation columns, and editing a value cell sends it back.
 * ReadRegister only fills value; nothing in this class copies it into the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Reusecommon;

namespace ZenlaLin
{
	public class RunSettingForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイン変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Holds 19 rows, created by Formload. Column index 1 is the only editable column, because
		/// the designer marks the other two ReadOnly.
		/// </summary>
		public DataGridView dataGridView1;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn Column2;
		private DataGridViewTextBoxColumn Column3;
		/// <summary>
		/// Text of each row's value, indexed by grid row. ReadRegister writes it, and so does the
		/// edit handler. It starts as 19 nulls until the first successful read.
		/// </summary>
		public string[] value = new string[19];
		/// <summary>
		/// Register width per row: a DINT spans two consecutive registers, and a UINT spans one.
		/// The 4 DINT and 15 UINT entries add up to the 23 registers that ReadRegister reads.
		/// </summary>
		public string[] datatype = { "DINT", "DINT", "UINT", "UINT", "UINT", "UINT", "DINT", "DINT", "UINT", "UINT", "UINT", "UINT", "UINT", "UINT", "UINT", "UINT", "UINT", "UINT", "UINT" };
		/// <summary>
		/// First Modbus register of each row. Each DINT entry is 2 above the one before it, so it
		/// must stay in step with datatype.
		/// </summary>
		int[] addr = { 1700,1702,1704,1705,1706,1707,1708,1710,1712,1713,1714,1715,1716,1717,1718,1719,1720,1721,1722 };
		/// <summary>
		/// Read only by the edit handler. Nothing in this class sets it.
		/// </summary>
		public bool ischangevalue;
		public RunSettingForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
            // Must run after InitializeComponent, because it uses the grid and the columns the
            // designer creates.
            Formload();
		}
		void Formload()
		{
			// Replaces the designer's default of no wrapping, so the long explanations in column 2
			// wrap inside their row.
			dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
			dataGridView1.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			dataGridView1.Rows.Clear();
			// Exactly 19 rows, one per array entry. changelanguage and the edit handler index rows
			// 0–18 with no bounds check.
			dataGridView1.Rows.Add(19);
			for (int i = 0; i < 19; i++)
			{
				dataGridView1.Rows[i].MinimumHeight = 32;
			}

		}
        /// <summary>
        /// Writes headers, names (column 0) and explanations (column 2) in Chinese for 0 and
        /// English for 1. Any other value leaves the grid unchanged. Column 1 values are never
        /// touched, and row order must match the datatype and addr arrays.
        /// </summary>
        public void changelanguage(int language)
        {
            switch (language)
            {
                case 0:
                    dataGridView1.Columns[0].HeaderText = "名称";
                    dataGridView1.Columns[1].HeaderText = "值";
                    dataGridView1.Columns[2].HeaderText = "说明";
                    dataGridView1.Rows[0].Cells[0].Value = "负软限位";
                    dataGridView1.Rows[1].Cells[0].Value = "正软限位";
                    dataGridView1.Rows[2].Cells[0].Value = "定位结束宽度";
                    dataGridView1.Rows[3].Cells[0].Value = "推进模式";
                    dataGridView1.Rows[4].Cells[0].Value = "推进判定时间";
                    dataGridView1.Rows[5].Cells[0].Value = "推进速度";
                    dataGridView1.Rows[6].Cells[0].Value = "区域下限制值";
                    dataGridView1.Rows[7].Cells[0].Value = "区域上限值";
                    dataGridView1.Rows[8].Cells[0].Value = "速度超驰控制";
                    dataGridView1.Rows[9].Cells[0].Value = "微动速度";
                    dataGridView1.Rows[10].Cells[0].Value = "点动量";
                    dataGridView1.Rows[11].Cells[0].Value = "移动中的输出等级";
                    dataGridView1.Rows[12].Cells[0].Value = "回原点速度";
                    dataGridView1.Rows[13].Cells[0].Value = "回原方向";
                    dataGridView1.Rows[14].Cells[0].Value = "坐标极性";
                    dataGridView1.Rows[15].Cells[0].Value = "原点偏移";
                    dataGridView1.Rows[16].Cells[0].Value = "速度切换功能";
                    dataGridView1.Rows[17].Cells[0].Value = "切换速度";
                    dataGridView1.Rows[18].Cells[0].Value = "无限旋转功能";
                    dataGridView1.Rows[0].Cells[2].Value = "出厂时，控制器有效行程的设置与软极限一致。但为了避免有干扰物时发生碰撞等，请根据使用状况更改设置后使用";
                    dataGridView1.Rows[1].Cells[2].Value = "出厂时，控制器有效行程的设置与软极限一致。但为了避免有干扰物时发生碰撞等，请根据使用状况更改设置后使用";
                    dataGridView1.Rows[2].Cells[2].Value = "设置判断定位运行结束的范围，达到误差允许范围内认为已经到达目标位置.";
                    dataGridView1.Rows[3].Cells[2].Value = "推进模式";
                    dataGridView1.Rows[4].Cells[2].Value = "推进判定时间";
                    dataGridView1.Rows[5].Cells[2].Value = "设置在推进运行中的最大速度。如果输入的速度超过了推进速度，则按推进速度运行。设置在减速推进运行中减速后的推进速度。";
                    dataGridView1.Rows[6].Cells[2].Value = "区域下限制值";
                    dataGridView1.Rows[7].Cells[2].Value = "区域上限值";
                    dataGridView1.Rows[8].Cells[2].Value = "对定位运行中指定的速度进行速度超驰控制(统一调整)。";
                    dataGridView1.Rows[9].Cells[2].Value = "设置微动移动时的速度按最大速度的百分比来。";
                    dataGridView1.Rows[10].Cells[2].Value = "设置微动移动时的点动量。";
                    dataGridView1.Rows[11].Cells[2].Value = "设置输出移动中触发输出信号(MOVE)的移动速度下限值(阈值)。";
                    dataGridView1.Rows[12].Cells[2].Value ="设置回原点速度";
                    dataGridView1.Rows[13].Cells[2].Value ="返回原点的方向（保留）：";
                    dataGridView1.Rows[14].Cells[2].Value ="坐标极性";
                    dataGridView1.Rows[15].Cells[2].Value ="原点偏移量（保留）：";
                    dataGridView1.Rows[16].Cells[2].Value ="设置使速度切换功能有效或无效0-无效1-有效。";
                    dataGridView1.Rows[17].Cells[2].Value ="设置执行速度切换后的速度。将速度切换前的最高速度与此参数中设置的数值相乘得出的速度即为使用速度切换功能时的最高速度。";
                    dataGridView1.Rows[18].Cells[2].Value ="无限旋转功能";
                    break;
                case 1:
                    dataGridView1.Columns[0].HeaderText = "Name";
                    dataGridView1.Columns[1].HeaderText = "Value";
                    dataGridView1.Columns[2].HeaderText = "Explan";
                    dataGridView1.Rows[0].Cells[0].Value = "Soft limit(-)";
                    dataGridView1.Rows[1].Cells[0].Value = "Soft limit(+)";
                    dataGridView1.Rows[2].Cells[0].Value = "In_position";
                    dataGridView1.Rows[3].Cells[0].Value = "push mode";
                    dataGridView1.Rows[4].Cells[0].Value = "push jude time";
                    dataGridView1.Rows[5].Cells[0].Value = "push speed";
                    dataGridView1.Rows[6].Cells[0].Value = "zone(-)";
                    dataGridView1.Rows[7].Cells[0].Value = "zone(+)";
                    dataGridView1.Rows[8].Cells[0].Value = "speed override";
                    dataGridView1.Rows[9].Cells[0].Value = "jog speed";
                    dataGridView1.Rows[10].Cells[0].Value = "inching width";
                    dataGridView1.Rows[11].Cells[0].Value = "move output level";
                    dataGridView1.Rows[12].Cells[0].Value = "origin speed";
                    dataGridView1.Rows[13].Cells[0].Value = "origin dir";
                    dataGridView1.Rows[14].Cells[0].Value = "origin coordi";
                    dataGridView1.Rows[15].Cells[0].Value = "origin shift";
                    dataGridView1.Rows[16].Cells[0].Value = "speed switch function";
                    dataGridView1.Rows[17].Cells[0].Value = "switch speed";
                    dataGridView1.Rows[18].Cells[0].Value = "limitless rotation function";
                    dataGridView1.Rows[0].Cells[2].Value = "At the factory, the effective stroke of the controller is set in line with the soft limit. However, in order to avoid collisions in the presence of interference, please change the settings according to the usage situation before use";
                    dataGridView1.Rows[1].Cells[2].Value = "At the factory, the effective stroke of the controller is set in line with the soft limit. However, in order to avoid collisions in the presence of interference, please change the settings according to the usage situation before use";
                    dataGridView1.Rows[2].Cells[2].Value = "Set the range of judging the end of the positioning operation, and consider that the target position has been reached within the allowable error range.";
                    dataGridView1.Rows[3].Cells[2].Value = "Push mode";
                    dataGridView1.Rows[4].Cells[2].Value = "Advance decision time";
                    dataGridView1.Rows[5].Cells[2].Value = "Sets the maximum speed in the propulsion run. If the input velocity exceeds the advance speed, it runs at the advance speed. Sets the propulsion speed after deceleration during deceleration propulsion operation.";
                    dataGridView1.Rows[6].Cells[2].Value = "Limit value in the region";
                    dataGridView1.Rows[7].Cells[2].Value = "The upper limit value of the region";
                    dataGridView1.Rows[8].Cells[2].Value = "Speed override control (uniform adjustment) for the speed specified in the positioning operation.";
                    dataGridView1.Rows[9].Cells[2].Value = "Set the speed of the fretting movement as a percentage of the maximum speed.";
                    dataGridView1.Rows[10].Cells[2].Value = "Sets the amount of jog momentum when the micromotion moves.";
                    dataGridView1.Rows[11].Cells[2].Value = "Sets the lower limit of the movement speed (threshold) of the triggering output signal (MOVE) in the output movement.";
                    dataGridView1.Rows[12].Cells[2].Value = "Sets the back-to-origin speed";
                    dataGridView1.Rows[13].Cells[2].Value = "Return to the direction of origin (reserved):";
                    dataGridView1.Rows[14].Cells[2].Value = "Coordinate polarity";
                    dataGridView1.Rows[15].Cells[2].Value = "Origin Offset (Reserved):";
                    dataGridView1.Rows[16].Cells[2].Value = "Set to make the speed switch function valid or invalid 0 - invalid 1 - active.";
                    dataGridView1.Rows[17].Cells[2].Value = "Sets the speed at which the speed switch is performed. The maximum speed before speed switching is multiplied by the value set in this parameter to determine the maximum speed when the speed switching function is used.";
                    dataGridView1.Rows[18].Cells[2].Value = "Infinite spins feature";
                    break;
                default:
                    break;
            }
        }

		/// <summary>
		/// Reads the whole block in one request and decodes it into value. It does not change the
		/// grid, and it blocks the calling thread during retries.
		/// </summary>
		public void ReadRegister()
		{
			ushort[] data = new ushort[100];
			// Reads 23 registers, which covers 1700 through 1722. The 100-element buffer is larger
			// than the read needs.
			int ret = ModbusRW.modbusRWcs.ReadRegister(Link.rc, 1700, 23, data);
			int i = 0;
			// Allows up to 8 attempts in all: the first read, then reads with i = 0 to 6, each 10
			// ms apart. It stops early as soon as a read returns 0.
			while (ret != 0)
			{
				System.Threading.Thread.Sleep(10);
				ret = ModbusRW.modbusRWcs.ReadRegister(Link.rc, 1700, 23, data);
				if (i > 5)
				{
					break;
				}
				i++;
			}

			// If every attempt fails, value keeps its previous contents.
			if (ret == 0)
			{
				// j is the register cursor. It advances 1 for a UINT and 2 for a DINT, and it ends
				// at 23.
				int j = 0;
				for (int i1 = 0; i1 < 19; i1++)
				{
					switch (datatype[i1])
					{
						case "UINT":
							value[i1] = data[j].ToString();
                            j++;
							break;
						case "DINT":
							// The low word comes first. For example, data[j] = 0xFFFF and
							// data[j+1] = 0xFFFF give 0xFFFF0000 as an int (-65536) plus 65535,
							// which is -1. Likewise 0x1170 and 0x0001 give 65536 + 4464 = 70000.
							value[i1] = Convert.ToInt32((data[j + 1] << 16) + data[j]).ToString();
							j += 2;
							break;
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Sends an edited Value cell to the controller. Any exception ends it with a failure
		/// message, so a bad entry produces no write.
		/// </summary>
		private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
            try
            {
                // If the port is closed or ischangevalue is true, the edit stays only in the grid
                // and value is not updated.
                if (ModbusRW.sp.IsOpen && !ischangevalue)
                {
                    if (e.ColumnIndex == 1)
                    {
                        // value is set before conversion. A non-numeric entry therefore stays in
                        // value even though the conversion throws and nothing is sent. An emptied
                        // cell gives a null Value, which throws here.
                        value[e.RowIndex] = dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString();
                        switch (datatype[e.RowIndex])
                        {
                            case "UINT":
                                // A UINT row is queued through Reuse.AddModbusWrite rather than
                                // written directly. Convert.ToUInt16 accepts only 0–65535, so "-1"
                                // or "70000" throws and the failure message appears.
                                List<TransmitingRegisterInfo> writeList = new List<TransmitingRegisterInfo>();
                                TransmitingRegisterInfo writeInfo = new TransmitingRegisterInfo();
                                writeInfo.rc = Link.rc;
                                writeInfo.Addr = addr[e.RowIndex];
                                writeInfo.value = Convert.ToUInt16(value[e.RowIndex]);
                                writeList.Add(writeInfo);
                                Reuse.AddModbusWrite(writeList);
                                break;
                            case "DINT":
                                // Convert.ToInt32 throws on text outside the int range, which ends
                                // in the same failure message.
                                int data = Convert.ToInt32(value[e.RowIndex]);
                                short[] wData = new short[2];
                                // Splits the value into words in the same low-then-high order that
                                // ReadRegister reads. For example, 70000 becomes 4464 at addr and
                                // 1 at addr+1. -2 becomes 0xFFFE (-2 as a short) and 0xFFFF (-1).
                                wData[0] = (short)(data & 0xffff);
                                wData[1] = (short)((data >> 16) & 0xffff);
                                int k = 0;
                                // Written directly with up to 7 attempts: the first, then k = 0 to
                                // 5, with no delay between them. The loop ends when the result is
                                // 0.
                                int ret = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, addr[e.RowIndex], 2, wData);
                                while (ret != 0)
                                {
                                    ret = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, addr[e.RowIndex], 2, wData);
                                    k++;
                                    if (k > 5)
                                    {
                                        break;
                                    }
                                }
                                // Set after every DINT attempt sequence, whatever the final
                                // result.
                                Reusecommon.Reuse.ModbusRWPriority = 3;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Takes a Chinese and an English text, which mean the same thing.
                Reuse.Reportext("写入失败!", "Write failed!");
            }
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose. A finalizer call skips
			// them.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base call runs in both cases, so the form's own handle and its child controls
			// are still released.
			base.Dispose( disposing );
		}


        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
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
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 51;
            this.dataGridView1.RowTemplate.Height = 27;
            this.dataGridView1.Size = new System.Drawing.Size(800, 450);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column1.HeaderText = "Column1";
            this.Column1.MinimumWidth = 6;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 69;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column2.HeaderText = "Column2";
            this.Column2.MinimumWidth = 6;
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.Width = 69;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.HeaderText = "Column3";
            this.Column3.MinimumWidth = 6;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // RunSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "RunSettingForm";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
