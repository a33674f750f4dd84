/*
 * Registers a DLL by starting regsvr32 on the path held in Dll, with a hidden window. Only a
 * failure to start the process is caught, and it is reported in a message box.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace QuameNo.DO
{
    class RegDLL
    {
        #region Member and Accessor
        private String dll;

        public String Dll
        {
            set { dll = value; }
            get { return dll; }
        }

        private String service;

        public String Service
        {
            set { service = value; }
            get { return service; }
        }
        #endregion Member and Accessor

        #region Regiser dll
        public void registerDll()
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = "regsvr32.exe";
                // The path is wrapped in quotes so a path with spaces reaches regsvr32 as a single
                // argument.
                process.StartInfo.Arguments = "\"" + dll + "\"";
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // Start returns without waiting for regsvr32 to exit, so its exit code is never
                // seen and registration may still be running when the method returns.
                process.Start();
                // In case of exceptions.
            }
            catch (Exception e)
            {
                MessageBox.Show("RegisterDLL method " + e.ToString());
            }
           
        }
        #endregion
    }
}
