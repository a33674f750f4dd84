using System;
using System.Windows.Forms;

namespace QuameNo
{
    static class Program
    {
        #region Members
        /// <summary>
        /// The HKLM subkey where the product's installer writes BaseInstallDir and
        /// UserSpecifiedBaseDataPath.
        /// </summary>
        public static string CTRegKey = @"SOFTWARE\Jalnelin\Jalnelinnet Server";
        #endregion Members

        /// <summary>
        /// Opens DownloadSetup, or ManualMode when the first argument is /manual.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length > 0 && args[0] == "/manual")
                Application.Run(new ManualMode());
            else
                Application.Run(new DownloadSetup());
        }
    }
}
