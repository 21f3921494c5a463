using System;
using System.Windows.Forms;
using albeLix.Tools.Infrastructure;

namespace albeLix.Tools.Main
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Unless the ConfigSave setting reads "1", only the version setup form runs, and the
            // main form is never opened.
            if (Gfunc.GetConfigValue("ConfigSave", "0") != "1")
            {
                Application.Run(new FrmVersionSetup());
                return;
            }
            Application.Run(new FrmMain());
        }
    }
}
