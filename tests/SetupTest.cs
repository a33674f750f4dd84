using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;

namespace QuameNo.Tests
{
    /// <summary>
    /// Each test gets a fresh folder with its own applicationHost.config (APPHOST_CONFIG) and
    /// stand-in log (STUB_LOG), and BaseInstallDir written under Program.CTRegKey, as the
    /// product's installer would.
    /// </summary>
    public abstract class SetupTest : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "quameno-" + Guid.NewGuid().ToString("N"));
        protected readonly string BaseInstallDir;

        protected SetupTest()
        {
            BaseInstallDir = Path.Combine(Dir, "base");
            Directory.CreateDirectory(Path.Combine(BaseInstallDir, "Jalnelinnet Server"));
            Environment.SetEnvironmentVariable("APPHOST_CONFIG", Path.Combine(Dir, "applicationHost.config"));
            Environment.SetEnvironmentVariable("STUB_LOG", Path.Combine(Dir, "stand-in.log"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Program.CTRegKey))
                key.SetValue("BaseInstallDir", BaseInstallDir);
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }

        /// <summary>Raises the named button's Click, as a user's click does.</summary>
        protected static void Click(Form form, string button)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form.Controls[button], new object[] { EventArgs.Empty });
        }

        /// <summary>Puts a script with its run bit at path that logs its name and arguments.</summary>
        protected static void PlaceProgram(string path)
        {
            File.WriteAllText(path, "#!/bin/sh\necho \"$(basename \"$0\")\" \"$@\" >> \"$STUB_LOG\"\n");
            Process.Start("chmod", "+x \"" + path.Replace('\\', '/') + "\"").WaitForExit();
        }

        /// <summary>The stand-in log's lines, once it has count of them (programs started without waiting log late).</summary>
        protected string[] LogLines(int count)
        {
            string log = Environment.GetEnvironmentVariable("STUB_LOG");
            for (int i = 0; i < 200 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); i++)
                Thread.Sleep(50);
            return File.ReadAllLines(log);
        }

        protected static XElement Config()
        {
            return XDocument.Load(Environment.GetEnvironmentVariable("APPHOST_CONFIG")).Root;
        }
    }
}
