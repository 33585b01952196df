/*
 * Shows a chosen checklist text file in a list box, lets a click flip an item's check mark, and
 * syncs the file through Program.syncTodo. Program.readFile parses the file into _todoList, and
 * the list box gets one line per entry in the same order, so a list box index is also an index
 * into _todoList. Each toggle saves the whole list back at once, and the run button syncs and then
 * reloads the display from the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace pomentodo
{
	public class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Replaced on every showData call and edited in place by toggles, which depend on it
		/// matching listBoxTodo.Items line for line.
		/// </summary>
		private List<todo> _todoList = new List<todo>();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBoxFile;
		private System.Windows.Forms.Button buttonFile;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelFile;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.ListBox listBoxTodo;
		private System.Windows.Forms.Label labelNotebook;
		private System.Windows.Forms.TextBox textBoxNotebook;
		private System.Windows.Forms.Label labelUser;
		private System.Windows.Forms.TextBox textBoxUser;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.textBoxFile = new System.Windows.Forms.TextBox();
			this.buttonFile = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelFile = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.listBoxTodo = new System.Windows.Forms.ListBox();
			this.labelNotebook = new System.Windows.Forms.Label();
			this.textBoxNotebook = new System.Windows.Forms.TextBox();
			this.labelUser = new System.Windows.Forms.Label();
			this.textBoxUser = new System.Windows.Forms.TextBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBoxFile
			// 
			this.textBoxFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxFile.Location = new System.Drawing.Point(59, 21);
			this.textBoxFile.Name = "textBoxFile";
			this.textBoxFile.ReadOnly = true;
			this.textBoxFile.Size = new System.Drawing.Size(160, 19);
			this.textBoxFile.TabIndex = 0;
			// 
			// buttonFile
			// 
			this.buttonFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonFile.Location = new System.Drawing.Point(225, 19);
			this.buttonFile.Name = "buttonFile";
			this.buttonFile.Size = new System.Drawing.Size(57, 23);
			this.buttonFile.TabIndex = 1;
			this.buttonFile.Text = "参照";
			this.buttonFile.UseVisualStyleBackColor = true;
			this.buttonFile.Click += new System.EventHandler(this.buttonFile_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(93, 231);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(79, 23);
			this.buttonOk.TabIndex = 3;
			this.buttonOk.Text = "実行";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(202, 231);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(78, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "終了";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// labelFile
			// 
			this.labelFile.AutoSize = true;
			this.labelFile.Location = new System.Drawing.Point(10, 24);
			this.labelFile.Name = "labelFile";
			this.labelFile.Size = new System.Drawing.Size(39, 12);
			this.labelFile.TabIndex = 5;
			this.labelFile.Text = "ファイル";
			// 
			// openFileDialog
			// 
			this.openFileDialog.FileName = "openFileDialog1";
			// 
			// listBoxTodo
			// 
			this.listBoxTodo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxTodo.FormattingEnabled = true;
			this.listBoxTodo.ItemHeight = 12;
			this.listBoxTodo.Location = new System.Drawing.Point(12, 57);
			this.listBoxTodo.Name = "listBoxTodo";
			this.listBoxTodo.Size = new System.Drawing.Size(268, 88);
			this.listBoxTodo.TabIndex = 8;
			this.listBoxTodo.SelectedIndexChanged += new System.EventHandler(this.listBoxTodo_SelectedIndexChanged);
			// 
			// labelNotebook
			// 
			this.labelNotebook.AutoSize = true;
			this.labelNotebook.Location = new System.Drawing.Point(10, 164);
			this.labelNotebook.Name = "labelNotebook";
			this.labelNotebook.Size = new System.Drawing.Size(55, 12);
			this.labelNotebook.TabIndex = 9;
			this.labelNotebook.Text = "ノートブック";
			// 
			// textBoxNotebook
			// 
			this.textBoxNotebook.Location = new System.Drawing.Point(71, 161);
			this.textBoxNotebook.Name = "textBoxNotebook";
			this.textBoxNotebook.Size = new System.Drawing.Size(100, 19);
			this.textBoxNotebook.TabIndex = 10;
			this.textBoxNotebook.Text = "sample";
			// 
			// labelUser
			// 
			this.labelUser.AutoSize = true;
			this.labelUser.Location = new System.Drawing.Point(10, 191);
			this.labelUser.Name = "labelUser";
			this.labelUser.Size = new System.Drawing.Size(45, 12);
			this.labelUser.TabIndex = 11;
			this.labelUser.Text = "ユーザー";
			// 
			// textBoxUser
			// 
			this.textBoxUser.Location = new System.Drawing.Point(71, 188);
			this.textBoxUser.Name = "textBoxUser";
			this.textBoxUser.Size = new System.Drawing.Size(65, 19);
			this.textBoxUser.TabIndex = 12;
			this.textBoxUser.Text = "sample_user";
			// 
			// labelPassword
			// 
			this.labelPassword.AutoSize = true;
			this.labelPassword.Location = new System.Drawing.Point(151, 191);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(52, 12);
			this.labelPassword.TabIndex = 13;
			this.labelPassword.Text = "パスワード";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(209, 188);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new System.Drawing.Size(65, 19);
			this.textBoxPassword.TabIndex = 14;
			this.textBoxPassword.Text = "YOUR_PASSWORD";
			this.textBoxPassword.UseSystemPasswordChar = true;
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.textBoxPassword);
			this.Controls.Add(this.labelPassword);
			this.Controls.Add(this.textBoxUser);
			this.Controls.Add(this.labelUser);
			this.Controls.Add(this.textBoxNotebook);
			this.Controls.Add(this.labelNotebook);
			this.Controls.Add(this.listBoxTodo);
			this.Controls.Add(this.labelFile);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonFile);
			this.Controls.Add(this.textBoxFile);
			this.Name = "FormMain";
			this.Text = "pomentodo";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public FormMain()
		{
			InitializeComponent();
		}
		
		private void buttonFile_Click(object sender, System.EventArgs e)
		{
			openFileDialog.FileName = textBoxFile.Text;
			openFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.* ";
			if(openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				textBoxFile.Text = openFileDialog.FileName;
				showData(textBoxFile.Text);
			}
		}
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Application.Exit();
		}
		/// <summary>
		/// A missing path keeps the old display. Otherwise a check-box entry shows as its on or off
		/// mark followed by its text, and a text entry as its text alone.
		/// </summary>
		private void showData(string fileName)
		{
			if (!System.IO.File.Exists(fileName)) return;
			
			listBoxTodo.Items.Clear();
			
            _todoList = Program.readFile(fileName);
			foreach(todo todo_entry in _todoList){
				string items="";
				
				if(todo_entry.Type==todo.ItemType.CheckBox)
				{
					if(todo_entry.Checked){
						items = Program.check_mark_on;
					}else{
						items = Program.check_mark_off;
					}
				}
				listBoxTodo.Items.Add(items + todo_entry.Text);
			}
		}
		private void checkedListBoxTodo_Click(object sender, System.EventArgs e)
		{

        }

		private void listBoxTodo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int idx = listBoxTodo.SelectedIndex;
			if (idx < 0) return;

			string line = (string)listBoxTodo.SelectedItem.ToString();
			if(line.Length > 0){
				// Switching selection off and back on clears it, so clicking the same line again
				// toggles it back. A line with no leading mark is left unchanged and nothing is
				// written.
				listBoxTodo.SelectionMode = SelectionMode.None;
				if(line.Substring(0, 1) == Program.check_mark_off){
					listBoxTodo.Items[idx] = Program.check_mark_on + line.Substring(1);
					_todoList[idx].Checked = true;
					// Stamping the file with the current time makes it newer than the note, so the
					// next sync sends this state up.
					Program.writeFile(textBoxFile.Text, _todoList, DateTime.Now);
				}else
					if(line.Substring(0, 1) == Program.check_mark_on){
						listBoxTodo.Items[idx] = Program.check_mark_off + line.Substring(1);
						_todoList[idx].Checked = false;
						Program.writeFile(textBoxFile.Text, _todoList, DateTime.Now);
					}
				listBoxTodo.SelectionMode = SelectionMode.One;
							
			}
			buttonOk.Focus();
		}
		/// <summary>
		/// An empty title makes syncTodo name the note after the file. The display is reloaded
		/// afterwards because the sync may have rewritten the file.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			string serverUri = "http://sandbox.evernote.com/";
			
			string fileName=""; 
			string notebookName="";
			string userName=""; 
			string password=""; 
			
			fileName = textBoxFile.Text;
			notebookName = textBoxNotebook.Text;
			userName = textBoxUser.Text;
			password = textBoxPassword.Text;
			// tags
			List<string> tagList = new List<string>();
			// font size xx-small x-small small medium large x-large xx-large 
			string fontSize = "medium";
			
			Program.syncTodo(serverUri, fileName, notebookName, "", userName, password, tagList, fontSize);
			showData(fileName);
		}
	}
}
