using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using QuameNo.DO;
using Xunit;

namespace QuameNo.Tests
{
    /// <summary>
    /// DownloadSetup's two downloads, from the folder that stubs/host serves (SERVED_DIR), through
    /// the workers' own DoWork. RunWorkerCompleted is left out: it shows a message box.
    /// </summary>
    public class DownloadSetupTests : SetupTest
    {
        /// <summary>Where stubs/host serves http://HOST/PATH from, its folder made.</summary>
        private static string Served(params string[] urlPath)
        {
            string served = Path.Combine(Environment.GetEnvironmentVariable("SERVED_DIR"), "http:", Path.Combine(urlPath));
            Directory.CreateDirectory(Path.GetDirectoryName(served));
            return served;
        }

        private static void Run(DownloadSetup form, string method)
        {
            typeof(DownloadSetup).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, method == "startsetup" ? null : new object[] { null, null });
        }

        [Fact]
        public void ProductInstallerArrivesByteForByte()
        {
            byte[] bytes = new byte[150000];
            new Random().NextBytes(bytes);
            File.WriteAllBytes(Served("vendor.example", "ctnet", "WU", "Vista", "CTNetInstaller.exe"), bytes);
            using (DownloadSetup form = new DownloadSetup())
            {
                Run(form, "bgwCTNet_DoWork");
                Assert.Equal(bytes, File.ReadAllBytes(CTTypes.txtFilename));
                Assert.Equal("Downloaded 150000 out of 150000 (100%)", form.Controls["lblCTNet"].Text);
            }
        }

        [Fact]
        public void SqlDownloadArrivesAndSetupRunsIt()
        {
            // A small managed program stands for the SQL installer: Mono runs it without a run bit.
            string recorder = Path.Combine(Dir, "recorder.exe");
            new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { GenerateExecutable = true, OutputAssembly = recorder },
                "class R { static void Main(string[] a) { System.IO.File.AppendAllText(System.Environment.GetEnvironmentVariable(\"STUB_LOG\"), " +
                "System.IO.Path.GetFileName(typeof(R).Assembly.Location) + \" \" + string.Join(\" \", a) + \"\\n\"); } }");
            string served = Served("go.microsoft.com", "fwlink", "index.html");
            File.Copy(recorder, served, true);
            using (DownloadSetup form = new DownloadSetup())
            {
                Run(form, "bgwSQL_DoWork");
                Assert.Equal(File.ReadAllBytes(served), File.ReadAllBytes(CTTypes.sqltxtFilename));
                // setupthread runs startsetup on a thread of its own, and Windows checks that a
                // control is touched only from the thread that made it.
                Control.CheckForIllegalCrossThreadCalls = true;
                IntPtr handle = form.Handle;
                Exception error = null;
                Thread setup = new Thread(() => { try { Run(form, "startsetup"); } catch (Exception ex) { error = ex; } });
                setup.Start();
                setup.Join();
                Application.DoEvents();
                Assert.Null(error);
                Assert.Equal("SQL is Installed", form.Controls["lblSQL"].Text);
            }
            Assert.Equal(new[] { @"SQLEXPRWT_x86_ENU.exe /q /hideconsole /action=Install /features=SQL,TOOLS /instancename=JALNELINDBINST /sapwd=<sa-password> /securitymode=SQL /sqlsvcaccount=NT Authority\LOCAL SYSTEM /AddCurrentUserAsSqlAdmin /skiprules=RebootRequiredCheck /TCPENABLED=1" }, LogLines(1));
        }
    }
}
