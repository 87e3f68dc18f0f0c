/*
 * Edits the motion points stored in a drive's Modbus holding registers and sends jog, inching,
 * teach, run and speed-override commands. ReadRegister fills twelve parallel lists, one per point
 * field, from 63 slots of sixteen registers each. Point_data holds one point's twelve fields as
 * rows, and PrIndex names the point being edited. When a value cell finishes editing, the field is
 * written to the slot PrIndex picks, and the matching list entry is updated. 16-bit fields and
 * every button command are queued through Reusecommon.Reuse.AddModbusWrite, while 32-bit fields
 * are written directly with retries; every one of these paths first checks that ModbusRW.sp is
 * open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using System.IO.Ports;
namespace ZenlaLin
{
    public partial class PRModeForm: Form
    {
        /// <summary>
        /// Zero-based point number, used as the index into every Point_ list and to pick the
        /// register slot. The lists hold 63 entries, so valid values are 0 to 62. Btn_Teach_Click
        /// sends it plus one.
        /// </summary>
        public int PrIndex = 0;  //点列号
        /// <summary>
        /// While true, Point_data_CellEndEdit sends and caches nothing, so the grid can be changed
        /// without writing to the drive.
        /// </summary>
        public bool ischangevalue = false; //修改数值标志
        /// <summary>
        /// Static, so it is shared by every instance of the form. In this class only timer1_Tick
        /// reads it, copying it into Label_ReadNumber.
        /// </summary>
        public static int Readnumber = 0;  //实时执行位置编号
        /// <summary>
        /// InitializeComponent must run first, because DataLoad reads Point_data's columns and adds
        /// rows to it. The timer starts last. Its interval is left at the Windows Forms default of
        /// 100 ms because the designer sets none.
        /// </summary>
        public PRModeForm()
        {  
            InitializeComponent();
            DataLoad();
            timer1.Start();
        }
        /// <summary>
        /// Sets up the grid and fills every Point_ list with 63 placeholder entries: mode 1 and
        /// every other field 0. This lets indexing by PrIndex work before ReadRegister has ever
        /// run.
        /// </summary>
        private void DataLoad()
        {
            // Wrapping together with AllCells row sizing lets the long explanation text in column
            // 2 make a row taller instead of being cut off.
            Point_data.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            Point_data.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Point_data.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // Only column 0's header is set here. Columns 1 and 2 keep their designer headers
            // until Changelanguage sets all three.
            Point_data.Columns[0].HeaderText = "Name";
            // One row per point field, and the row index is the field number
            // Point_data_CellEndEdit switches on. The labels P1 to P12 stay until Changelanguage
            // renames the rows.
            Point_data.Rows.Add(12);
            for (int i = 0; i < 12; i++)
            {
                Point_data.Rows[i].Cells[0].Value ="P"+(i+1) ;
                // AllCells sizing can shrink a row to fit its text, so this keeps even one-line
                // rows at least 32 pixels high.
                Point_data.Rows[i].MinimumHeight = 32;
            }
            // 63 matches the slots ReadRegister reads: ten blocks of six points, plus three more.
            for (int i = 0; i < 63; i++)
            {
                Point_Model.Add(1);
                Point_pos.Add(0);
                Point_Vel.Add(0);
                Point_ACC.Add(0);
                Point_DEC.Add(0);
                Point_Push.Add(0);
                Point_zonef.Add(0);
                Point_zonen.Add(0);
                Point_nigpos.Add(0);
                Point_transfer.Add(0);
                Point_flag.Add(0);
                Point_Timing.Add(0);
            }
        }
        /// <summary>
        /// language 0 gives Chinese and 1 gives English; any other value changes nothing. Each call
        /// rebuilds row 0's value cell as a combo box, so the mode shown resets to "1-ABS". Setting
        /// Value in code does not raise CellEndEdit, so that reset is not written to the drive.
        /// </summary>
        public void Changelanguage(int language)
        {
            switch (language)
            {
                case 0:                    
                    Point_data.Columns[0].HeaderText = "名称";
                    Point_data.Columns[1].HeaderText = "值";
                    Point_data.Columns[2].HeaderText = "说明";
                    Point_data.Rows[0].Cells[0].Value = "电机模式";
                    Point_data.Rows[1].Cells[0].Value = "位置";
                    Point_data.Rows[2].Cells[0].Value = "速度";
                    Point_data.Rows[3].Cells[0].Value = "加速度";
                    Point_data.Rows[4].Cells[0].Value = "减速度";
                    Point_data.Rows[5].Cells[0].Value = "推进";
                    Point_data.Rows[6].Cells[0].Value = "区域（-）";
                    Point_data.Rows[7].Cells[0].Value = "区域（+）";
                    Point_data.Rows[8].Cells[0].Value = "位置邻域范围";
                    Point_data.Rows[9].Cells[0].Value = "转移";
                    Point_data.Rows[10].Cells[0].Value = "标志";
                    Point_data.Rows[11].Cells[0].Value = "定时";
                    Point_data.Rows[0].Cells[2].Value ="设置定位运行模式";
                    Point_data.Rows[1].Cells[2].Value = "设置定位运行的目标位置或移动量。 单位:0.001mm";
                    Point_data.Rows[2].Cells[2].Value = "设置定位运行的速度。单位: %";
                    Point_data.Rows[3].Cells[2].Value = "设置定位运行的加速度。单位: %";
                    Point_data.Rows[4].Cells[2].Value = "设置定位运行的减速度。 单位:%";
                    Point_data.Rows[5].Cells[2].Value ="设置推进运行时的电流限值";
                    Point_data.Rows[6].Cells[2].Value = "设置输出“单独区域输出”的范围。单位:0.001mm";
                    Point_data.Rows[7].Cells[2].Value = "设置输出“单独区域输出”的范围。单位:0.001mm";
                    Point_data.Rows[8].Cells[2].Value = "设置“位置邻域输出”的邻域范围(与目标位置的距离公差)。单位:0.001mm";
                    Point_data.Rows[9].Cells[2].Value = "设置定位结束后的下一个移动目标位置或连续运行的续接目标位置的坐标点编号。";
                    Point_data.Rows[10].Cells[2].Value =  "设置与定位运行相关的其他信息。";
                    Point_data.Rows[11].Cells[2].Value = "设置定位结束后的等待时间(延迟)。单位:ms";
                    // Mode n sits at item index n-1, and each text starts with the number that
                    // Point_data_CellEndEdit sends for it.
                    DataGridViewComboBoxCell scc = new DataGridViewComboBoxCell();
                    scc.Items.Add("1-ABS");
                    scc.Items.Add("2-INC");
                    scc.Items.Add("3-ABS_A");
                    scc.Items.Add("4-INC_A");
                    scc.Items.Add("5-ABS_P");
                    scc.Items.Add("6-INC_P");
                    scc.Items.Add("7-ABS_D");
                    scc.Items.Add("8-INC_D");
                    // Mono inserts a cell set through the indexer instead of replacing the old one; the
                    // displaced cell is dropped so the row keeps one cell per column.
                    Point_data.Rows[0].Cells[1] = scc;
                    if (Point_data.Rows[0].Cells.Count > Point_data.ColumnCount) Point_data.Rows[0].Cells.RemoveAt(2);
                    Point_data.Rows[0].Cells[1].Value = scc.Items[0].ToString();
                    Btn_Teach.Text = "示教";
                    groupBox1.Text = "运行点";
                    groupBox2.Text = "运行";
                    groupBox3.Text = "点动";
                    label2.Text = "速度超控";
                    Btn_speedover.Text = "更改";
                    Btn_PointRUN.Text = "启动";
                    Btn_PointStop.Text = "停止";
                    label5.Text = "点动速度";
                    label7.Text = "寸动长度";
                    Btn_JogSpeedchange.Text = "更改";
                    Btn_ChangeInc.Text = "更改";
                    Btn_JogR.Text = "反向点动";
                    Btn_JogF.Text = "正向点动";
                    Btn_INCR.Text = "反向寸动";
                    Btn_INCF.Text = "正向寸动";
                    break;
                case 1:                                       
                    Point_data.Columns[0].HeaderText = "Name";  
                    Point_data.Columns[1].HeaderText = "Value";
                    Point_data.Columns[2].HeaderText = "Explain";
                    Point_data.Rows[0].Cells[0].Value = "Drive Model";
                    Point_data.Rows[1].Cells[0].Value = "Pos";
                    Point_data.Rows[2].Cells[0].Value = "Vel";
                    Point_data.Rows[3].Cells[0].Value = "ACC";
                    Point_data.Rows[4].Cells[0].Value = "Dec";
                    Point_data.Rows[5].Cells[0].Value = "push";
                    Point_data.Rows[6].Cells[0].Value = "zone-";
                    Point_data.Rows[7].Cells[0].Value = "zone+";
                    Point_data.Rows[8].Cells[0].Value = "nigpos";
                    Point_data.Rows[9].Cells[0].Value = "transfer";
                    Point_data.Rows[10].Cells[0].Value = "flag";
                    Point_data.Rows[11].Cells[0].Value = "Timing";
                    Point_data.Rows[0].Cells[2].Value = "Set the targeting run mode";
                    Point_data.Rows[1].Cells[2].Value = "Set the target position or amount of movement for the positioning .Unit: 0.001mm";
                    Point_data.Rows[2].Cells[2].Value = "Set the speed at which the positioning. Unit: %";
                    Point_data.Rows[3].Cells[2].Value = "Set the acceleration of the positioning. Unit: %";
                    Point_data.Rows[4].Cells[2].Value = "Set the deceleration of the positioning. Unit: %";
                    Point_data.Rows[5].Cells[2].Value = "Set the current limit for propulsion operation";
                    Point_data.Rows[6].Cells[2].Value = "Sets the range of the output \"Individual Area Output\". Unit: 0.001mm";
                    Point_data.Rows[7].Cells[2].Value = "Sets the range of the output \"Individual Area Output\" .Unit: 0.001mm";
                    Point_data.Rows[8].Cells[2].Value = "Sets the neighborhood range (distance tolerance from the target location) for the Location Neighborhood Output. Unit: 0.001mm";
                    Point_data.Rows[9].Cells[2].Value = "Sets the coordinate point number of the next moving target position after the positioning is completed or the continuous target location that runs continuously.";
                    Point_data.Rows[10].Cells[2].Value = "Set additional information related to targeting runs";
                    Point_data.Rows[11].Cells[2].Value = "Set the wait time (delay) after the targeting ends.Unit: ms";
                    DataGridViewComboBoxCell ssc = new DataGridViewComboBoxCell();
                    ssc.Items.Add("1-ABS");
                    ssc.Items.Add("2-INC");
                    ssc.Items.Add("3-ABS_A");
                    ssc.Items.Add("4-INC_A");
                    ssc.Items.Add("5-ABS_P");
                    ssc.Items.Add("6-INC_P");
                    ssc.Items.Add("7-ABS_D");
                    ssc.Items.Add("8-INC_D");
                    Point_data.Rows[0].Cells[1] = ssc;
                    if (Point_data.Rows[0].Cells.Count > Point_data.ColumnCount) Point_data.Rows[0].Cells.RemoveAt(2);
                    Point_data.Rows[0].Cells[1].Value = ssc.Items[0].ToString();
                    Btn_Teach.Text = "Teach";
                    groupBox1.Text = "Run Point";
                    groupBox2.Text = "Run";
                    groupBox3.Text = "Inching,Jog Motion";
                    label2.Text = "Speed Override";
                    Btn_speedover.Text = "change";
                    Btn_PointRUN.Text = "Start";
                    Btn_PointStop.Text = "Stop";
                    label5.Text = "Jog Speed";
                    label7.Text = "Inching Width";
                    Btn_JogSpeedchange.Text = "change";
                    Btn_ChangeInc.Text = "change";
                    Btn_JogR.Text = "JOG-";
                    Btn_JogF.Text = "JOG+";
                    Btn_INCR.Text = "INCHING-";
                    Btn_INCF.Text = "INCHING+";
                    break;
            }
        }
        /// <summary>
        /// Parallel lists with one entry per point; index i in every list is point i. Position and
        /// both zone fields are signed 32-bit, the neighborhood range is unsigned 32-bit, and the
        /// rest are 16-bit.
        /// </summary>
        public List<ushort> Point_Model = new List<ushort>();
        public List<int> Point_pos = new List<int>();
        public List<ushort> Point_Vel = new List<ushort>();
        public List<ushort> Point_ACC = new List<ushort>();
        public List<ushort> Point_DEC = new List<ushort>();
        public List<ushort> Point_Push = new List<ushort>();
        public List<int> Point_zonef = new List<int>();
        public List<int> Point_zonen = new List<int>();
        public List<uint> Point_nigpos = new List<uint>();
        public List<ushort> Point_transfer = new List<ushort>();
        public List<ushort> Point_flag = new List<ushort>();
        public List<ushort> Point_Timing = new List<ushort>();
        /// <summary>
        /// Reads all 63 points through ModbusRW.modbusRWcs.ReadRegister. Points 0 to 59 sit in ten
        /// blocks at 2400, 2500 and so on up to 3300. Each block is read as 96 registers, six
        /// 16-register slots, and the last 4 of its 100 registers are not read. Points 60 to 62
        /// come from 48 registers at 3400. The calling thread blocks during the reads and the retry
        /// sleeps.
        /// </summary>
        public void ReadRegister()
        {
            //"  代圈类型，运行距离，速度，加速度，减速度，推进，Zone, Zone+，距离邻域，转移，标志，Delay";
            Point_Model.Clear();
            // Clearing first means a partial read leaves only the points read so far, never old
            // values mixed in with new ones.
            Point_pos.Clear();
            Point_Vel.Clear();
            Point_ACC.Clear();
            Point_DEC.Clear();
            Point_Push.Clear();
            Point_zonef.Clear();
            Point_zonen.Clear();
            Point_nigpos.Clear();
            Point_transfer.Clear();
            Point_flag.Clear();
            Point_Timing.Clear();
            // Block n starts at 2400 + n*100; for example, n = 3 reads registers 2700 to 2795.
            for (int n = 0; n < 10; n++)
            {
                ushort[] data = new ushort[96];
                int res =  ModbusRW.modbusRWcs.ReadRegister(Link.rc, 2400 + n * 100, 96, data);
                int m = 0;
                // Counting m: one first try plus at most seven retries, so eight reads and about
                // 70 ms of sleep before the loop gives up.
                while (res != 0)    //如果读取失败，则休眠10ms后再试
                {
                    Thread.Sleep(10);
                    res = ModbusRW.modbusRWcs.ReadRegister(Link.rc, 2400 + n * 100, 96, data);
                    if (m > 5) break;
                    m++;
                }
                if (res == 0)
                {
                    // Slot i starts at data[i*16]. Its offsets are: 0 mode, 1-2 position, 3 speed,
                    // 4 acceleration, 5 deceleration, 6 push, 7-8 zone-, 9-10 zone+, 11-12
                    // neighborhood range, 13 transfer, 14 flag and 15 timing. Every 32-bit value
                    // has its low word first.
                    for (int i = 0; i < 6; i++)
                    {
                        Point_Model.Add(data[i * 16 + 0]);
                        // The ushort high word is promoted to int before the shift, so a high word
                        // of 0x8000 or more gives a negative int. For example, high 0xFFFF and low
                        // 0xFFFF give -65536 + 65535 = -1.
                        Point_pos.Add((data[i * 16 + 2] << 16) + data[i * 16 + 1]);
                        Point_Vel.Add(data[i * 16 + 3]);
                        Point_ACC.Add(data[i * 16 + 4]);
                        Point_DEC.Add(data[i * 16 + 5]);
                        Point_Push.Add(data[i * 16 + 6]);
                        Point_zonef.Add((data[i * 16 + 8] << 16) + data[i * 16 + 7]);
                        Point_zonen.Add((data[i * 16 + 10] << 16) + data[i * 16 + 9]);
                        // Casting to uint before the shift keeps this field unsigned: high 0xFFFF
                        // and low 0xFFFF give 4294967295.
                        Point_nigpos.Add(((uint)data[i * 16 + 12] << 16) + data[i * 16 + 11]);
                        Point_transfer.Add(data[i * 16 + 13]);
                        Point_flag.Add(data[i * 16 + 14]);
                        Point_Timing.Add(data[i * 16 + 15]);
                    }
                }
                else
                {
                    // A block that still fails ends the read, so no later point lands at a failed
                    // block's indices; the lists then hold fewer than 63 points.
                    return;
                }
            }

            // PrIndex 60 maps in Point_data_CellEndEdit to 2400 + 10*100 = 3400, the start of this
            // read. Only the first 48 of the buffer's 96 entries are filled.
            ushort[] data2 = new ushort[96];
            int res2 = ModbusRW.modbusRWcs.ReadRegister(Link.rc, 3400, 48, data2);
            int z = 0;
            while (res2 != 0)    //如果读取失败，则休眠10ms后再试
            {
                Thread.Sleep(10);
                res2 = ModbusRW.modbusRWcs.ReadRegister(Link.rc, 3400, 48, data2);
                if (z > 5) break;
                z++;
            }
            // If this last read still fails, nothing is reported and the lists hold 60 points.
            if (res2 == 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    Point_Model.Add(data2[i * 16 + 0]);
                    Point_pos.Add((data2[i * 16 + 2] << 16) + data2[i * 16 + 1]);
                    Point_Vel.Add(data2[i * 16 + 3]);
                    Point_ACC.Add(data2[i * 16 + 4]);
                    Point_DEC.Add(data2[i * 16 + 5]);
                    Point_Push.Add(data2[i * 16 + 6]);
                    Point_zonef.Add((data2[i * 16 + 8] << 16) + data2[i * 16 + 7]);
                    Point_zonen.Add((data2[i * 16 + 10] << 16) + data2[i * 16 + 9]);
                    Point_nigpos.Add(((uint)data2[i * 16 + 12] << 16) + data2[i * 16 + 11]);
                    Point_transfer.Add(data2[i * 16 + 13]);
                    Point_flag.Add(data2[i * 16 + 14]);
                    Point_Timing.Add(data2[i * 16 + 15]);
                }
            }
        }
        #region 数据改变时的处理 
        /// <summary>
        /// Writes one field of point PrIndex back to the drive when a cell finishes editing. The
        /// row index picks the field and its register offset. Each case converts the cell text,
        /// writes it, then updates the matching Point_ list entry.
        /// </summary>
        private void Point_data_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Any conversion error ends the handler with nothing sent, the cached list unchanged
            // and a failure message. Examples are text in a numeric cell or a negative value in a
            // ushort field.
            try
            {
                // Edits in the name or explanation column are ignored, as are edits made with the
                // port closed or while ischangevalue is true. In those cases the grid keeps the
                // typed text, but nothing is sent or cached.
                if (ModbusRW.sp.IsOpen && e.ColumnIndex == 1 && ischangevalue==false)
                {
                    // Addr picks the 100-register block and Remainder the 16-register slot,
                    // mirroring ReadRegister. For example, PrIndex 8 gives block 1 and slot 2, so
                    // the slot base is 2400 + 100 + 32 = 2532. Position then goes to 2533-2534 and
                    // speed to 2535.
                    int Addr = PrIndex / 6;
                    int Remainder = PrIndex  % 6 ;
                    short[] word = new short[2];
                    Int64 temp = 0;
                    int rowindex = e.RowIndex;
                    // Rows past 11 match no case and send nothing. One such row is the grid's
                    // blank new-row line, since the designer leaves user row adding at its
                    // default.
                    switch (rowindex)
                    {
                        case 0:
                            {
                                // Combo items have the form "n-NAME", and the digits before '-'
                                // are the mode number sent: "3-ABS_A" writes 3. Items added in
                                // Changelanguage must keep that prefix.
                                string[] tmp = Point_data.Rows[0].Cells[1].Value.ToString().Split(new char[] { '-' });
                                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                                info.rc = Link.rc;
                                info.Addr = 2400 + Addr * 100 + Remainder * 16;
                                // A Value of null or text without a number before '-' throws here,
                                // before anything is queued.
                                info.value =Convert.ToInt16(tmp[0]);
                                tri.Add(info);
                                Reusecommon.Reuse.AddModbusWrite(tri);
                                // The cache is set as soon as AddModbusWrite returns; no write
                                // result is checked here.
                                Point_Model[PrIndex] = Convert.ToUInt16(tmp[0]);
                            }
                            break;
                        case 1:
                            {
                                // Position is 32 bits, so it is sent as a single two-register
                                // WriteMultipleRegister call. ModbusRWPriority is 0 during the
                                // write and 3 afterwards.
                                Reusecommon.Reuse.ModbusRWPriority = 0;
                                // Convert.ToInt32 throws on text that is not an integer or lies
                                // outside the int range. The catch then sets the priority back to
                                // 3.
                                temp = Convert.ToInt32(Point_data.Rows[1].Cells[1].Value);
                                word = new short[2];
                                // The low word goes first, matching ReadRegister. For example,
                                // 70000 (0x11170) gives word[0] = 0x1170 = 4464 and word[1] = 1.
                                // -1 gives 0xFFFF in both words and reads back as -1.
                                word[0] = (short)(temp & 0xffff);
                                word[1] = (short)((temp >> 16) & 0xffff);
                                int m = 0;
                                int result = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 2401 + Addr * 100 + Remainder * 16, 2, word);
                                // There is no sleep between tries: one write plus up to six
                                // retries. m reaches 6 on the sixth retry, and the loop breaks.
                                while (result != 0)
                                {
                                    result = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 2401 + Addr * 100 + Remainder * 16, 2, word);
                                    m++;
                                    if (m > 5) break;
                                }
                                // Point_pos changes only if a try succeeded. After seven failed
                                // tries the cache keeps its old value, and no message is shown.
                                if (result == 0)
                                {
                                     Point_pos[PrIndex] = (int)temp;
                                }
                                Reusecommon.Reuse.ModbusRWPriority = 3;
                            }
                            break;
                        case 2:
                            {
                                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                                info.rc = Link.rc;
                                info.Addr = 2403 + Addr * 100 + Remainder * 16;
                                // Convert.ToUInt16 accepts 0 to 65535. Any other value throws, and
                                // the catch at the end of the handler reports it, so nothing is
                                // queued.
                                info.value = Convert.ToUInt16(Point_data.Rows[2].Cells[1].Value);
                                tri.Add(info);
                                Reusecommon.Reuse.AddModbusWrite(tri);
                                Point_Vel[PrIndex] = Convert.ToUInt16(Point_data.Rows[2].Cells[1].Value);
                            }
                            break;
                        case 3:
                            {
                                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                                info.rc = Link.rc;
                                // Acceleration at offset 4, deceleration at 5 and push at 6 use
                                // the same queued pattern as speed.
                                info.Addr = 2404 + Addr * 100 + Remainder * 16;
                                info.value = Convert.ToUInt16(Point_data.Rows[3].Cells[1].Value);
                                tri.Add(info);
                                Reusecommon.Reuse.AddModbusWrite(tri);
                                Point_ACC[PrIndex] = Convert.ToUInt16(Point_data.Rows[3].Cells[1].Value);
                            }
                            break;
                        case 4:
                            {
                                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                                info.rc = Link.rc;
                                info.Addr = 2405 + Addr * 100 + Remainder * 16;
                                info.value = Convert.ToUInt16(Point_data.Rows[4].Cells[1].Value);
                                tri.Add(info);
                                Reusecommon.Reuse.AddModbusWrite(tri);
                                Point_DEC[PrIndex] = Convert.ToUInt16(Point_data.Rows[4].Cells[1].Value);
                            }
                            break;
                        case 5:
                            {
                                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                                info.rc = Link.rc;
                                info.Addr = 2406 + Addr * 100 + Remainder * 16;
                                info.value = Convert.ToUInt16(Point_data.Rows[5].Cells[1].Value);
                                tri.Add(info);
                                Reusecommon.Reuse.AddModbusWrite(tri);
                                Point_Push[PrIndex] = Convert.ToUInt16(Point_data.Rows[5].Cells[1].Value);
                            }
                            break;
                        case 6:
                            {
                                Reusecommon.Reuse.ModbusRWPriority = 0;
                                // zone- is a signed 32-bit field at offsets 7-8, written and
                                // retried exactly like position.
                                temp = Convert.ToInt32(Point_data.Rows[6].Cells[1].Value);
                                word = new short[2];
                                word[0] = (short)(temp & 0xffff);
                                word[1] = (short)((temp >> 16) & 0xffff);
                                int m = 0;
                                int result = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 2407 + Addr * 100 + Remainder * 16, 2, word);
                                while (result != 0)
                                {
                                    result = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 2407 + Addr * 100 + Remainder * 16, 2, word);
                                    m++;
                                    if (m > 5) break;
                                }
                                if (result == 0)
                                {
                                    Point_zonef[PrIndex] = (int)temp;
                                }
                                Reusecommon.Reuse.ModbusRWPriority = 3;
                            }
                            break;
                        case 7:
                            {
                                Reusecommon.Reuse.ModbusRWPriority = 0;
                                // zone+ is a signed 32-bit field at offsets 9-10, handled like
                                // zone-.
                                temp = Convert.ToInt32(Point_data.Rows[7].Cells[1].Value);
                                word = new short[2];
                                word[0] = (short)(temp & 0xffff);
                                word[1] = (short)((temp >> 16) & 0xffff);
                                int m = 0;
                                int result = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 2409 + Addr * 100 + Remainder * 16, 2, word);
                                while (result != 0)
                                {
                                    result = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 2409 + Addr * 100 + Remainder * 16, 2, word);
                                    m++;
                                    if (m > 5) break;
                                }
                                if (result == 0)
                                {
                                    Point_zonen[PrIndex] = (int)temp;
                                }
                                Reusecommon.Reuse.ModbusRWPriority = 3;
                            }
                            break;
                        case 8:
                            {
                                Reusecommon.Reuse.ModbusRWPriority = 0;
                                // The neighborhood range also goes through Convert.ToInt32, so
                                // values above 2147483647 throw. A negative entry is sent and
                                // cached as its uint bit pattern: -1 becomes 4294967295.
                                temp = Convert.ToInt32(Point_data.Rows[8].Cells[1].Value);
                                word = new short[2];
                                word[0] = (short)(temp & 0xffff);
                                word[1] = (short)((temp >> 16) & 0xffff);
                                int m = 0;
                                int result = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 2411 + Addr * 100 + Remainder * 16, 2, word);
                                while (result != 0)
                                {
                                    result = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 2411 + Addr * 100 + Remainder * 16, 2, word);
                                    m++;
                                    if (m > 5) break;
                                }
                                if (result == 0)
                                {
                                    Point_nigpos[PrIndex] = (uint)temp;
                                }
                                Reusecommon.Reuse.ModbusRWPriority = 3;
                            }
                            break;
                        case 9:
                            {
                                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                                info.rc = Link.rc;
                                // Transfer at offset 13, flag at 14 and timing at 15 are 16-bit
                                // values queued like speed.
                                info.Addr = 2413 + Addr * 100 + Remainder * 16;
                                info.value = Convert.ToUInt16(Point_data.Rows[9].Cells[1].Value);
                                tri.Add(info);
                                Reusecommon.Reuse.AddModbusWrite(tri);
                                Point_transfer[PrIndex] = Convert.ToUInt16(Point_data.Rows[9].Cells[1].Value);
                            }
                            break;
                        case 10:
                            {
                                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                                info.rc = Link.rc;
                                info.Addr = 2414 + Addr * 100 + Remainder * 16;
                                info.value = Convert.ToUInt16(Point_data.Rows[10].Cells[1].Value);
                                tri.Add(info);
                                Reusecommon.Reuse.AddModbusWrite(tri);
                                Point_flag[PrIndex] = Convert.ToUInt16(Point_data.Rows[10].Cells[1].Value);
                            }
                            break;
                        case 11:
                            {
                                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                                info.rc = Link.rc;
                                info.Addr = 2415 + Addr * 100 + Remainder * 16;
                                info.value = Convert.ToUInt16(Point_data.Rows[11].Cells[1].Value);
                                tri.Add(info);
                                Reusecommon.Reuse.AddModbusWrite(tri);
                                Point_Timing[PrIndex] = Convert.ToUInt16(Point_data.Rows[11].Cells[1].Value);
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // A 32-bit field may throw after taking the bus, so the bus is handed back here.
                Reusecommon.Reuse.ModbusRWPriority = 3;
                Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
            }
        }
        #endregion

        #region 示教
        /// <summary>
        /// Queues two writes in one list: the 1-based point number to 1525, then 1 to 1524. For
        /// example, PrIndex 0 sends point 1.
        /// </summary>
        private void Btn_Teach_Click(object sender, EventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo pointInfo = new Reusecommon.TransmitingRegisterInfo();
                pointInfo.rc = Link.rc;
                pointInfo.Addr = 1525;
                pointInfo.value = PrIndex + 1;
                tri.Add(pointInfo);
                Reusecommon.TransmitingRegisterInfo triggerInfo = new Reusecommon.TransmitingRegisterInfo();
                triggerInfo.rc = Link.rc;
                triggerInfo.Addr = 1524;
                triggerInfo.value = 1;
                tri.Add(triggerInfo);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }

        #endregion

        #region 速度超控
        /// <summary>
        /// The designer sets no range on numericUpDown1, so the NumericUpDown default of 0 to 100
        /// applies, with 100 as the start value. The value goes to register 1712, so 100 sends 100.
        /// </summary>
        private void Btn_speedover_Click(object sender, EventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                int tempint = Convert.ToInt16(numericUpDown1.Value);
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                info.rc = Link.rc;
                info.Addr = 1712;
                info.value = tempint;
                tri.Add(info);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }
        #endregion

        #region 点运行

        /// <summary>
        /// Start and Stop share register 1528: Start writes 1 and Stop writes 0.
        /// </summary>
        private void Btn_PointRUN_Click(object sender, EventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                info.rc = Link.rc;
                info.Addr = 1528;
                info.value = 1;
                tri.Add(info);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }

        private void Btn_PointStop_Click(object sender, EventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                info.rc = Link.rc;
                info.Addr = 1528;
                info.value = 0;
                tri.Add(info);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }

        #endregion

        #region 定时刷新
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so the label can be set directly. This
        /// only mirrors Readnumber and writes nothing to the drive.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        { 
            Label_ReadNumber.Text = Readnumber.ToString();
        }
        #endregion 

        #region 寸动
        /// <summary>
        /// Sends the jog speed to register 1713. numericUpDown2 starts at 0 because the designer
        /// sets no value for it.
        /// </summary>
        private void Btn_JogSpeedchange_Click(object sender, EventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                int tempint = Convert.ToInt16(numericUpDown2.Value);
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                info.rc = Link.rc;
                info.Addr = 1713;
                info.value = tempint;
                tri.Add(info);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }

        /// <summary>
        /// The width is typed in millimetres and sent in 0.001 mm units to register 1714.
        /// double.TryParse follows the current culture, so the decimal separator must match the
        /// system setting.
        /// </summary>
        private void Btn_ChangeInc_Click(object sender, EventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                double width;
                // A width that is not a number is reported and not sent.
                if (!double.TryParse(textBox1.Text, out width))
                {
                    Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                    return;
                }
                // Scaling by 1000 converts mm to 0.001 mm units. For example, "1.00" gives 1000,
                // and "0.0004" gives 0.4, which rounds to 0.
                int tempint = (int)Math.Round(1000 * width);
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                info.rc = Link.rc;
                info.Addr = 1714;
                info.value = tempint;
                tri.Add(info);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }

        /// <summary>
        /// Register 1523 takes the motion command: 1 JOG+, 2 JOG-, 3 INCHING+, 4 INCHING-, 0 for
        /// none. Each jog button writes its code on mouse down and 0 on mouse up, so its code is
        /// set only while the button is held.
        /// </summary>
        private void Btn_JogR_MouseDown(object sender, MouseEventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                info.rc = Link.rc;
                info.Addr = 1523;
                info.value = 2;
                tri.Add(info);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }

        /// <summary>
        /// Writes 0 to 1523 on release, ending the JOG- command set by the matching mouse-down
        /// handler.
        /// </summary>
        private void Btn_JogR_MouseUp(object sender, MouseEventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                info.rc = Link.rc;
                info.Addr = 1523;
                info.value = 0;
                tri.Add(info);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }

        /// <summary>
        /// Forward jog writes code 1, the counterpart of JOG-'s code 2.
        /// </summary>
        private void Btn_JogF_MouseDown(object sender, MouseEventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                info.rc = Link.rc;
                info.Addr = 1523;
                info.value = 1;
                tri.Add(info);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }

        private void Btn_JogF_MouseUp(object sender, MouseEventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                info.rc = Link.rc;
                info.Addr = 1523;
                info.value = 0;
                tri.Add(info);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }

        /// <summary>
        /// Inching writes its code once per click and, unlike the jog buttons, never writes 0
        /// afterwards.
        /// </summary>
        private void Btn_INCR_Click(object sender, EventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                info.rc = Link.rc;
                info.Addr = 1523;
                info.value = 4;
                tri.Add(info);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }

        /// <summary>
        /// Sends only code 3. The width in textBox1 reaches the drive only through
        /// Btn_ChangeInc_Click.
        /// </summary>
        private void Btn_INCF_Click(object sender, EventArgs e)
        {
            if (ModbusRW.sp.IsOpen)
            {
                List<Reusecommon.TransmitingRegisterInfo> tri = new List<Reusecommon.TransmitingRegisterInfo>();
                Reusecommon.TransmitingRegisterInfo info = new Reusecommon.TransmitingRegisterInfo();
                info.rc = Link.rc;
                info.Addr = 1523;
                info.value = 3;
                tri.Add(info);
                Reusecommon.Reuse.AddModbusWrite(tri);
            }
        }



        #endregion 
    }
}
