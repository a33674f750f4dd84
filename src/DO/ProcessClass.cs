/*
 * Launches an external program with a hidden window. RunProcess blocks until the program exits,
 * while RunProcessNoWait returns at once. Both catch launch errors and show them in a message box
 * with the file name and arguments, so exceptions from Start do not reach callers such as
 * installIIS.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Timers;

namespace QuameNo.DO
{
    class ProcessClass
    {
        public void RunProcess(string filename, string argument)
        {
            try
            {
                Process proc = new Process();
                proc.StartInfo.FileName = filename;
                proc.StartInfo.Arguments = argument;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.Start();
                // Blocks the calling thread until the process exits, with no timeout; if that is a
                // UI thread, the interface stops responding meanwhile.
                proc.WaitForExit();
            }
            catch (System.Exception eX)
            {
                MessageBox.Show("ProcessClass RunProcess " + filename + " " + argument + eX.ToString());
            }
        }

        public void RunProcessNoWait(string filename, string argument)
        {
            try
            {
                Process proc = new Process();
                proc.StartInfo.FileName = filename;
                proc.StartInfo.Arguments = argument;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.Start();
            }
            catch (System.Exception eX)
            {
                MessageBox.Show("ProcessClass RunProcessNoWait " + filename + " " + argument + eX.ToString());
            }
        }
    }
}
