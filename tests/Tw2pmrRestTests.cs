/*
 * Covers the rest of tw2pmr in the same program-domain way: uploading finished output files
 * through the enupdate command, exporting a user's posts into daily calendar files, tray-menu and
 * drive-arrival commands, and hiding and exiting the viewer. Upload results are read from
 * store.xml in the folder that EVERNOTE_STANDIN_DIR points to, which Configure sets to Dir/store.
 * The constructor writes cmd.sh, a command that logs its arguments to ran.txt and exits with 3;
 * tests swap it in where a command should fail or where its arguments are checked. Each body
 * reloads settings from the file before use, so what a dialog's OK saved is what is tested.
 */
extern alias tw2pmr;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using S = tw2pmr::tw2pmr.Settings;
using StatusType = tw2pmr::tw2pmr.StatusType;
using FormViewer = tw2pmr::tw2pmr.FormViewer;
using FormSetting = tw2pmr::tw2pmr.FormSetting;

namespace Tests
{
    /// <summary>tw2pmr: upload to enupdate, calendar export, tray and device commands, viewer; Twitter stand-in on a free loopback port.</summary>
    public class Tw2pmrRestTests : Tw2pmrTestBase
    {
        /// <summary>
        /// Post 1 comes before the export's start time and post 3 is alice's, so neither belongs to
        /// taro's export.
        /// </summary>
        public Tw2pmrRestTests() : base(Post(1, "Sun Mar 03 23:00:00", "taro", "old memo"), Post(2, "Mon Mar 04 01:10:00", "taro", "memo 1 日本"),
            Post(3, "Mon Mar 04 05:00:00", "alice", "not mine"), Post(4, "Mon Mar 04 09:00:00", "taro", "memo 2"),
            Post(5, "Tue Mar 05 03:30:00", "taro", "memo 3"))
        {
            // a command the tests run: it notes its arguments in ran.txt of its working folder and fails
            ShellScript(Path.Combine(dir, "cmd.sh"), "echo \"$@\" >> ran.txt\nexit 3\n");
        }

        /// <summary>
        /// Unlike the other test class's Local, this returns the local DateTime itself, which the
        /// export test formats into file names and times.
        /// </summary>
        static DateTime Local(string at) => DateTime.ParseExact(at + " +0000 2024", "ddd MMM dd HH:mm:ss K yyyy", System.Globalization.CultureInfo.InvariantCulture);

        static string Script => Path.Combine(Dir, "cmd.sh");

        /// <summary>
        /// Trimmed contents of ran.txt, or "" before the command has ever run.
        /// </summary>
        static string Ran => File.Exists(Path.Combine(Dir, "ran.txt")) ? File.ReadAllText(Path.Combine(Dir, "ran.txt")).Trim() : "";

