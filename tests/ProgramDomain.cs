using System;
using System.IO;
using System.Windows.Forms;

// Forms in two domains at once fail to open the X display under Mono, and XDG_DATA_HOME is process-wide.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs test code in an application domain that reads a program's own .exe.config, as the
    /// program does when a user starts it.
    /// </summary>
    public static class ProgramDomain
    {
        public static string Dir => Path.GetDirectoryName(new Uri(typeof(ProgramDomain).Assembly.CodeBase).LocalPath);

        /// <summary>Runs body in a domain configured by exeName.config, with key/value pairs handed in; returns what body stored under "result".</summary>
        public static string Run(string exeName, CrossAppDomainDelegate body, params string[] data)
        {
            return RunConfig(Path.Combine(Dir, exeName + ".config"), body, data);
        }

        /// <summary>As Run, with a config file of the test's own (see ConfigWith).</summary>
        public static string RunConfig(string configFile, CrossAppDomainDelegate body, params string[] data)
        {
            var setup = new AppDomainSetup { ApplicationBase = Dir, ConfigurationFile = configFile };
            AppDomain domain = AppDomain.CreateDomain(Path.GetFileName(configFile) + "-test", null, setup);
            try
            {
                for (int i = 0; i + 1 < data.Length; i += 2)
                {
                    domain.SetData(data[i], data[i + 1]);
                }
                domain.DoCallBack(body);
                return (string)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>A copy of a program's config in a temporary file, with the given appSettings keys set to the values that follow them.</summary>
        public static string ConfigWith(string exeName, params string[] settings)
        {
            var doc = System.Xml.Linq.XDocument.Load(Path.Combine(Dir, exeName + ".config"));
            for (int i = 0; i + 1 < settings.Length; i += 2)
            {
                foreach (var add in doc.Root.Element("appSettings").Elements("add"))
                {
                    if ((string)add.Attribute("key") == settings[i])
                    {
                        add.SetAttributeValue("value", settings[i + 1]);
                    }
                }
            }
            string file = Path.GetTempFileName();
            doc.Save(file);
            return file;
        }

        public static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static string Get(string key) => (string)AppDomain.CurrentDomain.GetData(key);

        public static void Set(string key, string value) => AppDomain.CurrentDomain.SetData(key, value);

        /// <summary>Closes each message box or dialog that opens, noting its text, until stopped.</summary>
        public static System.Windows.Forms.Timer CloseDialogs(Action<Form> onDialog)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal)
                    {
                        onDialog(f);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }
    }
}
