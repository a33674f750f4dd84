using System.ServiceProcess;
using System.ComponentModel;

namespace QuameNo.DO
{
    class ServiceCfg
    {
        private string servicename;
        private double timeouttime;
        private string description;
        private string imagepath;

        public string Servicename
        {
            get { return servicename; }
            set { servicename = value; }
        }

        public double Timeouttime
        {
            get { return timeouttime; }
            set { timeouttime= value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Imagepath
        {
            get { return imagepath; }
            set { imagepath= value;  }
        }

        /// <summary>
        /// Restarts the named service on the local machine ("."), waiting up to Timeouttime
        /// milliseconds for it to stop before starting it. Every exception, including an unknown
        /// or stopped service or a timeout, is swallowed.
        /// </summary>
        public void startSvc()
        {
            try
            {
                ServiceController svccontrol = new ServiceController();
                svccontrol.MachineName = ".";
                svccontrol.ServiceName = servicename;
                svccontrol.Stop();
                svccontrol.WaitForStatus(ServiceControllerStatus.Stopped, System.TimeSpan.FromMilliseconds(timeouttime));
                svccontrol.Start();
            }
            catch
            {
            }
        }

       

    }

}
