/*
 * Tests pomail's FormMain by building it in a domain that reads pomail's config, or a copy edited
 * by ConfigWith, and calling its private click handlers through reflection. A WinForms timer from
 * ProgramDomain.CloseDialogs answers each modal box a handler opens, so the click returns instead
 * of waiting on a user. The titles of those boxes are collected along the way. Each in-domain body
 * reads its inputs with ProgramDomain.Get and returns one string through Set("result"): the dialog
 * titles followed by the form's fields and send-button state. Mail goes to a local aiosmtpd
 * process, and the tests search what it printed.
 */
extern alias pomail;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>pomail's FormMain as Program starts it, with its own config, against a local SMTP server.</summary>
    public class PomailTests
    {
        /// <summary>
        /// The memo files are written in this encoding, so reading them back must use it too.
        /// </summary>
        static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// Reads a private instance field, such as one of the form's controls.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Calls a private handler with a null sender and empty EventArgs, as a button click would.
        /// </summary>
        static void Click(object form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// Joins path, To, Subject, Body and whether send is enabled with |, and the tests compare
        /// whole strings of this shape.
        /// </summary>
        static string State(Form form) =>
            ((TextBox)Field(form, "textBoxFile")).Text + "|" + ((TextBox)Field(form, "textBoxTo")).Text + "|" +
            ((TextBox)Field(form, "textBoxSubject")).Text + "|" + ((TextBox)Field(form, "textBoxBody")).Text + "|" +
            ((Button)Field(form, "buttonOK")).Enabled;

        /// <summary>
        /// Each memo gets its own temp folder, so the backups a send leaves beside it can be
        /// counted with nothing else present.
        /// </summary>
        static string MemoFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "pomail-" + Guid.NewGuid().ToString("N"), "memo.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // According to the tests, the first line becomes the subject and the rest the body,
            // CRLF included.
            File.WriteAllText(file, "件名です\r\nhello body\r\n", Sjis);
            return file;
        }

        /// <summary>Debian's aiosmtpd on a free loopback port; Stop returns what it printed of the mail it received.</summary>
        sealed class SmtpServer
        {
            /// <summary>
            /// The port is free when taken here, and the server process binds to it in the
            /// constructor.
            /// </summary>
            public readonly int Port = ProgramDomain.FreePort();
            readonly Process process;
            readonly StringBuilder output = new StringBuilder();

            public SmtpServer()
            {
                // -u keeps Python's output unbuffered, so each printed line reaches
                // OutputDataReceived without waiting for a buffer to fill.
                process = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + Port)
                { UseShellExecute = false, RedirectStandardOutput = true });
                // Lines arrive on another thread, so the builder is locked both here and in Stop.
                process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                // Tries to connect up to 100 times, 100 ms apart (about 10 s), and returns on the
                // first success; if all attempts fail it returns anyway, and the sends fail later.
                for (int i = 0; i < 100; i++)
                {
                    try { new System.Net.Sockets.TcpClient("127.0.0.1", Port).Close(); return; }
                    catch (System.Net.Sockets.SocketException) { Thread.Sleep(100); }
                }
            }

            public string Stop()
            {
                // Gives the server time to print the last mail before the process is killed.
                Thread.Sleep(300);
                process.Kill();
                process.WaitForExit();
                lock (output) return output.ToString();
            }
        }

        /// <summary>Builds the form from "file", clicks the handler named by "click" and records the dialogs it had to close.</summary>
        static void ClickAndCloseDialogs()
        {
            // An empty file string stands for starting without a file argument.
            var form = new pomail::pomail.FormMain(ProgramDomain.Get("file"));
            string dialogs = "";
            // Each tick passes the first modal form found; its title is recorded, and the branches
            // below decide how it is answered.
            var timer = ProgramDomain.CloseDialogs(f =>
            {
                dialogs += f.Text + ";";
                if (f.GetType().Name == "FormPassword")
                {
                    ((TextBox)Field(f, "textBoxPassword")).Text = "secret";
                    // A password value of ok confirms the typed password, and any other value
                    // cancels.
                    f.DialogResult = ProgramDomain.Get("password") == "ok" ? DialogResult.OK : DialogResult.Cancel;
                }
                else if (f.GetType().Name == "DialogForm")
                {
                    // Mono's open-file dialog: type the name into its file name box and press Open.
                    foreach (Control c in f.Controls)
                    {
                        // Only an empty ComboBox gets the path, so one already showing text keeps
                        // it.
                        if (c is ComboBox && c.Text == "") c.Text = ProgramDomain.Get("browse");
                    }
                    foreach (Control c in f.Controls)
                    {
                        if (c is Button && c.Text == "Open") ((Button)c).PerformClick();
                    }
                }
                else
                {
                    // Message boxes are simply closed, and their titles, such as 終了 or エラー, are
                    // what the tests expect.
                    f.Close();
                }
            });
            // The handler runs synchronously, and any modal box it opens runs a loop in which the
            // timer keeps ticking.
            Click(form, ProgramDomain.Get("click"));
            // again causes a second send in the same domain, which in the backup test leaves a
            // second, numbered backup.
            if (ProgramDomain.Get("again") != null)
            {
                // the body typed anew after the send, and sent again
                ((TextBox)Field(form, "textBoxBody")).Text = ProgramDomain.Get("again");
                Click(form, "buttonOK_Click");
            }
            timer.Stop();
            // Stopping the timer first keeps it from touching the form while its state is read.
            ProgramDomain.Set("result", dialogs + State(form));
        }

        static void OpenForm()
        {
            var form = new pomail::pomail.FormMain(ProgramDomain.Get("file"));
            // Captures the state before editing; the buttonOK value read after typing shows
            // whether an edit turns send on.
            string before = State(form);
            ((TextBox)Field(form, "textBoxBody")).Text = "typed";
            ProgramDomain.Set("result", before + "#" + ((Button)Field(form, "buttonOK")).Enabled);
        }

        [Fact]
        public void StartShowsTheFileOrEmptyFieldsUntilTheBodyIsEdited()
        {
            string file = MemoFile();
            // To comes from the config, the subject from the first line, and the body from the
            // rest, CRLF included.
            Assert.Equal(file + "|memo@localhost|件名です|hello body\r\n|True#True", ProgramDomain.Run("pomail.exe", OpenForm, "file", file));
            // No argument and an empty mail_file: nothing loaded, send off until the body is edited.
            Assert.Equal("|memo@localhost|||False#True", ProgramDomain.Run("pomail.exe", OpenForm, "file", ""));
            // mail_file from the config is used when no argument is given.
            string config = ProgramDomain.ConfigWith("pomail.exe", "mail_file", file);
            // ConfigWith edits a temp copy, so the shipped config is left unchanged; the empty
            // file argument makes mail_file apply.
            Assert.StartsWith(file + "|memo@localhost|件名です|", ProgramDomain.RunConfig(config, OpenForm, "file", ""));
        }

        [Fact]
        public void SendMailsTheFileAndRenamesItToABackup()
        {
            string file = MemoFile();
            var server = new SmtpServer();
            string config = ProgramDomain.ConfigWith("pomail.exe", "smtp_port", server.Port.ToString());
            // Sends the file, then types a new body and sends again, and each send shows one 終了
            // box.
            string result = ProgramDomain.RunConfig(config, ClickAndCloseDialogs, "file", file, "click", "buttonOK_Click", "again", "typed anew");
            // Stopping only after both sends means both mails are in the captured output.
            string mail = server.Stop();

            // After a send the subject and body are cleared and send turns off, while the path
            // stays.
            Assert.Equal("終了;終了;" + file + "|memo@localhost|||False", result);
            // The subject is expected in MIME encoded-word form: ISO-2022-JP bytes in Base64.
            string subject = Convert.ToBase64String(Encoding.GetEncoding("iso-2022-jp").GetBytes("件名です"));
            Assert.Contains("Subject: =?iso-2022-jp?B?" + subject + "?=", mail);
            Assert.Contains("To: memo@localhost", mail);
            Assert.Contains("hello body", mail);
            Assert.Contains("typed anew", mail);
            // The mailed file is left in place, but empty.
            Assert.Equal(0, new FileInfo(file).Length);
            // the second send, in the same minute, gets a numbered backup beside the first
            string[] backups = Directory.GetFiles(Path.GetDirectoryName(file), "memo_*.txt").OrderBy(f => f.Length).ThenBy(f => f).ToArray();
            Assert.Equal(2, backups.Length);
            Assert.Matches(@"memo_\d{12}\.txt$", backups[0]);
            // The first backup holds the original text.
            Assert.Equal("件名です\r\nhello body\r\n", File.ReadAllText(backups[0], Sjis));
            // The second send backs up the already emptied file, because its body was typed into
            // the form.
            Assert.Equal(0, new FileInfo(backups[1]).Length);
        }

        [Fact]
        public void WithoutBackupTheFileStaysAndSendStaysOn()
        {
            string file = MemoFile();
            var server = new SmtpServer();
            // backup 0 turns off both the rename and the clearing.
            string config = ProgramDomain.ConfigWith("pomail.exe", "smtp_port", server.Port.ToString(), "backup", "0");
            string result = ProgramDomain.RunConfig(config, ClickAndCloseDialogs, "file", file, "click", "buttonOK_Click");
            Assert.Contains("hello body", server.Stop());
            // The fields still show the file and send stays on.
            Assert.Equal("終了;" + file + "|memo@localhost|件名です|hello body\r\n|True", result);
            // Only memo.txt remains in the folder, so no backup was made.
            Assert.Single(Directory.GetFiles(Path.GetDirectoryName(file)));
        }

        [Fact]
        public void AFailedSendShowsTheErrorAndKeepsSendOn()
        {
            string file = MemoFile();
            // Nothing listens on this port, so the send fails.
            string config = ProgramDomain.ConfigWith("pomail.exe", "smtp_port", ProgramDomain.FreePort().ToString());
            string result = ProgramDomain.RunConfig(config, ClickAndCloseDialogs, "file", file, "click", "buttonOK_Click");
            Assert.StartsWith("エラー;", result);
            Assert.EndsWith("|件名です|hello body\r\n|True", result);
            // A failed send must leave the file untouched.
            Assert.Equal("件名です\r\nhello body\r\n", File.ReadAllText(file, Sjis));
        }

        [Fact]
        public void AUserWithoutPasswordIsAskedForIt()
        {
            string file = MemoFile();
            var server = new SmtpServer();
            // A user with no password set makes the send ask for one.
            string config = ProgramDomain.ConfigWith("pomail.exe", "smtp_port", server.Port.ToString(), "smtp_user", "pomera");
            // Cancel sends nothing and leaves the form as it was.
            string cancelled = ProgramDomain.RunConfig(config, ClickAndCloseDialogs, "file", file, "click", "buttonOK_Click", "password", "cancel");
            // OK goes on with SSL, which the plain local server refuses: the error box.
            string entered = ProgramDomain.RunConfig(config, ClickAndCloseDialogs, "file", file, "click", "buttonOK_Click", "password", "ok");
            string mail = server.Stop();
            // aiosmtpd prints this marker for each mail it receives, so neither run delivered one.
            Assert.DoesNotContain("MESSAGE FOLLOWS", mail);
            Assert.Equal("パスワード入力;" + file + "|memo@localhost|件名です|hello body\r\n|True", cancelled);
            // After OK comes the password box and then the error box.
            Assert.StartsWith("パスワード入力;エラー;", entered);
        }

        [Fact]
        public void BrowseLoadsAnotherFile()
        {
            string other = MemoFile();
            // With no trailing newline, the expected body is just other body.
            File.WriteAllText(other, "別の件名\r\nother body", Sjis);
            // The empty file starts a blank form; browse holds the path typed into the open-file
            // dialog.
            string result = ProgramDomain.Run("pomail.exe", ClickAndCloseDialogs, "file", "", "click", "buttonFile_Click", "browse", other);
            // Open is the dialog's title, and the chosen file is then loaded as if given at start.
            Assert.Equal("Open;" + other + "|memo@localhost|別の件名|other body|True", result);
        }

        static void RunAndQuit()
        {
            var form = new pomail::pomail.FormMain("");
            // Presses buttonEnd once, 300 ms into Application.Run's loop; the timer stops itself
            // first so it fires only once.
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) => { timer.Stop(); ((Button)Field(form, "buttonEnd")).PerformClick(); };
            timer.Start();
            // Returns only when the form's loop ends, so setting the result afterwards shows that
            // End quit.
            Application.Run(form);
            ProgramDomain.Set("result", "quit");
        }

        [Fact]
        public void EndQuits()
        {
            Assert.Equal("quit", ProgramDomain.Run("pomail.exe", RunAndQuit));
        }
    }
}