        /// <summary>
        /// Reads the private setting-file path by reflection, for checking what the viewer saved.
        /// </summary>
        static string SettingFile => (string)typeof(S).GetMethod("GetSettingPath", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

        // ---- upload ----

        static void Upload()
        {
            Configure();
            S.maxFileSize = 30;  // one post per file: the first file rolls over
            SignedIn(new StatusType { type = StatusType.TwType.User, name = "taro", userName = "taro", outputUrl = false });
            S.Instance.viewerFontSize = 14;
            var shown = new List<string>();
            string login;
            using (Dialogs(shown))
            {
                using (var form = new FormSetting())
                {
                    form.Show();
                    F<ComboBox>(form, "comboBoxDriveSearch").Text = "/";  // the drive holding the output folder
                    // Keeps the enupdate path that Configure put in, so it can be restored after
                    // the failing login.
                    string enupdate = F<TextBox>(form, "textBoxEnCommand").Text;
                    F<CheckBox>(form, "checkBoxEnEnabled").Checked = true;
                    // OK with uploading enabled but no notebook is refused; that message is the
                    // first one in shown.
                    Call(form, "buttonOk_Click");
                    F<TextBox>(form, "textBoxEnCommand").Text = Script;
                    F<TextBox>(form, "textBoxEnOption").Text = "/debug";
                    // The login runs cmd.sh, which exits with 3; ran.txt is expected to read
                    // "/debug /a", the option followed by the login switch.
                    Call(form, "buttonEnLogin_Click");
                    login = F<Label>(form, "labelEnMessage").Text + "|" + Ran;
                    F<TextBox>(form, "textBoxEnCommand").Text = enupdate;
                    F<TextBox>(form, "textBoxEnNotebook").Text = "tw";
                    F<TextBox>(form, "textBoxEnTag").Text = "pomera";
                    // Font size index 3 shows up later as "/f 3" in the upload arguments.
                    F<ComboBox>(form, "comboBoxEnFontSize").SelectedIndex = 3;
                    F<ComboBox>(form, "comboBoxEncoding").SelectedIndex = 1;  // UTF8
                    F<TextBox>(form, "textBoxInterval").Text = "3分";
                    // "3分" is refused as an interval; the plain "3" is then accepted and saved.
                    Call(form, "buttonOk_Click");
                    F<TextBox>(form, "textBoxInterval").Text = "3";
                    Call(form, "buttonOk_Click");
                }
                // Reloads, so the viewer uses what the last OK wrote.
                S.Instance = null;
                S.LoadFromXmlFile();
                string outDir = Path.Combine(Dir, "out");
                using (var viewer = new FormViewer())
                {
                    Fetch(viewer, true);
                    // Four taro posts at one record per file give taro.txt to taro3.txt, and UTF-8
                    // output keeps "日本" readable.
                    string first = login + "|" + string.Join(",", shown) + "|" + Tab(viewer, "taro").StartsWith("最終取得") + "|" + F<TabControl>(viewer, "tabControlViewer").TabPages[0].Font.Size
                        + "|" + string.Join(",", Directory.GetFiles(outDir).Select(Path.GetFileName).OrderBy(n => n)) + "|" + File.ReadAllText(Path.Combine(outDir, "taro1.txt"), Encoding.UTF8).Contains("memo 1 日本");
                    // a failed upload shows in the tab
                    S.Instance.enCommand = Script;
                    // With the limit raised, the new post is appended to taro3.txt, which is the
                    // file uploaded next.
                    S.maxFileSize = 8000;
                    // Emptied so that Ran shows only this upload's arguments.
                    File.WriteAllText(Path.Combine(Dir, "ran.txt"), "");
                    File.WriteAllText(Path.Combine(Dir, "posts.json"), ProgramDomain.Get("more"), Encoding.UTF8);
                    Fetch(viewer, false);
                    // The last line of the tab carries the upload error.
                    ProgramDomain.Set("result", first + "\n" + Tab(viewer, "taro").Trim().Split('\n').Last() + "\n" + Ran);
                }
            }
        }

        [Fact]
        public void FetchUploadsEachFinishedFileThroughEnupdate()
        {
            // Adds post 9, "memo 4", for the second fetch.
            string more = File.ReadAllText(Path.Combine(dir, "posts.json")).Replace("]}", "," + Post(9, "Wed Mar 06 01:00:00", "taro", "memo 4") + "]}");
            string[] r = Run(Upload, "more", more).Split('\n');
            string files = "taro.txt,taro1.txt,taro2.txt,taro3.txt";
            // Parts: login error, login arguments, the two refused OKs, last-fetch line, font size
            // 14, output files, UTF-8 content check.
            Assert.Equal("エラー: Evernote認証失敗|/debug /a|Evernoteノートブックがありません。,更新間隔がありません。|True|14|" + files + "|True", r[0]);
            // enupdate's options: the sandbox host's store of the Evernote stand-in
            XElement store = XElement.Load(Path.Combine(dir, "store", "sandbox.evernote.com", "store.xml"));
            var notes = store.Element("Notes").Elements("Note").ToDictionary(n => (string)n.Element("Title"));
            Assert.Equal(files, string.Join(",", notes.Keys.OrderBy(n => n)));
            Assert.Equal("tw", (string)store.Element("Notebooks").Elements("Notebook").Single().Element("Name"));
            // The feed name and the configured tag both become tags, as the arguments "/t taro /t
            // pomera" show.
            Assert.Equal("taro,pomera", string.Join(",", notes["taro.txt"].Element("TagNames").Elements().Select(t => (string)t)));
            Assert.Contains("old memo", (string)notes["taro.txt"].Element("Content"));
            Assert.Contains("memo 3", (string)notes["taro3.txt"].Element("Content"));
            Assert.Contains("font-size", (string)notes["taro.txt"].Element("Content"));
            Assert.Equal("エラー: Evernoteアップロード失敗 exit=3", r[1]);
            // Upload arguments in order: option, /s file, /n notebook, /t tags, /f font size.
            Assert.Equal("/debug /s " + Path.Combine(dir, "out", "taro3.txt") + " /n tw /t taro /t pomera /f 3", r[2]);
        }

        // ---- calendar export ----

        static void Export()
        {
            Configure();
            SignedIn();
            // Each daily file's block is wrapped in these markers.
            S.prefix = "[["; S.suffix = "]]";
            S.countPerGet = 2;  // pages back with max_id
            var shown = new List<string>();
            var results = new List<string>();
            string cal = Path.Combine(Dir, "cal");
            // Lists each .txt file under cal, at any depth and in sorted order, as "relative
            // path=Shift_JIS content", one per line; it gives "" while the folder does not exist.
            Func<string> files = () => !Directory.Exists(cal) ? "" : string.Join("", Directory.GetFiles(cal, "*.txt", SearchOption.AllDirectories).OrderBy(f => f)
                .Select(f => f.Substring(cal.Length) + "=" + File.ReadAllText(f, Encoding.GetEncoding("Shift_JIS")) + "\n"));
            using (Dialogs(shown))
            using (var form = new FormSetting())
            {
                form.Show();
                // "from" is one minute before post 2002, so 2001 is left out.
                DateTime from = DateTime.Parse(ProgramDomain.Get("from"));
                F<DateTimePicker>(form, "dateTimePickerDate").Value = from;
                F<DateTimePicker>(form, "dateTimePickerTime").Value = from;
                F<ComboBox>(form, "comboBoxDrive").Text = "/";
                // The drive "/" is put in front of the folder, so the leading slash is removed
                // here.
                F<TextBox>(form, "textBoxFolder").Text = cal.TrimStart('/');
                F<RadioButton>(form, "radioButtonCalUser").Checked = true;
                F<TextBox>(form, "textBoxCalUser").Text = "taro";
                // Clears the messages, presses start, and records the message with the current
                // files.
                Action start = () => { shown.Clear(); Call(form, "buttonStart_Click"); results.Add(string.Join(",", shown) + "|" + files()); };
                // Refused: the calendar folder does not exist yet.
                start();
                Directory.CreateDirectory(cal);
                start();
                // Repeated export leaves the files unchanged.
                start();
                F<TextBox>(form, "textBoxCalUser").Text = "";
                start();
                // With OAuth chosen and no token, export is refused.
                S.Instance.tokenValue = "";
                F<RadioButton>(form, "radioButtonCalOAuth").Checked = true;
                start();
            }
            // Joined with form feeds, because each result holds newlines.
            ProgramDomain.Set("result", string.Join("\f", results));
        }

        [Fact]
        public void ExportWritesDailyFilesOnceAndRefusesWhatIsMissing()
        {
            // with two posts a page, 2002 is the post just below the first page
            Posts(Post(2001, "Sun Mar 03 23:00:00", "taro", "old memo"), Post(2002, "Mon Mar 04 01:10:00", "taro", "memo 1 日本"),
                Post(2003, "Mon Mar 04 09:00:00", "taro", "memo 2"), Post(2004, "Tue Mar 05 03:30:00", "taro", "memo 3"));
            var posts = new (DateTime at, string text)[] { (Local("Mon Mar 04 01:10:00"), "memo 1 日本"), (Local("Mon Mar 04 09:00:00"), "memo 2"), (Local("Tue Mar 05 03:30:00"), "memo 3") };
            string n = Environment.NewLine;
            // Groups posts by local date into /yyyyMM/yyyyMMdd.txt; each block is prefix, "◆
            // HH:mm" and the text for each post, then suffix. In UTC, 20240304.txt holds memo 1
            // and memo 2, and 20240305.txt holds memo 3.
            string daily = string.Concat(posts.GroupBy(p => p.at.Date).Select(g => "/" + g.Key.ToString("yyyyMM") + "/" + g.Key.ToString("yyyyMMdd") + ".txt=[[" + n
                + string.Concat(g.Select(p => "◆ " + p.at.ToString("HH:mm") + "\r\n" + p.text + "\r\n")) + "]]" + n + "\n"));
            Assert.Equal(new[]
            {
                "カレンダーフォルダがありません。|",
                "コピーしました。|" + daily,
                "コピーしました。|" + daily,  // a second export adds no block a file holds
                "ユーザを指定してください。|" + daily,
                "認証されていません。|" + daily,
            }, Run(Export, "from", posts[0].at.AddMinutes(-1).ToString("o")).Split('\f'));
        }

        // ---- commands ----

        static void Commands()
        {
            Configure();
            var shown = new List<string>();
            string menu, tray, device;
            using (Dialogs(shown))
            {
                using (var form = new FormSetting())
                {
                    form.Show();
                    // The second add uses the same display name and is refused with the only
                    // message.
                    F<TextBox>(form, "textBoxExDisplay").Text = "メモ";
                    F<TextBox>(form, "textBoxExCommand").Text = Script;
                    F<TextBox>(form, "textBoxExOption").Text = "tray";
                    Call(form, "buttonExAdd_Click");
                    Call(form, "buttonExAdd_Click");
                    F<ComboBox>(form, "comboBoxWatchDrive").Text = "E";
                    F<TextBox>(form, "textBoxCommand").Text = Script;
                    // %drive% in the option is expected to become the drive letter, giving "drive
                    // E".
                    F<TextBox>(form, "textBoxOption").Text = "drive %drive%";
                    Call(form, "buttonWatchAdd_Click");
                    Call(form, "buttonOk_Click");
                }
                S.Instance = null;
                // Reloads, so the viewer builds its menu and drive watch from the saved file.
                S.LoadFromXmlFile();
                using (var viewer = new FormViewer())
                {
                    viewer.Show();
                    var strip = F<ContextMenuStrip>(viewer, "contextMenuStrip");
                    // The menu is expected to be the added command followed by the exit item.
                    menu = string.Join(",", strip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                    // a click on the item (the strip reports it as Windows Forms does for a mouse click)
                    typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(strip, new object[] { new ToolStripItemClickedEventArgs(strip.Items["メモ"]) });
                    // Waits for cmd.sh to write its arguments.
                    Until(() => Ran != "");
                    tray = Ran;
                    // Windows reports a new volume E: (unit mask bit 4)
                    var vol = new FormViewer.DEV_BROADCAST_VOLUME { dbcv_size = 20, dbcv_devicetype = 2, dbcv_unitmask = 0x10 };
                    // The structure is copied to unmanaged memory so that it can travel as the
                    // message's LParam.
                    IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(vol));
                    Marshal.StructureToPtr(vol, p, false);
                    // 0x0219 is WM_DEVICECHANGE and 0x8000 is DBT_DEVICEARRIVAL.
                    object[] args = { Message.Create(viewer.Handle, 0x0219, (IntPtr)0x8000, p) };
                    // WndProc is called directly, as Windows would deliver the message.
                    typeof(FormViewer).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewer, args);
                    // Waits until ran.txt grows beyond the tray run's line.
                    Until(() => Ran != tray);
                    Marshal.FreeHGlobal(p);
                    // Only the text added after the tray line is kept, along with the status bar
                    // text.
                    device = Ran.Substring(tray.Length).Trim() + "|" + F<ToolStripStatusLabel>(viewer, "toolStripStatusLabel").Text;
                }
            }
            ProgramDomain.Set("result", string.Join(",", shown) + "|" + menu + "|" + tray + "|" + device);
        }

