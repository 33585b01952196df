using System;
using System.Windows.Forms;
using System.Threading;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;


namespace tw2pmr
{
    static class Program
    {
        static Mutex _mutex;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The named mutex is held in a static field so that it stays alive for the whole run,
            // which blocks a second copy of the program.
            _mutex = new Mutex(false, "tw2pmr");
            // A zero timeout returns at once; false means another process already owns the mutex.
            if (!_mutex.WaitOne(0, false))
            {
                MessageBox.Show("既に起動中です。", "tw2pmr");
                return;
            }

            // App.config values go into the static Settings fields and into the current Instance,
            // but the Instance fields are replaced if LoadFromXmlFile later finds a saved file.
            Settings.uri_cal = ConfigurationManager.AppSettings["uri_cal"];
            Settings.uri_cal_auth = ConfigurationManager.AppSettings["uri_cal_auth"];
            Settings.uriTimeline = ConfigurationManager.AppSettings["uri_timeline"];
            Settings.uriSearch = ConfigurationManager.AppSettings["uri_search"];
            Settings.uriLists = ConfigurationManager.AppSettings["uri_lists"];
            Settings.Instance.user = ConfigurationManager.AppSettings["user"];
            Settings.Instance.password = ConfigurationManager.AppSettings["password"];
            Settings.Instance.outputDriveCalendar = ConfigurationManager.AppSettings["output_drive_calendar"];
            if ((Settings.Instance.outputDriveCalendar != null) && (Settings.Instance.outputDriveCalendar.Length > 0))
            {
                // Only the first character is kept as a drive letter, so "D" or "D:\data" both
                // become "D:\".
                Settings.Instance.outputDriveCalendar = Settings.Instance.outputDriveCalendar[0].ToString() + ":\\";
            }
            Settings.Instance.outputFolderCalendar = ConfigurationManager.AppSettings["output_folder_calendar"];
            Settings.Instance.outputDriveSearch = ConfigurationManager.AppSettings["output_drive_search"];
            if ((Settings.Instance.outputDriveSearch != null) && (Settings.Instance.outputDriveSearch.Length > 0))
            {
                Settings.Instance.outputDriveSearch = Settings.Instance.outputDriveSearch[0].ToString() + ":\\";
            }
            Settings.Instance.outputFolderSearch = ConfigurationManager.AppSettings["output_folder_search"];

            // A missing or non-numeric count_per_get, max_file_size or interval_timer makes
            // int.Parse throw, and Main ends before any form is shown.
            Settings.countPerGet = int.Parse(ConfigurationManager.AppSettings["count_per_get"]);
            Settings.prefix = ConfigurationManager.AppSettings["prefix"];
            Settings.suffix = ConfigurationManager.AppSettings["suffix"];
            Settings.separator = ConfigurationManager.AppSettings["separator"];
            Settings.Instance.watchDrive = ConfigurationManager.AppSettings["watch_drive"];
            Settings.Instance.deviceArrivalExe = ConfigurationManager.AppSettings["event_device_arrival"];
            Settings.Instance.exDisplay = ConfigurationManager.AppSettings["ex_display"];
            Settings.Instance.exCommand = ConfigurationManager.AppSettings["ex_command"];
            Settings.maxFileSize = int.Parse(ConfigurationManager.AppSettings["max_file_size"]);
            Settings.Instance.intervalTimer = int.Parse(ConfigurationManager.AppSettings["interval_timer"]);
            string strSaveTimeline = ConfigurationManager.AppSettings["save_timeline"];
            string strUseDisplayTime = ConfigurationManager.AppSettings["use_display_time"];
            // Any non-empty value other than "0" turns the option on; "1", "yes" and even "no" all
            // count as true.
            if ((strUseDisplayTime != null) &&
                (strUseDisplayTime.Length > 0) &&
                (strUseDisplayTime.CompareTo("0") != 0))
            {
                Settings.useDisplayTime = true;
            }

            if (string.IsNullOrEmpty(Settings.Instance.outputDriveCalendar))
            {
                // With no drive configured, the drive of the current directory is used; for
                // example, "C:\work\app" splits into "C:" and becomes "C:\".
                Settings.Instance.outputDriveCalendar =
                     Environment.CurrentDirectory.Split(new char[] { '\\' })[0] + "\\";
            }
            if (string.IsNullOrEmpty(Settings.Instance.outputDriveSearch))
            {
                Settings.Instance.outputDriveSearch =
                     Environment.CurrentDirectory.Split(new char[] { '\\' })[0] + "\\";
            }

