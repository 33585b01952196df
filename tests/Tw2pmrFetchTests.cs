/*
 * Drives tw2pmr's start-up, PIN sign-in, feed dialog and fetching from inside the program's own
 * domain. Each [Fact] hands a static body to Run, together with name/value pairs that the body
 * reads back through ProgramDomain.Get. The body calls Configure, opens the program's forms, fires
 * their private handlers by reflection, and packs what it sees into one "result" string, which the
 * fact then splits and compares. Posts come from the posts.json that the StandIn server serves, so
 * rewriting that file between fetches changes what the next fetch receives.
 */
extern alias tw2pmr;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using S = tw2pmr::tw2pmr.Settings;
using StatusType = tw2pmr::tw2pmr.StatusType;

namespace Tests
{
    /// <summary>tw2pmr: start, PIN sign-in, feeds and fetch, with the Twitter stand-in on a free loopback port.</summary>
    public class Tw2pmrFetchTests : Tw2pmrTestBase
    {
        /// <summary>
        /// Posts 11 and 13 contain "pocket" in some letter case, and 12 is alice's retweet of 11;
        /// the expected search output leaves 12 out, while alice's user feed keeps it.
        /// </summary>
        public Tw2pmrFetchTests() : base(Post(11, "Mon Mar 04 01:10:00", "taro", "朝の pocket メモ"), Post(12, "Mon Mar 04 02:20:00", "alice", "RT @taro: 朝の pocket メモ"),
            Post(13, "Tue Mar 05 03:30:00", "alice", "Pocket tip"), Post(14, "Tue Mar 05 04:40:00", "bob", "nothing"))
        {
        }

        /// <summary>
        /// Turns a Post timestamp into the program's output date: the "+0000" offset makes
        /// ParseExact return local time, so "Mon Mar 04 01:10:00" becomes "2024年03月04日 10:10" on a
        /// UTC+9 machine.
        /// </summary>
        static string Local(string at) => DateTime.ParseExact(at + " +0000 2024", "ddd MMM dd HH:mm:ss K yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy年MM月dd日 HH:mm");

