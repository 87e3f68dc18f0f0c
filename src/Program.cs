using System;
using System.Windows.Forms;

namespace ZenlaLin
{
    static class Program
    {
        /// <summary>
        /// The drive description is chosen first; the main window runs only after OK.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FirstLoadForm firstLoadForm = new FirstLoadForm();
            if (firstLoadForm.ShowDialog() == DialogResult.OK)
            {
                Application.Run(new ZenlaLin());
            }
        }
    }
}
