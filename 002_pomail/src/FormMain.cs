/*
 * Shows a form that loads a Shift_JIS text file, where the first line becomes the mail subject and
 * the rest becomes the body, and then sends it as mail over SMTP. The constructor reads the host,
 * addresses, file, credentials, port and backup flag from the app settings, and a command-line
 * path replaces the configured file. After a successful send with backups on, the file is renamed
 * with a time stamp and an empty file takes its place. The send button is disabled while a send
 * runs and after a rename, and it is enabled again by loading or editing the body.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using System.Net;
using System.Net.Mail;
using tw2pmr;

namespace pomail
{
    public class FormMain : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBoxSubject;
        private TextBox textBoxBody;
        private Label label1;
        private Label label2;
        private Button buttonOK;
        private Button buttonEnd;
        private Label labelTo;
        private TextBox textBoxTo;
        private Label labelFile;
        private TextBox textBoxFile;
        private Button buttonFile;
        private OpenFileDialog openFileDialog;

        //設定情報
        private string mail_host = "";
        private string mail_to = "";
        private string mail_from = "";
        private string mail_file = "";
        private string smtp_user = "";
        private string smtp_password = "";
        /// <summary>
        /// Stays 25 when the "smtp_port" setting is missing or empty.
        /// </summary>
        private int smtp_port = 25;
        private bool make_backup = true;
        //メールデータ
        PomeraMail pomeraMail;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            textBoxSubject = new TextBox();
            textBoxBody = new TextBox();
            label1 = new Label();
            label2 = new Label();
            buttonOK = new Button();
            buttonEnd = new Button();
            labelTo = new Label();
            textBoxTo = new TextBox();
            labelFile = new Label();
            textBoxFile = new TextBox();
            buttonFile = new Button();
            openFileDialog = new OpenFileDialog();
            this.SuspendLayout();
            //
            // textBoxSubject
            //
            textBoxSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxSubject.Location = new Point(47, 89);
            textBoxSubject.Name = "textBoxSubject";
            textBoxSubject.Size = new Size(232, 19);
            textBoxSubject.TabIndex = 6;
            //
            // textBoxBody
            //
            textBoxBody.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBoxBody.Location = new Point(47, 114);
            textBoxBody.Multiline = true;
            textBoxBody.Name = "textBoxBody";
            textBoxBody.ScrollBars = ScrollBars.Vertical;
            textBoxBody.Size = new Size(232, 104);
            textBoxBody.TabIndex = 8;
            textBoxBody.TextChanged += new EventHandler(textBoxBody_TextChanged);
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(12, 92);
            label1.Name = "label1";
            label1.Size = new Size(29, 12);
            label1.TabIndex = 5;
            label1.Text = "件名";
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new Point(12, 117);
            label2.Name = "label2";
            label2.Size = new Size(29, 12);
            label2.TabIndex = 7;
            label2.Text = "本文";
            //
            // buttonOK
            //
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonOK.Location = new Point(47, 224);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(100, 30);
            buttonOK.TabIndex = 9;
            buttonOK.Text = "投稿";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            //
            // buttonEnd
            //
            buttonEnd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonEnd.DialogResult = DialogResult.Cancel;
            buttonEnd.Location = new Point(191, 224);
            buttonEnd.Name = "buttonEnd";
            buttonEnd.Size = new Size(89, 30);
            buttonEnd.TabIndex = 10;
            buttonEnd.Text = "終了";
            buttonEnd.UseVisualStyleBackColor = true;
            buttonEnd.Click += new EventHandler(buttonCancel_Click);
            //
            // labelTo
            //
            labelTo.AutoSize = true;
            labelTo.Location = new Point(12, 67);
            labelTo.Name = "labelTo";
            labelTo.Size = new Size(18, 12);
            labelTo.TabIndex = 3;
            labelTo.Text = "To";
            //
            // textBoxTo
            //
            textBoxTo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxTo.Location = new Point(47, 64);
            textBoxTo.Name = "textBoxTo";
            textBoxTo.Size = new Size(232, 19);
            textBoxTo.TabIndex = 4;
            //
            // labelFile
            //
            labelFile.AutoSize = true;
            labelFile.Location = new Point(12, 16);
            labelFile.Name = "labelFile";
            labelFile.Size = new Size(39, 12);
            labelFile.TabIndex = 0;
            labelFile.Text = "ファイル";
            //
            // textBoxFile
            //
            textBoxFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxFile.Location = new Point(59, 13);
            textBoxFile.Name = "textBoxFile";
            textBoxFile.ReadOnly = true;
            textBoxFile.Size = new Size(162, 19);
            textBoxFile.TabIndex = 1;
            //
            // buttonFile
            //
            buttonFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonFile.Location = new Point(227, 11);
            buttonFile.Name = "buttonFile";
            buttonFile.Size = new Size(53, 23);
            buttonFile.TabIndex = 2;
            buttonFile.Text = "参照";
            buttonFile.UseVisualStyleBackColor = true;
            buttonFile.Click += new EventHandler(buttonFile_Click);
            //
            // openFileDialog
            //
            openFileDialog.FileName = "openFileDialog1";
            //
            // FormMain
            //
            this.AcceptButton = buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = buttonEnd;
            this.ClientSize = new Size(292, 266);
            this.Controls.Add(buttonFile);
            this.Controls.Add(textBoxFile);
            this.Controls.Add(labelFile);
            this.Controls.Add(textBoxTo);
            this.Controls.Add(labelTo);
            this.Controls.Add(buttonEnd);
            this.Controls.Add(buttonOK);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(textBoxBody);
            this.Controls.Add(textBoxSubject);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.Text = "pomail";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FormMain(string argFile)
        {
            // Must run first, because every control used below is created there.
            InitializeComponent();
            //起動してボタンを押してもらいやすくするため
            buttonFile.Focus();
            //設定情報の読み出し
            mail_host = ConfigurationSettings.AppSettings["mail_host"];
            mail_to = ConfigurationSettings.AppSettings["mail_to"];
            mail_from = ConfigurationSettings.AppSettings["mail_from"];
            mail_file = ConfigurationSettings.AppSettings["mail_file"];
            smtp_user = ConfigurationSettings.AppSettings["smtp_user"];
            smtp_password = ConfigurationSettings.AppSettings["smtp_password"];
            string buf_port = ConfigurationSettings.AppSettings["smtp_port"];
            if ( !string.IsNullOrEmpty(buf_port))
            {
                // A value that is not a number makes int.Parse throw here, before the form is
                // shown.
                smtp_port = int.Parse(buf_port);
            }
            string buf_backup = ConfigurationSettings.AppSettings["backup"];
            // Only the exact value "0" turns backups off; a missing setting or any other value
            // keeps them on.
            if ( buf_backup != null && buf_backup.CompareTo("0") == 0 )
            {
                make_backup = false;
            }
            //コマンドライン引数が指定されていれば優先して利用する
            if (!string.IsNullOrEmpty(argFile))
            {
                mail_file = argFile;
            }
            //入力フォーム
            textBoxFile.Text = mail_file;
            textBoxTo.Text = mail_to;
            // Sending stays off until a file is loaded or the body changes.
            buttonOK.Enabled = false;
            //読み出しファイルがあればフォーム上に表示
            if (File.Exists(mail_file))
            {
                pomeraMail = LoadTxtFile(mail_file);
                textBoxSubject.Text = pomeraMail.Subject;
                // Assigning Body raises textBoxBody_TextChanged, which also enables the send
                // button if the text actually changed.
                textBoxBody.Text = pomeraMail.Body;
                textBoxSubject.Focus();
                buttonOK.Enabled = true;
            }
            else
            {
                // With no file present, the form starts with an empty subject and body.
                pomeraMail = new PomeraMail();
            }


        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.AppStarting;
            // SendMail runs on the UI thread, so the button is off until it returns, which blocks
            // a second click from sending twice.
            buttonOK.Enabled = false;
            // The To address comes from the text box, so the user's edits are used; the sender,
            // host and credentials come from the settings.
            int buf = SendMail(mail_from, textBoxTo.Text, textBoxSubject.Text, textBoxBody.Text, mail_host, smtp_user, smtp_password);
            // Only 0 counts as success; a cancelled password prompt (1) and an error (-1) both
            // just re-enable the button.
            if (buf == 0)
            {
                string message = "投稿しました。";
                if (make_backup && !string.IsNullOrEmpty(textBoxFile.Text) && File.Exists(textBoxFile.Text))
                {
                    string dir = Path.GetDirectoryName(textBoxFile.Text);
                    string file = Path.GetFileNameWithoutExtension(textBoxFile.Text);
                    DateTime dt = DateTime.Now;
                    // The stamp has minute resolution, e.g. 9:05 gives hour "09" and minute "05".
                    // A second send within the same minute gets a number after the stamp, e.g.
                    // "_200901020905_1", so no backup is overwritten.
                    string tmstamp = "_" + string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute);
                    string backup_file = Path.Combine(dir, file + tmstamp + ".txt");
                    // Tries _1, _2 and so on until a name is free.
                    for (int n = 1; File.Exists(backup_file); n++)
                    {
                        backup_file = Path.Combine(dir, file + tmstamp + "_" + n + ".txt");
                    }
                    FileStream f;
                    // The sent text is kept under the backup name, and the original path becomes
                    // an empty file, so the next run starts blank.
                    File.Move(textBoxFile.Text, backup_file);
                    f = File.Create(textBoxFile.Text);
                    f.Close();
                    //ファイル名変更時はメールフォームの内容消去しておく
                    textBoxSubject.Text = "";
                    textBoxBody.Text = "";
                    // This must come after the body is cleared, because clearing it raises
                    // TextChanged, which would enable the button again.
                    buttonOK.Enabled = false;
                    message += "\r\nファイル名を変更しました。\r\n" + Path.GetFileName(backup_file);
                }
                MessageBox.Show(message, "終了", MessageBoxButtons.OK);
                // Without backups the same text can be sent again at once; after a rename the
                // button stays off until the body changes.
                if (!make_backup)
                {
                    buttonOK.Enabled = true;
                }
            }
            else
            {
                buttonOK.Enabled = true;
            }
            Cursor.Current = Cursors.Default;
        }

        private int SendMail(string from, string to, string subject, string body, string host, string user, string password)
        {
            try
            {
                MailMessage myMessage = new MailMessage();
                Encoding iso2022jp;
                // Only the subject goes through myEncode; the body is assigned as plain text and
                // is not encoded here.
                iso2022jp = Encoding.GetEncoding("iso-2022-jp");
                myMessage.From = new MailAddress(from);
                myMessage.To.Add(new MailAddress(to));
                myMessage.Subject = myEncode(subject, iso2022jp);
                myMessage.Body = body;
                SmtpClient mySmtpClient = new SmtpClient();
                // Credentials and SSL are set only when an SMTP user is configured; otherwise the
                // client sends with neither.
                if (!string.IsNullOrEmpty(user))
                {
                    string pass;
                    // An empty configured password makes the user type one in FormPassword, and it
                    // is not stored.
                    if (string.IsNullOrEmpty(password))
                    {
                        FormPassword f = new FormPassword();
                        DialogResult ret = f.ShowDialog();
                        if (ret == DialogResult.Cancel)
                        {
                            f.Dispose();
                            // Cancelling returns 1 and shows no error box.
                            return 1;
                        }
                        ;
                        pass = f.password;
                        f.Dispose();
                    }
                    else
                    {
                        pass = password;
                    }
                    mySmtpClient.Credentials = new NetworkCredential(user, pass);
                    mySmtpClient.EnableSsl = true;
                }

                mySmtpClient.Host = host;
                mySmtpClient.Port = smtp_port;
                mySmtpClient.Send(myMessage);
                myMessage.Dispose();
            }
            catch (Exception e)
            {
                string errorMessage = e.Message;
                if (e.InnerException != null)
                {
                    // The inner exception's message is added on a new line after the outer one.
                    errorMessage += "\r\n" + e.InnerException.Message;
                }
                MessageBox.Show(errorMessage, "エラー", MessageBoxButtons.OK);
                return -1;
            }

            return 0;
        }

        //エンコードする
        private string myEncode(string str, Encoding enc)
        {
            // Builds an RFC 2047 "B" encoded word: the whole string is encoded as bytes, turned
            // into Base64, and wrapped as =?charset?B?data?=, using the encoding's BodyName as the
            // charset.
            string base64String = Convert.ToBase64String( enc.GetBytes(str) );
            return string.Format("=?{0}?B?{1}?=", enc.BodyName, base64String);
        }

        //参照ボタン
        private void buttonFile_Click(object sender, EventArgs e)
        {
            //初期表示するファイルを指定
            openFileDialog.FileName = textBoxFile.Text;
            //はじめに ".txt" が選択されているようにする
            openFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.* ";
            // Loads the file only when the dialog is confirmed; cancelling leaves the current file
            // and text as they are.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxFile.Text = openFileDialog.FileName;
                pomeraMail = LoadTxtFile(textBoxFile.Text);
                textBoxSubject.Text = pomeraMail.Subject;
                textBoxBody.Text = pomeraMail.Body;
                // The send button is not enabled here directly; it depends on the TextChanged
                // event raised by the body assignment.
                textBoxSubject.Focus();
            }
        }

        //ファイル読み込みとメールデータ構造への格納
        private PomeraMail LoadTxtFile(string fileName)
        {
            PomeraMail tmpMail = new PomeraMail();
            try
            {
                // The file is read as Shift_JIS, whatever its actual encoding.
                using (var hTxt = new System.IO.StreamReader(fileName, Encoding.GetEncoding("Shift_JIS")))
                {
                    // For an empty file ReadLine returns null, so Subject is null rather than "".
                    tmpMail.Subject = hTxt.ReadLine();
                    tmpMail.Body = hTxt.ReadToEnd();
                }
            }
            catch
            {
            }
            // If the read fails, the fields keep whatever was assigned before the failure, at
            // first "", and no error is shown.
            return tmpMail;
        }

        private void textBoxBody_TextChanged(object sender, EventArgs e)
        {
            // Any change turns sending on, including changes made by code such as loading a file.
            buttonOK.Enabled = true;
        }
    }
}
