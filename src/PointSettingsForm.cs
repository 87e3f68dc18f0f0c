/*
 * Edits and transfers a drive's parameter set through three embedded child forms: per-point PR
 * data for 63 points, run parameters and I/O parameters. A tree on the left picks which child form
 * fills the right-hand panel, and ShowData copies the values held in the child forms' arrays into
 * their grids. Each child's ReadRegister fills those arrays from the drive, and readconfig fills
 * them from a .par text file. The arrays are sent back either to that file or, on a worker thread,
 * to Modbus holding registers, with the worker reporting progress through the static pri field
 * that a UI timer polls to drive a ProgressForm. Every direct Modbus exchange here is bracketed by
 * Reuse.modbusdelay, ModbusRWPriority = 0 and then ModbusRWPriority = 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Reusecommon;
using System.IO;
using System.Threading;
namespace ZenlaLin
{
    public partial class PointSettingsForm : Form
    {
        /// <summary>
        /// The three child forms are created with this form and live as long as it. FormLoad embeds
        /// them, and their public arrays (Point_*, value, addr, datatype) are the data that
        /// reading, showing, saving, opening and downloading all share.
        /// </summary>
        PRModeForm prmodeform = new PRModeForm();
        RunSettingForm runSettingForm = new RunSettingForm();
        IOSettingForm iOSettingForm = new IOSettingForm();
        /// <summary>
        /// Cleared when this form closes; nothing in this class sets it to true.
        /// </summary>
        public static bool PointSettingsIsopen;
        /// <summary>
        /// Replaced by a new instance on each download, because the timer closes the previous one
        /// when a download completes.
        /// </summary>
        ProgressForm progress = new ProgressForm();
        /// <summary>
        /// Download progress step, written by the worker thread and read by timer1_Tick. It is 0–9
        /// while the ten PR blocks are written, 11 after the last PR group, and 12 when the
        /// download is done or has failed. The timer shows pri*100/12 percent and closes the
        /// progress window at 12.
        /// </summary>
        public static int pri;
        /// <summary>
        /// Set when a download starts and cleared by the timer once pri reaches 12; while it is
        /// false, ticks do nothing.
        /// </summary>
        bool isloadopen = false;
        /// <summary>
        /// The tree must exist before FormLoad selects its first child and before ChangeLanguage
        /// renames nodes by position. If the serial port is already open, the child forms are
        /// filled from the drive at once; otherwise their arrays wait for Read or Open.
        /// </summary>
        public PointSettingsForm()
        {
            InitializeComponent();
            TreeviewLoad();
            FormLoad();
            timer1.Start();
            ChangeLanguage(ZenlaLin.language);
            if(ModbusRW.sp.IsOpen)
            {
                Reuse.modbusdelay();
                // Priority 0 is held only for the three ReadRegister calls and is set back to 3
                // after them.
                Reusecommon.Reuse.ModbusRWPriority = 0;
                prmodeform.ReadRegister();
                runSettingForm.ReadRegister();
                iOSettingForm.ReadRegister();
                Reusecommon.Reuse.ModbusRWPriority = 3;
            }
        }

        private void PointSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            PointSettingsIsopen = false;
        }
        #region//树形菜单的加载
        /// <summary>
        /// Builds two roots keyed "GeneralSetting" and "PRMode", with two children under the first
        /// and 63 children "[PR#1]" to "[PR#63]" under the second. Other methods address nodes by
        /// position (Nodes[0], Nodes[1], child Index), so this order must be kept: PR child index 0
        /// is PR#1 and maps to array index 0.
        /// </summary>
        private void TreeviewLoad()
        {
            treeView1.Nodes.Clear();         
            treeView1.Nodes.Add("GeneralSetting", "一般参数设定");
            treeView1.Nodes.Add("PRMode", "PRMode设定");
            treeView1.Nodes["GeneralSetting"].Nodes.Add("RunParameter", "运行参数设定");          
            treeView1.Nodes["GeneralSetting"].Nodes.Add("I/O Parameter", "I/O参数设定");
            // i runs from 1 to 63, giving 63 PR nodes to match the 63 entries that the point
            // arrays are saved, read and downloaded with.
            for (int i = 1; i < 64; i++)
            {
                treeView1.Nodes["PRMode"].Nodes.Add(string.Format("[PR#{0}]", i));
            }
            treeView1.ExpandAll();
        }
        #endregion
        /// <summary>
        /// Each child form becomes a non-top-level control docked to fill Panel1, so the three
        /// overlap and only one is shown at a time. The run settings form is shown first.
        /// </summary>
        private void FormLoad()
        {
            runSettingForm.TopLevel = false;
            runSettingForm.Dock = DockStyle.Fill;
            this.splitContainer1.Panel1.Controls.Add(runSettingForm);//将内嵌窗体添加到容器中
            runSettingForm.Show();
            // Selecting the first General child here matches the run settings form that was just
            // shown.
            treeView1.SelectedNode = treeView1.Nodes[0].Nodes[0];
            prmodeform.TopLevel = false;
            prmodeform.Dock = DockStyle.Fill;
            this.splitContainer1.Panel1.Controls.Add(prmodeform);//将内嵌窗体添加到容器中
            iOSettingForm.TopLevel = false;
            iOSettingForm.Dock = DockStyle.Fill;
            this.splitContainer1.Panel1.Controls.Add(iOSettingForm);//将内嵌窗体添加到容器中
        }
        /// <summary>
        /// Language 0 sets Chinese texts and 1 sets English ones. Any other value leaves this
        /// form's texts as they are but is still passed on to the three child forms. The PR child
        /// nodes are not renamed, since "[PR#n]" reads the same in both languages.
        /// </summary>
        public void ChangeLanguage(int language)
        {
            switch (language)
            {
                case 0:
                    this.Text = "任务点设置";
                    TSBtn_Save.Text = "保存";
                    TSBtn_Open.Text = "打开";
                    TSBtn_ReadParameter.Text = "读取";
                    TSBtn_LoadParameter.Text = "下载";
                    treeView1.Nodes[0].Text = "一般设定";
                    treeView1.Nodes[0].Nodes[0].Text = "运行参数设定";
                    treeView1.Nodes[0].Nodes[1].Text = "I/O参数设定";
                    treeView1.Nodes[1].Text = "PRMode设定";
                    break;
                case 1:
                    this.Text = "PointSettings";
                    TSBtn_Save.Text = "Save";
                    TSBtn_Open.Text = "Open";
                    TSBtn_ReadParameter.Text = "Read";
                    TSBtn_LoadParameter.Text = "Load";
                    treeView1.Nodes[0].Text = "General setting";
                    treeView1.Nodes[0].Nodes[0].Text = "Run Setting";
                    treeView1.Nodes[0].Nodes[1].Text = "I/O Setting";
                    treeView1.Nodes[1].Text = "PRMode setting";
                    break;
            }
            prmodeform.Changelanguage(language);
            runSettingForm.changelanguage(language);
            iOSettingForm.changelanguage(language);
        }
        /// <summary>
        /// The three tests are separate ifs on the selected node. A PR child shows the PR form and
        /// passes its index 0–62 as PrIndex, and each General child shows its own form. Selecting a
        /// root node matches none of them, so the panel and status label keep their previous
        /// content.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // A PR node is recognised by its parent being Nodes[1], so PR entries must stay
                // direct children of the second root.
                if (treeView1.SelectedNode.Parent== treeView1.Nodes[1])
                {
                    runSettingForm.Hide();
                    iOSettingForm.Hide();
                    prmodeform.Show();
                    toolStripStatusLabel1.Text = treeView1.SelectedNode.Text;
                    prmodeform.PrIndex = treeView1.SelectedNode.Index;
                }
                if (treeView1.SelectedNode == treeView1.Nodes[0].Nodes[0])
                {
                    runSettingForm.Show();
                    prmodeform.Hide();
                    iOSettingForm.Hide();
                    toolStripStatusLabel1.Text = treeView1.SelectedNode.Text;
                }
                if (treeView1.SelectedNode == treeView1.Nodes[0].Nodes[1])
                {
                    runSettingForm.Hide();
                    prmodeform.Hide();
                    iOSettingForm.Show();
                    toolStripStatusLabel1.Text = treeView1.SelectedNode.Text;
                }
                // ShowData runs only when Point_Model has exactly 63 entries; any exception raised
                // in this handler is discarded.
                if (prmodeform.Point_Model.Count == 63)
                {
                    ShowData();                   
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Copies the stored values of all three child forms into their grids, not only the visible
        /// one. Each child's ischangevalue flag is set while its cells are written and cleared
        /// afterwards.
        /// </summary>
        private void ShowData()
        {
           prmodeform.ischangevalue = true;
           // The selected node's Index chooses the PR point, e.g. [PR#5] has Index 4 and shows
           // Point_*[4]. With a General child or a root selected, Index is 0 or 1, and the hidden
           // PR grid is filled from point 0 or 1.
           int prnum = treeView1.SelectedNode.Index;
           DataGridViewComboBoxCell cb = (DataGridViewComboBoxCell)prmodeform.Point_data.Rows[0].Cells[1];
           for (int j = 0; j < cb.Items.Count; j++)
           {
               // Combo items are compared by their text before the first '-', so an item "2-..."
               // is chosen for a Point_Model value of 2. If no item matches, the cell keeps its
               // previous value.
               if ((cb.Items[j].ToString()).Split('-')[0] == prmodeform.Point_Model[prnum].ToString())
               {
                   prmodeform.Point_data.Rows[0].Cells[1].Value = cb.Items[j].ToString();
               }
           }
           prmodeform.Point_data.Rows[1].Cells[1].Value = prmodeform.Point_pos[prnum];//位移量
           prmodeform.Point_data.Rows[2].Cells[1].Value = prmodeform.Point_Vel[prnum];//速度
           prmodeform.Point_data.Rows[3].Cells[1].Value = prmodeform.Point_ACC[prnum];//加速度
           prmodeform.Point_data.Rows[4].Cells[1].Value = prmodeform.Point_DEC[prnum];//减速度
           prmodeform.Point_data.Rows[5].Cells[1].Value = prmodeform.Point_Push[prnum];//推力
           prmodeform.Point_data.Rows[6].Cells[1].Value = prmodeform.Point_zonef[prnum];
           prmodeform.Point_data.Rows[7].Cells[1].Value = prmodeform.Point_zonen[prnum];
           prmodeform.Point_data.Rows[8].Cells[1].Value = prmodeform.Point_nigpos[prnum];
           prmodeform.Point_data.Rows[9].Cells[1].Value = prmodeform.Point_transfer[prnum];//转移到PR号
           prmodeform.Point_data.Rows[10].Cells[1].Value = prmodeform.Point_flag[prnum];
           prmodeform.Point_data.Rows[11].Cells[1].Value = prmodeform.Point_Timing[prnum];//定时设定
           prmodeform.ischangevalue = false;

           runSettingForm.ischangevalue = true;
           // The last grid row is not filled. Row count minus one is also the range that Save and
           // the download use for value.
           for (int j = 0; j < runSettingForm.dataGridView1.Rows.Count - 1; j++)
           {
               runSettingForm.dataGridView1.Rows[j].Cells[1].Value = runSettingForm.value[j];
           }
           runSettingForm.ischangevalue = false;

           iOSettingForm.ischangevalue = true;
           // The I/O grid is treated as exactly 15 rows: rows 0–9 are combo cells and rows 10–14
           // take the raw value string.
           for (int j = 0; j < 15; j++)
           {
               if (j < 10)
               {
                   // All ten combo rows are matched against the item list of row 0's cell, so
                   // those rows must share the same options. The first matching item wins.
                   DataGridViewComboBoxCell cb1 = (DataGridViewComboBoxCell)iOSettingForm.dataGridView1.Rows[0].Cells[1];
                   for (int i = 0; i < cb1.Items.Count; i++)
                   {
                       if ((cb1.Items[i].ToString()).Split('-')[0] == iOSettingForm.value[j])
                       {
                           iOSettingForm.dataGridView1.Rows[j].Cells[1].Value = cb1.Items[i].ToString();
                           break;
                       }
                   }
               }
               else
               {
                   iOSettingForm.dataGridView1.Rows[j].Cells[1].Value = iOSettingForm.value[j];
               }
           }
           iOSettingForm.ischangevalue = false;
        }
        /// <summary>
        /// Does nothing if the serial port is closed. The completion message is shown before the
        /// priority is set back to 3, so the priority stays 0 until the box is closed; the grids
        /// are refreshed after that. Any exception is discarded.
        /// </summary>
        private void TSBtn_ReadParameter_Click(object sender, EventArgs e)
        {
            try
            {
                if (ModbusRW.sp.IsOpen)
                {
                    Reuse.modbusdelay();
                    Reusecommon.Reuse.ModbusRWPriority = 0;
                    prmodeform.ReadRegister();
                    runSettingForm.ReadRegister();
                    iOSettingForm.ReadRegister();
                    switch (ZenlaLin.language)
                    {
                        case 0:
                            MessageBox.Show("读取完成!");
                            break;
                        case 1:
                            MessageBox.Show("The read is complete!");
                            break;
                    }

                    Reusecommon.Reuse.ModbusRWPriority = 3;
                    ShowData();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes a .par text file of "Name[i]=value" lines. It holds twelve lines for each of
        /// points 0–62 (756 lines), then one RunParameter[i] line and one IOParameter[i] line per
        /// grid row except the last. FileMode.Create replaces an existing file, and readconfig
        /// reads this format back. Errors are shown in a message box.
        /// </summary>
        private void TSBtn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog savefiledialog = new SaveFileDialog();
                savefiledialog.Filter = "File（*.par）|*.par";
                savefiledialog.FileName = "Single axis controller";
                if (savefiledialog.ShowDialog() == DialogResult.OK)
                {
                    FileStream fs;
                    fs = new FileStream(savefiledialog.FileName, FileMode.Create);
                    // The writer closes the file also when writing throws part way.
                    using (StreamWriter m_streamWriter = new StreamWriter(fs))
                    {
                        for (int i = 0; i < 63; i++)
                        {
                            m_streamWriter.WriteLine(string.Format("Point_Model[{0}]", i) + "=" + prmodeform.Point_Model[i]);
                            m_streamWriter.WriteLine(string.Format("Point_pos[{0}]", i) + "=" + prmodeform.Point_pos[i]);
                            m_streamWriter.WriteLine(string.Format("Point_Vel[{0}]", i) + "=" + prmodeform.Point_Vel[i]);
                            m_streamWriter.WriteLine(string.Format("Point_ACC[{0}]", i) + "=" + prmodeform.Point_ACC[i]);
                            m_streamWriter.WriteLine(string.Format("Point_DEC[{0}]", i) + "=" + prmodeform.Point_DEC[i]);
                            m_streamWriter.WriteLine(string.Format("Point_Push[{0}]", i) + "=" + prmodeform.Point_Push[i]);
                            m_streamWriter.WriteLine(string.Format("Point_zonef[{0}]", i) + "=" + prmodeform.Point_zonef[i]);
                            m_streamWriter.WriteLine(string.Format("Point_zonen[{0}]", i) + "=" + prmodeform.Point_zonen[i]);
                            m_streamWriter.WriteLine(string.Format("Point_nigpos[{0}]", i) + "=" + prmodeform.Point_nigpos[i]);
                            m_streamWriter.WriteLine(string.Format("Point_transfer[{0}]", i) + "=" + prmodeform.Point_transfer[i]);
                            m_streamWriter.WriteLine(string.Format("Point_flag[{0}]", i) + "=" + prmodeform.Point_flag[i]);
                            m_streamWriter.WriteLine(string.Format("Point_Timing[{0}]", i) + "=" + prmodeform.Point_Timing[i]);
                        }
                        for (int i = 0; i < runSettingForm.dataGridView1.Rows.Count - 1; i++)
                        {
                            m_streamWriter.WriteLine(string.Format("RunParameter[{0}]={1}", i, runSettingForm.value[i]));
                        }
                        for (int i = 0; i < iOSettingForm.dataGridView1.Rows.Count - 1; i++)
                        {
                            m_streamWriter.WriteLine(string.Format("IOParameter[{0}]={1}", i, iOSettingForm.value[i]));
                        }
                       m_streamWriter.Flush();
                       m_streamWriter.Close();
                       fs.Close(); 
                    }
                   MessageBox.Show("Writing has been completed!");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs the download off the UI thread, so the window keeps responding while the timer
        /// updates the progress bar.
        /// </summary>
        private void TSBtn_LoadParameter_Click(object sender, EventArgs e)
        {
            progress = new ProgressForm();
            progress.Show();
            // pri is reset before the worker starts, so the progress bar starts from 0 and the
            // worker's last value is not overwritten.
            pri = 0;
            Thread writeThread = new Thread(new ThreadStart(WriteRegisterThread));
            writeThread.Start();
            // The flag is set after Start, but timer1_Tick runs on the UI thread, so it cannot see
            // the flag before this handler returns.
            isloadopen = true;//打开下载进度条
        }
        /// <summary>
        /// Sends all stored parameters to the drive in three groups: PR points, then run
        /// parameters, then I/O parameters. A direct write that returns non-zero is retried up to
        /// six times. If every attempt fails, the code moves on to the next group without reporting
        /// it.
        /// </summary>
        private void WriteRegisterThread()
        {
            try
            {
                if (ModbusRW.sp.IsOpen)
                {
                    short[] value = new short[100];
                    // Points 0–59 go in ten blocks of six. Each point takes 16 registers, so a
                    // block is 96 registers at address 2400 + j*100; point 14, for example, is
                    // block 2, slot 2, registers 2632–2647.
                    for (int j = 0; j < 10; j++)
                    {
                        pri = j;
                        for (int i = 0; i < 6; i++)//写任务点
                        {
                            value[i * 16] = (short)prmodeform.Point_Model[j * 6 + i];
                            // 32-bit fields take two registers, low word first: a Point_pos of
                            // 0x00012345 becomes 0x2345 at offset 1 and 0x0001 at offset 2. The
                            // (short) casts keep the 16 bits, so 0xFFFF is stored as -1.
                            value[1 + i * 16] = (short)(prmodeform.Point_pos[j * 6 + i] & 0xFFFF);
                            value[2 + i * 16] = (short)((prmodeform.Point_pos[j * 6 + i] >> 16) & 0xFFFF);
                            value[3 + i * 16] = (short)(prmodeform.Point_Vel[j * 6 + i]);
                            value[4 + i * 16] = (short)(prmodeform.Point_ACC[j * 6 + i]);
                            value[5 + i * 16] = (short)(prmodeform.Point_DEC[j * 6 + i]);
                            value[6 + i * 16] = (short)(prmodeform.Point_Push[j * 6 + i]);
                            value[7 + i * 16] = (short)(prmodeform.Point_zonef[j * 6 + i] & 0xFFFF);
                            value[8 + i * 16] = (short)((prmodeform.Point_zonef[j * 6 + i] >> 16) & 0xFFFF);
                            value[9 + i * 16] = (short)(prmodeform.Point_zonen[j * 6 + i] & 0xFFFF);
                            value[10 + i * 16] = (short)((prmodeform.Point_zonen[j * 6 + i] >> 16) & 0xFFFF);
                            value[11 + i * 16] = (short)(prmodeform.Point_nigpos[j * 6 + i] & 0xFFFF);
                            value[12 + i * 16] = (short)((prmodeform.Point_nigpos[j * 6 + i] >> 16) & 0xFFFF);
                            value[13 + i * 16] = (short)(prmodeform.Point_transfer[j * 6 + i]);
                            value[14 + i * 16] = (short)(prmodeform.Point_flag[j * 6 + i]);
                            value[15 + i * 16] = (short)(prmodeform.Point_Timing[j * 6 + i]);
                        }
                        Reuse.modbusdelay();
                        Reusecommon.Reuse.ModbusRWPriority = 0;
                        int k = 0;
                        int rt = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 2400 + j * 100, 96, value);
                        // A non-zero result is retried after 100 ms. k stops the loop after the
                        // sixth retry, so each block gets at most seven attempts.
                        while (rt != 0)
                        {
                            Thread.Sleep(100);
                            rt = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 2400 + j * 100, 96, value);
                            k++;
                            if (k > 5) { break; }
                        }
                        Reusecommon.Reuse.ModbusRWPriority = 3;
                    }
                    // Points 60–62 do not fill a block of six, so they are sent as 48 registers (3
                    // × 16) at 3400. value is reused from the last block, but only its first 48
                    // entries, all rewritten here, are sent.
                    for (int i = 0; i < 3; i++)//写任务点
                    {
                        value[i * 16] = (short)prmodeform.Point_Model[60 + i];
                        value[1 + i * 16] = (short)(prmodeform.Point_pos[60 + i] & 0xFFFF);
                        value[2 + i * 16] = (short)((prmodeform.Point_pos[60 + i] >> 16) & 0xFFFF);
                        value[3 + i * 16] = (short)(prmodeform.Point_Vel[60 + i]);
                        value[4 + i * 16] = (short)(prmodeform.Point_ACC[60 + i]);
                        value[5 + i * 16] = (short)(prmodeform.Point_DEC[60 + i]);
                        value[6 + i * 16] = (short)(prmodeform.Point_Push[60 + i]);
                        value[7 + i * 16] = (short)(prmodeform.Point_zonef[60 + i] & 0xFFFF);
                        value[8 + i * 16] = (short)((prmodeform.Point_zonef[60 + i] >> 16) & 0xFFFF);
                        value[9 + i * 16] = (short)(prmodeform.Point_zonen[60 + i] & 0xFFFF);
                        value[10 + i * 16] = (short)((prmodeform.Point_zonen[60 + i] >> 16) & 0xFFFF);
                        value[11 + i * 16] = (short)(prmodeform.Point_nigpos[60 + i] & 0xFFFF);
                        value[12 + i * 16] = (short)((prmodeform.Point_nigpos[60 + i] >> 16) & 0xFFFF);
                        value[13 + i * 16] = (short)(prmodeform.Point_transfer[60 + i]);
                        value[14 + i * 16] = (short)(prmodeform.Point_flag[60 + i]);
                        value[15 + i * 16] = (short)(prmodeform.Point_Timing[60 + i]);
                    }
                    Reuse.modbusdelay();
                    Reusecommon.Reuse.ModbusRWPriority = 0;
                    int m = 0;
                    int rt1 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 3400, 48, value);
                    while (rt1 != 0)
                    {
                        Thread.Sleep(10);
                        rt1 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 3400, 48, value);
                        m++;
                        if (m > 5) { break; }
                    }
                    Reusecommon.Reuse.ModbusRWPriority = 3;
                    // pri 10 is never set, so the bar steps from 75% (pri 9) to 91% (pri 11).
                    pri = 11;
                    short[] runvalue = new short[100];
                    int n = 0;
                    // n counts registers, not rows. A UINT takes one register and a DINT takes
                    // two, low word first. So UINT, DINT, UINT fill registers 0, 1–2 and 3. The
                    // write below always sends 23 registers, whatever n ends at.
                    for (int j = 0; j < runSettingForm.dataGridView1.Rows.Count - 1; j++)
                    {
                        // A data type other than UINT or DINT writes nothing and does not advance
                        // n. A UINT of 40000 is stored as the short -25536, and a DINT of -2
                        // becomes 0xFFFE, then 0xFFFF. A value string that is not a number of that
                        // type throws, and the catch ends the download.
                        switch (runSettingForm.datatype[j])
                        {
                            case "UINT":
                                runvalue[n] = (short)Convert.ToUInt16(runSettingForm.value[j]);
                                n++;
                                break;
                            case "DINT":
                                runvalue[n] = (short)(Convert.ToInt32(runSettingForm.value[j]) & 0xFFFF);
                                runvalue[n + 1] = (short)((Convert.ToInt32(runSettingForm.value[j]) >> 16) & 0xFFFF);
                                n = n + 2;
                                break;
                        }
                    }
                    Reuse.modbusdelay();
                    Reusecommon.Reuse.ModbusRWPriority = 0;
                    int h = 0;
                    int rt2 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 1700, 23, runvalue);
                    while (rt2 != 0)
                    {
                        Thread.Sleep(10);
                        rt2 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 1700, 23, runvalue);
                        h++;
                        if (h > 5) { break; }
                    }
                    Reusecommon.Reuse.ModbusRWPriority = 3;
                    // I/O values are not written directly. They are handed to
                    // Reuse.AddModbusWrite, each with its own address from iOSettingForm.addr. A
                    // value that is not a UInt16 number throws here, and the catch reports it.
                    List<TransmitingRegisterInfo> transmitingRegister = new List<TransmitingRegisterInfo>();
                    for (int j = 0; j < iOSettingForm.dataGridView1.Rows.Count - 1; j++)
                    {
                        TransmitingRegisterInfo transmitingRegisterinfo = new TransmitingRegisterInfo();
                        transmitingRegisterinfo.rc = Link.rc;
                        transmitingRegisterinfo.Addr = iOSettingForm.addr[j];
                        transmitingRegisterinfo.value = Convert.ToUInt16(iOSettingForm.value[j]);
                        transmitingRegister.Add(transmitingRegisterinfo);
                    }
                    Reuse.AddModbusWrite(transmitingRegister);
                    // pri 12 is set once AddModbusWrite returns, which tells the timer to close
                    // the progress window.
                    pri = 12;
                }
                else
                {
                    // With the port closed nothing is written, and pri 12 still closes the
                    // progress window.
                    Reuse.Reportext("请先连接驱动器!", "Please connect the drive first!");
                    pri = 12;
                }
            }
            catch (Exception)
            {
                // The failure is reported, then pri = 12 closes the progress window.
                Reuse.Reportext("写入失败!", "Write failed!");
                pri = 12;
            }
        }
        /// <summary>
        /// The file is read into the child forms' arrays and then shown with ShowData; errors from
        /// either step are shown in a message box.
        /// </summary>
        private void TSBtn_Open_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openfiledialog = new OpenFileDialog();
                openfiledialog.Filter = "File（*.par）|*.par";
                if (openfiledialog.ShowDialog() == DialogResult.OK)
                {
                    readconfig(openfiledialog.FileName);
                    ShowData();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// i, j and k are the next expected point, run and I/O index, and each line is matched only
        /// against them. The point index moves on only at a Point_Timing line, so each point's
        /// other fields must come before its Point_Timing line. A line whose key or index does not
        /// match is skipped. Run and I/O values are stored as unchecked strings and are only
        /// converted on download.
        /// </summary>
        private void readconfig(string filepath)
        {
            FileStream fs;
            fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
            // The reader closes the file also when a value fails to convert.
            using (StreamReader m_streamReader = new StreamReader(fs))
            {
                string str;
                int i = 0;
                int j = 0;
                int k = 0;
                // A value that fails to convert throws out of this method. The caller reports the
                // exception; fields already read keep their new values and ShowData is not called.
                while ((str = m_streamReader.ReadLine()) != null)
                {
                    string[] tempArr = str.Split('=');
                    if (tempArr[0] == string.Format("Point_Model[{0}]", i))
                    {
                        // A conversion throws on text that is not a number or is out of range,
                        // e.g. "70000" for a UInt16 field.
                        prmodeform.Point_Model[i] = Convert.ToUInt16(tempArr[1]);
                    }
                    if (tempArr[0] == string.Format("Point_pos[{0}]", i))
                    {
                        prmodeform.Point_pos[i] = Convert.ToInt32(tempArr[1]);
                    }
                    if (tempArr[0] == string.Format("Point_Vel[{0}]", i))
                    {
                        prmodeform.Point_Vel[i] = Convert.ToUInt16(tempArr[1]);
                    }
                    if (tempArr[0] == string.Format("Point_ACC[{0}]", i))
                    {
                        prmodeform.Point_ACC[i] = Convert.ToUInt16(tempArr[1]);
                    }
                    if (tempArr[0] == string.Format("Point_DEC[{0}]", i))
                    {
                        prmodeform.Point_DEC[i] = Convert.ToUInt16(tempArr[1]);
                    }
                    if (tempArr[0] == string.Format("Point_Push[{0}]", i))
                    {
                        prmodeform.Point_Push[i] = Convert.ToUInt16(tempArr[1]);
                    }
                    if (tempArr[0] == string.Format("Point_zonef[{0}]", i))
                    {
                        prmodeform.Point_zonef[i] = Convert.ToInt32(tempArr[1]);
                    }
                    if (tempArr[0] == string.Format("Point_zonen[{0}]", i))
                    {
                        prmodeform.Point_zonen[i] = Convert.ToInt32(tempArr[1]);
                    }
                    if (tempArr[0] == string.Format("Point_nigpos[{0}]", i))
                    {
                        prmodeform.Point_nigpos[i] = Convert.ToUInt32(tempArr[1]);
                    }
                    if (tempArr[0] == string.Format("Point_transfer[{0}]", i))
                    {
                        prmodeform.Point_transfer[i] = Convert.ToUInt16(tempArr[1]);
                    }
                    if (tempArr[0] == string.Format("Point_flag[{0}]", i))
                    {
                        prmodeform.Point_flag[i] = Convert.ToUInt16(tempArr[1]);
                    }
                    if (tempArr[0] == string.Format("Point_Timing[{0}]", i))
                    {
                        prmodeform.Point_Timing[i] = Convert.ToUInt16(tempArr[1]);
                        i++;
                    }
                    if (tempArr[0] == string.Format("RunParameter[{0}]", j))
                    {
                        runSettingForm.value[j] = tempArr[1];
                        j++;
                    }
                    if (tempArr[0] == string.Format("IOParameter[{0}]", k))
                    {
                        iOSettingForm.value[k] = tempArr[1];
                        k++;
                    }
                }
                      fs.Flush();
                      fs.Close();
                      m_streamReader.Close();
            }
        }

        /// <summary>
        /// Runs every 200 ms on the UI thread. Integer division maps pri to a percentage, e.g. pri
        /// 5 gives 41. At 12 the flag is cleared first, so no later tick touches the closed window.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (isloadopen)
            {
                Console.WriteLine(pri);
                progress.progress1(pri*100/12);
                if (pri == 12)
                {
                    isloadopen = false;
                    progress.Close();
                }
            }
        }
    }
}
