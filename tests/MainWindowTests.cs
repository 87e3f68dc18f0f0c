/*
 * Tests the main window and the multi-segment window against the simulated drive. Each test sets
 * registers on bench.Drive, fires the window's private click and edit handlers, and then checks
 * grid cells, static flags and the drive's registers. Both classes share the "Drive" collection,
 * so xUnit runs their tests one after another on the one bench. Each constructor resets the bench
 * before its test.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenlaLin;

[Collection("Drive")]
public class MainWindowTests
{
    readonly Bench bench;
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one.
    /// </summary>
    public MainWindowTests(Bench bench) { this.bench = bench; bench.Reset(); }

    [Fact]
    public void ReadFillsTheGridFromTheDrive()
    {
        bench.Drive.Registers[1] = 12;
        // P02.11 is shown as a signed byte, so only the low byte 0xF6 counts: 246 - 256 = -10.
        bench.Drive.Registers[211] = 0xFFF6;
        using (Window window = new Window(bench))
        {
            window.Read();
            Assert.Equal((ushort)12, window.Value("P00.01"));
            Assert.Equal((sbyte)-10, window.Value("P02.11"));
        }
    }

    [Fact]
    public void ReadWithThePortClosedAsksForAConnection()
    {
        using (Window window = new Window(bench))
        {
            // Disconnecting first means the read handler finds the serial port closed.
            Private.Click(window.Main, "TSBtn_Disconnect_Click");
            Assert.False(ModbusRW.sp.IsOpen);
            Private.Click(window.Main, "TSBtn_Read_Click");
            Assert.True(bench.Said("请先连接驱动器!"));
            // No progress window means the read never started.
            Assert.Empty(Application.OpenForms.OfType<LoadandSendprogressForm>());
        }
    }

    [Fact]
    public void MultiOpenedTwiceGivesOneWindow()
    {
        using (Window window = new Window(bench))
        {
            Private.Click(window.Main, "TSBtn_Multi_Click");
            // The second click must not open another window, because Single throws unless exactly
            // one is open.
            Private.Click(window.Main, "TSBtn_Multi_Click");
            MulForm multi = Application.OpenForms.OfType<MulForm>().Single();
            multi.Close();
            // Closing the window clears its static open flag, so the button can open it again.
            Assert.False(global::ZenlaLin.ZenlaLin.MULisopen);
            Private.Click(window.Main, "TSBtn_Points_Click");
            Private.Click(window.Main, "TSBtn_Points_Click");
            Application.OpenForms.OfType<PointSettingsForm>().Single().Close();
            Assert.False(PointSettingsForm.PointSettingsIsopen);
        }
    }

    [Fact]
    public void LanguageSwitchRenamesTheGrid()
    {
        using (Window window = new Window(bench))
        {
            Private.Click(window.Main, "TSMenu_English_Click");
            // Language 1 is English.
            Assert.Equal(1, global::ZenlaLin.ZenlaLin.language);
            Assert.Equal("Address", window.Grid.Columns[0].HeaderText);
            Assert.Equal("Motor pole pairs", window.Row("P00.01").Cells[1].Value);
            Assert.Equal("0-Position", window.Value("P01.00"));
            Assert.Equal("Connect", Private.Get<ToolStripButton>(window.Main, "TSBtn_Connect").Text);
            Private.Click(window.Main, "TSMenu_Chinese_Click");
            Assert.Equal("寄存器地址", window.Grid.Columns[0].HeaderText);
            Assert.Equal("0-位置模式", window.Value("P01.00"));
            // After both switches a combo row is still written.
            window.Edit("P01.00", "1-速度模式");
            Assert.Equal(1, bench.Drive.Registers[100]);
        }
    }

    [Fact]
    public void TimerPutsTheRunningPointNumberInReadnumber()
    {
        PRModeForm.Readnumber = 0;
        bench.Drive.Registers[1526] = 42;
        using (Window window = new Window(bench))
        {
            // Readnumber is filled by the main window's background timer from register 1526, so
            // the test polls until it changes.
            Assert.True(Bench.Until(() => PRModeForm.Readnumber == 42));
            // A form holding the bus stops the background read.
            Reusecommon.Reuse.ModbusRWPriority = 0;
            bench.Drive.Registers[1526] = 43;
            // A condition that never holds makes Until wait out its whole timeout. That gives the
            // timer time to pick up the new 43 if it were still reading.
            Bench.Until(() => false, 1200);
            Assert.Equal(42, PRModeForm.Readnumber);
        }
    }
}

[Collection("Drive")]
public class MulFormTests
{
    readonly Bench bench;
    public MulFormTests(Bench bench) { this.bench = bench; bench.Reset(); }

    [Fact]
    public void SlotsAreReadFromTheirOffsetsAndEditsWrittenThere()
    {
        for (int i = 0; i < 4; i++)
        {
            // Slot i spans ten registers from 210 + 10 i: offset 0 is shown in column 0, offset 1
            // in column 1, and a two-word value at offsets 2 and 3 in column 2. Slot 2, for
            // example, uses 230 to 233.
            bench.Drive.Registers[210 + 10 * i] = (ushort)(100 + i);
            // The second column shows the low byte as a signed byte. 0xFFFF - i leaves 0xFF - i in
            // the low byte, which reads as -1 - i.
            bench.Drive.Registers[211 + 10 * i] = (ushort)(0xFFFF - i);
            bench.Drive.Registers[212 + 10 * i] = (ushort)(0x1170 + i);
            // Low word 0x1170 (4464) plus i, and high word 1 (65536), give 70000 + i.
            bench.Drive.Registers[213 + 10 * i] = 1;
        }
        using (Window window = new Window(bench))
        {
            Private.Click(window.Main, "TSBtn_Multi_Click");
            MulForm multi = Application.OpenForms.OfType<MulForm>().Single();
            DataGridView grid = Private.Get<DataGridView>(multi, "dataGridView1");
            Assert.Equal(new[] { "段速度", "段速度微调", "段目标位置" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal((ushort)(100 + i), grid.Rows[i].Cells[0].Value);
                Assert.Equal((sbyte)(-1 - i), grid.Rows[i].Cells[1].Value);
                Assert.Equal(70000 + i, grid.Rows[i].Cells[2].Value);
            }
            // Setting the cell's Value alone, with no end-edit call, writes slot 1's first
            // register, 210 + 10 = 220.
            grid.Rows[1].Cells[0].Value = "9";
            Assert.Equal(9, bench.Drive.Registers[220]);
            // Text that is not a number is reported and not written.
            grid.Rows[1].Cells[0].Value = "abc";
            Assert.True(bench.Said("写入失败!"));
            Assert.Equal(9, bench.Drive.Registers[220]);
            // -5 in 32 bits is 0xFFFFFFFB, so it is stored low word first at 232 and 233.
            grid.Rows[2].Cells[2].Value = "-5";
            Assert.Equal(new ushort[] { 0xFFFB, 0xFFFF }, bench.Drive.Registers.Skip(232).Take(2));

            Private.Get<Button>(multi, "Btn_Start").PerformClick();
            Assert.Equal(1, bench.Drive.Registers[1546]);
            Private.Get<Button>(multi, "Btn_Stop").PerformClick();
            Assert.Equal(0, bench.Drive.Registers[1546]);
        }
    }
}
