using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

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
            var setup = new AppDomainSetup
            {
                ApplicationBase = Dir,
                ConfigurationFile = Path.Combine(Dir, exeName + ".config"),
            };
            AppDomain domain = AppDomain.CreateDomain(exeName + "-test", null, setup);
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
