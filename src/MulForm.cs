/*
 * Shows device registers in a grid with one row per repeated block and one column per parameter,
 * reads them over Modbus when the window loads, and writes a cell back to the device when it is
 * edited. Column names, register addresses, types, block count and block spacing come from
 * ParameterForm's static lists, all indexed by the same column number. Load builds the columns and
 * rows, then calls Read, which fills every cell while readchangedata is set so the edit handler
 * skips those changes. An edit parses the cell, offsets the address by row times Multioff, and
 * writes one, two or four registers by type, low word first, the same order Read decodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ZenlaLin
{
    public partial class MulForm : Form
    {
        /// <summary>
        /// True only while Read fills cells, so dataGridView1_CellValueChanged does not write the
        /// values just read back to the device.
        /// </summary>
        bool readchangedata=false;
        public MulForm()
        {
            InitializeComponent();
            Type dgvtype = dataGridView1.GetType();//双缓冲，防止表格闪烁
            // DoubleBuffered is a protected member of Control, so it is reached by reflection with
            // NonPublic and Instance flags.
            System.Reflection.PropertyInfo pi = dgvtype.GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            pi.SetValue(dataGridView1, true, null);
        }

        private void MulForm_Load(object sender, EventArgs e)
        {
            dataGridView1.Columns.Clear();
            for(int i=0;i<ParameterForm.MultiName.Count;i++)
            {
                dataGridView1.Columns.Add(ParameterForm.MultiName[i],ParameterForm.MultiName[i]);
            }
            // Rows.Add with a count throws for a count below 1, so zero blocks leaves the grid
            // with no data rows.
            if(ParameterForm.Multinum>0)
                dataGridView1.Rows.Add(ParameterForm.Multinum);
            Read();
        }
        private void MulForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ZenlaLin.MULisopen = false;
        }
        private void Read()
        {
            readchangedata = true;
            int BeginAddr = 0;
            int FinishAddr = 0;
            List<int> HAddrList=new List<int>();
            for(int i=0;i<ParameterForm.MultiAddr.Count;i++)
            {
                string[] addr = ParameterForm.MultiAddr[i].Split(new char[] { '.' });
                // The address text becomes a number by turning 'P' into '0' and joining the two
                // parts, e.g. "P12.34" gives "012" + "34" = "01234" = 1234.
                int haddr = Convert.ToInt32(addr[0].Replace('P','0') + addr[1]);
                HAddrList.Add(haddr);
            }
            // One block read covers every column: it starts at the lowest address and ends at the
            // highest.
            BeginAddr = HAddrList.Min();
            FinishAddr = HAddrList.Max();

            // The end is widened by the register width of the last listed type, not by the type at
            // the highest address; UINT and SINT add nothing.
            string type = ParameterForm.Multitype[ParameterForm.Multitype.Count - 1];
            switch (type)
            {
                case "UDINT": FinishAddr++;break;
                case "DINT": FinishAddr++; break;
                case "INT64": FinishAddr += 3; break;
                case "USINT":break;
                case "INT":break;
            }

            for(int i=0;i<ParameterForm.Multinum;i++)
            {
                Reusecommon.Reuse.modbusdelay();
                Reusecommon.Reuse.ModbusRWPriority = 2;
                // Block length is FinishAddr - BeginAddr + 1, e.g. addresses 1234 and 1236 with a
                // final UDINT read 1234..1237, four registers.
                ushort[] data = new ushort[FinishAddr - BeginAddr + 1];
                // Row i reads the same layout shifted by i * Multioff registers.
                ModbusRW.modbusRWcs.ReadRegister(Link.rc, BeginAddr + i * ParameterForm.Multioff, FinishAddr - BeginAddr + 1, data);
                Reusecommon.Reuse.ModbusRWPriority = 3;
                for (int k = 0; k < ParameterForm.MultiAddr.Count; k++)
                {
                    for (int f = 0; f < FinishAddr - BeginAddr + 1; f++)
                    {
                        // Finds the offset f of column k inside the block; multi-register types
                        // then also use the words after f.
                        if (HAddrList[k] == BeginAddr + f)
                        {
                            type = ParameterForm.Multitype[k];
                            switch (type)
                            {
                                // USINT keeps only the low byte of the register.
                                case "USINT": dataGridView1.Rows[i].Cells[k].Value = (ushort)(data[f] & 0x00FF); break;
                                // SINT reads the low byte as signed, so 0x00FF shows as -1.
                                case "SINT": dataGridView1.Rows[i].Cells[k].Value = (sbyte)(data[f] & 0x00FF); break;
                                case "UINT": dataGridView1.Rows[i].Cells[k].Value = data[f]; break;
                                // INT reads the register as signed, so 0xFFFF shows as -1.
                                case "INT": dataGridView1.Rows[i].Cells[k].Value = (short)data[f]; break;
                                case "UDINT":
                                    // The second register is the high word: words 0x0001, 0x0002
                                    // give 0x00020001 = 131073; the uint cast keeps 0xFFFF, 0xFFFF
                                    // as 4294967295.
                                    dataGridView1.Rows[i].Cells[k].Value = unchecked((uint)((data[f + 1] << 16) | data[f]));
                                    break;
                                case "DINT":
                                    // Left as int, so a set top bit shows negative: 0xFFFF, 0xFFFF
                                    // gives -1.
                                    dataGridView1.Rows[i].Cells[k].Value = (data[f + 1] << 16) | data[f];
                                    break;
                                case "INT64":
                                    // The high register pair is shifted 32 bits and the low pair
                                    // is cast to uint so it is not sign-extended; words 0,0,1,0
                                    // give 4294967296.
                                    dataGridView1.Rows[i].Cells[k].Value = ((Int64)(data[f + 3] << 16 | data[f + 2]) << 32) + (uint)(data[f + 1] << 16 | data[f]);
                                    break;
                            }
                        }
                    }
                }
            }
            readchangedata = false;
        }
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if(!readchangedata)
            {
                // Text that is not a number is not written, and the failure is reported.
                Int64 data;
                if (!Int64.TryParse(Convert.ToString(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value), out data))
                {
                    Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                    return;
                }
                // Same address parsing as Read, plus the row's block offset: base 1234, row 2,
                // Multioff 100 gives 1434.
                string[] addr = ParameterForm.MultiAddr[e.ColumnIndex].Split(new char[] { '.' });
                int haddr = Convert.ToInt32(addr[0].Replace('P', '0') + addr[1]);
                haddr += e.RowIndex * ParameterForm.Multioff;
                string type = ParameterForm.Multitype[e.ColumnIndex];
                switch (type)
                {
                    case "USINT":
                        // Only the low byte is sent, e.g. 300 writes 44.
                        int data1 = (int)(data & 0x00FF);
                        int ret = ModbusRW.modbusRWcs.WriteRegister(Link.rc, haddr, data1);
                        int num = 0;
                        // At most four retries, 10 ms apart; the failure message comes only if the
                        // last one fails too.
                        while (ret != 0)
                        {
                            Thread.Sleep(10);
                            ret = ModbusRW.modbusRWcs.WriteRegister(Link.rc, haddr, data1);
                            num++;
                            if (num > 3 && ret != 0)
                            {
                                Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                return;
                            }
                        }
                        break;
                    // The retry loop here and in every case below follows the USINT one.
                    case "SINT":
                        // The value's low byte is written, so -1 becomes 255, which Read shows as
                        // -1 again.
                        int data2 = (int)(data & 0x00FF);
                        int ret1 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, haddr, data2);
                        int num1 = 0;
                        while (ret1 != 0)
                        {
                            Thread.Sleep(10);
                            ret1 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, haddr, data2);
                            num1++;
                            if (num1 > 3 && ret1 != 0)
                            {
                                Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                return;
                            }
                        }
                        break;
                    case "UINT":
                        int data3 = (int)(data & 0xFFFF);
                        int ret2 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, haddr, data3);
                        int num2 = 0;
                        while (ret2 != 0)
                        {
                            Thread.Sleep(10);
                            ret2 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, haddr, data3);
                            num2++;
                            if (num2 > 3 && ret2 != 0)
                            {
                                Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                return;
                            }
                        }
                        break;
                    case "INT":
                        // Negative values are written in two's complement, so -1 becomes 65535.
                        int data4 = (int)(data & 0xFFFF);
                        int ret3 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, haddr, data4);
                        int num3 = 0;
                        while (ret3 != 0)
                        {
                            Thread.Sleep(10);
                            ret3 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, haddr, data4);
                            num3++;
                            if (num3 > 3 && ret3 != 0)
                            {
                                Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                return;
                            }
                        }
                        break;
                    case "UDINT":
                        short[] data5 = new short[2];
                        // Low word goes to haddr and high word to haddr + 1, e.g. 70000 = 0x11170
                        // writes 4464 then 1.
                        data5[0] = (short)(data & 0xFFFF);
                        data5[1] = (short)((data >> 16) & 0xFFFF);
                        int ret4 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, haddr, 2, data5);
                        int num4 = 0;
                        while (ret4 != 0)
                        {
                            Thread.Sleep(10);
                            ret4 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, haddr, 2, data5);
                            num4++;
                            if (num4 > 3 && ret4 != 0)
                            {
                                Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                return;
                            }
                        }
                        break;
                    case "DINT":
                        short[] data6 = new short[2];
                        // A negative value fills both words with its two's complement, so -1
                        // writes 0xFFFF twice.
                        data6[0] = (short)(data & 0xFFFF);
                        data6[1] = (short)((data >> 16) & 0xFFFF);
                        int ret5 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, haddr, 2, data6);
                        int num5 = 0;
                        while (ret5 != 0)
                        {
                            Thread.Sleep(10);
                            ret5 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, haddr, 2, data6);
                            num5++;
                            if (num5 > 3 && ret5 != 0)
                            {
                                Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                return;
                            }
                        }
                        break;
                    case "INT64":
                        short[] data7 = new short[4];
                        // Four words from lowest to highest, matching how Read rebuilds INT64 from
                        // data[f] to data[f + 3].
                        data7[0] = (short)(data & 0xFFFF);
                        data7[1] = (short)((data>>16) & 0xFFFF);
                        data7[2] = (short)((data>>32) & 0xFFFF);
                        data7[3] = (short)((data>>48) & 0xFFFF);
                        int ret6 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, haddr, 4, data7);
                        int num6 = 0;
                        while (ret6 != 0)
                        {
                            Thread.Sleep(10);
                            ret6 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, haddr, 4, data7);
                            num6++;
                            if (num6 > 3 && ret6 != 0)
                            {
                                Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                return;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes 1 to register 1546 once, without checking the result or retrying.
        /// </summary>
        private void Btn_Start_Click(object sender, EventArgs e)
        {
            ModbusRW.modbusRWcs.WriteRegister(Link.rc, 1546, 1);
        }

        /// <summary>
        /// Writes 0 to the same register 1546 as Btn_Start_Click, again without checking the
        /// result.
        /// </summary>
        private void Btn_Stop_Click(object sender, EventArgs e)
        {
            ModbusRW.modbusRWcs.WriteRegister(Link.rc, 1546, 0);
        }
    }

}
