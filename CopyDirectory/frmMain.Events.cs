/*
 * Event handlers for the main copy form: startup, the automatic-run and post-copy timers, saving
 * window and file state, editing the current copy set's options, and the run loop that copies
 * every matching copy set and prints totals. Load disables the form, sets the title and loads the
 * copy set file. In auto mode it starts m_tmAutoStart, whose tick runs RunCopySelectedCopyset or
 * RunCopyKeywordCopyset and then StartEndProcess. That picks an after-copy action and starts
 * m_tmShutdownStart, whose tick carries it out once. Option controls write into m_cCurCopySet,
 * several events write m_cCopySetFile to disk, and each run resets m_cTotalCount and may switch
 * m_eQuietMode for a moment.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace CopyDirectory
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs once when the form loads; the copy itself never runs here, only from the auto timer
        /// tick after Load has returned.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            int iLoop, iMax;
            // szFile first holds the name handed to LoadCopySetFile; in the catch it receives the
            // exception message, which is then dropped.
            string szFile = "";
            string szVersion = "";
            string szMajor = "";
            string szMinor = "";
            string szBuild = "";
            string szRevision = "";

            // A throw at any step, including LoadCopySetFile, skips the remaining initialization
            // in this block, but the timer setup after the catch still runs.
            try {
                // 初期化中はメイン画面を操作不可にする
                EnabledMainAll(false);

                // タイトルにバージョンを表示する
                if (nsValleTec.LIBString.DivVersion(Application.ProductVersion, ref szMajor, ref szMinor, ref szBuild, ref szRevision)) {
                    // Empty parts are skipped and the rest joined with dots: Major "1", Minor "2",
                    // empty Build, Revision "4" gives "1.2.4".
                    szVersion = "";
                    if (szMajor.Length > 0) {
                        szVersion = szMajor;
                    }
                    if (szMinor.Length > 0) {
                        szVersion = szVersion + "." + szMinor;
                    }
                    if (szBuild.Length > 0) {
                        szVersion = szVersion + "." + szBuild;
                    }
                    if (szRevision.Length > 0) {
                        szVersion = szVersion + "." + szRevision;
                    }
                    this.Text = "CopyDirectory on .NET (Version " + szVersion + ")";
                } else {
                    // When DivVersion returns false the title carries no version.
                    this.Text = "CopyDirectory on .NET";
                }

                // m_szCopySetFilename and m_blWriteLogFile already hold their values before Load
                // runs; here they are only shown.
                lblCopySetFilename.Text = m_szCopySetFilename;
                checkWriteLogFile.Checked = m_blWriteLogFile;

                // グリッドの列幅を設定する
                iMax = nsCCopySet.CCopySetFile.MAX_GRIDCOLUMN;
                // Every grid column from 0 to MAX_GRIDCOLUMN - 1 gets a fixed width of 60.
                for (iLoop = 0; iLoop < iMax; iLoop++) {
                    gridCopySet.Cols[iLoop].Width = 60;
                }

                // コピーセットファイルを読み込む
                if (m_szCopySetFilename.Length > 0) {
                    // The field is emptied before loading and the name goes in as the argument, so
                    // afterwards the field holds whatever LoadCopySetFile leaves there, or stays
                    // empty.
                    szFile = m_szCopySetFilename;
                    m_szCopySetFilename = "";
                    LoadCopySetFile(szFile);
                }

                // A freshly loaded file counts as unchanged, and the progress form starts hidden.
                SetChangedFlag(false);
                DispFormCopying(false);
            } catch (Exception ex) {
                szFile = ex.Message;
            }

            // From here on the double-click handler may write the copy set file; before this point
            // it would not.
            m_blWriteOKCopySetFile = true;

            // ショットダウン開始用タイマー設定
            m_tmShutdownStart.Enabled = false;
            m_tmShutdownStart.Interval = 1000; // 1000 ms
            // The handler is attached but the timer stays disabled; only StartEndProcess starts
            // it.
            m_tmShutdownStart.Tick += m_tmShutdownStart_Tick;

            // Mode 0 is manual and re-enables the form. Any other value leaves it disabled and
            // starts a 500 ms timer, so the copy runs from the tick after Load has finished.
            if (m_iAutoMode == 0) {
                // マニュアルモード
                EnabledMainAll(true);
            } else {
                // オートモードのときはタイマーを起動し後で処理する
                m_tmAutoStart.Interval = 500; // 0.5 秒後に起動
                m_tmAutoStart.Tick += m_tmAutoStart_Tick;
                m_tmAutoStart.Start();
            }
        }

        /// <summary>
        /// 自動起動場合の起動タイマー発生時のメソッド
        /// </summary>
        private void m_tmAutoStart_Tick(object sender, EventArgs e)
        {
            // Auto-mode entry point, fired once by m_tmAutoStart.
            bool blCopyOK = true;
            // タイマー停止
            m_tmAutoStart.Stop();

            // メイン画面は非表示状態にしておく
            this.Hide();

            // コピー進行通知画面の表示と最初の設定
            DispFormCopying(true);
            // The progress form acts as the visible window here: not topmost, shown in the
            // taskbar, pause control hidden.
            if (m_frmCopying != null) {
                m_frmCopying.VisiblePause(false);
                m_frmCopying.TopMost = false;
                m_frmCopying.ShowInTaskbar = true;
            }
            // Pumps messages so the progress form paints before the blocking copy starts on this
            // same UI thread.
            Application.DoEvents();
            System.Threading.Thread.Sleep(0);

            // A mode matching neither case copies nothing and leaves blCopyOK true.
            switch (m_iAutoMode) {
                case (int)EAutoMode.COPYALL:
                    blCopyOK = RunCopySelectedCopyset();

                    break;
                case (int)EAutoMode.COPYALLETERNATION:
                    blCopyOK = RunCopyKeywordCopyset(m_szAutoRunKeyword);

                    break;
            }

            // コピー中止でないとき
            if (!GetStopCopy()) {
                // コピー終了後の機能の指定があるときはその機能を実行する
                if (checkAfterCopy.Checked) {
                    // StartEndProcess returns true only when the after-copy mode ends up 0, that
                    // is program end, so the form closes. For shutdown, reboot and the rest it
                    // returns false, the main form stays hidden and m_tmShutdownStart acts a
                    // second later.
                    blCopyOK = StartEndProcess();
                    // プログラム終了指定なら終了する
                    if (blCopyOK) {
                        Close();
                        return;
                    }
                }
                // プログラムが終了せず残っているなら、
                // プログラム全体を表示する
                else {
                    // RunCopyKeywordCopyset returns true on every path, so a finished automatic
                    // run with no after-copy action closes the program here.
                    if (blCopyOK) {
                        Close();
                        return;
                    }
                    else {
                        Show();
                    }
                }
            }
            // コピー中止のとき
            else {
                // プログラム全体を表示する
                Show();
            }
        }

        /// <summary>
        /// Carries out the after-copy action chosen in StartEndProcess, one second after that call.
        /// </summary>
        private void m_tmShutdownStart_Tick(object sender, EventArgs e)
        {
            bool blOK = false;
            bool blEnd = false;

            // タイマー停止
            m_tmShutdownStart.Stop();

            // m_blStartShutdown is set before the action, so once it is true any later tick does
            // nothing.
            if (!m_blStartShutdown) {
                m_blStartShutdown = true;

                switch (m_iAfterCopyMode) {
                    case (int)EAfterCopy.SHUTDOWN: // シャットダウン
                        // Shutdown, reboot and logoff all go through ExitWindows with the matching
                        // EWX flag.
                        blOK = nsSELTALIAWin32API.Win32API.ExitWindows(nsSELTALIAWin32API.USER32.EExitWindowsExFlag.EWX_SHUTDOWN);
                        break;
                    case (int)EAfterCopy.REBOOT: // 再起動
                        blOK = nsSELTALIAWin32API.Win32API.ExitWindows(nsSELTALIAWin32API.USER32.EExitWindowsExFlag.EWX_REBOOT);
                        break;
                    case (int)EAfterCopy.LOGOUT: // ログアウト
                        blOK = nsSELTALIAWin32API.Win32API.ExitWindows(nsSELTALIAWin32API.USER32.EExitWindowsExFlag.EWX_LOGOFF);
                        break;
                    case (int)EAfterCopy.SUSPEND: // スタンバイ状態へ移行
                        // SetSuspendState with force false and wake events kept; when it returns
                        // true, blEnd closes the form.
                        blOK = Application.SetSuspendState(PowerState.Suspend, false, false);
                        blEnd = true;
                        break;
                    case (int)EAfterCopy.HIBERNATE: // 休止状態へ移行
                        blOK = Application.SetSuspendState(PowerState.Hibernate, false, false);
                        blEnd = true;
                        break;
                    // Any other mode, including 0, counts as success without closing anything
                    // here.
                    default: // このプログラムのみ終了する
                        blOK = true;
                        break;
                }

                // A failed system call only shows a message; the form stays open.
                if (!blOK) {
                    // ダイアログ表示でエラーメッセージを通知
                    DispMessage("何かエラーが発生しました。");
                } else {
                    if (blEnd) {
                        Close();
                    }
                }
            }
        }

        ///<summary>
        ///フォーム(ウィンドウ)終了時に起動する
        ///</summary>
        private void frmMain_FormClosing(System.Object eventSource, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only manual mode writes anything on close. An automatic run closes without saving
            // window state, the system ini file or the copy set file.
            if (m_iAutoMode == 0) {
                // ウィンドウ最大サイズ・位置などの情報は常に保存する
                // また、システム情報も常に保存する
                SaveWindowsState();
                SaveSystemIniFile();

                // 条件はなく、コピーセットファイルを保存する
                m_cCopySetFile.WriteCopySetFile(m_szCopySetFilename);
            }
        }

        ///<summary>
        ///フォーム(ウィンドウ)初期状態へ
        ///</summary>
        private void frmMain_DoubleClick(object sender, System.EventArgs e)
        {
            // SHIFTダブルクリックでサイズを初期値に変更する
            if (Control.ModifierKeys == Keys.Shift) {
                // コピー画面ウィンドウ
                // 初期値設定
                this.Width = WINDOW_DEFAULT_WIDTH;
                // Shift restores the default size; centering below happens on every double-click.
                this.Height = WINDOW_DEFAULT_HEIGHT;
            }

            // ウィンドウをデスクトップの中心にする。
            this.Top = Screen.PrimaryScreen.WorkingArea.Height / 2 - this.Height / 2;
            this.Left = Screen.PrimaryScreen.WorkingArea.Width / 2 - this.Width / 2;

            // 書き込み可能なとき、コピーセットファイルを保存する
            if (m_blWriteOKCopySetFile) {
                // Writes only after Load has set the flag, so a double-click during startup does
                // not write the file.
                m_cCopySetFile.WriteCopySetFile(m_szCopySetFilename);
            }
        }

        ///<summary>
        ///フォーム(ウィンドウ)最大化、最小化、通常へ戻す
        ///</summary>
        private void frmMain_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            // 最大化
            if (this.WindowState == FormWindowState.Maximized) {
                // Mirrors the main window's state onto the progress form, though maximizing the
                // main form only brings the progress form back to normal.
                if (this.m_frmCopying != null) {
                    m_frmCopying.WindowState = FormWindowState.Normal;
                }
            }
            // 最小化
            else if (this.WindowState == FormWindowState.Minimized) {
                if (this.m_frmCopying != null) {
                    m_frmCopying.WindowState = FormWindowState.Minimized;
                }
            }
            // 通常
            else {
                if (this.m_frmCopying != null) {
                    m_frmCopying.WindowState = FormWindowState.Normal;
                }
                // Window state is saved only from the normal state here, so maximized or minimized
                // sizes are not stored by this handler.
                SaveWindowsState();
            }
        }

        ///<summary>
        ///フォーム(ウィンドウ)移動中
        ///</summary>
        private void frmMain_Move(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Saves on every Move event, so dragging the window saves many times.
            SaveWindowsState();
        }

        private void checkEnableMultiSelect_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The select-all and clear-all buttons are usable only while multi-select is on; the
            // grid is then redrawn for the new mode.
            btnAllSelectCopySet.Enabled = checkEnableMultiSelect.Checked;
            btnAllClearCopySet.Enabled = checkEnableMultiSelect.Checked;

            DispSelectedGrid();
        }

        // いろいろなチェックボックスが変わったとき
        private void CheckRadio_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Shared click handler for option controls; any click marks the settings as changed,
            // whether or not the value changed.
            SetChangedFlag(true);
        }

        #region "テキストリーブ"

        // テキストボックスの値が書き換わると起動
        private void Text_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Shared by text boxes only, since sender is cast to TextBox; the text at focus time is
        /// kept for the Leave comparison.
        /// </summary>
        private void Text_Enter(System.Object sender, System.EventArgs e)
        {
            // お約束処理で、Enterで元の値を取得しておき
            m_szTextBack = ((TextBox)sender).Text;
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// The changed flag is set only if the text differs from what Enter recorded, so focusing
        /// and leaving without an edit marks nothing.
        /// </summary>
        private void Text_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            //Leave で値に変化あるとき変化したと判定する
            if (m_szTextBack != ((TextBox)eventSender).Text) {
                SetChangedFlag(true);
            }
        }

        #endregion

        #region "テキストドロップ関連メソッド"

        /// <summary>
        /// Only file-system drops are accepted; any other data shows the no-drop cursor.
        /// </summary>
        private void TextDragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                e.Effect = DragDropEffects.All;
            } else {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Only the first dropped item is used, and a dropped file yields its folder: dropping
        /// C:\a\b.txt sets "C:\a".
        /// </summary>
        private void TextDragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            string Filepathname = "";
            string[] FileNames = null;

            try {
                // Storing the old text here means the next Leave sees the dropped path as
                // different and marks the settings changed.
                m_szTextBack = ((TextBox)sender).Text;

                // ドロップされただけではなく、保存
                FileNames = (string[])(e.Data.GetData(DataFormats.FileDrop, false));
                // GetAttributes throws for a path that does not exist; the catch shows the message
                // and leaves the text unchanged.
                if ((File.GetAttributes(FileNames[0]) & FileAttributes.Directory) > 0) {
                    // ディレクトリを記録
                    Filepathname = FileNames[0];
                } else {
                    // ファイルを記録
                    Filepathname = Path.GetDirectoryName(FileNames[0]);
                }
                ((TextBox)sender).Text = Filepathname;
            } catch (Exception ex) {
                DispMessage("エラー：" + ex.Message);
            }
        }

        // コピー元テキストボックス
        private void txtFrom_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The source and destination boxes share the same drag logic.
            TextDragDrop(sender, e);
        }

        private void txtFrom_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            TextDragEnter(sender, e);
        }

        // コピー先テキストボックス
        private void txtTo_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            TextDragDrop(sender, e);
        }

        private void txtTo_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
        {
            TextDragEnter(sender, e);
        }

        #endregion

        /// <summary>
        /// No trash box: the name box and both trash options are disabled. The unchecked branch
        /// enables them again when another radio is chosen.
        /// </summary>
        private void radioTrashBoxNonUse_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (radioTrashBoxNonUse.Checked) {
                txtTrashBoxName.Enabled = false;
                checkTrashBoxDelete.Enabled = false;
                checkTrashBoxOverWrite.Enabled = false;
                m_cCurCopySet.KindTrashBox = nsCCopySet.CCopySet.eTRASHBOXKIND.NOUSE;
            } else {
                txtTrashBoxName.Enabled = true;
                checkTrashBoxDelete.Enabled = true;
                checkTrashBoxOverWrite.Enabled = true;
            }
        }

        /// <summary>
        /// The Windows trash box needs no folder name, so only the name box is disabled; the
        /// unchecked branch enables it again.
        /// </summary>
        private void radioTrashBoxUseWindows_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (radioTrashBoxUseWindows.Checked) {
                txtTrashBoxName.Enabled = false;
                m_cCurCopySet.KindTrashBox = nsCCopySet.CCopySet.eTRASHBOXKIND.USE_WINDOWS;
            } else {
                txtTrashBoxName.Enabled = true;
            }
        }

        /// <summary>
        /// Unchecking does nothing; the kind is set only by the radio that becomes checked.
        /// </summary>
        private void radioTrashBoxUnderTo_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (radioTrashBoxUnderTo.Checked) {
                m_cCurCopySet.KindTrashBox = nsCCopySet.CCopySet.eTRASHBOXKIND.USE_UNDER_TO;
            }
        }

        private void radioTrashBoxUnderRoot_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (radioTrashBoxUnderRoot.Checked) {
                m_cCurCopySet.KindTrashBox = nsCCopySet.CCopySet.eTRASHBOXKIND.USE_UNDER_ROOT;
            }
        }

        private void checkTrashBoxDelete_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // These handlers each copy one control value straight into m_cCurCopySet, the copy set
            // being edited.
            m_cCurCopySet.TrashBoxDelete = checkTrashBoxDelete.Checked;
        }

        private void checkTrashBoxOverWrite_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            m_cCurCopySet.TrashBoxOverWrite = checkTrashBoxOverWrite.Checked;
        }

        private void txtTrashBoxName_Leave(System.Object sender, System.EventArgs e)
        {
            m_cCurCopySet.TrashBoxName = txtTrashBoxName.Text;
        }

        private void checkSubDir_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            m_cCurCopySet.SubDir = checkSubDir.Checked;
        }

        private void checkDeleteNoFileFrom_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            m_cCurCopySet.DeleteNoFileFrom = checkDeleteNoFileFrom.Checked;
        }

        private void checkCopyUpdateFile_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            m_cCurCopySet.CopyUpdateFile = checkCopyUpdateFile.Checked;
        }

        private void checkDispSkipFile_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            m_cCurCopySet.DispSkipFile = checkDispSkipFile.Checked;
        }

        private void checkIgnoreErrorFile_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            m_cCurCopySet.IgnoreErrorFile = checkIgnoreErrorFile.Checked;
        }

        private void checkNoChangeAttrib_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            m_cCurCopySet.NoChangeAttrib = checkNoChangeAttrib.Checked;
        }

        /// <summary>
        /// Besides the MD5 flag, this re-reads the retry count and enables its controls only while
        /// the MD5 compare box is checked.
        /// </summary>
        private void checkVerifyMD5_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            int iNum = 0;

            m_cCurCopySet.VerifyMD5 = checkCompareMD5.Checked;
            // When CheckNumber rejects the text, for example "abc", the count falls back to
            // DEFAULT_RETRYCOUNT and the box shows that default.
            if (nsSELTALIAMath.LIBMath.CheckNumber(txtRetryCount.Text, ref  iNum)) {
                m_cCurCopySet.RetryCount = iNum;
            } else {
                m_cCurCopySet.RetryCount = nsCCopySet.CCopySet.DEFAULT_RETRYCOUNT;
                txtRetryCount.Text = nsCCopySet.CCopySet.DEFAULT_RETRYCOUNT.ToString();
            }

            if (checkCompareMD5.Checked) {
                lblRetryCount.Enabled = true;
                txtRetryCount.Enabled = true;
            } else {
                lblRetryCount.Enabled = false;
                txtRetryCount.Enabled = false;
            }
        }

        #region "メニュー"

        // ファイル - 終了
        private void menuFILE_END_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Close();
        }

        #endregion

        #region "コピーセットファイル参照"

        // コピーセットファイル参照
        private void btnReferCopySet_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The dialog opens on the current file name, if any.
            string szFile = "";

            szFile = lblCopySetFilename.Text;
            if (szFile.Length > 0) {
                openFileDialog1.FileName = szFile;
            }

            openFileDialog1.ValidateNames = true;
            // CheckFileExists is off, so a name that does not exist yet can be chosen; only its
            // folder must exist.
            openFileDialog1.CheckFileExists = false;
            openFileDialog1.CheckPathExists = true;
            openFileDialog1.Filter = "設定ファイル *.ini|*.ini";

            if (openFileDialog1.ShowDialog(this) == DialogResult.OK) {
                szFile = openFileDialog1.FileName;
                if (szFile.Length > 0) {
                    // システムInIFILEは選べないようにする
                    if (Path.GetFileName(szFile).ToUpper() == SYSTEMINIFILE.ToUpper()) {
                        System.Windows.Forms.MessageBox.Show(this, "システム情報ファイルは選択できません" + Environment.NewLine + "[" + SYSTEMINIFILE + "]", "選択エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // Load first, then record the new name, then SaveSystemIniFile, so the save
                    // runs with the new name already in the field.
                    LoadCopySetFile(szFile);
                    m_szCopySetFilename = szFile;
                    SaveSystemIniFile();
                }
            }
        }

        #endregion

        // コピー元参照ボタン
        private void btnReferFrom_Click(object sender, EventArgs e)
        {
            string szDir = "";

            szDir = txtFrom.Text;
            // The dialog starts at the current text; an empty selection leaves the text box
            // unchanged.
            folderBrowserDialog1.SelectedPath = szDir;

            folderBrowserDialog1.Description = "コピー元ディレクトリの参照";
            folderBrowserDialog1.ShowNewFolderButton = true;

            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK) {
                szDir = folderBrowserDialog1.SelectedPath;
                if (szDir.Length > 0) {
                    txtFrom.Text = szDir;
                }
            }
        }

        // コピー先参照ボタン
        private void btnReferTo_Click(object sender, EventArgs e)
        {
            string szDir = "";

            szDir = txtTo.Text;
            folderBrowserDialog1.SelectedPath = szDir;

            folderBrowserDialog1.Description = "コピー先ディレクトリの参照";
            folderBrowserDialog1.ShowNewFolderButton = true;

            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK) {
                szDir = folderBrowserDialog1.SelectedPath;
                if (szDir.Length > 0) {
                    txtTo.Text = szDir;
                }
            }
        }

        // 終了ボタンが押されたときの処理
        private void btnEnd_Click(object sender, EventArgs e)
        {
            // While a copy runs, the button only requests a stop instead of closing.
            if (!m_blRunningCopy) {
                Close();
            } else {
                SetStopCopy(true);
            }
        }

        // キーワード付けされたコピーセットのコピーを行う
        private bool RunCopyKeywordCopyset(string szKeyword)
        {
            // blCopyOK is never changed below, so the method always returns true.
            bool blCopyOK = true;
            bool blCopy = true;
            int iLoop = 0;
            string szCopyTime = "";
            int iErrorCount = 0;
            DateTime StartTime = DateTime.Now;

            // iProcCount is fixed at 1, so every block guarded by iProcCount != 0 always runs.
            int iProcCount = 1;

            // One CCopySet instance is reused, overwritten by CopyFrom for each matching set.
            nsCCopySet.CCopySet cCopySet = new nsCCopySet.CCopySet();

            EQuietMode OldQuietMode = m_eQuietMode;

            // 画面の表示を更新
            if (iProcCount != 0) {
                if (m_frmCopying != null) {
                    m_frmCopying.ClearStatus();
                }
            }

            // 画面表示を使用する
            if (iProcCount != 0) {
                // All totals are reset at the start of each run, so the summary covers only this
                // call.
                m_ulSrcAllDirCount = 0;
                m_ulSrcAllFileCount = 0;
                m_ulDestAllDirCount = 0;
                m_ulDestAllFileCount = 0;

                m_cTotalCount.DeleteDirCount = 0;
                m_cTotalCount.DeleteFileCount = 0;
                m_cTotalCount.DeleteFileSize = 0;
                m_cTotalCount.MakeDirCount = 0;
                m_cTotalCount.CopyFileCount = 0;
                m_cTotalCount.CopyFileSize = 0;
                m_cTotalCount.UpdateFileCount = 0;
                m_cTotalCount.UpdateFileSize = 0;
                m_cTotalCount.ErrorDirCount = 0;
                m_cTotalCount.ErrorFileCount = 0;
                m_cTotalCount.ErrorFileSize = 0;
                m_cTotalCount.SkipFileCount = 0;
                m_cTotalCount.SkipFileSize = 0;

                StartTime = DateTime.Now;

                // Quiet mode MODE1 is switched to MODE0 just for the start message and then
                // restored; other modes are left as they are.
                switch (m_eQuietMode) {
                    case EQuietMode.MODE1:
                        OldQuietMode = m_eQuietMode;
                        m_eQuietMode = EQuietMode.MODE0;
                        break;
                    case EQuietMode.MODE0:

                        break;
                    case EQuietMode.MODE2:

                        break;
                    case EQuietMode.MODE3:

                        break;
                    case EQuietMode.MODE4:

                        break;
                }
                DispFormCopyingStatus("選択されたコピーを開始します[" + StartTime.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]");
                m_eQuietMode = OldQuietMode;
            }

            int iMax = m_cCopySetFile.CopySet.Length;
            for (iLoop = 0; iLoop < iMax; iLoop++) {
                // The match is an exact, case-sensitive string comparison. Every matching set
                // runs, in file order. If nothing matches, only the header and zero totals are
                // shown. A null keyword runs the selected sets (grid rows counted from 1).
                if ((szKeyword == null) ? m_cCopySetFile.Selected.Contains(iLoop + 1) : (szKeyword == m_cCopySetFile.CopySet[iLoop].Keyword)) {
                    // The copied set gets a LastUpdate stamp and the file is written before
                    // copying, so the stamp is saved even if the copy stops or fails.
                    cCopySet.CopyFrom(m_cCopySetFile.CopySet[iLoop]);

                    cCopySet.LastUpdate = DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒");
                    m_cCopySetFile.Replace(iLoop, cCopySet);
                    m_cCopySetFile.WriteCopySetFile(m_szCopySetFilename);

                    DispFormCopyingStatus("[" + cCopySet.Keyword + "]");

                    blCopy = false;

                    // The root folders and m_cRunCopySet are set before the copy call, so
                    // DirectoryCopy and DirectoryCopy2 can read them.
                    m_szSrcRootDir = cCopySet.FromDir;
                    m_szDestRootDir = cCopySet.ToDir;
                    m_cRunCopySet.CopyFrom(cCopySet);

                    // An unknown method number is reset to NORMAL, but that set is not copied:
                    // blCopy stays false and it counts as an error.
                    switch (m_iCopyMethodNumber) {
                        case (int)ECopyMethod.NORMAL:
                            blCopy = DirectoryCopy(cCopySet);
                            break;
                        case (int)ECopyMethod.TEST:
                            blCopy = DirectoryCopy2(cCopySet);
                            break;

                        default:
                            m_iCopyMethodNumber = (int)ECopyMethod.NORMAL;
                            break;
                    }

                    // Each failed or stopped set adds one error, and the loop goes on to the next
                    // match.
                    if (!blCopy) {
                        iErrorCount++;
                        DispFormCopyingStatus("コピーを中止しました");
                    }
                }
            }

            // Clears the caption and brings a minimized progress form back to normal so the
            // summary is visible.
            if (m_frmCopying != null) {
                m_frmCopying.DispCaption("");
                if (m_frmCopying.WindowState == FormWindowState.Minimized) {
                    m_frmCopying.WindowState = FormWindowState.Normal;
                }
            }

            if (iProcCount != 0) {
                DateTime EndTime = DateTime.Now;

                // Same temporary MODE1-to-MODE0 switch as at the start, this time around the whole
                // summary.
                switch (m_eQuietMode) {
                    case EQuietMode.MODE1:
                        OldQuietMode = m_eQuietMode;
                        m_eQuietMode = EQuietMode.MODE0;
                        break;
                    case EQuietMode.MODE0:

                        break;
                    case EQuietMode.MODE2:

                        break;
                    case EQuietMode.MODE3:

                        break;
                    case EQuietMode.MODE4:

                        break;
                }

                if (iErrorCount > 0) {
                    DispFormCopyingStatus("処理中に何かエラーが発生しました。ログを参照してください。");
                }
                DispFormCopyingStatus("コピー全て終了しました[" + EndTime.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]");

                // ================================================
                DispFormCopyingStatus("－－－－－－－－－－");

                DispFormCopyingStatus("削除ディレクトリ数 = " + m_cTotalCount.DeleteDirCount.ToString() + " 個", Color.Purple);
                DispFormCopyingStatus("削除ファイル数 = " + m_cTotalCount.DeleteFileCount.ToString() + " 個", Color.Purple);
                DispFormCopyingStatus("削除ファイルサイズ = " + m_cTotalCount.DeleteFileSize.ToString("#,##0") + " バイト", Color.Purple);

                DispFormCopyingStatus("新規作成ディレクトリ数 = " + m_cTotalCount.MakeDirCount.ToString() + " 個", Color.Green);
                DispFormCopyingStatus("コピーファイル数 = " + m_cTotalCount.CopyFileCount.ToString() + " 個", Color.Green);
                DispFormCopyingStatus("コピーファイルサイズ = " + m_cTotalCount.CopyFileSize.ToString("#,##0") + " バイト", Color.Green);

                DispFormCopyingStatus("上書きファイル数 = " + m_cTotalCount.UpdateFileCount.ToString() + " 個", Color.Blue);
                DispFormCopyingStatus("上書きファイルサイズ = " + m_cTotalCount.UpdateFileSize.ToString("#,##0") + " バイト", Color.Blue);

                DispFormCopyingStatus("エラーディレクトリ数 = " + m_cTotalCount.ErrorDirCount.ToString() + " 個", Color.Red);
                DispFormCopyingStatus("エラーファイル数 = " + m_cTotalCount.ErrorFileCount.ToString() + " 個", Color.Red);
                DispFormCopyingStatus("エラーファイルサイズ = " + m_cTotalCount.ErrorFileSize.ToString("#,##0") + " バイト", Color.Red);

                DispFormCopyingStatus("スキップファイル数 = " + m_cTotalCount.SkipFileCount.ToString() + " 個", Color.DarkViolet);
                DispFormCopyingStatus("スキップファイルサイズ = " + m_cTotalCount.SkipFileSize.ToString("#,##0") + " バイト", Color.DarkViolet);

                // blCopy holds only the last matching set's result, or true if nothing matched, so
                // an earlier stop still ends with "finished".
                if (blCopy) {
                    DispFormCopyingStatus("－－－－－－－－－－コピー終了");
                } else {
                    DispFormCopyingStatus("－－－－－－－－－－コピー中止");
                }
                // ================================================

                szCopyTime = MakeTimeSpanString(EndTime.Subtract(StartTime));
                DispFormCopyingStatus("総所要時間[" + szCopyTime + "]");
                DispFormCopyingStatus("－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－");
                // The saved quiet mode is restored after the summary.
                m_eQuietMode = OldQuietMode;
            }

            // リソース解放
            System.GC.Collect();

            // 個別のコピーが中止されても処理全体はTrueを返す
            return blCopyOK;
        }

        // 選択されたコピーセットのコピーを行う
        private bool RunCopySelectedCopyset()
        {
            return RunCopyKeywordCopyset(null);
        }

        // ワイルドカードに一致するか検査する
        private bool CheckWildcard(string szFilename, nsCCopySet.CCopySet cCopySet)
        {
            // An empty wildcard list accepts every file name; otherwise any single matching
            // pattern accepts it.
            bool blFlag = false;
            int iLoop = 0;
            string szWild = "";

            int iMax = cCopySet.WildCardList.Count;
            if (iMax > 0) {
                for (iLoop = 0; iLoop < iMax; iLoop++) {
                    szWild = cCopySet.WildCardList[iLoop];
                    if (nsValleTec.LIBString.CheckWildcard(szFilename, szWild)) {
                        blFlag = true;
                        break;
                    }
                }
            } else {
                blFlag = true;
            }

            return blFlag;
        }

        // 除外検査
        private bool CheckExclusion(string szFilename,
        bool blFileDirectory, nsCCopySet.CCopySet cCopySet)
        {
            // Only entries whose Kind equals blFileDirectory are tested, so file and directory
            // exclusions never mix; an empty list excludes nothing.
            bool blFlag = false;
            int iLoop = 0;
            int iMax;
            string szWild = "";

            iMax = cCopySet.ExclusionList.Count;
            for (iLoop = 0; iLoop < iMax; iLoop++) {
                szWild = cCopySet.ExclusionList[iLoop].Filename;
                if (cCopySet.ExclusionList[iLoop].Kind == blFileDirectory) {
                    if (nsValleTec.LIBString.CheckWildcard(szFilename, szWild)) {
                        blFlag = true;
                        break;
                    }
                }
            }

            return blFlag;
        }

        /// <summary>
        /// 日時時刻差を文字列に変換
        /// </summary>
        /// <param name="tsData">差データ</param>
        /// <returns>所要時間の文字列</returns>
        private string MakeTimeSpanString(TimeSpan tsData)
        {
            // Leading units are dropped until the first non-zero one, and later units always show:
            // 1 day, 0 h, 5 min, 3.456 s gives "1日00時間05分03.45秒".
            string szData = "";
            int iCountDate = 0;
            int iWork = 0;

            szData = "";
            iCountDate = 0;

            iWork = tsData.Days;
            if (iWork > 0) {
                szData = szData + iWork.ToString("#,##0") + "日";
                iCountDate++;
            }

            iWork = tsData.Hours;
            if (iWork > 0 || iCountDate > 0) {
                szData = szData + iWork.ToString("00") + "時間";
                iCountDate++;
            }

            iWork = tsData.Minutes;
            if (iWork > 0 || iCountDate > 0) {
                szData = szData + iWork.ToString("00") + "分";
                iCountDate++;
            }

            iWork = tsData.Seconds;
            // Seconds always appear with two digits, so a zero span gives "00.00秒".
            szData = szData + iWork.ToString("00");

            iWork = tsData.Milliseconds;
            // Milliseconds are cut to their first two digits, not rounded: 456 becomes "45" and
            // 999 becomes "99".
            szData = szData + "." + iWork.ToString("000").Substring(0, 2) + "秒";

            return szData;
        }

        // シャットダウンなどPCの終了処理が指定されているとき
        // Falseが戻ったときはメインウィンドウは表示したまま
        private bool StartEndProcess()
        {
            // Returns true only when the mode ends up 0, which the auto tick takes as its cue to
            // close the program.
            bool blEnd = false;
            bool blFlag = true;

            // The first checked radio wins; if none is checked, m_iAfterCopyMode keeps its
            // previous value.
            if (radioAfterCopyShutdown.Checked) {
                m_iAfterCopyMode = (int)EAfterCopy.SHUTDOWN;
            } else if (radioAfterCopyReboot.Checked) {
                m_iAfterCopyMode = (int)EAfterCopy.REBOOT;
            } else if (radioAfterCopyLogout.Checked) {
                m_iAfterCopyMode = (int)EAfterCopy.LOGOUT;
            } else if (radioAfterCopySuspend.Checked) {
                m_iAfterCopyMode = (int)EAfterCopy.SUSPEND;
            } else if (radioAfterCopyHibernate.Checked) {
                m_iAfterCopyMode = (int)EAfterCopy.HIBERNATE;
            } else if (radioAfterCopyProgramEnd.Checked) {
                // Program end skips the shutdown timer, because the caller closes the form itself.
                m_iAfterCopyMode = 0;
                blFlag = false;
            }

            // Only logs the planned action; the system action happens later in
            // m_tmShutdownStart_Tick.
            switch (m_iAfterCopyMode) {
                case 0:
                    DispFormCopyingStatus("このプログラムのみ終了します [" + DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]");
                    blEnd = true;
                    break;
                case (int)EAfterCopy.SHUTDOWN:
                    DispFormCopyingStatus("Windowsをシャットダウンします [" + DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]");
                    break;
                case (int)EAfterCopy.REBOOT:
                    DispFormCopyingStatus("Windowsを再起動します [" + DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]");
                    break;
                case (int)EAfterCopy.LOGOUT:
                    DispFormCopyingStatus("ログアウトします [" + DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]");
                    break;
                case (int)EAfterCopy.SUSPEND:

                    DispFormCopyingStatus("スタンバイ状態に移行します [" + DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]");
                    break;
                case (int)EAfterCopy.HIBERNATE:
                    DispFormCopyingStatus("休止状態に移行します [" + DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]");
                    break;
            }

            // Starts the one-second timer, whose tick carries out the chosen action once.
            if (blFlag) {
                // タイマー起動
                m_tmShutdownStart.Start();
            }
            return blEnd;
        }
    }
}
