/*
 * Builds the main window around a ParameterForm shown inside its panel, with a toolbar whose
 * buttons connect through Link, close the serial and TCP links, start a full register read on a
 * worker thread, save the parameter file and open MulForm or PointSettingsForm at most once each.
 * Static flags such as language, readbtnisopen and MULisopen are shared with the other windows. A
 * 500 ms timer reads register 1526 for PRModeForm whenever the serial port is open and
 * Reuse.ModbusRWPriority is 3.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Reusecommon;

namespace ZenlaLin
{
    /// <summary>
    /// The main window: the parameter table embedded in it, and a toolbar that connects, reads,
    /// saves and opens the other windows.
    /// </summary>
    public partial class ZenlaLin : Form
    {
        /// <summary>
        /// 0 Chinese, 1 English.
        /// </summary>
        public static int language = 0;
        /// <summary>
        /// Set while a full read may run; ParameterForm clears it after each read.
        /// </summary>
        public static bool readbtnisopen;
        /// <summary>
        /// Guards MulForm against a second copy: set when the window is opened; while it stays
        /// true, the Multi button does nothing.
        /// </summary>
        public static bool MULisopen;
        public static string Inertiaisbeing;
        /// <summary>
        /// The one parameter table of the window; Read, Save and the language menu all act on this
        /// instance.
        /// </summary>
        ParameterForm parameterForm = new ParameterForm();

        public ZenlaLin()
        {
            InitializeComponent();
            // A form can only be added to another control's Controls when it is not top-level;
            // WinForms throws otherwise.
            parameterForm.TopLevel = false;
            parameterForm.Dock = DockStyle.Fill;
            this.panel1.Controls.Add(parameterForm);
            parameterForm.Show();
            // Applies the static language, so a window built after a language change starts in
            // that language.
            ChangeLanguage(language);
            // From here on timer1_Tick polls the drive.
            timer1.Start();
        }

        /// <summary>
        /// Only 0 and 1 change the texts; any other value leaves them as they are.
        /// </summary>
        private void ChangeLanguage(int languageselect)
        {
            switch (languageselect)
            {
                case 0:
                    this.Text = "伺服参数设置";
                    TSBtn_Connect.Text = "连接";
                    TSBtn_Disconnect.Text = "断开";
                    TSBtn_Read.Text = "读取";
                    TSBtn_Save.Text = "保存";
                    TSBtn_Multi.Text = "多段";
                    TSBtn_Points.Text = "任务点";
                    TSBtn_Language.Text = "语言";
                    break;
                case 1:
                    this.Text = "Servo parameters";
                    TSBtn_Connect.Text = "Connect";
                    TSBtn_Disconnect.Text = "Disconnect";
                    TSBtn_Read.Text = "Read";
                    TSBtn_Save.Text = "Save";
                    TSBtn_Multi.Text = "Multi";
                    TSBtn_Points.Text = "Points";
                    TSBtn_Language.Text = "Language";
                    break;
            }
        }

        /// <summary>
        /// Modal, so the main window is blocked until the connection dialog closes.
        /// </summary>
        private void TSBtn_Connect_Click(object sender, EventArgs e)
        {
            Link link = new Link();
            link.ShowDialog(this);
        }

        private void TSBtn_Disconnect_Click(object sender, EventArgs e)
        {
            // Closes both kinds of link, since either one may be open; sockClient is set to null
            // so later checks for null see that no TCP link is open.
            ModbusRW.modbusRWcs.CloseRTU();
            if (ModbusRW.sockClient != null)
            {
                ModbusRW.sockClient.Close();
                ModbusRW.sockClient = null;
            }
        }

        /// <summary>
        /// The same start as ParameterForm_VisibleChanged: the progress window once, then
        /// ReadAllRegister on a new thread.
        /// </summary>
        private void TSBtn_Read_Click(object sender, EventArgs e)
        {
            // Only the serial port is checked, so with only a TCP link open the read is refused
            // with the message below.
            if (ModbusRW.sp.IsOpen)
            {
                if (!LoadandSendprogressForm.formisopen)
                {
                    LoadandSendprogressForm progressForm = new LoadandSendprogressForm();
                    progressForm.TopLevel = true;
                    LoadandSendprogressForm.formisopen = true;
                    progressForm.Show();
                }
                // Set before the thread starts, so ReadAllRegister already sees it.
                readbtnisopen = true;
                // The read runs off the UI thread and does not block the window.
                Thread readThread = new Thread(parameterForm.ReadAllRegister);
                readThread.Start();
            }
            else
            {
                Reuse.Reportext("请先连接驱动器!", "Please connect the drive first!");
            }
        }

        private void TSBtn_Save_Click(object sender, EventArgs e)
        {
            parameterForm.WriteParameterfile();
        }

        private void TSBtn_Multi_Click(object sender, EventArgs e)
        {
            if (!MULisopen)
            {
                // Set before the window is created, so a second click cannot open a second copy.
                MULisopen = true;
                MulForm mulForm = new MulForm();
                mulForm.Show();
            }
        }

        private void TSBtn_Points_Click(object sender, EventArgs e)
        {
            if (!PointSettingsForm.PointSettingsIsopen)
            {
                PointSettingsForm.PointSettingsIsopen = true;
                PointSettingsForm pointSettingsForm = new PointSettingsForm();
                pointSettingsForm.Show();
            }
        }

        private void TSMenu_Chinese_Click(object sender, EventArgs e)
        {
            language = 0;
            ChangeLanguage(language);
            // The embedded table keeps its own texts and is switched along with the toolbar.
            parameterForm.parameterformchangelanguage(language);
        }

        private void TSMenu_English_Click(object sender, EventArgs e)
        {
            language = 1;
            ChangeLanguage(language);
            parameterForm.parameterformchangelanguage(language);
        }

        /// <summary>
        /// Background read of the running point number (register 1526) for PRModeForm, only while
        /// no form holds the bus.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (ModbusRW.sp.IsOpen && Reuse.ModbusRWPriority == 3)
            {
                ushort[] data = new ushort[1];
                // On a failed read, Readnumber keeps its previous value.
                if (ModbusRW.modbusRWcs.ReadRegister(Link.rc, 1526, 1, data) == ModbusRW.SUCCESS)
                {
                    PRModeForm.Readnumber = data[0];
                }
            }
        }
    }
}
