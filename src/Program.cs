using System;
using System.Windows.Forms;

namespace AZrctrl
{
    static class Program
    {
        /// <summary>
        /// Loads the settings and the scripts, runs the main window, then saves the settings.
        /// </summary>
        [STAThread]
        static unsafe void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Module1.settingsLoad(null);
            Module1.scriptsLoad(Module1.rcb, null);
            Application.Run(new MainForm());
            Module1.settingsSave(null);
        }
    }
}