        /// <summary>
        /// The returned path has file names appended to it directly, as in LastIds, so it is used
        /// as a folder prefix.
        /// </summary>
        static string ConfigPath => (string)typeof(S).GetMethod("GetConfigPath", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

        /// <summary>
        /// The key goes to searchKey only for Search and to userName only for User; a List feed
        /// gets neither, so List feeds are built by hand, as in FetchRollover.
        /// </summary>
        static StatusType Feed(StatusType.TwType type, string name, string key, bool url = true) =>
            new StatusType { type = type, name = name, searchKey = type == StatusType.TwType.Search ? key : "", userName = type == StatusType.TwType.User ? key : "", outputUrl = url };

        /// <summary>
        /// Output files are read as Shift_JIS; a missing file yields "(none)", so an assertion can
        /// show that no file was written.
        /// </summary>
        static string Out(string file) => File.Exists(Path.Combine(Dir, "out", file)) ? File.ReadAllText(Path.Combine(Dir, "out", file), Sjis) : "(none)";

        /// <summary>
        /// Turns the file's lines into one space-separated string, so "pocket,13" and "alice,13"
        /// compare as "pocket,13 alice,13".
        /// </summary>
        static string LastIds => File.ReadAllText(ConfigPath + "last_id.csv").Replace("\n", " ").Trim();

        // ---- tests ----

        [Fact]
        public void ProgramStartsWithItsConfig()
        {
            // Runs the real executable under mono as a separate process, in the test's own folder;
            // this runs in the test domain, so it uses the instance field dir, not Dir.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramDomain.Dir, "tw2pmr.exe") + "\"") { UseShellExecute = false, WorkingDirectory = dir, RedirectStandardError = true };
            // Points the program's data folder at the test folder, so its settings land there.
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(dir, "xdg");
            using (Process p = Process.Start(info))
            {
                // The fact passes when the program is still running after 5 seconds; the process
                // is then killed.
                bool exited = p.WaitForExit(5000);
                if (!exited) p.Kill();
                // If the program exited, its standard error becomes the failure message.
                Assert.False(exited, p.HasExited ? p.StandardError.ReadToEnd() : "");
            }
        }

        /// <summary>
        /// Saves viewer bounds and one user feed but no token, then reloads them from the file, and
        /// reports the bounds, the message boxes, the tab count and whether the out folder exists.
        /// </summary>
        static void StartWithoutToken()
        {
            Configure();
            S.Instance.viewerLeft = 30; S.Instance.viewerTop = 40; S.Instance.viewerWidth = 320; S.Instance.viewerHeight = 210;
            S.Instance.statusType.Add(Feed(StatusType.TwType.User, "alice", "alice"));
            S.SaveToXmlFile();
            // Clearing Instance makes the second Configure read back what SaveToXmlFile wrote.
            S.Instance = null;
            Configure();
            var shown = new List<string>();
            using (Dialogs(shown))
            using (var viewer = new tw2pmr::tw2pmr.FormViewer())
            {
                viewer.Show();
                // Lets the viewer's start-up work run before anything is read.
                Application.DoEvents();
                ProgramDomain.Set("result", string.Join(",", viewer.Left, viewer.Top, viewer.Width, viewer.Height) + "|" + string.Join(",", shown)
                    + "|" + F<TabControl>(viewer, "tabControlViewer").TabPages.Count + "|" + Directory.Exists(Path.Combine(Dir, "out")));
            }
        }

        [Fact]
        public void StartRestoresTheViewerAndFetchesNothingWithoutSignIn()
        {
            // Bounds come back as saved, one message box appears, no tab is made and no out folder
            // is created.
            Assert.Equal("30,40,320,210|認証されていません。|0|False", Run(StartWithoutToken));
        }

        /// <summary>
        /// Gets a request token, reads the PIN from the authorize page, tries a wrong PIN and then
        /// the right one padded with spaces, and checks that the saved file holds the token only in
        /// encrypted form; then it reloads and signs out.
        /// </summary>
        static void SignIn()
        {
            Configure();
            using (var form = new tw2pmr::tw2pmr.FormSetting())
            {
                form.Show();
                Call(form, "buttonAccess_Click");
                // The request token that buttonAccess_Click left in the form picks the page to
                // download from the StandIn server.
                string page = new WebClient { Encoding = Encoding.UTF8 }.DownloadString(ProgramDomain.Get("prefix") + "oauth/authorize?oauth_token=" + F<OAuthLib.RequestToken>(form, "reqToken").TokenValue);
                // The PIN is the digits inside <code>; if nothing matches, pin is "".
                string pin = Regex.Match(page, "<code>([0-9]+)</code>").Groups[1].Value;
                var label = F<Label>(form, "labelMsg");
                // A leading "0" gives a different PIN; the expected result is the 401 text with no
                // token stored.
                F<TextBox>(form, "textBoxPin").Text = "0" + pin;
                Call(form, "buttonOAuth_Click");
                string wrong = label.Text + "," + (S.Instance.tokenValue == null);
                // Spaces around the correct PIN are expected to be accepted.
                F<TextBox>(form, "textBoxPin").Text = " " + pin + " ";
                Call(form, "buttonOAuth_Click");
                string token = new tw2pmr::Cipher().Decrypt(S.Instance.tokenValue), signedIn = label.Text;
                Call(form, "buttonOk_Click");
                string saved = File.ReadAllText(ConfigPath + "setting.config");
                // Counts as "stored" only if the encrypted value sits in tokenValue and the
                // decrypted token appears nowhere in the file.
                string stored = saved.Contains("<tokenValue>" + S.Instance.tokenValue + "</tokenValue>") && !saved.Contains(token) ? "stored" : "not stored";
                ProgramDomain.Set("result", wrong + "|" + signedIn + "|" + token + "|" + stored);
            }
            // Reloads from the file, so the second form starts in its signed-in state.
            S.Instance = null;
            Configure();
            using (var form = new tw2pmr::tw2pmr.FormSetting())
            {
                form.Show();
                string before = F<Label>(form, "labelMsg").Text;
                Call(form, "buttonAuthCancel_Click");
                // Value and secret are concatenated; after cancel both are expected empty or null,
                // which leaves nothing after the last comma.
                ProgramDomain.Set("result", ProgramDomain.Get("result") + "|" + before + "," + F<Label>(form, "labelMsg").Text + "," + S.Instance.tokenValue + S.Instance.tokenSecret);
            }
        }

        [Fact]
        public void PinSignInStoresTheAccessTokenEncrypted()
        {
            // Parts: wrong-PIN text and null flag, label after sign-in, decrypted token, storage
            // check, and labels before and after cancel.
            string[] r = Run(SignIn).Split('|');
            Assert.Equal("The remote server returned an error: (401) Unauthorized.,True", r[0]);
            Assert.Equal("認証済み", r[1]);
            // The decrypted token must be one that the StandIn server issued.
            Assert.Contains(r[2], standIn.AccessTokens.Keys);
            Assert.Equal("stored", r[3]);
            Assert.Equal("認証済み,未認証,", r[4]);
        }

        /// <summary>
        /// Each apply opens a fresh add dialog, picks a radio button, fills fields and presses
        /// apply, and records DialogResult, name, language and the message texts; a stored search
        /// feed named "pocket" makes that name a duplicate.
        /// </summary>
        static void FeedTypes()
        {
            Configure();
            S.Instance.statusType.Add(Feed(StatusType.TwType.Search, "pocket", "pocket"));
            var shown = new List<string>();
            var results = new List<string>();
            using (Dialogs(shown))
            {
                Action<string, Action<tw2pmr::tw2pmr.FormType>> apply = (radio, fill) =>
                {
                    // Cleared so that each entry holds only its own attempt's messages.
                    shown.Clear();
                    using (var ft = new tw2pmr::tw2pmr.FormType(new StatusType()) { IsAdd = true })
                    {
                        ft.Show();
                        F<RadioButton>(ft, radio).Checked = true;
                        fill(ft);
                        Call(ft, "buttonApply_Click");
                        // Newlines in a message become spaces, so each result stays on one line of
                        // the joined result.
                        results.Add(ft.DialogResult + ":" + ft.Setting.name + ":" + ft.Setting.lang + ":" + string.Join("/", shown).Replace("\n", " "));
                    }
                };
                // The first three attempts leave the required field empty and are refused with
                // None.
                apply("radioButtonSearch", ft => { });
                apply("radioButtonUser", ft => { });
                apply("radioButtonList", ft => F<TextBox>(ft, "textBoxListUser").Text = "taro");
                apply("radioButtonSearch", ft => F<TextBox>(ft, "textBoxKeyword").Text = "pocket");
                // The name is derived from the keyword: "a/b:c" becomes "a_b_c", and language
                // index 1 is expected to be "ja".
                apply("radioButtonSearch", ft => { F<TextBox>(ft, "textBoxKeyword").Text = "a/b:c"; F<ComboBox>(ft, "comboBoxLang").SelectedIndex = 1; });
                // The file name "pocket2" names the feed; the similar-name question is answered
                // Yes by Dialogs, so the dialog ends with OK.
                apply("radioButtonSearch", ft => { F<TextBox>(ft, "textBoxKeyword").Text = "x"; F<TextBox>(ft, "textBoxKeywordFile").Text = "pocket2"; });
                apply("radioButtonList", ft => { F<TextBox>(ft, "textBoxListUser").Text = "taro"; F<TextBox>(ft, "textBoxListId").Text = "friends"; });
                apply("radioButtonUser", ft => F<TextBox>(ft, "textBoxUserName").Text = "alice");
                // 編集 of a stored feed to a name in use, refused, then キャンセル: the stored feed is as it was
                StatusType stored = Feed(StatusType.TwType.User, "alice", "alice");
                // Editing this stored feed into search "pocket" clashes with the stored pocket
                // feed; after cancel, stored must still read User, alice and an empty key.
                S.Instance.statusType.Add(stored);
                shown.Clear();
                using (var ft = new tw2pmr::tw2pmr.FormType(stored))
                {
                    ft.Show();
                    F<RadioButton>(ft, "radioButtonSearch").Checked = true;
                    F<TextBox>(ft, "textBoxKeyword").Text = "pocket";
                    Call(ft, "buttonApply_Click");
                    Call(ft, "buttonCancel_Click");
                    results.Add(ft.DialogResult + ":" + stored.type + ":" + stored.name + ":" + stored.searchKey + ":" + string.Join("/", shown));
                }
            }
            ProgramDomain.Set("result", string.Join("\n", results));
        }

        [Fact]
        public void FeedDialogRefusesEmptyAndDuplicateNamesAndBuildsNames()
        {
            // Order follows the apply calls, and the last line is the edit-then-cancel case.
            Assert.Equal(new[]
            {
                "None:::キーワードがありません。",
                "None:::ユーザがありません。",
                "None:::リストがありません。",
                "None:pocket::重複する名前があります。",
                "OK:a_b_c:ja:",
                "OK:pocket2::類似のファイル名があります。 出力ファイルが壊れる可能性があります。 続行してよろしいですか?",
                "OK:list@taro/friends::",
                "OK:alice::",
                "Cancel:User:alice::重複する名前があります。",
            }, Run(FeedTypes).Split('\n'));
        }

        /// <summary>
        /// Fetches a search feed with URLs and a user feed without them, then serves two more posts
        /// and fetches again, one post per request; the result is both files and the last ids,
        /// before and after.
        /// </summary>
        static void FetchTwice()
        {
            Configure();
            SignedIn(Feed(StatusType.TwType.Search, "pocket", "pocket"), Feed(StatusType.TwType.User, "alice", "alice", false));
            using (var viewer = new tw2pmr::tw2pmr.FormViewer())
            {
                // Showing the viewer starts the first fetch.
                Fetch(viewer, true);
                string first = Out("pocket.txt") + "|" + Out("alice.txt") + "|" + LastIds + "|" + Tab(viewer, "pocket").StartsWith("最終取得: ");
                // "posts" is the file the StandIn server was built with, so overwriting it with
                // "more" changes what later requests return.
                File.WriteAllText(ProgramDomain.Get("posts"), ProgramDomain.Get("more"), Encoding.UTF8);
                // Even with one post per request, the expected output holds both 15 and 16.
                S.countPerGet = 1;
                Fetch(viewer, false);
                ProgramDomain.Set("result", first + "#" + Out("pocket.txt") + "|" + Out("alice.txt") + "|" + LastIds);
            }
        }

        [Fact]
        public void FetchAppendsNewPostsOldestFirstAndLaterOnlyNewerOnes()
        {
            // Configure rewrites only the uri_ settings, so status links keep the configured
            // address.
            const string url = "http://127.0.0.1:8090/";  // status_url as configured
            string p11 = "◆ " + Local("Mon Mar 04 01:10:00") + " taro (TARO) " + url + "taro/status/11\r\n朝の pocket メモ\r\n\r\n";
            string p13 = "◆ " + Local("Tue Mar 05 03:30:00") + " alice (ALICE) " + url + "alice/status/13\r\nPocket tip\r\n\r\n";
            // alice's feed has outputUrl false, so its records carry no link, and they include the
            // retweet 12.
            string alice = "◆ " + Local("Mon Mar 04 02:20:00") + " alice (ALICE)\r\nRT @taro: 朝の pocket メモ\r\n\r\n◆ " + Local("Tue Mar 05 03:30:00") + " alice (ALICE)\r\nPocket tip\r\n\r\n";
            string p15 = "◆ " + Local("Wed Mar 06 05:00:00") + " taro (TARO) " + url + "taro/status/15\r\npocket 追記\r\n\r\n";
            string p16 = "◆ " + Local("Wed Mar 06 06:00:00") + " bob (BOB) " + url + "bob/status/16\r\nmore POCKET\r\n\r\n";
            string posts = File.ReadAllText(Path.Combine(dir, "posts.json"));
            // Adds posts 15 and 16 by splicing them in before the closing "]}".
            string more = posts.Replace("]}", "," + Post(15, "Wed Mar 06 05:00:00", "taro", "pocket 追記") + "," + Post(16, "Wed Mar 06 06:00:00", "bob", "more POCKET") + "]}");
            string[] r = Run(FetchTwice, "posts", Path.Combine(dir, "posts.json"), "more", more).Split('#');
            // Records appear oldest first; both feeds' newest post is 13, and the tab starts with
            // the last-fetch line.
            Assert.Equal(p11 + p13 + "|" + alice + "|pocket,13 alice,13|True", r[0]);
            // The second fetch appends only 15 and 16 to pocket; alice has nothing newer, so its
            // file and its id 13 stay as they were.
            Assert.Equal(p11 + p13 + p15 + p16 + "|" + alice + "|pocket,16 alice,13", r[1]);
        }

        /// <summary>Runs open, which shows a dialog of type T, and does act in it once it is up.</summary>
        static void InDialog<T>(Action open, Action<T> act) where T : Form
        {
            // The timer ticks on this thread's message loop, so when open shows a modal dialog,
            // act runs inside that dialog's loop and must close it for open to return.
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                    // Ticks until a form of type T is open; other open forms, such as the viewer,
                    // are skipped by the type filter.
                    if (form == null) return;
                    // Stopping before act keeps act to one run even when act pumps messages or
                    // opens a nested dialog.
                    timer.Stop();
                    act(form);
                };
                timer.Start();
                open();
            }
        }

