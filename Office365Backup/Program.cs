using System;
using System.Windows.Forms;
using Office365Backup.View;

namespace Office365Backup
{
    static class Program
    {
        /// <summary>
        /// The main entry point of the program: opens the main window
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or WinForms throws InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SysMainForm());
        }
    }
}