        [Fact]
        public void TrayAndDeviceArrivalCommandsRun()
        {
            // Parts: duplicate-name message, menu items, tray arguments, drive arguments, status
            // text.
            Assert.Equal("表示名が既に存在しています。|メモ,終了|tray|drive E|デバイス追加 E:", Run(Commands));
        }

        // ---- viewer ----

        static void Viewer()
        {
            Configure();
            var result = new List<string>();
            // Values of the saved "viewer…" elements, leaving out the font ones, in file order;
            // the expected first value is a flag, followed by the bounds.
            Func<string> saved = () => string.Join(",", XElement.Load(SettingFile).Elements()
                .Where(e => e.Name.LocalName.StartsWith("viewer") && !e.Name.LocalName.StartsWith("viewerFont")).Select(e => e.Value));
            var viewer = new FormViewer();
            viewer.Show();
            viewer.SetBounds(50, 60, 400, 300);
            // Closing hides the viewer without disposing it, and saves its place with the flag
            // false.
            viewer.Close();
            result.Add(viewer.IsDisposed + "," + viewer.Visible + "|" + saved());
            // A left click on the tray icon shows the viewer again.
            Call(viewer, "notifyIcon_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            result.Add(viewer.Visible.ToString());
            // The exit item disposes the viewer and saves the flag as true.
            Call(viewer, "終了ToolStripMenuItem_Click");
            result.Add(viewer.IsDisposed + "|" + saved());
            ProgramDomain.Set("result", string.Join("\n", result));
        }

        [Fact]
        public void ClosingHidesTheViewerAndSavesItsPlace()
        {
            Assert.Equal(new[] { "False,False|false,50,60,400,300", "True", "True|true,50,60,400,300" }, Run(Viewer).Split('\n'));
        }
    }
}
