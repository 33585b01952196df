/*
 * Runs either as the FormMain window or as a command-line tool that syncs one checklist text file
 * with one note in an Evernote notebook. Both paths go through syncTodo. It reads the Shift_JIS
 * file with readFile, finds the note whose title matches, and compares the note's update time with
 * the file's write time. If the note is newer, getContent and writeFile replace the file; if the
 * file is newer, makeContent and UpdateNote replace the note. check_mark_on and check_mark_off are
 * loaded from app settings in Main and shared by the parser, the writer and the form's display, so
 * all of them read and write the same marks.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml;

namespace pomentodo
{
    static class Program
    {
        /// <summary>
        /// Main replaces these defaults with the check_mark_on and check_mark_off app settings
        /// before any file is read.
        /// </summary>
        public static string check_mark_on = "■";
        public static string check_mark_off = "□";

        public const string SERVER_URI_DEBUG = "http://sandbox.evernote.com/";
        public const string SERVER_URI = "https://www.evernote.com/";
        private const string CONTENT_HEADER =
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<!DOCTYPE en-note SYSTEM \"http://xml.evernote.com/pub/enml2.dtd\">\n" +
                "<en-note>";
        private const string CONTENT_FOOTER =
                        "</en-note>";
        /// <summary>
        /// The newline after each paragraph is what getContent later treats as the end of an entry.
        /// </summary>
        private const string TODO_FORMAT =
                        "<p><en-todo checked=\"{0}\" />{1}</p>\n";
        private const string TEXT_FORMAT =
                        "<p>{0}</p>\n";

        [STAThread]
        static int Main(string[] args) 
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            check_mark_on = System.Configuration.ConfigurationSettings.AppSettings["check_mark_on"];
            check_mark_off = System.Configuration.ConfigurationSettings.AppSettings["check_mark_off"];
            // With no arguments the form runs and the exit code is 0. Any argument switches to
            // console mode, which uses the production server unless /debug is given.
            if (args.Length == 0)
            {
                Application.Run(new FormMain());
                return 0;
            }

            string serverUri = SERVER_URI;
			
			string fileName=""; 
			string notebookName="";
            string title = "";
			string userName=""; 
			string password=""; 
			string fontSize="";
			
			// tags
			List<string> tagList = new List<string>();
			
			try
			{
				// Switches are matched without regard to case, and unknown arguments are skipped.
				// Each switch that takes a value consumes the next argument by advancing ii, so a
				// switch given last with no value indexes past args and ends in the catch below
				// with exit code -1. /t can be repeated, adding one tag each time.
				for(int ii=0; ii < args.Count(); ii++)
				{
					string strarg = args[ii];
					if( strarg.ToLower().CompareTo("/debug") == 0 )
					{
						serverUri = SERVER_URI_DEBUG;				
					}
					else if( strarg.ToLower().CompareTo("/s") == 0 )
					{
						fileName = args[++ii];
					}
					else if( strarg.ToLower().CompareTo("/n") == 0 )
					{
						notebookName = args[++ii];
					}
                    else if (strarg.ToLower().CompareTo("/i") == 0)
                    {
                        title = args[++ii];
                    }
					else if( strarg.ToLower().CompareTo("/u") == 0 )
					{
						userName = args[++ii];
					}
					else if( strarg.ToLower().CompareTo("/p") == 0 )
					{
						password = args[++ii];
					}
					else if( strarg.ToLower().CompareTo("/t") == 0 )
					{
						tagList.Add(args[++ii]);
					}
					else if( strarg.ToLower().CompareTo("/f") == 0 )
					{
						// Digits 1 to 7 pick a CSS font-size keyword; for example "/f 5" gives
						// "large". Any other value leaves fontSize empty, so syncTodo adds no
						// span.
						string tmp = args[++ii];
						switch(tmp)
						{
							case "1": fontSize="xx-small"; break;
							case "2": fontSize="x-small"; break;
							case "3": fontSize="small"; break;
							case "4": fontSize="medium"; break;
							case "5": fontSize="large"; break;
							case "6": fontSize="x-large"; break;
							case "7": fontSize="xx-large"; break;
							default: fontSize=""; break;
						}
					}
					else if( strarg.ToLower().CompareTo("/?") == 0 )
					{
						Console.WriteLine("usage... pomentodo /s file /u user /p password [/n notebook] [/i title] [/t tag] [/f font_size(1-7)] [/debug]\n");
						Console.Write("Hit Enter key!");
						Console.ReadLine();
						Environment.Exit(0);
						return 0;
					}
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				Console.Write("Hit Enter key!");
				Console.ReadLine();
				Environment.Exit(-1);
				return -1;
			}

			Console.WriteLine("File     : " + fileName );
			Console.WriteLine("Notebook : " + notebookName );
			Console.WriteLine("User     : " + userName );
			Console.WriteLine("" );
		
			// The exit code is syncTodo's result, and the console waits for Enter only when that
			// result is non-zero.
			int rtn = syncTodo(serverUri, fileName, notebookName, title, userName, password, tagList, fontSize);

			if(rtn != 0){
				Console.Write("Hit Enter key!");
				Console.ReadLine();
			}
			Environment.Exit(rtn);
			return rtn;
        }
		/// <summary>
		/// Returns 0 on success, -1 when the file is missing, -2 for a service user error or a
		/// failed read, and -3 for anything else. A failed writeFile lands in -3, because its
		/// IOException is not a FileLoadException.
		/// </summary>
		public static int syncTodo(string serverUri, 
									string fileName, string notebookName, string title,
									string userName, string password,
									List<string> tagList,  string fontSize)
		{
			if (!System.IO.File.Exists(fileName) ){
				Console.WriteLine("file not found" );
				return -1;
			}
			
			List<todo> todoList;

            if (string.IsNullOrEmpty(title))
            {
                title = Path.GetFileName(fileName);
            }
			
			string contentSpanHeader="";
			string contentSpanFooter="";
			
			if(!string.IsNullOrEmpty(fontSize)){
				contentSpanHeader = "<span style=\"font-size: " + fontSize + ";\">";
				contentSpanFooter = "</span>";
			}
			
            // This time and the note's update time are both cut to whole seconds before they are
            // compared, so sub-second differences count as equal. For example, a file written at
            // 10:15:30.700 and a note updated at 10:15:31.200 compare as 10:15:30 against
            // 10:15:31, so the note wins.
            DateTime fileWriteTime = System.IO.File.GetLastWriteTime(fileName);
			
            DateTime writeTime = new System.DateTime(fileWriteTime.Year, fileWriteTime.Month, fileWriteTime.Day,
                                                    fileWriteTime.Hour, fileWriteTime.Minute, fileWriteTime.Second, 0);
            try
            {
				// inside the try, so a file that cannot be read ends in its message, not a crash
				todoList = readFile(fileName);

				EvernoteSharp.StoreFactory factory = new EvernoteSharp.StoreFactory(
                    new Uri(serverUri),
                    "YOUR_CONSUMER_KEY",
                    "YOUR_CONSUMER_SECRET");
                EvernoteSharp.UserStoreWrapper userStore = factory.CreateUserStore();
                if (!userStore.CheckVersion())
                    throw new Exception("Invalid API version");

                userStore.Authenticate(userName, password);

                EvernoteSharp.NoteStoreWrapper noteStore = factory.CreateNoteStore();


                // With no notebook named, the account's default notebook is used by name, so the
                // lookup below still finds it.
                if (string.IsNullOrEmpty(notebookName))
                {
                    Evernote.EDAM.Type.Notebook defaultNotebook;
                    defaultNotebook = noteStore.GetDefaultNotebook();
                    notebookName = defaultNotebook.Name;
                }
                string notebookGuid = "";
                bool isExist = false; 
                var notebooks = noteStore.ListNotebooks();
                foreach(var notebook in notebooks){
                    // Names match without regard to case. Every matching notebook is searched, and
                    // notebookGuid ends up holding the last match.
                    if( notebook.Name.ToLower().CompareTo(notebookName.ToLower()) == 0 )
                    {
                        notebookGuid = notebook.Guid;
                        var filter = new Evernote.EDAM.NoteStore.NoteFilter();
                        filter.NotebookGuid = notebook.Guid;

                        int offset = 0;
                        int pageSize = 10;

                        // Notes are paged ten at a time until a page comes back empty or the
                        // offset reaches the service's note limit. Each note whose title matches
                        // is synced on its own, so several notes with the same title are each
                        // handled.
                        while( offset < Evernote.EDAM.Limits.Constants.EDAM_USER_NOTES_MAX ){
                            var results = noteStore.FindNotes(filter, offset, pageSize);
                            if (results.Notes.Count == 0) {
                                break;
                            }
                            foreach(var match in results.Notes)
                            {
                                if( match.Title.CompareTo(title) == 0 )
                                {
                                    isExist = true;
                                    
                                    // match.Updated counts milliseconds since the Unix epoch in
                                    // UTC. Converting it to local time puts it on the same clock
                                    // as the file's write time.
                                    TimeSpan rcv=TimeSpan.FromMilliseconds(match.Updated);
                                    DateTime srvTime=new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(rcv.TotalMilliseconds).ToLocalTime();
                                    
                                    DateTime updateTime = new DateTime(srvTime.Year, srvTime.Month, srvTime.Day,
			                                                               srvTime.Hour, srvTime.Minute, srvTime.Second, 0);
			                        
			                        if( updateTime.CompareTo(writeTime) > 0 ){
			                        
                                        Console.WriteLine("Evernoteの方が新しい");
			                        
			                            // The note's content replaces the file, and the file is
			                            // stamped with updateTime so that its write time matches
			                            // the note's time to the second.
			                            List<todo> todoEn = getContent( noteStore.GetNoteContent(match.Guid) );
			                            writeFile(fileName, todoEn, updateTime);
			                        			                        
			                        }else
			                        if( updateTime.CompareTo(writeTime) < 0 ){

                                        Console.WriteLine("ファイルの方が新しい");
			                        
			                            Evernote.EDAM.Type.Note modifyNote  = match;
				                        // The note object returned by the search is rewritten in
				                        // place with the file's entries and its Updated field set
				                        // to writeTime, then sent back.
				                        makeContent(ref modifyNote, todoList, tagList, writeTime, contentSpanHeader, contentSpanFooter);
				                        noteStore.UpdateNote(match);
			                        }else{

                                        Console.WriteLine("同じ");
			                        }
                                }
                            }
                            offset += results.Notes.Count;
                        }
                    }
                }

                // This runs when no notebook matched. notebookName is not empty here, because an
                // empty name was already replaced by the default notebook's name, so a notebook of
                // that name is created.
                if( !string.IsNullOrEmpty(notebookName) &&  string.IsNullOrEmpty(notebookGuid) )
                {
                    var newNotebook = new Evernote.EDAM.Type.Notebook();
                    newNotebook.Name = notebookName;

                    var notebook = noteStore.CreateNotebook(newNotebook);
                    notebookGuid = notebook.Guid;
                }

                // No note had the title, so a new one is built from the file, with the current
                // time as both its update time and its creation time.
                if (!isExist)
                {
                    // Create Note
                    Evernote.EDAM.Type.Note note = new Evernote.EDAM.Type.Note();

                    // contents
                    makeContent(ref note, todoList, tagList, System.DateTime.Now, contentSpanHeader, contentSpanFooter);

                    // notebookGuid
                    if( !string.IsNullOrEmpty(notebookGuid) ){
                        note.NotebookGuid = notebookGuid;
                    }

                    // title
                    note.Title = title;
                    note.Created = note.Updated;

                    // create
                    noteStore.CreateNote(note);
                }
            }
            catch (Evernote.EDAM.Error.EDAMUserException ex)
            {
                Console.WriteLine(ex.Message + ":" + ex.ErrorCode + ":" + ex.Parameter);
                return -2;
            }
            catch( FileLoadException ex )
			{
				Console.WriteLine(ex.Message );
				return -2;
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				return -3;
			}
			Console.WriteLine("complete\n");
			return 0;
		}
		/// <summary>
		/// Reads the file in Shift_JIS, one entry per line. An empty line, or a line without a
		/// leading mark, becomes a text entry. A line that starts with the off mark or the on mark,
		/// with the off mark tested first, becomes a check-box entry with the mark cut off; its
		/// Type stays at the default CheckBox. For example, "□buy milk" gives an unchecked entry
		/// with the text "buy milk". Any failure is rethrown as a FileLoadException carrying the
		/// original message, which syncTodo reports as -2.
		/// </summary>
		public static List<todo> readFile(string fileName)
		{
			List<todo> todo = new List<todo>();
			
			try
			{
				using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				{
					var sr = new System.IO.StreamReader(fs, Encoding.GetEncoding("Shift_JIS"));
					var str = "";
					while ((str = sr.ReadLine()) != null)
					{
						todo ent = new todo();
						
						if(str.Length == 0){
							ent.Type = pomentodo.todo.ItemType.TextOnly;
							ent.Text = str;
						}else					
							if (str.Length >= check_mark_off.Length && 
							    str.Substring(0, check_mark_off.Length).CompareTo(check_mark_off) == 0)
							{
								ent.Checked = false;
								ent.Text = str.Substring(check_mark_off.Length);
							}
							else
	                            if (str.Length >= check_mark_on.Length && str.Substring(0, check_mark_on.Length).CompareTo(check_mark_on) == 0)
							{
								ent.Checked = true;
								ent.Text = str.Substring(check_mark_on.Length);
							}else
							{
								ent.Type = pomentodo.todo.ItemType.TextOnly;
								ent.Text = str;
							}
						todo.Add(ent);
					}
					sr.Close();
					fs.Close();
				}
			}
			catch(Exception ex)
			{
				throw new FileLoadException("file read error:" + ex.Message );
			}
			return todo;
		}
		/// <summary>
		/// FileMode.Create truncates an existing file, so the list fully replaces its contents.
		/// Each entry is written as its mark plus its text in Shift_JIS, the reverse of readFile.
		/// The write time is set only after the file is closed, so the writing itself cannot
		/// overwrite it. Failures come back as an IOException.
		/// </summary>
		public static bool writeFile( string fileName, List<todo> todoEn, System.DateTime updateTime )
		{
			try
			{
				using (var fs = new FileStream(fileName, FileMode.Create))
				{
					var sw = new System.IO.StreamWriter(fs, Encoding.GetEncoding("Shift_JIS"));
					
					foreach(todo todo_entry in todoEn){
						string items="";
					
						if(todo_entry.Type==todo.ItemType.CheckBox)
						{
							if(todo_entry.Checked){
								items = Program.check_mark_on;
							}else{
								items = Program.check_mark_off;
							}
						}
						sw.WriteLine(items + todo_entry.Text);
					}
					sw.Close();
					
					fs.Close();
				}
				
				File.SetLastWriteTime( fileName, updateTime );
			}
			catch( Exception ex )
			{
				throw new IOException("file write error:" + ex.Message) ;
			}
			return true;	
		}
		
		private static bool makeContent(ref Evernote.EDAM.Type.Note note, List<todo> todoList, List<string> tagList, System.DateTime updateTime, 
										string contentSpanHeader, string contentSpanFooter)
		{
			note.Content = CONTENT_HEADER;
			note.Content += contentSpanHeader;
			foreach( todo todoSon in todoList )
			{
				if( todoSon.Type == todo.ItemType.CheckBox ){
					note.Content +=  String.Format(TODO_FORMAT,
                                                    todoSon.Checked.ToString().ToLower(),
                                                    HttpUtility.HtmlEncode(todoSon.Text));
				}
				else{
					note.Content +=  String.Format(TEXT_FORMAT,
                                                    HttpUtility.HtmlEncode(todoSon.Text));
				}	
			}		
			note.Content += contentSpanFooter;
			note.Content += CONTENT_FOOTER;
			
			// Tag
			note.TagNames = tagList;
			
			DateTime baseDate = new DateTime(1970, 1, 1);
            TimeSpan ts = updateTime.ToUniversalTime() - baseDate;
            note.Updated = (long)ts.TotalMilliseconds;

			return true;
		}
		private static List<todo> getContent(string xmlString)
		{
			
			List<todo> todoList = new List<todo>();
			
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.ProhibitDtd = false;
			settings.XmlResolver = null;
			
			using (XmlReader r = XmlReader.Create(new StringReader(xmlString), settings))
			{
				string contents="";
				todo ent= null;
				r.ReadToDescendant("en-note");
				while (r.Read()) 
				{	
		        	switch (r.NodeType)
			        {
					    case XmlNodeType.Element:
		                	if( r.Name == "en-todo"){
		                		if( ent != null ){
		                			todoList.Add(ent);
		                		}
		                		ent = new todo();
								ent.Type = todo.ItemType.CheckBox;	
								if( (r.GetAttribute("checked") ?? "").ToLower() == "true" ){
									ent.Checked = true;
									contents += check_mark_on;
								}else{
									ent.Checked = false;
									contents += check_mark_off;
								}
		                	}
		                break;
		                case XmlNodeType.Text:
                            if(( ent == null)){
    							ent = new todo();
    							ent.Type = todo.ItemType.TextOnly;	
                            }
							// a lone no-break space is an empty line; leading ones (an indent) become spaces
							if(r.Value != "\u00a0"){
									ent.Text += r.Value.Replace('\u00a0', ' ');
							}
							contents += r.Value;
						break;
		                case XmlNodeType.Whitespace:
                            if (( ent == null))
                            {
                                ent = new todo();
                                ent.Type = todo.ItemType.TextOnly;
                            }
							    todoList.Add(ent);
							    ent=null;
							    contents += r.Value.Replace("\n","\r\n");
                        break;
		                case XmlNodeType.Attribute:
		                break;
		                case XmlNodeType.ProcessingInstruction:
		                break;
		                case XmlNodeType.Comment:
		                break;
		                case XmlNodeType.SignificantWhitespace:
		                break;
		                case XmlNodeType.EndElement:
		                break;
		                case XmlNodeType.EndEntity:
		                break;
		                case XmlNodeType.XmlDeclaration:
		                	
		                break;
				    }
				}
				// Keeps the last entry when the content does not end in whitespace.
				if( ent != null ){
		   			todoList.Add(ent);
				}
			}
			return todoList;
		}
    }
	/// <summary>
	/// todoClass
	/// </summary>
	public class todo
	{
		public enum ItemType
		{
			CheckBox,	// チェックボックスつき
			TextOnly	// テキストのみ
		}
		/// <summary>
		/// Defaults to CheckBox, the first enum member, which readFile relies on for lines that
		/// start with a mark.
		/// </summary>
		public todo.ItemType	Type;		// アイテムタイプ
		public bool	Checked;		// チェック有無
		public string	Text="";		// 項目文字列
		
		public todo(){}
	}
	/// <summary>
	/// Declares kernel32 entry points for attaching the process to another process's console and
	/// for detaching from the current console.
	/// </summary>
	public class Win32
	{
		[System.Runtime.InteropServices.DllImport("kernel32.dll")]
		public static extern bool AttachConsole(uint dwProcessId);
		
		[System.Runtime.InteropServices.DllImport("kernel32.dll")]
		public static extern bool FreeConsole();
	}
}
