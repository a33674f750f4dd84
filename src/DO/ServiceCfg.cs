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
        /// Restarts the named service on the local machine ("."). Stop and Start only send the
        /// request without waiting, so Start can meet a still-stopping service. Every exception,
        /// including an unknown or stopped service, is swallowed.
        /// </summary>
        public void startSvc()
        {
            try
            {
                ServiceController svccontrol = new ServiceController();
                svccontrol.MachineName = ".";
                svccontrol.ServiceName = servicename;
                svccontrol.Stop();
                svccontrol.Start();
            }
            catch
            {
            }
        }

       

    }

}
