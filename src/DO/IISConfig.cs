/*
 * Sets up IIS on the local machine for an application. installIIS installs the web server features
 * through pkgmgr, CreateAppPool adds the CTNetAppPool pool, addApp and addVirDir register Path or
 * VirDir against PhysicalPath under Default Web Site, configISAPICGI allows a DLL, and startSvc
 * restarts IIS. Callers set the properties before calling addApp or addVirDir, which read path,
 * virdir and physicalpath directly. Each configuration method opens its own ServerManager and
 * commits it before returning, so each call's changes are written before the next call begins. The
 * methods that do work catch their own exceptions and report them by trace, message box or not at
 * all.
 */
using System;
using Microsoft.Web.Administration;
using System.Diagnostics;
using System.Windows.Forms;
using System.ServiceProcess;

namespace QuameNo.DO
{
    public class IISConfig
    {
        //private variables

        private string application;
        private string virdir;
        private string path;
        private string physicalpath;
        private string appPoolName;
        private string servicename;
        private string metabasePath = "IIS://localhost/W3SVC/AppPools";

        public string Servicename
        {
            get { return servicename; }
            set { servicename = value; }
        } 
        public string Application
        {
            get { return application; }
            set { application = value; }
        }
        public string VirDir
        {
            get { return virdir; }
            set { virdir = value; }
        }
        public string Path
        {
            get { return path; }
            set { path = value; }
        }
        public string PhysicalPath
        {
            get { return physicalpath; }
            set { physicalpath = value; }
        }
        public string MetabasePath
        {
            get { return metabasePath; }
            set { metabasePath = value; }
        }
        public string AppPoolName
        {
            get { return appPoolName; }
            set { appPoolName = value; }
        }

        /// <summary>
        /// Returns a new ServerManager on every call, so addApp and addVirDir each work on their
        /// own instance and commit it themselves.
        /// </summary>
        public ServerManager getManager()
        {
            return new ServerManager();
        }
        public void addApp()
        {
            try
            {
                Microsoft.Web.Administration.ServerManager manager = getManager();
                // Any exception here, such as a null site from an unknown site name, ends in the
                // message box below, whose text says "already configured" whatever the cause.
                manager.Sites["Default Web Site"].Applications.Add(path, physicalpath);
                // This sets the pool name on the server's application defaults, not on the
                // application object added on the previous line.
                manager.ApplicationDefaults.ApplicationPoolName = "CTNetAppPool";
                manager.CommitChanges(); 
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Trace.WriteLine("AddApp method " + e.ToString());
                System.Windows.Forms.MessageBox.Show("Application " + path + " is already configured or " + e.ToString());
            }
        }
        public void addVirDir()
        {
            try
            {
                Microsoft.Web.Administration.ServerManager manager = getManager();
                // Applications["/"] is the site root. The virtual directory is added beneath it,
                // and the root application itself is then assigned to CTNetAppPool.
                Microsoft.Web.Administration.Application app = manager.Sites["Default Web Site"].Applications["/"];
                app.VirtualDirectories.Add(virdir, physicalpath);
                app.ApplicationPoolName = "CTNetAppPool";
               manager.CommitChanges();
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Trace.WriteLine("AddVirDir method " + e.ToString());
                System.Windows.Forms.MessageBox.Show("VirDir " + virdir + " is already configured or " + e.ToString());
                
            }
        }
        public bool detectIIS()
        {
                return true;
        }
        public void installIIS()
        {
            try
            {
                ProcessClass process = new ProcessClass();
                Trace.WriteLine("In installIIS method process starting...");
                // start /w makes cmd wait for pkgmgr, and RunProcess waits for cmd, so this call
                // blocks until the feature install ends. RunProcess shows launch errors itself, so
                // they do not reach the catch below.
                process.RunProcess("cmd", @"/c start /w pkgmgr /iu:IIS-WebServerRole;IIS-WebServer;IIS-CommonHttpFeatures;IIS-StaticContent;IIS-DefaultDocument;IIS-DirectoryBrowsing;IIS-HttpErrors;IIS-HttpRedirect;IIS-ApplicationDevelopment;IIS-ASPNET;IIS-NetFxExtensibility;IIS-ISAPIExtensions;IIS-ISAPIFilter;IIS-ServerSideIncludes;IIS-HealthAndDiagnostics;IIS-HttpLogging;IIS-RequestMonitor;IIS-HttpTracing;IIS-Security;IIS-BasicAuthentication;IIS-WindowsAuthentication;IIS-IPSecurity;IIS-URLAuthorization;IIS-RequestFiltering;IIS-Performance;IIS-HttpCompressionStatic;IIS-HttpCompressionDynamic;IIS-WebServerManagementTools;IIS-ManagementConsole;IIS-ManagementScriptingTools;IIS-ManagementService;WAS-WindowsActivationService;WAS-ProcessModel;WAS-NetFxEnvironment;WAS-ConfigurationAPI;");
            }
            catch (System.Exception e)
            {
                Trace.WriteLine("installIIS method " + e.ToString());
            }
        }

