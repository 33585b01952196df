using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Tests
{
    /// <summary>Runs a program of the test output folder as a user does (mono X.exe args), with the Evernote stand-in's folder and XDG_DATA_HOME in a temp folder.</summary>
    public static class MonoProcess
    {
        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static (int code, string output) Run(string dir, string exe, string input, params string[] args)
        {
            var psi = new ProcessStartInfo("mono", exe + " " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = ProgramDomain.Dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
            };
            psi.EnvironmentVariables["EVERNOTE_STANDIN_DIR"] = Path.Combine(dir, "store");
            psi.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(dir, "data");
            using (var p = Process.Start(psi))
            {
                p.StandardInput.Write(input);
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return (p.ExitCode, output);
            }
        }

        /// <summary>The stand-in's store of one service host.</summary>
        public static string StorePath(string dir, string host) => Path.Combine(dir, "store", host, "store.xml");

        public static XElement Store(string dir, string host) => XElement.Load(StorePath(dir, host));
    }
}
