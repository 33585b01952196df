namespace tw2pmr
{
    partial class FormType
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormType));
            this.radioButtonTimeline = new System.Windows.Forms.RadioButton();
            this.radioButtonList = new System.Windows.Forms.RadioButton();
            this.radioButtonSearch = new System.Windows.Forms.RadioButton();
            this.labelKeywordFile = new System.Windows.Forms.Label();
            this.textBoxKeywordFile = new System.Windows.Forms.TextBox();
            this.textBoxListId = new System.Windows.Forms.TextBox();
            this.textBoxListUser = new System.Windows.Forms.TextBox();
            this.labelListId = new System.Windows.Forms.Label();
            this.labelKeyword = new System.Windows.Forms.Label();
            this.labelListUser = new System.Windows.Forms.Label();
            this.textBoxKeyword = new System.Windows.Forms.TextBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonUnreadReset = new System.Windows.Forms.Button();
            this.labelLastIdTitle = new System.Windows.Forms.Label();
            this.groupBoxRead = new System.Windows.Forms.GroupBox();
            this.labelLastId = new System.Windows.Forms.Label();
            this.radioButtonUser = new System.Windows.Forms.RadioButton();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelUserName = new System.Windows.Forms.Label();
            this.checkBoxUnreadAll = new System.Windows.Forms.CheckBox();
            this.labelLang = new System.Windows.Forms.Label();
            this.comboBoxLang = new System.Windows.Forms.ComboBox();
            this.checkBoxMinusIncludeRetweets = new System.Windows.Forms.CheckBox();
            this.checkBoxOutputUrl = new System.Windows.Forms.CheckBox();
            this.groupBoxRead.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonTimeline
            // 
            this.radioButtonTimeline.AutoSize = true;
            this.radioButtonTimeline.Checked = true;
            this.radioButtonTimeline.Location = new System.Drawing.Point(13, 15);
            this.radioButtonTimeline.Name = "radioButtonTimeline";
            this.radioButtonTimeline.Size = new System.Drawing.Size(110, 16);
            this.radioButtonTimeline.TabIndex = 0;
            this.radioButtonTimeline.TabStop = true;
            this.radioButtonTimeline.Text = "自分のタイムライン";
            this.radioButtonTimeline.UseVisualStyleBackColor = true;
            this.radioButtonTimeline.CheckedChanged += new System.EventHandler(this.radioButtonTimeline_CheckedChanged);
            // 
            // radioButtonList
            // 
            this.radioButtonList.AutoSize = true;
            this.radioButtonList.Location = new System.Drawing.Point(13, 86);
            this.radioButtonList.Name = "radioButtonList";
            this.radioButtonList.Size = new System.Drawing.Size(47, 16);
            this.radioButtonList.TabIndex = 2;
            this.radioButtonList.Text = "リスト";
            this.radioButtonList.UseVisualStyleBackColor = true;
            this.radioButtonList.CheckedChanged += new System.EventHandler(this.radioButtonList_CheckedChanged);
            // 
            // radioButtonSearch
            // 
            this.radioButtonSearch.AutoSize = true;
            this.radioButtonSearch.Location = new System.Drawing.Point(13, 133);
            this.radioButtonSearch.Name = "radioButtonSearch";
            this.radioButtonSearch.Size = new System.Drawing.Size(47, 16);
            this.radioButtonSearch.TabIndex = 3;
            this.radioButtonSearch.Text = "検索";
            this.radioButtonSearch.UseVisualStyleBackColor = true;
            this.radioButtonSearch.CheckedChanged += new System.EventHandler(this.radioButtonSearch_CheckedChanged);
            // 
            // labelKeywordFile
            // 
            this.labelKeywordFile.AutoSize = true;
            this.labelKeywordFile.Location = new System.Drawing.Point(37, 186);
            this.labelKeywordFile.Name = "labelKeywordFile";
            this.labelKeywordFile.Size = new System.Drawing.Size(51, 12);
            this.labelKeywordFile.TabIndex = 14;
            this.labelKeywordFile.Text = "ファイル名";
            // 
            // textBoxKeywordFile
            // 
            this.textBoxKeywordFile.Location = new System.Drawing.Point(114, 183);
            this.textBoxKeywordFile.Name = "textBoxKeywordFile";
            this.textBoxKeywordFile.Size = new System.Drawing.Size(247, 19);
            this.textBoxKeywordFile.TabIndex = 15;
            // 
            // textBoxListId
            // 
            this.textBoxListId.Enabled = false;
            this.textBoxListId.Location = new System.Drawing.Point(235, 108);
            this.textBoxListId.Name = "textBoxListId";
            this.textBoxListId.Size = new System.Drawing.Size(108, 19);
            this.textBoxListId.TabIndex = 9;
            // 
            // textBoxListUser
            // 
            this.textBoxListUser.Enabled = false;
            this.textBoxListUser.Location = new System.Drawing.Point(79, 108);
            this.textBoxListUser.Name = "textBoxListUser";
            this.textBoxListUser.Size = new System.Drawing.Size(100, 19);
            this.textBoxListUser.TabIndex = 7;
            // 
            // labelListId
            // 
            this.labelListId.AutoSize = true;
            this.labelListId.Location = new System.Drawing.Point(200, 111);
            this.labelListId.Name = "labelListId";
            this.labelListId.Size = new System.Drawing.Size(29, 12);
            this.labelListId.TabIndex = 8;
            this.labelListId.Text = "リスト";
            // 
            // labelKeyword
            // 
            this.labelKeyword.AutoSize = true;
            this.labelKeyword.Location = new System.Drawing.Point(37, 159);
            this.labelKeyword.Name = "labelKeyword";
            this.labelKeyword.Size = new System.Drawing.Size(53, 12);
            this.labelKeyword.TabIndex = 10;
            this.labelKeyword.Text = "キーワード";
            // 
            // labelListUser
            // 
            this.labelListUser.AutoSize = true;
            this.labelListUser.Location = new System.Drawing.Point(37, 111);
            this.labelListUser.Name = "labelListUser";
            this.labelListUser.Size = new System.Drawing.Size(35, 12);
            this.labelListUser.TabIndex = 6;
            this.labelListUser.Text = "ユーザ";
            // 
            // textBoxKeyword
            // 
            this.textBoxKeyword.Enabled = false;
            this.textBoxKeyword.Location = new System.Drawing.Point(114, 156);
            this.textBoxKeyword.Name = "textBoxKeyword";
            this.textBoxKeyword.Size = new System.Drawing.Size(247, 19);
            this.textBoxKeyword.TabIndex = 11;
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Location = new System.Drawing.Point(340, 243);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(81, 23);
            this.buttonApply.TabIndex = 22;
            this.buttonApply.Text = "適用";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(427, 243);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 23;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonUnreadReset
            // 
            this.buttonUnreadReset.Location = new System.Drawing.Point(120, 18);
            this.buttonUnreadReset.Name = "buttonUnreadReset";
            this.buttonUnreadReset.Size = new System.Drawing.Size(86, 21);
            this.buttonUnreadReset.TabIndex = 21;
            this.buttonUnreadReset.Text = "未読リセット";
            this.buttonUnreadReset.UseVisualStyleBackColor = true;
            this.buttonUnreadReset.Click += new System.EventHandler(this.buttonUnreadReset_Click);
            // 
            // labelLastIdTitle
            // 
            this.labelLastIdTitle.AutoSize = true;
            this.labelLastIdTitle.Location = new System.Drawing.Point(6, 25);
            this.labelLastIdTitle.Name = "labelLastIdTitle";
            this.labelLastIdTitle.Size = new System.Drawing.Size(76, 12);
            this.labelLastIdTitle.TabIndex = 19;
            this.labelLastIdTitle.Text = "最終ツイートID";
            // 
            // groupBoxRead
            // 
            this.groupBoxRead.Controls.Add(this.labelLastId);
            this.groupBoxRead.Controls.Add(this.labelLastIdTitle);
            this.groupBoxRead.Controls.Add(this.buttonUnreadReset);
            this.groupBoxRead.Location = new System.Drawing.Point(18, 243);
            this.groupBoxRead.Name = "groupBoxRead";
            this.groupBoxRead.Size = new System.Drawing.Size(236, 55);
            this.groupBoxRead.TabIndex = 18;
            this.groupBoxRead.TabStop = false;
            this.groupBoxRead.Text = "未読管理";
            this.groupBoxRead.Visible = false;
            // 
            // labelLastId
            // 
            this.labelLastId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelLastId.Location = new System.Drawing.Point(88, 20);
            this.labelLastId.Name = "labelLastId";
            this.labelLastId.Size = new System.Drawing.Size(26, 19);
            this.labelLastId.TabIndex = 20;
            this.labelLastId.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // radioButtonUser
            // 
            this.radioButtonUser.AutoSize = true;
            this.radioButtonUser.Location = new System.Drawing.Point(13, 37);
            this.radioButtonUser.Name = "radioButtonUser";
            this.radioButtonUser.Size = new System.Drawing.Size(53, 16);
            this.radioButtonUser.TabIndex = 1;
            this.radioButtonUser.Text = "ユーザ";
            this.radioButtonUser.UseVisualStyleBackColor = true;
            this.radioButtonUser.CheckedChanged += new System.EventHandler(this.radioButtonUser_CheckedChanged);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Enabled = false;
            this.textBoxUserName.Location = new System.Drawing.Point(79, 59);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(100, 19);
            this.textBoxUserName.TabIndex = 5;
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(37, 62);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(35, 12);
            this.labelUserName.TabIndex = 4;
            this.labelUserName.Text = "ユーザ";
            // 
            // checkBoxUnreadAll
            // 
            this.checkBoxUnreadAll.AutoSize = true;
            this.checkBoxUnreadAll.Location = new System.Drawing.Point(13, 221);
            this.checkBoxUnreadAll.Name = "checkBoxUnreadAll";
            this.checkBoxUnreadAll.Size = new System.Drawing.Size(188, 16);
            this.checkBoxUnreadAll.TabIndex = 17;
            this.checkBoxUnreadAll.Text = "可能な限り古いツイートを取得する";
            this.checkBoxUnreadAll.UseVisualStyleBackColor = true;
            this.checkBoxUnreadAll.Visible = false;
            // 
            // labelLang
            // 
            this.labelLang.AutoSize = true;
            this.labelLang.Location = new System.Drawing.Point(386, 159);
            this.labelLang.Name = "labelLang";
            this.labelLang.Size = new System.Drawing.Size(29, 12);
            this.labelLang.TabIndex = 12;
            this.labelLang.Text = "言語";
            // 
            // comboBoxLang
            // 
            this.comboBoxLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLang.FormattingEnabled = true;
            this.comboBoxLang.Location = new System.Drawing.Point(421, 156);
            this.comboBoxLang.Name = "comboBoxLang";
            this.comboBoxLang.Size = new System.Drawing.Size(81, 20);
            this.comboBoxLang.TabIndex = 13;
            // 
            // checkBoxMinusIncludeRetweets
            // 
            this.checkBoxMinusIncludeRetweets.AutoSize = true;
            this.checkBoxMinusIncludeRetweets.Location = new System.Drawing.Point(388, 186);
            this.checkBoxMinusIncludeRetweets.Name = "checkBoxMinusIncludeRetweets";
            this.checkBoxMinusIncludeRetweets.Size = new System.Drawing.Size(94, 16);
            this.checkBoxMinusIncludeRetweets.TabIndex = 16;
            this.checkBoxMinusIncludeRetweets.Text = "リツイートを除く";
            this.checkBoxMinusIncludeRetweets.UseVisualStyleBackColor = true;
            // 
            // checkBoxOutputUrl
            // 
            this.checkBoxOutputUrl.AutoSize = true;
            this.checkBoxOutputUrl.Checked = true;
            this.checkBoxOutputUrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOutputUrl.Location = new System.Drawing.Point(261, 221);
            this.checkBoxOutputUrl.Name = "checkBoxOutputUrl";
            this.checkBoxOutputUrl.Size = new System.Drawing.Size(98, 16);
            this.checkBoxOutputUrl.TabIndex = 24;
            this.checkBoxOutputUrl.Text = "URLを出力する";
            this.checkBoxOutputUrl.UseVisualStyleBackColor = true;
            // 
            // FormType
            // 
            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(514, 278);
            this.Controls.Add(this.checkBoxOutputUrl);
            this.Controls.Add(this.checkBoxMinusIncludeRetweets);
            this.Controls.Add(this.comboBoxLang);
            this.Controls.Add(this.labelLang);
            this.Controls.Add(this.checkBoxUnreadAll);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.radioButtonUser);
            this.Controls.Add(this.groupBoxRead);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.labelKeywordFile);
            this.Controls.Add(this.textBoxKeywordFile);
            this.Controls.Add(this.textBoxListId);
            this.Controls.Add(this.textBoxListUser);
            this.Controls.Add(this.labelListId);
            this.Controls.Add(this.labelKeyword);
            this.Controls.Add(this.labelListUser);
            this.Controls.Add(this.textBoxKeyword);
            this.Controls.Add(this.radioButtonSearch);
            this.Controls.Add(this.radioButtonList);
            this.Controls.Add(this.radioButtonTimeline);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormType";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.FormType_Load);
            this.Shown += new System.EventHandler(this.FormType_Shown);
            this.groupBoxRead.ResumeLayout(false);
            this.groupBoxRead.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.RadioButton radioButtonTimeline;
        private System.Windows.Forms.RadioButton radioButtonList;
        private System.Windows.Forms.RadioButton radioButtonSearch;
        private System.Windows.Forms.Label labelKeywordFile;
        private System.Windows.Forms.TextBox textBoxKeywordFile;
        private System.Windows.Forms.TextBox textBoxListId;
        private System.Windows.Forms.TextBox textBoxListUser;
        private System.Windows.Forms.Label labelListId;
        private System.Windows.Forms.Label labelKeyword;
        private System.Windows.Forms.Label labelListUser;
        private System.Windows.Forms.TextBox textBoxKeyword;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonUnreadReset;
        private System.Windows.Forms.Label labelLastIdTitle;
        private System.Windows.Forms.GroupBox groupBoxRead;
        private System.Windows.Forms.Label labelLastId;
        private System.Windows.Forms.RadioButton radioButtonUser;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.CheckBox checkBoxUnreadAll;
        private System.Windows.Forms.Label labelLang;
        private System.Windows.Forms.ComboBox comboBoxLang;
        private System.Windows.Forms.CheckBox checkBoxMinusIncludeRetweets;
        private System.Windows.Forms.CheckBox checkBoxOutputUrl;
    }
}
