/*
 * Starts the app and passes the first command-line argument, if there is one, to FormMain as the
 * file to load.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace pomail
{
    internal static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Index 0 holds the executable path, so args[1] is the first user argument; any later
            // arguments are ignored.
            string[] args = Environment.GetCommandLineArgs();
            string argFile = "";
            if (args.Count() > 1)
            {
                argFile = args[1];
            }
                Application.Run(new FormMain(argFile));
        }
    }

}