        /// <summary>
        /// Fetches a pocket search, cancels settings and fetches again, edits the keyword and
        /// presses OK, then presses OK during a slow upload; it reports the file, the last ids, the
        /// new last-fetch lines and the upload count.
        /// </summary>
        static void SettingsThenFetch()
        {
            Configure();
            SignedIn(Feed(StatusType.TwType.Search, "pocket", "pocket"));
            S.SaveToXmlFile();  // as 設定's OK left it
            using (var viewer = new tw2pmr::tw2pmr.FormViewer())
            {
                Fetch(viewer, true);
                InDialog<tw2pmr::tw2pmr.FormSetting>(() => Call(viewer, "buttonSetting_Click"), f => Call(f, "buttonCancel_Click"));
                // After cancel, the last id is kept, so this fetch finds nothing new.
                Fetch(viewer, false);
                string cancelled = Out("pocket.txt");
                // 編集: a new keyword for the feed, its file name kept; OK fetches at once
                InDialog<tw2pmr::tw2pmr.FormSetting>(() => Call(viewer, "buttonSetting_Click"), f =>
                {
                    // Selects the pocket feed so that edit opens it.
                    F<ListBox>(f, "ListBoxStatus").SelectedIndex = 0;
                    InDialog<tw2pmr::tw2pmr.FormType>(() => Call(f, "buttonEdit_Click"), t =>
                    {
                        F<TextBox>(t, "textBoxKeyword").Text = "朝";
                        Call(t, "buttonApply_Click");
                    });
                    Call(f, "buttonOk_Click");
                });
                // The update timer being enabled again marks the end of the fetch that OK started.
                Until(() => F<System.Windows.Forms.Timer>(viewer, "timerUpdate").Enabled);
                // The edit resets the feed: keyword "朝" matches post 11, which is written again,
                // and pocket's last id goes back to 11.
                string edited = cancelled + "|" + Out("pocket.txt") + "|" + LastIds;
                // OK while a fetch is still uploading a new post: that fetch alone ends with 最終取得
                string uploaded = Path.Combine(Dir, "uploaded");
                // The upload script waits 2 seconds and then appends its arguments to "uploaded"
                // in its working folder, which is expected to be Dir.
                S.Instance.enEnabled = true; S.Instance.enCommand = ShellScript(Path.Combine(Dir, "slow.sh"), "sleep 2\necho \"$@\" >> uploaded\n"); S.Instance.enNotebook = "tw";
                File.WriteAllText(ProgramDomain.Get("posts"), ProgramDomain.Get("more"), Encoding.UTF8);
                // Counted before, so only last-fetch lines added from here on are counted.
                int before = Regex.Matches(Tab(viewer, "pocket"), "最終取得").Count;
                Call(viewer, "timerUpdate_Tick");
                // OK is pressed while the fetch is still in the script's 2-second wait.
                InDialog<tw2pmr::tw2pmr.FormSetting>(() => Call(viewer, "buttonSetting_Click"), f => Call(f, "buttonOk_Click"));
                Until(() => File.Exists(uploaded));
                Until(() => F<System.Windows.Forms.Timer>(viewer, "timerUpdate").Enabled);
                // One more second of message pumping, so that any extra fetch the OK started would
                // show up in the count.
                for (var end = DateTime.Now.AddSeconds(1); DateTime.Now < end; System.Threading.Thread.Sleep(20)) Application.DoEvents();
                ProgramDomain.Set("result", edited + "|" + (Regex.Matches(Tab(viewer, "pocket"), "最終取得").Count - before) + "|" + File.ReadAllLines(uploaded).Length);
            }
        }

