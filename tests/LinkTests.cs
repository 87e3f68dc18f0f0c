/*
 * Tests the connection dialog and the drive-description dialog against the shared Bench fixture.
 * Each test drives the dialog's private controls and Click handlers through reflection. It then
 * checks the port or socket state, the static fields the dialog sets, and the message boxes that
 * the Bench watcher records.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenlaLin;

[Collection("Drive")]
public class LinkTests
{
    readonly Bench bench;
    /// <summary>
    /// Reset opens the port, so it is closed again here; each Link test then starts with no open
    /// serial link.
    /// </summary>
    public LinkTests(Bench bench) { this.bench = bench; bench.Reset(); bench.Disconnect(); }

    [Fact]
    public void ConnectOpensTheDrivesPortWithTheChosenStation()
    {
        // The drive answers only frames addressed to its own station, so a value read back proves
        // that the dialog's station number reached Link.rc.
        bench.Drive.Station = 5;
        bench.Drive.Registers[10] = 321;
        using (Link link = new Link())
        {
            Private.Get<ComboBox>(link, "CB_Port").Text = bench.PortPath;
            Private.Get<NumericUpDown>(link, "Num_Station").Value = 5;
            Private.Click(link, "Btn_Connect_Click");
            Assert.Equal(DialogResult.OK, link.DialogResult);
        }
        Assert.True(ModbusRW.sp.IsOpen);
        Assert.Equal(5, Link.rc);
        ushort[] data = new ushort[1];
        // A read only succeeds if the frame carries station 5; the expected result is 0, and the
        // value 321 proves the reply came from the drive.
        Assert.Equal(0, ModbusRW.modbusRWcs.ReadRegister(Link.rc, 10, 1, data));
        Assert.Equal(321, data[0]);
    }

    [Fact]
    public void AnEmptyPortNameLeavesThePortClosed()
    {
        using (Link link = new Link())
        {
            Private.Get<ComboBox>(link, "CB_Port").Text = "";
            Private.Click(link, "Btn_Connect_Click");
            Assert.NotEqual(DialogResult.OK, link.DialogResult);
        }
        Assert.False(ModbusRW.sp.IsOpen);
        Assert.True(bench.Said("串口打开失败!"));
    }

    [Fact]
    public void TcpButtonConnectsAndRegisterCallsGoOverTcp()
    {
        // The high bit is set, so reading it back unchanged into a ushort shows no sign handling
        // on the way.
        bench.Drive.Registers[20] = 0x8001;
        using (Link link = new Link())
        {
            Private.Get<TextBox>(link, "TB_IP").Text = "127.0.0.1";
            Private.Get<NumericUpDown>(link, "Num_TcpPort").Value = bench.TcpPort;
            Private.Click(link, "Btn_TcpConnect_Click");
            Assert.Equal(DialogResult.OK, link.DialogResult);
        }
        try
        {
            Assert.True(ModbusRW.sockClient.Connected);
            // The serial port was closed by the constructor and must stay closed when the TCP
            // button connects.
            Assert.False(ModbusRW.sp.IsOpen);
            ushort[] data = new ushort[2];
            Assert.Equal(0, ModbusRW.modbusRWcs.ReadRegister(Link.rc, 20, 2, data));
            Assert.Equal(new ushort[] { 0x8001, 0 }, data);
            ModbusRW.modbusRWcs.WriteRegister(Link.rc, 30, 0x1234);
            Assert.Equal(0x1234, bench.Drive.Registers[30]);
            // The short -1 travels as its two's-complement word, so the register holds 0xFFFF.
            ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, 40, 2, new short[] { -1, 2 });
            Assert.Equal(new ushort[] { 0xFFFF, 2 }, new[] { bench.Drive.Registers[40], bench.Drive.Registers[41] });
        }
        finally
        {
            // Closing the socket and setting it to null keeps the TCP link from leaking into later
            // tests, which test sockClient for null.
            ModbusRW.sockClient.Close();
            ModbusRW.sockClient = null;
        }
    }

    [Fact]
    public void ARefusedTcpConnectionIsReported()
    {
        using (Link link = new Link())
        {
            Private.Get<TextBox>(link, "TB_IP").Text = "127.0.0.1";
            // Nothing is expected to listen on port 1 of the loopback address, so the connection
            // is refused.
            Private.Get<NumericUpDown>(link, "Num_TcpPort").Value = 1;
            Private.Click(link, "Btn_TcpConnect_Click");
        }
        Assert.Null(ModbusRW.sockClient);
        Assert.True(bench.Said("网络连接失败!"));
    }
}

[Collection("Drive")]
public class FirstLoadFormTests
{
    readonly Bench bench;
    /// <summary>
    /// No Disconnect here, unlike LinkTests; the port stays open from Reset.
    /// </summary>
    public FirstLoadFormTests(Bench bench) { this.bench = bench; bench.Reset(); }

    [Fact]
    public void OkSetsThePathOfTheChosenDescription()
    {
        using (FirstLoadForm form = new FirstLoadForm())
        {
            ComboBox files = Private.Get<ComboBox>(form, "comboBox1");
            Assert.Contains("RS Servo", files.Items.Cast<object>());
            files.SelectedItem = "RS Servo";
            Private.Click(form, "Btn_OK_Click");
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }
        // The chosen name becomes the path base directory, xml folder, name plus ".xml"; for "RS
        // Servo" that is xml/RS Servo.xml under the program's directory.
        Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xml", "RS Servo.xml"), FirstLoadForm.xmlpath);
        Assert.True(File.Exists(FirstLoadForm.xmlpath));
    }

    [Fact]
    public void WithNothingChosenItReportsAndStays()
    {
        using (FirstLoadForm form = new FirstLoadForm())
        {
            // An index of -1 clears the selection, which is the case the dialog must refuse.
            Private.Get<ComboBox>(form, "comboBox1").SelectedIndex = -1;
            Private.Click(form, "Btn_OK_Click");
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
        }
        Assert.True(bench.Said("请选择驱动器型号!"));
    }
}
