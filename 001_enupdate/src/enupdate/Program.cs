using System;
using System.IO;
using System.Net;
using System.Web;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Thrift.Protocol;
using Thrift.Transport;
using Evernote.EDAM.Type;
using Evernote.EDAM.Limits;
using Evernote.EDAM.NoteStore;
using Evernote.EDAM.UserStore;
using Evernote.EDAM.Error;
using OAuth;

namespace enupdate
{
	static class Program
	{
        private const string SERVER_URI_DEBUG = "https://sandbox.evernote.com";
        private const string SERVER_URI = "https://www.evernote.com";
        private const string CONTENT_HEADER = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<!DOCTYPE en-note SYSTEM \"http://xml.evernote.com/pub/enml2.dtd\">\n<en-note>";
        private const string CONTENT_FOOTER = "</en-note>";
        private const string TODO_FORMAT = "<p><en-todo/>{0}</p>";
        private const string CONSUMER_KEY = "XXXXXXXXXX";
        private const string CONSUMER_SECRET = "XXXXXXXXXX";
        private const string CALL_BACK = "http://www.vendor.example/enupdate";

		[STAThread]
        static int Main(string[] args)
        {

            //★基本情報の設定※環境ごとに必ず設定してください

            string baseUrl = SERVER_URI;
			string fileName = "";
            string targetNotebookName = "";
            string targetNoteName = "";
            string fontSize = "";
            bool isAutholize = false;
            
            List<string> tagList = new List<string>();
            List<string> todoList = new List<string>();

            //コンソール標準出力がオンリーになった時用のワークアラウンド
            if ( Win32.AttachConsole(uint.MaxValue) )
            {
                Console.SetOut(new StreamWriter(Console.OpenStandardOutput(),
                     Encoding.GetEncoding( "Shift_JIS" )){ AutoFlush=true });
            }

            //引数処理
            try
            {
                for (int i = 0; i < args.Count(); i++)
                {
                    string param = args[i];

                    // /debug is a separate if, not part of the else-if chain, so it is checked on
                    // its own; switch matching is case-insensitive through ToLower.
                    if(param.ToLower().CompareTo("/debug") == 0 )
                    {
                        // 開発用のサーバにはアクセスする
                        baseUrl = SERVER_URI_DEBUG;
                    }
                    // Switches that take a value consume the next argument with ++i; if it is
                    // missing, args[++i] throws and the catch below prints the message and returns
                    // -1.
                    if (param.ToLower().CompareTo("/s") == 0)
                    {
                        // 処理対象のファイルを取得する
                        fileName = args[++i];
                    }
                    else if (param.ToLower().CompareTo("/n") == 0)
                    {
                        // Note名を取得する
                        targetNotebookName = args[++i];
                    }
                    else if (param.ToLower().CompareTo("/i") == 0)
                    {
                        // taget名を取得する
                        targetNoteName = args[++i];
                    }
                    else if (param.ToLower().CompareTo("/a") == 0)
                    {
                        // 認証させる
                        isAutholize = true;
                    }
                    else if (param.ToLower().CompareTo("/t") == 0)
                    {
                        // 追加tag名を取得する
                        tagList.Add(args[++i]);
                    }
                    else if (param.ToLower().CompareTo("/f") == 0)
                    {
                        // 文字サイズを 取得する
                        string size = args[++i];
                        // Maps sizes 1 to 7 onto CSS font-size keywords, for example "/f 5" gives
                        // "large"; any other value clears fontSize so no span is added.
                        switch (size)
                        {
                            case "1":
                                fontSize = "xx-small";
                                break;
                            case "2":
                                fontSize = "x-small";
                                break;
                            case "3":
                                fontSize = "small";
                                break;
                            case "4":
                                fontSize = "medium";
                                break;
                            case "5":
                                fontSize = "large";
                                break;
                            case "6":
                                fontSize = "x-large";
                                break;
                            case "7":
                                fontSize = "xx-large";
                                break;
                            default:
                                fontSize = "";
                                break;
                        }
                    }
                    else if (param.ToLower().CompareTo("/todo") == 0)
                    {
                        // ToDoを 取得する
                        todoList.Add(args[++i]);
                    }
                    else if (param.ToLower().CompareTo("/?") == 0)
                    {
                        //ヘルプを表示する
                        Console.WriteLine("usage... enupdate /a [/debug]\n");
                        Console.WriteLine("usage... enupdate /s file [/n notebook] [/i title] [/t tag] [/f font_size(1-7)] [/todo message] [/debug]\n");
                        Win32.FreeConsole();
                        return 0;
                    }
                }

                // ファイルチェック
                if( isAutholize == false )
                {
                    // A readable source file is required only for note updates; with /a the file
                    // check is skipped.
                    if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                    {
                        throw new Exception("Invalid file");
                    }
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
                return -1;
            }

            // 認証
            if ( isAutholize == true)
            {
                // The form gets the consumer credentials and server; the program ends here,
                // returning 0 only when the dialog closes with OK, and never touches notes.
                FormEvernote form = new FormEvernote() { ConsumerKey = CONSUMER_KEY, ConsumerSecret = CONSUMER_SECRET, BaseUrl = baseUrl, CallBack = CALL_BACK };
                DialogResult result = form.ShowDialog();

                int ret = -1;
                if (result != DialogResult.OK)
                {
                    Console.WriteLine("autholize error\n");
                }
                else
                {
                    Console.WriteLine("complete\n");
                    ret = 0;
                }

                Win32.FreeConsole();

                return ret;
            }

            // 更新対象のNote名が引数に含まれない場合は、ファイル名をそのまま利用する
            if (string.IsNullOrEmpty(targetNoteName))
            {
                targetNoteName = Path.GetFileName(fileName);
            }

            // 文字サイズ
            string prefix = "";
            string suffix = "";
            if(!string.IsNullOrEmpty(fontSize))
            {
                // For example "/f 3" gives the prefix <span style="font-size: small;"> and the
                // closing tag as suffix; both stay empty without /f.
                prefix = "<span style=\"font-size: " + fontSize + ";\">";
                suffix = "</span>";
            }


            try
            {
                // Evernoteと通信

                string authToken = GetAuthToken();

                Uri evernoteUrl = new Uri(baseUrl + "/edam/user");
                TTransport userStoreTrans = new THttpClient(evernoteUrl);
                TProtocol userStoreProt = new TBinaryProtocol(userStoreTrans);
                UserStore.Client userStore = new UserStore.Client(userStoreProt);
                // If the service reports that this client's protocol version is unsupported, the
                // program returns -1 without printing anything.
                bool versionOK = userStore.checkVersion("enupdate", Evernote.EDAM.UserStore.Constants.EDAM_VERSION_MAJOR, Evernote.EDAM.UserStore.Constants.EDAM_VERSION_MINOR);
                if (versionOK == false) {
                    return -1;
                }

                // The note store address is specific to the user and is obtained with the token,
                // so every later call goes through noteStore.
                String noteStoreUrl = userStore.getNoteStoreUrl(authToken);
                TTransport noteStoreTrans = new THttpClient(new Uri(noteStoreUrl));
                TProtocol noteStoreProt = new TBinaryProtocol(noteStoreTrans);
                NoteStore.Client noteStore = new NoteStore.Client(noteStoreProt);

                Notebook defaultNotebook;

                // Without /n the default notebook's name is filled in, so the name search below
                // finds that notebook.
                if (string.IsNullOrEmpty(targetNotebookName))
                {
                    defaultNotebook = noteStore.getDefaultNotebook(authToken);
                    targetNotebookName = defaultNotebook.Name;
                }


                // Noteを検索する
                string notebookGuid = "";
                bool isExistNote = false;
                bool isBreak = false;

                List<Notebook> notebooklist = noteStore.listNotebooks(authToken);
                foreach (Notebook notebook in notebooklist )
                {
                    // Notebook names are compared case-insensitively, while note titles at the
                    // exact-title check are compared case-sensitively.
                    if (notebook.Name.ToLower().CompareTo(targetNotebookName.ToLower()) == 0)
                    {
                        notebookGuid = notebook.Guid;

                        NoteFilter filter = new NoteFilter();
                        filter.NotebookGuid = notebook.Guid;
                        // Words narrows the server search to notes containing the title text; the
                        // exact title check below still decides which note is updated.
                        filter.Words = targetNoteName;

                        // Pages through results 1000 at a time, advancing offset by the count
                        // returned and stopping on an empty page or at EDAM_USER_NOTES_MAX; for
                        // example 2300 matches give offsets 0, 1000 and 2000, then an empty page
                        // at 2300 ends the loop.
                        for (int offset = 0; offset < Evernote.EDAM.Limits.Constants.EDAM_USER_NOTES_MAX; )
                        {
                            NoteList Notes = noteStore.findNotes(authToken, filter, offset, 1000);

                            if (Notes.Notes.Count == 0)
                            {
                                break;
                            }

                            foreach (Note note in Notes.Notes)
                            {
                                if (note.Title.CompareTo(targetNoteName) == 0)
                                {
                                    isExistNote = true;

                                    Note updateNote = note;
                                    // setContent replaces the found note's content, sets TagNames
                                    // to the /t list and stamps Updated before the note is sent
                                    // back.
                                    setContent(fileName, prefix, suffix, tagList, todoList, ref updateNote);

                                    noteStore.updateNote(authToken, updateNote);

                                    isBreak = true;
                                    break;
                                }
                            }

                            if (isBreak)
                            {
                                break;
                            }

                            offset += Notes.Notes.Count;
                        }

                    }

                    // isBreak also ends the notebook loop, so only the first matching note is
                    // updated even when several notebooks share the name case-insensitively.
                    if (isBreak)
                    {
                        break;
                    }
                }

                // Notebookがない場合は作成する
                if (!string.IsNullOrEmpty(targetNotebookName))
                {
                    // An empty guid means no notebook matched the name, so one is created under
                    // that name and its guid is used for the new note.
                    if (string.IsNullOrEmpty(notebookGuid))
                    {
                        Notebook newNotebook = new Notebook();
                        newNotebook.Name = targetNotebookName;
                        Notebook createnotebook = noteStore.createNotebook(authToken, newNotebook);
                        notebookGuid = createnotebook.Guid;
                    }

                }

                // Noteがない場合は作成する
                if (!isExistNote)
                {
                    Note newNote = new Note();
                    setContent(fileName, prefix, suffix, tagList, todoList, ref newNote);

                    // The guid check keeps NotebookGuid unset when no notebook was found or
                    // created.
                    if (!string.IsNullOrEmpty(notebookGuid) )
                    {
                        newNote.NotebookGuid = notebookGuid;
                    }

                    newNote.Title = targetNoteName;
                    // Created is copied from the Updated value set in setContent, so a new note
                    // has the same creation and update time.
                    newNote.Created = newNote.Updated;
                    noteStore.createNote(authToken, newNote);
                }
            }
            catch (EDAMUserException exp)
            {
                // EDAMUserException and FileLoadException are caught before Exception so they keep
                // their own exit codes; readFile wraps every read failure as FileLoadException,
                // which gives -3.
                Console.WriteLine(exp.Message + ":" + exp.ErrorCode.ToString() + ":" + exp.Parameter);
                return -2;
            }
            catch (FileLoadException exp)
            {
                Console.WriteLine(exp.Message);
                return -3;
            }
            catch(Exception exp)
            {
                Console.WriteLine(exp.Message);
                return -4;
            }

            System.Console.WriteLine("complete\n");

            Win32.FreeConsole();

            return 0;
        }

        static private void setContent(string fileName, string spanHeader, string spanFooter, List<string> tagList, List<string> todoList, ref Note note)
        {
            note.Content = CONTENT_HEADER;
            
            //ToDoを介する
            if (todoList.Count > 0)
            {
                foreach (String value in todoList)
                {
                    note.Content += spanHeader;
                    note.Content += string.Format(TODO_FORMAT, HttpUtility.HtmlEncode(value));
                    note.Content += spanFooter;
                }
            }

            //ファイルの内容を書き込む
            note.Content += "<p>";
            note.Content += spanHeader;
            note.Content += readFile(fileName);
            note.Content += spanFooter;
            note.Content += "</p>";

            note.Content += CONTENT_FOOTER;

            // Tag付加
            note.TagNames = tagList;

            // ms
            DateTime start = new DateTime(1970, 1, 1);
            TimeSpan ts = DateTime.Now.ToUniversalTime() - start;
            // Updated is milliseconds since 1970-01-01 UTC, the form the note fields take.
            note.Updated = (long)ts.TotalMilliseconds;

        }
        static private string readFile(string fileName)
        {
            string bodyContent = "";

            //テキスト読み込み
            try
            {
                using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    StreamReader sr;
                    sr = new StreamReader(fileStream, Encoding.GetEncoding("Shift_JIS"));

                    string str = sr.ReadToEnd();
                    // The file is read as Shift_JIS, HTML-encoded, and only CRLF pairs become
                    // <br/>, so a lone LF stays in the text.
                    bodyContent = HttpUtility.HtmlEncode(str).Replace("\r\n", "<br/>");

                    sr.Close();

                    fileStream.Close();
                }
            }
            catch (Exception exp)
            {
                // Wrapping every failure lets Main tell file problems (-3) apart from other errors
                // (-4).
                throw new FileLoadException("file read error: " + exp.Message, exp);
            }

            return bodyContent;
        }

