/*
 * Drives enupdate.exe in two ways. Some tests start it as a separate mono process and read back
 * the XML store it leaves in a temp folder. The authorisation tests run its FormEvernote inside a
 * domain set up by ProgramDomain. The send test runs the program twice on one folder, so the
 * second run must find and update the note the first run made. Callback and TokenRequestFails pass
 * their outcome back only as one joined string stored under "result", which each [Fact] checks by
 * position.
 */
extern alias enupdate;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using FormEvernote = enupdate::enupdate.FormEvernote;

namespace Tests
{
    public class EnupdateTests
    {
        /// <summary>
        /// Names the folder under store whose store.xml MonoProcess.Store reads after a run.
        /// </summary>
        const string Host = "www.evernote.com";

        /// <summary>
        /// Standard input is empty, and dir holds both the service store and the data folder, so
        /// runs given the same dir share state.
        /// </summary>
        static (int code, string output) Enupdate(string dir, params string[] args) => MonoProcess.Run(dir, "enupdate.exe", "", args);

        [Fact]
        public void UsageListsBothCommands()
        {
            // /? needs no service, so a fresh empty folder is enough.
            var (code, output) = Enupdate(MonoProcess.NewDir(), "/?");
            Assert.Equal(0, code);
            Assert.Contains("enupdate /a [/debug]", output);
            Assert.Contains("enupdate /s file [/n notebook]", output);
        }

        [Fact]
        public void SendCreatesNoteThenUpdatesIt()
        {
            string dir = MonoProcess.NewDir();
            string file = Path.Combine(dir, "memo.txt");
            // The < and the CRLF endings check escaping: < must come back as &lt; and each CRLF as
            // <br/>, as the EndsWith below expects.
            File.WriteAllText(file, "a<b\r\n日本語\r\n", Encoding.GetEncoding("Shift_JIS"));
            var (code, output) = Enupdate(dir, "/s", file, "/n", "work", "/t", "memo", "/f", "5", "/todo", "buy milk", "/todo", "eggs & ham");
            Assert.Equal((0, "complete"), (code, output.Trim()));

            XElement store = MonoProcess.Store(dir, Host);
            XElement note = store.Element("Notes").Elements("Note").Single();
            XElement notebook = store.Element("Notebooks").Elements("Notebook").Single();
            Assert.Equal("work", (string)notebook.Element("Name"));
            Assert.Equal((string)notebook.Element("Guid"), (string)note.Element("NotebookGuid"));
            // The title comes from the file name, while the /t value becomes the note's tag.
            Assert.Equal("memo.txt", (string)note.Element("Title"));
            Assert.Equal("memo", (string)note.Element("TagNames").Element("string"));
            Assert.EndsWith("<en-note><span style=\"font-size: large;\"><p><en-todo/>buy milk</p></span><span style=\"font-size: large;\"><p><en-todo/>eggs &amp; ham</p></span>"
                + "<p><span style=\"font-size: large;\">a&lt;b<br/>日本語<br/></span></p></en-note>", (string)note.Element("Content"));
            // Updated is in Unix milliseconds and must be within a minute of now.
            Assert.True(Math.Abs(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - (long)note.Element("Updated")) < 60000);

            // a second run finds the note (notebook matched ignoring case) and updates it
            File.WriteAllText(file, "second", Encoding.GetEncoding("Shift_JIS"));
            // The notebook name is given in upper case and the tag is new; the Single calls below
            // show that no second note or notebook appeared.
            Assert.Equal(0, Enupdate(dir, "/s", file, "/n", "WORK", "/t", "other").code);
            store = MonoProcess.Store(dir, Host);
            XElement updated = store.Element("Notes").Elements("Note").Single();
            Assert.Single(store.Element("Notebooks").Elements("Notebook"));
            // The same Guid shows the second run updated the note rather than creating another.
            Assert.Equal((string)note.Element("Guid"), (string)updated.Element("Guid"));
            Assert.EndsWith("<en-note><p>second</p></en-note>", (string)updated.Element("Content"));
            Assert.Equal("other", (string)updated.Element("TagNames").Element("string"));
        }

        [Fact]
        public void MissingFileIsRefusedBeforeTheService()
        {
            string dir = MonoProcess.NewDir();
            var (code, output) = Enupdate(dir, "/s", Path.Combine(dir, "none.txt"), "/n", "work");
            // A missing file gives exit code 255 along with the message.
            Assert.Equal((255, "Invalid file"), (code, output.Trim()));
            // With no store folder, the program must have stopped before reaching the service.
            Assert.False(Directory.Exists(Path.Combine(dir, "store")));
        }

