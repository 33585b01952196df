/*
 * Runs a modal settings dialog. formMain_Load copies values from the shared Settings.Instance into
 * the controls. buttonOk_Click validates the controls, writes them back and saves both settings
 * files. Many handlers change Settings.Instance directly while the user works: the auth mode,
 * OAuth tokens, the status, device-arrival and extended-command lists, and the viewer font.
 * buttonCancel_Click reloads both files to throw those changes away. Each list control keeps its
 * rows at the same indexes as its Settings list, and the OAuth handshake spans two clicks that
 * share the consumer and reqToken fields.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OAuthLib;
using System.Security.Cryptography;


namespace tw2pmr
{
	public partial class FormSetting : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created by buttonAccess_Click and reused by buttonOAuth_Click, which must exchange the
		/// PIN through the same consumer that obtained the request token. It stays null until the
		/// connect button has been clicked in this dialog.
		/// </summary>
		Consumer consumer;
		/// <summary>
		/// Request token from the first OAuth step. A PIN typed into textBoxPin only matches the
		/// token obtained by the most recent successful connect click.
		/// </summary>
		RequestToken reqToken;

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		/// <summary>
		/// One dialog is shared by the device-arrival, extended-command and Evernote browse
		/// buttons. Each handler seeds FileName from its own text box, so the dialog opens at the
		/// path already entered.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private DateTimePicker dateTimePickerDate;
        private Label labelFrom;
        private Label labelCalendar;
        private DateTimePicker dateTimePickerTime;
        private Button buttonStart;
        private ComboBox comboBoxDrive;
        private TextBox textBoxFolder;
		private System.Windows.Forms.GroupBox groupBoxCommand;
		private System.Windows.Forms.Button buttonCommand;
		private System.Windows.Forms.Label labelCommand;
		private System.Windows.Forms.Label labelWatch;
        private ComboBox comboBoxWatchDrive;
		private System.Windows.Forms.TextBox textBoxCommand;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxUser;
		private System.Windows.Forms.Label labelUser;
        private Label labelSearch;
        private ComboBox comboBoxDriveSearch;
        private TextBox textBoxFolderSearch;
        private Label labelUnit;
        private Label labelInterval;
        private TextBox textBoxInterval;
        private RadioButton radioButtonBasic;
        private RadioButton radioButtonOAuth;
        private Label label2;
        private Button buttonAccess;
        private Label label1;
        private Button buttonOAuth;
        private TextBox textBoxPin;
        private Label labelMsg;
        private Button buttonAdd;
        /// <summary>
        /// Row i shows GetStatusLine for Settings.Instance.statusType[i]. The add, edit and delete
        /// handlers change both at the same index so the pairing holds.
        /// </summary>
        private ListBox ListBoxStatus;
        private Button buttonEdit;
        private Button buttonDelete;
        private Button buttonAuthCancel;
        private TabPage tabPage4;
        private GroupBox groupBoxExCommand;
        private TextBox textBoxExDisplay;
        private Button buttonExCommand;
        private Label labelExCommand;
        private Label labelExDisplay;
        private TextBox textBoxExCommand;
        /// <summary>
        /// Row i mirrors Settings.Instance.deviceArrivalCommandList[i]. The row check box is that
        /// entry's enabled flag, and every handler finds the entry through the row's Index.
        /// </summary>
        private ListView listViewDeviceArrivalCommand;
        private RadioButton radioButtonWatchLabel;
        private RadioButton radioButtonWatchDrive;
        private Button buttonWatchDelete;
        private Button buttonWatchAdd;
        private TextBox textBoxWatchLabel;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        /// <summary>
        /// Uses the same row-to-entry pairing as the device-arrival view, with
        /// Settings.Instance.exCommandList.
        /// </summary>
        private ListView listViewExCommand;
        private ColumnHeader columnHeaderEx1;
        private ColumnHeader columnHeaderEx2;
        private ColumnHeader columnHeaderEx3;
        private Button buttonExDelete;
        private Button buttonExAdd;
        private Button buttonExUpdate;
        private Button buttonWatchUpdate;
        private Button buttonExUp;
        private Button buttonExDown;
        private Button buttonWatchDown;
        private Button buttonWatchUp;
        private TextBox textBoxOption;
        private Label labelOption;
        private Label labelCaption;
        private TextBox textBoxExOption;
        private Label labelExOption;
        private TabPage tabPage6;
        private Button buttonEnCommand;
        private TextBox textBoxEnCommand;
        private Label labelEnCommand;
        /// <summary>
        /// The item index is the stored font-size digit. Index 0 is the blank entry, meaning no
        /// size, and indexes 1 to 7 stand for "1" to "7".
        /// </summary>
        private ComboBox comboBoxEnFontSize;
        private Label labelEnFontSize;
        private TextBox textBoxEnPassword;
        private Label labelEnPassword;
        private TextBox textBoxEnUser;
        private Label labelEnUser;
        private Panel panelEn;
        private CheckBox checkBoxEnEnabled;
        private TextBox textBoxEnNotebook;
        private Label labelEnNotebook;
        private TextBox textBoxEnOption;
        private Label labelEnOption;
        private TextBox textBoxEnTag;
        private Label labelTag;
        private TabPage tabPageVersion;
        private GroupBox groupBoxProduct;
        private Label labelVerCompany;
        private Label labelVerProduct;
        private LinkLabel linkLabelVerUrl;
        private PictureBox pictureBox1;
        private GroupBox groupBoxVerApplication;
        private ListBox listBoxVerApplication;
        private RadioButton radioButtonCalUser;
        private RadioButton radioButtonCalOAuth;
        private Label labelCalUser;
        private TextBox textBoxCalUser;
        private Button buttonFont;
        private FontDialog fontDialog;
        /// <summary>
        /// Shows the chosen viewer face with its bold and italic flags, but at the label's own
        /// size, so the sample fits whatever point size is stored.
        /// </summary>
        private Label labelFont;
        private Button buttonEnLogin;
        private Label labelEnMessage;
        private Label labelEn;
        private Label labelEncoding;
        private ComboBox comboBoxEncoding;
        private ComboBox comboBoxCalEncoding;
        private Label labelCalEncoding;

		public FormSetting()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// Runs when the dialog opens and fills every tab from Settings.Instance. The viewer-font
		/// defaults further down are written into Settings.Instance itself, not only into controls.
		/// </summary>
		private void formMain_Load(object sender, System.EventArgs e)
		{
            // Stored passwords are decrypted here only for display. buttonOk_Click encrypts them
            // again with a new Cipher before storing.
            Cipher c = new Cipher();
            textBoxUser.Text = Settings.Instance.user;
			textBoxPassword.Text = c.Decrypt(Settings.Instance.password);

            // Each logical drive string, of the form "C:\", is offered in both the calendar and
            // the search drive combos.
            string[] drives = Directory.GetLogicalDrives();
            foreach (string drv in drives)
			{
                comboBoxDrive.Items.Add(drv);
                comboBoxDriveSearch.Items.Add(drv);
                if (string.IsNullOrEmpty(Settings.Instance.outputDriveCalendar) == false)
                {
                    // Only the first character is compared, and the stored value is upper-cased
                    // first, so a stored "d" or "D:\" selects the "D:\" entry. An empty stored
                    // drive leaves the combo text unset.
                    if (drv[0] == Settings.Instance.outputDriveCalendar.ToUpper()[0])
                    {
                        comboBoxDrive.Text = drv;
                    }
                }
                if (string.IsNullOrEmpty(Settings.Instance.outputDriveSearch) == false)
                {
                    if (drv[0] == Settings.Instance.outputDriveSearch.ToUpper()[0])
                    {
                        comboBoxDriveSearch.Text = drv;
                    }
                }
            }

            textBoxFolder.Text = Settings.Instance.outputFolderCalendar;
            textBoxFolderSearch.Text = Settings.Instance.outputFolderSearch;

			// By default the calendar copy starts one month before now. The same value goes to
			// both pickers because buttonStart_Click takes the date from one and the hour and
			// minute from the other.
			DateTime dt = DateTime.Now.AddMonths(-1);
			dateTimePickerDate.Value = dt;
			dateTimePickerTime.Value = dt;

            textBoxInterval.Text = Settings.Instance.intervalTimer.ToString();

			// watch
			{
				string strLabel;
				// Fills the watch combo with the letters A to Z, whatever drives exist now, so a
				// letter can be picked for a device that is not currently attached.
				for (int i = 0; i < 26; i++)
				{
					strLabel = ((char)('A' + i)).ToString();
					comboBoxWatchDrive.Items.Add(strLabel);
				}
                // The stored letter is upper-cased to match the combo items. A value that matches
                // no item simply becomes the combo's free text.
                comboBoxWatchDrive.Text = Settings.Instance.watchDrive.ToUpper();
				textBoxCommand.Text = Settings.Instance.deviceArrivalExe;

                textBoxExDisplay.Text = Settings.Instance.exDisplay;
                textBoxExCommand.Text = Settings.Instance.exCommand;

                // An auth value of 0 selects OAuth, and any other value selects Basic. Setting
                // Checked raises the CheckedChanged handlers, which enable the matching inputs and
                // write auth back into Settings.Instance.
                if (Settings.Instance.auth == 0)
                {
                    radioButtonOAuth.Checked = true;
                    radioButtonBasic.Checked = false;
                }
                else
                {
                    radioButtonOAuth.Checked = false;
                    radioButtonBasic.Checked = true;
                }
                // The authorized message appears only when both stored token parts are non-empty.
                // Otherwise labelMsg keeps its empty designer text.
                if (!string.IsNullOrEmpty(Settings.Instance.tokenSecret) && !string.IsNullOrEmpty(Settings.Instance.tokenValue))
                {
                    labelMsg.Text = "認証済み";
                }

                ListBoxStatus.Items.Clear();
                // Rows are added in list order, so ListBoxStatus index i matches statusType[i].
                // This is the pairing the edit and delete handlers rely on.
                for (int i = 0; i < Settings.Instance.statusType.Count; i++)
                {
                    StatusType st = (StatusType)Settings.Instance.statusType[i];
                    ListBoxStatus.Items.Add(this.GetStatusLine(st));
                }

                listViewDeviceArrivalCommand.Items.Clear();
				if (Settings.Instance.deviceArrivalCommandList != null)
				{
                    // Rows follow list order, so row index equals list index. The fourth column
                    // joins command and option with a space, which is why selection reads them
                    // back from the entry and not from the row.
                    foreach (ExCommand exComand in Settings.Instance.deviceArrivalCommandList)
                    {
                        if (exComand.watchType == ExCommand.WatchType.Drive)
                        {
                            strLabel = "ドライブ";
                        }
                        else
                        {
                            strLabel = "ラベル";
                        }
                        string[] data = new string[4];
                        data[0] = "";
                        data[1] = strLabel;
                        data[2] = exComand.watchObject;
                        data[3] = exComand.command + " " + exComand.option;
                        ListViewItem item = listViewDeviceArrivalCommand.Items.Add(new ListViewItem(data));
                        // Setting Checked raises listViewDeviceArrivalCommand_ItemChecked, which
                        // writes the same flag back to the entry at item.Index. Building the rows
                        // in list order keeps that index valid.
                        item.Checked = exComand.enabled;
					}
				}
                // Leaves the editor in drive mode with Update and Delete disabled. The selection
                // handler enables them once a row is picked.
                radioButtonWatchDrive.Checked = true;
                comboBoxWatchDrive.Enabled = true;
                textBoxWatchLabel.Enabled = false;
                textBoxCommand.Text = "";
                textBoxOption.Text = "";
                buttonWatchUpdate.Enabled = false;
                buttonWatchDelete.Enabled = false;

                // excommand
                listViewExCommand.Items.Clear();
                if (Settings.Instance.exCommandList != null)
                {
                    foreach (ExCommand exComand in Settings.Instance.exCommandList)
                    {
                        string[] data = new string[3];
                        data[0] = "";
                        data[1] = exComand.displayName;
                        data[2] = exComand.command + " " + exComand.option;
                        // As with the device-arrival rows, the ItemChecked handler writes the flag
                        // back to exCommandList at the same index, so rows must be built in list
                        // order.
                        ListViewItem item = listViewExCommand.Items.Add(new ListViewItem(data));
                        item.Checked = exComand.enabled;
                    }
                }
                textBoxExDisplay.Text = "";
                textBoxExCommand.Text = "";
                textBoxExOption.Text = "";
                buttonExUpdate.Enabled = false;
                buttonExDelete.Enabled = false;
            }

            // evernote
            if (Settings.Instance.enEnabled)
            {
                // panelEn follows the check box, so every Evernote input inside it is disabled as
                // a group when Evernote is off.
                checkBoxEnEnabled.Checked = true;
                panelEn.Enabled = true;
            }
            else
            {
                checkBoxEnEnabled.Checked = false;
                panelEn.Enabled = false;
            }

            textBoxEnCommand.Text = Settings.Instance.enCommand;
            textBoxEnOption.Text = Settings.Instance.enOption;
            textBoxEnUser.Text = Settings.Instance.enUser;
            textBoxEnPassword.Text = c.Decrypt(Settings.Instance.enPassword);
            textBoxEnNotebook.Text = Settings.Instance.enNotebook;
            textBoxEnTag.Text = Settings.Instance.enTag;

            // The stored size is a single digit from "1" to "7" and selects the same combo index.
            // Any other value, including empty or null, selects the blank entry at index 0.
            // buttonOk_Click writes the inverse mapping.
            switch (Settings.Instance.enFontSize)
            {
                case "1":
                    comboBoxEnFontSize.SelectedIndex = 1;
                    break;
                case "2":
                    comboBoxEnFontSize.SelectedIndex = 2;
                    break;
                case "3":
                    comboBoxEnFontSize.SelectedIndex = 3;
                    break;
                case "4":
                    comboBoxEnFontSize.SelectedIndex = 4;
                    break;
                case "5":
                    comboBoxEnFontSize.SelectedIndex = 5;
                    break;
                case "6":
                    comboBoxEnFontSize.SelectedIndex = 6;
                    break;
                case "7":
                    comboBoxEnFontSize.SelectedIndex = 7;
                    break;
                default:
                    comboBoxEnFontSize.SelectedIndex = 0;
                    break;
            };

            // font
            if (Settings.Instance.viewerFontSize <= 0)
            {
                // A non-positive stored size is replaced by the tab control's font size cut to an
                // int, for example 9 for a 9pt font. The value goes into Settings.Instance itself.
                Settings.Instance.viewerFontSize = (int)this.tabControl1.Font.Size;
            }
            if (string.IsNullOrEmpty(Settings.Instance.viewerFontName))
            {
                Settings.Instance.viewerFontName = tabControl1.Font.Name;
            }
            // The label keeps its own point size and takes only the stored face, bold and italic.
            // The text beside it reports the stored size instead.
            this.labelFont.Font = Program.MakeFont(Settings.Instance.viewerFontName, (int)labelFont.Font.Size, Settings.Instance.viewerFontBold, Settings.Instance.viewerFontItalic);
            this.labelFont.Text = Settings.Instance.viewerFontName + ", " + Settings.Instance.viewerFontSize.ToString() + "pt";

            // version
            string strVersion = Application.ProductVersion;
            string strName = Application.ProductName;
            // Product name and version come from the application's assembly attributes, not from
            // settings.
            this.labelVerProduct.Text = strName + " " + strVersion;

            this.textBoxCalUser.Text = Settings.Instance.calUser;

            this.comboBoxEncoding.Items.Add("Shift_JIS");
            this.comboBoxEncoding.Items.Add("UTF8");
            this.comboBoxCalEncoding.Items.Add("Shift_JIS");
            this.comboBoxCalEncoding.Items.Add("UTF8");

            // Only the exact string "UTF8" selects UTF8. Any other stored value, including empty,
            // shows Shift_JIS.
            switch (Settings.Instance.encoding)
            {
                case "UTF8":
                    this.comboBoxEncoding.Text = "UTF8";
                    break;
                default:
                    this.comboBoxEncoding.Text = "Shift_JIS";
                    break;
            };

            // The calendar encoding is not read from settings. Each opening of the dialog starts
            // at Shift_JIS, and buttonOk_Click does not store this combo.
            this.comboBoxCalEncoding.Text = "Shift_JIS";
		}

		/// <summary>
		/// Copies one user's posts into per-day text files. It fetches pages, newest first, until a
		/// page is empty or holds a post older than the start moment, then sorts the kept posts and
		/// writes them grouped by day. Any exception, including network, JSON and date-parse
		/// errors, ends in the error box. The controls are re-enabled afterwards on every path.
		/// </summary>
		private void buttonStart_Click(object sender, System.EventArgs e)
		{
            try
            {
                DateTime dt = this.dateTimePickerDate.Value;
                DateTime tt = this.dateTimePickerTime.Value;
                // Builds the start moment from the date picker's day and the time picker's hour
                // and minute, with seconds zero. A date picker on day 5 at 14:30 and a time picker
                // at 08:15 give day 5 at 08:15:00.
                DateTime chk_date = new DateTime(dt.Year, dt.Month, dt.Day, tt.Hour, tt.Minute, 0);
                ulong maxId = 0;
                ulong max_id = 0;

                // Inputs stay disabled during the copy. Each early return below restores them the
                // same way the end of the method does.
                this.buttonStart.Enabled = false;
                this.radioButtonCalOAuth.Enabled = false;
                this.radioButtonCalUser.Enabled = true;
                this.textBoxCalUser.Enabled = false;

                Cursor.Current = Cursors.AppStarting;

                String gotMessage;

                // Drive "D:\" and folder "cal" give "D:\cal". If the folder text is itself rooted,
                // Path.Combine returns it as is and the drive is dropped.
                string calendarFolder = Path.Combine(this.comboBoxDrive.Text, this.textBoxFolder.Text);
                if (Directory.Exists(calendarFolder) == false)
                {
                    MessageBox.Show("カレンダーフォルダがありません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.textBoxFolder.Focus();
                    this.buttonStart.Enabled = true;
                    this.radioButtonCalOAuth.Enabled = true;
                    this.radioButtonCalUser.Enabled = true;
                    if (this.radioButtonCalUser.Checked)
                    {
                        this.textBoxCalUser.Enabled = true;
                    }
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // With the OAuth radio selected, both stored token parts must exist before any
                // request is made.
                if (this.radioButtonCalOAuth.Checked)
                {
                    if (string.IsNullOrEmpty(Settings.Instance.tokenSecret)
                        || string.IsNullOrEmpty(Settings.Instance.tokenValue))
                    {
                        MessageBox.Show("認証されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.buttonStart.Enabled = true;
                        this.radioButtonCalOAuth.Enabled = true;
                        this.radioButtonCalUser.Enabled = true;
                        if (this.radioButtonCalUser.Checked)
                        {
                            this.textBoxCalUser.Enabled = true;
                        }
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                }

                // With the user radio selected, a name is required because it is sent as the
                // screen_name parameter of every request.
                if (this.radioButtonCalUser.Checked && string.IsNullOrEmpty(this.textBoxCalUser.Text))
                {
                    MessageBox.Show("ユーザを指定してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.buttonStart.Enabled = true;
                    this.radioButtonCalOAuth.Enabled = true;
                    this.radioButtonCalUser.Enabled = true;
                    if (this.radioButtonCalUser.Checked)
                    {
                        this.textBoxCalUser.Enabled = true;
                    }
                    Cursor.Current = Cursors.Default;
                    return;
                }

                WebClient objWebClient = new WebClient();

                bool isEnd = false;
                // Kept posts are appended in page order, newest first, so arrList[0] is the newest
                // kept post when the loop ends.
                ArrayList arrList = new ArrayList();

                // Each pass requests one page of up to countPerGet posts. The loop ends only
                // through isEnd: an empty page or a post older than chk_date.
                while (isEnd == false)
                {
                    Stream objStream;
                    try
                    {
                        Cipher c = new Cipher();
                        // The stored tokens are encrypted, so both parts are decrypted again for
                        // each page request.
                        OAuthLib.AccessToken accessToken = new OAuthLib.AccessToken(
                            c.Decrypt(Settings.Instance.tokenValue),
                            c.Decrypt(Settings.Instance.tokenSecret));
                        Consumer con = new Consumer(Settings.consumerKey, Settings.consumerSecret);

                        // OAuthによる認証
                        ArrayList paramsList = new ArrayList();

                        paramsList.Add(new Parameter("count", Settings.countPerGet.ToString()));

                        // max_id stays 0 on the first pass, so the first page starts from the
                        // newest post. Later passes send the stored value, which max_id includes:
                        // after keeping a post with id 1000, max_id holds 999 and the next request
                        // sends 999.
                        if (max_id > 1)
                        {
                            paramsList.Add(new Parameter("max_id", max_id.ToString()));
                        }

                        paramsList.Add(new Parameter("screen_name", textBoxCalUser.Text));

                        // AccessProtectedResource takes an array, so the list is copied in order:
                        // count, the optional max_id, then screen_name.
                        Parameter[] pa = new Parameter[paramsList.Count];
                        for (int i = 0; i < paramsList.Count; i++)
                        {
                            pa[i] = (Parameter)paramsList[i];
                        }

                        // Signs the GET with the access token and returns the response. A failing
                        // request throws into the catch below, which disposes the WebClient and
                        // rethrows to the outer handler.
                        HttpWebResponse resOAuthProtectedResource = con.AccessProtectedResource(
                            accessToken, Settings.uri_cal_auth, "GET", Settings.uriTwitter, pa);
                        objStream = resOAuthProtectedResource.GetResponseStream();
                    }
                    catch (Exception e2)
                    {
                        objWebClient.Dispose();
                        objWebClient = null;
                        throw e2;
                    }

                    StreamReader objStreamReader = new StreamReader(objStream);
                    
                    gotMessage = objStreamReader.ReadToEnd();
                    objStreamReader.Close();

                    // The response body is read as a JSON array with one element per post.
                    JArray statusList = JsonConvert.DeserializeObject<JArray>(gotMessage);

                    int c3 = statusList.Count;

                    if (statusList == null || (statusList.Count == 0))
                    {
                        isEnd = true;
                        break;
                    }

                    foreach (JToken jToken in statusList)
                    {
                        Tweet tw = new Tweet();
                        tw.id = (string)jToken["id"];
                        tw.text = (string)jToken["text"];
                        // The author fields are read only when the user object has child tokens.
                        // Otherwise author and screenName keep their defaults.
                        if (jToken["user"].Count() > 0)
                        {
                            tw.author = (string)jToken["user"]["name"];
                            tw.screenName = (string)jToken["user"]["screen_name"];
                        }

                        string strCreated = (string)jToken["created_at"];
                        // Parses the layout of day name, month name, day, time, offset and year
                        // with invariant names, so English month and day names parse on any
                        // locale. Because the offset is parsed, the result is converted to local
                        // time, and that local date picks the day file below.
                        tw.createdDateTime = DateTime.ParseExact(strCreated,
                            "ddd MMM dd HH:mm:ss K yyyy",
                            DateTimeFormatInfo.InvariantInfo);

                        // Posts arrive newest first, so the first post older than the start moment
                        // ends the whole fetch. That post and the rest of its page are not kept.
                        if (chk_date > tw.createdDateTime)
                        {
                            isEnd = true;
                        }

                        if (maxId != 0)
                        {// for SinceId
                            maxId = ulong.Parse(tw.id);
                        }
                        if (isEnd)
                        {
                            break;
                        }
                        arrList.Add(tw);
                        max_id = ulong.Parse(tw.id) - 1;
                    }
                    if (isEnd)
                    {
                        if (arrList.Count > 0)
                        {
                            // Stores the newest kept post id in the type-level
                            // Settings.maxStatusId. It reaches disk only through SaveToLastIdFile
                            // in buttonOk_Click, and Cancel reloads the old value.
                            Settings.maxStatusId = ulong.Parse(((Tweet)arrList[0]).id);
                        }
                    }
                }
                // The order comes from Tweet's own comparison. The writing loop flushes a file
                // whenever the target name changes, so posts of one day must end up next to each
                // other to land in a single write.
                arrList.Sort();
                // lastdir and lastfile remember the previous post's targets, and textdata collects
                // the text still to be written to lastfile.
                string lastdir = "";
                string lastfile = "";
                string textdata = "";
                string strDisplay = "";
                
                foreach (Tweet tw in arrList)
                {
                    // ディレクトリ
                    string folder = Path.Combine(calendarFolder, string.Format("{0:D4}{1:D2}", tw.createdDateTime.Year, tw.createdDateTime.Month));
                    // There is one folder per month, named by the year and a two-digit month. It
                    // is created only when the month differs from the previous post's.
                    if (folder.CompareTo(lastdir) != 0)
                    {
                        lastdir = folder;
                        if (!Directory.Exists(lastdir))
                            Directory.CreateDirectory(lastdir);
                    }
                    
                    // ファイル
                    string filename = string.Format("{0:D4}{1:D2}{2:D2}.txt", tw.createdDateTime.Year, tw.createdDateTime.Month, tw.createdDateTime.Day);
                    // One file per day inside the month folder: day 5 of month 3 gives
                    // "<year>0305.txt".
                    string fullname = Path.Combine(folder, filename);
                    // When the day changes, the text collected for the previous day is written and
                    // the buffer emptied. On the first post lastfile is still empty, so nothing is
                    // written.
                    if (fullname.CompareTo(lastfile) != 0)
                    {
                        if (lastfile.CompareTo("") != 0)
                        {
                            WriteData(lastfile, textdata, this.comboBoxCalEncoding.Text);
                            textdata = "";
                        }
                    }

                    // データ
                    if (string.IsNullOrEmpty(Settings.separator) == false)
                    {
                        // Each post adds an optional separator, an optional HH:mm time, then CRLF,
                        // the text and CRLF. A post at 9:05 with no separator adds "09:05", CRLF,
                        // the text and CRLF.
                        textdata += Settings.separator;
                    }
                    if (Settings.useDisplayTime)
                    {
                        strDisplay = string.Format("{0:D2}:{1:D2}", tw.createdDateTime.Hour, tw.createdDateTime.Minute);
                        textdata += strDisplay;
                    }
                    textdata += "\r\n" + tw.text + "\r\n";
                    // lastfile is updated only after buffering, so the comparison for the next
                    // post sees this post's file.
                    lastfile = fullname;
                }
                // Writes the buffer for the last day. It is empty when no post was kept, and then
                // no file is touched.
                if (textdata.Length > 0)
                {
                    WriteData(lastfile, textdata, this.comboBoxCalEncoding.Text);
                }
                MessageBox.Show("コピーしました。", "",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("エラー:" + ex.Message, "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached both after the success message and after the error box, so the dialog is
            // always usable again.
            this.buttonStart.Enabled = true;
            this.radioButtonCalOAuth.Enabled = true;
            this.radioButtonCalUser.Enabled = true;
            if (this.radioButtonCalUser.Checked)
            {
                this.textBoxCalUser.Enabled = true;
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Appends fileData to fileName, with optional prefix and suffix lines, unless the file
        /// already contains that exact text. Only the name "UTF8" selects UTF-8, and any other
        /// name, including the combo's Shift_JIS, uses Shift_JIS.
        /// </summary>
        private void WriteData(string fileName, string fileData, string encoding)
        {
            Encoding enc = Encoding.GetEncoding("Shift_JIS");
            switch (encoding)
            {
                case "UTF8":
                    enc = Encoding.UTF8;
                    break;
            };

            // 同一データが存在するか否かのチェック
            if (File.Exists(fileName))
            {
                // Round-tripping through the target encoding turns characters it cannot represent
                // into its replacement characters. strCheck then equals what an earlier write of
                // the same data left in the file, and the containment test can match.
                byte[] utf8bytes = Encoding.UTF8.GetBytes(fileData);
                byte[] sjisbytes = Encoding.Convert(Encoding.UTF8, enc, utf8bytes);
                string strCheck = enc.GetString(sjisbytes);

                // The file is opened only long enough to read its whole text in the same encoding.
                using (FileStream fs = new FileStream(fileName, FileMode.Open))
                {
                    StreamReader sr = new StreamReader(fs, enc);
                    string buf = sr.ReadToEnd();
                    sr.Close();
                    fs.Close();

                    // Skips the append when the whole block is already present, so copying the
                    // same range twice leaves the file unchanged. A block that differs in any
                    // character, for example by one extra post, is appended in full.
                    if (buf.Contains(strCheck))
                        return;
                }
            }

            // Append mode creates the file when it does not exist and otherwise writes after the
            // existing content.
            FileStream fsx = new FileStream(fileName, FileMode.Append);
            StreamWriter sw = new StreamWriter(fsx, enc);
            
            if (string.IsNullOrEmpty(Settings.prefix) == false)
            {
                // WriteLine puts a line break after the prefix. fileData itself already ends each
                // post with CRLF, so the suffix starts on a fresh line.
                sw.WriteLine(Settings.prefix);
            }

            sw.Write(fileData);
            
            if (string.IsNullOrEmpty(Settings.suffix) == false)
            {
                sw.WriteLine(Settings.suffix);
            }

            // Closing the writer flushes its buffered text to the stream. Without it the appended
            // block could be lost.
            sw.Close();
            sw = null;
            fsx.Close();
        }

        /// <summary>
        /// Enables or disables the interval and search-output inputs together as one group.
        /// </summary>
        private void enableSearch(bool isEnabled)
		{
            this.textBoxInterval.Enabled = isEnabled;
            this.comboBoxDriveSearch.Enabled = isEnabled;
            this.textBoxFolderSearch.Enabled = isEnabled;
		}

        /// <summary>
        /// OKボタン
        /// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
            // An empty or non-numeric interval is refused.
            int interval;
            if (!int.TryParse(this.textBoxInterval.Text, out interval))
            {
                MessageBox.Show("更新間隔がありません。", "エラー", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textBoxInterval.Focus();
                return;
            }

            // The Evernote command and notebook are required only while Evernote is enabled. The
            // first empty one gets focus, and returning keeps the dialog open with nothing stored.
            if (this.checkBoxEnEnabled.Checked)
            {
                if (string.IsNullOrEmpty(this.textBoxEnCommand.Text))
                {
                    this.textBoxEnCommand.Focus();
                    MessageBox.Show("Evernoteコマンドがありません。", "エラー",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (string.IsNullOrEmpty(this.textBoxEnNotebook.Text))
                {
                    this.textBoxEnNotebook.Focus();
                    MessageBox.Show("Evernoteノートブックがありません。", "エラー",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // Both passwords are stored encrypted. The rest of the copying is plain text from the
            // controls into Settings.Instance.
            Cipher c = new Cipher();
			Settings.Instance.user = this.textBoxUser.Text;
			Settings.Instance.password = c.Encrypt(this.textBoxPassword.Text);

            Settings.Instance.outputDriveCalendar = this.comboBoxDrive.Text;
            Settings.Instance.outputFolderCalendar = this.textBoxFolder.Text;
            Settings.Instance.outputDriveSearch = this.comboBoxDriveSearch.Text;
            Settings.Instance.outputFolderSearch = this.textBoxFolderSearch.Text;

            Settings.Instance.watchDrive = this.comboBoxWatchDrive.Text;
            Settings.Instance.deviceArrivalExe = this.textBoxCommand.Text;

            Settings.Instance.exDisplay = this.textBoxExDisplay.Text;
            Settings.Instance.exCommand = this.textBoxExCommand.Text;

            // The parsed value is stored as is. TryParse also accepts signed values such as "-1",
            // which pass the check above.
            Settings.Instance.intervalTimer = interval;

            Settings.Instance.enEnabled = this.checkBoxEnEnabled.Checked;
            Settings.Instance.enCommand = this.textBoxEnCommand.Text;
            Settings.Instance.enOption = this.textBoxEnOption.Text;
            Settings.Instance.enUser = this.textBoxEnUser.Text;
            Settings.Instance.enPassword = c.Encrypt(this.textBoxEnPassword.Text);
            Settings.Instance.enNotebook = this.textBoxEnNotebook.Text;
            Settings.Instance.enTag = this.textBoxEnTag.Text;
            // This is the inverse of the load mapping: index 3 gives the character '0' + 3, which
            // is "3". Index 0, the blank entry, stores an empty string.
            if (this.comboBoxEnFontSize.SelectedIndex > 0)
            {
                Settings.Instance.enFontSize = Convert.ToChar('0' + this.comboBoxEnFontSize.SelectedIndex).ToString();
            }
            else
            {
                Settings.Instance.enFontSize = "";
            }

            Settings.Instance.calUser = this.textBoxCalUser.Text;
            Settings.Instance.encoding = this.comboBoxEncoding.Text;

            // DialogResult becomes OK only after both files save. If either save throws, the
            // message is shown and the return keeps the dialog open.
            try
			{
				Settings.SaveToXmlFile();
				Settings.SaveToLastIdFile();
                this.DialogResult = DialogResult.OK;
			}
			catch(Exception ex)
			{
				MessageBox.Show("設定を保存出来ませんでした。\n" + ex.Message,
					"エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			this.Close();
		}

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Reloading both files discards edits written straight into Settings.Instance while
			// the dialog was open, such as the auth mode, tokens, the three lists and the viewer
			// font, because those handlers do not wait for OK.
			Settings.LoadFromXmlFile();
			Settings.LoadFromLastIdFile();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
		}

        /// <summary>
        /// 起動コマンドボタン
        /// </summary>
        private void buttonCommand_Click(object sender, System.EventArgs e)
		{
			// The chosen path replaces the command text only when the dialog returns OK.
			// Cancelling leaves the text unchanged.
			this.openFileDialog.FileName = this.textBoxCommand.Text;
			if (this.openFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textBoxCommand.Text = this.openFileDialog.FileName;
			}
		}

        /// <summary>
        /// 拡張コマンドボタン
        /// </summary>
        private void buttonExCommand_Click(object sender, System.EventArgs e)
        {
            this.openFileDialog.FileName = this.textBoxExCommand.Text;
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxExCommand.Text = this.openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Changing the radios writes Settings.Instance.auth at once: 0 here for OAuth, 1 below for
        /// Basic. Only the handler of the newly checked button acts, because each one tests its own
        /// Checked.
        /// </summary>
        private void radioButtonOAuth_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonOAuth.Checked)
            {
                buttonAccess.Enabled = true;
                textBoxPin.Enabled = true;
                buttonOAuth.Enabled = true;
                textBoxUser.Enabled = false;
                textBoxPassword.Enabled = false;
                Settings.Instance.auth = 0;
            }
        }

        private void radioButtonBasic_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonBasic.Checked)
            {
                buttonAccess.Enabled = false;
                textBoxPin.Enabled = false;
                buttonOAuth.Enabled = false;
                textBoxUser.Enabled = true;
                textBoxPassword.Enabled = true;
                Settings.Instance.auth = 1;
            }
        }

        private void buttonAccess_Click(object sender, EventArgs e)
        {
            try
            {
                consumer = new Consumer(Settings.consumerKey, Settings.consumerSecret);
                if (string.IsNullOrEmpty(Settings.proxyServer) == false)
                {
                    WebProxy proxy = new WebProxy("http://" + Settings.proxyServer + ":" + Settings.proxyPort + "/");
                    consumer.Proxy = proxy;
                }
                reqToken = consumer.ObtainUnauthorizedRequestToken(Settings.uriOauthRequest, Settings.uriTwitter);

                // The authorization URL is opened through the shell in the default browser. The
                // user then reads the PIN there and enters it for step two.
                System.Diagnostics.Process.Start(
                    Consumer.BuildUserAuthorizationURL(Settings.uriOauthAuthorize, reqToken)
                    );
            }
            catch (Exception ex)
            {
                // Failures appear in labelMsg. A failed token request leaves reqToken at its
                // previous value.
                this.labelMsg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Second OAuth step, which needs buttonAccess_Click to have run first in this dialog
        /// because consumer and reqToken come from it. Without that, consumer is null and the
        /// resulting exception message lands in labelMsg. The tokens go into Settings.Instance at
        /// once, encrypted, and reach disk only through OK.
        /// </summary>
        private void buttonOAuth_Click(object sender, EventArgs e)
        {
            try
            {
                Cipher c = new Cipher();
                // The PIN is trimmed so that spaces pasted around it do not reach the token
                // request.
                AccessToken accToken = consumer.RequestAccessToken(
                    this.textBoxPin.Text.Trim(), reqToken, Settings.uriOauthAccess, Settings.uriTwitter);
                Settings.Instance.tokenValue = c.Encrypt(accToken.TokenValue);
                Settings.Instance.tokenSecret = c.Encrypt(accToken.TokenSecret);
                this.labelMsg.Text = "認証済み";
            }
            catch (Exception ex)
            {
                this.labelMsg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Clears the tokens in memory only. OK persists the cleared state, while Cancel reloads
        /// the stored tokens.
        /// </summary>
        private void buttonAuthCancel_Click(object sender, EventArgs e)
        {
            Settings.Instance.tokenValue = "";
            Settings.Instance.tokenSecret = "";
            this.labelMsg.Text = "未認証";
        }

        /// <summary>
        /// Builds the one-line text shown for each status source. A type outside the four cases
        /// gives an empty string.
        /// </summary>
        private string GetStatusLine(StatusType st)
        {
            string strLine = "";
            switch (st.type)
            {
                case StatusType.TwType.Timeline:
                    strLine = "タイムライン";
                    break;
                case StatusType.TwType.List:
                    strLine = "リスト @" + st.listUser + "/" + st.listId;
                    break;
                case StatusType.TwType.Search:
                    strLine = "検索 " + st.name + "(" + st.searchKey + ")";
                    break;
                case StatusType.TwType.User:
                    strLine = "ユーザ " + st.userName;
                    break;
            }
            return strLine;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // FormType edits a fresh StatusType. Any result other than Cancel counts as accepted,
            // and ft.Setting is appended to both the list and the list box so their indexes stay
            // aligned.
            FormType ft = new FormType(new StatusType());
            ft.IsAdd = true;
            if (ft.ShowDialog() != DialogResult.Cancel)
            {
                Settings.Instance.statusType.Add(ft.Setting);

                this.ListBoxStatus.Items.Add(GetStatusLine(ft.Setting));
            }
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // Also wired to the list box's double-click. With no selection it returns before
            // opening FormType.
            int index = this.ListBoxStatus.SelectedIndex;
            if (index < 0)
                return;
            FormType ft = new FormType((StatusType)Settings.Instance.statusType[index]);
            if (ft.ShowDialog() != DialogResult.Cancel)
            {
                // The entry and the row are replaced at the same index, keeping the pairing.
                Settings.Instance.statusType[index] = ft.Setting;
                this.ListBoxStatus.Items[index] = GetStatusLine(ft.Setting);
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            int index = this.ListBoxStatus.SelectedIndex;
            // Removal uses the current selection index for both statusType and the list box, then
            // clears the selection and disables Edit and Delete until the next selection.
            FormType ft = new FormType((StatusType)Settings.Instance.statusType[index]);
            if (MessageBox.Show("削除します。よろしいですか?", "削除", MessageBoxButtons.YesNo)
                == DialogResult.Yes)
            {
                Settings.Instance.statusType.RemoveAt(index);

                this.ListBoxStatus.Items.RemoveAt(index);
                this.ListBoxStatus.SelectedIndex = -1;
                this.buttonEdit.Enabled = false;
                this.buttonDelete.Enabled = false;
            }
        }

        private void ListBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler only enables the buttons. Disabling happens after a delete.
            if (this.ListBoxStatus.SelectedIndex >= 0)
            {
                this.buttonEdit.Enabled = true;
                this.buttonDelete.Enabled = true;
            }
        }

        /// <summary>
        /// Loads the selected row into the editor. Command and option come from the settings entry,
        /// since the fourth column joins them with a space and cannot be split back apart. The
        /// watch type and target come from the row's columns.
        /// </summary>
        private void listViewDeviceArrivalCommand_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listViewDeviceArrivalCommand.SelectedItems.Count < 1)
            {
                return;
            }
            ListViewItem.ListViewSubItemCollection subItems = this.listViewDeviceArrivalCommand.SelectedItems[0].SubItems;

            ExCommand exCommand = (ExCommand)(Settings.Instance.deviceArrivalCommandList[this.listViewDeviceArrivalCommand.SelectedIndices[0]]);

            textBoxCommand.Text = exCommand.command;
            textBoxOption.Text = exCommand.option;

            if (subItems[1].Text.CompareTo("ドライブ") == 0)
            {
                this.radioButtonWatchDrive.Checked = true;
                // In drive mode only the first character of the target goes into the combo, so
                // "E:\" shows as "E".
                comboBoxWatchDrive.Text = subItems[2].Text.Substring(0, 1);
                textBoxWatchLabel.Text = "";
                comboBoxWatchDrive.Enabled = true;
                textBoxWatchLabel.Enabled = false;
            }
            else
            {
                this.radioButtonWatchLabel.Checked = true;
                textBoxWatchLabel.Text = subItems[2].Text;
                comboBoxWatchDrive.Text = "";
                comboBoxWatchDrive.Enabled = false;
                textBoxWatchLabel.Enabled = true;
            }

            this.buttonWatchUpdate.Enabled = true;
            this.buttonWatchDelete.Enabled = true;
        }

        private void buttonWatchAdd_Click(object sender, EventArgs e)
        {
            // Builds a new, enabled entry from the editor. The target is the drive combo text or
            // the label text, depending on which radio is checked.
            ExCommand exCommand = new ExCommand();

            if (this.radioButtonWatchDrive.Checked)
            {
                exCommand.watchType = ExCommand.WatchType.Drive;
                exCommand.watchObject = this.comboBoxWatchDrive.Text;
            }
            else
            {
                exCommand.watchType = ExCommand.WatchType.Label;
                exCommand.watchObject = this.textBoxWatchLabel.Text;
            }
            exCommand.enabled = true;
            exCommand.command = this.textBoxCommand.Text;
            exCommand.option = this.textBoxOption.Text;

            string strtype;
            if (exCommand.watchType == ExCommand.WatchType.Drive)
            {
                strtype = "ドライブ";
            }
            else
            {
                strtype = "ラベル";
            }
            string[] data = new string[4];
            data[0] = "";
            data[1] = strtype;
            data[2] = exCommand.watchObject;
            data[3] = exCommand.command + " " + exCommand.option;

            // The entry goes into the settings list before the row is added. The ItemChecked event
            // raised by item.Checked then finds an entry at the row's index.
            Settings.Instance.deviceArrivalCommandList.Add(exCommand);

            ListViewItem item = this.listViewDeviceArrivalCommand.Items.Add(new ListViewItem(data));
            item.Checked = true;
        }

        /// <summary>
        /// Rewrites the selected row and the entry at the same index from the editor. The entry is
        /// changed in place, so the list order stays the same.
        /// </summary>
        private void buttonWatchUpdate_Click(object sender, EventArgs e)
        {
            if (this.listViewDeviceArrivalCommand.SelectedItems.Count < 1)
            {
                return;
            }
            ListViewItem item = this.listViewDeviceArrivalCommand.SelectedItems[0];
            ListViewItem.ListViewSubItemCollection subItems = this.listViewDeviceArrivalCommand.SelectedItems[0].SubItems;

            ExCommand exCommand = (ExCommand)(Settings.Instance.deviceArrivalCommandList[item.Index]);
            if (this.radioButtonWatchDrive.Checked)
            {
                subItems[1].Text = "ドライブ";
                subItems[2].Text = this.comboBoxWatchDrive.Text;
                exCommand.watchType = ExCommand.WatchType.Drive;
                exCommand.watchObject = this.comboBoxWatchDrive.Text;
            }
            else
            {
                subItems[1].Text = "ラベル";
                subItems[2].Text = this.textBoxWatchLabel.Text;
                exCommand.watchType = ExCommand.WatchType.Label;
                exCommand.watchObject = this.textBoxWatchLabel.Text;
            }

            subItems[3].Text = this.textBoxCommand.Text + " " + this.textBoxOption.Text;
            exCommand.command = this.textBoxCommand.Text;
            exCommand.option = this.textBoxOption.Text;

            this.listViewDeviceArrivalCommand.Focus();
        }

        private void buttonWatchDelete_Click(object sender, EventArgs e)
        {
            if (this.listViewDeviceArrivalCommand.SelectedItems.Count < 1)
            {
                return;
            }
            ListViewItem item = this.listViewDeviceArrivalCommand.SelectedItems[0];

            // The settings entry is removed before the row, both found through the row's Index.
            // Then the editor is cleared and Update and Delete are disabled.
            Settings.Instance.deviceArrivalCommandList.Remove(Settings.Instance.deviceArrivalCommandList[item.Index]); ;

            item.Remove();

            this.textBoxWatchLabel.Text = "";
            this.textBoxCommand.Text = "";
            this.textBoxOption.Text = "";
            this.buttonWatchUpdate.Enabled = false;
            this.buttonWatchDelete.Enabled = false;
        }

        private void radioButtonDrive_CheckedChanged(object sender, EventArgs e)
        {
            this.comboBoxWatchDrive.Enabled = true;
            this.textBoxWatchLabel.Enabled = false;
        }

        private void radioButtonLabel_CheckedChanged(object sender, EventArgs e)
        {
            this.comboBoxWatchDrive.Enabled = false;
            this.textBoxWatchLabel.Enabled = true;
        }

        /// <summary>
        /// Keeps the entry's enabled flag in step with the row's check box. It also runs when rows
        /// are checked during load and add, so an entry must already exist at that index.
        /// </summary>
        private void listViewDeviceArrivalCommand_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ExCommand exCommand = (ExCommand)(Settings.Instance.deviceArrivalCommandList[e.Item.Index]);
            exCommand.enabled = e.Item.Checked;
        }

        private void buttonExAdd_Click(object sender, EventArgs e)
        {
            // Display names must be unique. CompareTo is a culture-sensitive comparison, and an
            // equal result stops the add with focus on the name box.
            foreach (ExCommand exCommand in Settings.Instance.exCommandList)
            {
                if (exCommand.displayName.CompareTo(this.textBoxExDisplay.Text) == 0)
                {
                    MessageBox.Show("表示名が既に存在しています。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxExDisplay.Focus();
                    return;
                }
            }

            ExCommand exCommand2 = new ExCommand();
            exCommand2.enabled = true;
            exCommand2.displayName = this.textBoxExDisplay.Text;
            exCommand2.command = this.textBoxExCommand.Text;
            exCommand2.option = this.textBoxExOption.Text;

            string[] data = new string[3];
            data[0] = "";
            data[1] = exCommand2.displayName;
            data[2] = exCommand2.command + " " + exCommand2.option;

            Settings.Instance.exCommandList.Add(exCommand2);

            // As in the device-arrival add, the entry is added to the list before the row so that
            // the ItemChecked handler finds it.
            ListViewItem item = this.listViewExCommand.Items.Add(new ListViewItem(data));
            item.Checked = true;
        }

        private void buttonExUpdate_Click(object sender, EventArgs e)
        {
            if (this.listViewExCommand.SelectedItems.Count < 1)
            {
                return;
            }
            ListViewItem item = this.listViewExCommand.SelectedItems[0];

            // Applies the same uniqueness rule as add, but skips the selected entry itself through
            // Equals, so keeping an entry's own name passes.
            foreach (ExCommand exCommand in Settings.Instance.exCommandList)
            {
                if (exCommand.displayName.CompareTo(this.textBoxExDisplay.Text) == 0
                    && exCommand.Equals(Settings.Instance.exCommandList[item.Index]) == false)
                {
                    MessageBox.Show("表示名が既に存在しています。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxExDisplay.Focus();
                    return;
                }
            }

            ListViewItem.ListViewSubItemCollection subItems = this.listViewExCommand.SelectedItems[0].SubItems;
            subItems[1].Text = this.textBoxExDisplay.Text;
            subItems[2].Text = this.textBoxExCommand.Text + " " + this.textBoxExOption.Text;

            // Changes the selected entry in place at the row's index, matching the row text just
            // set.
            ExCommand exCommand2 = (ExCommand)(Settings.Instance.exCommandList[item.Index]);
            exCommand2.displayName = this.textBoxExDisplay.Text;
            exCommand2.command = this.textBoxExCommand.Text;
            exCommand2.option = this.textBoxExOption.Text;

            this.listViewExCommand.Focus();
        }

        private void buttonExDelete_Click(object sender, EventArgs e)
        {
            if (this.listViewExCommand.SelectedItems.Count < 1)
            {
                return;
            }
            ListViewItem item = this.listViewExCommand.SelectedItems[0];

            // The entry is removed at the row's index before the row itself. The editor is then
            // cleared and Update and Delete disabled.
            Settings.Instance.exCommandList.Remove(Settings.Instance.exCommandList[item.Index]);

            item.Remove();

            this.textBoxExDisplay.Text = "";
            this.textBoxExCommand.Text = "";
            this.textBoxExOption.Text = "";
            this.buttonExUpdate.Enabled = false;
            this.buttonExDelete.Enabled = false;

        }

        private void listViewExCommand_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Mirrors the row check box into the entry's enabled flag at the same index, as the
            // device-arrival handler does.
            ExCommand exCommand = (ExCommand)(Settings.Instance.exCommandList[e.Item.Index]);
            exCommand.enabled = e.Item.Checked;
        }

        private void listViewExCommand_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listViewExCommand.SelectedItems.Count < 1)
            {
                return;
            }
            // The display name comes from the row, while command and option come from the entry,
            // since the row joins them with a space.
            ListViewItem.ListViewSubItemCollection subItems = this.listViewExCommand.SelectedItems[0].SubItems;
            textBoxExDisplay.Text = subItems[1].Text;

            ExCommand exCommand = (ExCommand)(Settings.Instance.exCommandList[this.listViewExCommand.SelectedIndices[0]]);

            textBoxExCommand.Text = exCommand.command;
            textBoxExOption.Text = exCommand.option;

            this.buttonExUpdate.Enabled = true;
            this.buttonExDelete.Enabled = true;
        }

        private void tabPage4_Enter(object sender, EventArgs e)
        {
            // Entering the tab disables Update and Delete until the selection handler runs again
            // for a row.
            this.buttonExUpdate.Enabled = false;
            this.buttonExDelete.Enabled = false;
        }

        private void tabPage3_Enter(object sender, EventArgs e)
        {
            // Same reset for the device-arrival tab.
            this.buttonWatchUpdate.Enabled = false;
            this.buttonWatchDelete.Enabled = false;
        }

        /// <summary>
        /// Moves the selected command one place up by removing it from both lists and reinserting
        /// it at the old index minus one. Index 2 moves to 1, and the top row clamps to 0 and is
        /// reinserted where it was.
        /// </summary>
        private void buttonExUp_Click(object sender, EventArgs e)
        {
            if (this.listViewExCommand.SelectedItems.Count < 1)
            {
                return;
            }
            ListViewItem item = this.listViewExCommand.SelectedItems[0];
            int oldIndex = item.Index;
            int newIndex = item.Index;

            newIndex--;
            if (newIndex < 0) newIndex = 0;

            ExCommand exCommand = (ExCommand)(Settings.Instance.exCommandList[oldIndex]);
            Settings.Instance.exCommandList.Remove(Settings.Instance.exCommandList[oldIndex]);
            this.listViewExCommand.Items.RemoveAt(oldIndex);

            // The settings list is updated before the row is reinserted, so any ItemChecked raised
            // by the insert finds a matching entry. The same ListViewItem object is reinserted,
            // keeping its text.
            Settings.Instance.exCommandList.Insert(newIndex, exCommand);
            this.listViewExCommand.Items.Insert(newIndex, item);

            this.listViewExCommand.Focus();
        }

        /// <summary>
        /// Moves the selected command down. The row is removed first, so Items.Count is already one
        /// less when compared. With 3 rows, row 1 gets newIndex 2 against a count of 2 and is
        /// appended last. The last row, at 2, gets 3 and is also appended, so it stays last.
        /// </summary>
        private void buttonExDown_Click(object sender, EventArgs e)
        {
            if (this.listViewExCommand.SelectedItems.Count < 1)
            {
                return;
            }
            ListViewItem item = this.listViewExCommand.SelectedItems[0];
            int oldIndex = item.Index;
            int newIndex = item.Index + 1;

            ExCommand exCommand = (ExCommand)(Settings.Instance.exCommandList[oldIndex]);
            this.listViewExCommand.Items.RemoveAt(oldIndex);
            Settings.Instance.exCommandList.Remove(Settings.Instance.exCommandList[oldIndex]);

            if (newIndex >= this.listViewExCommand.Items.Count)
            {
                Settings.Instance.exCommandList.Add(exCommand);
                this.listViewExCommand.Items.Add(item);
            }
            else
            {
                Settings.Instance.exCommandList.Insert(newIndex, exCommand);
                this.listViewExCommand.Items.Insert(newIndex, item);
            }
            this.listViewExCommand.Focus();
        }

        /// <summary>
        /// This is the same upward move as the extended-command list, applied to the device-arrival
        /// list and its settings entries.
        /// </summary>
        private void buttonWatchUp_Click(object sender, EventArgs e)
        {
            if (this.listViewDeviceArrivalCommand.SelectedItems.Count < 1)
            {
                return;
            }
            ListViewItem item = this.listViewDeviceArrivalCommand.SelectedItems[0];
            int oldIndex = item.Index;
            int newIndex = item.Index;

            newIndex--;
            if (newIndex < 0) newIndex = 0;

            ExCommand exCommand = (ExCommand)(Settings.Instance.deviceArrivalCommandList[oldIndex]);
            Settings.Instance.deviceArrivalCommandList.Remove(Settings.Instance.deviceArrivalCommandList[oldIndex]);
            this.listViewDeviceArrivalCommand.Items.RemoveAt(oldIndex);

            Settings.Instance.deviceArrivalCommandList.Insert(newIndex, exCommand);
            this.listViewDeviceArrivalCommand.Items.Insert(newIndex, item);

            this.listViewDeviceArrivalCommand.Focus();
        }

        /// <summary>
        /// This is the same downward move, applied to the device-arrival list. The row is again
        /// removed before the count is compared.
        /// </summary>
        private void buttonWatchDown_Click(object sender, EventArgs e)
        {
            if (this.listViewDeviceArrivalCommand.SelectedItems.Count < 1)
            {
                return;
            }
            ListViewItem item = this.listViewDeviceArrivalCommand.SelectedItems[0];
            int oldIndex = item.Index;
            int newIndex = item.Index + 1;

            ExCommand exCommand = (ExCommand)(Settings.Instance.deviceArrivalCommandList[oldIndex]);
            this.listViewDeviceArrivalCommand.Items.RemoveAt(oldIndex);
            Settings.Instance.deviceArrivalCommandList.Remove(Settings.Instance.deviceArrivalCommandList[oldIndex]);

            if (newIndex >= this.listViewDeviceArrivalCommand.Items.Count)
            {
                Settings.Instance.deviceArrivalCommandList.Add(exCommand);
                this.listViewDeviceArrivalCommand.Items.Add(item);
            }
            else
            {
                Settings.Instance.deviceArrivalCommandList.Insert(newIndex, exCommand);
                this.listViewDeviceArrivalCommand.Items.Insert(newIndex, item);
            }
            this.listViewDeviceArrivalCommand.Focus();
        }

        private void buttonEnCommand_Click(object sender, EventArgs e)
        {
            this.openFileDialog.FileName = this.textBoxEnCommand.Text;
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxEnCommand.Text = this.openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Enabling or disabling the panel enables or disables every Evernote input inside it at
        /// once.
        /// </summary>
        private void checkBoxEnEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxEnEnabled.Checked)
            {
                panelEn.Enabled = true;
            }
            else
            {
                panelEn.Enabled = false;
            }
        }

        private void linkLabelVerUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the link text through the shell, which hands it to the default browser.
            Process.Start(this.linkLabelVerUrl.Text);
        }

        /// <summary>
        /// Rebuilt each time the tab is entered. The first line is the Evernote command, followed
        /// by each device-arrival command and then each extended command, in list order. Repeated
        /// paths are listed repeatedly.
        /// </summary>
        private void tabPageVersion_Enter(object sender, EventArgs e)
        {
            this.listBoxVerApplication.Items.Clear();
            this.listBoxVerApplication.Items.Add(Settings.Instance.enCommand);
            foreach (ExCommand exCommand in Settings.Instance.deviceArrivalCommandList)
            {
                this.listBoxVerApplication.Items.Add(exCommand.command);
            }

            foreach (ExCommand exCommand in Settings.Instance.exCommandList)
            {
                this.listBoxVerApplication.Items.Add(exCommand.command);
            }
        }

        private void radioButtonCalOAuth_CheckedChanged(object sender, EventArgs e)
        {
            // Both calendar radio handlers test radioButtonCalUser, so either one firing gives the
            // same result: the user box is enabled and focused only when the user radio is
            // checked.
            if (this.radioButtonCalUser.Checked)
            {
                this.textBoxCalUser.Enabled = true;
                this.textBoxCalUser.Focus();
            }
            else
            {
                this.textBoxCalUser.Enabled = false;
            }
        }

        private void radioButtonCalUser_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonCalUser.Checked)
            {
                this.textBoxCalUser.Enabled = true;
                this.textBoxCalUser.Focus();
            }
            else
            {
                this.textBoxCalUser.Enabled = false;
            }
        }

        private void buttonFont_Click(object sender, EventArgs e)
        {
            // The dialog opens on the stored viewer font. On OK the size is rounded half up and
            // stored, so 10.5 becomes 11 and 10.4 becomes 10.
            Font f = Program.MakeFont(Settings.Instance.viewerFontName,
                                      Settings.Instance.viewerFontSize,
                                      Settings.Instance.viewerFontBold,
                                      Settings.Instance.viewerFontItalic);

            fontDialog.Font = f;
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                Settings.Instance.viewerFontName = fontDialog.Font.Name;
                Settings.Instance.viewerFontSize = (int)(fontDialog.Font.Size + 0.5);
                Settings.Instance.viewerFontBold = fontDialog.Font.Bold;
                Settings.Instance.viewerFontItalic = fontDialog.Font.Italic;
                this.labelFont.Text = Settings.Instance.viewerFontName
                    + ", " + Settings.Instance.viewerFontSize.ToString() + "pt";
                // The label again keeps its own point size, so only the face and style change
                // visibly.
                this.labelFont.Font = Program.MakeFont(fontDialog.Font.Name, (int)this.labelFont.Font.Size,
                    Settings.Instance.viewerFontBold, Settings.Instance.viewerFontItalic);
            }
        }

        /// <summary>
        /// Runs the Evernote command with the option text plus " /a", using the command's folder as
        /// the working directory. It waits for the process to exit, and the dialog stays
        /// unresponsive meanwhile. Exit code 0 shows success, and any other code shows the failure
        /// text. Errors while starting, such as a missing file, go to the message box.
        /// </summary>
        private void buttonEnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                string strArgs;
                strArgs = this.textBoxEnOption.Text + " /a";

                ProcessStartInfo pi = new ProcessStartInfo(this.textBoxEnCommand.Text, strArgs);
                pi.WorkingDirectory = Path.GetDirectoryName(this.textBoxEnCommand.Text);
                Process pr = Process.Start(pi);
                pr.WaitForExit();

                if (pr.ExitCode != 0)
                {
                    this.labelEnMessage.Text = "エラー: Evernote認証失敗";
                }
                else
                {
                    this.labelEnMessage.Text = "成功";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
	}
}