        static private string GetConfigPath()
        {
            string path = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar;

            try
            {
                int index = System.Windows.Forms.Application.LocalUserAppDataPath.IndexOf(System.Windows.Forms.Application.ProductVersion);
                path = System.Windows.Forms.Application.LocalUserAppDataPath.Substring(0, index);
            }
            catch
            {
            }

            return path;
        }
        static private string GetSettingPath()
        {
            // The settings file sits in the folder GetConfigPath returns.
            return GetConfigPath() + "setting.config";
        }
        static private string GetAuthToken()
        {
            string authToken = "";

            try
            {
                // 保存Path
                String path = GetSettingPath();

                // ファイルパスを決定する
                String fileName = System.IO.Path.GetFullPath(path);

                // ファイルを開く
                using (System.IO.StreamReader sr = new System.IO.StreamReader(path, System.Text.Encoding.GetEncoding("UTF-8")))
                {
                    // 読み込みする
                    try
                    {
                        // Only the first line is used, as the encrypted token; if it does not
                        // decrypt, Decrypt returns the line as it is, and any failure to open the
                        // file leaves the token empty through the outer catch.
                        String encText = sr.ReadLine(); // 暗号化された文字列を読む
                        Cipher cipher = new Cipher();
                        authToken = cipher.Decrypt(encText);

                    }
                    catch (System.IO.EndOfStreamException)
                    {
                        // 指定されたファイルが空の場合は無視する
                    }

                    sr.Close();
                }
            }
            catch
            {
            }

            return authToken;
        }
        static private void oAuth(string baseUrl)
        {
            getAccessToken(baseUrl, CONSUMER_KEY, CONSUMER_SECRET);
        }
        static private void getAccessToken(String baseUrl, String consumer_key, String consumer_secret)
        {
            // Turns off the Expect: 100-continue header for requests made through
            // ServicePointManager.
            System.Net.ServicePointManager.Expect100Continue = false;

            OAuthBase oAuth = new OAuthBase();
            string nonce = GenerateNonce();
            Uri uri = new Uri(baseUrl + "/oauth");
            string timeStamp = GenerateTimestamp();
            string normalizedUrl;
            string parameter;

            // The signature uses PLAINTEXT with empty token and token secret, since no token
            // exists yet at this step.
            string signature = oAuth.GenerateSignature(uri, consumer_key, consumer_secret, "", "", "GET", timeStamp, nonce,
                OAuthBase.SignatureTypes.PLAINTEXT, out normalizedUrl, out parameter);

            string requestUri = string.Format(uri + "?{0}&oauth_signature={1}&oauth_callback=http%3A%2F%2Fwww.vendor.example", parameter, signature);

            System.Net.HttpWebRequest hRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(requestUri);
            hRequest.Method = "GET";
            System.Net.HttpWebResponse hResponse = (System.Net.HttpWebResponse)hRequest.GetResponse();

            System.IO.Stream resStream = hResponse.GetResponseStream();
            // Code page 932 is Shift_JIS.
            System.IO.StreamReader sr = new System.IO.StreamReader(resStream, Encoding.GetEncoding(932));
            String resText = sr.ReadToEnd();
            sr.Close();
            resStream.Close();

            // Both values come from the response's query-string format; if the pattern does not
            // match, Groups returns an empty string rather than throwing.
            String token = Regex.Match(resText, @"oauth_token=(.*?)&oauth_token_secret=.*?&oauth_callback.*").Groups[1].Value;
            String secret = Regex.Match(resText, @"oauth_token=(.*?)&oauth_token_secret=(.*?)&oauth_callback.*").Groups[2].Value;

            string url = string.Format(baseUrl + "/OAuth.action?oauth_token={0}", token);
            // Opens the authorization page with the request token in the default browser.
            System.Diagnostics.Process.Start(url);
        }
        static private string GenerateNonce()
        {
            const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

            StringBuilder result = new StringBuilder(8);
            byte[] data = new byte[8];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(data);
            }

            for (int i = 0; i < 8; i++)
            {
                // Each random byte picks a character by taking it modulo 62, for example byte 200
                // gives index 14, which is 'o'.
                result.Append(chars[data[i] % chars.Length]);
            }

            return result.ToString();
        }
        static private string GenerateTimestamp()
        {
            // Seconds since 1970-01-01 UTC, rounded to the nearest whole second by
            // Convert.ToInt64.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }
    }
}