        [Fact]
        public void SettingsCancelKeepsTheLastIdsAndOkFetchesFromAFeedsReset()
        {
            string p11 = "◆ " + Local("Mon Mar 04 01:10:00") + " taro (TARO) http://127.0.0.1:8090/taro/status/11\r\n朝の pocket メモ\r\n\r\n";
            string p13 = "◆ " + Local("Tue Mar 05 03:30:00") + " alice (ALICE) http://127.0.0.1:8090/alice/status/13\r\nPocket tip\r\n\r\n";
            string more = File.ReadAllText(Path.Combine(dir, "posts.json")).Replace("]}", "," + Post(15, "Wed Mar 06 05:00:00", "taro", "朝の追記") + "]}");
            // Expected: unchanged after cancel, p11 added after the edit, pocket's id 11, one new
            // last-fetch line and one upload.
            Assert.Equal(p11 + p13 + "|" + p11 + p13 + p11 + "|pocket,11|1|1", Run(SettingsThenFetch, "posts", Path.Combine(dir, "posts.json"), "more", more));
        }

        /// <summary>
        /// With a 30-byte limit, fetches a three-post user feed and a list that the server does not
        /// know, and reports four numbered files and the list tab's first line.
        /// </summary>
        static void FetchRollover()
        {
            Configure();
            // A record such as "◆ 2024年03月04日 10:00 taro (TARO)\r\nmemo 1\r\n\r\n" is about 47
            // bytes in Shift_JIS, so each file is expected to hold one record.
            S.maxFileSize = 30;
            SignedIn(Feed(StatusType.TwType.User, "taro", "taro", false), new StatusType { type = StatusType.TwType.List, name = "list@taro/nolist", listUser = "taro", listId = "nolist" });
            using (var viewer = new tw2pmr::tw2pmr.FormViewer())
            {
                Fetch(viewer, true);
                // Reads taro.txt to taro3.txt; the fourth is expected to be "(none)".
                ProgramDomain.Set("result", string.Join("|", new[] { "taro.txt", "taro1.txt", "taro2.txt", "taro3.txt" }.Select(Out))
                    + "|" + Tab(viewer, "list@taro/nolist").Split('\n')[0]);
            }
        }

        [Fact]
        public void FetchRollsOverToNumberedFilesAndShowsErrorsInTheTab()
        {
            // Replaces the constructor's posts before Run, so the feed sees only these three.
            Posts(Post(21, "Mon Mar 04 01:00:00", "taro", "memo 1"), Post(22, "Mon Mar 04 02:00:00", "taro", "memo 2"), Post(23, "Mon Mar 04 03:00:00", "taro", "memo 3"));
            Func<string, string, string> rec = (at, text) => "◆ " + Local(at) + " taro (TARO)\r\n" + text + "\r\n\r\n";
            Assert.Equal(rec("Mon Mar 04 01:00:00", "memo 1") + "|" + rec("Mon Mar 04 02:00:00", "memo 2") + "|" + rec("Mon Mar 04 03:00:00", "memo 3")
                + "|(none)|エラー:The remote server returned an error: (404) Not Found.", Run(FetchRollover));
        }
    }
}
