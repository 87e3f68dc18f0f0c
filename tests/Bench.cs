using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SimDrive;
using Xunit;
using ZenlaLin;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The test bench: a socat pty pair as the cable, the simulated drive on one end and the
/// program's serial port on the other, and a watcher that answers the program's message boxes and
/// file dialogs.
/// </summary>
public sealed class Bench : IDisposable
{
    public readonly SimulatedDrive Drive = new SimulatedDrive();
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "zenlalin-" + Guid.NewGuid().ToString("N"));
    public readonly int TcpPort;
    /// <summary>The texts of the message boxes the program showed, oldest first.</summary>
    public readonly ConcurrentQueue<string> Messages = new ConcurrentQueue<string>();
    /// <summary>The path the next save or open dialog is given.</summary>
    public volatile string NextFileName;
    private readonly Process socat;
    private volatile bool watching = true;

    public string PortPath { get { return Path.Combine(Dir, "program"); } }

    public Bench()
    {
        Directory.CreateDirectory(Dir);
        socat = Process.Start(new ProcessStartInfo("socat", string.Format("pty,raw,echo=0,link={0}/drive pty,raw,echo=0,link={0}/program", Dir)) { UseShellExecute = false });
        for (int i = 0; i < 100 && !(File.Exists(Path.Combine(Dir, "drive")) && File.Exists(PortPath)); i++)
        {
            Thread.Sleep(50);
        }
        Drive.StartSerial(Path.Combine(Dir, "drive"));
        TcpPort = Drive.StartTcp(0);
        Thread watcher = new Thread(Watch);
        watcher.IsBackground = true;
        watcher.Start();
    }

    /// <summary>
    /// Puts the program back where it starts: port open at station 1, Chinese, nothing queued,
    /// all drive registers 0.
    /// </summary>
    public void Reset()
    {
        Connect();
        Link.rc = 1;
        Drive.Station = 1;
        global::ZenlaLin.ZenlaLin.language = 0;
        global::ZenlaLin.ZenlaLin.readbtnisopen = false;
        global::ZenlaLin.ZenlaLin.MULisopen = false;
        PointSettingsForm.PointSettingsIsopen = false;
        LoadandSendprogressForm.formisopen = false;
        Reusecommon.Reuse.ModbusRWPriority = 3;
        Reusecommon.Reuse.modbusdelay();
        Array.Clear(Drive.Registers, 0, Drive.Registers.Length);
        string message;
        while (Messages.TryDequeue(out message)) { }
    }

    public void Connect()
    {
        if (!ModbusRW.sp.IsOpen)
        {
            Assert.Equal(ModbusRW.SUCCESS, ModbusRW.modbusRWcs.ConnectRTU(PortPath, 9600, 1, 8, "None"));
        }
    }

    public void Disconnect()
    {
        ModbusRW.modbusRWcs.CloseRTU();
    }

    public void Dispose()
    {
        watching = false;
        Disconnect();
        Drive.Dispose();
        try { socat.Kill(); } catch (InvalidOperationException) { }
        Directory.Delete(Dir, true);
    }

    /// <summary>
    /// Waits, pumping the calling thread's messages, until done holds; false after the timeout.
    /// </summary>
    public static bool Until(Func<bool> done, int milliseconds = 5000)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            if (watch.ElapsedMilliseconds > milliseconds) return false;
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return true;
    }

    public bool Said(string text)
    {
        return Until(() => Messages.Contains(text), 3000);
    }

    private void Watch()
    {
        while (watching)
        {
            Thread.Sleep(50);
            Form[] forms;
            try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
            catch (InvalidOperationException) { continue; }
            foreach (Form form in forms)
            {
                string type = form.GetType().Name;
                if (type == "MessageBoxForm" && form.Visible)
                {
                    Messages.Enqueue((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.BeginInvoke((Action)form.Close);
                }
                else if (type == "DialogForm" && form.Visible && NextFileName != null)
                {
                    string name = NextFileName;
                    NextFileName = null;
                    form.BeginInvoke((Action)(() => AnswerFileDialog(form, name)));
                }
            }
        }
    }

    /// <summary>
    /// Types the path into the file name box and presses Save or Open.
    /// </summary>
    private static void AnswerFileDialog(Form form, string name)
    {
        ComboBox fileName = form.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
        fileName.Text = name;
        form.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
    }
}

[CollectionDefinition("Drive")]
public class DriveCollection : ICollectionFixture<Bench> { }

/// <summary>
/// Reaches the program's private members the way its own events do.
/// </summary>
public static class Private
{
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

    public static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, Any).GetValue(target);
    }

    public static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, Any).Invoke(target, args);
    }

    /// <summary>
    /// Runs a button's Click handler, as a click does.
    /// </summary>
    public static void Click(object form, string handler)
    {
        Call(form, handler, null, EventArgs.Empty);
    }

    /// <summary>
    /// Puts a value in a grid cell and ends the edit through the form's CellEndEdit handler.
    /// </summary>
    public static void Edit(object form, DataGridView grid, string handler, int row, int column, object value)
    {
        grid.Rows[row].Cells[column].Value = value;
        Call(form, handler, grid, new DataGridViewCellEventArgs(column, row));
    }
}
