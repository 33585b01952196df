/*
 * Shared set-up for tw2pmr's tests, used from two domains. On the test side, the constructor makes
 * a unique temp folder, writes posts.json and starts the StandIn server on a free port, and
 * Dispose stops it, restores two environment variables and deletes the folder. Run passes the
 * server address and folder to ProgramDomain as "prefix" and "dir"; the static helpers below run
 * in the program's domain and read them back with Get, since instance fields are out of reach
 * there. Configure must run first in each body; SignedIn, Fetch and Tab then build on the Settings
 * it filled.
 */
extern alias tw2pmr;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TwitterStandIn;
using S = tw2pmr::tw2pmr.Settings;
using StatusType = tw2pmr::tw2pmr.StatusType;

namespace Tests
{
    /// <summary>What tw2pmr's tests share: the Twitter stand-in on a free loopback port serving the test's posts, and Settings filled as Program.Main fills them.</summary>
    public abstract class Tw2pmrTestBase : IDisposable
    {
        protected static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        static readonly string[] EnvNames = { "XDG_DATA_HOME", "EVERNOTE_STANDIN_DIR" };
        /// <summary>
        /// Taken at construction, so Dispose can put back what the process had before.
        /// </summary>
        readonly string[] env = EnvNames.Select(Environment.GetEnvironmentVariable).ToArray();
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "tw2pmr-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// One free port per test instance, fixed for its whole life.
        /// </summary>
        readonly string prefix = "http://127.0.0.1:" + ProgramDomain.FreePort() + "/";
        protected readonly StandIn standIn;

        protected Tw2pmrTestBase(params string[] posts)
        {
            Directory.CreateDirectory(dir);
            // Written before the server starts, so the file exists when the first request comes.
            Posts(posts);
            standIn = new StandIn(prefix, Path.Combine(dir, "posts.json"));
            standIn.Start();
        }

        public void Dispose()
        {
            standIn.Dispose();
            // Environment variables are process-wide, so what Configure set in the program's
            // domain has to be undone here.
            for (int i = 0; i < EnvNames.Length; i++) Environment.SetEnvironmentVariable(EnvNames[i], env[i]);
            // A folder that is still in use is left behind.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>Writes a shell script that tw2pmr can run as a command and returns its path.</summary>
        protected static string ShellScript(string path, string text)
        {
            File.WriteAllText(path, "#!/bin/sh\n" + text);
            // Made executable so that the program can run the path directly; waits for chmod to
            // finish.
            System.Diagnostics.Process.Start("chmod", "+x " + path).WaitForExit();
            return path;
        }

        /// <summary>
        /// Values are inserted without escaping, so text must hold nothing that needs JSON
        /// escaping. The name is the upper-cased screen name, so "taro" shows as "taro (TARO)".
        /// </summary>
        protected static string Post(int id, string at, string user, string text) =>
            "{\"id\":" + id + ",\"created_at\":\"" + at + " +0000 2024\",\"lang\":\"ja\",\"text\":\"" + text + "\",\"user\":{\"name\":\"" + user.ToUpper() + "\",\"screen_name\":\"" + user + "\"}}";

        /// <summary>
        /// Overwrites posts.json as one statuses array; posts already in the file are lost.
        /// </summary>
        protected void Posts(params string[] posts) =>
            File.WriteAllText(Path.Combine(dir, "posts.json"), "{\"statuses\":[" + string.Join(",", posts) + "]}", Encoding.UTF8);

        /// <summary>
        /// Body data follows the "prefix" and "dir" pairs.
        /// </summary>
        protected string Run(CrossAppDomainDelegate body, params string[] data) =>
            ProgramDomain.Run("tw2pmr.exe", body, new[] { "prefix", prefix, "dir", dir }.Concat(data).ToArray());

        // ---- inside the program's domain ----

        protected static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Invokes a private handler with a null sender and e, or EventArgs.Empty when e is null.
        /// </summary>
        protected static void Call(object o, string handler, EventArgs e = null) =>
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, e ?? EventArgs.Empty });

        protected static string Dir => ProgramDomain.Get("dir");

