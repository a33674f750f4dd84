/*
 * When the form loads, two installers are downloaded at the same time into the temp folder, each
 * on its own BackgroundWorker with its own progress bar. A successful SQL download starts its
 * silent install on a separate thread. While that runs, a UI timer steps the same bar. The byte
 * counters are written by the worker threads and read by the ProgressChanged handlers on the UI
 * thread.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using QuameNo.DO;

namespace QuameNo
{
    public partial class DownloadSetup : Form
    {
        #region Members
        /// <summary>
        /// Counters for the SQL download: content length, bytes written so far, and the last
        /// percentage computed.
        /// </summary>
        private long iSize;
        private long iRunningByteTotal;
        private int iProgressPercentage;

        /// <summary>
        /// The same three counters for the second download.
        /// </summary>
        private long CiSize;
        private long CiRunningByteTotal;
        private int CiProgressPercentage;

        /// <summary>
        /// A Forms timer ticks on the UI thread, so IncreaseProgressBar can update controls
        /// directly.
        /// </summary>
        private System.Windows.Forms.Timer time = new System.Windows.Forms.Timer();

        private static string sqlURL = "http://go.microsoft.com/fwlink/?LinkID=108368&amp;clcid=0x409";
        private static string sqlURLx64 = "http://go.microsoft.com/fwlink/?LinkID=110382&amp;clcid=0x409";
        private static string txtPath = Path.GetTempPath();
        private static string sqltxtFilename = txtPath + "\\SQLEXPRWT_x86_ENU.exe";
        private static string TestURL = "http://testhost.example/CTNetSetup/CTNetInstaller.exe";
        private static string ProdURL = "http://vendor.example/ctnet/WU/Vista/CTNetInstaller.exe";
        private static string txtFilename = txtPath + "\\CTNetInstaller.exe";
        #endregion Members

        public DownloadSetup()
        {
            InitializeComponent();
        }

        #region SQL Download
        private void bgwSQL_DoWork(object sender, DoWorkEventArgs e)
        {
            // A first request only reads ContentLength to size the buffer and the total. It is
            // closed before WebClient opens a second connection for the data itself.
            Uri url = new Uri(sqlURL);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            iSize = response.ContentLength;
            response.Close();

            using (WebClient client = new WebClient())
            {
                using (Stream streamRemote = client.OpenRead(new Uri(sqlURL)))
                {
                    using (Stream streamLocal = new FileStream(sqltxtFilename, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        int bytesRead = 0;
                        // The buffer is as long as the whole file, so buffer.Length equals iSize.
                        // The fraction is therefore bytes so far over total; for example,
                        // 2,000,000 of 8,000,000 gives 25.
                        byte[] buffer = new byte[iSize];
                        while ((bytesRead = streamRemote.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            streamLocal.Write(buffer, 0, bytesRead);
                            iRunningByteTotal += bytesRead;

                            double total = iRunningByteTotal;
                            double size = buffer.Length;
                            double fraction = total / size;
                            iProgressPercentage = (int)(fraction * 100);

                            // ReportProgress raises ProgressChanged on the UI thread; it works
                            // only because the designer sets WorkerReportsProgress to true.
                            bgwSQL.ReportProgress(iProgressPercentage);
                        }
                        streamLocal.Close();
                    }
                    streamRemote.Close();
                }
            }
        }

        private void bgwSQL_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The bar takes the reported percentage; the label reads the shared counters directly.
            pgbSQL.Value = e.ProgressPercentage;
            lblSQL.Text = "Downloaded " + iRunningByteTotal + " out of " + iSize + " (" + iProgressPercentage + "%)";
        }

        private void bgwSQL_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread. e.Error holds any exception thrown in DoWork, and the
            // install starts only after a download with no error.
            MessageBox.Show(e.Error == null ? "File download complete" : "File download failed " + e.Error.ToString());
            if (e.Error == null)
                setupthread();
        }
        #endregion SQL Download

        private void DownloadSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing this form ends the whole application, including the worker threads' message
            // loop.
            Application.Exit();
        }

        #region SQL Setup
        private void setupthread()
        {
            // The installer runs on a plain thread, so the UI thread stays free for the timer and
            // repaints.
            Thread setupThread = new Thread(new ThreadStart(startsetup));
            setupThread.Start();

            // One step per 8250 ms. With the bar's default Maximum of 100, it fills after 100
            // ticks, about 825 seconds, whatever the installer is really doing.
            time.Interval = 8250;
            pgbSQL.Value = 0;
            time.Tick += new EventHandler(IncreaseProgressBar);
            Trace.WriteLine("In FileDownload_Load method setup started.");
            time.Start();
        }

        private void startsetup()
        {
            Trace.WriteLine("In startsetup method process started Installer setup started");
            ProcessClass proc = new ProcessClass();
            // Silent install arguments: quiet mode, the chosen features, a named instance, SQL
            // authentication, the service account, current user added as admin, reboot check
            // skipped, and TCP enabled.
            proc.RunProcess(sqltxtFilename, "/q /hideconsole /action=Install /features=SQL,TOOLS /instancename=JALNELINDBINST /sapwd=\"<sa-password>\" /securitymode=SQL /sqlsvcaccount=\"NT Authority\\LOCAL SYSTEM\" /AddCurrentUserAsSqlAdmin /skiprules=RebootRequiredCheck /TCPENABLED=1");
            Trace.WriteLine("In startsetup method process started Installer setup completed");
            // This runs off the UI thread, so the label change is marshalled through BeginInvoke;
            // a later timer tick can still overwrite it.
            lblSQL.BeginInvoke(new MethodInvoker(() => lblSQL.Text = "SQL is Installed"));
        }

        private void IncreaseProgressBar(object sender, EventArgs e)
        {
            pgbSQL.Increment(1);
            lblSQL.Text = "SQL Installation " + pgbSQL.Value.ToString() + "% Completed";
            // The timer stops at the maximum, so Increment is not called past the bar's range.
            if (pgbSQL.Value == pgbSQL.Maximum)
            {
                time.Stop();
                Trace.WriteLine("SQL Install Complete");
            }
        }
        #endregion SQL Setup

        #region CTNet Download
        /// <summary>
        /// Mirrors bgwSQL_DoWork, using ProdURL, txtFilename and the Ci counters.
        /// </summary>
        private void bgwCTNet_DoWork(object sender, DoWorkEventArgs e)
        {
            Uri url = new Uri(ProdURL);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            CiSize = response.ContentLength;
            response.Close();

            using (WebClient client = new WebClient())
            {
                using (Stream streamRemote = client.OpenRead(new Uri(ProdURL)))
                {
                    using (Stream streamLocal = new FileStream(txtFilename, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        int bytesRead = 0;
                        byte[] buffer = new byte[CiSize];
                        while ((bytesRead = streamRemote.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            streamLocal.Write(buffer, 0, bytesRead);
                            CiRunningByteTotal += bytesRead;

                            double total = CiRunningByteTotal;
                            double size = buffer.Length;
                            double fraction = total / size;
                            CiProgressPercentage = (int)(fraction * 100);

                            bgwCTNet.ReportProgress(CiProgressPercentage);
                        }
                        streamLocal.Close();
                    }
                    streamRemote.Close();
                }
            }
        }

        private void bgwCTNet_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pgbCTNet.Value = e.ProgressPercentage;
            lblCTNet.Text = "Downloaded " + CiRunningByteTotal + " out of " + CiSize + " (" + CiProgressPercentage + "%)";
        }

        private void DownloadSetup_Load(object sender, EventArgs e)
        {
            // Both workers start together and download at the same time.
            bgwCTNet.RunWorkerAsync();
            bgwSQL.RunWorkerAsync();
        }

        private void bgwCTNet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only reports the outcome; nothing further runs after this download.
            MessageBox.Show(e.Error == null ? "File download complete" : "File download failed " + e.Error.ToString());
        }
        #endregion CTNet Download
    }
}
