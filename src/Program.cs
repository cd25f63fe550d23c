/*
 * Starts the Windows Forms app with stored settings when a settings file exists, or with settings
 * migrated from user.config files, and runs Form1.
 */
using System;
using System.Windows.Forms;

namespace IdaIceLicenseConnector
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var settings = AppSettings.Exists() ? AppSettings.Load() : AppSettings.MigrateFromUserConfig();
            Application.Run(new Form1(settings));
        }
    }
}