        /// <summary>Fills Settings from tw2pmr.exe.config as Program.Main does, the stand-in's address put in for 127.0.0.1:8090.</summary>
        protected static void Configure()
        {
            // Set in this process, so the program keeps its data and its upload store in the test
            // folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Dir, "xdg"));
            Environment.SetEnvironmentVariable("EVERNOTE_STANDIN_DIR", Path.Combine(Dir, "store"));
            // Settings keep their files beside Application.LocalUserAppDataPath, which needs an entry
            // assembly: the stand-in's Main, run without arguments, only prints its usage.
            if (Assembly.GetEntryAssembly() == null) AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(ProgramDomain.Dir, "TwitterStandIn.exe"));
            var a = ConfigurationManager.AppSettings;
            // Swaps the configured local address for this test's server address.
            Func<string, string> uri = k => a[k].Replace("http://127.0.0.1:8090/", ProgramDomain.Get("prefix"));
            S.uriTimeline = uri("uri_timeline"); S.uriSearch = uri("uri_search"); S.uriLists = uri("uri_lists"); S.uri_cal_auth = uri("uri_cal_auth");
            S.uriTwitter = uri("uri_twitter"); S.uriOauthRequest = uri("uri_oauth_request"); S.uriOauthAuthorize = uri("uri_oauth_authorize"); S.uriOauthAccess = uri("uri_oauth_access");
            // Any use_display_time value other than "0" counts as true.
            S.countPerGet = int.Parse(a["count_per_get"]); S.maxFileSize = int.Parse(a["max_file_size"]); S.useDisplayTime = a["use_display_time"] != "0";
            S.prefix = a["prefix"]; S.suffix = a["suffix"]; S.separator = a["separator"]; S.statusUrl = a["status_url"];
            S.fileTimeline = a["file_timeline"]; S.fileList = a["file_list"]; S.excludeRetweets = a["exclude_retweets"];
            S.Instance.intervalTimer = int.Parse(a["interval_timer"]);
            S.LoadFromXmlFile();
            // Only when no command was loaded from the setting file.
            if (string.IsNullOrEmpty(S.Instance.enCommand))
            {
                S.Instance.enCommand = Path.Combine(ProgramDomain.Dir, a["evernote_command"]);  // beside tw2pmr.exe
                S.Instance.enOption = a["evernote_option"];
            }
            // Pairs each lang_code_X with lang_name_X, so a key lang_code_1 is named by
            // lang_name_1.
            foreach (string key in a.AllKeys.Where(k => k.StartsWith("lang_code_")))
            {
                S.langList.Add(new tw2pmr::tw2pmr.CodeName { code = a[key], name = a["lang_name_" + key.Substring("lang_code_".Length)] });
            }
        }

        /// <summary>Signed in, feeds saved to Dir/out on the drive "/", the viewer font as the settings dialog fills it.</summary>
        protected static void SignedIn(params StatusType[] feeds)
        {
            var c = new tw2pmr::Cipher();
            // Encrypted with Cipher, the form in which the program keeps tokens in Settings.
            S.Instance.tokenValue = c.Encrypt("token");
            S.Instance.tokenSecret = c.Encrypt("secret");
            S.Instance.outputDriveSearch = "/";
            // Drive "/" plus the folder without its leading slash makes the output path Dir/out.
            S.Instance.outputFolderSearch = Path.Combine(Dir, "out").TrimStart('/');
            S.Instance.statusType.AddRange(feeds);
            S.Instance.viewerFontName = Control.DefaultFont.Name;
            S.Instance.viewerFontSize = 9;
        }

        /// <summary>Closes each message box (answering Yes where asked) and keeps its text.</summary>
        protected static System.Windows.Forms.Timer Dialogs(List<string> shown) => ProgramDomain.CloseDialogs(f =>
        {
            // The message-box form keeps its text in msgbox_text.
            shown.Add(F<string>(f, "msgbox_text"));
            // Yes lets any confirmation go ahead.
            f.DialogResult = DialogResult.Yes;
        });

        protected static bool Until(Func<bool> done)
        {
            // Pumps messages every 20 ms until done holds or 30 seconds pass, then returns the
            // final check.
            for (var end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(20)) Application.DoEvents();
            return done();
        }

        /// <summary>Runs one fetch (at start, or as the interval timer does) and waits for its end.</summary>
        protected static void Fetch(Form viewer, bool start)
        {
            // Showing the viewer starts its first fetch; after that, the timer handler starts each
            // later one.
            if (start) viewer.Show(); else Call(viewer, "timerUpdate_Tick");
            // The update timer being enabled again is taken as the end of the fetch.
            Until(() => F<System.Windows.Forms.Timer>(viewer, "timerUpdate").Enabled);
        }

        /// <summary>
        /// Each feed's tab is keyed by the feed name and holds a text box named "richTextBox".
        /// </summary>
        protected static string Tab(Form viewer, string name) => F<TabControl>(viewer, "tabControlViewer").TabPages[name].Controls["richTextBox"].Text;
    }
}
