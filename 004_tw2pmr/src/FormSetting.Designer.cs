using System;
using System.Drawing;
using System.Windows.Forms;

namespace tw2pmr
{
    public partial class FormSetting
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナのサポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetting));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.labelEncoding = new System.Windows.Forms.Label();
            this.comboBoxEncoding = new System.Windows.Forms.ComboBox();
            this.labelFont = new System.Windows.Forms.Label();
            this.buttonFont = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.ListBoxStatus = new System.Windows.Forms.ListBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.labelSearch = new System.Windows.Forms.Label();
            this.comboBoxDriveSearch = new System.Windows.Forms.ComboBox();
            this.textBoxFolderSearch = new System.Windows.Forms.TextBox();
            this.labelUnit = new System.Windows.Forms.Label();
            this.labelInterval = new System.Windows.Forms.Label();
            this.textBoxInterval = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.comboBoxCalEncoding = new System.Windows.Forms.ComboBox();
            this.labelCalEncoding = new System.Windows.Forms.Label();
            this.textBoxCalUser = new System.Windows.Forms.TextBox();
            this.radioButtonCalUser = new System.Windows.Forms.RadioButton();
            this.radioButtonCalOAuth = new System.Windows.Forms.RadioButton();
            this.labelCalUser = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.labelFrom = new System.Windows.Forms.Label();
            this.dateTimePickerTime = new System.Windows.Forms.DateTimePicker();
            this.labelCalendar = new System.Windows.Forms.Label();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.comboBoxDrive = new System.Windows.Forms.ComboBox();
            this.buttonStart = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.listViewDeviceArrivalCommand = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.groupBoxCommand = new System.Windows.Forms.GroupBox();
            this.labelCaption = new System.Windows.Forms.Label();
            this.textBoxOption = new System.Windows.Forms.TextBox();
            this.labelOption = new System.Windows.Forms.Label();
            this.buttonWatchDown = new System.Windows.Forms.Button();
            this.buttonWatchUp = new System.Windows.Forms.Button();
            this.buttonWatchDelete = new System.Windows.Forms.Button();
            this.buttonWatchUpdate = new System.Windows.Forms.Button();
            this.buttonWatchAdd = new System.Windows.Forms.Button();
            this.textBoxWatchLabel = new System.Windows.Forms.TextBox();
            this.radioButtonWatchLabel = new System.Windows.Forms.RadioButton();
            this.radioButtonWatchDrive = new System.Windows.Forms.RadioButton();
            this.buttonCommand = new System.Windows.Forms.Button();
            this.labelCommand = new System.Windows.Forms.Label();
            this.labelWatch = new System.Windows.Forms.Label();
            this.comboBoxWatchDrive = new System.Windows.Forms.ComboBox();
            this.textBoxCommand = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.listViewExCommand = new System.Windows.Forms.ListView();
            this.columnHeaderEx1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderEx2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeaderEx3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.groupBoxExCommand = new System.Windows.Forms.GroupBox();
            this.textBoxExOption = new System.Windows.Forms.TextBox();
            this.labelExOption = new System.Windows.Forms.Label();
            this.buttonExDown = new System.Windows.Forms.Button();
            this.buttonExUp = new System.Windows.Forms.Button();
            this.buttonExDelete = new System.Windows.Forms.Button();
            this.buttonExUpdate = new System.Windows.Forms.Button();
            this.buttonExAdd = new System.Windows.Forms.Button();
            this.textBoxExDisplay = new System.Windows.Forms.TextBox();
            this.buttonExCommand = new System.Windows.Forms.Button();
            this.labelExCommand = new System.Windows.Forms.Label();
            this.labelExDisplay = new System.Windows.Forms.Label();
            this.textBoxExCommand = new System.Windows.Forms.TextBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.buttonAuthCancel = new System.Windows.Forms.Button();
            this.labelMsg = new System.Windows.Forms.Label();
            this.buttonOAuth = new System.Windows.Forms.Button();
            this.textBoxPin = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonAccess = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonBasic = new System.Windows.Forms.RadioButton();
            this.radioButtonOAuth = new System.Windows.Forms.RadioButton();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.panelEn = new System.Windows.Forms.Panel();
            this.labelEn = new System.Windows.Forms.Label();
            this.labelEnMessage = new System.Windows.Forms.Label();
            this.buttonEnLogin = new System.Windows.Forms.Button();
            this.textBoxEnTag = new System.Windows.Forms.TextBox();
            this.labelTag = new System.Windows.Forms.Label();
            this.textBoxEnOption = new System.Windows.Forms.TextBox();
            this.labelEnOption = new System.Windows.Forms.Label();
            this.textBoxEnNotebook = new System.Windows.Forms.TextBox();
            this.labelEnNotebook = new System.Windows.Forms.Label();
            this.textBoxEnCommand = new System.Windows.Forms.TextBox();
            this.labelEnCommand = new System.Windows.Forms.Label();
            this.comboBoxEnFontSize = new System.Windows.Forms.ComboBox();
            this.buttonEnCommand = new System.Windows.Forms.Button();
            this.labelEnFontSize = new System.Windows.Forms.Label();
            this.labelEnUser = new System.Windows.Forms.Label();
            this.textBoxEnPassword = new System.Windows.Forms.TextBox();
            this.textBoxEnUser = new System.Windows.Forms.TextBox();
            this.labelEnPassword = new System.Windows.Forms.Label();
            this.checkBoxEnEnabled = new System.Windows.Forms.CheckBox();
            this.tabPageVersion = new System.Windows.Forms.TabPage();
            this.groupBoxVerApplication = new System.Windows.Forms.GroupBox();
            this.listBoxVerApplication = new System.Windows.Forms.ListBox();
            this.groupBoxProduct = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelVerCompany = new System.Windows.Forms.Label();
            this.labelVerProduct = new System.Windows.Forms.Label();
            this.linkLabelVerUrl = new System.Windows.Forms.LinkLabel();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBoxCommand.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBoxExCommand.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.panelEn.SuspendLayout();
            this.tabPageVersion.SuspendLayout();
            this.groupBoxVerApplication.SuspendLayout();
            this.groupBoxProduct.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(485, 329);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(95, 27);
            this.buttonCancel.TabIndex = 60;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(384, 329);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(95, 27);
            this.buttonOk.TabIndex = 59;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPageVersion);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(568, 311);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.labelEncoding);
            this.tabPage1.Controls.Add(this.comboBoxEncoding);
            this.tabPage1.Controls.Add(this.labelFont);
            this.tabPage1.Controls.Add(this.buttonFont);
            this.tabPage1.Controls.Add(this.buttonDelete);
            this.tabPage1.Controls.Add(this.buttonEdit);
            this.tabPage1.Controls.Add(this.ListBoxStatus);
            this.tabPage1.Controls.Add(this.buttonAdd);
            this.tabPage1.Controls.Add(this.labelSearch);
            this.tabPage1.Controls.Add(this.comboBoxDriveSearch);
            this.tabPage1.Controls.Add(this.textBoxFolderSearch);
            this.tabPage1.Controls.Add(this.labelUnit);
            this.tabPage1.Controls.Add(this.labelInterval);
            this.tabPage1.Controls.Add(this.textBoxInterval);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(560, 285);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "ツイート";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // labelEncoding
            // 
            this.labelEncoding.AutoSize = true;
            this.labelEncoding.Location = new System.Drawing.Point(304, 213);
            this.labelEncoding.Name = "labelEncoding";
            this.labelEncoding.Size = new System.Drawing.Size(56, 12);
            this.labelEncoding.TabIndex = 9;
            this.labelEncoding.Text = "文字コード";
            // 
            // comboBoxEncoding
            // 
            this.comboBoxEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncoding.FormattingEnabled = true;
            this.comboBoxEncoding.Location = new System.Drawing.Point(366, 210);
            this.comboBoxEncoding.Name = "comboBoxEncoding";
            this.comboBoxEncoding.Size = new System.Drawing.Size(96, 20);
            this.comboBoxEncoding.TabIndex = 10;
            // 
            // labelFont
            // 
            this.labelFont.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelFont.Location = new System.Drawing.Point(306, 235);
            this.labelFont.Name = "labelFont";
            this.labelFont.Size = new System.Drawing.Size(157, 21);
            this.labelFont.TabIndex = 14;
            this.labelFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonFont
            // 
            this.buttonFont.Location = new System.Drawing.Point(469, 234);
            this.buttonFont.Name = "buttonFont";
            this.buttonFont.Size = new System.Drawing.Size(49, 22);
            this.buttonFont.TabIndex = 15;
            this.buttonFont.Text = "フォント";
            this.buttonFont.UseVisualStyleBackColor = true;
            this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new System.Drawing.Point(469, 95);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(63, 23);
            this.buttonDelete.TabIndex = 5;
            this.buttonDelete.Text = "削除";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Enabled = false;
            this.buttonEdit.Location = new System.Drawing.Point(469, 55);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(63, 23);
            this.buttonEdit.TabIndex = 4;
            this.buttonEdit.Text = "編集";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // ListBoxStatus
            // 
            this.ListBoxStatus.FormattingEnabled = true;
            this.ListBoxStatus.ItemHeight = 12;
            this.ListBoxStatus.Location = new System.Drawing.Point(15, 25);
            this.ListBoxStatus.Name = "ListBoxStatus";
            this.ListBoxStatus.ScrollAlwaysVisible = true;
            this.ListBoxStatus.Size = new System.Drawing.Size(448, 172);
            this.ListBoxStatus.TabIndex = 2;
            this.ListBoxStatus.SelectedIndexChanged += new System.EventHandler(this.ListBoxStatus_SelectedIndexChanged);
            this.ListBoxStatus.DoubleClick += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(469, 25);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(63, 24);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.Text = "新規追加";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // labelSearch
            // 
            this.labelSearch.AutoSize = true;
            this.labelSearch.Location = new System.Drawing.Point(43, 238);
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.Size = new System.Drawing.Size(41, 12);
            this.labelSearch.TabIndex = 11;
            this.labelSearch.Text = "保存先";
            // 
            // comboBoxDriveSearch
            // 
            this.comboBoxDriveSearch.FormattingEnabled = true;
            this.comboBoxDriveSearch.Location = new System.Drawing.Point(95, 235);
            this.comboBoxDriveSearch.Name = "comboBoxDriveSearch";
            this.comboBoxDriveSearch.Size = new System.Drawing.Size(47, 20);
            this.comboBoxDriveSearch.TabIndex = 12;
            // 
            // textBoxFolderSearch
            // 
            this.textBoxFolderSearch.Location = new System.Drawing.Point(148, 236);
            this.textBoxFolderSearch.Name = "textBoxFolderSearch";
            this.textBoxFolderSearch.Size = new System.Drawing.Size(128, 19);
            this.textBoxFolderSearch.TabIndex = 13;
            // 
            // labelUnit
            // 
            this.labelUnit.AutoSize = true;
            this.labelUnit.Location = new System.Drawing.Point(146, 213);
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.Size = new System.Drawing.Size(17, 12);
            this.labelUnit.TabIndex = 8;
            this.labelUnit.Text = "分";
            // 
            // labelInterval
            // 
            this.labelInterval.AutoSize = true;
            this.labelInterval.Location = new System.Drawing.Point(34, 213);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Size = new System.Drawing.Size(53, 12);
            this.labelInterval.TabIndex = 6;
            this.labelInterval.Text = "取得間隔";
            // 
            // textBoxInterval
            // 
            this.textBoxInterval.Location = new System.Drawing.Point(95, 210);
            this.textBoxInterval.Name = "textBoxInterval";
            this.textBoxInterval.Size = new System.Drawing.Size(47, 19);
            this.textBoxInterval.TabIndex = 7;
            this.textBoxInterval.Text = "3";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.comboBoxCalEncoding);
            this.tabPage2.Controls.Add(this.labelCalEncoding);
            this.tabPage2.Controls.Add(this.textBoxCalUser);
            this.tabPage2.Controls.Add(this.radioButtonCalUser);
            this.tabPage2.Controls.Add(this.radioButtonCalOAuth);
            this.tabPage2.Controls.Add(this.labelCalUser);
            this.tabPage2.Controls.Add(this.dateTimePickerDate);
            this.tabPage2.Controls.Add(this.labelFrom);
            this.tabPage2.Controls.Add(this.dateTimePickerTime);
            this.tabPage2.Controls.Add(this.labelCalendar);
            this.tabPage2.Controls.Add(this.textBoxFolder);
            this.tabPage2.Controls.Add(this.comboBoxDrive);
            this.tabPage2.Controls.Add(this.buttonStart);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(560, 285);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "カレンダー";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // comboBoxCalEncoding
            // 
            this.comboBoxCalEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCalEncoding.FormattingEnabled = true;
            this.comboBoxCalEncoding.Location = new System.Drawing.Point(106, 206);
            this.comboBoxCalEncoding.Name = "comboBoxCalEncoding";
            this.comboBoxCalEncoding.Size = new System.Drawing.Size(121, 20);
            this.comboBoxCalEncoding.TabIndex = 23;
            // 
            // labelCalEncoding
            // 
            this.labelCalEncoding.AutoSize = true;
            this.labelCalEncoding.Location = new System.Drawing.Point(44, 209);
            this.labelCalEncoding.Name = "labelCalEncoding";
            this.labelCalEncoding.Size = new System.Drawing.Size(56, 12);
            this.labelCalEncoding.TabIndex = 22;
            this.labelCalEncoding.Text = "文字コード";
            // 
            // textBoxCalUser
            // 
            this.textBoxCalUser.Location = new System.Drawing.Point(84, 103);
            this.textBoxCalUser.Name = "textBoxCalUser";
            this.textBoxCalUser.Size = new System.Drawing.Size(165, 19);
            this.textBoxCalUser.TabIndex = 22;
            // 
            // radioButtonCalUser
            // 
            this.radioButtonCalUser.AutoSize = true;
            this.radioButtonCalUser.Checked = true;
            this.radioButtonCalUser.Location = new System.Drawing.Point(84, 150);
            this.radioButtonCalUser.Name = "radioButtonCalUser";
            this.radioButtonCalUser.Size = new System.Drawing.Size(87, 16);
            this.radioButtonCalUser.TabIndex = 21;
            this.radioButtonCalUser.TabStop = true;
            this.radioButtonCalUser.Text = "任意のユーザ";
            this.radioButtonCalUser.UseVisualStyleBackColor = true;
            this.radioButtonCalUser.Visible = false;
            this.radioButtonCalUser.CheckedChanged += new System.EventHandler(this.radioButtonCalUser_CheckedChanged);
            // 
            // radioButtonCalOAuth
            // 
            this.radioButtonCalOAuth.AutoSize = true;
            this.radioButtonCalOAuth.Location = new System.Drawing.Point(84, 128);
            this.radioButtonCalOAuth.Name = "radioButtonCalOAuth";
            this.radioButtonCalOAuth.Size = new System.Drawing.Size(119, 16);
            this.radioButtonCalOAuth.TabIndex = 20;
            this.radioButtonCalOAuth.Text = "OAuth認証のユーザ";
            this.radioButtonCalOAuth.UseVisualStyleBackColor = true;
            this.radioButtonCalOAuth.Visible = false;
            this.radioButtonCalOAuth.CheckedChanged += new System.EventHandler(this.radioButtonCalOAuth_CheckedChanged);
            // 
            // labelCalUser
            // 
            this.labelCalUser.AutoSize = true;
            this.labelCalUser.Location = new System.Drawing.Point(43, 106);
            this.labelCalUser.Name = "labelCalUser";
            this.labelCalUser.Size = new System.Drawing.Size(35, 12);
            this.labelCalUser.TabIndex = 19;
            this.labelCalUser.Text = "ユーザ";
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.CustomFormat = "yyyy年MM月dd日 HH:mm";
            this.dateTimePickerDate.Location = new System.Drawing.Point(85, 21);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(121, 19);
            this.dateTimePickerDate.TabIndex = 13;
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(14, 24);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(65, 12);
            this.labelFrom.TabIndex = 12;
            this.labelFrom.Text = "取得開始日";
            // 
            // dateTimePickerTime
            // 
            this.dateTimePickerTime.CustomFormat = "HH:mm";
            this.dateTimePickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerTime.Location = new System.Drawing.Point(212, 21);
            this.dateTimePickerTime.Name = "dateTimePickerTime";
            this.dateTimePickerTime.ShowUpDown = true;
            this.dateTimePickerTime.Size = new System.Drawing.Size(54, 19);
            this.dateTimePickerTime.TabIndex = 14;
            // 
            // labelCalendar
            // 
            this.labelCalendar.AutoSize = true;
            this.labelCalendar.Location = new System.Drawing.Point(38, 64);
            this.labelCalendar.Name = "labelCalendar";
            this.labelCalendar.Size = new System.Drawing.Size(41, 12);
            this.labelCalendar.TabIndex = 15;
            this.labelCalendar.Text = "保存先";
            // 
            // textBoxFolder
            // 
            this.textBoxFolder.Location = new System.Drawing.Point(138, 61);
            this.textBoxFolder.Name = "textBoxFolder";
            this.textBoxFolder.Size = new System.Drawing.Size(128, 19);
            this.textBoxFolder.TabIndex = 17;
            // 
            // comboBoxDrive
            // 
            this.comboBoxDrive.FormattingEnabled = true;
            this.comboBoxDrive.Location = new System.Drawing.Point(85, 60);
            this.comboBoxDrive.Name = "comboBoxDrive";
            this.comboBoxDrive.Size = new System.Drawing.Size(47, 20);
            this.comboBoxDrive.TabIndex = 16;
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(292, 201);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(105, 29);
            this.buttonStart.TabIndex = 24;
            this.buttonStart.Text = "カレンダーにコピー";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.listViewDeviceArrivalCommand);
            this.tabPage3.Controls.Add(this.groupBoxCommand);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(560, 285);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "デバイス追加時起動コマンド";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.tabPage3.Enter += new System.EventHandler(this.tabPage3_Enter);
            // 
            // listViewDeviceArrivalCommand
            // 
            this.listViewDeviceArrivalCommand.CheckBoxes = true;
            this.listViewDeviceArrivalCommand.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewDeviceArrivalCommand.FullRowSelect = true;
            this.listViewDeviceArrivalCommand.Location = new System.Drawing.Point(3, 6);
            this.listViewDeviceArrivalCommand.MultiSelect = false;
            this.listViewDeviceArrivalCommand.Name = "listViewDeviceArrivalCommand";
            this.listViewDeviceArrivalCommand.Size = new System.Drawing.Size(551, 152);
            this.listViewDeviceArrivalCommand.TabIndex = 19;
            this.listViewDeviceArrivalCommand.UseCompatibleStateImageBehavior = false;
            this.listViewDeviceArrivalCommand.View = System.Windows.Forms.View.Details;
            this.listViewDeviceArrivalCommand.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewDeviceArrivalCommand_ItemChecked);
            this.listViewDeviceArrivalCommand.SelectedIndexChanged += new System.EventHandler(this.listViewDeviceArrivalCommand_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "有効";
            this.columnHeader1.Width = 44;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "監視対象";
            this.columnHeader2.Width = 69;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "名前";
            this.columnHeader3.Width = 116;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "コマンド";
            this.columnHeader4.Width = 317;
            // 
            // groupBoxCommand
            // 
            this.groupBoxCommand.Controls.Add(this.labelCaption);
            this.groupBoxCommand.Controls.Add(this.textBoxOption);
            this.groupBoxCommand.Controls.Add(this.labelOption);
            this.groupBoxCommand.Controls.Add(this.buttonWatchDown);
            this.groupBoxCommand.Controls.Add(this.buttonWatchUp);
            this.groupBoxCommand.Controls.Add(this.buttonWatchDelete);
            this.groupBoxCommand.Controls.Add(this.buttonWatchUpdate);
            this.groupBoxCommand.Controls.Add(this.buttonWatchAdd);
            this.groupBoxCommand.Controls.Add(this.textBoxWatchLabel);
            this.groupBoxCommand.Controls.Add(this.radioButtonWatchLabel);
            this.groupBoxCommand.Controls.Add(this.radioButtonWatchDrive);
            this.groupBoxCommand.Controls.Add(this.buttonCommand);
            this.groupBoxCommand.Controls.Add(this.labelCommand);
            this.groupBoxCommand.Controls.Add(this.labelWatch);
            this.groupBoxCommand.Controls.Add(this.comboBoxWatchDrive);
            this.groupBoxCommand.Controls.Add(this.textBoxCommand);
            this.groupBoxCommand.Location = new System.Drawing.Point(3, 164);
            this.groupBoxCommand.Name = "groupBoxCommand";
            this.groupBoxCommand.Size = new System.Drawing.Size(551, 116);
            this.groupBoxCommand.TabIndex = 20;
            this.groupBoxCommand.TabStop = false;
            // 
            // labelCaption
            // 
            this.labelCaption.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelCaption.Location = new System.Drawing.Point(34, 82);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(195, 31);
            this.labelCaption.TabIndex = 26;
            this.labelCaption.Text = "起動コマンド/オプションには、追加されたドライブは %drive% と記述してください。";
            // 
            // textBoxOption
            // 
            this.textBoxOption.Location = new System.Drawing.Point(269, 37);
            this.textBoxOption.Name = "textBoxOption";
            this.textBoxOption.Size = new System.Drawing.Size(202, 19);
            this.textBoxOption.TabIndex = 31;
            // 
            // labelOption
            // 
            this.labelOption.AutoSize = true;
            this.labelOption.Location = new System.Drawing.Point(215, 40);
            this.labelOption.Name = "labelOption";
            this.labelOption.Size = new System.Drawing.Size(48, 12);
            this.labelOption.TabIndex = 30;
            this.labelOption.Text = "オプション";
            // 
            // buttonWatchDown
            // 
            this.buttonWatchDown.Location = new System.Drawing.Point(289, 87);
            this.buttonWatchDown.Name = "buttonWatchDown";
            this.buttonWatchDown.Size = new System.Drawing.Size(34, 20);
            this.buttonWatchDown.TabIndex = 33;
            this.buttonWatchDown.Text = "下";
            this.buttonWatchDown.UseVisualStyleBackColor = true;
            this.buttonWatchDown.Click += new System.EventHandler(this.buttonWatchDown_Click);
            // 
            // buttonWatchUp
            // 
            this.buttonWatchUp.Location = new System.Drawing.Point(289, 62);
            this.buttonWatchUp.Name = "buttonWatchUp";
            this.buttonWatchUp.Size = new System.Drawing.Size(34, 19);
            this.buttonWatchUp.TabIndex = 32;
            this.buttonWatchUp.Text = "上";
            this.buttonWatchUp.UseVisualStyleBackColor = true;
            this.buttonWatchUp.Click += new System.EventHandler(this.buttonWatchUp_Click);
            // 
            // buttonWatchDelete
            // 
            this.buttonWatchDelete.Location = new System.Drawing.Point(477, 72);
            this.buttonWatchDelete.Name = "buttonWatchDelete";
            this.buttonWatchDelete.Size = new System.Drawing.Size(68, 22);
            this.buttonWatchDelete.TabIndex = 36;
            this.buttonWatchDelete.Text = "削除";
            this.buttonWatchDelete.UseVisualStyleBackColor = true;
            this.buttonWatchDelete.Click += new System.EventHandler(this.buttonWatchDelete_Click);
            // 
            // buttonWatchUpdate
            // 
            this.buttonWatchUpdate.Location = new System.Drawing.Point(403, 72);
            this.buttonWatchUpdate.Name = "buttonWatchUpdate";
            this.buttonWatchUpdate.Size = new System.Drawing.Size(68, 22);
            this.buttonWatchUpdate.TabIndex = 35;
            this.buttonWatchUpdate.Text = "更新";
            this.buttonWatchUpdate.UseVisualStyleBackColor = true;
            this.buttonWatchUpdate.Click += new System.EventHandler(this.buttonWatchUpdate_Click);
            // 
            // buttonWatchAdd
            // 
            this.buttonWatchAdd.Location = new System.Drawing.Point(329, 72);
            this.buttonWatchAdd.Name = "buttonWatchAdd";
            this.buttonWatchAdd.Size = new System.Drawing.Size(68, 22);
            this.buttonWatchAdd.TabIndex = 34;
            this.buttonWatchAdd.Text = "追加";
            this.buttonWatchAdd.UseVisualStyleBackColor = true;
            this.buttonWatchAdd.Click += new System.EventHandler(this.buttonWatchAdd_Click);
            // 
            // textBoxWatchLabel
            // 
            this.textBoxWatchLabel.Location = new System.Drawing.Point(79, 55);
            this.textBoxWatchLabel.Name = "textBoxWatchLabel";
            this.textBoxWatchLabel.Size = new System.Drawing.Size(115, 19);
            this.textBoxWatchLabel.TabIndex = 25;
            // 
            // radioButtonWatchLabel
            // 
            this.radioButtonWatchLabel.AutoSize = true;
            this.radioButtonWatchLabel.Location = new System.Drawing.Point(15, 56);
            this.radioButtonWatchLabel.Name = "radioButtonWatchLabel";
            this.radioButtonWatchLabel.Size = new System.Drawing.Size(51, 16);
            this.radioButtonWatchLabel.TabIndex = 24;
            this.radioButtonWatchLabel.Text = "ラベル";
            this.radioButtonWatchLabel.UseVisualStyleBackColor = true;
            this.radioButtonWatchLabel.CheckedChanged += new System.EventHandler(this.radioButtonLabel_CheckedChanged);
            // 
            // radioButtonWatchDrive
            // 
            this.radioButtonWatchDrive.AutoSize = true;
            this.radioButtonWatchDrive.Checked = true;
            this.radioButtonWatchDrive.Location = new System.Drawing.Point(15, 30);
            this.radioButtonWatchDrive.Name = "radioButtonWatchDrive";
            this.radioButtonWatchDrive.Size = new System.Drawing.Size(58, 16);
            this.radioButtonWatchDrive.TabIndex = 22;
            this.radioButtonWatchDrive.TabStop = true;
            this.radioButtonWatchDrive.Text = "ドライブ";
            this.radioButtonWatchDrive.UseVisualStyleBackColor = true;
            this.radioButtonWatchDrive.CheckedChanged += new System.EventHandler(this.radioButtonDrive_CheckedChanged);
            // 
            // buttonCommand
            // 
            this.buttonCommand.Location = new System.Drawing.Point(477, 10);
            this.buttonCommand.Name = "buttonCommand";
            this.buttonCommand.Size = new System.Drawing.Size(68, 22);
            this.buttonCommand.TabIndex = 29;
            this.buttonCommand.Text = "参照";
            this.buttonCommand.UseVisualStyleBackColor = true;
            this.buttonCommand.Click += new System.EventHandler(this.buttonCommand_Click);
            // 
            // labelCommand
            // 
            this.labelCommand.AutoSize = true;
            this.labelCommand.Location = new System.Drawing.Point(199, 15);
            this.labelCommand.Name = "labelCommand";
            this.labelCommand.Size = new System.Drawing.Size(64, 12);
            this.labelCommand.TabIndex = 27;
            this.labelCommand.Text = "起動コマンド";
            // 
            // labelWatch
            // 
            this.labelWatch.AutoSize = true;
            this.labelWatch.Location = new System.Drawing.Point(6, 15);
            this.labelWatch.Name = "labelWatch";
            this.labelWatch.Size = new System.Drawing.Size(53, 12);
            this.labelWatch.TabIndex = 21;
            this.labelWatch.Text = "監視対象";
            // 
            // comboBoxWatchDrive
            // 
            this.comboBoxWatchDrive.FormattingEnabled = true;
            this.comboBoxWatchDrive.Location = new System.Drawing.Point(79, 29);
            this.comboBoxWatchDrive.Name = "comboBoxWatchDrive";
            this.comboBoxWatchDrive.Size = new System.Drawing.Size(47, 20);
            this.comboBoxWatchDrive.TabIndex = 23;
            // 
            // textBoxCommand
            // 
            this.textBoxCommand.Location = new System.Drawing.Point(269, 12);
            this.textBoxCommand.Name = "textBoxCommand";
            this.textBoxCommand.Size = new System.Drawing.Size(202, 19);
            this.textBoxCommand.TabIndex = 28;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.listViewExCommand);
            this.tabPage4.Controls.Add(this.groupBoxExCommand);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(560, 285);
            this.tabPage4.TabIndex = 4;
            this.tabPage4.Text = "拡張コマンド";
            this.tabPage4.UseVisualStyleBackColor = true;
            this.tabPage4.Enter += new System.EventHandler(this.tabPage4_Enter);
            // 
            // listViewExCommand
            // 
            this.listViewExCommand.CheckBoxes = true;
            this.listViewExCommand.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderEx1,
            this.columnHeaderEx2,
            this.columnHeaderEx3});
            this.listViewExCommand.FullRowSelect = true;
            this.listViewExCommand.Location = new System.Drawing.Point(3, 6);
            this.listViewExCommand.MultiSelect = false;
            this.listViewExCommand.Name = "listViewExCommand";
            this.listViewExCommand.Size = new System.Drawing.Size(551, 152);
            this.listViewExCommand.TabIndex = 37;
            this.listViewExCommand.UseCompatibleStateImageBehavior = false;
            this.listViewExCommand.View = System.Windows.Forms.View.Details;
            this.listViewExCommand.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewExCommand_ItemChecked);
            this.listViewExCommand.SelectedIndexChanged += new System.EventHandler(this.listViewExCommand_SelectedIndexChanged);
            // 
            // columnHeaderEx1
            // 
            this.columnHeaderEx1.Text = "有効";
            this.columnHeaderEx1.Width = 49;
            // 
            // columnHeaderEx2
            // 
            this.columnHeaderEx2.Text = "表示名";
            this.columnHeaderEx2.Width = 166;
            // 
            // columnHeaderEx3
            // 
            this.columnHeaderEx3.Text = "コマンド";
            this.columnHeaderEx3.Width = 331;
            // 
            // groupBoxExCommand
            // 
            this.groupBoxExCommand.Controls.Add(this.textBoxExOption);
            this.groupBoxExCommand.Controls.Add(this.labelExOption);
            this.groupBoxExCommand.Controls.Add(this.buttonExDown);
            this.groupBoxExCommand.Controls.Add(this.buttonExUp);
            this.groupBoxExCommand.Controls.Add(this.buttonExDelete);
            this.groupBoxExCommand.Controls.Add(this.buttonExUpdate);
            this.groupBoxExCommand.Controls.Add(this.buttonExAdd);
            this.groupBoxExCommand.Controls.Add(this.textBoxExDisplay);
            this.groupBoxExCommand.Controls.Add(this.buttonExCommand);
            this.groupBoxExCommand.Controls.Add(this.labelExCommand);
            this.groupBoxExCommand.Controls.Add(this.labelExDisplay);
            this.groupBoxExCommand.Controls.Add(this.textBoxExCommand);
            this.groupBoxExCommand.Location = new System.Drawing.Point(3, 164);
            this.groupBoxExCommand.Name = "groupBoxExCommand";
            this.groupBoxExCommand.Size = new System.Drawing.Size(551, 116);
            this.groupBoxExCommand.TabIndex = 38;
            this.groupBoxExCommand.TabStop = false;
            // 
            // textBoxExOption
            // 
            this.textBoxExOption.Location = new System.Drawing.Point(269, 37);
            this.textBoxExOption.Name = "textBoxExOption";
            this.textBoxExOption.Size = new System.Drawing.Size(202, 19);
            this.textBoxExOption.TabIndex = 45;
            // 
            // labelExOption
            // 
            this.labelExOption.AutoSize = true;
            this.labelExOption.Location = new System.Drawing.Point(215, 40);
            this.labelExOption.Name = "labelExOption";
            this.labelExOption.Size = new System.Drawing.Size(48, 12);
            this.labelExOption.TabIndex = 44;
            this.labelExOption.Text = "オプション";
            // 
            // buttonExDown
            // 
            this.buttonExDown.Location = new System.Drawing.Point(289, 87);
            this.buttonExDown.Name = "buttonExDown";
            this.buttonExDown.Size = new System.Drawing.Size(34, 20);
            this.buttonExDown.TabIndex = 47;
            this.buttonExDown.Text = "下";
            this.buttonExDown.UseVisualStyleBackColor = true;
            this.buttonExDown.Click += new System.EventHandler(this.buttonExDown_Click);
            // 
            // buttonExUp
            // 
            this.buttonExUp.Location = new System.Drawing.Point(289, 62);
            this.buttonExUp.Name = "buttonExUp";
            this.buttonExUp.Size = new System.Drawing.Size(34, 19);
            this.buttonExUp.TabIndex = 46;
            this.buttonExUp.Text = "上";
            this.buttonExUp.UseVisualStyleBackColor = true;
            this.buttonExUp.Click += new System.EventHandler(this.buttonExUp_Click);
            // 
            // buttonExDelete
            // 
            this.buttonExDelete.Location = new System.Drawing.Point(477, 72);
            this.buttonExDelete.Name = "buttonExDelete";
            this.buttonExDelete.Size = new System.Drawing.Size(68, 22);
            this.buttonExDelete.TabIndex = 50;
            this.buttonExDelete.Text = "削除";
            this.buttonExDelete.UseVisualStyleBackColor = true;
            this.buttonExDelete.Click += new System.EventHandler(this.buttonExDelete_Click);
            // 
            // buttonExUpdate
            // 
            this.buttonExUpdate.Location = new System.Drawing.Point(403, 72);
            this.buttonExUpdate.Name = "buttonExUpdate";
            this.buttonExUpdate.Size = new System.Drawing.Size(68, 22);
            this.buttonExUpdate.TabIndex = 49;
            this.buttonExUpdate.Text = "更新";
            this.buttonExUpdate.UseVisualStyleBackColor = true;
            this.buttonExUpdate.Click += new System.EventHandler(this.buttonExUpdate_Click);
            // 
            // buttonExAdd
            // 
            this.buttonExAdd.Location = new System.Drawing.Point(329, 72);
            this.buttonExAdd.Name = "buttonExAdd";
            this.buttonExAdd.Size = new System.Drawing.Size(68, 22);
            this.buttonExAdd.TabIndex = 48;
            this.buttonExAdd.Text = "追加";
            this.buttonExAdd.UseVisualStyleBackColor = true;
            this.buttonExAdd.Click += new System.EventHandler(this.buttonExAdd_Click);
            // 
            // textBoxExDisplay
            // 
            this.textBoxExDisplay.Location = new System.Drawing.Point(51, 12);
            this.textBoxExDisplay.Name = "textBoxExDisplay";
            this.textBoxExDisplay.Size = new System.Drawing.Size(120, 19);
            this.textBoxExDisplay.TabIndex = 40;
            // 
            // buttonExCommand
            // 
            this.buttonExCommand.Location = new System.Drawing.Point(477, 10);
            this.buttonExCommand.Name = "buttonExCommand";
            this.buttonExCommand.Size = new System.Drawing.Size(68, 22);
            this.buttonExCommand.TabIndex = 43;
            this.buttonExCommand.Text = "参照";
            this.buttonExCommand.UseVisualStyleBackColor = true;
            this.buttonExCommand.Click += new System.EventHandler(this.buttonExCommand_Click);
            // 
            // labelExCommand
            // 
            this.labelExCommand.AutoSize = true;
            this.labelExCommand.Location = new System.Drawing.Point(199, 15);
            this.labelExCommand.Name = "labelExCommand";
            this.labelExCommand.Size = new System.Drawing.Size(64, 12);
            this.labelExCommand.TabIndex = 41;
            this.labelExCommand.Text = "起動コマンド";
            // 
            // labelExDisplay
            // 
            this.labelExDisplay.AutoSize = true;
            this.labelExDisplay.Location = new System.Drawing.Point(6, 15);
            this.labelExDisplay.Name = "labelExDisplay";
            this.labelExDisplay.Size = new System.Drawing.Size(41, 12);
            this.labelExDisplay.TabIndex = 39;
            this.labelExDisplay.Text = "表示名";
            // 
            // textBoxExCommand
            // 
            this.textBoxExCommand.Location = new System.Drawing.Point(269, 12);
            this.textBoxExCommand.Name = "textBoxExCommand";
            this.textBoxExCommand.Size = new System.Drawing.Size(202, 19);
            this.textBoxExCommand.TabIndex = 42;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.buttonAuthCancel);
            this.tabPage5.Controls.Add(this.labelMsg);
            this.tabPage5.Controls.Add(this.buttonOAuth);
            this.tabPage5.Controls.Add(this.textBoxPin);
            this.tabPage5.Controls.Add(this.label2);
            this.tabPage5.Controls.Add(this.buttonAccess);
            this.tabPage5.Controls.Add(this.label1);
            this.tabPage5.Controls.Add(this.radioButtonBasic);
            this.tabPage5.Controls.Add(this.radioButtonOAuth);
            this.tabPage5.Controls.Add(this.textBoxPassword);
            this.tabPage5.Controls.Add(this.labelPassword);
            this.tabPage5.Controls.Add(this.textBoxUser);
            this.tabPage5.Controls.Add(this.labelUser);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(560, 285);
            this.tabPage5.TabIndex = 3;
            this.tabPage5.Text = "認証";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // buttonAuthCancel
            // 
            this.buttonAuthCancel.Location = new System.Drawing.Point(466, 141);
            this.buttonAuthCancel.Name = "buttonAuthCancel";
            this.buttonAuthCancel.Size = new System.Drawing.Size(64, 20);
            this.buttonAuthCancel.TabIndex = 58;
            this.buttonAuthCancel.Text = "認証取消";
            this.buttonAuthCancel.UseVisualStyleBackColor = true;
            this.buttonAuthCancel.Click += new System.EventHandler(this.buttonAuthCancel_Click);
            // 
            // labelMsg
            // 
            this.labelMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelMsg.Location = new System.Drawing.Point(55, 141);
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.Size = new System.Drawing.Size(400, 20);
            this.labelMsg.TabIndex = 57;
            this.labelMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonOAuth
            // 
            this.buttonOAuth.Location = new System.Drawing.Point(210, 103);
            this.buttonOAuth.Name = "buttonOAuth";
            this.buttonOAuth.Size = new System.Drawing.Size(75, 22);
            this.buttonOAuth.TabIndex = 56;
            this.buttonOAuth.Text = "記憶";
            this.buttonOAuth.UseVisualStyleBackColor = true;
            this.buttonOAuth.Click += new System.EventHandler(this.buttonOAuth_Click);
            // 
            // textBoxPin
            // 
            this.textBoxPin.Location = new System.Drawing.Point(94, 105);
            this.textBoxPin.Name = "textBoxPin";
            this.textBoxPin.Size = new System.Drawing.Size(110, 19);
            this.textBoxPin.TabIndex = 55;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(53, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(303, 12);
            this.label2.TabIndex = 54;
            this.label2.Text = "手順2: Twitterからの暗証番号を入力し、記憶ボタンを押します";
            // 
            // buttonAccess
            // 
            this.buttonAccess.Location = new System.Drawing.Point(94, 55);
            this.buttonAccess.Name = "buttonAccess";
            this.buttonAccess.Size = new System.Drawing.Size(89, 22);
            this.buttonAccess.TabIndex = 53;
            this.buttonAccess.Text = "Twitter接続";
            this.buttonAccess.UseVisualStyleBackColor = true;
            this.buttonAccess.Click += new System.EventHandler(this.buttonAccess_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(53, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(225, 12);
            this.label1.TabIndex = 52;
            this.label1.Text = "手順1: Twitterに接続してアクセス許可をします";
            // 
            // radioButtonBasic
            // 
            this.radioButtonBasic.AutoSize = true;
            this.radioButtonBasic.Location = new System.Drawing.Point(30, 192);
            this.radioButtonBasic.Name = "radioButtonBasic";
            this.radioButtonBasic.Size = new System.Drawing.Size(81, 16);
            this.radioButtonBasic.TabIndex = 59;
            this.radioButtonBasic.Text = "BASIC認証";
            this.radioButtonBasic.UseVisualStyleBackColor = true;
            this.radioButtonBasic.Visible = false;
            this.radioButtonBasic.CheckedChanged += new System.EventHandler(this.radioButtonBasic_CheckedChanged);
            // 
            // radioButtonOAuth
            // 
            this.radioButtonOAuth.AutoSize = true;
            this.radioButtonOAuth.Checked = true;
            this.radioButtonOAuth.Location = new System.Drawing.Point(30, 17);
            this.radioButtonOAuth.Name = "radioButtonOAuth";
            this.radioButtonOAuth.Size = new System.Drawing.Size(79, 16);
            this.radioButtonOAuth.TabIndex = 51;
            this.radioButtonOAuth.TabStop = true;
            this.radioButtonOAuth.Text = "OAuth認証";
            this.radioButtonOAuth.UseVisualStyleBackColor = true;
            this.radioButtonOAuth.CheckedChanged += new System.EventHandler(this.radioButtonOAuth_CheckedChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(133, 244);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(121, 19);
            this.textBoxPassword.TabIndex = 63;
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.Visible = false;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(75, 247);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(52, 12);
            this.labelPassword.TabIndex = 62;
            this.labelPassword.Text = "パスワード";
            this.labelPassword.Visible = false;
            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new System.Drawing.Point(133, 219);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(121, 19);
            this.textBoxUser.TabIndex = 61;
            this.textBoxUser.Visible = false;
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.Location = new System.Drawing.Point(92, 222);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(35, 12);
            this.labelUser.TabIndex = 60;
            this.labelUser.Text = "ユーザ";
            this.labelUser.Visible = false;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.panelEn);
            this.tabPage6.Controls.Add(this.checkBoxEnEnabled);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(560, 285);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Evernote";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // panelEn
            // 
            this.panelEn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEn.Controls.Add(this.labelEn);
            this.panelEn.Controls.Add(this.labelEnMessage);
            this.panelEn.Controls.Add(this.buttonEnLogin);
            this.panelEn.Controls.Add(this.textBoxEnTag);
            this.panelEn.Controls.Add(this.labelTag);
            this.panelEn.Controls.Add(this.textBoxEnOption);
            this.panelEn.Controls.Add(this.labelEnOption);
            this.panelEn.Controls.Add(this.textBoxEnNotebook);
            this.panelEn.Controls.Add(this.labelEnNotebook);
            this.panelEn.Controls.Add(this.textBoxEnCommand);
            this.panelEn.Controls.Add(this.labelEnCommand);
            this.panelEn.Controls.Add(this.comboBoxEnFontSize);
            this.panelEn.Controls.Add(this.buttonEnCommand);
            this.panelEn.Controls.Add(this.labelEnFontSize);
            this.panelEn.Controls.Add(this.labelEnUser);
            this.panelEn.Controls.Add(this.textBoxEnPassword);
            this.panelEn.Controls.Add(this.textBoxEnUser);
            this.panelEn.Controls.Add(this.labelEnPassword);
            this.panelEn.Location = new System.Drawing.Point(6, 37);
            this.panelEn.Name = "panelEn";
            this.panelEn.Size = new System.Drawing.Size(548, 243);
            this.panelEn.TabIndex = 74;
            // 
            // labelEn
            // 
            this.labelEn.AutoSize = true;
            this.labelEn.Location = new System.Drawing.Point(18, 145);
            this.labelEn.Name = "labelEn";
            this.labelEn.Size = new System.Drawing.Size(343, 12);
            this.labelEn.TabIndex = 80;
            this.labelEn.Text = "Evernoteにサインインして、「アクセス許可:enupdate」を承認してください。";
            // 
            // labelEnMessage
            // 
            this.labelEnMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelEnMessage.Location = new System.Drawing.Point(171, 160);
            this.labelEnMessage.Name = "labelEnMessage";
            this.labelEnMessage.Size = new System.Drawing.Size(313, 24);
            this.labelEnMessage.TabIndex = 79;
            this.labelEnMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonEnLogin
            // 
            this.buttonEnLogin.Location = new System.Drawing.Point(91, 160);
            this.buttonEnLogin.Name = "buttonEnLogin";
            this.buttonEnLogin.Size = new System.Drawing.Size(74, 24);
            this.buttonEnLogin.TabIndex = 75;
            this.buttonEnLogin.Text = "認証";
            this.buttonEnLogin.UseVisualStyleBackColor = true;
            this.buttonEnLogin.Click += new System.EventHandler(this.buttonEnLogin_Click);
            // 
            // textBoxEnTag
            // 
            this.textBoxEnTag.Location = new System.Drawing.Point(330, 79);
            this.textBoxEnTag.Name = "textBoxEnTag";
            this.textBoxEnTag.Size = new System.Drawing.Size(154, 19);
            this.textBoxEnTag.TabIndex = 76;
            // 
            // labelTag
            // 
            this.labelTag.AutoSize = true;
            this.labelTag.Location = new System.Drawing.Point(302, 82);
            this.labelTag.Name = "labelTag";
            this.labelTag.Size = new System.Drawing.Size(22, 12);
            this.labelTag.TabIndex = 75;
            this.labelTag.Text = "タグ";
            // 
            // textBoxEnOption
            // 
            this.textBoxEnOption.Location = new System.Drawing.Point(91, 42);
            this.textBoxEnOption.Name = "textBoxEnOption";
            this.textBoxEnOption.Size = new System.Drawing.Size(344, 19);
            this.textBoxEnOption.TabIndex = 68;
            // 
            // labelEnOption
            // 
            this.labelEnOption.AutoSize = true;
            this.labelEnOption.Location = new System.Drawing.Point(18, 45);
            this.labelEnOption.Name = "labelEnOption";
            this.labelEnOption.Size = new System.Drawing.Size(48, 12);
            this.labelEnOption.TabIndex = 67;
            this.labelEnOption.Text = "オプション";
            // 
            // textBoxEnNotebook
            // 
            this.textBoxEnNotebook.Location = new System.Drawing.Point(91, 79);
            this.textBoxEnNotebook.Name = "textBoxEnNotebook";
            this.textBoxEnNotebook.Size = new System.Drawing.Size(154, 19);
            this.textBoxEnNotebook.TabIndex = 74;
            // 
            // labelEnNotebook
            // 
            this.labelEnNotebook.AutoSize = true;
            this.labelEnNotebook.Location = new System.Drawing.Point(18, 82);
            this.labelEnNotebook.Name = "labelEnNotebook";
            this.labelEnNotebook.Size = new System.Drawing.Size(55, 12);
            this.labelEnNotebook.TabIndex = 73;
            this.labelEnNotebook.Text = "ノートブック";
            // 
            // textBoxEnCommand
            // 
            this.textBoxEnCommand.Location = new System.Drawing.Point(91, 16);
            this.textBoxEnCommand.Name = "textBoxEnCommand";
            this.textBoxEnCommand.Size = new System.Drawing.Size(344, 19);
            this.textBoxEnCommand.TabIndex = 65;
            // 
            // labelEnCommand
            // 
            this.labelEnCommand.AutoSize = true;
            this.labelEnCommand.Location = new System.Drawing.Point(18, 19);
            this.labelEnCommand.Name = "labelEnCommand";
            this.labelEnCommand.Size = new System.Drawing.Size(40, 12);
            this.labelEnCommand.TabIndex = 64;
            this.labelEnCommand.Text = "コマンド";
            // 
            // comboBoxEnFontSize
            // 
            this.comboBoxEnFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEnFontSize.FormattingEnabled = true;
            this.comboBoxEnFontSize.Items.AddRange(new object[] {
            "",
            "超極小",
            "極小",
            "小",
            "標準",
            "大",
            "特大",
            "超特大"});
            this.comboBoxEnFontSize.Location = new System.Drawing.Point(91, 104);
            this.comboBoxEnFontSize.Name = "comboBoxEnFontSize";
            this.comboBoxEnFontSize.Size = new System.Drawing.Size(121, 20);
            this.comboBoxEnFontSize.TabIndex = 78;
            // 
            // buttonEnCommand
            // 
            this.buttonEnCommand.Location = new System.Drawing.Point(441, 14);
            this.buttonEnCommand.Name = "buttonEnCommand";
            this.buttonEnCommand.Size = new System.Drawing.Size(75, 23);
            this.buttonEnCommand.TabIndex = 66;
            this.buttonEnCommand.Text = "参照";
            this.buttonEnCommand.UseVisualStyleBackColor = true;
            this.buttonEnCommand.Click += new System.EventHandler(this.buttonEnCommand_Click);
            // 
            // labelEnFontSize
            // 
            this.labelEnFontSize.AutoSize = true;
            this.labelEnFontSize.Location = new System.Drawing.Point(18, 107);
            this.labelEnFontSize.Name = "labelEnFontSize";
            this.labelEnFontSize.Size = new System.Drawing.Size(67, 12);
            this.labelEnFontSize.TabIndex = 77;
            this.labelEnFontSize.Text = "フォントサイズ";
            // 
            // labelEnUser
            // 
            this.labelEnUser.AutoSize = true;
            this.labelEnUser.Location = new System.Drawing.Point(18, 198);
            this.labelEnUser.Name = "labelEnUser";
            this.labelEnUser.Size = new System.Drawing.Size(35, 12);
            this.labelEnUser.TabIndex = 69;
            this.labelEnUser.Text = "ユーザ";
            this.labelEnUser.Visible = false;
            // 
            // textBoxEnPassword
            // 
            this.textBoxEnPassword.Location = new System.Drawing.Point(91, 216);
            this.textBoxEnPassword.Name = "textBoxEnPassword";
            this.textBoxEnPassword.PasswordChar = '*';
            this.textBoxEnPassword.Size = new System.Drawing.Size(154, 19);
            this.textBoxEnPassword.TabIndex = 72;
            this.textBoxEnPassword.UseSystemPasswordChar = true;
            this.textBoxEnPassword.Visible = false;
            // 
            // textBoxEnUser
            // 
            this.textBoxEnUser.Location = new System.Drawing.Point(91, 195);
            this.textBoxEnUser.Name = "textBoxEnUser";
            this.textBoxEnUser.Size = new System.Drawing.Size(154, 19);
            this.textBoxEnUser.TabIndex = 70;
            this.textBoxEnUser.Visible = false;
            // 
            // labelEnPassword
            // 
            this.labelEnPassword.AutoSize = true;
            this.labelEnPassword.Location = new System.Drawing.Point(18, 219);
            this.labelEnPassword.Name = "labelEnPassword";
            this.labelEnPassword.Size = new System.Drawing.Size(52, 12);
            this.labelEnPassword.TabIndex = 71;
            this.labelEnPassword.Text = "パスワード";
            this.labelEnPassword.Visible = false;
            // 
            // checkBoxEnEnabled
            // 
            this.checkBoxEnEnabled.AutoSize = true;
            this.checkBoxEnEnabled.Location = new System.Drawing.Point(6, 15);
            this.checkBoxEnEnabled.Name = "checkBoxEnEnabled";
            this.checkBoxEnEnabled.Size = new System.Drawing.Size(121, 16);
            this.checkBoxEnEnabled.TabIndex = 73;
            this.checkBoxEnEnabled.Text = "Evernoteを使用する";
            this.checkBoxEnEnabled.UseVisualStyleBackColor = true;
            this.checkBoxEnEnabled.CheckedChanged += new System.EventHandler(this.checkBoxEnEnabled_CheckedChanged);
            // 
            // tabPageVersion
            // 
            this.tabPageVersion.Controls.Add(this.groupBoxVerApplication);
            this.tabPageVersion.Controls.Add(this.groupBoxProduct);
            this.tabPageVersion.Location = new System.Drawing.Point(4, 22);
            this.tabPageVersion.Name = "tabPageVersion";
            this.tabPageVersion.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVersion.Size = new System.Drawing.Size(560, 285);
            this.tabPageVersion.TabIndex = 6;
            this.tabPageVersion.Text = "バージョン情報";
            this.tabPageVersion.UseVisualStyleBackColor = true;
            this.tabPageVersion.Enter += new System.EventHandler(this.tabPageVersion_Enter);
            // 
            // groupBoxVerApplication
            // 
            this.groupBoxVerApplication.Controls.Add(this.listBoxVerApplication);
            this.groupBoxVerApplication.Location = new System.Drawing.Point(29, 160);
            this.groupBoxVerApplication.Name = "groupBoxVerApplication";
            this.groupBoxVerApplication.Size = new System.Drawing.Size(500, 113);
            this.groupBoxVerApplication.TabIndex = 4;
            this.groupBoxVerApplication.TabStop = false;
            this.groupBoxVerApplication.Text = "使用アプリケーション";
            // 
            // listBoxVerApplication
            // 
            this.listBoxVerApplication.FormattingEnabled = true;
            this.listBoxVerApplication.ItemHeight = 12;
            this.listBoxVerApplication.Location = new System.Drawing.Point(6, 20);
            this.listBoxVerApplication.Name = "listBoxVerApplication";
            this.listBoxVerApplication.ScrollAlwaysVisible = true;
            this.listBoxVerApplication.Size = new System.Drawing.Size(487, 88);
            this.listBoxVerApplication.TabIndex = 5;
            // 
            // groupBoxProduct
            // 
            this.groupBoxProduct.Controls.Add(this.pictureBox1);
            this.groupBoxProduct.Controls.Add(this.labelVerCompany);
            this.groupBoxProduct.Controls.Add(this.labelVerProduct);
            this.groupBoxProduct.Controls.Add(this.linkLabelVerUrl);
            this.groupBoxProduct.Location = new System.Drawing.Point(29, 25);
            this.groupBoxProduct.Name = "groupBoxProduct";
            this.groupBoxProduct.Size = new System.Drawing.Size(500, 113);
            this.groupBoxProduct.TabIndex = 0;
            this.groupBoxProduct.TabStop = false;
            this.groupBoxProduct.Text = "製品情報";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::tw2pmr.Properties.Resources.priteto_logo;
            this.pictureBox1.Location = new System.Drawing.Point(363, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(131, 77);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // labelVerCompany
            // 
            this.labelVerCompany.AutoSize = true;
            this.labelVerCompany.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelVerCompany.Location = new System.Drawing.Point(22, 61);
            this.labelVerCompany.Name = "labelVerCompany";
            this.labelVerCompany.Size = new System.Drawing.Size(151, 13);
            this.labelVerCompany.TabIndex = 2;
            this.labelVerCompany.Text = "株式会社サンプルソフト";
            // 
            // labelVerProduct
            // 
            this.labelVerProduct.AutoSize = true;
            this.labelVerProduct.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelVerProduct.Location = new System.Drawing.Point(22, 28);
            this.labelVerProduct.Name = "labelVerProduct";
            this.labelVerProduct.Size = new System.Drawing.Size(56, 16);
            this.labelVerProduct.TabIndex = 1;
            this.labelVerProduct.Text = "製品名";
            // 
            // linkLabelVerUrl
            // 
            this.linkLabelVerUrl.AutoSize = true;
            this.linkLabelVerUrl.Location = new System.Drawing.Point(23, 83);
            this.linkLabelVerUrl.Name = "linkLabelVerUrl";
            this.linkLabelVerUrl.Size = new System.Drawing.Size(134, 12);
            this.linkLabelVerUrl.TabIndex = 3;
            this.linkLabelVerUrl.TabStop = true;
            this.linkLabelVerUrl.Text = "http://www.vendor.example/";
            this.linkLabelVerUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelVerUrl_LinkClicked);
            // 
            // fontDialog
            // 
            this.fontDialog.AllowVerticalFonts = false;
            this.fontDialog.ShowEffects = false;
            // 
            // FormSetting
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(592, 366);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetting";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "tw2pmr";
            this.Load += new System.EventHandler(this.formMain_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.groupBoxCommand.ResumeLayout(false);
            this.groupBoxCommand.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.groupBoxExCommand.ResumeLayout(false);
            this.groupBoxExCommand.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.panelEn.ResumeLayout(false);
            this.panelEn.PerformLayout();
            this.tabPageVersion.ResumeLayout(false);
            this.groupBoxVerApplication.ResumeLayout(false);
            this.groupBoxProduct.ResumeLayout(false);
            this.groupBoxProduct.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
