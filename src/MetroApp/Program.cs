using System;
using System.Windows.Forms;

namespace MetroApp
{
    static class Program
    {
        /// <summary>
        /// Creates the settings database where it is missing, then opens the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            DbHelper.CreateDatabase();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
