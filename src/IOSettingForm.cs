/*
 * Edits fifteen consecutive drive registers in a three-column grid of name, value and explanation.
 * The constructor builds the rows, changelanguage fills the name and explanation cells,
 * ReadRegister fetches the registers into value, and finishing an edit in the value column queues
 * one register write through Reuse.AddModbusWrite. The arrays value and addr line up with the
 * rows, so row i stands for register addr[i] and its last known text. changelanguage needs the
 * rows that Formload makes, because it indexes rows up to 14.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Reusecommon;

namespace ZenlaLin
{
	/// <summary>
	/// Borderless page listing the fifteen I/O parameters, one per grid row and one UINT register
	/// each, from 1800. Rows 0 to 9 pick the function of inputs 1 to 10 from "n-NAME" items; rows
	/// 10 to 14 take plain numbers.
	/// </summary>
	public class IOSettingForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		public DataGridView dataGridView1;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn Column2;
		private DataGridViewTextBoxColumn Column3;
		/// <summary>
		/// Plain decimal numbers, one per row; the download converts each with Convert.ToUInt16.
		/// </summary>
		public string[] value = new string[15];
		/// <summary>
		/// Register of each row, 1800 plus the row index; CellEndEdit picks the address by
		/// e.RowIndex, so this array must keep one entry per grid row.
		/// </summary>
		public int[] addr = { 1800, 1801, 1802, 1803, 1804, 1805, 1806, 1807, 1808, 1809, 1810, 1811, 1812, 1813, 1814 };
		/// <summary>
		/// While true, edits in the grid queue no writes.
		/// </summary>
		public bool ischangevalue;
		/// <summary>
		/// The items of every input row; the number before '-' is the value written.
		/// </summary>
		private string[] inputfunction = { "0-NONE", "1-SON", "2-ARST", "3-START", "4-STOP", "5-HOME", "6-PS0", "7-PS1", "8-PS2", "9-PS3", "10-PS4", "11-PS5" };

		public IOSettingForm()
		{
			InitializeComponent();
			Formload();
		}
		void Formload()
		{
			dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
			dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			dataGridView1.Rows.Clear();
			// The rows are built cell by cell before they join the grid, so rows 0 to 9 get their
			// combo cell without replacing a cell of a row already in the grid.
			for (int i = 0; i < 15; i++)
			{
				DataGridViewRow row = new DataGridViewRow();
				row.Cells.Add(new DataGridViewTextBoxCell());
				if (i < 10)
				{
					DataGridViewComboBoxCell cb = new DataGridViewComboBoxCell();
					cb.Items.AddRange(inputfunction);
					row.Cells.Add(cb);
				}
				else
				{
					row.Cells.Add(new DataGridViewTextBoxCell());
				}
				row.Cells.Add(new DataGridViewTextBoxCell());
				row.MinimumHeight = 32;
				dataGridView1.Rows.Add(row);
			}
		}
		/// <summary>
		/// 0 fills Chinese text and 1 fills English text.
		/// </summary>
		public void changelanguage(int language)
		{
			switch (language)
			{
				case 0:
					dataGridView1.Columns[0].HeaderText = "名称";
					dataGridView1.Columns[1].HeaderText = "值";
					dataGridView1.Columns[2].HeaderText = "说明";
					// Rows 0 to 9 share one explanation; the shown name counts from 1, so row 0
					// reads as input 1 function.
					for (int i = 0; i < 10; i++)
					{
						dataGridView1.Rows[i].Cells[0].Value = string.Format("输入{0}功能", i + 1);
						dataGridView1.Rows[i].Cells[2].Value = "0-无 1-伺服使能 2-报警复位 3-启动 4-停止 5-回原点 6~11-点号选择位0~5";
					}
					dataGridView1.Rows[10].Cells[0].Value = "输入滤波时间";
					dataGridView1.Rows[11].Cells[0].Value = "输入极性";
					dataGridView1.Rows[12].Cells[0].Value = "输出1功能";
					dataGridView1.Rows[13].Cells[0].Value = "输出2功能";
					dataGridView1.Rows[14].Cells[0].Value = "输出极性";
					dataGridView1.Rows[10].Cells[2].Value = "输入信号的滤波时间。单位: ms";
					dataGridView1.Rows[11].Cells[2].Value = "第n位为1时输入n+1为常闭。";
					dataGridView1.Rows[12].Cells[2].Value = "0-无 1-准备好 2-报警 3-定位完成 4-移动中";
					dataGridView1.Rows[13].Cells[2].Value = "0-无 1-准备好 2-报警 3-定位完成 4-移动中";
					dataGridView1.Rows[14].Cells[2].Value = "第n位为1时输出n+1为常闭。";
					break;
				case 1:
					dataGridView1.Columns[0].HeaderText = "Name";
					dataGridView1.Columns[1].HeaderText = "Value";
					dataGridView1.Columns[2].HeaderText = "Explan";
					for (int i = 0; i < 10; i++)
					{
						dataGridView1.Rows[i].Cells[0].Value = string.Format("Input {0} function", i + 1);
						dataGridView1.Rows[i].Cells[2].Value = "0-none 1-servo on 2-alarm reset 3-start 4-stop 5-home 6~11-point select bit 0~5";
					}
					dataGridView1.Rows[10].Cells[0].Value = "Input filter time";
					dataGridView1.Rows[11].Cells[0].Value = "Input polarity";
					dataGridView1.Rows[12].Cells[0].Value = "Output 1 function";
					dataGridView1.Rows[13].Cells[0].Value = "Output 2 function";
					dataGridView1.Rows[14].Cells[0].Value = "Output polarity";
					dataGridView1.Rows[10].Cells[2].Value = "Filter time of the input signals. Unit: ms";
					dataGridView1.Rows[11].Cells[2].Value = "Bit n set makes input n+1 normally closed.";
					dataGridView1.Rows[12].Cells[2].Value = "0-none 1-ready 2-alarm 3-in position 4-moving";
					dataGridView1.Rows[13].Cells[2].Value = "0-none 1-ready 2-alarm 3-in position 4-moving";
					dataGridView1.Rows[14].Cells[2].Value = "Bit n set makes output n+1 normally closed.";
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Reads the 15 registers from 1800 into value as decimal strings. It does not touch the
		/// grid.
		/// </summary>
		public void ReadRegister()
		{
			ushort[] data = new ushort[100];
			// Asks for 15 registers into a 100-word buffer; 0 means success.
			int ret = ModbusRW.modbusRWcs.ReadRegister(Link.rc, 1800, 15, data);
			int i = 0;
			// Retries after 10 ms sleeps; the check on i follows each call, so up to seven retries
			// run, eight calls in all, before the loop gives up.
			while (ret != 0)
			{
				System.Threading.Thread.Sleep(10);
				ret = ModbusRW.modbusRWcs.ReadRegister(Link.rc, 1800, 15, data);
				if (i > 5)
				{
					break;
				}
				i++;
			}
			// When every try fails, value keeps its earlier strings and no error is shown.
			if (ret == 0)
			{
				for (int i1 = 0; i1 < 15; i1++)
				{
					value[i1] = data[i1].ToString();
				}
			}
		}

		/// <summary>
		/// Queues an edited Value cell for the drive; a combo row writes the number before '-'.
		/// </summary>
		private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				// Only the Value column counts, and only while ModbusRW.sp is open and
				// ischangevalue is false.
				if (ModbusRW.sp.IsOpen && !ischangevalue && e.ColumnIndex == 1)
				{
					// A combo item such as "3-START" yields "3"; a plain entry such as "100" has
					// no '-' and passes whole.
					string number = dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString().Split('-')[0];
					TransmitingRegisterInfo info = new TransmitingRegisterInfo();
					info.rc = Link.rc;
					info.Addr = addr[e.RowIndex];
					// Convert.ToUInt16 throws on text that is not a number or is above 65535; the
					// catch below then drops the edit, and value stays unchanged because it is set
					// after this line. An empty cell throws earlier, on its null Value.
					info.value = Convert.ToUInt16(number);
					value[e.RowIndex] = number;
					List<TransmitingRegisterInfo> tri = new List<TransmitingRegisterInfo>();
					tri.Add(info);
					// Returns at once; the write goes out on Reuse's background thread once
					// ModbusRWPriority is 3.
					Reuse.AddModbusWrite(tri);
				}
			}
			catch (Exception)
			{
			}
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
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Column1,
			this.Column2,
			this.Column3});
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(0, 0);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.RowTemplate.Height = 27;
			this.dataGridView1.Size = new System.Drawing.Size(800, 450);
			this.dataGridView1.TabIndex = 0;
			this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
			// 
			// Column1
			// 
			this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.Column1.HeaderText = "Column1";
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// Column2
			// 
			this.Column2.HeaderText = "Column2";
			this.Column2.Name = "Column2";
			this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.Column2.Width = 120;
			// 
			// Column3
			// 
			this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Column3.HeaderText = "Column3";
			this.Column3.Name = "Column3";
			this.Column3.ReadOnly = true;
			this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// IOSettingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 450);
			this.Controls.Add(this.dataGridView1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "IOSettingForm";
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
