extern alias pomentodo;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using FormMain = pomentodo::pomentodo.FormMain;

namespace Tests
{
    public class PomentodoTests
    {
        static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

        // Enter answers "Hit Enter key!"
        static (int code, string output) Pomentodo(string dir, params string[] args) => MonoProcess.Run(dir, "pomentodo.exe", "\n", args);

        /// <summary>
        /// Back-dates the file by an hour; later steps move the file or note time forward to choose
        /// which side is newer.
        /// </summary>
        static string NewFile(string dir, string text)
        {
            string file = Path.Combine(dir, "todo.txt");
            File.WriteAllText(file, text, Sjis);
            File.SetLastWriteTime(file, DateTime.Now.AddHours(-1));
            return file;
        }

        /// <summary>
        /// Every test here expects exactly one note in the store.
        /// </summary>
        static XElement Note(XElement store) => store.Element("Notes").Elements("Note").Single();

        // under a zone with summer time, whose offset in July differs from that of 1970
        [Fact]
        public void NoteMadeFromFileThenFollowsNewerFile()
        {
            // Saves TZ so it can be restored afterwards.
            string zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Europe/Berlin");
            // finally restores TZ even when an assert fails; the mono processes started meanwhile
            // inherit the Berlin zone.
            try { NoteFollowsNewerFile(); } finally { Environment.SetEnvironmentVariable("TZ", zone); }
        }

        static void NoteFollowsNewerFile()
        {
            string dir = MonoProcess.NewDir();
            string file = NewFile(dir, "□牛乳\r\n■電話 & FAX\r\nメモ\r\n");
            // /f 3 shows up in the content as font-size: small.
            var (code, output) = Pomentodo(dir, "/s", file, "/u", "me", "/p", "pw", "/n", "work", "/t", "todo", "/f", "3");
            Assert.Equal(0, code);
            Assert.Contains("complete", output);
            XElement store = MonoProcess.Store(dir, "www.evernote.com");
            XElement note = Note(store);
            Assert.Equal("work", (string)store.Element("Notebooks").Elements("Notebook").Single(n => (string)n.Element("Guid") == (string)note.Element("NotebookGuid")).Element("Name"));
            Assert.Equal("todo.txt|todo", note.Element("Title").Value + "|" + note.Element("TagNames").Value);
            Assert.EndsWith("<en-note><span style=\"font-size: small;\"><p><en-todo checked=\"false\" />牛乳</p>\n"
                + "<p><en-todo checked=\"true\" />電話 &amp; FAX</p>\n<p>メモ</p>\n</span></en-note>", note.Element("Content").Value);

            File.WriteAllText(file, "■牛乳\r\n□卵\r\n", Sjis);
            // A UTC date next year makes the file newer than the note.
            DateTime edited = new DateTime(DateTime.Now.Year + 1, 7, 2, 3, 4, 5, DateTimeKind.Utc);
            File.SetLastWriteTimeUtc(file, edited);
            // Without /f the rewritten content has no span.
            output = Pomentodo(dir, "/s", file, "/u", "me", "/p", "pw", "/n", "work").output;
            // The output reports that the file is the newer one.
            Assert.Contains("ファイルの方が新しい", output);
            note = Note(MonoProcess.Store(dir, "www.evernote.com"));
            Assert.EndsWith("<en-note><p><en-todo checked=\"true\" />牛乳</p>\n<p><en-todo checked=\"false\" />卵</p>\n</en-note>", note.Element("Content").Value);
            // Updated takes the file's exact time, not the time of the run.
            Assert.Equal(new DateTimeOffset(edited).ToUnixTimeMilliseconds(), (long)note.Element("Updated"));

            // A third run with nothing changed reports the two sides as the same.
            Assert.Contains("同じ", Pomentodo(dir, "/s", file, "/u", "me", "/p", "pw", "/n", "work").output);
        }

        [Fact]
        public void NewerNoteRewritesFile()
        {
            string dir = MonoProcess.NewDir();
            string file = NewFile(dir, "□牛乳\r\n");
            // No /n is given, so the note goes to whichever notebook the program picks by default.
            Assert.Equal(0, Pomentodo(dir, "/s", file, "/u", "me", "/p", "pw").code);

            // the note changes in the service: new content, a later time
            XElement store = MonoProcess.Store(dir, "www.evernote.com");
            XElement note = Note(store);
            DateTime changed = new DateTime(DateTime.Now.Year + 1, 1, 2, 3, 4, 5);
            note.Element("Content").Value = note.Element("Content").Value.Substring(0, note.Element("Content").Value.IndexOf("<en-note>"))
                + "<en-note><p><en-todo checked=\"true\" />牛乳</p>\n<p><en-todo checked=\"false\" />卵 &lt;2&gt;</p>\n<p>メモ</p>\n<p>&#160;&#160;字下げ</p>\n<p>&#160;</p>\n</en-note>";
            // A local time next year makes the note newer than the file.
            note.Element("Updated").Value = new DateTimeOffset(changed).ToUnixTimeMilliseconds().ToString();
            store.Save(MonoProcess.StorePath(dir, "www.evernote.com"));

            Assert.Contains("Evernoteの方が新しい", Pomentodo(dir, "/s", file, "/u", "me", "/p", "pw").output);
            // Checked states come back as ■ and □, entities are unescaped, &#160; turns back into
            // spaces, and the lone one becomes an empty line.
            Assert.Equal(new[] { "■牛乳", "□卵 <2>", "メモ", "  字下げ", "" }, File.ReadAllLines(file, Sjis));
            // The file's write time is set to the note's Updated time.
            Assert.Equal(changed, File.GetLastWriteTime(file));
        }

