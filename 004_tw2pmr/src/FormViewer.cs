/*
 * Keeps a tray-resident window that, on a timer, pulls tweets for each configured status type
 * (list, search, single user or home timeline) through OAuth-signed GET requests, appends them as
 * text to numbered files and passes finished files to an external upload command. SettingUpdate
 * builds the tray menu and one tab per status type, then starts the first fetch. execSave stops
 * the periodic timer, starts the tray-icon animation and runs execSaveThread on a new thread; that
 * thread writes results into the tabs through Invoke and finally restarts the timer. The newest-ID
 * boundary held in each StatusType and saved to the last-ID file is what keeps a later run from
 * saving the same tweets again. Separately, WndProc reacts to a newly attached volume by running
 * the commands configured for its drive letter or volume label.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.IO.Pipes;
using OAuthLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace tw2pmr
{
  /// <summary>
  /// Main form; closing it from the window only hides it, and the process ends only through the
  /// tray menu's exit item.
  /// </summary>
  public class FormViewer : System.Windows.Forms.Form
  {
    /// <summary>
    /// Password held for the running process: copied from settings by SettingUpdate, or set by
    /// execSave to the encrypted text typed into FormPassword, so execSave does not prompt again
    /// until SettingUpdate resets it to empty.
    /// </summary>
    static string realPassword = "";
    /// <summary>
    /// Window message tested in WndProc; only device-change notifications are handled.
    /// </summary>
    enum WM : uint
    {
      WM_DEVICECHANGE = 0x0219
    }
    //ハードデバイスの状態を表す
    enum DBT : int
    {
      //	Description		Device has been added.
      DBT_DEVICEARRIVAL = 0x8000,

      //	Description		Permission is requested to remove a device.
      DBT_DEVICEQUERYREMOVE = 0x8001,

      //	Description		Device-removal request has failed.
      DBT_DEVICEQUERYREMOVEFAILED = 0x8002,

      //	Description		Device is about to be removed.
      DBT_DEVICEREMOVEPENDING = 0x8003,

      //	Description		Device was removed.
      DBT_DEVICEREMOVECOMPLETE = 0x8004

    } ;
    //デバイスの種類
    enum DBT_DEVTP : int
    {
      /// <summary>
      /// Device type codes found in the broadcast header; WndProc compares only against the volume
      /// entry.
      /// </summary>
      DBT_DEVTYP_OEM = 0,
      DBT_DEVTYP_DEVNODE = 1,
      DBT_DEVTYP_VOLUME = 2,
      DBT_DEVTYP_PORT = 3,
      DBT_DEVTYP_NET = 4,
      DBT_DEVTYP_DEVICEINTERFACE = 5,
      DBT_DEVTYP_HANDLE = 6
    } ;

    //デバイス情報を渡す構造体
    //ドライブ文字やUSB接続かLAN接続かわかる
    [StructLayout(LayoutKind.Sequential)]
    public struct DEV_BROADCAST_VOLUME
    {
      /// <summary>
      /// Mirrors the native volume broadcast record field for field, so Marshal.PtrToStructure can
      /// copy it out of LParam; dbcv_devicetype, at byte offset 4, is read before the copy to make
      /// sure the record really is a volume.
      /// </summary>
      public uint dbcv_size;
      public uint dbcv_devicetype;
      public uint dbcv_reserved;
      /// <summary>
      /// One bit per drive letter: bit 0 for A, bit 1 for B, and so on.
      /// </summary>
      public uint dbcv_unitmask;
    } ;
    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only an explicit dispose releases the designer-owned components (timers, menus, tray
      // icon); base.Dispose runs in both cases.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }


    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabControl tabControlViewer;
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
    private System.Windows.Forms.Timer timerUpdate;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem 終了ToolStripMenuItem;
    private System.Windows.Forms.NotifyIcon notifyIcon;
    private System.Windows.Forms.Button buttonSetting;
    private System.Windows.Forms.ContextMenuStrip contextMenuStripCopy;
    private System.Windows.Forms.ToolStripMenuItem コピーToolStripMenuItem;
    /// <summary>
    /// Drives the four-frame tray animation during a fetch; SettingUpdate treats its Enabled flag
    /// as the marker that a fetch is running.
    /// </summary>
    private System.Windows.Forms.Timer timerIcon;
    /// <summary>
    /// Filled in FormViewer_Load; currentTasktrayIconIndex points at the frame timerIcon_Tick shows
    /// next and wraps back to 0.
    /// </summary>
    private System.Drawing.Icon[] tasktrayIcons;
    private int currentTasktrayIconIndex = 0;

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormViewer));
      this.tabControlViewer = new System.Windows.Forms.TabControl();
      this.contextMenuStripCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.コピーToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.buttonClose = new System.Windows.Forms.Button();
      this.statusStrip = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.timerUpdate = new System.Windows.Forms.Timer(this.components);
      this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.終了ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
      this.buttonSetting = new System.Windows.Forms.Button();
      this.timerIcon = new System.Windows.Forms.Timer(this.components);
      this.contextMenuStripCopy.SuspendLayout();
      this.statusStrip.SuspendLayout();
      this.contextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControlViewer
      // 
      this.tabControlViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControlViewer.Location = new System.Drawing.Point(12, 12);
      this.tabControlViewer.Multiline = true;
      this.tabControlViewer.Name = "tabControlViewer";
      this.tabControlViewer.SelectedIndex = 0;
      this.tabControlViewer.Size = new System.Drawing.Size(468, 281);
      this.tabControlViewer.TabIndex = 0;
      // 
      // contextMenuStripCopy
      // 
      this.contextMenuStripCopy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.コピーToolStripMenuItem});
      this.contextMenuStripCopy.Name = "contextMenuStripCopy";
      this.contextMenuStripCopy.Size = new System.Drawing.Size(98, 26);
      this.contextMenuStripCopy.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripCopy_Opening);
      // 
      // コピーToolStripMenuItem
      // 
      this.コピーToolStripMenuItem.Name = "コピーToolStripMenuItem";
      this.コピーToolStripMenuItem.Size = new System.Drawing.Size(97, 22);
      this.コピーToolStripMenuItem.Text = "コピー";
      this.コピーToolStripMenuItem.Click += new System.EventHandler(this.コピーToolStripMenuItem_Click);
      // 
      // buttonClose
      // 
      this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonClose.Location = new System.Drawing.Point(401, 311);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(75, 25);
      this.buttonClose.TabIndex = 2;
      this.buttonClose.Text = "閉じる";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // statusStrip
      // 
      this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
      this.statusStrip.Location = new System.Drawing.Point(0, 344);
      this.statusStrip.Name = "statusStrip";
      this.statusStrip.Size = new System.Drawing.Size(492, 22);
      this.statusStrip.TabIndex = 9;
      // 
      // toolStripStatusLabel
      // 
      this.toolStripStatusLabel.Name = "toolStripStatusLabel";
      this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
      // 
      // timerUpdate
      // 
      this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
      // 
      // contextMenuStrip
      // 
      this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.終了ToolStripMenuItem});
      this.contextMenuStrip.Name = "contextMenuStrip";
      this.contextMenuStrip.Size = new System.Drawing.Size(95, 26);
      this.contextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip_ItemClicked);
      this.contextMenuStrip.Click += new System.EventHandler(this.contextMenuStrip_Click);
      // 
      // 終了ToolStripMenuItem
      // 
      this.終了ToolStripMenuItem.Name = "終了ToolStripMenuItem";
      this.終了ToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
      this.終了ToolStripMenuItem.Text = "終了";
      this.終了ToolStripMenuItem.Click += new System.EventHandler(this.終了ToolStripMenuItem_Click);
      // 
      // notifyIcon
      // 
      this.notifyIcon.ContextMenuStrip = this.contextMenuStrip;
      this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
      this.notifyIcon.Visible = true;
      this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
      // 
      // buttonSetting
      // 
      this.buttonSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSetting.Location = new System.Drawing.Point(320, 312);
      this.buttonSetting.Name = "buttonSetting";
      this.buttonSetting.Size = new System.Drawing.Size(75, 24);
      this.buttonSetting.TabIndex = 1;
      this.buttonSetting.Text = "設定";
      this.buttonSetting.UseVisualStyleBackColor = true;
      this.buttonSetting.Click += new System.EventHandler(this.buttonSetting_Click);
      // 
      // timerIcon
      // 
      this.timerIcon.Tick += new System.EventHandler(this.timerIcon_Tick);
      // 
      // FormViewer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(492, 366);
      this.Controls.Add(this.statusStrip);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.buttonSetting);
      this.Controls.Add(this.tabControlViewer);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "FormViewer";
      this.Text = "tw2pmr";
      this.Load += new System.EventHandler(this.FormViewer_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormViewer_FormClosing);
      this.contextMenuStripCopy.ResumeLayout(false);
      this.statusStrip.ResumeLayout(false);
      this.statusStrip.PerformLayout();
      this.contextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    //--------------------------------------------------------------------
    // 生成関連
    //--------------------------------------------------------------------
    //--------------------------------------------------------------------
    // 初期化、ビューの設定
    //--------------------------------------------------------------------
    public FormViewer()
    {
      //
      // Windows フォーム デザイナ サポートに必要です。
      //
      InitializeComponent();
    }

    //--------------------------------------------------------------------
    // フォーム読込み
    //--------------------------------------------------------------------
    private void FormViewer_Load(object sender, System.EventArgs e)
    {
      // While idle the tray shows the form's own icon; execSaveThread resets it to the first
      // animation frame when each fetch ends.
      notifyIcon.Icon = this.Icon;
      notifyIcon.Visible = true;

      timerIcon.Enabled = false;
      // Four frames at 250 ms give one full cycle per second.
      timerIcon.Interval = 250;
      currentTasktrayIconIndex = 0;
      tasktrayIcons = new Icon[] {
Properties.Resources.tw2pmr_u
,Properties.Resources.tw2pmr_l
,Properties.Resources.tw2pmr_d
,Properties.Resources.tw2pmr_r
};

      // The periodic timer stays off here; because both timers are then disabled, SettingUpdate
      // starts the first fetch itself.
      timerUpdate.Stop();

      int width, height;
      // The working area leaves out the taskbar, so the clamping below keeps the window clear of
      // it.
      Rectangle rect = Screen.GetWorkingArea(this);
      width = rect.Width;
      height = Screen.GetWorkingArea(this).Height;
      this.Left = Settings.Instance.viewerLeft;
      this.Top = Settings.Instance.viewerTop;
      this.Visible = Settings.Instance.viewerVisible;
      // A stored size of zero or less means none was saved; 500 by 400 is used instead.
      if (Settings.Instance.viewerWidth <= 0)
      {
        this.Width = 500;
      }
      else
      {
        this.Width = Settings.Instance.viewerWidth;
      }
      if (Settings.Instance.viewerHeight <= 0)
      {
        this.Height = 400;
      }
      else
      {
        this.Height = Settings.Instance.viewerHeight;
      }
      // Left and top are raised to 0 first, then the right and bottom edges are pulled inside the
      // working area, so the second pair wins when the window is larger than the screen. Example:
      // working width 1920, Left 1600 and Width 500 give Left 1420.
      if (this.Left < 0)
      {
        this.Left = 0;
      }
      if (this.Top < 0)
      {
        this.Top = 0;
      }
      if (this.Left + Width > width)
      {
        this.Left = width - Width;
      }
      if (this.Top + Height > height)
      {
        this.Top = height - Height;

      }
      // Runs last so tabs are built against the restored window size.
      SettingUpdate();
    }

    //--------------------------------------------------------------------
    // 設定の更新
    //--------------------------------------------------------------------
    private void SettingUpdate()
    {
      //
      // タイマー
      //
      timerUpdate.Interval = Settings.Instance.intervalTimer * 60 * 1000;

      //
      // メニュー
      //
      contextMenuStrip.Items.Clear();

      // The menu is rebuilt from scratch on each settings change; every enabled command becomes an
      // item whose Name is its displayName, which is how contextMenuStrip_ItemClicked finds the
      // command again.
      ToolStripMenuItem[] toolStripMenuItem1 = new ToolStripMenuItem[Settings.Instance.exCommandList.Count + 1];
      int i = 0;

      foreach (ExCommand item in Settings.Instance.exCommandList)
      {
        if (item.enabled)
        {
          ToolStripMenuItem j = new ToolStripMenuItem();

          j.Name = item.displayName;
          j.AutoSize = true;
          j.Text = item.displayName;
          toolStripMenuItem1[i] = j ;
          i++;
          contextMenuStrip.Items.Add(j);
        }
      }
      // The exit item is re-added after Clear, so it always sits at the bottom below the commands.
      contextMenuStrip.Items.Add(終了ToolStripMenuItem);

      //
      // 取得
      //

      if (Settings.Instance.statusType.Count == 0)
      {
        // With no status types, no tab is touched and no fetch is started, so the periodic timer
        // stays as it was.
        return ;
      }
      // APIキー、シークレットキー、ユーザーキー、シークレットキーがない場合は警告
      if (!string.IsNullOrEmpty(Settings.Instance.password))
      {
        // A stored password replaces any cached one; an empty setting clears the cache, so
        // execSave prompts again in password mode.
        realPassword = Settings.Instance.password;
      }
      else
      {
        realPassword = "";
      }
      // Mode 0 needs both the OAuth token value and secret; with either missing the user is told
      // and nothing is fetched or scheduled.
      if (Settings.Instance.auth == 0 && (string.IsNullOrEmpty(Settings.Instance.tokenSecret) || string.IsNullOrEmpty(Settings.Instance.tokenValue)))
      {
        MessageBox.Show("認証されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      //
      // 表示する窓を構築
      //
      for (int j = 0; j < Settings.Instance.statusType.Count; j++)
      {
        // Tabs are keyed by status type name. An existing tab is only relabelled, restyled and
        // resized, so the text it already shows is kept.
        StatusType statusType = (StatusType)Settings.Instance.statusType[j];

        if (tabControlViewer.TabPages.ContainsKey(statusType.name))
        {
          tabControlViewer.TabPages[statusType.name].Controls["label"].Text = statusType.searchKey;
          if (!string.IsNullOrEmpty(statusType.lang))
          {
            tabControlViewer.TabPages[statusType.name].Controls["label"].Text += " lang=" + statusType.lang;
          }
          tabControlViewer.TabPages[statusType.name].Font = Program.MakeFont(Settings.Instance.viewerFontName, Settings.Instance.viewerFontSize, Settings.Instance.viewerFontBold, Settings.Instance.viewerFontItalic);
          RichTextBox txtView = (RichTextBox)tabControlViewer.TabPages[statusType.name].Controls["richTextBox"];
          // The text box starts below the label at 10 pixels plus one and a half times the font
          // size; size 12 places it at 28.
          txtView.Location = new Point(0, 10 + (int)(Settings.Instance.viewerFontSize * 1.5));
          txtView.Size = new Size(
            tabControlViewer.TabPages[statusType.name].Size.Width - txtView.Left * 2,
            tabControlViewer.TabPages[statusType.name].Size.Height - txtView.Top);
        }
        else
        {
          // A new tab holds a label named "label" and a text box named "richTextBox"; the update
          // branch above, textAdd, textClear and the copy item all look them up by these names.
          TabPage tabPage = new TabPage(statusType.name);
          Label label = new Label();
          label.Name = "label";
          label.Top = 2;
          label.Left = 2;
          label.Height = 18;
          label.BorderStyle = System.Windows.Forms.BorderStyle.None;
          label.Text = statusType.searchKey;
          if (!string.IsNullOrEmpty(statusType.lang))
          {
            label.Text += " lang=" + statusType.lang;
          }
          label.AutoSize = true;
          tabPage.Controls.Add(label);
          RichTextBox txtView = new RichTextBox();
          txtView.Name = "richTextBox";
          txtView.Location = new Point(0, 10 + (int)(Settings.Instance.viewerFontSize * 1.5));
          txtView.Size = new Size(10, 10);
          // Anchored on all sides so the box follows the tab when the window is resized.
          txtView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          txtView.ScrollBars = RichTextBoxScrollBars.ForcedVertical ;
          txtView.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox_LinkClicked);
          // The shared copy menu acts on whichever tab is selected, not on this box itself.
          txtView.ContextMenuStrip = contextMenuStripCopy; 
          tabPage.Controls.Add(txtView);
          tabPage.Location = new System.Drawing.Point(4, 21);
          tabPage.Name = statusType.name;
          tabPage.Padding = new System.Windows.Forms.Padding(3);
          // The page is first sized from the 10 by 10 placeholder; once added, it takes the tab
          // control's size and the box is stretched to fill it below the label.
          tabPage.Size = new System.Drawing.Size(txtView.Size.Width+10, txtView.Size.Height+10);
          tabPage.TabIndex = 0;
          tabPage.Text = statusType.name;
          tabPage.UseVisualStyleBackColor = true;
          tabPage.Font = Program.MakeFont(Settings.Instance.viewerFontName, Settings.Instance.viewerFontSize, Settings.Instance.viewerFontBold, Settings.Instance.viewerFontItalic);
          tabControlViewer.TabPages.Add(tabPage);
          txtView.Size = new Size(
            tabControlViewer.TabPages[statusType.name].Size.Width - txtView.Left * 2,
            tabControlViewer.TabPages[statusType.name].Size.Height - txtView.Top);
        }
      }
      //
      // ビュー削除
      //
      foreach (TabPage tabPage in tabControlViewer.TabPages)
      {
        // True here means no status type has this page's name; only such pages are removed.
        bool exist = true;
        foreach (StatusType statusType in Settings.Instance.statusType)
        {
          if (statusType.name.CompareTo(tabPage.Name) == 0)
          {
            exist = false;
            break;
          }
        }
        if (exist)
        {
          tabControlViewer.TabPages.Remove(tabPage);
        }
      }

      // 終了IDファイルを開く
      try
      {
        // A failed load is reported, but the fetch still goes ahead with the boundaries currently
        // held in memory.
        Settings.LoadFromLastIdFile();
      }
      catch (Exception ex)
      {
        MessageBox.Show("既読ポインタを取得出来ませんでした。\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      // A fetch starts at once only when the timer is not running and no fetch is under way (the
      // tray icon turns while one runs). execSave stops the timer, and the fetch thread restarts it
      // when it finishes.
      if (!timerUpdate.Enabled && !timerIcon.Enabled)
      {
        execSave();
      }
    }
    //--------------------------------------------------------------------
    // タイマーの呼出す処理
    //--------------------------------------------------------------------
    private void timerUpdate_Tick(object sender, System.EventArgs e)
    {
      execSave();
    }
    //--------------------------------------------------------------------
    // アクセスして取得・保存・更新
    //--------------------------------------------------------------------
    private void execSave()
    {
      // The animation restarts from its first frame.
      currentTasktrayIconIndex = 0;
      timerIcon.Start();

      // Stopped so no tick starts a second fetch while this one runs; execSaveThread starts it
      // again at the end, so the interval counts from the end of a fetch.
      timerUpdate.Stop();
      toolStripStatusLabel.Text = "";

      // 認証モードしてか、ユーザ、パスワードが未設定の場合
      if (Settings.Instance.auth != 0 && string.IsNullOrEmpty(Settings.Instance.password) && string.IsNullOrEmpty(realPassword))
      {
        // In password mode with neither a stored nor a cached password, the user is asked; the
        // typed text is kept only in encrypted form.
        FormPassword formPassword = new FormPassword();

        formPassword.userName = Settings.Instance.user;
        formPassword.ShowDialog();
        Cipher ciper = new Cipher();

        realPassword = ciper.Encrypt(formPassword.password);
        formPassword.Dispose();
      }

      // Network and file work runs off the UI thread; results reach the tabs through Invoke.
      Thread thread = new Thread(new ThreadStart(execSaveThread));
      thread.Start();
    }
    //--------------------------------------------------------------------
    // アクセスして取得・保存・更新　スレッド部分
    //--------------------------------------------------------------------
    private void execSaveThread()
    {
      // Delegates for Invoke, which runs textAdd and textClear on the UI thread.
      SetTextEnabledDelegate setText = new SetTextEnabledDelegate(textAdd);
      SetTextClearDelegate setTextClear = new SetTextClearDelegate(textClear);
      // Evernoteへのアップロードが失敗したらtrue
      bool isUploaded = false;
      // Any exception other than a WebException ends the whole run in the outer catch and skips
      // the remaining status types; the timer is still restarted afterwards.
      try
      {
        String uri = "";
        String typeName = "";
        int count = 0;

        for (count = 0; count < Settings.Instance.statusType.Count; count++)
        {
          // Each status type is fetched, saved and uploaded in turn, in list order.
          StatusType statusType = (StatusType)Settings.Instance.statusType[count];

          bool isEnd = false;
          // lastId stays fixed at the stored boundary for the whole run and marks tweets already
          // saved; firstId follows the oldest ID seen so far and drives paging backward.
          ulong lastId = statusType.lastId;
          ulong firstId = statusType.lastId;
          // page is sent only for the home timeline, but for every type it also limits max_id to
          // the second and later requests.
          int page = 1;

          // Collects tweets across all pages of this status type; they are sorted and written in
          // one pass afterwards.
          ArrayList alResults = new ArrayList();

          // 呼出し回数分(多目に為にたまに違う)ループ
          while (!isEnd)
          {
            // Built fresh for each request: since_id limits results to tweets newer than the
            // boundary, and max_id to tweets older than the previous page.
            ArrayList alParameters = new ArrayList();

            switch (statusType.type)
            {
              case StatusType.TwType.List:
                // 取得先
                uri = Settings.uriLists;
                // List members are read by the owner's screen name and the list slug.
                alParameters.Add(new OAuthLib.Parameter("owner_screen_name", statusType.listUser));
                alParameters.Add(new OAuthLib.Parameter("slug", statusType.listId));
                alParameters.Add(new OAuthLib.Parameter("count", Settings.countPerGet.ToString()));
                if (firstId > 1 && page > 1)
                {
                  alParameters.Add(new OAuthLib.Parameter("max_id", (firstId - 1).ToString()));
                }
                if (lastId > 1)
                {
                  alParameters.Add(new OAuthLib.Parameter("since_id", lastId.ToString()));
                }
                // The slash is replaced so the name can serve as a file name.
                typeName = statusType.name.Replace('/', '-');
                break;

              case StatusType.TwType.Search:
                // 取得先
                uri = Settings.uriSearch;
                alParameters.Add(new OAuthLib.Parameter("count", Settings.countPerGet.ToString()));
                if (!string.IsNullOrEmpty(statusType.lang))
                {
                  alParameters.Add(new OAuthLib.Parameter("lang", statusType.lang));
                }
                if (firstId > 1 && page > 1)
                {
                  alParameters.Add(new OAuthLib.Parameter("max_id", (firstId - 1).ToString()));
                }
                if (lastId > 1)
                {
                  alParameters.Add(new OAuthLib.Parameter("since_id", lastId.ToString()));
                }
                // When the type asks for retweets to be left out, the excludeRetweets term is
                // appended to the search key after a space.
                string wk = "";
                if (statusType.minusIncludeRetweets)
                {
                  wk = wk + " " + Settings.excludeRetweets;
                }

                alParameters.Add(new OAuthLib.Parameter("q", statusType.searchKey + wk));
                typeName = statusType.name;
                break;

              case StatusType.TwType.User:
                // 取得先
                uri = Settings.uri_cal_auth;
                // A single user's tweets, selected by screen name.
                alParameters.Add(new OAuthLib.Parameter("count", Settings.countPerGet.ToString()));
                alParameters.Add(new OAuthLib.Parameter("screen_name", statusType.userName));
                if (firstId > 1 && page > 1)
                {
                  alParameters.Add(new OAuthLib.Parameter("max_id", (firstId - 1).ToString()));
                }
                if (lastId > 1)
                {
                  alParameters.Add(new OAuthLib.Parameter("since_id", lastId.ToString()));
                }

                typeName = statusType.name;
                break;

              default:
                // 取得先
                uri = Settings.uriTimeline;
                // Home timeline; unlike the other types it also sends the page number.
                alParameters.Add(new OAuthLib.Parameter("count", Settings.countPerGet.ToString()));
                alParameters.Add(new OAuthLib.Parameter("page", page.ToString()));
                if (firstId > 1 && page > 1)
                {
                  alParameters.Add(new OAuthLib.Parameter("max_id", (firstId - 1).ToString()));
                }
                if (lastId > 1)
                {
                  alParameters.Add(new OAuthLib.Parameter("since_id", lastId.ToString()));
                }
                typeName = statusType.name;
                break;
            }
            // Shown while each request runs.
            toolStripStatusLabel.Text = typeName + " 取得中...";

            // ダウンロードURLを問い合わせる
            JArray statuses ;
            try
            {
              Cipher cipher = new Cipher();
              // The stored token value and secret are decrypted again for every request.
              AccessToken AT = new AccessToken(cipher.Decrypt(Settings.Instance.tokenValue), cipher.Decrypt(Settings.Instance.tokenSecret));
              Consumer consumer = new Consumer(Settings.consumerKey, Settings.consumerSecret);
              Parameter[] pt = new Parameter[alParameters.Count];
              int i;
              for (i = 0; i < alParameters.Count; i++)
              {
                pt[i] = (Parameter)alParameters[i];
              }
              HttpWebResponse webresponse;

              // OAuth-signed GET; the body is read in full before the response is closed.
              webresponse = consumer.AccessProtectedResource(AT, uri, "GET", Settings.uriTwitter, pt);

              StreamReader reader = new StreamReader(webresponse.GetResponseStream());
              string json = reader.ReadToEnd();
              webresponse.Close();

              // Search returns an object with the tweets under "statuses"; the other endpoints
              // return a bare array. A missing "statuses" yields null, which ends paging.
              if (statusType.type == StatusType.TwType.Search)
              {
                  JObject jObject = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(json);

                  statuses = jObject["statuses"] as JArray;
              }
              else
              {
                  statuses = JsonConvert.DeserializeObject<JArray>(json);
              }
              if (statuses != null && statuses.Count == 0)
              {
              }
            }
            catch (WebException e1)
            {
              // A network or HTTP error is written into this type's tab and ends paging; tweets
              // collected before it are still saved below.
              toolStripStatusLabel.Text = "エラー:" + e1.Message;
              this.Invoke(setText, toolStripStatusLabel.Text, statusType.name);
              isEnd = true;
              break;
            }
            // An empty page means nothing newer is left.
            if (statuses == null || statuses.Count == 0)
            {
              isEnd = true;
              break;
            }
            // Lowest ID on this page; starting at the largest value lets any real ID replace it.
            ulong prevId = ulong.MaxValue;

            foreach (JToken item in statuses)
            {
              Tweet tweet = new Tweet();

              // IDs are kept as strings and parsed to ulong for each comparison.
              tweet.id = (string)item["id"];
              tweet.text = (string)item["text"];
              tweet.outputUrl = statusType.outputUrl;
              // User fields are read only when the user object has content; otherwise author and
              // screen name stay unset.
              if (item["user"].Count() > 0)
              {
                tweet.author = (string)item["user"]["name"];
                tweet.screenName = (string)item["user"]["screen_name"];
              }
              string createdAt = (string)item["created_at"];
              // Parses the fixed timestamp form, such as "Wed Aug 27 13:08:45 +0000 2008",
              // independent of the local culture; any other form throws and ends the run through
              // the outer catch.
              tweet.createdDateTime = DateTime.ParseExact(createdAt, "ddd MMM dd HH:mm:ss K yyyy", System.Globalization.DateTimeFormatInfo.InvariantInfo);
              // Results arrive newest first, so the first ID at or below the boundary means the
              // rest of the page is already saved.
              if (ulong.Parse(tweet.id) <= lastId)
              {
                //読んだことがあったら中止
                isEnd = true;
                break;
              }
              alResults.Add(tweet);
              // 終了IDを更新
              if (ulong.Parse(tweet.id) > statusType.lastId)
              {
                // The stored boundary moves up to the newest ID seen; it reaches the last-ID file
                // only after this type's files are written.
                statusType.lastId = ulong.Parse(tweet.id);
              }

              // 終了IDを更新
              if (ulong.Parse(tweet.id) < prevId)
              {
                prevId = ulong.Parse(tweet.id);
              }
            }
            // 取得が初回の場合、1件で終了
            if (lastId == 0)
            {
              // Without a boundary, paging would continue until an empty page, so a first run
              // takes just one request.
              isEnd = true;
            }
            // 次の呼出しパラメータ
            page++;
            // The next request asks for tweets older than this page: if its IDs ran from 120 down
            // to 101, max_id becomes 100.
            firstId = prevId;
          }

          // 取得件数分ループ（並び替え）
          alResults.Sort();

          // 保存先
          string filePath = System.IO.Path.Combine(Settings.Instance.outputDriveSearch, Settings.Instance.outputFolderSearch);

          // フォルダがなければ追加
          if (!Directory.Exists(filePath))
          {
            Directory.CreateDirectory(filePath);
          }

          // GetSequenceFileName with false returns the highest-numbered existing file, so tweets
          // are appended where the last run stopped.
          string currentFolder = filePath;

          // 保存先ファイルを開く
          string saveName = GetSequenceFileName(currentFolder, typeName, false);
          string tmpPath = Path.Combine(currentFolder, saveName);
          // Append mode creates the file if it is missing, even when this run found no tweets.
          FileStream saveStream = new FileStream(tmpPath, FileMode.Append);

          // ツイートを保存先に出力
          foreach (Tweet statusUpdate in alResults)
          {
            // Each entry is the optional separator, the optional time, the screen name with the
            // author in brackets and the optional status URL, followed by the text and a blank
            // line, all with CRLF.
            string save = "";
            if (!string.IsNullOrEmpty(Settings.separator))
            {
              save += Settings.separator;
            }
            if (Settings.useDisplayTime)
            {
              // Zero-padded year, month, day, hour and minute in the Japanese date style.
              string createdAt = string.Format("{0:D4}年{1:D2}月{2:D2}日 {3:D2}:{4:D2}",
            statusUpdate.createdDateTime.Year,
            statusUpdate.createdDateTime.Month,
            statusUpdate.createdDateTime.Day,
            statusUpdate.createdDateTime.Hour,
            statusUpdate.createdDateTime.Minute) ;
              save += createdAt;
            }
            string message = statusUpdate.text;
            save += " " + statusUpdate.screenName + " (" + statusUpdate.author + ")";
            if (statusUpdate.outputUrl)
            {
              // statusUrl is filled with the screen name as {0} and the ID as {1}.
              save += " " + string.Format(Settings.statusUrl, statusUpdate.screenName, statusUpdate.id);
            }
            save += "\r\n" + message + "\r\n\r\n";
            // Shift_JIS unless the setting is exactly "UTF8".
            Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");
            switch (Settings.Instance.encoding)
            {
              case "UTF8":
                enc = System.Text.Encoding.UTF8;
                break;
              default:
                enc = System.Text.Encoding.GetEncoding("Shift_JIS");
                break;
            }
            byte[] fileData = enc.GetBytes(save);
 
            // A file rolls over when this entry would push it past twice maxFileSize bytes; with
            // maxFileSize 1000, a file holding 1900 bytes and a 150-byte entry rolls over, and the
            // entry goes into the new file.
            if (fileData.Length + saveStream.Length > Settings.maxFileSize * 2)
            {
              // The full file is closed and the tab is cleared before the file is uploaded, so an
              // upload error stays in the tab. Then the next numbered file is opened.
              saveStream.Close();
              this.Invoke(setTextClear, statusType.name);
              string errMessage = "";
              if (!updateEn(tmpPath, statusType.name, ref errMessage))
              {
                isUploaded = true;
                this.Invoke(setText, errMessage, statusType.name);
              }
              // The number after the highest existing one, e.g. name3.txt leads to name4.txt.
              saveName = GetSequenceFileName(currentFolder, typeName, true);

              tmpPath = Path.Combine(currentFolder, saveName);
              saveStream = new FileStream(tmpPath, FileMode.Append);
            }

            saveStream.Write(fileData, 0, fileData.Length);
            ;
          }
          saveStream.Close();
          /// <summary>
          /// アップデートを更新
          /// </summary>
          if (alResults.Count > 0)
          {
            // The file still being appended to is uploaded whenever this run added tweets for this
            // type.
            string errMessage = "";
            if (!updateEn(tmpPath, statusType.name, ref errMessage))
            {
              // Once set, the flag stays set for the rest of the run, so later types also skip the
              // last-fetch line.
              isUploaded = true;
              this.Invoke(setText, errMessage, statusType.name);
            }
          }
          // 終了IDファイルを保存
          try
          {
            // Saved after each type, so the boundaries of types already finished survive a failure
            // in a later one.
            Settings.SaveToLastIdFile();
          }
          catch (Exception ex)
          {
            MessageBox.Show("既読ポインタを保存出来ませんでした。\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          if (!isUploaded)
          {
            // 時刻を取得
            DateTime ti = DateTime.Now;

            // 取得済みを表示
            string saveMessage = string.Format("最終取得: {0:D4}年{1:D2}月{2:D2}日 {3:D2}時{4:D2}分",
            ti.Year,
            ti.Month,
            ti.Day,
            ti.Hour,
            ti.Minute);

            // The tab gets the last-fetch time only when no upload has failed during this run.
            toolStripStatusLabel.Text = saveMessage;
            this.Invoke(setText, saveMessage, statusType.name);
          }
        }
      }
      catch (Exception e)
      {
        // The error stays visible in the status bar until the next fetch clears it.
        toolStripStatusLabel.Text = "エラー:" + e.Message;
      }


      SetTimerStartDelegate ta = new SetTimerStartDelegate(timerStart);

      // Restarts the timer on the UI thread; the next fetch begins one full interval from now.
      this.Invoke(ta);
      timerIcon.Stop();
      // Back to the first frame once the animation stops.
      notifyIcon.Icon = tasktrayIcons[0];

      setText = null;
      setTextClear = null;
      ta = null;
    }
    //--------------------------------------------------------------------
    // テキストボックスにテキストを追加
    //--------------------------------------------------------------------
    private void textAdd(String fileData, string tabName)
    {
      RichTextBox txtView = (RichTextBox)tabControlViewer.TabPages[tabName].Controls["richTextBox"];
      // Appends with a bare newline; earlier text in the tab is kept until textClear runs at a
      // file rollover.
      txtView.Text += fileData + "\n";
    }
    //--------------------------------------------------------------------
    // テキストボックスのテキストをクリア
    //--------------------------------------------------------------------
    private void textClear(String tabName)
    {
      RichTextBox txtView = (RichTextBox)tabControlViewer.TabPages[tabName].Controls["richTextBox"];
      txtView.Text = "";
    }
    /// <summary>
    /// Signatures for the Invoke calls made from execSaveThread.
    /// </summary>
    private delegate void SetStatusDelegate(string msg);
    private delegate void SetTextEnabledDelegate(String fileData, string tabName);
    private delegate void SetTextClearDelegate(string tabName);
    private delegate void SetTimerStartDelegate();
    /// <summary>
    /// タイマー有効化（Invoke用)
    /// </summary>
    //--------------------------------------------------------------------
    // タイマー有効化（Invoke用)
    //--------------------------------------------------------------------
    private void timerStart()
    {
      timerUpdate.Start();
    }
    //--------------------------------------------------------------------
    // 画面更新
    //--------------------------------------------------------------------
    private void setStatus()
    {
    }


    //--------------------------------------------------------------------
    // Evernoteへデータアップロード
    //--------------------------------------------------------------------
    private bool updateEn(string fileName , string tag , ref string errMessage)
    {
      // With upload turned off nothing is started and true is returned.
      bool ret = true;
      errMessage = "";

      // Evernote関係
      if (Settings.Instance.enEnabled)
      {
        try
        {
          Cipher cipher = new Cipher();
          // Command line: the configured options, /s with the quoted file, /n with the notebook,
          // /t with the tab name (quotes removed), a second /t with the configured tag, and /f
          // with the font size, each only when set.
          string option = Settings.Instance.enOption + " /s \"" + fileName + "\" /n " + Settings.Instance.enNotebook;
          if (!string.IsNullOrEmpty(tag))
          {
            option += " /t \"" + tag.Replace("\"", "") + "\"";
          }
          if (!string.IsNullOrEmpty(Settings.Instance.enTag))
          {
            option += " /t " + Settings.Instance.enTag;
          }
          if (!string.IsNullOrEmpty(Settings.Instance.enFontSize))
          {
            option += " /f " + Settings.Instance.enFontSize ;
          }

          ProcessStartInfo psInfo = new ProcessStartInfo(Settings.Instance.enCommand, option);
          // Runs from the command's own folder.
          psInfo.WorkingDirectory = Path.GetDirectoryName(Settings.Instance.enCommand);
          Process process = Process.Start(psInfo);

          // Blocks the fetch thread until the upload finishes; a nonzero exit code counts as
          // failure and is reported together with the code.
          process.WaitForExit();
          if (process.ExitCode != 0)
          {
            toolStripStatusLabel.Text = "エラー: Evernoteアップロード失敗";
            ret = false;
            errMessage = toolStripStatusLabel.Text + " exit=" + process.ExitCode ;
          }
        }
        catch (Exception e)
        {
          // A failure to start, such as a missing command, is shown in a message box as well as
          // returned.
          MessageBox.Show(e.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
          errMessage = "エラー: Evernoteアップロード失敗 " + e.Message ;
          ret = false;
          
        }
      }
      return ret;
    }

    /// <summary>
    /// 次の連番ファイル名を取得
    /// </summary>
    /// <param name="currentFolder">確認するフォルダ</param>
    /// <param name="fileName">基本となるファイル名</param>
    /// <param name="isNext">次のファイル名（true)か最終のファイル名(false)か</param>
    /// <returns></returns>
    private string GetSequenceFileName(string currentFolder, string fileName, bool isNext)
    {

      // Candidates share the base name and end in .txt, e.g. name.txt, name1.txt and name3.txt.
      var find = Directory.GetFiles(currentFolder, fileName + "*.txt");
      string nextFileName = fileName ;
      if (find.Length == 0)
      {
        // With no file yet, both modes return the base name itself.
        return fileName + ".txt";
      }
      Array.Sort(find);

      string[] tmpFileArray = new string[find.Length];
      for (int count = 0; count < find.Length; count++)
      {
        string ext = System.IO.Path.GetFileNameWithoutExtension(find[count]);
        // The part between the base name and the extension: "" for the base file, otherwise parsed
        // as a number. Non-numeric suffixes also become "".
        string noext = ext.Substring(fileName.Length);
        int outValue;
        if (!Int32.TryParse(noext, out outValue))
        {
          tmpFileArray[count] = "";
          continue;
        }
        tmpFileArray[count] = noext;
      }
      //数値の文字列で並び変え
      System.Array.Sort(tmpFileArray, new SNCompare());
      // Walks from the highest number down, and the first usable entry decides. For the suffixes
      // "", "1" and "3", last mode returns name3.txt and next mode returns name4.txt.
      for (int count = tmpFileArray.Length - 1; count >= 0; count--)
      {
        try
        {
          // Only empty entries are left here. Next mode starts numbering at name1. Last mode
          // reaches int.Parse(""), which throws; the exception is caught and the loop moves on, so
          // the result is the base name.
          if (string.IsNullOrEmpty(tmpFileArray[count]))
          {
            if (isNext)
            {
              nextFileName = fileName + "1";
              break;
            }
          }
          int fileNo = int.Parse(tmpFileArray[count]);
          if (isNext)
          {
            fileNo++;
          }
          nextFileName = fileName + fileNo.ToString();
          break;
        }
        catch
        {
          continue;
        }
      }
      return nextFileName + ".txt";
    }
    /// <summary>
    /// Orders numeric suffix strings by value, so "10" sorts after "9"; empty strings come first.
    /// </summary>
    private class SNCompare : IComparer
    {
      public int Compare(Object x, Object y)
      {
        string sx = (string)x;
        string sy = (string)y;
        if (string.IsNullOrEmpty(sx) && string.IsNullOrEmpty(sy))
        {
          return 0;
        }
        if (string.IsNullOrEmpty(sx))
        {
          return -1;
        }
        if (string.IsNullOrEmpty(sy))
        {
          return 1;
        }
        // The difference of the two values; TryParse has already filtered the inputs, so the
        // conversion succeeds.
        return Convert.ToInt32(sx) - Convert.ToInt32(sy);
      }
    }

    private void 設定ToolStripMenuItem_Click(object sender, System.EventArgs e)
    {

    }

    private void 終了ToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      // The tray icon is hidden before exiting. Application.Exit closes the form with
      // ApplicationExitCall, so FormViewer_FormClosing lets it close and saves the settings.
      notifyIcon.Visible = false;
      Application.Exit();
    }

    private void notifyIcon_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // A right click is left to the tray's context menu.
      if (e.Button == MouseButtons.Right)
      {
        return;
      }
      // Any other click shows and restores the window and brings it to the front.
      Visible = true;
      if (WindowState == FormWindowState.Minimized)
      {
        WindowState = FormWindowState.Normal;
      }
      Activate();
    }

    //--------------------------------------------------------------------
    // 終了確認
    //--------------------------------------------------------------------
    private void FormViewer_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      //
      // 終了はメニューから
      //
      if (e.CloseReason != System.Windows.Forms.CloseReason.ApplicationExitCall)
      {
        // Any close that does not come from Application.Exit, such as the close box or
        // buttonClose, becomes hiding the window, so the app keeps running in the tray.
        e.Cancel = true;
        Visible = false;

      }

      // Position, size and visibility are saved on every close attempt, so a window hidden here
      // starts hidden next time.
      Settings.Instance.viewerVisible = this.Visible;
      Settings.Instance.viewerLeft = this.Left;
      Settings.Instance.viewerTop = this.Top;
      Settings.Instance.viewerWidth = this.Width;
      Settings.Instance.viewerHeight = this.Height;
      // 設定ファイルを保存
      try
      {
        Settings.SaveToXmlFile();
      }
      catch (Exception ex)
      {
        MessageBox.Show("設定を保存出来ませんでした。\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

    }
    //--------------------------------------------------------------------
    // USBドライブ挿入通知
    //--------------------------------------------------------------------
    protected override void WndProc(ref Message m)
    {
      //ディスクであるかどうか
      if ((WM)m.Msg == WM.WM_DEVICECHANGE)
      {
        IntPtr type = m.WParam;
        // wParam carries the event code.
        DBT dbt = (DBT)type.ToInt32();
        // Only a volume (its header's device type, at offset 4) carries a unit mask.
        if (dbt == DBT.DBT_DEVICEARRIVAL && Marshal.ReadInt32(m.LParam, 4) == (int)DBT_DEVTP.DBT_DEVTYP_VOLUME)
        {
          string label = "";
          char drive = 'A';
          // Starts one before 'A' so that the first shift below yields 'A'.
          drive--;
          DEV_BROADCAST_VOLUME vol = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
          // Counts shifts until the mask is empty, which lands on the highest set bit: mask 0x10
          // shifts five times and gives 'E'. With several bits set, the highest letter is used.
          for (uint unitMask = vol.dbcv_unitmask; unitMask > 0; unitMask >>= 1)
          {
            drive++;
          }
          // The label is taken only when the drive is ready; otherwise it stays empty.
          foreach (DriveInfo item in DriveInfo.GetDrives())
          {
            if (item.Name.ToUpper()[0] == drive && item.IsReady)
            {
              label = item.VolumeLabel.ToUpper();
            }
          }

          foreach (ExCommand item in Settings.Instance.deviceArrivalCommandList)
          {
            if (item.enabled)
            {
              // A drive watch compares the first letter of its watch value, a label watch the
              // whole value against the volume label, both without regard to case.
              if (item.watchType == ExCommand.WatchType.Drive && item.watchObject.Substring(0, 1).ToUpper()[0] == drive
                || item.watchType == ExCommand.WatchType.Label && item.watchObject.ToUpper().CompareTo(label) == 0)
              {
                toolStripStatusLabel.Text = "デバイス追加 " + drive + ":";
                try
                {
                  // %drive% is replaced by the bare letter, without a colon.
                  string command = item.command.Replace("%drive%", drive.ToString());
                  string option = item.option.Replace("%drive%", drive.ToString());
                  ProcessStartInfo psInfo = new ProcessStartInfo(command, option);
                  psInfo.WorkingDirectory = Path.GetDirectoryName(command);
                  Process.Start(psInfo);
                }
                catch (Exception e1)
                {
                  MessageBox.Show(e1.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
              }
            }
          }
        }
        else if (dbt == DBT.DBT_DEVICEREMOVECOMPLETE)
        {
          // ドライブの取り出しはしない
          ;
        }
      }
      // Every message, handled or not, still goes to the base handler.
      base.WndProc(ref m);
    }

    //--------------------------------------------------------------------
    // 設定ボタン
    //--------------------------------------------------------------------
    private void buttonSetting_Click(object sender, System.EventArgs e)
    {
      // The timer is stopped while the dialog is open and put back as it was on cancel.
      bool backEnable = timerUpdate.Enabled;

      timerUpdate.Stop();
      FormSetting formSetting = new FormSetting();
      if (formSetting.ShowDialog() == DialogResult.OK)
      {
        // SettingUpdate turns intervalTimer minutes into milliseconds (5 becomes 300000). Because
        // the timer was just stopped, it starts a fetch at once unless one is already running.
        SettingUpdate();
      }
      else
      {
        timerUpdate.Enabled = backEnable;
      }
      formSetting.Dispose();
    }
    //--------------------------------------------------------------------
    // 閉じるボタン
    //--------------------------------------------------------------------
    private void buttonClose_Click(object sender, EventArgs e)
    {
      // Goes through FormViewer_FormClosing, which hides the window instead of closing it.
      Close();
    }

    private void contextMenuStripCopy_Opening(object sender, CancelEventArgs e)
    {
    }

    private void コピーToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      // Copies the current selection of the visible tab's text box.
      RichTextBox txtView = (RichTextBox)tabControlViewer.SelectedTab.Controls["richTextBox"];
      txtView.Copy();
    }

    private void 拡張コマンドToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Starts the single command from settings through the shell.
        Process.Start(Settings.Instance.exCommand);
      }
      catch (System.Exception e1)
      {
        MessageBox.Show(e1.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }


    private void timerIcon_Tick(object sender, EventArgs e)
    {
      // Shows the current frame, then advances through 0, 1, 2, 3 and back to 0.
      notifyIcon.Icon = tasktrayIcons[currentTasktrayIconIndex];
      currentTasktrayIconIndex++;
      if (currentTasktrayIconIndex >= tasktrayIcons.Length)
      {
        currentTasktrayIconIndex = 0;
      }
    }
//--------------------------------------------------------------------
// リンクをクリックされたら
//--------------------------------------------------------------------
    private void richTextBox_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
    {
      // The link text is handed to the shell, which opens it with its registered program.
      Process.Start(e.LinkText);
    }

    private void contextMenuStrip_Click(object sender, EventArgs e)
    {

    }

    private void contextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      foreach (ExCommand item in Settings.Instance.exCommandList)
      {
        // The first command whose displayName equals the clicked item's Name is started; the exit
        // item is handled by its own Click handler.
        if (item.displayName.CompareTo(e.ClickedItem.Name) == 0)
        {
          try
          {
            ProcessStartInfo psInfo = new ProcessStartInfo(item.command, item.option);
            psInfo.WorkingDirectory = Path.GetDirectoryName(item.command);
            Process.Start(psInfo);
          }
          catch (Exception e1)
          {
            MessageBox.Show(e1.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          break;
        }
      }
    }
  }
}
