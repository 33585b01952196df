/*
 * Modal dialog that shows a user name and reads back a typed password. The designer gives both
 * buttons a DialogResult, so the caller checks for OK after the dialog closes and then reads
 * password.
 */
using System;
using System.Windows.Forms;


namespace tw2pmr
{
	public partial class FormPassword : Form
	{
		#region 基礎処理
		public FormPassword()
		{
			InitializeComponent();
		}
		#endregion

		#region イベント
		#region [OK]ボタン
		private void buttonOk_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		#endregion

		#region [キャンセル]ボタン
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		#endregion
		#endregion

		#region プロパティ
		public string userName
		{
			set
			{
				labelUserName.Text = value;
			}
		}
		public string password
		{
			get { return textBoxPassword.Text; }
		}
		#endregion
	}
}
