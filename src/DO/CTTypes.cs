using System.IO;

namespace QuameNo.DO
{
    /// <summary>
    /// The installers that DownloadSetup downloads into the temp folder, and that ManualMode's
    /// steps 2 and 3 run.
    /// </summary>
    class CTTypes
    {
        #region Members
        public static string sqltxtFilename = Path.GetTempPath() + "\\SQLEXPRWT_x86_ENU.exe";
        public static string txtFilename = Path.GetTempPath() + "\\CTNetInstaller.exe";
        #endregion Members
    }
}
