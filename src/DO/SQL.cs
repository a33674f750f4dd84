/*
 * downloadSQL saves the SQL Express installer under a relative name in the current working
 * directory, and installSQL runs it from there. The two must therefore be called in that order
 * with the same working directory. Both methods log exceptions to Trace and return normally.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;

namespace QuameNo.DO
{
    /// <summary>
    /// Downloads and silently installs a local SQL Express instance.
    /// </summary>
    class SQL
    {
        private string dbinstance;
        private string installcmd;
        public string DBInstance
        {
            get { return dbinstance; }
            set { dbinstance = value; }
        }

        public void downloadSQL()
        {
            try
            {
                WebClient web = new WebClient();
                web.DownloadFile("https://download.microsoft.com/download/7/9/4/794bfafa-aea7-45d4-a6ea-4e92f09918e3", "SQLEXPRWT_x86_ENU.exe");
            }
            catch (System.Exception e)
            {
                Trace.WriteLine( e.ToString());
            }
        }

        public void installSQL()
        {
            try
            {
                // With DBInstance "APPDB", the arguments are "/c SQLEXPRWT_x86_ENU.exe /QUIET
                // /INSTANCEID=APPDB /SECURITYMODE=SQL". A null instance leaves INSTANCEID empty.
                installcmd = "/c SQLEXPRWT_x86_ENU.exe /QUIET /INSTANCEID=" + dbinstance + " /SECURITYMODE=SQL";
                // Process.Start does not wait, so the install may still be running when this
                // method returns.
                System.Diagnostics.Process.Start("cmd.exe", installcmd);
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Trace.WriteLine( e.ToString());
            }
        }
    }
}
