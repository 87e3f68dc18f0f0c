/*
 * Tests the point settings window against the simulated drive; the window holds point,
 * run-parameter and IO pages. Points sit in blocks of 100 registers from 2400, each block holding
 * six points of 16 registers, plus three more points at 3400. IO row k is register 1800 + k.
 * One-word edits go through the shared write queue and land later, so the tests poll the drive,
 * while two-word edits are written at once. ReuseTests drives that queue directly: it holds it
 * with ModbusRWPriority and makes it fail with an unanswering Link.rc.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenlaLin;

[Collection("Drive")]
public class PointSettingsTests : IDisposable
{
    readonly Bench bench;
    /// <summary>
    /// This stays null until Open runs, and Dispose closes the window only in that case.
    /// </summary>
    PointSettingsForm form;
    PRModeForm prmode;
    RunSettingForm run;
    IOSettingForm io;

    public PointSettingsTests(Bench bench) { this.bench = bench; bench.Reset(); }

    /// <summary>
    /// Opens the window as the main window's Points button does, with the port open, so the
    /// constructor reads all three pages from the drive.
    /// </summary>
    void Open()
    {
        form = new PointSettingsForm();
        form.Show();
        prmode = Private.Get<PRModeForm>(form, "prmodeform");
        run = Private.Get<RunSettingForm>(form, "runSettingForm");
        io = Private.Get<IOSettingForm>(form, "iOSettingForm");
    }

    void Select(int group, int node)
    {
        TreeView tree = Private.Get<TreeView>(form, "treeView1");
        // Group 0 holds the IO page and group 1 the points, one node per point in order. So
        // Select(1, 7) shows point index 7, which is block 1, slot 1.
        tree.SelectedNode = tree.Nodes[group].Nodes[node];
    }

    public void Dispose()
    {
        // xUnit calls Dispose after every test; a test that fails before Open leaves form null.
        if (form != null) form.Close();
    }

    [Fact]
    public void ToolbarShowsItsFourImageButtons()
    {
        Open();
        ToolStrip toolbar = Private.Get<ToolStrip>(form, "toolStrip1");
        Assert.Equal(4, toolbar.Items.Count);
        Assert.All(toolbar.Items.Cast<ToolStripItem>(), item => Assert.NotNull(item.Image));
        Assert.Equal(new[] { "保存", "打开", "读取", "下载" }, toolbar.Items.Cast<ToolStripItem>().Select(i => i.Text));
        Assert.NotNull(form.Icon);
    }

    [Fact]
    public void ReadShowsThePointsRunParametersAndIO()
    {
        // Point 8 is block 1, slot 1: its 16 registers start at 2516.
        bench.Drive.Registers[2516] = 3;
        // 0xFC18 with high word 0xFFFF is the 32-bit value -1000, shown in row 1.
        bench.Drive.Registers[2517] = 0xFC18;
        bench.Drive.Registers[2518] = 0xFFFF;
        bench.Drive.Registers[2519] = 50;
        // 2531 is slot offset 15, shown in row 11 of the point grid.
        bench.Drive.Registers[2531] = 200;
        // Point 62 is the second of the three at 3400.
        bench.Drive.Registers[3417] = 0x1170;
        // 0x1170 low and 1 high make 70000, which is Point_pos[61].
        bench.Drive.Registers[3418] = 1;
        // 0xFFFB, 0xFFFF is -5, shown in the run page's row 1.
        bench.Drive.Registers[1702] = 0xFFFB;
        bench.Drive.Registers[1703] = 0xFFFF;
        bench.Drive.Registers[1712] = 80;
        bench.Drive.Registers[1722] = 1;
        // IO registers whose values name a function show as "number-name", while row 10 shows a
        // plain number.
        bench.Drive.Registers[1800] = 3;
        bench.Drive.Registers[1805] = 11;
        bench.Drive.Registers[1810] = 20;
        Open();
        // The read ends with a message box that the bench records.
        Private.Click(form, "TSBtn_ReadParameter_Click");
        Assert.True(bench.Said("读取完成!"));

        Select(1, 7);
        Assert.Equal(7, prmode.PrIndex);
        Assert.Equal("3-ABS_A", prmode.Point_data.Rows[0].Cells[1].Value);
        Assert.Equal(-1000, prmode.Point_data.Rows[1].Cells[1].Value);
        Assert.Equal((ushort)50, prmode.Point_data.Rows[2].Cells[1].Value);
        Assert.Equal((ushort)200, prmode.Point_data.Rows[11].Cells[1].Value);
        // Point_pos holds every point, not only the one shown.
        Assert.Equal(70000, prmode.Point_pos[61]);

        Assert.Equal("-5", run.dataGridView1.Rows[1].Cells[1].Value);
        Assert.Equal("80", run.dataGridView1.Rows[8].Cells[1].Value);
        Assert.Equal("1", run.value[18]);

        Select(0, 1);
        Assert.Equal("3-START", io.dataGridView1.Rows[0].Cells[1].Value);
        Assert.Equal("11-PS5", io.dataGridView1.Rows[5].Cells[1].Value);
        Assert.Equal("20", io.dataGridView1.Rows[10].Cells[1].Value);
    }

    [Fact]
    public void PointEditsReachTheDrive()
    {
        Open();
        Select(1, 7);
        // One-word fields go through the write queue; the mode writes the number before '-'.
        Private.Edit(prmode, prmode.Point_data, "Point_data_CellEndEdit", 2, 1, "75");
        Private.Edit(prmode, prmode.Point_data, "Point_data_CellEndEdit", 0, 1, "5-ABS_P");
        // Both edits are queued, so the test polls until both have landed.
        Assert.True(Bench.Until(() => bench.Drive.Registers[2519] == 75 && bench.Drive.Registers[2516] == 5));
        // Two-word fields are written at once, low word first.
        Private.Edit(prmode, prmode.Point_data, "Point_data_CellEndEdit", 1, 1, "-70000");
        // -70000 is 0xFFFEEE90 in 32 bits: low word 0xEE90 first, then 0xFFFE.
        Assert.Equal(new ushort[] { 0xEE90, 0xFFFE }, new[] { bench.Drive.Registers[2517], bench.Drive.Registers[2518] });
        // The edit also updates the page's arrays, which save and download read from.
        Assert.Equal(-70000, prmode.Point_pos[7]);
        Assert.Equal(5, prmode.Point_Model[7]);
    }

    [Fact]
    public void RunParameterAndIOEditsReachTheDrive()
    {
        Open();
        // Run row 8 is register 1712, a one-word value sent through the queue.
        Private.Edit(run, run.dataGridView1, "dataGridView1_CellEndEdit", 8, 1, "90");
        Assert.True(Bench.Until(() => bench.Drive.Registers[1712] == 90));
        Assert.Equal("90", run.value[8]);
        Private.Edit(run, run.dataGridView1, "dataGridView1_CellEndEdit", 1, 1, "-2");
        // Row 1 is two words and is written at once: -2 becomes 0xFFFE, 0xFFFF.
        Assert.Equal(new ushort[] { 0xFFFE, 0xFFFF }, new[] { bench.Drive.Registers[1702], bench.Drive.Registers[1703] });

        Select(0, 1);
        Private.Edit(io, io.dataGridView1, "dataGridView1_CellEndEdit", 2, 1, "4-STOP");
        // Row 12 takes a plain number. For row 2, the number before the dash is written to the
        // drive and kept in value.
        Private.Edit(io, io.dataGridView1, "dataGridView1_CellEndEdit", 12, 1, "3");
        Assert.True(Bench.Until(() => bench.Drive.Registers[1802] == 4 && bench.Drive.Registers[1812] == 3));
        Assert.Equal("4", io.value[2]);
    }

    [Fact]
    public void SaveAndOpenAgainGiveTheSameValues()
    {
        Open();
        // These values go straight into the arrays the save handler reads, with no drive involved.
        prmode.Point_pos[3] = -12345;
        prmode.Point_Model[62] = 8;
        // 4000000000 is past int's range, so this checks that such a value survives the file.
        prmode.Point_nigpos[10] = 4000000000;
        run.value[18] = "1";
        io.value[14] = "6";
        string path = Path.Combine(bench.Dir, "points.par");
        bench.NextFileName = path;
        Private.Click(form, "TSBtn_Save_Click");
        Assert.True(bench.Said("Writing has been completed!"));
        Assert.Contains("Point_pos[3]=-12345", File.ReadAllLines(path));

        // Clearing the values first shows that Open, not leftovers, puts them back.
        prmode.Point_pos[3] = 0;
        prmode.Point_Model[62] = 1;
        prmode.Point_nigpos[10] = 0;
        run.value[18] = "0";
        io.value[14] = "0";
        // The open dialog needs its own answer.
        bench.NextFileName = path;
        Private.Click(form, "TSBtn_Open_Click");
        Assert.Equal(-12345, prmode.Point_pos[3]);
        Assert.Equal(8, prmode.Point_Model[62]);
        Assert.Equal(4000000000, prmode.Point_nigpos[10]);
        Assert.Equal("1", run.value[18]);
        Assert.Equal("6", io.value[14]);
    }

    [Fact]
    public void DownloadWritesPointsRunParametersAndIOAndClosesTheProgress()
    {
        Open();
        // Point index 0 is block 0, slot 0, so its mode lands at 2400.
        prmode.Point_Model[0] = 2;
        prmode.Point_pos[13] = 70000;
        // Point index 61's slot starts at 3416, so its offset-15 field is at 3431.
        prmode.Point_Timing[61] = 300;
        // -1 as a two-word value is 0xFFFF, 0xFFFF at 1700 and 1701.
        run.value[0] = "-1";
        // 40000 fits in one unsigned word at 1704.
        run.value[2] = "40000";
        run.value[18] = "1";
        io.value[0] = "5";
        io.value[14] = "9";
        Private.Click(form, "TSBtn_LoadParameter_Click");
        ProgressForm progress = Private.Get<ProgressForm>(form, "progress");
        // The progress window disposes itself when the download ends, and its bar must have
        // reached 100 by then.
        Assert.True(Bench.Until(() => progress.IsDisposed, 15000));
        Assert.Equal(100, Private.Get<ProgressBar>(progress, "progressBar1").Value);

        Assert.Equal(2, bench.Drive.Registers[2400]);
        // Point 14 is block 2, slot 1: 2616, position at 2617 and 2618.
        Assert.Equal(new ushort[] { 0x1170, 1 }, new[] { bench.Drive.Registers[2617], bench.Drive.Registers[2618] });
        Assert.Equal(300, bench.Drive.Registers[3416 + 15]);
        Assert.Equal(new ushort[] { 0xFFFF, 0xFFFF }, new[] { bench.Drive.Registers[1700], bench.Drive.Registers[1701] });
        Assert.Equal(40000, bench.Drive.Registers[1704]);
        Assert.Equal(1, bench.Drive.Registers[1722]);
        // IO values go through the queue and may land after the progress window closes.
        Assert.True(Bench.Until(() => bench.Drive.Registers[1800] == 5 && bench.Drive.Registers[1814] == 9));
    }

    [Fact]
    public void ADownloadThatFailsClosesTheProgressAndIsReported()
    {
        Open();
        // "x" is not a number, so writing the IO values fails.
        io.value[3] = "x";
        Private.Click(form, "TSBtn_LoadParameter_Click");
        ProgressForm progress = Private.Get<ProgressForm>(form, "progress");
        Assert.True(Bench.Until(() => progress.IsDisposed, 15000));
        Assert.True(bench.Said("写入失败!"));
    }

    [Fact]
    public void ABlockThatCannotBeReadEndsThePointRead()
    {
        // Here the test plays the drive on a cable of its own and stays silent for the block at
        // 2600 (points 12 to 17).
        string dir = Path.Combine(bench.Dir, "silent");
        Directory.CreateDirectory(dir);
        System.Diagnostics.Process socat = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("socat", string.Format("pty,raw,echo=0,link={0}/drive pty,raw,echo=0,link={0}/program", dir)) { UseShellExecute = false });
        try
        {
            Assert.True(Bench.Until(() => File.Exists(dir + "/drive") && File.Exists(dir + "/program")));
            // 2516 lies in the block before the silent one, and 2800 in a block after it.
            bench.Drive.Registers[2516] = 3;
            bench.Drive.Registers[2800] = 5;
            using (FileStream line = new FileStream(dir + "/drive", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
            {
                System.Threading.Thread drive = new System.Threading.Thread(() =>
                {
                    byte[] request = new byte[8];
                    try
                    {
                        while (true)
                        {
                            // Read may return fewer bytes than asked for, so the loop collects the
                            // whole eight-byte request.
                            for (int got = 0; got < 8;) got += line.Read(request, got, 8 - got);
                            // The start address is bytes 2 and 3, high byte first; requests
                            // starting at 2600 get no reply.
                            if (((request[2] << 8) | request[3]) == 2600) continue;
                            // AnswerRtu builds its reply from the same simulated registers the
                            // bench uses.
                            byte[] reply = bench.Drive.AnswerRtu(request);
                            line.Write(reply, 0, reply.Length);
                            line.Flush();
                        }
                    }
                    catch (Exception) { }
                });
                // As a background thread, one still blocked on Read cannot keep the test process
                // alive.
                drive.IsBackground = true;
                drive.Start();
                bench.Disconnect();
                Assert.Equal(ModbusRW.SUCCESS, ModbusRW.modbusRWcs.ConnectRTU(dir + "/program", 9600, 1, 8, "None"));
                using (PRModeForm points = new PRModeForm())
                {
                    points.ReadRegister();
                    // The read stops at the silent block and keeps the twelve points of the two
                    // blocks before it.
                    Assert.Equal(12, points.Point_Model.Count);
                    Assert.Equal(3, points.Point_Model[7]);
                }
            }
        }
        finally
        {
            bench.Disconnect();
            socat.Kill();
        }
    }

    [Fact]
    public void PointButtonsWriteTheirRegisters()
    {
        Open();
        // Node 4 is point index 4. Teach writes that point's number, 5, to 1525 and 1 to 1524.
        Select(1, 4);
        Private.Click(prmode, "Btn_Teach_Click");
        Assert.True(Bench.Until(() => bench.Drive.Registers[1525] == 5 && bench.Drive.Registers[1524] == 1));

        // Btn_speedover sends this value to 1712, the same register as run row 8.
        Private.Get<NumericUpDown>(prmode, "numericUpDown1").Value = 80;
        Private.Click(prmode, "Btn_speedover_Click");
        Assert.True(Bench.Until(() => bench.Drive.Registers[1712] == 80));
        Private.Click(prmode, "Btn_PointRUN_Click");
        Assert.True(Bench.Until(() => bench.Drive.Registers[1528] == 1));
        Private.Click(prmode, "Btn_PointStop_Click");
        Assert.True(Bench.Until(() => bench.Drive.Registers[1528] == 0));
        Private.Get<NumericUpDown>(prmode, "numericUpDown2").Value = 30;
        Private.Click(prmode, "Btn_JogSpeedchange_Click");
        Assert.True(Bench.Until(() => bench.Drive.Registers[1713] == 30));
        // Inching width is typed in mm and sent in 0.001 mm.
        Private.Get<TextBox>(prmode, "textBox1").Text = "1.25";
        // 1.25 × 1000 = 1250.
        Private.Click(prmode, "Btn_ChangeInc_Click");
        Assert.True(Bench.Until(() => bench.Drive.Registers[1714] == 1250));
        // Text that is not a number is reported, and 1250 is kept.
        Private.Get<TextBox>(prmode, "textBox1").Text = "abc";
        Private.Click(prmode, "Btn_ChangeInc_Click");
        Assert.True(bench.Said("写入失败!"));
        Assert.Equal(1250, bench.Drive.Registers[1714]);
    }

    [Fact]
    public void JogAndInchingWriteTheirDirections()
    {
        Open();
        MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
        // Jog works on mouse down and up. 1523 holds 1 forward or 2 reverse while pressed and 0 on
        // release. The inching buttons set it to 3 and 4.
        Private.Call(prmode, "Btn_JogF_MouseDown", null, press);
        Assert.True(Bench.Until(() => bench.Drive.Registers[1523] == 1));
        Private.Call(prmode, "Btn_JogF_MouseUp", null, press);
        Assert.True(Bench.Until(() => bench.Drive.Registers[1523] == 0));
        Private.Call(prmode, "Btn_JogR_MouseDown", null, press);
        Assert.True(Bench.Until(() => bench.Drive.Registers[1523] == 2));
        Private.Call(prmode, "Btn_JogR_MouseUp", null, press);
        Assert.True(Bench.Until(() => bench.Drive.Registers[1523] == 0));
        Private.Click(prmode, "Btn_INCF_Click");
        Assert.True(Bench.Until(() => bench.Drive.Registers[1523] == 3));
        Private.Click(prmode, "Btn_INCR_Click");
        Assert.True(Bench.Until(() => bench.Drive.Registers[1523] == 4));
    }
}

[Collection("Drive")]
public class ReuseTests
{
    readonly Bench bench;
    public ReuseTests(Bench bench) { this.bench = bench; bench.Reset(); }

    /// <summary>
    /// Builds a one-entry write list for the current Link.rc, of the kind the forms hand to
    /// AddModbusWrite.
    /// </summary>
    static System.Collections.Generic.List<Reusecommon.TransmitingRegisterInfo> One(int addr, int value)
    {
        return new System.Collections.Generic.List<Reusecommon.TransmitingRegisterInfo> { new Reusecommon.TransmitingRegisterInfo { rc = Link.rc, Addr = addr, value = value } };
    }

    [Fact]
    public void AQueuedWriteWaitsWhileAFormHoldsTheBus()
    {
        // Priority 0 holds the queue, so the write waits until the priority rises, here to 3.
        Reusecommon.Reuse.ModbusRWPriority = 0;
        Reusecommon.Reuse.AddModbusWrite(One(1600, 9));
        System.Threading.Thread.Sleep(300);
        Assert.Equal(0, bench.Drive.Registers[1600]);
        Reusecommon.Reuse.ModbusRWPriority = 3;
        Assert.True(Bench.Until(() => bench.Drive.Registers[1600] == 9));
    }

    [Fact]
    public void AQueuedWriteThatFailsIsReported()
    {
        // With Link.rc at 2 nothing answers, so the queued write fails and its failure message is
        // shown.
        Link.rc = 2;
        Reusecommon.Reuse.AddModbusWrite(One(1601, 1));
        Assert.True(bench.Said("写入失败!"));
        Assert.Equal(0, bench.Drive.Registers[1601]);
    }
}