        public void CreateAppPool()
        {
            try
            {
                Microsoft.Web.Administration.ServerManager serverManager = new Microsoft.Web.Administration.ServerManager();
                // addApp and addVirDir refer to this pool by name. If a pool with this name
                // already exists, the exception is caught below and only its message is shown.
                Microsoft.Web.Administration.ApplicationPool newAppPool = serverManager.ApplicationPools.Add("CTNetAppPool");
                newAppPool.AutoStart = true;
                // KillW3wp makes IIS end the worker process when the pool goes over its CPU limit.
                // The pool also runs in Classic pipeline mode under the NetworkService identity.
                newAppPool.Cpu.Action = Microsoft.Web.Administration.ProcessorAction.KillW3wp;
                newAppPool.ManagedPipelineMode = Microsoft.Web.Administration.ManagedPipelineMode.Classic;
                newAppPool.ProcessModel.IdentityType = Microsoft.Web.Administration.ProcessModelIdentityType.NetworkService;
                serverManager.CommitChanges();
            }
            catch (System.Exception eX)
            {
                MessageBox.Show(string.Format("Failed in CreateAppPool with the following exception: \n{0}", eX.Message));
            }
        }

        public void configISAPICGI(string dllname, string dllpath)
        {
            try
            {
                Microsoft.Web.Administration.ServerManager serverManager = new Microsoft.Web.Administration.ServerManager();
                Microsoft.Web.Administration.Configuration config = serverManager.GetApplicationHostConfiguration();
                Microsoft.Web.Administration.ConfigurationSection isapiCgiRestrictionSection = config.GetSection("system.webServer/security/isapiCgiRestriction");
                Microsoft.Web.Administration.ConfigurationElementCollection isapiCgiRestrictionCollection = isapiCgiRestrictionSection.GetCollection();
                // Builds an add element that allows the DLL at dllpath, labelled with dllname, in
                // the server-wide ISAPI and CGI restriction list.
                Microsoft.Web.Administration.ConfigurationElement restrictionElement = isapiCgiRestrictionCollection.CreateElement("add");
                restrictionElement["path"] = dllpath;
                restrictionElement["allowed"] = true;
                restrictionElement["description"] = dllname;
                // If the add or the commit fails, for example because the entry is already
                // present, the exception is reported below as already set.
                isapiCgiRestrictionCollection.Add(restrictionElement);
                serverManager.CommitChanges();
            }
            
            catch (System.Exception e)
            {
                MessageBox.Show("Already set or unable to set ISAPI CGI Restrictions " + e.ToString());
            }
        }

        public void startSvc()
        {
            try
            {
                // iisreset restarts the IIS services. The process is not awaited and every failure
                // is swallowed, so the caller gets no sign of whether the reset succeeded.
                Process proc = new Process();
                proc.StartInfo.FileName = "iisreset.exe";
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.Start();
            }
            catch
            {
            }
        }
    }
}
