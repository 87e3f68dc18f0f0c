/*
 * Shows a drive's parameter table in a grid grouped by a tree, builds it from an XML description
 * file, and moves values between that grid and the drive over Modbus. Readxml fills the grid, the
 * per-language text lists, the option blocks for list-valued parameters and several public static
 * lists and dictionaries; SendScopeRegister then derives the Tor, Multi and DEPA lists from the
 * finished grid. ReadAllRegister reads each group as one block through ReadgroupRegister. When a
 * block read fails, it falls back to row-by-row reads through ReadxmlRegister and ReadModbusMode.
 * CellEndEdit checks edits of the value column against the row's limits and writes them back. The
 * Readxmldata flag marks programmatic grid updates so the edit handlers ignore them, and NumBase
 * decides whether numbers are shown and typed in decimal or hex.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenlaLin
{
    public class ParameterForm : Form
    {
        /// <summary>
        /// Right-click menu of the grid. The constructor adds a decimal item and a hex item, and
        /// the click handlers walk its items so that just one stays checked.
        /// </summary>
        private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();

        /// <summary>
        /// Display base for the value column, 10 or 16. ReadgroupRegister and ReadxmlRegister
        /// format numbers with it, CellEndEdit parses typed text with it, and WriteParameterfile
        /// refuses to save while it is 16.
        /// </summary>
        public static int NumBase = 10;
        /// <summary>
        /// Filled from SpecialFun/Multinum and SpecialFun/Multioff by int.Parse. A file without the
        /// node keeps the value from the previous load, because these statics are never reset.
        /// </summary>
        public static int Multinum;
        public static int Multioff;

        /// <summary>
        /// Taken from the root element's Productname attribute. It heads the saved parameter text
        /// and becomes the tree's root node text, which is also the default file name when saving.
        /// </summary>
        public static string ProductModel;
        /// <summary>
        /// Inner text of the SpecialFunRegister nodes. Like the other values read from optional
        /// nodes, each keeps its earlier value when a later file lacks the node.
        /// </summary>
        public static string Saveregister;
        public static string ReSetregister;
        public static string Alarmregister;
        /// <summary>
        /// Path of the XML file most recently passed to Readxml. It is set before the file is
        /// loaded, so it changes even if loading fails.
        /// </summary>
        public static string current_driver_path;
        /// <summary>
        /// Alarm texts and solutions keyed by the Item text of each AlarmCode/Object. The _cn
        /// dictionaries take entries tagged LcId 2052 and the _en ones take LcId 1033; entries with
        /// other LcId values are ignored.
        /// </summary>
        public static Dictionary<string, string> Alarmcode_cn = new Dictionary<string, string>();
        public static Dictionary<string, string> Alarmcode_en = new Dictionary<string, string>();
        public static Dictionary<string, string> AlarmSolution_cn = new Dictionary<string, string>();
        public static Dictionary<string, string> AlarmSolution_en = new Dictionary<string, string>();
        /// <summary>
        /// Maps a StructureName to its option text, one dictionary per language. The value is
        /// multi-line text with one option per line, and Readxml splits it when a parameter's
        /// ColumnType/DataType names the structure.
        /// </summary>
        public static Dictionary<string, string> Datatypeden = new Dictionary<string, string>();
        public static Dictionary<string, string> Datatypedcn = new Dictionary<string, string>();
        /// <summary>
        /// Parallel lists for the rows whose address group is P13: the address, the name in the
        /// current language and the data type. They are rebuilt each time the names are filled in.
        /// </summary>
        public static List<string> P13Addr = new List<string>();
        public static List<string> P13Name = new List<string>();
        public static List<string> P13type = new List<string>();
        /// <summary>
        /// MultiAddr is filled from MultiTune/Item. For each of those addresses found in the grid,
        /// SendScopeRegister adds a name and a type, in MultiAddr order.
        /// </summary>
        public static List<string> MultiAddr = new List<string>();
        public static List<string> MultiName = new List<string>();
        public static List<string> Multitype = new List<string>();
        /// <summary>
        /// Toraddr is filled from TorquePiTune/Item. For each of those addresses found in the grid,
        /// SendScopeRegister adds a name, a type, and either the value text or the marker
        /// "Comobox". For marked rows the options go to Torvaluecombox, and each row's set ends
        /// with a single space entry.
        /// </summary>
        public static List<string> Toraddr = new List<string>();
        public static List<string> Torname = new List<string>();
        public static List<string> Torvalue = new List<string>();
        public static List<string> Torvaluecombox = new List<string>();
        public static List<string> Tortype = new List<string>();
        /// <summary>
        /// Same layout as the Tor lists. SendScopeRegister fills them from the GainTune/Item
        /// addresses.
        /// </summary>
        public static List<string> DEPAaddr = new List<string>();
        public static List<string> DEPAname = new List<string>();
        public static List<string> DEPAvalue = new List<string>();
        public static List<string> DEPAvaluecombox = new List<string>();
        public static List<string> DEPAtype = new List<string>();
        /// <summary>
        /// Readxml sets this to true, and ReadAllRegister clears it after its first full pass.
        /// While it is true, a read covers every group whatever the tree selection is, and
        /// ParameterForm_VisibleChanged may start a read.
        /// </summary>
        public static bool readisfirst = true;
        /// <summary>
        /// True while code, not the user, changes the grid. CellBeginEdit and CellEndEdit act only
        /// when it is false. Readxml, ReadAllRegister, parameterformchangelanguage and the revert
        /// steps in CellEndEdit set it before touching cells and clear it afterwards.
        /// </summary>
        private bool Readxmldata = true;
        /// <summary>
        /// Tree node texts per language. Each is the group code, a space, then the group name.
        /// ReadAllRegister and treeView1_AfterSelect split the text at whitespace to get the code
        /// back.
        /// </summary>
        private List<string> groupnamecn = new List<string>();
        private List<string> groupnameen = new List<string>();
        /// <summary>
        /// Parameter names, force-time texts and units. These lists are matched to grid rows by
        /// index, entry i to row i, so each SubItem must add exactly one entry of each language to
        /// each list.
        /// </summary>
        private List<string> namecn = new List<string>(), nameen = new List<string>();
        private List<string> forcecn = new List<string>(), forceen = new List<string>();
        private List<string> unitcn = new List<string>(), uniten = new List<string>();
        /// <summary>
        /// Flattened option lists for the list-valued rows: one block per such row, in grid order,
        /// each block ended by a "|" entry. Options have the form value-label, and the text before
        /// the first '-' is what register values are compared with.
        /// </summary>
        private List<string> cellcn = new List<string>(), cellen = new List<string>();
        /// <summary>
        /// Group code chosen in the tree, or "ALL" when the root is selected. After the first full
        /// read, ReadAllRegister reads only this group unless it is "ALL".
        /// </summary>
        public string groupselect = "ALL";
        /// <summary>
        /// Grid row indexes of the group being read. ReadAllRegister fills it just before each
        /// ReadgroupRegister call, and ReadgroupRegister uses it to place the words it reads.
        /// </summary>
        private List<int> groupxmlrowindex = new List<int>();
        /// <summary>
        /// Value-column text saved when an edit starts. CellEndEdit writes it back when it does not
        /// accept the new value.
        /// </summary>
        private string cellbeginchange = "";
        /// <summary>
        /// Sets up double buffering for the form and, through reflection, for the grid. It then
        /// builds the decimal/hex context menu with labels for language 0 or 1; for any other
        /// language no menu is attached. Decimal starts checked, which matches NumBase's initial
        /// 10.
        /// </summary>
        public ParameterForm()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            InitializeComponent();
            // DoubleBuffered is a non-public property of DataGridView, so it is set through
            // reflection with the NonPublic and Instance binding flags.
            Xmldata.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Xmldata, true, null);
            switch (ZenlaLin.language)
            {
                case 0:
                    ToolStripMenuItem DecSwitch = (ToolStripMenuItem)contextMenu.Items.Add("10进制");//转换为10进制显示
                    ToolStripMenuItem HexSwitch = (ToolStripMenuItem)contextMenu.Items.Add("16进制");//转换为16进制显示
                    Xmldata.ContextMenuStrip = contextMenu;
                    DecSwitch.Click += new EventHandler(DecimalMenuItem_Click);
                    HexSwitch.Click += new EventHandler(HexMenuItem_Click);
                    DecSwitch.Checked = true;
                    HexSwitch.Checked = false;
                    break;
                case 1:
                    ToolStripMenuItem DecSwitch2 = (ToolStripMenuItem)contextMenu.Items.Add("Decimal");//转换为10进制显示
                    ToolStripMenuItem HexSwitch2 = (ToolStripMenuItem)contextMenu.Items.Add("Hexadecimal");//转换为16进制显示
                    Xmldata.ContextMenuStrip = contextMenu;
                    DecSwitch2.Click += new EventHandler(DecimalMenuItem_Click);
                    HexSwitch2.Click += new EventHandler(HexMenuItem_Click);
                    DecSwitch2.Checked = true;
                    HexSwitch2.Checked = false;
                    break;
            }
        }

        /// <summary>
        /// Switches the display to decimal. The clicked item is checked and every other menu item
        /// unchecked. If the serial port is open, all registers are read again so the value column
        /// is reformatted. That read runs on the calling thread. readbtnisopen is set first because
        /// the per-group loops in ReadAllRegister run only while it is set, and ReadAllRegister
        /// clears it when done.
        /// </summary>
        private void DecimalMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem selectedToolStripMenuItem = sender as ToolStripMenuItem;

            if (selectedToolStripMenuItem != null)
            {
                //设置菜单勾选情况
                selectedToolStripMenuItem.Checked = true;

                // The cast yields null for items that are not ToolStripMenuItem, and those are
                // skipped.
                foreach (ToolStripItem toolStripItem in contextMenu.Items)
                {
                    ToolStripMenuItem toolStripMenuItemOfLocal = toolStripItem as ToolStripMenuItem;
                    if (toolStripMenuItemOfLocal != null && toolStripMenuItemOfLocal != selectedToolStripMenuItem)
                    {
                        toolStripMenuItemOfLocal.Checked = false;
                    }
                }
            }
            // If the port is closed, only the base changes. The values already shown keep their
            // old format until the next read.
            NumBase = 10;//10
            if (ModbusRW.sp.IsOpen)
            {
                ZenlaLin.readbtnisopen = true;
                ReadAllRegister();
            }
        }
        /// <summary>
        /// Same as DecimalMenuItem_Click with base 16. After the re-read, numeric rows show hex
        /// text, while list-valued rows keep their option text, since their display does not depend
        /// on NumBase.
        /// </summary>
        private void HexMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem selectedToolStripMenuItem = sender as ToolStripMenuItem;

            if (selectedToolStripMenuItem != null)
            {
                //设置菜单勾选情况
                selectedToolStripMenuItem.Checked = true;

                foreach (ToolStripItem toolStripItem in contextMenu.Items)
                {
                    ToolStripMenuItem toolStripMenuItemOfLocal = toolStripItem as ToolStripMenuItem;
                    if (toolStripMenuItemOfLocal != null && toolStripMenuItemOfLocal != selectedToolStripMenuItem)
                    {
                        toolStripMenuItemOfLocal.Checked = false;
                    }
                }
            }
            NumBase = 16;//16
            if (ModbusRW.sp.IsOpen)
            {
                ZenlaLin.readbtnisopen = true;
                ReadAllRegister();
            }
        }
        /// <summary>
        /// Loads the file at FirstLoadForm.xmlpath, then applies the current language. Any
        /// exception from either step, such as unreadable XML or a repeated dictionary key, is
        /// reported in both languages and logged. The grid then stays as far as Readxml got.
        /// </summary>
        private void ParameterForm_Load(object sender, EventArgs e)
        {
            try
            {
                Readxml(FirstLoadForm.xmlpath);
                parameterformchangelanguage(ZenlaLin.language);
            }
            catch (Exception ex)
            {
                Reusecommon.Reuse.Reportext("读取XML文件时出错!", "Error reading XML file!");
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds everything derived from the XML file at path. It clears the grid and per-load
        /// lists, then reads the special registers and settings, the structure and alarm
        /// dictionaries and the scope channel settings. It adds one grid row per
        /// Object/Info/SubItem and makes rows with a ColumnType into combo cells. Finally it fills
        /// names, units and tree nodes in the current language, recomputes the Tor, Multi and DEPA
        /// lists and rebuilds the nomodbussavefile text.
        /// </summary>
        public void Readxml(string path)
        {
            Readxmldata = true;
            // Every later step appends, so the grid and per-load lists are cleared first. The P13
            // lists, the Tor/Multi/DEPA name lists and the structure dictionaries are cleared at
            // the point where they are refilled.
            Xmldata.Rows.Clear();
            namecn.Clear();
            nameen.Clear();
            forcecn.Clear();
            forceen.Clear();
            unitcn.Clear();
            uniten.Clear();
            groupnamecn.Clear();
            groupnameen.Clear();
            cellcn.Clear();
            cellen.Clear();
            Toraddr.Clear();
            MultiAddr.Clear();
            DEPAaddr.Clear();
            Alarmcode_cn.Clear();
            Alarmcode_en.Clear();
            AlarmSolution_cn.Clear();
            AlarmSolution_en.Clear();

            current_driver_path = path;
            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            xd.Load(path);
            System.Xml.XmlNode xnRoot = xd.DocumentElement;
            // XPath relative to the root element. Each of these optional nodes is read only if it
            // is present.
            System.Xml.XmlNode xns = xnRoot.SelectSingleNode("SpecialFunRegister/SaveRegister");
            if (xns != null)
            {
                Saveregister = xns.InnerText;
            }
            System.Xml.XmlNode xnpw = xnRoot.SelectSingleNode("SpecialFunRegister/ReSetRegister");
            if (xnpw != null)
            {
                ReSetregister = xnpw.InnerText;
            }
            System.Xml.XmlNode xna = xnRoot.SelectSingleNode("SpecialFunRegister/ServoStatusRegister");
            if (xna != null)
            {
                Alarmregister = xna.InnerText;
            }
            System.Xml.XmlNode xni = xnRoot.SelectSingleNode("SpecialFun/Inertia");
            if (xni != null)
            {
                ZenlaLin.Inertiaisbeing = xni.InnerText;
            }

            //---------------结构名称结构
            Datatypeden.Clear();
            Datatypedcn.Clear();
            // Each StructureName is stored once per language. Dictionary.Add throws on a repeated
            // name, which ends Readxml and lands in the caller's catch.
            foreach (System.Xml.XmlNode n in xnRoot.SelectNodes("DataStructure/Structure"))
            {
                string structurename = n.SelectSingleNode("StructureName").InnerText;
                foreach (System.Xml.XmlNode n2 in n.SelectNodes("Name"))
                {
                    if (n2.Attributes["LcId"].Value == "2052")
                    {
                        Datatypedcn.Add(structurename, n2.InnerText);
                    }
                    if (n2.Attributes["LcId"].Value == "1033")
                    {
                        Datatypeden.Add(structurename, n2.InnerText);
                    }
                }
            }

            //---------------乘数
            System.Xml.XmlNode xnmultinum = xnRoot.SelectSingleNode("SpecialFun/Multinum");
            if (xnmultinum != null)
            {
                // int.Parse throws on text that is not a whole number, ending the load the same
                // way.
                Multinum = int.Parse(xnmultinum.InnerText);
            }

            System.Xml.XmlNode xnmultioff = xnRoot.SelectSingleNode("SpecialFun/Multioff");
            if (xnmultioff != null)
            {
                Multioff = int.Parse(xnmultioff.InnerText);
            }

            //-------------转矩限制
            foreach (System.Xml.XmlNode n in xnRoot.SelectNodes("TorquePiTune/Item"))
            {
                // Each Item holds a grid address in group.SubIdx form. SendScopeRegister matches
                // it against column 0 by exact text.
                Toraddr.Add(n.InnerText);
            }
            foreach (System.Xml.XmlNode n in xnRoot.SelectNodes("MultiTune/Item"))
            {
                MultiAddr.Add(n.InnerText);
            }
            foreach (System.Xml.XmlNode n in xnRoot.SelectNodes("GainTune/Item"))
            {
                DEPAaddr.Add(n.InnerText);
            }
            //---------------示波器配置
            foreach (System.Xml.XmlNode n in xnRoot.SelectNodes("Scope/Object"))
            {
                // Item selects which sampling mode to fill. "0" to "4" and "10" set fields of
                // Samplingmode0 to Samplingmode4 and Samplingmode10; other values are skipped.
                // Within a mode, SubItems are told apart by their LcId attribute, CH1 to CH4. The
                // text "NULL" gives 0, and any other text goes through Convert.ToInt32, which
                // throws on non-numeric text. Channels with no SubItem keep their previous values.
                string item = n.SelectSingleNode("Item").InnerText;
                switch (item)
                {
                    case "0":
                        foreach (System.Xml.XmlNode n2 in n.SelectNodes("SubItem"))
                        {

                            switch (n2.Attributes["LcId"].Value)
                            {
                                case "CH1":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode0.Sm0.samplingmode0_CH1 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode0.Sm0.samplingmode0_CH1 = 0;
                                    }
                                    break;
                                case "CH2":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode0.Sm0.samplingmode0_CH2 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode0.Sm0.samplingmode0_CH2 = 0;
                                    }
                                    break;
                                case "CH3":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode0.Sm0.samplingmode0_CH3 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode0.Sm0.samplingmode0_CH3 = 0;
                                    }
                                    break;
                                case "CH4":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode0.Sm0.samplingmode0_CH4 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode0.Sm0.samplingmode0_CH4 = 0;
                                    }
                                    break;
                            }
                        }
                        break;
                    case "1":
                        foreach (System.Xml.XmlNode n2 in n.SelectNodes("SubItem"))
                        {
                            switch (n2.Attributes["LcId"].Value)
                            {
                                case "CH1":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode1.Sm1.samplingmode1_CH1 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode1.Sm1.samplingmode1_CH1 = 0;
                                    }
                                    break;
                                case "CH2":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode1.Sm1.samplingmode1_CH2 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode1.Sm1.samplingmode1_CH2 = 0;
                                    }
                                    break;
                                case "CH3":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode1.Sm1.samplingmode1_CH3 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode1.Sm1.samplingmode1_CH3 = 0;
                                    }
                                    break;
                                case "CH4":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode1.Sm1.samplingmode1_CH4 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode1.Sm1.samplingmode1_CH4 = 0;
                                    }
                                    break;
                            }
                        }
                        break;
                    case "2":
                        foreach (System.Xml.XmlNode n2 in n.SelectNodes("SubItem"))
                        {
                            switch (n2.Attributes["LcId"].Value)
                            {
                                case "CH1":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode2.Sm2.samplingmode2_CH1 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode2.Sm2.samplingmode2_CH1 = 0;
                                    }
                                    break;
                                case "CH2":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode2.Sm2.samplingmode2_CH2 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode2.Sm2.samplingmode2_CH2 = 0;
                                    }
                                    break;
                                case "CH3":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode2.Sm2.samplingmode2_CH3 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode2.Sm2.samplingmode2_CH3 = 0;
                                    }
                                    break;
                                case "CH4":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode2.Sm2.samplingmode2_CH4 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode2.Sm2.samplingmode2_CH4 = 0;
                                    }
                                    break;
                            }
                        }
                        break;
                    case "3":
                        foreach (System.Xml.XmlNode n2 in n.SelectNodes("SubItem"))
                        {
                            switch (n2.Attributes["LcId"].Value)
                            {
                                case "CH1":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode3.Sm3.samplingmode3_CH1 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode3.Sm3.samplingmode3_CH1 = 0;
                                    }
                                    break;
                                case "CH2":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode3.Sm3.samplingmode3_CH2 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode3.Sm3.samplingmode3_CH2 = 0;
                                    }
                                    break;
                                case "CH3":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode3.Sm3.samplingmode3_CH3 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode3.Sm3.samplingmode3_CH3 = 0;
                                    }
                                    break;
                                case "CH4":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode3.Sm3.samplingmode3_CH4 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode3.Sm3.samplingmode3_CH4 = 0;
                                    }
                                    break;
                            }
                        }
                        break;
                    case "4":

                        foreach (System.Xml.XmlNode n2 in n.SelectNodes("SubItem"))
                        {
                            switch (n2.Attributes["LcId"].Value)
                            {
                                case "CH1":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode4.Sm4.samplingmode4_CH1 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode4.Sm4.samplingmode4_CH1 = 0;
                                    }
                                    break;
                                case "CH2":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode4.Sm4.samplingmode4_CH2 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode4.Sm4.samplingmode4_CH2 = 0;
                                    }
                                    break;
                                case "CH3":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode4.Sm4.samplingmode4_CH3 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode4.Sm4.samplingmode4_CH3 = 0;
                                    }
                                    break;
                                case "CH4":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode4.Sm4.samplingmode4_CH4 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode4.Sm4.samplingmode4_CH4 = 0;
                                    }
                                    break;
                            }
                        }
                        break;
                    case "10":
                        foreach (System.Xml.XmlNode n2 in n.SelectNodes("SubItem"))
                        {
                            switch (n2.Attributes["LcId"].Value)
                            {
                                case "CH1":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode10.Sm10.samplingmode10_CH1 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode10.Sm10.samplingmode10_CH1 = 0;
                                    }
                                    break;
                                case "CH2":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode10.Sm10.samplingmode10_CH2 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode10.Sm10.samplingmode10_CH2 = 0;
                                    }
                                    break;
                                case "CH3":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode10.Sm10.samplingmode10_CH3 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode10.Sm10.samplingmode10_CH3 = 0;
                                    }
                                    break;
                                case "CH4":
                                    if (n2.InnerText != "NULL")
                                    {
                                        Samplingmode10.Sm10.samplingmode10_CH4 = Convert.ToInt32(n2.InnerText);
                                    }
                                    else
                                    {
                                        Samplingmode10.Sm10.samplingmode10_CH4 = 0;
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }

            //--------------报警
            foreach (System.Xml.XmlNode n in xnRoot.SelectNodes("AlarmCode/Object"))
            {
                // Item text is the key in all four alarm dictionaries. A second Object with the
                // same Item and language makes Add throw.
                string item = n.SelectSingleNode("Item").InnerText;
                foreach (System.Xml.XmlNode n2 in n.SelectNodes("Name"))
                {
                    if (n2.Attributes["LcId"].Value == "1033")
                    {
                        Alarmcode_en.Add(item, n2.InnerText);
                    }
                    else if (n2.Attributes["LcId"].Value == "2052")
                    {
                        Alarmcode_cn.Add(item, n2.InnerText);
                    }
                }

                foreach (System.Xml.XmlNode n2 in n.SelectNodes("Solution"))
                {
                    if (n2.Attributes["LcId"].Value == "1033")
                    {
                        AlarmSolution_en.Add(item, n2.InnerText);
                    }
                    else if (n2.Attributes["LcId"].Value == "2052")
                    {
                        AlarmSolution_cn.Add(item, n2.InnerText);
                    }
                }
            }

            // Counts list-valued rows only. It selects which "|"-ended block of cellcn/cellen
            // belongs to the row being added.
            int rowindex = 0;
            // Clearing removes the placeholder nodes from InitializeComponent. The root becomes
            // the product name, and group nodes are added after all Objects have been read.
            treeView1.Nodes.Clear();
            // A missing Productname attribute makes this line throw.
            ProductModel = xnRoot.Attributes["Productname"].Value;
            treeView1.Nodes.Add(xnRoot.Attributes["Productname"].Value);           
            foreach (System.Xml.XmlNode nobj in xnRoot.SelectNodes("Object"))
            {
                // Group is the code part of every address in this Object: group P01 and SubIdx 05
                // give the row address "P01.05".
                string group = nobj.SelectSingleNode("Group").InnerText;
                foreach (System.Xml.XmlNode n2 in nobj.SelectNodes("Name"))
                {
                    if (n2.Attributes["LcId"].Value == "1033")
                    {
                        // Tree text is the group code, a space, then the name. Reads and filtering
                        // later compare the part before the first whitespace.
                        groupnameen.Add(group + " " + n2.InnerText);
                    }
                    else if (n2.Attributes["LcId"].Value == "2052")
                    {
                        groupnamecn.Add(group + " " + n2.InnerText);
                    }
                }
                foreach (System.Xml.XmlNode n in nobj.SelectNodes("Info/SubItem"))
                {
                    // Rows.Add returns the new row's index. With the grid's default new-row line
                    // at the bottom, added rows go just above it, which is why loops over data
                    // rows stop at Rows.Count - 1.
                    int rowindexxml = Xmldata.Rows.Add();
                    string group2 = group + "." + n.SelectSingleNode("SubIdx").InnerText;
                    // Compares the new address with every earlier row. A repeat only shows a
                    // message box; the row is still added.
                    for (int sets = 0; sets < rowindexxml; sets++)
                    {
                        if (group2 == Xmldata.Rows[sets].Cells[0].Value.ToString())
                        {
                            MessageBox.Show(string.Format("XML文件中寄存器地址{0}设置重复", group2));
                            break;
                        }
                    }
                    Xmldata.Rows[rowindexxml].Cells[0].Value = group2;
                    foreach (System.Xml.XmlNode n2 in n.SelectNodes("Name"))
                    {
                        if (n2.Attributes["LcId"].Value == "1033")
                        {
                            nameen.Add(n2.InnerText);
                        }
                        else if (n2.Attributes["LcId"].Value == "2052")
                        {
                            namecn.Add(n2.InnerText);
                        }
                    }

                    //数据字典分析//
                    System.Xml.XmlNode nl = n.SelectSingleNode("ColumnType");
                    // A ColumnType node makes this a list-valued row shown as a combo cell. Its
                    // options come from a named DataStructure when a DataType child is present,
                    // otherwise from its own Name texts.
                    if (nl != null)
                    {
                        System.Xml.XmlNode n3 = nl.SelectSingleNode("DataType");
                        if (n3 != null)
                        {
                            string dataStructureName;
                            // TryGetValue leaves the out value null when the structure is missing.
                            // The error is then reported and Readxml returns at once: later rows,
                            // names, tree nodes and derived lists are not filled, and Readxmldata
                            // stays true.
                            Datatypeden.TryGetValue(n3.InnerText, out dataStructureName);
                            if (dataStructureName == null)
                            {
                                Reusecommon.Reuse.Reportext(string.Format("xml文件中不存在{0}数据结构", n3.InnerText), string.Format("The {0} data structure does not exist in the XML file", n3.InnerText));
                                return;
                            }
                            // Splits the structure text on CRLF, trims each piece and drops empty
                            // ones, so each non-blank line becomes one option.
                            string[] values = dataStructureName.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                            for (int i = 0; i < values.Length; i++)
                            {
                                values[i] = values[i].Trim();
                                if (values[i] != "")
                                {
                                    cellen.Add(values[i]);
                                }
                            }
                            Datatypedcn.TryGetValue(n3.InnerText, out dataStructureName);
                            if (dataStructureName == null)
                            {
                                Reusecommon.Reuse.Reportext(string.Format("xml文件中不存在{0}数据结构", n3.InnerText), string.Format("The {0} data structure does not exist in the XML file", n3.InnerText));
                                return;
                            }
                            string[] values2 = dataStructureName.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                            for (int i = 0; i < values2.Length; i++)
                            {
                                values2[i] = values2[i].Trim();
                                if (values2[i] != "")
                                {
                                    cellcn.Add(values2[i]);
                                }
                            }

                        }
                        else
                        {
                            // Without a DataType, each Name under ColumnType holds the options
                            // itself. They are split per line the same way and routed to a list by
                            // LcId.
                            foreach (System.Xml.XmlNode n2 in nl.SelectNodes("Name"))
                            {
                                string[] values = n2.InnerText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                for (int i = 0; i < values.Length; i++)
                                {
                                    values[i] = values[i].Trim();
                                    if (values[i] != "")
                                    {
                                        if (n2.Attributes["LcId"].Value == "1033")
                                        {
                                            cellen.Add(values[i]);
                                        }
                                        else if (n2.Attributes["LcId"].Value == "2052")
                                        {
                                            cellcn.Add(values[i]);
                                        }
                                    }
                                }
                            }
                        }

                        // Ends this row's block in both lists, which keeps block k of each list
                        // tied to the k-th list-valued row.
                        cellcn.Add("|");
                        cellen.Add("|");
                        // The stored value is parsed as a decimal integer and selects the option
                        // whose text before '-' has the same number. If nothing matches, the first
                        // option is used.
                        int index = Convert.ToInt32(n.SelectSingleNode("Value").InnerText);
                        int selectedIndex = 0;
                        DataGridViewComboBoxCell dc = new DataGridViewComboBoxCell();
                        // Only the current language's block becomes combo items.
                        // parameterformchangelanguage rebuilds the cell from the other list when
                        // the language changes.
                        switch (ZenlaLin.language)
                        {
                            case 0:
                                int cellnumber = 0;//第几组
                                int cellnumber2 = 0;//第几个
                                // Walks to block number rowindex. On "|" the counter goes up and i
                                // steps past the bar, so the first option of the next block is
                                // handled in the same pass. Example: cellcn = [0-A, 1-B, |, 0-C,
                                // 2-D, |] with rowindex 1 adds 0-C and 2-D, and the bound Count -
                                // 1 leaves out the final bar. With rowindex 0 the first bar raises
                                // the counter to 1 and the loop breaks.
                                for (int i = 0; i < cellcn.Count - 1; i++)
                                {
                                    if (cellcn[i] == "|")
                                    {
                                        cellnumber++;
                                        i++;
                                        if (cellnumber > rowindex)
                                        {
                                            break;
                                        }
                                    }
                                    if (cellnumber == rowindex)
                                    {
                                        dc.Items.Add(cellcn[i]);
                                        string[] values;
                                        values = cellcn[i].Split(new char[] { '-' });
                                        // Continuing the example, an index of 2 matches "2-D", so
                                        // selectedIndex becomes 1, its position inside the block.
                                        if (index == Convert.ToInt32(values[0]))
                                        {
                                            selectedIndex = cellnumber2;
                                        }
                                        cellnumber2++;
                                    }
                                }
                                break;
                            case 1:
                                int cellnumber1 = 0;//第几组
                                int cellnumber3 = 0;//第几个
                                // Same walk over the other language's list.
                                for (int i = 0; i < cellen.Count - 1; i++)
                                {
                                    if (cellen[i] == "|")
                                    {
                                        cellnumber1++;
                                        i++;
                                        if (cellnumber1 > rowindex)
                                        {
                                            break;
                                        }
                                    }
                                    if (cellnumber1 == rowindex)
                                    {
                                        dc.Items.Add(cellen[i]);
                                        string[] values;
                                        values = cellen[i].Split(new char[] { '-' });
                                        if (index == Convert.ToInt32(values[0]))
                                        {
                                            selectedIndex = cellnumber3;
                                        }
                                        cellnumber3++;
                                    }
                                }
                                break;
                        }
                        // Mono inserts a cell set through the indexer instead of replacing the old one; the
                        // displaced cell is dropped so the row keeps one cell per column.
                        Xmldata.Rows[rowindexxml].Cells[2] = dc;
                        if (Xmldata.Rows[rowindexxml].Cells.Count > Xmldata.ColumnCount) Xmldata.Rows[rowindexxml].Cells.RemoveAt(3);
                        // The value is set to one of the cell's own items so the combo can display
                        // it.
                        Xmldata.Rows[rowindexxml].Cells[2].Value = dc.Items[selectedIndex].ToString();
                        // Incremented after the block is used, so the next list-valued row reads
                        // the next block.
                        rowindex++;
                    }
                    else
                    {
                        // Values written in "#x" hex become numbers. For example, "#x1F" is
                        // rewritten as "0x1F", which Convert.ToInt32 with base 16 accepts, and the
                        // cell shows 31. Any other text is shown as written.
                        string valueText = n.SelectSingleNode("Value").InnerText;
                        if (System.Text.RegularExpressions.Regex.IsMatch(valueText, "#x"))
                        {
                            int hexValue = Convert.ToInt32(System.Text.RegularExpressions.Regex.Replace(valueText, "#x", "0x"), 16);
                            Xmldata.Rows[rowindexxml].Cells[2].Value = hexValue;
                        }
                        else
                        {
                            Xmldata.Rows[rowindexxml].Cells[2].Value = valueText;
                        }
                    }

                    // The default value follows the same "#x" rule.
                    string defaultText = n.SelectSingleNode("DefaultValue").InnerText;
                    if (System.Text.RegularExpressions.Regex.IsMatch(defaultText, "#x"))
                    {
                        int hexDefault = Convert.ToInt32(System.Text.RegularExpressions.Regex.Replace(defaultText, "#x", "0x"), 16);
                        Xmldata.Rows[rowindexxml].Cells[3].Value = hexDefault;
                    }
                    else
                    {
                        Xmldata.Rows[rowindexxml].Cells[3].Value = defaultText;
                    }
                    Xmldata.Rows[rowindexxml].Cells[4].Value = n.SelectSingleNode("DataType").InnerText;
                    // The reads and writes handle only these seven type names. Any other name
                    // shows a message in the current language, but the row stays in the grid.
                    switch (n.SelectSingleNode("DataType").InnerText)
                    {
                        case "USINT":
                        case "SINT":
                        case "UINT":
                        case "INT":
                        case "UDINT":
                        case "DINT":
                        case "INT64":
                            break;
                        default:
                            switch (ZenlaLin.language)
                            {
                                case 0:
                                    MessageBox.Show(string.Format("第{0}号寄存器的数据类型错误", group2));
                                    break;
                                case 1:
                                    MessageBox.Show(string.Format("Wrong data type of register {0}", group2));
                                    break;
                            }
                            break;
                    }
                    foreach (System.Xml.XmlNode n2 in n.SelectNodes("Unit"))
                    {
                        if (n2.Attributes["LcId"].Value == "1033")
                        {
                            uniten.Add(n2.InnerText);
                        }
                        else if (n2.Attributes["LcId"].Value == "2052")
                        {
                            unitcn.Add(n2.InnerText);
                        }
                    }
                    // Min and max stay as text; CellEndEdit converts them with Convert.ToInt64
                    // when it checks an edit. An access text of "rw" or "RW" is what permits
                    // writing.
                    Xmldata.Rows[rowindexxml].Cells[6].Value = n.SelectSingleNode("MinValue").InnerText;
                    Xmldata.Rows[rowindexxml].Cells[7].Value = n.SelectSingleNode("MaxValue").InnerText;
                    Xmldata.Rows[rowindexxml].Cells[8].Value = n.SelectSingleNode("Access").InnerText;
                    foreach (System.Xml.XmlNode n2 in n.SelectNodes("ForceTime"))
                    {
                        if (n2.Attributes["LcId"].Value == "1033")
                        {
                            forceen.Add(n2.InnerText);
                        }
                        else if (n2.Attributes["LcId"].Value == "2052")
                        {
                            forcecn.Add(n2.InnerText);
                        }
                    }
                }
                // Makes the next ReadAllRegister read every group.
                readisfirst = true;
            }
            P13Addr.Clear();
            P13Name.Clear();
            P13type.Clear();
            // Names, force times and units go into rows 0, 1, 2 and so on by index. The P13 lists
            // collect the rows whose address part before '.' is P13.
            switch (ZenlaLin.language)
            {
                case 0:
                    for (int k = 0; k < groupnamecn.Count; k++)
                    {
                        treeView1.Nodes[0].Nodes.Add(groupnamecn[k]);
                    }
                    for (int i = 0; i < namecn.Count; i++)
                    {
                        Xmldata.Rows[i].Cells[1].Value = namecn[i];
                        Xmldata.Rows[i].Cells[9].Value = forcecn[i];
                        Xmldata.Rows[i].Cells[5].Value = unitcn[i];
                        string P13str = Xmldata.Rows[i].Cells[0].Value.ToString();
                        if (P13str.Split(new char[] { '.' })[0] == "P13")
                        {
                            P13Addr.Add(P13str);
                            P13Name.Add(namecn[i]);
                            P13type.Add(Xmldata.Rows[i].Cells[4].Value.ToString());
                        }
                    }
                    break;
                case 1:
                    for (int k = 0; k < groupnameen.Count; k++)
                    {
                        treeView1.Nodes[0].Nodes.Add(groupnameen[k]);
                    }
                    for (int i = 0; i < nameen.Count; i++)
                    {
                        Xmldata.Rows[i].Cells[1].Value = nameen[i];
                        Xmldata.Rows[i].Cells[9].Value = forceen[i];
                        Xmldata.Rows[i].Cells[5].Value = uniten[i];
                        string P13str = Xmldata.Rows[i].Cells[0].Value.ToString();
                        if (P13str.Split(new char[] { '.' })[0] == "P13")
                        {
                            P13Addr.Add(P13str);
                            P13Name.Add(nameen[i]);
                            P13type.Add(Xmldata.Rows[i].Cells[4].Value.ToString());
                        }
                    }
                    break;
            }
            // Grid filling is done, so user edits are handled again. SendScopeRegister needs the
            // finished grid and name lists.
            Readxmldata = false;
            SendScopeRegister();

            // Same layout as the file from WriteParameterfile: a header line, the product model,
            // then one "address value" line per row, each ended by CRLF. List-valued rows
            // contribute their option text.
            DebugForm.nomodbussavefile = "RT parameter list\r\n" + ProductModel + "\r\n";
            for (int i = 0; i < Xmldata.Rows.Count - 1; i++)
            {
                DebugForm.nomodbussavefile += Xmldata.Rows[i].Cells[0].Value.ToString() + " " + Xmldata.Rows[i].Cells[2].Value.ToString() + "\r\n";
            }

        }
        /// <summary>
        /// Looks up each address of Toraddr, MultiAddr and DEPAaddr in column 0 of the grid. For
        /// each match it collects the name in the current language, the data type and, for Tor and
        /// DEPA, the value or the combo options. Output follows the order of the address list. An
        /// address not in the grid adds nothing, and one that appears in several rows adds an entry
        /// per row. Exceptions are only logged, so the lists stay as far as they got.
        /// </summary>
        private void SendScopeRegister()
        {
            try
            {
                Torname.Clear();
                Torvalue.Clear();
                Torvaluecombox.Clear();
                Tortype.Clear();
                MultiName.Clear();
                Multitype.Clear();
                DEPAname.Clear();
                DEPAvalue.Clear();
                DEPAvaluecombox.Clear();
                DEPAtype.Clear();
                for (int i = 0; i < Toraddr.Count; i++)
                {
                    // Rows.Count - 1 leaves out the grid's new-row line. j also indexes
                    // namecn/nameen, which are aligned with the rows.
                    for (int j = 0; j < Xmldata.Rows.Count - 1; j++)
                    {
                        if (Xmldata.Rows[j].Cells[0].Value.ToString() == Toraddr[i])
                        {
                            switch (ZenlaLin.language)
                            {
                                case 0:
                                    Torname.Add(namecn[j]);
                                    break;
                                case 1:
                                    Torname.Add(nameen[j]);
                                    break;
                            }
                            Tortype.Add(Xmldata.Rows[j].Cells[4].Value.ToString());
                            DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
                            // A combo cell's EditType differs from a text cell's, so comparing it
                            // with a fresh DataGridViewComboBoxCell's EditType tells whether this
                            // row is list-valued.
                            if (Xmldata.Rows[j].Cells[2].EditType == comboCell.EditType)//为DataGridViewComboBoxCell类型
                            {
                                Torvalue.Add("Comobox");
                                comboCell = (DataGridViewComboBoxCell)Xmldata.Rows[j].Cells[2];
                                for (int k = 0; k < comboCell.Items.Count; k++)
                                {
                                    Torvaluecombox.Add(comboCell.Items[k].ToString());
                                }
                                // The single-space entry marks the end of this row's options
                                // within Torvaluecombox.
                                Torvaluecombox.Add(" ");
                            }
                            else
                            {
                                Torvalue.Add(Xmldata.Rows[j].Cells[2].Value.ToString());
                            }
                        }
                    }
                }
                // Multi entries carry a name and a type only; no values are collected.
                for (int i = 0; i < MultiAddr.Count; i++)
                {
                    for (int j = 0; j < Xmldata.Rows.Count - 1; j++)
                    {
                        if (Xmldata.Rows[j].Cells[0].Value.ToString() == MultiAddr[i])
                        {
                            switch (ZenlaLin.language)
                            {
                                case 0:
                                    MultiName.Add(namecn[j]);
                                    break;
                                case 1:
                                    MultiName.Add(nameen[j]);
                                    break;
                            }
                            Multitype.Add(Xmldata.Rows[j].Cells[4].Value.ToString());
                        }
                    }
                }
                // Same collection as for Toraddr, into the DEPA lists.
                for (int i = 0; i < DEPAaddr.Count; i++)
                {
                    for (int j = 0; j < Xmldata.Rows.Count - 1; j++)
                    {
                        if (Xmldata.Rows[j].Cells[0].Value.ToString() == DEPAaddr[i])
                        {
                            switch (ZenlaLin.language)
                            {
                                case 0:
                                    DEPAname.Add(namecn[j]);
                                    break;
                                case 1:
                                    DEPAname.Add(nameen[j]);
                                    break;
                            }
                            DEPAtype.Add(Xmldata.Rows[j].Cells[4].Value.ToString());
                            DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
                            if (Xmldata.Rows[j].Cells[2].EditType == comboCell.EditType)//为DataGridViewComboBoxCell类型
                            {
                                DEPAvalue.Add("Comobox");
                                comboCell = (DataGridViewComboBoxCell)Xmldata.Rows[j].Cells[2];
                                for (int k = 0; k < comboCell.Items.Count; k++)
                                {
                                    DEPAvaluecombox.Add(comboCell.Items[k].ToString());
                                }
                                DEPAvaluecombox.Add(" ");
                            }
                            else
                            {
                                DEPAvalue.Add(Xmldata.Rows[j].Cells[2].Value.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Saves the value column as a .rtcfg text file: "RT parameter list", the product model,
        /// then one "address value" line per row, each value as its cell text. Saving is refused in
        /// hex mode because the text is written as shown. The offered file name is the root tree
        /// node's text. Write errors are shown in a message box after the streams are flushed and
        /// closed.
        /// </summary>
        public void WriteParameterfile()
        {
            try
            {
                if (NumBase == 16)
                {
                    Reusecommon.Reuse.Reportext("请切换为10进制的数据保存", "Please switch to decimal data saving");
                    return;
                }
                SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    Filter = "File（*.rtcfg）|*.rtcfg",
                    FileName = treeView1.Nodes[0].Text
                };

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // FileMode.Create replaces an existing file of that name.
                    System.IO.FileStream fs = new System.IO.FileStream(saveFileDialog.FileName, System.IO.FileMode.Create);
                    //开始写入
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
                    try
                    {
                        sw.WriteLine("RT parameter list");
                        sw.WriteLine(ProductModel);
                        // Count - 1 skips the new-row line. Combo rows write their full option
                        // text, value and label together.
                        for (int i = 0; i < Xmldata.Rows.Count - 1; i++)
                        {
                            sw.WriteLine(Xmldata.Rows[i].Cells[0].Value.ToString() + " " + Xmldata.Rows[i].Cells[2].Value.ToString());
                        }
                        sw.Flush();
                        //关闭流
                        sw.Close();
                        fs.Close();
                        Reusecommon.Reuse.Reportext("参数保存成功!", "Writing has been completed!");
                    }
                    catch (Exception writeError)
                    {
                        sw.Flush();
                        //关闭流
                        sw.Close();
                        fs.Close();
                        MessageBox.Show(writeError.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Selecting the root shows all rows, scrolls to the top and sets groupselect to "ALL".
        /// Selecting a group makes its code, the text before the first whitespace, the new
        /// groupselect, and only rows whose address starts with that code stay visible. The loop
        /// runs from the bottom up, so the last scroll target set is the group's first row.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (treeView1.SelectedNode == treeView1.Nodes[0])
                {
                    groupselect = "ALL";
                    // Count - 2 is the last data row, just above the new-row line.
                    for (int i = Xmldata.Rows.Count - 2; i >= 0; i--)
                    {
                        Xmldata.Rows[i].Visible = true;
                    }
                    Xmldata.FirstDisplayedScrollingRowIndex = 0;
                }
                else
                {
                    string[] si = treeView1.SelectedNode.Text.Split(new char[0]);
                    groupselect = si[0];
                    for (int i = Xmldata.Rows.Count - 2; i >= 0; i--)
                    {
                        if (Xmldata.Rows[i].Cells[0].Value.ToString().Split(new char[] { '.' })[0] == si[0])
                        {
                            Xmldata.Rows[i].Visible = true;
                            Xmldata.FirstDisplayedScrollingRowIndex = i;
                        }
                        else
                        {
                            Xmldata.Rows[i].Visible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Fills the value column from the drive. The first call after a load, or any call while
        /// groupselect is "ALL", reads every tree group in turn; otherwise only the rows of
        /// groupselect are read. Each group's lowest and highest register numbers bound one block
        /// read in ReadgroupRegister. Progress and error text go to LoadandSendprogressForm's
        /// static fields. Afterwards the nomodbussavefile text is rebuilt and readbtnisopen is
        /// cleared. Exceptions are only logged.
        /// </summary>
        public void ReadAllRegister()
        {
            try
            {
                // Set before any cell is written, so the edit handlers ignore the updates.
                Readxmldata = true;
                if (ModbusRW.sp.IsOpen)
                {
                    switch (ZenlaLin.language)
                    {
                        case 0:
                            LoadandSendprogressForm.errortext = "读取错误的寄存器：";
                            break;
                        case 1:
                            LoadandSendprogressForm.errortext = "Read the wrong register:";
                            break;
                    }                  
                    // The bar starts at 1 and moves to 100 once every read is done.
                    LoadandSendprogressForm.percent = 1;
                    if (readisfirst)
                    {
                        for (int i = 0; i < treeView1.Nodes[0].Nodes.Count; i++)
                        {
                            // Checked before each group, so clearing readbtnisopen elsewhere skips
                            // the remaining groups.
                            if (ZenlaLin.readbtnisopen)
                            {
                                // Progress per group: with 5 groups, i = 0..4 gives 0, 25, 50, 75,
                                // 100; a single group gives 0.
                                LoadandSendprogressForm.percent = (i) * 100 / Math.Max(1, treeView1.Nodes[0].Nodes.Count - 1);
                                // groupxmlrowindex is a field shared with ReadgroupRegister, which
                                // walks it to place the values read. It must hold exactly this
                                // group's rows when that call starts.
                                groupxmlrowindex.Clear();
                                // The group code is the tree text before the first whitespace.
                                string[] t = treeView1.Nodes[0].Nodes[i].Text.Split(new char[0]);
                                // Starting bounds for the scan: any real address replaces 100000
                                // as the minimum and 0 as the maximum.
                                int minreadnum = 100000;
                                int maxreadnum = 0;
                                int maxreadrowindex = 0;
                                for (int j = 0; j < Xmldata.Rows.Count - 1; j++)
                                {
                                    string[] si = Xmldata.Rows[j].Cells[0].Value.ToString().Split(new char[] { '.' });
                                    if (si[0] == t[0])
                                    {
                                        groupxmlrowindex.Add(j);
                                        // Register number: the 'P' of the group code becomes '0'
                                        // and the SubIdx is appended. "P01" and "05" give "00105",
                                        // that is 105, and "P13.10" gives 1310.
                                        int readmodbus = Convert.ToInt32(si[0].Replace('P', '0') + si[1]);
                                        // Because of ">=", among rows sharing the highest address
                                        // the last one wins. That row's data type decides in
                                        // ReadgroupRegister how many extra words are read.
                                        if (readmodbus >= maxreadnum)
                                        {
                                            maxreadnum = readmodbus;
                                            maxreadrowindex = j;
                                        }
                                        if (readmodbus < minreadnum)
                                        {
                                            minreadnum = readmodbus;
                                        }
                                    }
                                }
                                ReadgroupRegister(minreadnum, maxreadnum, maxreadrowindex);
                            }
                        }
                        readisfirst = false;
                    }
                    else
                    {
                        // After the first read, a root selection still reads every group the same
                        // way.
                        if (groupselect == "ALL")
                        {
                            for (int i = 0; i < treeView1.Nodes[0].Nodes.Count; i++)
                            {
                                if (ZenlaLin.readbtnisopen)
                                {                                    
                                    LoadandSendprogressForm.percent = (i) * 100 / Math.Max(1, treeView1.Nodes[0].Nodes.Count - 1);
                                    groupxmlrowindex.Clear();
                                    string[] t = treeView1.Nodes[0].Nodes[i].Text.Split(new char[0]);
                                    int minreadnum = 100000;
                                    int maxreadnum = 0;
                                    int maxreadrowindex = 0;
                                    for (int j = 0; j < Xmldata.Rows.Count - 1; j++)
                                    {
                                        string[] si = Xmldata.Rows[j].Cells[0].Value.ToString().Split(new char[] { '.' });
                                        if (si[0] == t[0])
                                        {
                                            groupxmlrowindex.Add(j);
                                            int readmodbus = Convert.ToInt32(si[0].Replace('P', '0') + si[1]);
                                            if (readmodbus >= maxreadnum)
                                            {
                                                maxreadnum = readmodbus;
                                                maxreadrowindex = j;
                                            }
                                            if (readmodbus < minreadnum)
                                            {
                                                minreadnum = readmodbus;
                                            }
                                        }
                                    }
                                    ReadgroupRegister(minreadnum, maxreadnum, maxreadrowindex);
                                }
                            }
                        }
                        else
                        {
                            // One group only. The scan covers all rows and the bar moves per row:
                            // with 10 data rows Rows.Count is 11, so i = 0..9 gives 0 up to 100.
                            groupxmlrowindex.Clear();
                            int minreadnum = 100000;
                            int maxreadnum = 0;
                            int maxreadrowindex = 0;
                            for (int i = 0; i < Xmldata.Rows.Count - 1; i++)
                            {
                                LoadandSendprogressForm.percent = (i) * 100 / (Xmldata.Rows.Count - 2);
                                string[] si = Xmldata.Rows[i].Cells[0].Value.ToString().Split(new char[] { '.' });
                                if (si[0] == groupselect)
                                {
                                    groupxmlrowindex.Add(i);
                                    int readmodbus = Convert.ToInt32(si[0].Replace('P', '0') + si[1]);
                                    if (readmodbus >= maxreadnum)
                                    {
                                        maxreadnum = readmodbus;
                                        maxreadrowindex = i;
                                    }
                                    if (readmodbus < minreadnum)
                                    {
                                        minreadnum = readmodbus;
                                    }
                                }
                            }
                            ReadgroupRegister(minreadnum, maxreadnum, maxreadrowindex);
                        }
                    }
                    Readxmldata = false;
                    switch (ZenlaLin.language)
                    {
                        case 0:
                            LoadandSendprogressForm.errortext += "\n参数读取完成!";
                            LoadandSendprogressForm.percent = 100;
                            break;
                        case 1:
                            LoadandSendprogressForm.errortext += "\nRead parameters successfully!";
                            LoadandSendprogressForm.percent = 100;
                            break;
                    }
                }
                else
                {
                    Reusecommon.Reuse.Reportext("串口断开连接!", "Serial port disconnection!");
                }
                // Rebuilt even when the port is closed, from whatever the value column currently
                // holds.
                DebugForm.nomodbussavefile = "RT parameter list\r\n" + ProductModel + "\r\n";
                for (int i = 0; i < Xmldata.Rows.Count - 1; i++)
                {
                    DebugForm.nomodbussavefile += Xmldata.Rows[i].Cells[0].Value.ToString() + " " + Xmldata.Rows[i].Cells[2].Value.ToString() + "\r\n";
                }
                // Cleared last. This ends a read started from the menu or from VisibleChanged and
                // lets the next one start.
                ZenlaLin.readbtnisopen = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Reads registers startmodbus to endmodbus in one request and spreads the words over the
        /// rows in groupxmlrowindex, matching each row's register number to its offset in the
        /// block. The type of row xmlrow, the highest address, adds the words needed to complete a
        /// wide value at the end: one for UDINT and DINT, three for INT64. Example: addresses 100
        /// to 102 with 102 a DINT give a count of 3 and a 4-word read. If the request fails or the
        /// type is unknown, each row is read on its own.
        /// </summary>
        private void ReadgroupRegister(int startmodbus, int endmodbus, int xmlrow)
        {
            ushort[] readushort = new ushort[100];
            // Stays -1 when row xmlrow has a type not in the switch, which sends the group to the
            // row-by-row path.
            int readerror = -1;
            // An empty group arrives with 100000 and 0, giving 0 - 100000 + 1 = -99999; that case
            // is only logged.
            int registerCount = endmodbus - startmodbus + 1;
            if (registerCount < 0)
            {
                Console.WriteLine(startmodbus + "  " + endmodbus);
                Console.WriteLine("计算寄存器个数出现问题");
            }

            if (ModbusRW.sp.IsOpen)
            {
                // Each bus access is wrapped the same way: modbusdelay is called, ModbusRWPriority
                // is set for the access, and it is reset to 3 afterwards.
                Reusecommon.Reuse.modbusdelay();
                Reusecommon.Reuse.ModbusRWPriority = 2;
                // The highest row's type sets only the request length. Each row's own type decides
                // how its words are decoded.
                string datatype = Xmldata.Rows[xmlrow].Cells[4].Value.ToString();                
                switch (datatype)
                {
                    case "UDINT":
                        readerror = ModbusRW.modbusRWcs.ReadRegister(Link.rc, startmodbus, registerCount + 1, readushort);
                        break;
                    case "INT64":
                        readerror = ModbusRW.modbusRWcs.ReadRegister(Link.rc, startmodbus, registerCount + 3, readushort);
                        break;
                    case "DINT":
                        readerror = ModbusRW.modbusRWcs.ReadRegister(Link.rc, startmodbus, registerCount + 1, readushort);
                        break;
                    case "INT":
                        readerror = ModbusRW.modbusRWcs.ReadRegister(Link.rc, startmodbus, registerCount, readushort);
                        break;
                    case "USINT":
                        readerror = ModbusRW.modbusRWcs.ReadRegister(Link.rc, startmodbus, registerCount, readushort);
                        break;
                    case "SINT":
                        readerror = ModbusRW.modbusRWcs.ReadRegister(Link.rc, startmodbus, registerCount, readushort);
                        break;
                    case "UINT":
                        readerror = ModbusRW.modbusRWcs.ReadRegister(Link.rc, startmodbus, registerCount, readushort);
                        break;
                }
                Reusecommon.Reuse.ModbusRWPriority = 3;
                if (readerror == 0)
                {
                    // For each row, j runs over the block offsets, and offset j is the row's word
                    // when startmodbus + j equals its register number. A UDINT or DINT at offset j
                    // also uses word j + 1, and an INT64 uses words j + 1 to j + 3.
                    for (int k = 0; k < groupxmlrowindex.Count; k++)
                    {
                        int row = groupxmlrowindex[k];
                        string[] si = Xmldata.Rows[row].Cells[0].Value.ToString().Split(new char[] { '.' });
                        int readmodbus = Convert.ToInt32(si[0].Replace('P', '0') + si[1]);
                        for (int j = 0; j < registerCount; j++)
                        {
                            if (readmodbus == startmodbus + j)
                            {
                                DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
                                if (Xmldata.Rows[row].Cells[2].EditType == comboCell.EditType)//为DataGridViewComboBoxCell类型
                                {
                                    comboCell = (DataGridViewComboBoxCell)Xmldata.Rows[row].Cells[2];
                                    int matchIndex = -1;
                                    for (int i = 0; i < comboCell.Items.Count; i++)
                                    {
                                        // Matches the word's decimal text against the option
                                        // prefix before '-'; the loop does not break, so the last
                                        // match wins. A value with no option gets a new item
                                        // "value-其它", which is then selected, so the cell can show
                                        // a number the file does not list.
                                        if (comboCell.Items[i].ToString().Split(new char[] { '-' })[0] == readushort[j].ToString())
                                        {
                                            matchIndex = i;
                                        }
                                    }
                                    if (matchIndex == -1)
                                    {
                                        comboCell.Items.Add(readushort[j].ToString() + "-其它");
                                        Xmldata.Rows[row].Cells[2].Value = readushort[j].ToString() + "-其它";
                                    }
                                    else
                                    {
                                        Xmldata.Rows[row].Cells[2].Value = comboCell.Items[matchIndex].ToString();
                                    }
                                }
                                else
                                {
                                    datatype = Xmldata.Rows[row].Cells[4].Value.ToString();
                                    switch (datatype)
                                    {
                                        #region 十进制
                                        case "UDINT":
                                            // Low word first: words 0x0001 and 0x0002 give
                                            // 0x00020001 = 131073.
                                            uint udintValue = ((uint)readushort[j + 1] << 16) + readushort[j];
                                            switch (NumBase)
                                            {
                                                case 10:
                                                    Xmldata.Rows[row].Cells[2].Value = udintValue;
                                                    break;
                                                case 16:
                                                    Xmldata.Rows[row].Cells[2].Value = udintValue.ToString("X");
                                                    break;
                                            }
                                            break;
                                        case "INT64":
                                            // Words are combined lowest first. Each 32-bit half is
                                            // built as an int, the high half is shifted into the
                                            // top 32 bits, and the low half is added as a uint.
                                            // Example: words 0, 0, 1, 0 give 1 << 32 = 4294967296.
                                            long value64 = ((long)(readushort[j + 3] << 16 | readushort[j + 2]) << 32) + (uint)(readushort[j + 1] << 16 | readushort[j]);
                                            switch (NumBase)
                                            {
                                                case 10:
                                                    Xmldata.Rows[row].Cells[2].Value = value64;
                                                    break;
                                                case 16:
                                                    Xmldata.Rows[row].Cells[2].Value = value64.ToString("X");
                                                    break;
                                            }
                                            break;
                                        case "DINT":
                                            // Built in int arithmetic, so a set top bit in the
                                            // high word makes the value negative: words 0xFFFF and
                                            // 0xFFFF give -1, shown as FFFFFFFF in hex.
                                            int dintValue = (readushort[j + 1] << 16) + readushort[j];
                                            switch (NumBase)
                                            {
                                                case 10:
                                                    Xmldata.Rows[row].Cells[2].Value = dintValue;
                                                    break;
                                                case 16:
                                                    Xmldata.Rows[row].Cells[2].Value = dintValue.ToString("X");
                                                    break;
                                            }
                                            break;
                                        case "INT":
                                            switch (NumBase)
                                            {
                                                case 10:
                                                    // The word is reinterpreted as a signed 16-bit
                                                    // value: 0xFFFE shows -2 in decimal and FFFE in hex.
                                                    Xmldata.Rows[row].Cells[2].Value = (Int16)readushort[j];
                                                    break;
                                                case 16:
                                                    Xmldata.Rows[row].Cells[2].Value = ((Int16)readushort[j]).ToString("X");
                                                    break;
                                            }
                                            break;
                                        case "USINT":
                                            switch (NumBase)
                                            {
                                                case 10:
                                                    // Only the low byte is kept: 0x12AB shows 171, or AB
                                                    // in hex.
                                                    Xmldata.Rows[row].Cells[2].Value = (UInt16)(readushort[j] & 0xff);
                                                    break;
                                                case 16:
                                                    Xmldata.Rows[row].Cells[2].Value = ((UInt16)((readushort[j]) & 0xff)).ToString("X");
                                                    break;
                                            }
                                            break;
                                        case "SINT":
                                            switch (NumBase)
                                            {
                                                case 10:
                                                    // The low byte is read as a signed byte, so the
                                                    // shown value is -128..127; 0xFF shows -1.
                                                    Xmldata.Rows[row].Cells[2].Value = (sbyte)(readushort[j] & 0xff);
                                                    break;
                                                case 16:
                                                    // Hex shows the unsigned byte, so 0xFF shows FF here
                                                    // while decimal shows -1.
                                                    Xmldata.Rows[row].Cells[2].Value = ((Int16)((readushort[j]) & 0xff)).ToString("X");
                                                    break;
                                            }
                                            break;
                                        case "UINT":
                                            switch (NumBase)
                                            {
                                                case 10:
                                                    Xmldata.Rows[row].Cells[2].Value = readushort[j];
                                                    break;
                                                case 16:
                                                    Xmldata.Rows[row].Cells[2].Value = readushort[j].ToString("X");
                                                    break;
                                            }
                                            break;
                                            #endregion
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Row-by-row fallback after a failed block read. Each row checks
                    // readbtnisopen, so clearing it stops the rest. Here the priority is set to 1
                    // around each row, not the 2 used for the block read.
                    for (int k = 0; k < groupxmlrowindex.Count; k++)
                    {
                        if (ZenlaLin.readbtnisopen)
                        {
                            Reusecommon.Reuse.modbusdelay();
                            Reusecommon.Reuse.ModbusRWPriority = 1;
                            ReadxmlRegister(groupxmlrowindex[k]);
                            Reusecommon.Reuse.ModbusRWPriority = 3;
                        }
                    }
                }
            }
            else
            {
                Reusecommon.Reuse.Reportext("请先连接驱动器!", "Please connect the drive first!");
            }
        }
        /// <summary>
        /// Reads readCount words. A failure is retried every 10 ms, at most three more times, four
        /// tries in all, and fewer if readbtnisopen is cleared. After the last failed try the
        /// address is appended to errortext as "addr、". A read that never succeeds returns null, so
        /// the caller's use of it throws into its catch and the cell keeps its value.
        /// </summary>
        private ushort[] ReadModbusMode(int modbusaddr, int readCount, int rowindex)
        {
            // Four words fit the largest read, an INT64.
            ushort[] re = new ushort[4];
            int reu = ModbusRW.modbusRWcs.ReadRegister(Link.rc, modbusaddr, readCount, re);
            if (reu != 0)
            {
                int tries = 0;
                while (reu != 0 && ZenlaLin.readbtnisopen)
                {
                    System.Threading.Thread.Sleep(10);
                    reu = ModbusRW.modbusRWcs.ReadRegister(Link.rc, modbusaddr, readCount, re);
                    if (reu != 0)
                    {
                        if (tries == 2)
                        {
                            LoadandSendprogressForm.errortext += modbusaddr.ToString() + "、";
                            break;
                        }
                    }
                    tries++;
                }
            }
            return reu == 0 ? re : null;
        }
        /// <summary>
        /// Reads one row's register and writes it into the value column, decoding it as
        /// ReadgroupRegister does. It reads one word for list-valued rows and the 8- and 16-bit
        /// types, two for UDINT and DINT, and four for INT64. For a list-valued row, a value with
        /// no matching option leaves the cell unchanged. Any exception, including the one from a
        /// failed read, is only logged.
        /// </summary>
        private void ReadxmlRegister(int rowindex)
        {
            try
            {
                if (ModbusRW.sp.IsOpen)
                {
                    string[] si = Xmldata.Rows[rowindex].Cells[0].Value.ToString().Split(new char[] { '.' });
                    int modbusr = Convert.ToInt32(si[0].Replace('P', '0') + si[1]);
                    DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
                    if (Xmldata.Rows[rowindex].Cells[2].EditType == comboCell.EditType)//为DataGridViewComboBoxCell类型
                    {
                        ushort[] readushort = ReadModbusMode(modbusr, 1, rowindex);
                        comboCell = (DataGridViewComboBoxCell)Xmldata.Rows[rowindex].Cells[2];
                        for (int i = 0; i < comboCell.Items.Count; i++)
                        {
                            if (comboCell.Items[i].ToString().Split(new char[] { '-' })[0] == readushort[0].ToString())
                            {
                                Xmldata.Rows[rowindex].Cells[2].Value = comboCell.Items[i].ToString();
                            }
                        }
                    }
                    else
                    {
                        string redata = Xmldata.Rows[rowindex].Cells[4].Value.ToString();
                        switch (redata)//读取寄存器值
                        { 
                            #region 十进制
                            case "USINT":
                                ushort[] readushort = ReadModbusMode(modbusr,1, rowindex);
                                switch (NumBase)
                                {
                                    case 10:
                                        Xmldata.Rows[rowindex].Cells[2].Value = (UInt16)(readushort[0] & 0xff);
                                        break;
                                    case 16:
                                        Xmldata.Rows[rowindex].Cells[2].Value = ((UInt16)((readushort[0]) & 0xff)).ToString("X");
                                        break;
                                }
                                break;
                            case "SINT":
                                ushort[] readushortsim = ReadModbusMode(modbusr,1, rowindex);
                                switch (NumBase)
                                {
                                    case 10:
                                        Xmldata.Rows[rowindex].Cells[2].Value = (sbyte)(readushortsim[0] & 0xff);
                                        break;
                                    case 16:
                                        Xmldata.Rows[rowindex].Cells[2].Value = ((Int16)((readushortsim[0]) & 0xff)).ToString("X");
                                        break;
                                }
                                break;
                            case "UINT":
                                ushort[] readushortu = ReadModbusMode(modbusr,1, rowindex);
                                switch (NumBase)
                                {
                                    case 10:
                                        Xmldata.Rows[rowindex].Cells[2].Value = readushortu[0];
                                        break;
                                    case 16:
                                        Xmldata.Rows[rowindex].Cells[2].Value = readushortu[0].ToString("X");
                                        break;
                                }
                                break;
                            case "INT":
                                ushort[] readushorti = ReadModbusMode(modbusr,1, rowindex);
                                switch (NumBase)
                                {
                                    case 10:
                                        Xmldata.Rows[rowindex].Cells[2].Value = (Int16)readushorti[0];
                                        break;
                                    case 16:
                                        Xmldata.Rows[rowindex].Cells[2].Value = ((Int16)(readushorti[0])).ToString("X");
                                        break;
                                }
                                break;
                            case "UDINT":
                                // Two words, low word first, combined as in ReadgroupRegister.
                                ushort[] readushortud = ReadModbusMode(modbusr,2, rowindex);
                                uint uredvalue = ((uint)readushortud[1] << 16) + readushortud[0];
                                switch (NumBase)
                                {
                                    case 10:
                                        Xmldata.Rows[rowindex].Cells[2].Value = uredvalue;
                                        break;
                                    case 16:
                                        Xmldata.Rows[rowindex].Cells[2].Value = uredvalue.ToString("X");
                                        break;
                                }
                                break;
                            case "DINT":
                                ushort[] readushortd = ReadModbusMode(modbusr,2, rowindex);
                                int redvalue = (readushortd[1] << 16) + readushortd[0];
                                switch (NumBase)
                                {
                                    case 10:
                                        Xmldata.Rows[rowindex].Cells[2].Value = redvalue;
                                        break;
                                    case 16:
                                        Xmldata.Rows[rowindex].Cells[2].Value = redvalue.ToString("X");
                                        break;
                                }
                                break;
                            case "INT64":
                                ushort[] readushortd64 = ReadModbusMode(modbusr,4, rowindex);
                                long rvalue64 = ((long)(readushortd64[3] << 16 | readushortd64[2]) << 32) + (uint)(readushortd64[1] << 16 | readushortd64[0]);
                                switch (NumBase)
                                {
                                    case 10:
                                        Xmldata.Rows[rowindex].Cells[2].Value = rvalue64;
                                        break;
                                    case 16:
                                        Xmldata.Rows[rowindex].Cells[2].Value = rvalue64.ToString("X");
                                        break;
                                }
                                break;
                                #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Switches every language-dependent text to language 0 or 1: tree group names, the name,
        /// force-time and unit columns, column headers and the P13 lists. Each combo cell is
        /// rebuilt from the chosen language's option block, keeping the option whose number before
        /// '-' equals the current one; with no match the first option is taken. Readxmldata is set
        /// meanwhile, and the Tor, Multi and DEPA lists are recomputed at the end. Exceptions are
        /// only logged.
        /// </summary>
        public void parameterformchangelanguage(int languageselect)
        {
            try
            {
                Readxmldata = true;
                P13Addr.Clear();
                P13Name.Clear();
                P13type.Clear();
                switch (languageselect)
                {
                    case 0:
                        for (int i = 0; i < groupnamecn.Count; i++)
                        {
                            // Tree child i is group i, in the order Readxml added them.
                            treeView1.Nodes[0].Nodes[i].Text = groupnamecn[i];
                        }
                        // Counts combo rows in grid order, the same order in which Readxml
                        // appended their blocks, so it selects this row's block.
                        int cellnumber = 0;//第几组
                        for (int i = 0; i < Xmldata.Rows.Count - 1; i++)
                        {
                            Xmldata.Rows[i].Cells[1].Value = namecn[i];
                            Xmldata.Rows[i].Cells[9].Value = forcecn[i];
                            Xmldata.Rows[i].Cells[5].Value = unitcn[i];
                            string P13str = Xmldata.Rows[i].Cells[0].Value.ToString();
                            if (P13str.Split(new char[] { '.' })[0] == "P13")
                            {
                                P13Addr.Add(P13str);
                                P13Name.Add(namecn[i]);
                                P13type.Add(Xmldata.Rows[i].Cells[4].Value.ToString());
                            }
                            int selectedIndex = 0;
                            var dc = new DataGridViewComboBoxCell();
                            if (Xmldata.Rows[i].Cells[2].EditType == dc.EditType)
                            {
                                dc.Items.Clear();
                                // The current cell text supplies the number to look for in the new
                                // block. The comparison is on text, so "01" and "1" do not match.
                                string[] values = Xmldata.Rows[i].Cells[2].Value.ToString().Split(new char[] { '-' });
                                int cellnumber1 = 0;//第几个
                                int cellnumber2 = 0;//第几个
                                // Same block walk as in Readxml.
                                for (int j = 0; j < cellcn.Count - 1; j++)
                                {
                                    if (cellcn[j] == "|")
                                    {
                                        cellnumber1++;
                                        j++;
                                        if (cellnumber1 > cellnumber)
                                        {
                                            break;
                                        }
                                    }
                                    if (cellnumber1 == cellnumber)
                                    {
                                        dc.Items.Add(cellcn[j]);
                                        string[] optionParts;
                                        optionParts = cellcn[j].Split(new char[] { '-' });
                                        if (values[0] == optionParts[0])
                                        {
                                            selectedIndex = cellnumber2;
                                        }
                                        cellnumber2++;
                                    }

                                }
                                // A new cell replaces the old one, so the previous language's
                                // options do not remain.
                                Xmldata.Rows[i].Cells[2] = dc;
                                if (Xmldata.Rows[i].Cells.Count > Xmldata.ColumnCount) Xmldata.Rows[i].Cells.RemoveAt(3);
                                Xmldata.Rows[i].Cells[2].Value = dc.Items[selectedIndex].ToString();
                                // Advanced only for combo rows, to keep it in step with the block
                                // order.
                                cellnumber++;
                            }
                        }
                        Column1.HeaderText = "寄存器地址";
                        Column2.HeaderText = "参数名";
                        Column3.HeaderText = "当前参数值";
                        Column4.HeaderText = "出厂值";
                        Column5.HeaderText = "数据类型";
                        Column6.HeaderText = "单位";
                        Column7.HeaderText = "最小值";
                        Column8.HeaderText = "最大值";
                        Column9.HeaderText = "读写属性";
                        Column10.HeaderText = "生效方式";
                        break;
                    case 1:
                        for (int i = 0; i < groupnameen.Count; i++)
                        {
                            treeView1.Nodes[0].Nodes[i].Text = groupnameen[i];
                        }
                        int cellnumbe = 0;//第几组
                        for (int i = 0; i < Xmldata.Rows.Count - 1; i++)
                        {
                            Xmldata.Rows[i].Cells[1].Value = nameen[i];
                            Xmldata.Rows[i].Cells[9].Value = forceen[i];
                            Xmldata.Rows[i].Cells[5].Value = uniten[i];
                            string P13str = Xmldata.Rows[i].Cells[0].Value.ToString();
                            if (P13str.Split(new char[] { '.' })[0] == "P13")
                            {
                                P13Addr.Add(P13str);
                                P13Name.Add(nameen[i]);
                                P13type.Add(Xmldata.Rows[i].Cells[4].Value.ToString());
                            }
                            int selectedIndex = 0;
                            var dc = new DataGridViewComboBoxCell();
                            if (Xmldata.Rows[i].Cells[2].EditType == dc.EditType)//为DataGridViewComboBoxCell类型
                            {
                                string[] values = Xmldata.Rows[i].Cells[2].Value.ToString().Split(new char[] { '-' });
                                int cellnumber1 = 0;//第几个
                                int cellnumber2 = 0;//第几个
                                for (int j = 0; j < cellen.Count - 1; j++)
                                {
                                    if (cellen[j] == "|")
                                    {
                                        cellnumber1++;
                                        j++;
                                        if (cellnumber1 > cellnumbe)
                                        {
                                            break;
                                        }
                                    }
                                    if (cellnumber1 == cellnumbe)
                                    {
                                        dc.Items.Add(cellen[j]);
                                        string[] optionParts;
                                        optionParts = cellen[j].Split(new char[] { '-' });
                                        if (values[0] == optionParts[0])
                                        {
                                            selectedIndex = cellnumber2;
                                        }
                                        cellnumber2++;
                                    }
                                }
                                Xmldata.Rows[i].Cells[2] = dc;
                                if (Xmldata.Rows[i].Cells.Count > Xmldata.ColumnCount) Xmldata.Rows[i].Cells.RemoveAt(3);
                                Xmldata.Rows[i].Cells[2].Value = dc.Items[selectedIndex].ToString();
                                cellnumbe++;
                            }
                        }
                        Column1.HeaderText = "Address";
                        Column2.HeaderText = "Name";
                        Column3.HeaderText = "Value";
                        Column4.HeaderText = "DefaultValue";
                        Column5.HeaderText = "DataType";
                        Column6.HeaderText = "Unit";
                        Column7.HeaderText = "MinValue";
                        Column8.HeaderText = "MaxValue";
                        Column9.HeaderText = "Attribute";
                        Column10.HeaderText = "Effective method";
                        break;
                }
                Readxmldata = false;
                // Refreshes the Tor, Multi and DEPA names in the new language.
                SendScopeRegister();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Keeps the value text from before a user edit of column 2, so CellEndEdit can put it
        /// back.
        /// </summary>
        private void Xmldata_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex==2&&!Readxmldata)
            {
                cellbeginchange = Xmldata.Rows[e.RowIndex].Cells[2].Value.ToString();
            }
        }

        /// <summary>
        /// Writes a user's edit of the value column to the drive. Only rows whose access is "rw" or
        /// "RW" are written; other rows, and any edit while the port is closed, get their old text
        /// back. A combo row writes the number before '-'. A text row's entry is parsed in the
        /// current base, checked against the row's min and max, masked or split into words by data
        /// type, and written; a rejected entry is reverted and reported. Readxmldata is set during
        /// the handler, so the edit handlers ignore the reverts.
        /// </summary>
        private void Xmldata_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 2 && !Readxmldata)
            {
                if (ModbusRW.sp.IsOpen)
                {
                    Readxmldata = true;
                    if (Xmldata.Rows[e.RowIndex].Cells[8].Value.ToString() == "rw" || Xmldata.Rows[e.RowIndex].Cells[8].Value.ToString() == "RW")
                    {
                        // The text "-" is not written; the else branch below puts the old text
                        // back.
                        if (Convert.ToString(Xmldata.Rows[e.RowIndex].Cells[2].Value) != "-")
                        {
                            string[] sn = Xmldata.Rows[e.RowIndex].Cells[0].Value.ToString().Split(new char[] { '.' });
                            int modbus_address = Convert.ToInt32(sn[0].Replace('P', '0') + sn[1]);
                            DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
                            if (Xmldata.Rows[e.RowIndex].Cells[2].EditType == comboCell.EditType)//为DataGridViewComboBoxCell类型
                            {
                                string[] values = Xmldata.Rows[e.RowIndex].Cells[2].Value.ToString().Split(new char[] { '-' });
                                Reusecommon.Reuse.modbusdelay();
                                Reusecommon.Reuse.ModbusRWPriority = 2;
                                // The option's prefix goes through Convert.ToInt16, so an option
                                // starting "3-" writes 3.
                                int reu = ModbusRW.modbusRWcs.WriteRegister(Link.rc, modbus_address, Convert.ToInt16(values[0]));
                                int re = 0;
                                // Up to four retries 10 ms apart, five attempts in all, then a
                                // failure message if the last one failed too. The cell keeps the
                                // new text either way.
                                while (reu != 0)
                                {
                                    System.Threading.Thread.Sleep(10);
                                    reu = ModbusRW.modbusRWcs.WriteRegister(Link.rc, modbus_address, Convert.ToInt16(values[0]));
                                    re++;
                                    if (re > 3 && reu != 0)
                                    {
                                        Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                        break;
                                    }
                                }
                                Reusecommon.Reuse.ModbusRWPriority = 3;
                            }
                            else
                            {
                                long decvalue = 0;
                                bool isnumber = true;
                                // The text is parsed in the current display base. In hex mode it
                                // is read as unsigned: "FFFF" gives 65535, not -1, and that number
                                // is what the limits below see. Text that is not a number, or an
                                // empty cell, is refused like a value out of the limits.
                                try
                                {
                                    switch (NumBase)
                                    {
                                        case 10:
                                            decvalue = Convert.ToInt64(Xmldata.Rows[e.RowIndex].Cells[2].Value.ToString(), 10);
                                            break;
                                        case 16:
                                            decvalue = Convert.ToInt64(Xmldata.Rows[e.RowIndex].Cells[2].Value.ToString(), 16);
                                            break;
                                    }
                                }
                                catch (Exception)
                                {
                                    isnumber = false;
                                }
                                //get minint maxint
                                long minint, maxint;
                                // INT64 rows ignore the min and max columns and accept any value
                                // that Convert.ToInt64 could parse.
                                if (Xmldata.Rows[e.RowIndex].Cells[4].Value.ToString() == "INT64")
                                {
                                    minint = Int64.MinValue;
                                    maxint = Int64.MaxValue;
                                }
                                else
                                {
                                    // Min and max are the XML texts kept in columns 6 and 7. With
                                    // min 0 and max 100, entries of 101 or -1 are refused.
                                    minint = Convert.ToInt64(Xmldata.Rows[e.RowIndex].Cells[6].Value);
                                    maxint = Convert.ToInt64(Xmldata.Rows[e.RowIndex].Cells[7].Value);
                                }
                                if (isnumber && decvalue <= maxint && decvalue >= minint)
                                {
                                    Reusecommon.Reuse.modbusdelay();
                                    Reusecommon.Reuse.ModbusRWPriority = 2;

                                    switch (Xmldata.Rows[e.RowIndex].Cells[4].Value.ToString())
                                    {
                                        case "USINT":
                                            // 8-bit types send the low byte only: SINT -1 gives -1
                                            // & 0xFF = 255.
                                            int reu = ModbusRW.modbusRWcs.WriteRegister(Link.rc, modbus_address, (int)(decvalue & 0xff));
                                            int re = 0;
                                            // Same five-attempt retry as in the list case, used
                                            // for every type below.
                                            while (reu != 0)
                                            {
                                                System.Threading.Thread.Sleep(10);
                                                reu = ModbusRW.modbusRWcs.WriteRegister(Link.rc, modbus_address, (int)(decvalue & 0xff));
                                                re++;
                                                if (re > 3 && reu != 0)
                                                {
                                                    Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                                    break;
                                                }
                                            }
                                            break;
                                        case "SINT":
                                            int reu2 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, modbus_address, (int)(decvalue & 0xff));
                                            int re2 = 0;
                                            while (reu2 != 0)
                                            {
                                                System.Threading.Thread.Sleep(10);
                                                reu2 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, modbus_address, (int)(decvalue & 0xff));
                                                re2++;
                                                if (re2 > 3 && reu2 != 0)
                                                {
                                                    Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                                    break;
                                                }
                                            }
                                            break;
                                        case "UINT":
                                            // 16-bit types send the low 16 bits: INT -2 gives
                                            // 0xFFFE = 65534.
                                            int reu3 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, modbus_address, (int)(decvalue & 0xffff));
                                            int re3 = 0;
                                            while (reu3 != 0)
                                            {
                                                System.Threading.Thread.Sleep(10);
                                                reu3 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, modbus_address, (int)(decvalue & 0xffff));
                                                re3++;
                                                if (re3 > 3 && reu3 != 0)
                                                {
                                                    Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                                    break;
                                                }
                                            }
                                            break;
                                        case "INT":
                                            int reu4 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, modbus_address, (int)(decvalue & 0xffff));
                                            int re4 = 0;
                                            while (reu4 != 0)
                                            {
                                                System.Threading.Thread.Sleep(10);
                                                reu4 = ModbusRW.modbusRWcs.WriteRegister(Link.rc, modbus_address, (int)(decvalue & 0xffff));
                                                re4++;
                                                if (re4 > 3 && reu4 != 0)
                                                {
                                                    Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                                    break;
                                                }
                                            }
                                            break;
                                        case "UDINT":
                                            // Two words, low word first: 70000 = 0x00011170 gives
                                            // 0x1170 (4464), then 0x0001. The cast to short keeps
                                            // the bit pattern, so 0xFFFF is sent as -1.
                                            short[] dinum1 = new short[2];
                                            dinum1[0] = (short)((decvalue) & 0xffff);
                                            dinum1[1] = (short)((decvalue >> 16) & 0xffff);
                                            int re5 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, modbus_address, 2, dinum1);
                                            int re6 = 0;
                                            while (re5 != 0)
                                            {
                                                System.Threading.Thread.Sleep(10);
                                                re5 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, modbus_address, 2, dinum1);
                                                re6++;
                                                if (re6 > 3 && re5 != 0)
                                                {
                                                    Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                                    break;
                                                }
                                            }

                                            break;
                                        case "DINT":
                                            short[] dinum = new short[2];
                                            dinum[0] = (short)((decvalue) & 0xffff);
                                            dinum[1] = (short)((decvalue >> 16) & 0xffff);
                                            int re7 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, modbus_address, 2, dinum);
                                            int re8 = 0;
                                            while (re7 != 0)
                                            {
                                                System.Threading.Thread.Sleep(10);
                                                re7 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, modbus_address, 2, dinum);
                                                re8++;
                                                if (re8 > 3 && re7 != 0)
                                                {
                                                    Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                                    break;
                                                }
                                            }
                                            break;
                                        case "INT64":
                                            // Four words, lowest 16 bits first.
                                            short[] rint64 = new short[4];
                                            rint64[0] = (short)((decvalue) & 0xffff);
                                            rint64[1] = (short)((decvalue >> 16) & 0xffff);
                                            rint64[2] = (short)((decvalue >> 32) & 0xffff);
                                            rint64[3] = (short)((decvalue >> 48) & 0xffff);
                                            int reu9 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, modbus_address, 4, rint64);
                                            int re9 = 0;
                                            while (reu9 != 0)
                                            {
                                                System.Threading.Thread.Sleep(10);
                                                reu9 = ModbusRW.modbusRWcs.WriteMultipleRegister(Link.rc, modbus_address, 4, rint64);
                                                re9++;
                                                if (re9 > 3 && reu9 != 0)
                                                {
                                                    Reusecommon.Reuse.Reportext("写入失败!", "Write failed!");
                                                    break;
                                                }
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    // Rejected entry: the saved text goes back while Readxmldata
                                    // is set, so the handlers skip the change.
                                    Readxmldata = true;
                                    Xmldata.Rows[e.RowIndex].Cells[2].Value = cellbeginchange;
                                    Readxmldata = false;
                                    Reusecommon.Reuse.Reportext("所改参数超限!", "The modified parameter exceeds the limit!");
                                }
                            }
                        }
                        else
                        {
                            // The "-" case: the edit is undone and a message is only logged.
                            Readxmldata = true;
                            Xmldata.Rows[e.RowIndex].Cells[2].Value = cellbeginchange;
                            Readxmldata = false;
                            Console.WriteLine("该属性不具备写入属性!");
                        }
                    }
                    else
                    {
                        // Access other than rw/RW: the edit is undone and a message is only
                        // logged.
                        Readxmldata = true;
                        Xmldata.Rows[e.RowIndex].Cells[2].Value = cellbeginchange;
                        Readxmldata = false;
                        Console.WriteLine("该属性不具备写入属性!");
                    }
                    // Restores priority 3 and lets user edits be handled again, whichever branch
                    // ran.
                    Reusecommon.Reuse.ModbusRWPriority = 3;
                    Readxmldata = false;
                }
                else
                {
                    // Port closed: the edit is undone and reported.
                    Readxmldata = true;
                    Xmldata.Rows[e.RowIndex].Cells[2].Value = cellbeginchange;
                    Readxmldata = false;
                    Reusecommon.Reuse.Reportext("串口断开连接!", "Serial port disconnection!");
                }
            }
        }

        /// <summary>
        /// On the first showing after a load, with the port open, this opens the progress form once
        /// and reads every register on a new thread. readbtnisopen is set first so the read loop
        /// runs, and while it is set no second read starts.
        /// </summary>
        private void ParameterForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                if (readisfirst && !ZenlaLin.readbtnisopen)
                {
                    if (ModbusRW.sp.IsOpen)
                    {
                        if (!LoadandSendprogressForm.formisopen)
                        {
                            LoadandSendprogressForm progressForm = new LoadandSendprogressForm();
                            progressForm.TopLevel = true;
                            LoadandSendprogressForm.formisopen = true;
                            progressForm.Show();
                        }
                        ZenlaLin.readbtnisopen = true;
                        System.Threading.Thread readThread = new System.Threading.Thread(ReadAllRegister);
                        readThread.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Container for designer components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Value grid. Columns by index: 0 address, 1 name, 2 current value, 3 default, 4 data
        /// type, 5 unit, 6 min, 7 max, 8 access, 9 force time. Column 2 is the only one not
        /// read-only.
        /// </summary>
        private DataGridView Xmldata;
        private TreeView treeView1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewTextBoxColumn Column10;
        private Panel panel1;

        /// <summary>
        /// Releases the designer container when called with disposing set, then lets the base form
        /// dispose itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It builds the grid with its ten columns and its begin/end edit
        /// handlers, the group tree with placeholder nodes that Readxml replaces, and the panel
        /// holding both. It also wires the form's Load and VisibleChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            TreeNode treeNode1 = new TreeNode("P00 电机及驱动器参数");
            TreeNode treeNode2 = new TreeNode("P01 基本控制参数");
            TreeNode treeNode3 = new TreeNode("PelneRel01", new TreeNode[] { treeNode1, treeNode2 });
            this.Xmldata = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.Column9 = new DataGridViewTextBoxColumn();
            this.Column10 = new DataGridViewTextBoxColumn();
            this.treeView1 = new TreeView();
            this.panel1 = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.Xmldata)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Xmldata
            // 
            this.Xmldata.AllowUserToResizeRows = false;
            this.Xmldata.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Franklin Gothic Book", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.Xmldata.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Xmldata.ColumnHeadersHeight = 34;
            this.Xmldata.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Xmldata.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8,
            this.Column9,
            this.Column10});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Franklin Gothic Book", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.Xmldata.DefaultCellStyle = dataGridViewCellStyle2;
            this.Xmldata.EnableHeadersVisualStyles = false;
            this.Xmldata.Location = new System.Drawing.Point(265, 4);
            this.Xmldata.Margin = new Padding(4);
            this.Xmldata.Name = "Xmldata";
            this.Xmldata.RowHeadersVisible = false;
            this.Xmldata.RowHeadersWidth = 62;
            this.Xmldata.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Xmldata.RowTemplate.Height = 30;
            this.Xmldata.Size = new System.Drawing.Size(1208, 827);
            this.Xmldata.TabIndex = 1;
            this.Xmldata.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.Xmldata_CellBeginEdit);
            this.Xmldata.CellEndEdit += new DataGridViewCellEventHandler(this.Xmldata_CellEndEdit);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "寄存器地址";
            this.Column1.MinimumWidth = 8;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 90;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "参数名";
            this.Column2.MinimumWidth = 8;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column2.Width = 200;
            // 
            // Column3
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column3.HeaderText = "当前参数值";
            this.Column3.MinimumWidth = 8;
            this.Column3.Name = "Column3";
            this.Column3.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 150;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "出厂值";
            this.Column4.MinimumWidth = 8;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column4.Width = 60;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "数据类型";
            this.Column5.MinimumWidth = 8;
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column5.Width = 150;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "单位";
            this.Column6.MinimumWidth = 8;
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column6.Width = 150;
            // 
            // Column7
            // 
            this.Column7.HeaderText = "最小值";
            this.Column7.MinimumWidth = 8;
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column7.Width = 60;
            // 
            // Column8
            // 
            this.Column8.HeaderText = "最大值";
            this.Column8.MinimumWidth = 8;
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.Column8.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column8.Width = 60;
            // 
            // Column9
            // 
            this.Column9.HeaderText = "读写属性";
            this.Column9.MinimumWidth = 8;
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            this.Column9.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column9.Width = 80;
            // 
            // Column10
            // 
            this.Column10.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column10.HeaderText = "生效方式";
            this.Column10.MinimumWidth = 8;
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            this.Column10.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // treeView1
            // 
            this.treeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.treeView1.ItemHeight = 20;
            this.treeView1.Location = new System.Drawing.Point(4, 4);
            this.treeView1.Margin = new Padding(4);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "节点1";
            treeNode1.Text = "P00 电机及驱动器参数";
            treeNode2.Name = "节点2";
            treeNode2.Text = "P01 基本控制参数";
            treeNode3.Name = "节点0";
            treeNode3.Text = "PelneRel01";
            this.treeView1.Nodes.AddRange(new TreeNode[] { treeNode3 });
            this.treeView1.Size = new System.Drawing.Size(253, 827);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeView1);
            this.panel1.Controls.Add(this.Xmldata);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1477, 844);
            this.panel1.TabIndex = 2;
            // 
            // ParameterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Snow;
            this.ClientSize = new System.Drawing.Size(1477, 844);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Franklin Gothic Book", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(4);
            this.Name = "ParameterForm";
            this.Text = "ParameterForm";
            this.Load += new EventHandler(this.ParameterForm_Load);
            this.VisibleChanged += new EventHandler(this.ParameterForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.Xmldata)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