        [Fact]
        public void MissingFileAndMissingUserAreRefused()
        {
            string dir = MonoProcess.NewDir();
            var (code, output) = Pomentodo(dir, "/s", Path.Combine(dir, "none.txt"), "/u", "me", "/p", "pw");
            Assert.Equal(255, code);
            // Each error message ends with the prompt that the "\n" input answers.
            Assert.Contains("file not found\nHit Enter key!", output);

            (code, output) = Pomentodo(dir, "/s", NewFile(dir, "□牛乳\r\n"), "/p", "pw");
            // A missing /u gives exit code 254 and names the missing username.
            Assert.Equal(254, code);
            Assert.Contains(":DATA_REQUIRED:username\nHit Enter key!", output);
        }

        static object Field(Form form, string name) => typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        // Main without arguments opens the window; the file is listed with its marks, a click toggles one in the file, 実行 syncs and lists the file again, 終了 quits.
        static void Window()
        {
            string listed = "";
            // Fires once, 300 ms into the window's message loop, and does every step within that
            // tick before quitting.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                // The single FormMain that Main opened.
                Form form = Application.OpenForms.OfType<FormMain>().Single();
                ((TextBox)Field(form, "textBoxFile")).Text = ProgramDomain.Get("file");
                // Loads the path into listBoxTodo as the window does for a chosen file.
                typeof(FormMain).GetMethod("showData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { ProgramDomain.Get("file") });
                var list = (ListBox)Field(form, "listBoxTodo");
                listed = string.Join(",", list.Items.Cast<string>());
                // Selecting the first item flips its mark in both the list and the file, so □牛乳
                // becomes ■牛乳.
                list.SelectedIndex = 0;
                listed += "|" + string.Join(",", list.Items.Cast<string>()) + "|" + string.Join(",", File.ReadAllLines(ProgramDomain.Get("file"), Sjis));
                ((Button)Field(form, "buttonOk")).PerformClick();
                // the note changes in the service: 電話 unchecked, a later time; 実行 again lists the note's marks
                string path = MonoProcess.StorePath(ProgramDomain.Get("dir"), "sandbox.evernote.com");
                XElement store = XElement.Load(path), note = Note(store);
                note.Element("Content").Value = note.Element("Content").Value.Replace("\"true\" />電話", "\"false\" />電話");
                // An hour ahead makes the note newer, so the next 実行 copies it to the file and
                // list.
                note.Element("Updated").Value = DateTimeOffset.Now.AddHours(1).ToUnixTimeMilliseconds().ToString();
                store.Save(path);
                ((Button)Field(form, "buttonOk")).PerformClick();
                listed += "|" + string.Join(",", list.Items.Cast<string>());
                ((Button)Field(form, "buttonCancel")).PerformClick();
            };
            timer.Start();
            // Main without arguments opens the window and returns after 終了 closes it; its exit
            // code leads the result.
            int code = AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(ProgramDomain.Dir, "pomentodo.exe"), new string[0]);
            ProgramDomain.Set("result", code + "|" + listed);
        }

        [Fact]
        public void WindowListsFileAndToggles()
        {
            string dir = MonoProcess.NewDir();
            // Set in this process so that Main, running in the domain, finds the store under dir.
            Environment.SetEnvironmentVariable("EVERNOTE_STANDIN_DIR", Path.Combine(dir, "store"));
            string file = NewFile(dir, "□牛乳\r\n■電話\r\nA & B <c>\r\n");
            // Expects exit 0, then the list as loaded, the list after the toggle, the file after
            // the toggle, and the list after the note's unchecked 電話 was synced.
            Assert.Equal("0|□牛乳,■電話,A & B <c>|■牛乳,■電話,A & B <c>|■牛乳,■電話,A & B <c>|■牛乳,□電話,A & B <c>", ProgramDomain.Run("pomentodo.exe", Window, "file", file, "dir", dir));
            XElement note = Note(MonoProcess.Store(dir, "sandbox.evernote.com"));
            // The note ends with the final marks, escaped text, and font-size: medium, which
            // applies when no /f is given.
            Assert.EndsWith("<span style=\"font-size: medium;\"><p><en-todo checked=\"true\" />牛乳</p>\n"
                + "<p><en-todo checked=\"false\" />電話</p>\n<p>A &amp; B &lt;c&gt;</p>\n</span></en-note>", note.Element("Content").Value);
        }
    }
}
