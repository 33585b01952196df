/*
 * Edits one StatusType entry in a dialog. The constructor clones the caller's entry into Setting
 * and fills the controls. Load disables the timeline choice when another entry already uses the
 * timeline name, then enables the inputs that fit the entry's type. The radio handlers switch
 * those inputs as the user changes type. Apply checks the input, rebuilds Setting for the chosen
 * type, clears lastId when the source changed and checks the new name against
 * Settings.Instance.statusType before closing with OK. IsAdd is read in Load, so it must be set
 * after construction and before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace tw2pmr
{
    public partial class FormType : Form
    {
        /// <summary>
        /// Apply writes into this copy before the name check, so after a rejected Apply it may
        /// already hold new values; only DialogResult.OK marks it as final.
        /// </summary>
        public StatusType Setting;
        // The caller's entry; Setting is a copy of it, so キャンセル leaves it as it was.
        private StatusType stored;
        /// <summary>
        /// When true, Load shows the checkbox for fetching the oldest tweets possible.
        /// </summary>
        public bool IsAdd;
        /// <summary>
        /// These three are taken from the clone at construction, so Apply can tell whether the
        /// list, keyword or user changed and clear lastId.
        /// </summary>
        private string oldName;
        private string oldKeyword;
        private string oldUserName;
        
        public FormType(StatusType param)
        {
            InitializeComponent();
            stored = param;
            Setting = param.Clone();
            oldName = Setting.name;
            oldKeyword = Setting.searchKey;
            oldUserName = Setting.userName;
            textBoxListUser.Text = Setting.listUser;
            textBoxListId.Text = Setting.listId;
            textBoxKeyword.Text = Setting.searchKey;
            textBoxUserName.Text = Setting.userName;
            // The combo gets its items in langList order, so a combo index is also a langList
            // index; Apply depends on this when it reads the language.
            foreach (CodeName cn in Settings.langList)
            {
                comboBoxLang.Items.Add(cn.name);
            }
            // With an empty langList nothing is selected and SelectedIndex stays -1.
            if (comboBoxLang.Items.Count > 0) comboBoxLang.SelectedIndex = 0;
            checkBoxMinusIncludeRetweets.Checked = Setting.minusIncludeRetweets;
            checkBoxOutputUrl.Checked = Setting.outputUrl;
        }

        private void FormType_Load(object sender, EventArgs e)
        {
            if (IsAdd)
            {
                checkBoxUnreadAll.Visible = true;
            }
            // At most one entry may use the timeline name: the option is disabled when some stored
            // entry has it and this entry does not.
            foreach(StatusType st in Settings.Instance.statusType){
                if(st.name.CompareTo(Settings.fileTimeline)==0 && Setting.name.CompareTo(Settings.fileTimeline)!=0){
                    radioButtonTimeline.Enabled = false;
                }
            }
            textBoxListUser.Text = Setting.listUser;
            textBoxListId.Text = Setting.listId;
            textBoxKeyword.Text = Setting.searchKey;
            textBoxUserName.Text = Setting.userName;
            // A lastId of 0 means there is no read marker, shown as なし.
            if (Setting.lastId == 0)
            {
                labelLastId.Text = "なし";
            }
            else
            {
                labelLastId.Text = Setting.lastId.ToString();
            }
            // Setting Checked raises CheckedChanged only when the value changes, and the timeline
            // button starts checked, so each case sets the enabled states itself instead of
            // relying on the handlers.
            switch(Setting.type){
                case StatusType.TwType.Timeline:
                    radioButtonTimeline.Checked = true;
                    textBoxListId.Enabled = false;
                    textBoxListUser.Enabled = false;
                    textBoxKeyword.Enabled = false;
                    textBoxKeywordFile.Enabled = false;
                    textBoxUserName.Enabled = false;
                    comboBoxLang.Enabled = false;
                    checkBoxMinusIncludeRetweets.Enabled = false;
                    break;
                case StatusType.TwType.List:
                    radioButtonList.Checked = true;
                    textBoxListId.Enabled = true;
                    textBoxListUser.Enabled = true;
                    textBoxKeyword.Enabled = false;
                    textBoxKeywordFile.Enabled = false;
                    textBoxUserName.Enabled = false;
                    comboBoxLang.Enabled = false;
                    checkBoxMinusIncludeRetweets.Enabled = false;
                    textBoxListUser.Focus();
                    break;
                case StatusType.TwType.Search:
                    radioButtonSearch.Checked = true;
                    textBoxListId.Enabled = false;
                    textBoxListUser.Enabled = false;
                    textBoxKeyword.Enabled = true;
                    textBoxKeywordFile.Enabled = true;
                    // Only search entries load their name into the file name box; for other types
                    // it stays empty.
                    textBoxKeywordFile.Text = Setting.name;
                    textBoxUserName.Enabled = false;
                    comboBoxLang.Enabled = true;
                    checkBoxMinusIncludeRetweets.Enabled = true;
                    // The language is matched by code; if no code matches, the combo keeps index 0
                    // from the constructor.
                    foreach (CodeName cn in Settings.langList)
                    {
                        if (cn.code.CompareTo(Setting.lang) == 0) comboBoxLang.Text = cn.name;
                    }
                    textBoxKeyword.Focus();
                    break;
                case StatusType.TwType.User:
                    radioButtonUser.Checked = true;
                    textBoxListId.Enabled = false;
                    textBoxListUser.Enabled = false;
                    textBoxKeyword.Enabled = false;
                    textBoxKeywordFile.Enabled = false;
                    textBoxUserName.Enabled = true;
                    comboBoxLang.Enabled = false;
                    checkBoxMinusIncludeRetweets.Enabled = false;
                    textBoxUserName.Focus();
                    break;
            }
        }

        /// <summary>
        /// CheckedChanged fires for the button losing its check too, so each handler acts only when
        /// its own button is now checked.
        /// </summary>
        private void radioButtonTimeline_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonTimeline.Checked)
            {
                textBoxListId.Enabled = false;
                textBoxListUser.Enabled = false;
                textBoxKeyword.Enabled = false;
                textBoxKeywordFile.Enabled = false;
                textBoxUserName.Enabled = false;
                comboBoxLang.Enabled = false;
                checkBoxMinusIncludeRetweets.Enabled = false;
            }
        }

        private void radioButtonList_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonList.Checked)
            {
                textBoxListId.Enabled = true;
                textBoxListUser.Enabled = true;
                textBoxKeyword.Enabled = false;
                textBoxKeywordFile.Enabled = false;
                textBoxUserName.Enabled = false;
                comboBoxLang.Enabled = false;
                checkBoxMinusIncludeRetweets.Enabled = false;
                textBoxListUser.Focus();
            }
        }

        private void radioButtonSearch_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSearch.Checked)
            {
                textBoxListId.Enabled = false;
                textBoxListUser.Enabled = false;
                textBoxKeyword.Enabled = true;
                textBoxKeywordFile.Enabled = true;
                textBoxUserName.Enabled = false;
                comboBoxLang.Enabled = true;
                checkBoxMinusIncludeRetweets.Enabled = true;
                textBoxKeyword.Focus();
            }
        }

        private void radioButtonUser_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonUser.Checked)
            {
                textBoxListId.Enabled = false;
                textBoxListUser.Enabled = false;
                textBoxKeyword.Enabled = false;
                textBoxKeywordFile.Enabled = false;
                textBoxUserName.Enabled = true;
                comboBoxLang.Enabled = false;
                checkBoxMinusIncludeRetweets.Enabled = false;
                textBoxUserName.Focus();
            }
        }

        /// <summary>
        /// Reads the chosen type, checks its inputs and writes them into Setting. It clears the
        /// fields of the other types, then checks the name for clashes before closing with OK.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Starting from None keeps the dialog open on every early return below.
            DialogResult = DialogResult.None;
            if (radioButtonTimeline.Checked)
            {
                Setting.type = StatusType.TwType.Timeline;
                Setting.listUser = "";
                Setting.listId = "";
                Setting.searchKey = "";
                Setting.userName = "";
                // The timeline always uses the fixed timeline name, and its lastId is kept.
                Setting.name = Settings.fileTimeline;
            }
            else if (radioButtonList.Checked)
            {
                if (textBoxListUser.Text.Length == 0)
                {
                    MessageBox.Show("リストがありません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxListUser.Focus();
                    return;
                }
                if (textBoxListId.Text.Length == 0)
                {
                    MessageBox.Show("リストがありません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxListId.Focus();
                    return;
                }
                Setting.type = StatusType.TwType.List;
                Setting.listUser = textBoxListUser.Text;
                Setting.listId = textBoxListId.Text;
                Setting.searchKey = "";
                Setting.userName = "";
                // For list user "u" and list "l" the name becomes Settings.fileList followed by
                // "@u/l".
                Setting.name = Settings.fileList + "@" + Setting.listUser + "/" + Setting.listId;
                // As with search and user, the marker is cleared when the list itself changed.
                if (oldName.CompareTo(Setting.name) != 0) Setting.lastId = 0;
                
            }
            else if (radioButtonSearch.Checked)
            {
                if (textBoxKeyword.Text.Length == 0)
                {
                    MessageBox.Show("キーワードがありません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxKeyword.Focus();
                    return;
                }
                Setting.type = StatusType.TwType.Search;
                Setting.listUser = "";
                Setting.listId = "";
                Setting.searchKey = textBoxKeyword.Text;
                Setting.userName = "";
                Setting.name = textBoxKeywordFile.Text;
                // An empty file name falls back to the keyword with / : * ? " < > | and \ each
                // replaced by an underscore, so "a/b?" becomes "a_b_".
                if (string.IsNullOrEmpty(Setting.name)) {
                    Setting.name = Regex.Replace(Setting.searchKey, "[/:*?\"<>|\\\\]", "_");
                }
                // For search the reset compares the keyword, not the name, so renaming only the
                // file keeps the marker.
                if (oldKeyword.CompareTo(Setting.searchKey) != 0) Setting.lastId = 0;
                // The index is used directly in langList, which holds only while the combo was
                // filled from the same list.
                CodeName cn = (CodeName)Settings.langList[comboBoxLang.SelectedIndex];
                Setting.lang = cn.code;
                Setting.minusIncludeRetweets = checkBoxMinusIncludeRetweets.Checked;
            }
            else if (radioButtonUser.Checked)
            {
                if (textBoxUserName.Text.Length == 0)
                {
                    MessageBox.Show("ユーザがありません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxUserName.Focus();
                    return;
                }
                Setting.type = StatusType.TwType.User;
                Setting.listUser = "";
                Setting.listId = "";
                Setting.searchKey = "";
                Setting.userName = textBoxUserName.Text;
                // A user entry is named after the user.
                Setting.name = textBoxUserName.Text;
                if (oldUserName.CompareTo(Setting.userName) != 0) Setting.lastId = 0;
            }
            // The clash check runs after Setting.name has been rebuilt for the chosen type, so it
            // compares the new name. The caller's entry itself is skipped, so an edited entry
            // never clashes with its own stored copy.
            foreach (StatusType st in Settings.Instance.statusType)
            {
                if (!st.Equals(stored))
                {
                    if (st.name.CompareTo(Setting.name) == 0)
                    {
                        MessageBox.Show("重複する名前があります。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    else if (st.name.StartsWith(Setting.name) || Setting.name.StartsWith(st.name))
                    {
                        DialogResult r = MessageBox.Show("類似のファイル名があります。\n出力ファイルが壊れる可能性があります。\n続行してよろしいですか?", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (r == DialogResult.No) return;
                    }
                }
            }
            // This runs after the per-type resets, so a checked box sets the marker to 1 whatever
            // the branches left.
            if (checkBoxUnreadAll.Checked)
            {
                Setting.lastId = 1;
            }
            // outputUrl is taken for every type.
            Setting.outputUrl = checkBoxOutputUrl.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Nothing is copied back to stored; the caller's entry stays as it was.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();

        }
        private void buttonUnreadReset_Click(object sender, EventArgs e)
        {
            // This clears only the marker of Setting, the copy; キャンセル afterwards drops the reset.
            Setting.lastId = 0;
            labelLastId.Text = "なし";
        }

        /// <summary>
        /// Focus calls made in Load can come before the form is visible, so the field for the
        /// current type is focused again here; the timeline has no field and gets none.
        /// </summary>
        private void FormType_Shown(object sender, EventArgs e)
        {
            if (radioButtonList.Checked)
            {
                textBoxListUser.Focus();
            }
            else if (radioButtonSearch.Checked)
            {
                textBoxKeyword.Focus();
            }
            else if (radioButtonUser.Checked)
            {
                textBoxUserName.Focus();
            }
        }
    }
}