            if (!string.IsNullOrEmpty(Settings.Instance.watchDrive) &&
                (Settings.Instance.watchDrive.Length > 0))
            {
                // The drive letter is upper-cased, and "C" is the fallback when none is given.
                Settings.Instance.watchDrive = Settings.Instance.watchDrive.ToUpper();
            }
            else
            {
                Settings.Instance.watchDrive = "C";
            }

            Settings.uriTwitter = ConfigurationManager.AppSettings["uri_twitter"];
            Settings.uriOauthAccess = ConfigurationManager.AppSettings["uri_oauth_access"];
            Settings.uriOauthRequest = ConfigurationManager.AppSettings["uri_oauth_request"];
            Settings.uriOauthAuthorize = ConfigurationManager.AppSettings["uri_oauth_authorize"];
            Settings.proxyServer = ConfigurationManager.AppSettings["proxy_server"];
            Settings.proxyPort = ConfigurationManager.AppSettings["proxy_port"];
            Settings.statusUrl = ConfigurationManager.AppSettings["status_url"];
            // This replaces Settings.Instance with the saved object when setting.config can be
            // read. From here on, Instance values come from that file, or from the app.config
            // values above when no file loads.
            Settings.LoadFromXmlFile();

            // The Evernote command from app.config is used only when the saved settings have none;
            // it is taken relative to the executable's folder, and enOption is set only in this
            // case.
            if (string.IsNullOrEmpty(Settings.Instance.enCommand))
            {
                Settings.Instance.enCommand = Path.Combine(
                    Path.GetDirectoryName(Application.ExecutablePath),
                    ConfigurationManager.AppSettings["evernote_command"]);
                Settings.Instance.enOption = ConfigurationManager.AppSettings["evernote_option"];
            }

            Settings.fileTimeline = ConfigurationManager.AppSettings["file_timeline"];
            Settings.fileList = ConfigurationManager.AppSettings["file_list"];

            int iKeyNo;
            // Each "lang_code_X" key is paired with its "lang_name_X" key by suffix.
            // AppSettings[iKeyNo] reads by position, matching AllKeys[iKeyNo].
            for (iKeyNo = 0; iKeyNo < ConfigurationManager.AppSettings.Count; iKeyNo++)
            {
                if (ConfigurationManager.AppSettings.AllKeys[iKeyNo].StartsWith("lang_code_"))
                {
                    string code = ConfigurationManager.AppSettings[iKeyNo];
                    CodeName langCode = new CodeName();
                    langCode.code = code;
                    string cd = ConfigurationManager.AppSettings.AllKeys[iKeyNo].Substring("lang_code_".Length);
                    langCode.name = ConfigurationManager.AppSettings["lang_name_" + cd];
                    // An entry with a code but no matching name is skipped; an entry with an empty
                    // code is kept even without a name.
                    if (!string.IsNullOrEmpty(langCode.name) ||
                        string.IsNullOrEmpty(langCode.code))
                    {
                        Settings.langList.Add(langCode);
                    }
                }
            }

            Settings.excludeRetweets = ConfigurationManager.AppSettings["exclude_retweets"];
            if (string.IsNullOrEmpty(Settings.excludeRetweets))
            {
                // With no setting, the query term "exclude:retweets" is used.
                Settings.excludeRetweets = "exclude:retweets";
            }

            // Visual styles and text rendering must be set before the first form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FormViewer form = new FormViewer();
            Application.Run(form);
        }

        /// <summary>
        /// フォントの作成
        /// </summary>
        /// <param name="fontName">フォント名</param>
        /// <param name="fontSize">フォントサイズ</param>
        /// <param name="fontBold">太字</param>
        /// <param name="fontItalic">斜体</param>
        /// <returns>作成したフォント</returns>
        public static Font MakeFont(string fontName, int fontSize, bool fontBold, bool fontItalic)
        {
            // Bold and Italic are OR-ed into one FontStyle, so passing both gives Bold|Italic, and
            // passing neither gives Regular; fontSize is taken in points.
            FontStyle style = FontStyle.Regular;
            if (fontBold)
            {
                style |= FontStyle.Bold;
            }
            if (fontItalic)
            {
                style |= FontStyle.Italic;
            }
            return new Font(fontName, fontSize, style);
        }
    }
}