        /// <summary>
        /// Invokes a private instance method by name; it is used below to fire the form's event
        /// handler.
        /// </summary>
        static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        // The authorisation callback trades the verifier at BaseUrl/oauth and stores the access token encrypted.
        static void Callback()
        {
            // enupdate's own Main makes the domain enupdate's, so its data folder is the one a user's run has
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(ProgramDomain.Dir, "enupdate.exe"), new[] { "/?" });
            // a fake OAuth endpoint on loopback (HttpListener refuses the POST without Content-Length that Mono sends)
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system pick a free port, which is read back when BaseUrl is built.
            listener.Start();
            string request = null;
            var server = new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    var reader = new StreamReader(client.GetStream());
                    // Only the request line (method, path and query) is kept, and the headers are
                    // skipped up to the blank line.
                    request = reader.ReadLine();
                    while (reader.ReadLine() != "") { }
                    // oauth_token URL-decodes to S=s1:U=1, which is the token the test later
                    // expects from GetAuthToken.
                    string body = "oauth_token=S%3Ds1%3AU%3D1&oauth_token_secret=&edam_shard=s1";
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                    client.GetStream().Write(reply, 0, reply.Length);
                }
            });
            server.Start();
            var form = new FormEvernote { ConsumerKey = "key", ConsumerSecret = "secret", BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port, CallBack = "http://callback.example/enupdate" };
            // Fires the DocumentCompleted handler with a URL that starts with CallBack and carries
            // the temporary token and the verifier, as the browser would after sign-in.
            Call(form, "webBrowser_DocumentCompleted", null,
                new WebBrowserDocumentCompletedEventArgs(new Uri("http://callback.example/enupdate?oauth_token=tmp&oauth_verifier=ver")));
            // Joining the server thread makes sure request has been set before it is read.
            server.Join();
            listener.Stop();
            // job 2 reads the token where the dialog stored it, encrypted
            string token = (string)typeof(FormEvernote).Assembly.GetType("enupdate.Program").GetMethod("GetAuthToken", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            // The check below expects the plain token text S=s1 not to appear in this file.
            string stored = File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "enupdate", "enupdate", "setting.config"));
            // The result is dialog result, token, whether plaintext was found, and request line,
            // joined with | for the test to check.
            ProgramDomain.Set("result", form.DialogResult + "|" + token + "|" + stored.Contains("S=s1") + "|" + request);
        }

        [Fact]
        public void AuthorizeCallbackStoresEncryptedToken()
        {
            // The process-wide data folder is pointed at a fresh temp folder before the domain
            // runs.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", MonoProcess.NewDir());
            string result = ProgramDomain.Run("enupdate.exe", Callback);
            // Expects OK, the decoded token, False for no plaintext in the file, and a POST to
            // /oauth.
            Assert.StartsWith("OK|S=s1:U=1|False|POST /oauth?", result);
            // secret%26 is the consumer secret followed by an encoded & with an empty token secret
            // after it, the OAuth PLAINTEXT signature form.
            Assert.Contains("&oauth_token=tmp&oauth_signature=secret%26&oauth_verifier=ver", result);
            Assert.Contains("oauth_consumer_key=key&", result);
        }

        // A failed temporary-token request cancels the sign-in dialog.
        static void TokenRequestFails()
        {
            // Nothing listens on a FreePort port, so the temporary-token request cannot connect.
            var form = new FormEvernote { BaseUrl = "http://127.0.0.1:" + ProgramDomain.FreePort(), CallBack = "http://callback.example/enupdate" };
            string hung = "";
            // If the form never closes by itself, after 10 s the timer closes it and appends hung,
            // so the test fails instead of hanging.
            var timer = new System.Windows.Forms.Timer { Interval = 10000 };
            timer.Tick += (s, e) => { hung = "hung"; form.Close(); };
            timer.Start();
            // ShowDialog blocks until the form closes, and the timer ticks on its message loop.
            ProgramDomain.Set("result", form.ShowDialog() + hung);
            timer.Stop();
        }

        [Fact]
        public void FailedTokenRequestCancelsDialog()
        {
            // An exact Cancel means the form closed itself before the timer fired.
            Assert.Equal("Cancel", ProgramDomain.Run("enupdate.exe", TokenRequestFails));
        }
    }
}
