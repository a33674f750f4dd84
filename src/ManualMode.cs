/*
 * A Windows Forms screen lets an operator run each server setup step by hand: installing IIS and
 * SQL Server, running the product installer, creating the IIS application pool, applications and
 * virtual directories, registering a DLL and two Windows services, granting folder permissions,
 * adding firewall rules, configuring ISAPI handlers and launching the licensing panel. Each step
 * calls helpers in DO, starts an external tool such as netsh or appcmd, or does both. Paths come
 * from two registry values that ReadPath loads into baseinstall and userdata. The constructor
 * loads them once, and several handlers reload them before use. Button captions number the steps
 * one to ten, but nothing enforces that order.
 */
namespace QuameNo
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class ManualMode : Form
    {
        /// <summary>
        /// Base install directory, read from the BaseInstallDir registry value. Most server paths
        /// below are built by combining it with a relative folder.
        /// </summary>
        private string baseinstall;
        private Button btmFldrPerm;
        private Button btnAppPool;
        private Button btnDLL;
        private Button btnFirewall;
        private Button btnIIS;
        private Button btnIISfolders;
        private Button btnISAPICOM;
        private Button btnLic;
        private Button btnSQL;
        private Button btnInstall;
        private Button btnClose;
        private IContainer components;
        /// <summary>
        /// User-specified data directory, read from the UserSpecifiedBaseDataPath registry value.
        /// Only the folder-permission step uses it.
        /// </summary>
        private string userdata;

        /// <summary>
        /// Grants the IUSR account access through DirSecurity to three folders: the user data
        /// folder and the script and report folders under WebScripts. ReadPath runs first, so all
        /// three paths reflect the registry as it is now.
        /// </summary>
        private void btmFldrPerm_Click(object sender, EventArgs e)
        {
            this.ReadPath();
            DO.DirSecurity objfolpath = new DO.DirSecurity();
            objfolpath.FolderName = this.userdata;
            objfolpath.User = "IUSR";
            objfolpath.AddDirectorySecurity();
            Trace.WriteLine("Set Folder Permissions for " + this.userdata + "Jalnelin Net");
            DO.DirSecurity ctscripts = new DO.DirSecurity();
            ctscripts.FolderName = Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts\CTScripts");
            ctscripts.User = "IUSR";
            ctscripts.AddDirectorySecurity();
            Trace.WriteLine("Set Folder Permissions for " + Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts\CTScripts"));
            DO.DirSecurity ctreports = new DO.DirSecurity();
            ctreports.FolderName = Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts\CTReports");
            ctreports.User = "IUSR";
            ctreports.AddDirectorySecurity();
            Trace.WriteLine("Set Folder Permissions for " + Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts\CTReports"));
        }

        private void btnAppPool_Click(object sender, EventArgs e)
        {
            DO.IISConfig IIS = new DO.IISConfig();
            IIS.CreateAppPool();
        }

        /// <summary>
        /// Registers the DLL in the base install directory, then starts the two service executables
        /// with /install so each registers itself as a Windows service. Process.Start returns
        /// without waiting, so the two service installs can overlap and this handler returns before
        /// they finish.
        /// </summary>
        private void btnDLL_Click(object sender, EventArgs e)
        {
            this.ReadPath();
            DO.RegDLL objdll = new DO.RegDLL();
            objdll.Dll = this.baseinstall + @"\midas.dll";
            objdll.registerDll();
            Trace.WriteLine("Registered midas.dll");
            Process process = new Process();
            process.StartInfo.FileName = Path.Combine(this.baseinstall, @"Jalnelinnet Server\CTServerSvc.exe");
            process.StartInfo.Arguments = @"/install";
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.Start();
            Trace.WriteLine("Registered CTServerSvc as a Windows Service " + Path.Combine(this.baseinstall, @"Jalnelinnet Server\CTServerSvc.exe"));
            Process process1 = new Process();
            process1.StartInfo.FileName = Path.Combine(this.baseinstall, @"Jalnelinnet Server\CTTasker.exe");
            process1.StartInfo.Arguments = @"/install";
            process1.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process1.Start();
            Trace.WriteLine("Registered CTTasker as a Windows Service " + Path.Combine(this.baseinstall, @"Jalnelinnet Server\CTTasker.exe"));
        }

        /// <summary>
        /// Adds two inbound allow rules with netsh: TCP port 80 for web traffic, and a program rule
        /// for the server executable. It does not call ReadPath, so the program path uses
        /// baseinstall as last loaded by the constructor or by another handler.
        /// </summary>
        private void btnFirewall_Click(object sender, EventArgs e)
        {
            Process process = new Process();
            process.StartInfo.FileName = @"C:\Windows\System32\netsh.exe";
            process.StartInfo.Arguments = @"advfirewall firewall add rule name=""HTTP"" dir=in action=allow protocol=TCP localport=80";
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.Start();
            process = new Process();
            process.StartInfo.FileName = @"C:\Windows\System32\netsh.exe";
            process.StartInfo.Arguments = @"advfirewall firewall add rule name=""DS2010"" dir=in action=allow protocol=TCP program=""" + Path.Combine(this.baseinstall, @"Jalnelinnet Server\CTServer.exe") + @"""";
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.Start();
            Trace.WriteLine("Registered Firewall settings");
        }

        /// <summary>
        /// Runs the SQL Server setup file named by CTTypes.sqltxtFilename through ProcessClass. The
        /// arguments ask for a quiet install of a named instance with SQL authentication mode, TCP
        /// enabled and the reboot-required check skipped.
        /// </summary>
        private void btnSQL_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("In QuameNo.btnSQL_Click B4  new SQLInstall");
            DO.ProcessClass setup = new DO.ProcessClass();
            setup.RunProcess(DO.CTTypes.sqltxtFilename, "/q /hideconsole /action=Install /features=SQL,TOOLS /IAcceptSQLServerLicenseTerms /instancename=JALNELINDBINST /sapwd=\"<SA_PASSWORD>\" /securitymode=SQL /sqlsvcaccount=\"NT Authority\\SYSTEM\" /AddCurrentUserAsSqlAdmin /skiprules=RebootRequiredCheck /TCPENABLED=1");
            Trace.WriteLine("In startsetup method process started Installer setup completed");
        }

        /// <summary>
        /// Any exception from the IIS install is shown in a message box rather than passed on, so
        /// the form stays open after a failure.
        /// </summary>
        private void btnIIS_Click(object sender, EventArgs e)
        {
            try
            {
                DO.IISConfig IIS = new DO.IISConfig();
                IIS.installIIS();
            }
            catch (Exception objerror)
            {
                MessageBox.Show("IIS install error " + objerror.ToString());
            }
        }

        /// <summary>
        /// Creates two IIS applications, /scripts under the default wwwroot and /CTWebScripts under
        /// the install folder, then two virtual directories for the Client and WU folders. Each
        /// call gets a fresh IISConfig, so no Path or VirDir value carries over from an earlier
        /// one.
        /// </summary>
        private void btnIISfolders_Click(object sender, EventArgs e)
        {
            DO.IISConfig IIS = new DO.IISConfig();
            IIS.Path = "/scripts";
            IIS.PhysicalPath = @"c:\inetpub\wwwroot\scripts";
            IIS.addApp();
            IIS = new DO.IISConfig();
            IIS.Path = "/CTWebScripts";
            // ReadPath is called only after /scripts is added, because that first application uses
            // a fixed path.
            this.ReadPath();
            IIS.PhysicalPath = Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts");
            IIS.addApp();
            Trace.WriteLine("Set IIS WebScripts Application Folder " + Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts"));
            DO.IISConfig IISvd = new DO.IISConfig();
            IISvd.VirDir = "/ExpressWeb Framework";
            IISvd.PhysicalPath = Path.Combine(this.baseinstall, @"Jalnelinnet Server\Client");
            IISvd.addVirDir();
            Trace.WriteLine("Se IIS ExpressWeb Framework Virtual Directory " + Path.Combine(this.baseinstall, @"Jalnelinnet Server\Client"));
            DO.IISConfig wuvd = new DO.IISConfig();
            wuvd.VirDir = "/WU";
            wuvd.PhysicalPath = Path.Combine(this.baseinstall, @"Jalnelinnet Server\WU");
            wuvd.addVirDir();
            Trace.WriteLine("Set IIS WU Virtual Directory " + Path.Combine(this.baseinstall, @"Jalnelinnet Server\WU"));
        }

        /// <summary>
        /// Registers seven ISAPI extension DLLs with IIS under two group descriptions. It then uses
        /// appcmd to give the handler sections of scripts and CTWebScripts Read, Script and Execute
        /// access.
        /// </summary>
        private void btnISAPICOM_Click(object sender, EventArgs e)
        {
            this.ReadPath();
            DO.IISConfig IIS = new DO.IISConfig();
            IIS.configISAPICGI("Jalnelin/net Server", @"C:\inetpub\wwwroot\scripts\httpsrvr.dll");
            IIS.configISAPICGI("Jalnelin/net Web", Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts\CTWebControl.dll"));
            IIS.configISAPICGI("Jalnelin/net Web", Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts\CTBatchOps.dll"));
            IIS.configISAPICGI("Jalnelin/net Web", Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts\CTReport.dll"));
            IIS.configISAPICGI("Jalnelin/net Web", Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts\CTSymDL.dll"));
            IIS.configISAPICGI("Jalnelin/net Web", Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts\CTWebTest.dll"));
            IIS.configISAPICGI("Jalnelin/net Web", Path.Combine(this.baseinstall, @"Jalnelinnet Server\WebScripts\CTImpExp.dll"));
            Trace.WriteLine("Registered ISAPI DLLs");
            Process process = new Process();
            process.StartInfo.FileName = @"C:\Windows\System32\inetsrv\appcmd.exe";
            process.StartInfo.Arguments = @"set config ""Default Web Site/scripts"" -section:system.webServer/handlers /accessPolicy:Read,Script,Execute";
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.Start();
            Trace.WriteLine("Registered scripts Handler Mappings");
            Process process1 = new Process();
            process1.StartInfo.FileName = @"C:\Windows\System32\inetsrv\appcmd.exe";
            // Also sets responseBufferLimit to 0 on the ISAPI-dll handler for CTWebScripts, so IIS
            // does not buffer that handler's responses.
            process1.StartInfo.Arguments = @"set config ""Default Web Site/CTWebScripts"" -section:system.webServer/handlers /accessPolicy:Read,Script,Execute -[name='ISAPI-dll'].responseBufferLimit:0";
            process1.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process1.Start();
            Trace.WriteLine("Registered CTWebScripts Handler Mappings");
        }

        /// <summary>
        /// Starts the control panel executable with the BOOTSERVICESONLY argument for licensing.
        /// Unlike the other launches, its window style is left at the default rather than hidden.
        /// </summary>
        private void btnLic_Click(object sender, EventArgs e)
        {
            this.ReadPath();
            Trace.WriteLine("Run Control Panel for the first time.");
            Process process = new Process();
            process.StartInfo.FileName = Path.Combine(this.baseinstall, @"Jalnelinnet Server\SCPanel.exe");
            process.StartInfo.Arguments = @"BOOTSERVICESONLY";
            process.Start();
        }

        /// <summary>
        /// The button labelled for the database install is wired to btnSQL_Click in
        /// InitializeComponent, not to this handler.
        /// </summary>
        private void btnTasks_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs the installer named by CTTypes.txtFilename. Unlike the other steps, it blocks in
        /// WaitForExit until the installer finishes, so the form does not respond in the meantime.
        /// </summary>
        private void btnInstall_Click(object sender, EventArgs e)
        {
            Process process = new Process();
            process.StartInfo.FileName = QuameNo.DO.CTTypes.txtFilename;
            process.Start();
            Trace.WriteLine("In startsetup method process started Installer setup started");
            process.WaitForExit();
            Trace.WriteLine("In startsetup method process started Installer setup completed");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Closing the form by any route, including the Close button, ends the whole application
        /// through Application.Exit.
        /// </summary>
        private void ManualMode_FormClosing(object sender, FormClosingEventArgs e)
        {
            Application.Exit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: ten step buttons in two columns of five, with steps 1 to 5 on the
        /// left and 6 to 10 on the right, ordered top to bottom, and Close centred beneath. The hex
        /// values are pixel positions and sizes; for example, 0x83 by 0x38 is 131 by 56.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnInstall = new Button();
            this.btnLic = new Button();
            this.btnISAPICOM = new Button();
            this.btnSQL = new Button();
            this.btnFirewall = new Button();
            this.btmFldrPerm = new Button();
            this.btnAppPool = new Button();
            this.btnDLL = new Button();
            this.btnIISfolders = new Button();
            this.btnIIS = new Button();
            this.btnClose = new Button();
            base.SuspendLayout();
            this.btnInstall.Location = new Point(0x1c, 0xb8);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new Size(0x83, 0x38);
            this.btnInstall.TabIndex = 0x19;
            this.btnInstall.Text = "3. Install Jalnelin/net";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new EventHandler(this.btnInstall_Click);
            this.btnLic.Location = new Point(0xb3, 0x162);
            this.btnLic.Name = "btnLic";
            this.btnLic.Size = new Size(0x83, 0x38);
            this.btnLic.TabIndex = 0x18;
            this.btnLic.Text = "10. Run SCPanel for Licensing";
            this.btnLic.UseVisualStyleBackColor = true;
            this.btnLic.Click += new EventHandler(this.btnLic_Click);
            this.btnISAPICOM.Location = new Point(0xb3, 0x10d);
            this.btnISAPICOM.Name = "btnISAPICOM";
            this.btnISAPICOM.Size = new Size(0x83, 0x38);
            this.btnISAPICOM.TabIndex = 0x17;
            this.btnISAPICOM.Text = "9. IIS-ISAPI and COM Config";
            this.btnISAPICOM.UseVisualStyleBackColor = true;
            this.btnISAPICOM.Click += new EventHandler(this.btnISAPICOM_Click);
            this.btnSQL.Location = new Point(0x1c, 0x6c);
            this.btnSQL.Name = "btnSQL";
            this.btnSQL.Size = new Size(0x83, 0x38);
            this.btnSQL.TabIndex = 0x16;
            this.btnSQL.Text = "2. Install SQL Express 2012";
            this.btnSQL.UseVisualStyleBackColor = true;
            this.btnSQL.Click += new EventHandler(this.btnSQL_Click);
            this.btnFirewall.Location = new Point(0xb3, 0xb8);
            this.btnFirewall.Name = "btnFirewall";
            this.btnFirewall.Size = new Size(0x83, 0x38);
            this.btnFirewall.TabIndex = 0x15;
            this.btnFirewall.Text = "8. Set Windows Firewall";
            this.btnFirewall.UseVisualStyleBackColor = true;
            this.btnFirewall.Click += new EventHandler(this.btnFirewall_Click);
            this.btmFldrPerm.Location = new Point(0xb3, 0x6c);
            this.btmFldrPerm.Name = "btmFldrPerm";
            this.btmFldrPerm.Size = new Size(0x83, 0x38);
            this.btmFldrPerm.TabIndex = 20;
            this.btmFldrPerm.Text = "7. Set Folder Permissions";
            this.btmFldrPerm.UseVisualStyleBackColor = true;
            this.btmFldrPerm.Click += new EventHandler(this.btmFldrPerm_Click);
            this.btnAppPool.Location = new Point(0x1c, 0x10d);
            this.btnAppPool.Name = "btnAppPool";
            this.btnAppPool.Size = new Size(0x83, 0x38);
            this.btnAppPool.TabIndex = 0x13;
            this.btnAppPool.Text = "4. Create IIS AppPool";
            this.btnAppPool.UseVisualStyleBackColor = true;
            this.btnAppPool.Click += new EventHandler(this.btnAppPool_Click);
            this.btnDLL.Location = new Point(0xb3, 0x16);
            this.btnDLL.Name = "btnDLL";
            this.btnDLL.Size = new Size(0x83, 0x38);
            this.btnDLL.TabIndex = 0x12;
            this.btnDLL.Text = "6. Register Dll\\Services";
            this.btnDLL.UseVisualStyleBackColor = true;
            this.btnDLL.Click += new EventHandler(this.btnDLL_Click);
            this.btnIISfolders.Location = new Point(0x1c, 0x162);
            this.btnIISfolders.Name = "btnIISfolders";
            this.btnIISfolders.Size = new Size(0x83, 0x38);
            this.btnIISfolders.TabIndex = 0x11;
            this.btnIISfolders.Text = "5. Create IIS Virtual Dirs";
            this.btnIISfolders.UseVisualStyleBackColor = true;
            this.btnIISfolders.Click += new EventHandler(this.btnIISfolders_Click);
            this.btnIIS.Location = new Point(0x1c, 0x16);
            this.btnIIS.Name = "btnIIS";
            this.btnIIS.Size = new Size(0x83, 0x38);
            this.btnIIS.TabIndex = 0x10;
            this.btnIIS.Text = "1. Install IIS";
            this.btnIIS.UseVisualStyleBackColor = true;
            this.btnIIS.Click += new EventHandler(this.btnIIS_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(0x75, 0x1ac);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x83, 0x38);
            this.btnClose.TabIndex = 0x1a;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x169, 0x1f0);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnInstall);
            base.Controls.Add(this.btnLic);
            base.Controls.Add(this.btnISAPICOM);
            base.Controls.Add(this.btnSQL);
            base.Controls.Add(this.btnFirewall);
            base.Controls.Add(this.btmFldrPerm);
            base.Controls.Add(this.btnAppPool);
            base.Controls.Add(this.btnDLL);
            base.Controls.Add(this.btnIISfolders);
            base.Controls.Add(this.btnIIS);
            base.Name = "ManualMode";
            this.Text = "Jalnelin/Net Manual Configuration Screen";
            base.FormClosing += new FormClosingEventHandler(this.ManualMode_FormClosing);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Reads the registry paths once at construction, so handlers that skip ReadPath, such as
        /// the firewall step, still have baseinstall set.
        /// </summary>
        public ManualMode()
        {

            this.InitializeComponent();
            this.ReadPath();
        }

        /// <summary>
        /// Loads both paths from values under Program.CTRegKey through
        /// RegistrySettings.readfromRDB. Each run overwrites the previous values of both fields.
        /// </summary>
        private void ReadPath()
        {
            Trace.WriteLine("In QuameNo.Form1 B4  new RegistrySettings 1");
            DO.RegistrySettings settings = new DO.RegistrySettings();
            this.baseinstall = settings.readfromRDB(Program.CTRegKey, "BaseInstallDir");
            Trace.WriteLine("In QuameNo.Form1 B4  new RegistrySettings 2");
            this.userdata = settings.readfromRDB(Program.CTRegKey, "UserSpecifiedBaseDataPath");
        }
    }
}
