/*
 * Holds the program's settings as one shared Settings.Instance plus static fields. XmlSerializer
 * saves the instance's public read/write properties and fields to setting.config, while static
 * members are filled from app.config at start-up. Each status type's last ID is marked XmlIgnore
 * and is kept in a separate last_id.csv. Both save methods first copy the old file to a .bak file.
 * LoadFromLastIdFile only updates status types that already exist, so it has to run after the XML
 * load. The other classes are the data items used in those lists, and the JSON shape of a tweet.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace tw2pmr
{
    /// <summary>
    /// プロジェクト設定
    /// </summary>
    public class Settings
    {
        #region メンバー
        /// <summary>
        /// These initial values remain whenever setting.config lacks the matching element, because
        /// the serializer only assigns the elements it finds.
        /// </summary>
        string _watchDrive = "";
        string _deviceArrivalExe = "";
        string _exDisplay = "";
        string _exCommand = "";
        int _intervalTimer = 3;

        /// <summary>
        /// XmlArrayItem gives the element type of each untyped ArrayList, so the serializer can
        /// write and read the StatusType and ExCommand entries.
        /// </summary>
        [XmlArrayItem(typeof(StatusType))]
        public ArrayList statusType;
        [XmlArrayItem(typeof(ExCommand))]
        public ArrayList deviceArrivalCommandList = new ArrayList();
        [XmlArrayItem(typeof(ExCommand))]
        public ArrayList exCommandList = new ArrayList();
        #endregion

        #region 静的
        public static string prefix = "";
        public static string suffix = "";
        public static string uri_cal;
        public static string uri_cal_auth;
        public static string uriLists;
        public static string uriTimeline;
        public static string uriSearch;
        public static string separator;
        public static int countPerGet = 20;
        public static ulong maxStatusId = 0;
        public static ulong[] maxId = new ulong[3];

        public static int maxFileSize = 8000;
        public static bool useDisplayTime = false;
        public static string fileTimeline = "timeline";
        public static string fileList = "list";

        // OAuth
        public static string consumerKey = "YOUR_CONSUMER_KEY";
        public static string consumerSecret = "YOUR_CONSUMER_SECRET";
        public static string uriTwitter;

        public static string uriOauthAccess;
        public static string uriOauthRequest;
        public static string uriOauthAuthorize;
        public static string proxyServer = "";
        public static string proxyPort = "";
        public static string excludeRetweets;
        public static string statusUrl;
        #endregion

        #region 保存
        /// <summary>
        /// The constructor is private, so code outside the class reaches settings only through
        /// Instance.
        /// </summary>
        private Settings()
        {
            statusType = new ArrayList();
        }

        [NonSerialized]
        static Settings _instance;
        /// <summary>
        /// Instance is created on its first read. LoadFromXmlFile replaces it through the setter,
        /// so references taken before the load still point to the old object.
        /// </summary>
        [XmlIgnore]
        public static Settings Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Settings();
                }
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }
        #endregion

        /// <summary>
        /// Returns a folder path that ends with a separator. It starts with the executable's
        /// folder, then tries the per-user application-data path cut just before its
        /// product-version segment; for example, "&lt;base&gt;\tw2pmr\&lt;version&gt;" becomes
        /// "&lt;base&gt;\tw2pmr\".
        /// </summary>
        private static string GetConfigPath()
        {
            string configPath = Application.StartupPath + Path.DirectorySeparatorChar;            // 実行ファイルのパス(exeのあるフォルダ)
            try
            {
                // ユーザーのアプリケーションデータのフォルダと同じ場所に置く
                int pos = Application.LocalUserAppDataPath.IndexOf(Application.ProductVersion);
                // When the version is not in the path, IndexOf gives -1 and Substring throws; the
                // catch keeps the executable-folder fallback.
                configPath = Application.LocalUserAppDataPath.Substring(0, pos);
            }
            catch { }

            return configPath;
        }

        private static string GetSettingPath()
        {
            return GetConfigPath() + @"setting.config";
        }
        #region XML-LASTID
        // XMLファイルの書き込み
        public static void SaveToXmlFile()
        {
            try
            {
                string settingPath = GetSettingPath();
                string filepath = System.IO.Path.GetFullPath(settingPath);
                if (System.IO.File.Exists(filepath))
                {
                    // The backup name drops the extension and adds ".bak", so setting.config is
                    // copied to setting.bak, replacing any older backup.
                    string filepathNew = System.IO.Path.Combine(
                        System.IO.Path.GetDirectoryName(filepath),
                        System.IO.Path.GetFileNameWithoutExtension(filepath));
                    filepathNew += ".bak";
                    System.IO.File.Copy(filepath, filepathNew, true);
                }
                // FileMode.Create empties an existing file before the whole Instance is written to
                // it.
                System.IO.FileStream fs = new System.IO.FileStream(
                    settingPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                System.Xml.Serialization.XmlSerializer xmlserializer =
                    new System.Xml.Serialization.XmlSerializer(typeof(Settings));
                xmlserializer.Serialize(fs, Instance);
                fs.Close();
            }
            catch (Exception ex)
            {
                // Errors from the backup, the file or the serializer reach the caller.
                throw ex;
            }
        }

        // XMLファイルの読み込み
        public static void LoadFromXmlFile()
        {
            try
            {
                string settingPath = GetSettingPath();
                string filepath = Path.GetFullPath(settingPath);

                // Any failure here, such as a missing file or XML that does not match, is
                // swallowed and leaves the current Instance unchanged. Instance is replaced only
                // after a complete deserialization.
                using (FileStream fs = new FileStream(settingPath, FileMode.Open, FileAccess.Read))
                {
                    System.Xml.Serialization.XmlSerializer xmlserializer =
                        new System.Xml.Serialization.XmlSerializer(typeof(Settings));
                    object obj = xmlserializer.Deserialize(fs);
                    fs.Close();
                    Instance = (Settings)obj;
                }
            }
            catch
            {
            }
        }

        private static string GetLastIdPath()
        {
            return GetConfigPath() + @"last_id.csv";
        }

        // CSVファイルの書き込み
        public static void SaveToLastIdFile()
        {
            try
            {
                string lastPath = GetLastIdPath();
                string filepath = System.IO.Path.GetFullPath(lastPath);
                if (System.IO.File.Exists(filepath))
                {
                    string filepathNew = System.IO.Path.Combine(
                        System.IO.Path.GetDirectoryName(filepath),
                        System.IO.Path.GetFileNameWithoutExtension(filepath));
                    filepathNew += ".bak";
                    System.IO.File.Copy(filepath, filepathNew, true);
                }
                // Writes one "name,lastId" line per status type in Shift_JIS, in list order,
                // overwriting last_id.csv after it is copied to last_id.bak.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(
                    lastPath, false, Encoding.GetEncoding("Shift_JIS")))
                {
                    foreach (StatusType statusType in Settings.Instance.statusType)
                    {
                        sw.WriteLine(statusType.name + "," + statusType.lastId);
                    }
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        // CSVファイルの読み込み
        public static void LoadFromLastIdFile()
        {
            try
            {
                string lastPath = GetLastIdPath();
                string filepath = Path.GetFullPath(lastPath);

                // For each line, the first status type whose name equals the text before the comma
                // gets the number after it. Lines naming unknown types are ignored, and with
                // duplicate names only the first type is updated.
                using (StreamReader sr = new StreamReader(
                    lastPath, Encoding.GetEncoding("Shift_JIS")))
                {
                    try
                    {
                        // Any error, such as a line without a comma or a number ulong.Parse
                        // rejects, ends the read; IDs already applied remain, and later lines are
                        // skipped.
                        while (true)
                        {
                            string line = sr.ReadLine();
                            char[] delimiterChars = { ',' };
                            string[] splitStrs = line.Split(delimiterChars);
                            if (splitStrs != null)
                            {
                                foreach (StatusType statusType in Settings.Instance.statusType)
                                {
                                    if (statusType.name.CompareTo(splitStrs[0]) == 0)
                                    {
                                        statusType.lastId = ulong.Parse(splitStrs[1]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch (EndOfStreamException) { }
                    sr.Close();
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 認証方法
        int _auth;
        string _tokenValue;
        string _tokenSecret;
        #endregion
        #region リストボックス
        /// <summary>
        /// Filled in Program.Main from the lang_code_/lang_name_ pairs in app.config; being static,
        /// it is not saved to setting.config.
        /// </summary>
        public static ArrayList langList = new ArrayList();
        #endregion
        #region Evernote
        bool _enEnabled;
        string _enCommand;
        string _enOption;
        string _enUser;
        string _enPassword;
        string _enNotebook;
        string _enTag;
        string _enFontSize;
        #endregion
        #region プロパティ
        string _user;
        string _password;
        string _outputDriveCalendar;
        string _outputFolderCalendar;
        string _outputDriveSearch;
        string _outputFolderSearch;
        string _viewerFontName;
        int _viewerFontSize = 0;
        bool _viewerFontBold = false;
        bool _viewerFontItalic = false;
        bool _viewerVisible = false;
        int _viewerLeft = 0;
        int _viewerTop = 0;
        int _viewerWidth = 0;
        int _viewerHeight = 0;

        /// <summary>
        /// Each public read/write property below is written by XmlSerializer as its own element of
        /// setting.config, and read back into a new Instance on load.
        /// </summary>
        public string user
        {
            get { return _user; }
            set { _user = value; }
        }
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }
        public string outputDriveCalendar
        {
            get { return _outputDriveCalendar; }
            set { _outputDriveCalendar = value; }
        }
        public string outputFolderCalendar
        {
            get { return _outputFolderCalendar; }
            set { _outputFolderCalendar = value; }
        }
        public string outputDriveSearch
        {
            get { return _outputDriveSearch; }
            set { _outputDriveSearch = value; }
        }
        public string outputFolderSearch
        {
            get { return _outputFolderSearch; }
            set { _outputFolderSearch = value; }
        }
        public string watchDrive
        {
            get { return _watchDrive; }
            set { _watchDrive = value; }
        }
        public string deviceArrivalExe
        {
            get { return _deviceArrivalExe; }
            set { _deviceArrivalExe = value; }
        }
        public string exDisplay
        {
            get { return _exDisplay; }
            set { _exDisplay = value; }
        }
        public string exCommand
        {
            get { return _exCommand; }
            set { _exCommand = value; }
        }

        public int intervalTimer
        {
            get { return _intervalTimer; }
            set { _intervalTimer = value; }
        }
        #region OAuth
        public int auth
        {
            get { return _auth; }
            set { _auth = value; }
        }
        public string tokenValue
        {
            get { return _tokenValue; }
            set { _tokenValue = value; }
        }
        public string tokenSecret
        {
            get { return _tokenSecret; }
            set { _tokenSecret = value; }
        }
        #endregion
        #region Evernote
        public bool enEnabled
        {
            get { return _enEnabled; }
            set { _enEnabled = value; }
        }
        public string enCommand
        {
            get { return _enCommand; }
            set { _enCommand = value; }
        }
        public string enOption
        {
            get { return _enOption; }
            set { _enOption = value; }
        }
        public string enUser
        {
            get { return _enUser; }
            set { _enUser = value; }
        }
        public string enPassword
        {
            get { return _enPassword; }
            set { _enPassword = value; }
        }
        public string enNotebook
        {
            get { return _enNotebook; }
            set { _enNotebook = value; }
        }
        public string enTag
        {
            get { return _enTag; }
            set { _enTag = value; }
        }
        public string enFontSize
        {
            get { return _enFontSize; }
            set { _enFontSize = value; }
        }
        #endregion
        #region 以前の表示を復元する
        public string viewerFontName
        {
            get { return _viewerFontName; }
            set { _viewerFontName = value; }
        }
        public int viewerFontSize
        {
            get { return _viewerFontSize; }
            set { _viewerFontSize = value; }
        }
        public bool viewerFontBold
        {
            get { return _viewerFontBold; }
            set { _viewerFontBold = value; }
        }
        public bool viewerFontItalic
        {
            get { return _viewerFontItalic; }
            set { _viewerFontItalic = value; }
        }
        public bool viewerVisible
        {
            get { return _viewerVisible; }
            set { _viewerVisible = value; }
        }
        public int viewerLeft
        {
            get { return _viewerLeft; }
            set { _viewerLeft = value; }
        }
        public int viewerTop
        {
            get { return _viewerTop; }
            set { _viewerTop = value; }
        }
        public int viewerWidth
        {
            get { return _viewerWidth; }
            set { _viewerWidth = value; }
        }
        public int viewerHeight
        {
            get { return _viewerHeight; }
            set { _viewerHeight = value; }
        }
        #endregion
        string _calUser;
        public string calUser
        {
            get { return _calUser; }
            set { _calUser = value; }
        }
        string _encoding;
        public string encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }
        #endregion
    }

    #region リスト比較オブジェクト
    /// <summary>
    /// Describes one source of statuses; type selects which of listUser/listId, searchKey or
    /// userName applies, and name is the key that links it to its line in last_id.csv.
    /// </summary>
    public class StatusType
    {
        public enum TwType
        {
            Timeline,
            List,
            Search,
            User,
        }
        public TwType type = TwType.Search;
        public string listUser = "";
        public string listId = "";
        public string searchKey = "";
        public string userName = "";
        public string name = "";
        public string lang = "";
        public bool minusIncludeRetweets = true;
        public bool outputUrl = true;
        /// <summary>
        /// Excluded from the XML file; it is saved and restored through SaveToLastIdFile and
        /// LoadFromLastIdFile.
        /// </summary>
        [XmlIgnore]
        public ulong lastId;

        /// <summary>
        /// MemberwiseClone copies every field. Since they are all strings, enums, bools or numbers,
        /// changing the clone does not affect the original.
        /// </summary>
        public StatusType Clone()
        {
            return (StatusType)MemberwiseClone();
        }
    }
    #endregion

    #region Tweet
    class Tweet : IComparable
    {
        public string id;
        public string author = "";
        public string screenName = "";
        public string text;
        public string createdAt;
        public DateTime createdDateTime;
        public bool outputUrl;

        /// <summary>
        /// Orders tweets by creation time, oldest first, when sorted; obj must be a Tweet, or the
        /// cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            DateTime d = ((Tweet)obj).createdDateTime;
            return this.createdDateTime.CompareTo(d);
        }
    }
    #endregion

    #region リストボックス
    /// <summary>
    /// One configured external command; watchType says whether watchObject is compared with a drive
    /// or with a label.
    /// </summary>
    public class ExCommand
    {
        public enum WatchType
        {
            Drive,
            Label,
        }
        public bool enabled;
        public WatchType watchType;
        public string watchObject;
        public string displayName;
        public string command;
        public string option;
    }
    #endregion

    #region リストボックス
    public class CodeName
    {
        public string code = "";	// 言語コード
        public string name = "";	// 言語名
    }
    #endregion

    #region Json
    /// <summary>
    /// Data contract for DataContractJsonSerializer; each property maps to the JSON member of the
    /// same name, and id stays a string.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class JsonTweets
    {
        [System.Runtime.Serialization.DataMember]
        public string created_at { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string id { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string text { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string name { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string screen_name { get; set; }
    }
    #endregion
}
