/*
 * Tests the parameter table against the simulated drive. The Window helper builds the main window
 * with the shipped description and then connects the bench. The tests then read, edit, save and
 * reload the table through its private handlers. Rows are found by register address in column 0,
 * with the name in column 1 and the value in column 2. Results are checked both as the grid shows
 * them and as raw words in bench.Drive.Registers.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenlaLin;
using MainWindow = ZenlaLin.ZenlaLin;

/// <summary>
/// The main window as the program starts it: the shipped description chosen, the window shown
/// with the port closed, then connected.
/// </summary>
public class Window : IDisposable
{
    public readonly MainWindow Main;
    public readonly ParameterForm Parameters;
    public readonly DataGridView Grid;
    public readonly TreeView Tree;

    public Window(Bench bench)
    {
        // The description path is a static field, so it is set before the window that loads it is
        // built.
        FirstLoadForm.xmlpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xml", "RS Servo.xml");
        // The window must be built on a closed port; the port is opened only after the grid has
        // rows.
        bench.Disconnect();
        Main = new MainWindow();
        Main.Show();
        // This is the form held in the main window's private field, so the tests act on the very
        // table it shows.
        Parameters = Private.Get<ParameterForm>(Main, "parameterForm");
        Grid = Private.Get<DataGridView>(Parameters, "Xmldata");
        Tree = Private.Get<TreeView>(Parameters, "treeView1");
        // More than one row means the description has reached the grid; if Until gives up, the
        // assert fails.
        Assert.True(Bench.Until(() => Grid.Rows.Count > 1));
        bench.Connect();
    }

    public DataGridViewRow Row(string address)
    {
        // First throws if no row carries the address. The cast to string also copes with an empty
        // cell, which gives null.
        return Grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == address);
    }

    public object Value(string address)
    {
        // The value's type depends on how it got there. After a read it is the parameter's own
        // numeric type, after a refused edit it is text, and on a combo row it is the item text.
        return Row(address).Cells[2].Value;
    }

    /// <summary>
    /// Clicks Read and waits until the read thread is done.
    /// </summary>
    public void Read()
    {
        Private.Click(Main, "TSBtn_Read_Click");
        // readbtnisopen marks a running read; the test waits up to 20000 for it to drop.
        Assert.True(Bench.Until(() => !global::ZenlaLin.ZenlaLin.readbtnisopen, 20000));
        // ToArray copies the list first, because closing a form removes it from
        // Application.OpenForms while the list is being walked.
        foreach (LoadandSendprogressForm progress in Application.OpenForms.OfType<LoadandSendprogressForm>().ToArray()) progress.Close();
    }

    /// <summary>
    /// Edits the value cell of a row through the grid's begin and end edit handlers.
    /// </summary>
    public void Edit(string address, object value)
    {
        int row = Row(address).Index;
        Private.Call(Parameters, "Xmldata_CellBeginEdit", Grid, new DataGridViewCellCancelEventArgs(2, row));
        // Begin and end edit are called in that order, as the grid calls them when a user edits a
        // cell.
        Private.Edit(Parameters, Grid, "Xmldata_CellEndEdit", row, 2, value);
    }

    public void Dispose()
    {
        // Other forms close before the main window, again from a copied list.
        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != Main).ToArray()) form.Close();
        Main.Close();
    }
}

[Collection("Drive")]
public class ParameterFormTests
{
    readonly Bench bench;
    public ParameterFormTests(Bench bench) { this.bench = bench; bench.Reset(); }

    [Fact]
    public void TheShippedDescriptionFillsGridTreeAndMultiLists()
    {
        using (Window window = new Window(bench))
        {
            Assert.Equal("RS Servo", window.Tree.Nodes[0].Text);
            Assert.Equal(new[] { "P00 电机及驱动器参数", "P01 基本控制参数", "P02 多段参数" }, window.Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(13, window.Grid.Rows.Count);
            Assert.Equal("电机极对数", window.Row("P00.01").Cells[1].Value);
            Assert.Equal("0-位置模式", window.Value("P01.00"));
            Assert.Equal(new[] { "0-位置模式", "1-速度模式", "2-转矩模式" }, ((DataGridViewComboBoxCell)window.Row("P01.00").Cells[2]).Items.Cast<string>());
            Assert.Equal(new[] { "0-正转为正方向", "1-反转为正方向" }, ((DataGridViewComboBoxCell)window.Row("P00.03").Cells[2]).Items.Cast<string>());
            // The multi-segment names, types and layout are static fields filled while the
            // description loads. The MulForm test relies on 4 slots placed 10 registers apart.
            Assert.Equal(new[] { "段速度", "段速度微调", "段目标位置" }, ParameterForm.MultiName);
            Assert.Equal(new[] { "UINT", "SINT", "DINT" }, ParameterForm.Multitype);
            Assert.Equal(4, ParameterForm.Multinum);
            Assert.Equal(10, ParameterForm.Multioff);
        }
        // language is static, so setting it before the second window is built makes that window
        // load the English texts.
        global::ZenlaLin.ZenlaLin.language = 1;
        using (Window window = new Window(bench))
        {
            Assert.Equal("P01 Basic control parameters", window.Tree.Nodes[0].Nodes[1].Text);
            Assert.Equal("Motor pole pairs", window.Row("P00.01").Cells[1].Value);
            Assert.Equal("0-Position", window.Value("P01.00"));
            Assert.Equal(new[] { "Segment speed", "Segment speed trim", "Segment target position" }, ParameterForm.MultiName);
        }
    }

    [Fact]
    public void ADataTypeNamingNoStructureIsReportedAndStopsTheLoad()
    {
        using (Window window = new Window(bench))
        {
            string path = Path.Combine(bench.Dir, "broken.xml");
            // Naming a data type the description does not define must abort the load, leaving the
            // root with no group nodes.
            File.WriteAllText(path, File.ReadAllText(FirstLoadForm.xmlpath).Replace("<DataType>ControlMode</DataType>", "<DataType>NoSuchMode</DataType>"));
            window.Parameters.Readxml(path);
            Assert.True(bench.Said("xml文件中不存在NoSuchMode数据结构"));
            Assert.Empty(window.Tree.Nodes[0].Nodes.Cast<TreeNode>());
        }
    }

    [Fact]
    public void ReadShowsEveryTypeFromTheDrive()
    {
        ushort[] r = bench.Drive.Registers;
        r[1] = 7;
        // P00.02 is a signed byte, so 0xFF reads as -1; it is compared as text.
        r[2] = 0xFF;
        r[3] = 1;
        r[100] = 2;
        r[101] = 0xFFEC;
        // Two-word values are low word first: 0x86A0 (34464) + 1 × 65536 = 100000.
        r[102] = 0x86A0; r[103] = 1;
        // 0xFFFFFFFE read as a signed 32-bit value is -2.
        r[104] = 0xFFFE; r[105] = 0xFFFF;
        // Four words make a 64-bit value, lowest word first, so 4, 3, 2, 1 read as
        // 0x0001000200030004.
        r[106] = 4; r[107] = 3; r[108] = 2; r[109] = 1;
        r[210] = 255;
        using (Window window = new Window(bench))
        {
            window.Read();
            Assert.Equal((ushort)7, window.Value("P00.01"));
            Assert.Equal("-1", window.Value("P00.02").ToString());
            Assert.Equal("1-反转为正方向", window.Value("P00.03"));
            Assert.Equal("2-转矩模式", window.Value("P01.00"));
            Assert.Equal((short)-20, window.Value("P01.01"));
            Assert.Equal(100000u, window.Value("P01.02"));
            Assert.Equal(-2, window.Value("P01.04"));
            Assert.Equal(0x0001000200030004L, window.Value("P01.06"));
            Assert.Equal((ushort)255, window.Value("P02.10"));
            // nomodbussavefile collects one "address value" line per parameter as it is read.
            Assert.Contains("P00.02 -1", DebugForm.nomodbussavefile);

            // Hexadecimal from the context menu, with the whole tree selected, reads again.
            ToolStripItem hex = window.Grid.ContextMenuStrip.Items[1];
            try
            {
                Private.Call(window.Parameters, "HexMenuItem_Click", hex, EventArgs.Empty);
                // Hex text shows the raw two's-complement bits of signed types: -20 in 16 bits is
                // FFEC and -2 in 32 bits is FFFFFFFE. The value 255 shows as FF, with no leading
                // zeros.
                Assert.Equal("FFEC", window.Value("P01.01"));
                Assert.Equal("FF", window.Value("P02.10"));
                Assert.Equal("FFFFFFFE", window.Value("P01.04"));
            }
            finally
            {
                // The number base is static, so decimal is restored in finally even when an assert
                // fails, or later tests would see hex.
                Private.Call(window.Parameters, "DecimalMenuItem_Click", window.Grid.ContextMenuStrip.Items[0], EventArgs.Empty);
            }
            Assert.Equal((short)-20, window.Value("P01.01"));
        }
    }

    [Fact]
    public void EditsInRangeAreWrittenInTheirWordLayout()
    {
        using (Window window = new Window(bench))
        {
            window.Edit("P02.10", "1500");
            Assert.Equal(1500, bench.Drive.Registers[210]);
            window.Edit("P00.02", "-3");
            // -3 as a signed byte is 0xFD, written into one register without sign extension.
            Assert.Equal(0xFD, bench.Drive.Registers[2]);
            window.Edit("P01.04", "-2");
            Assert.Equal(new ushort[] { 0xFFFE, 0xFFFF }, bench.Drive.Registers.Skip(104).Take(2));
            window.Edit("P01.02", "100000");
            Assert.Equal(new ushort[] { 0x86A0, 1 }, bench.Drive.Registers.Skip(102).Take(2));
            // 281483566841860 is 0x0001000200030004, split into four words lowest first.
            window.Edit("P01.06", "281483566841860");
            Assert.Equal(new ushort[] { 4, 3, 2, 1 }, bench.Drive.Registers.Skip(106).Take(4));
            // For a combo row, the number before the dash is what gets written.
            window.Edit("P01.00", "2-转矩模式");
            Assert.Equal(2, bench.Drive.Registers[100]);
            Assert.Empty(bench.Messages);
        }
    }

    [Fact]
    public void RefusedEditsArePutBackAndNotWritten()
    {
        using (Window window = new Window(bench))
        {
            // 51 is outside P00.01's range, so the cell goes back to the text of its earlier
            // value, 4.
            window.Edit("P00.01", "51");
            Assert.Equal("4", window.Value("P00.01"));
            Assert.True(bench.Said("所改参数超限!"));
            window.Edit("P01.01", "-1001");
            Assert.Equal("0", window.Value("P01.01"));
            // Text that is not a number, and an emptied cell, are put back too, and later edits
            // still go through.
            window.Edit("P02.11", "abc");
            Assert.Equal("0", window.Value("P02.11"));
            // A null value stands for a cell the user emptied.
            window.Edit("P02.11", null);
            Assert.Equal("0", window.Value("P02.11"));
            window.Edit("P02.11", "12");
            Assert.Equal(12, bench.Drive.Registers[211]);
            // P00.00 is read-only.
            window.Edit("P00.00", "5");
            Assert.Equal("0", window.Value("P00.00"));
            Assert.Equal(0, bench.Drive.Registers[0]);
            Assert.Equal(0, bench.Drive.Registers[1]);
            // Registers 1 and 101 still hold 0, so none of the refused edits above were written.
            Assert.Equal(0, bench.Drive.Registers[101]);
            // With the port closed nothing is written either.
            bench.Disconnect();
            // With the port closed, the edit is put back and the disconnected message is shown.
            window.Edit("P02.10", "9");
            Assert.Equal("0", window.Value("P02.10"));
            Assert.True(bench.Said("串口断开连接!"));
        }
    }

    [Fact]
    public void ADescriptionWithOneGroupIsReadWhole()
    {
        bench.Drive.Registers[210] = 77;
        using (Window window = new Window(bench))
        {
            string path = Path.Combine(bench.Dir, "onegroup.xml");
            // The non-greedy Singleline pattern removes each whole Object element of groups P00
            // and P01, leaving only P02.
            File.WriteAllText(path, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(FirstLoadForm.xmlpath), @"<Object>\s*<Group>P0[01]</Group>.*?</Object>", "", System.Text.RegularExpressions.RegexOptions.Singleline));
            window.Parameters.Readxml(path);
            Assert.Single(window.Tree.Nodes[0].Nodes.Cast<TreeNode>());
            window.Read();
            Assert.Equal((ushort)77, window.Value("P02.10"));
        }
    }

    [Fact]
    public void ShowingTheTableAgainDuringTheFirstReadStartsNoSecondRead()
    {
        // With Link.rc at 2 the drive gives no replies, so each register read fails and its
        // address is added to errortext.
        Link.rc = 2;
        // errortext is static and may still hold text from an earlier test, so it is cleared
        // first.
        LoadandSendprogressForm.errortext = null;
        using (Window window = new Window(bench))
        {
            window.Parameters.Hide();
            window.Parameters.Show();
            // Waiting until address 0 is listed makes sure the first read is running before the
            // table is shown again.
            Assert.True(Bench.Until(() => (LoadandSendprogressForm.errortext ?? "").Contains("0、"), 20000));
            window.Parameters.Hide();
            window.Parameters.Show();
            // A second read would start its list of failed addresses afresh.
            Bench.Until(() => false, 500);
            Assert.StartsWith("读取错误的寄存器：0、", LoadandSendprogressForm.errortext);
            // Closing the progress window lets the read finish and append its completion text.
            Application.OpenForms.OfType<LoadandSendprogressForm>().Single().Close();
            Assert.True(Bench.Until(() => (LoadandSendprogressForm.errortext ?? "").Contains("参数读取完成!"), 10000));
        }
    }

    [Fact]
    public void SelectingAGroupShowsOnlyItsRows()
    {
        using (Window window = new Window(bench))
        {
            window.Tree.SelectedNode = window.Tree.Nodes[0].Nodes[1];
            // groupselect holds the chosen group's name, or ALL for the root; rows of other groups
            // are hidden.
            Assert.Equal("P01", window.Parameters.groupselect);
            Assert.True(window.Row("P01.06").Visible);
            Assert.False(window.Row("P00.01").Visible);
            Assert.False(window.Row("P02.10").Visible);
            window.Tree.SelectedNode = window.Tree.Nodes[0];
            Assert.Equal("ALL", window.Parameters.groupselect);
            Assert.True(window.Row("P00.01").Visible);
        }
    }

    [Fact]
    public void SaveWritesTheListAndIsRefusedInHexadecimal()
    {
        using (Window window = new Window(bench))
        {
            string path = Path.Combine(bench.Dir, "RS Servo.rtcfg");
            // NextFileName answers the next file dialog, so the save needs no user.
            bench.NextFileName = path;
            Private.Click(window.Main, "TSBtn_Save_Click");
            Assert.True(bench.Said("参数保存成功!"));
            string[] lines = File.ReadAllLines(path);
            // The file starts with a title line and the device name, followed by one "address
            // value" line per parameter. Combo values keep their full text.
            Assert.Equal(new[] { "RT parameter list", "RS Servo", "P00.00 0", "P00.01 4" }, lines.Take(4));
            Assert.Contains("P01.00 0-位置模式", lines);
            Assert.Equal(14, lines.Length);

            // Saving works only in decimal, so the static base is switched to 16 directly to reach
            // the refusal.
            ParameterForm.NumBase = 16;
            try
            {
                Private.Click(window.Main, "TSBtn_Save_Click");
                Assert.True(bench.Said("请切换为10进制的数据保存"));
            }
            finally
            {
                ParameterForm.NumBase = 10;
            }
        }
    }

    [Fact]
    public void ReadWithNoReplyListsTheFailedAddressesUntilTheProgressWindowCloses()
    {
        Link.rc = 2;
        using (Window window = new Window(bench))
        {
            Private.Click(window.Main, "TSBtn_Read_Click");
            LoadandSendprogressForm progress = Application.OpenForms.OfType<LoadandSendprogressForm>().Single();
            Assert.True(Bench.Until(() => (LoadandSendprogressForm.errortext ?? "").Contains("0、"), 20000));
            progress.Close();
            Assert.False(LoadandSendprogressForm.formisopen);
            Assert.True(Bench.Until(() => (LoadandSendprogressForm.errortext ?? "").Contains("参数读取完成!"), 10000));
            Assert.StartsWith("读取错误的寄存器：0、", LoadandSendprogressForm.errortext);
            // Once the progress window closes, no further failures are listed, so group P01's
            // register 100 never appears.
            Assert.DoesNotContain("100、", LoadandSendprogressForm.errortext);
        }
    }
}
