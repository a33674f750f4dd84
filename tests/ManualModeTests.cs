using System.IO;
using System.Linq;
using System.Xml.Linq;
using QuameNo.DO;
using Xunit;

namespace QuameNo.Tests
{
    /// <summary>ManualMode's numbered steps, each through its button.</summary>
    public class ManualModeTests : SetupTest
    {
        /// <summary>
        /// The form is made, clicked once and disposed at once, so nothing a step leaves on the
        /// form is checked, only what it wrote to the log or the config file.
        /// </summary>
        private void ClickStep(string button)
        {
            using (ManualMode form = new ManualMode())
                Click(form, button);
        }

        /// <summary>
        /// Joins with a literal backslash, as the expected paths do; for example InServer("WU") is
        /// BaseInstallDir followed by \Jalnelinnet Server\WU.
        /// </summary>
        private string InServer(string name)
        {
            return Path.Combine(BaseInstallDir, @"Jalnelinnet Server\" + name);
        }

        /// <summary>
        /// Single throws when no element or more than one element matches, so a missing entry and a
        /// duplicated entry both fail the test here.
        /// </summary>
        private static XElement Keyed(XElement parent, string name, string key, string value)
        {
            return parent.Elements(name).Single(e => (string)e.Attribute(key) == value);
        }

        [Fact]
        public void OpensBeforeTheInstallerHasWrittenItsKey()
        {
            // Removes the key that SetupTest's constructor just wrote, so the form has to build
            // all 11 of its controls with no BaseInstallDir to read.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(Program.CTRegKey);
            using (ManualMode form = new ManualMode())
                Assert.Equal(11, form.Controls.Count);
        }

        [Fact]
        public void Step1_InstallsIisThroughPkgmgr()
        {
            ClickStep("btnIIS");
            // LogLines waits for at least one line, and Single then fails if the step logged more
            // than one command.
            string line = LogLines(1).Single();
            Assert.StartsWith("cmd /c start /w pkgmgr /iu:IIS-WebServerRole;IIS-WebServer;IIS-CommonHttpFeatures;", line);
            Assert.EndsWith(";WAS-ProcessModel;WAS-NetFxEnvironment;WAS-ConfigurationAPI;", line);
        }

        [Fact]
        public void Step2_RunsSqlSetupQuietly()
        {
            // The step's installer path is where DownloadSetup would have saved it, so the placed
            // script stands in for the downloaded installer.
            PlaceProgram(CTTypes.sqltxtFilename);
            ClickStep("btnSQL");
            Assert.Equal(new[] { @"SQLEXPRWT_x86_ENU.exe /q /hideconsole /action=Install /features=SQL,TOOLS /IAcceptSQLServerLicenseTerms /instancename=JALNELINDBINST /sapwd=<SA_PASSWORD> /securitymode=SQL /sqlsvcaccount=NT Authority\SYSTEM /AddCurrentUserAsSqlAdmin /skiprules=RebootRequiredCheck /TCPENABLED=1" }, LogLines(1));
        }

        [Fact]
        public void Step3_RunsTheProductInstallerToTheEnd()
        {
            PlaceProgram(CTTypes.txtFilename);
            ClickStep("btnInstall");
            Assert.Equal(new[] { "CTNetInstaller.exe" }, LogLines(1));
        }

        [Fact]
        public void Step4_CreatesTheAppPool()
        {
            ClickStep("btnAppPool");
            XElement pool = Keyed(Config().Descendants("applicationPools").Single(), "add", "name", "CTNetAppPool");
            Assert.Equal("true", (string)pool.Attribute("autoStart"));
            Assert.Equal("Classic", (string)pool.Attribute("managedPipelineMode"));
            Assert.Equal("NetworkService", (string)pool.Element("processModel").Attribute("identityType"));
            Assert.Equal("KillW3wp", (string)pool.Element("cpu").Attribute("action"));
        }

        [Fact]
        public void Step5_CreatesApplicationsAndVirtualDirectories()
        {
            ClickStep("btnIISfolders");
            XElement site = Keyed(Config().Descendants("sites").Single(), "site", "name", "Default Web Site");
            XElement root = Keyed(site, "application", "path", "/");
            Assert.Equal(@"c:\inetpub\wwwroot\scripts", Keyed(Keyed(site, "application", "path", "/scripts"), "virtualDirectory", "path", "/").Attribute("physicalPath").Value);
            Assert.Equal(InServer("WebScripts"), Keyed(Keyed(site, "application", "path", "/CTWebScripts"), "virtualDirectory", "path", "/").Attribute("physicalPath").Value);
            Assert.Equal(InServer("Client"), Keyed(root, "virtualDirectory", "path", "/ExpressWeb Framework").Attribute("physicalPath").Value);
            Assert.Equal(InServer("WU"), Keyed(root, "virtualDirectory", "path", "/WU").Attribute("physicalPath").Value);
            Assert.Equal("CTNetAppPool", (string)root.Attribute("applicationPool"));
            // applicationDefaults sits under sites, next to the site elements rather than inside
            // one, hence site.Parent.
            Assert.Equal("CTNetAppPool", (string)site.Parent.Element("applicationDefaults").Attribute("applicationPool"));
        }

        [Fact]
        public void Step6_RegistersMidasAndInstallsBothServices()
        {
            PlaceProgram(InServer("CTServerSvc.exe"));
            PlaceProgram(InServer("CTTasker.exe"));
            ClickStep("btnDLL");
            // Sorted before comparing, because programs started without waiting may log in either
            // order.
            Assert.Equal(new[] { "CTServerSvc.exe /install", "CTTasker.exe /install", "regsvr32.exe " + BaseInstallDir + @"\midas.dll" },
                LogLines(3).OrderBy(l => l));
        }

        [Fact]
        public void Step8_AddsBothFirewallRules()
        {
            ClickStep("btnFirewall");
            Assert.Equal(new[]
            {
                "netsh.exe advfirewall firewall add rule name=DS2010 dir=in action=allow protocol=TCP program=" + InServer("CTServer.exe"),
                "netsh.exe advfirewall firewall add rule name=HTTP dir=in action=allow protocol=TCP localport=80"
            }, LogLines(2).OrderBy(l => l));
        }

        [Fact]
        public void Step9_AllowsTheIsapiDllsAndSetsHandlerAccess()
        {
            ClickStep("btnISAPICOM");
            XElement[] entries = Config().Descendants("isapiCgiRestriction").Elements("add").ToArray();
            // Compared in order, unlike the log lines: the entries must appear as added, the
            // server DLL first and then the six web DLLs in this order.
            Assert.Equal(new[] { @"C:\inetpub\wwwroot\scripts\httpsrvr.dll" }
                .Concat(new[] { "CTWebControl", "CTBatchOps", "CTReport", "CTSymDL", "CTWebTest", "CTImpExp" }.Select(d => InServer(@"WebScripts\" + d + ".dll"))),
                entries.Select(e => (string)e.Attribute("path")));
            // The first entry's description differs from the other six, matching the DLL order
            // above.
            Assert.Equal(new[] { "Jalnelin/net Server" }.Concat(Enumerable.Repeat("Jalnelin/net Web", 6)), entries.Select(e => (string)e.Attribute("description")));
            Assert.All(entries, e => Assert.Equal("true", (string)e.Attribute("allowed")));
            Assert.Equal(new[]
            {
                "appcmd.exe set config Default Web Site/CTWebScripts -section:system.webServer/handlers /accessPolicy:Read,Script,Execute -[name=ISAPI-dll].responseBufferLimit:0",
                "appcmd.exe set config Default Web Site/scripts -section:system.webServer/handlers /accessPolicy:Read,Script,Execute"
            }, LogLines(2).OrderBy(l => l));
        }

        [Fact]
        public void Step10_RunsScPanelForLicensing()
        {
            PlaceProgram(InServer("SCPanel.exe"));
            ClickStep("btnLic");
            // Only one line is expected, with the single argument BOOTSERVICESONLY.
            Assert.Equal(new[] { "SCPanel.exe BOOTSERVICESONLY" }, LogLines(1));
        }
    }
}
