/*
 * The main window of a directory-copy tool: it loads a copy-set file into a grid, shows the
 * selected row's settings in the controls, and reads them back into a CCopySet after checking
 * them. The constructor reads the system ini file first and then the command-line switches, so the
 * switches override the ini values and decide whether auto-run mode is on. Most methods share
 * m_cCopySetFile, which holds every copy set, the selection list and the saved window layout, and
 * m_iCurrentRow, a 1-based row number that matches the grid row because row 0 is the header.
 * During a copy, the stop and pause flags are polled by RunPause, and status lines go to the
 * lazily created frmCopying window and, when enabled, to a log file for the current day.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

using nsSDJINIFile;
using nsZenroVex;
using nsSELTALIAMath;
using nsCCopySet;
using nsValleTec;

namespace CopyDirectory
{
	/// <summary>
	/// frmMain の概要の説明です。
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Name of the settings file, always opened in the startup folder by LoadSystemIniFile and
		/// SaveSystemIniFile.
		/// </summary>
		public const string SYSTEMINIFILE = "CopyDir_System.ini";
		private const long MD5_CALC_DIV_BYTE = 65536;
		private const int WINDOW_DEFAULT_WIDTH = 739;
		private const int WINDOW_DEFAULT_HEIGHT = 617;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// EnabledMain toggles each of these designer controls that is a direct child of the form,
		/// except btnStart and btnEnd; controls inside group boxes follow their group's Enabled
		/// state.
		/// </summary>
		private System.Windows.Forms.CheckBox checkEnableMultiSelect;
		private System.Windows.Forms.Button btnAllSelectCopySet;
		private System.Windows.Forms.Button btnCopySetDown;
		private System.Windows.Forms.Button btnCopySetUp;
		private System.Windows.Forms.Button btnAllClearCopySet;
		private System.Windows.Forms.Label lblSelectLine;
		private System.Windows.Forms.Label lblCopySetFilename;
		private System.Windows.Forms.Button btnDeleteCopySet;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnReplaceCopySet;
		private System.Windows.Forms.Button btnAddCopySet;
		private System.Windows.Forms.Button btnReferCopySet;
		private System.Windows.Forms.Button btnDispResult;
		private System.Windows.Forms.CheckBox checkAutoCloseFormCopying;
		private System.Windows.Forms.GroupBox groupMultiSelect;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton radioTrashBoxUnderRoot;
		private System.Windows.Forms.RadioButton radioTrashBoxUnderTo;
		private System.Windows.Forms.RadioButton radioTrashBoxUseWindows;
		private System.Windows.Forms.RadioButton radioTrashBoxNonUse;
		private System.Windows.Forms.TextBox txtKeyword;
		private System.Windows.Forms.TextBox txtTo;
		private System.Windows.Forms.CheckBox checkTrashBoxDelete;
		private System.Windows.Forms.CheckBox checkTrashBoxOverWrite;
		private System.Windows.Forms.TextBox txtFrom;
		private System.Windows.Forms.TextBox txtTrashBoxName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox checkSubDir;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnEnd;
		private System.Windows.Forms.CheckBox checkNoChangeAttrib;
		private System.Windows.Forms.CheckBox checkIgnoreErrorFile;
		private System.Windows.Forms.CheckBox checkDispSkipFile;
		private System.Windows.Forms.CheckBox checkCopyUpdateFile;
		private System.Windows.Forms.CheckBox checkDeleteNoFileFrom;
		private System.Windows.Forms.Button btnReferFrom;
		private System.Windows.Forms.Button btnReferTo;
		private System.Windows.Forms.Label lblKeywordLabel;
		private System.Windows.Forms.GroupBox groupOptionCopy;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupOptionTrashBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button btnDelMultiSelected;
		private System.Windows.Forms.Button btnAddMultiSelected;
		private System.Windows.Forms.ComboBox comboMultiSelected;
		private System.Windows.Forms.GroupBox groupCopyMethod;
		private System.Windows.Forms.RadioButton radioUseCopyMethod2;
		private System.Windows.Forms.RadioButton radioUseCopyMethod1;
		private System.Windows.Forms.CheckBox checkTestMode;
		private System.Windows.Forms.Button btnExclusion;
		private System.Windows.Forms.Button btnWildCard;
		private System.Windows.Forms.CheckBox checkCompareMD5;
		private System.Windows.Forms.Label lblRetryCount;
		private System.Windows.Forms.TextBox txtRetryCount;
		/// <summary>
		/// SetGridData fills this grid with row 0 as the header and columns 0 to 3 holding the row
		/// number, keyword, source and destination.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid gridCopySet;
		private System.Windows.Forms.MenuStrip menuMain;
		private System.Windows.Forms.ToolStripMenuItem menuFILE;
		private System.Windows.Forms.ToolStripMenuItem menuFILE_END;
		private System.Windows.Forms.GroupBox groupAfterCopy;
		private System.Windows.Forms.RadioButton radioAfterCopyLogout;
		private System.Windows.Forms.RadioButton radioAfterCopyReboot;
		private System.Windows.Forms.RadioButton radioAfterCopyShutdown;
		private System.Windows.Forms.CheckBox checkAfterCopy;
		private System.Windows.Forms.RadioButton radioAfterCopyProgramEnd;
		private System.Windows.Forms.RadioButton radioAfterCopyHibernate;
		private System.Windows.Forms.RadioButton radioAfterCopySuspend;
		private System.Windows.Forms.CheckBox checkCopySizeDifference;
		private System.Windows.Forms.Button btnChangeFromTo;
		private System.Windows.Forms.CheckBox checkWriteLogFile;

		/// <summary>
		/// Startup folder, used as the base for the ini file, for copy-set names given without a
		/// backslash, and for log files.
		/// </summary>
		private string m_szExePath = "";
		/// <summary>
		/// Set first from the ini CopySetFilename key; a /C switch then replaces it in the
		/// constructor.
		/// </summary>
		private string m_szCopySetFilename = "";
		/// <summary>
		/// Holds the text of the latest ini load or save failure; the callers shown here do not
		/// display it.
		/// </summary>
		private string m_szErrorMessage = "";
		/// <summary>
		/// Set only when /A, /C and /K are all present.
		/// </summary>
		private string m_szAutoRunKeyword = "";
		private System.Windows.Forms.Timer m_tmAutoStart = new System.Windows.Forms.Timer();
		private System.Windows.Forms.Timer m_tmShutdownStart = new System.Windows.Forms.Timer();

		private string m_szSrcRootDir = "";
		private string m_szDestRootDir = "";
		private CTotalCount m_cTotalCount = new CTotalCount();
		private CTotalCount m_cAllTotalCount = new CTotalCount();
		private string m_szTextBack = "";
		private int m_iPreGridCopySetIndex = -1;
		/// <summary>
		/// While false, SaveWindowsState does nothing and LoadCopySetFile does not write the
		/// previous file back before switching.
		/// </summary>
		private bool m_blWriteOKCopySetFile = false;
		/// <summary>
		/// Holds all copy sets of the loaded file plus the selection list, column widths, window
		/// positions and the copying-window size.
		/// </summary>
		private CCopySetFile m_cCopySetFile;
		/// <summary>
		/// A copy of the current row's set, filled by SetCurrentRow through CopyFrom so edits to it
		/// do not touch the list entry.
		/// </summary>
		private CCopySet m_cCurCopySet;
		/// <summary>
		/// 1-based; 0 means no row is current, and SetCurrentRow then skips the copy into
		/// m_cCurCopySet.
		/// </summary>
		private int m_iCurrentRow;
		/// <summary>
		/// Created on first use by DispFormCopying and reused afterwards.
		/// </summary>
		private frmCopying m_frmCopying = null;
		/// <summary>
		/// When true, SetChangedFlag prefixes the keyword label with an asterisk.
		/// </summary>
		private bool m_blChanged;
		/// <summary>
		/// Set through SetStopCopy; RunPause only checks it while paused.
		/// </summary>
		private bool m_blStopCopy = false;
		private bool m_blRunningCopy = false;
		/// <summary>
		/// 0 means no auto run; otherwise an EAutoMode value chosen from /A, /C and /K.
		/// </summary>
		private int m_iAutoMode = 0;
		/// <summary>
		/// 0 means program end; other values come from EAfterCopy through the /S switch.
		/// </summary>
		private int m_iAfterCopyMode = 0;
		private ulong m_ulAllDirCount = 0;
		private ulong m_ulAllFileCount = 0;
		private ulong m_ulSrcAllDirCount = 0;
		private ulong m_ulSrcAllFileCount = 0;
		private ulong m_ulDestAllDirCount = 0;
		private ulong m_ulDestAllFileCount = 0;
		/// <summary>
		/// 0-based copy method (NORMAL or TEST), read from the ini and possibly replaced by /M in
		/// auto mode.
		/// </summary>
		private int m_iCopyMethodNumber = 0;
		private bool m_blPauseCopy = false;
		/// <summary>
		/// Status lines are shown and logged only in MODE0; the /Q switch picks another mode.
		/// </summary>
		private EQuietMode m_eQuietMode = EQuietMode.MODE0; 
		/// <summary>
		/// Read from the ini WriteLogFile key and written back by SaveSystemIniFile.
		/// </summary>
		private bool m_blWriteLogFile = false;
		private bool m_blStartShutdown = false;
		private CLogFile m_cLogFile = null;								// ログファイル（ログファイル書込の時に作成）
		private CCopySet m_cRunCopySet = new CCopySet();				// コピー中のコピーセット（ゴミ箱の場所に使う）
		private const string LOGFILE_DATEFORMAT = "yyyyMMdd";			// ログファイル名の日付

		/// <summary>
		/// 画面のコンストラクタ
		/// </summary>
		public frmMain(ref string[] aszArgs)
		{
			int idx = 0;
			int iTemp = 0;
			int iCount = 0;
			string szTemp = "";
			string szTemp2 = "";
			bool blIsA = false;
			// File name, keyword and method number are collected during parsing and applied only
			// after all arguments are read.
			string szCopySetFilename = "";
			string szKeyword = "";
			// -1 marks /M as absent; only values above 0 are applied later.
			int iCopyMethodNumber = -1;

			// 初期化
			InitializeComponent();

			// 初期設定
			m_szExePath = System.Windows.Forms.Application.StartupPath;

			// 初期値設定
			m_cCurCopySet = new CCopySet();
			m_szCopySetFilename = "";
			m_cCopySetFile = new CCopySetFile();
			// Row 0 only updates the label, so the still-empty copy-set list is never indexed
			// here.
			SetCurrentRow(0);

			// システムiniファイル読み込み専用
			LoadSystemIniFile();

			// The ini has already been read at this point, so /C and /M override the values it
			// supplied.
			if (aszArgs.Length != 0) 
			{
				// コマンド引数有り
				blIsA = false; // コマンドの『/A』指定有無

				// 引数をチェックする
				iCount = aszArgs.Length;
				// Each argument is handled independently, so a repeated switch overwrites the
				// earlier one.
				for (idx = 0; idx < iCount; idx ++) 
				{
					// Arguments shorter than two characters or not starting with "/" are ignored;
					// the second character is the switch letter, compared case-insensitively.
					if (aszArgs[idx].Length >= 2) 
					{
						if (aszArgs[idx].Substring(0, 1) == "/") 
						{
							// For example "/Cset.ini" gives letter "C", and Substring(2) gives the
							// value "set.ini".
							szTemp = aszArgs[idx].Substring(1, 1);
							if (szTemp.ToUpper() == "A") 
							{
								blIsA = true;
							} 
							else if (szTemp.ToUpper() == "C") 
							{
								szCopySetFilename = aszArgs[idx].Substring(2);
								if (szCopySetFilename.IndexOf("\\") < 0) 
								{
									// A name without a backslash is taken as relative to the
									// startup folder, so "set.ini" becomes the startup path plus
									// "\set.ini".
									szCopySetFilename = m_szExePath + "\\" + szCopySetFilename;
								}
							} 
							else if (szTemp.ToUpper() == "K") 
							{
								// "/K" with nothing after it leaves the keyword empty, which later
								// counts as no keyword.
								szKeyword = aszArgs[idx].Substring(2);
							} 
							else if (szTemp.ToUpper() == "M") 
							{
								// /M needs digits after the letter; "/M2" yields 2, while a
								// non-numeric value leaves the earlier setting unchanged.
								if ((aszArgs[idx].Length > 2) && (nsSELTALIAMath.LIBMath.CheckNumber(aszArgs[idx].Substring(2), ref iTemp))) 
								{
									iCopyMethodNumber = iTemp;
								}
							} 
							else if (szTemp.ToUpper() == "S") 
							{
								// /S turns on the after-copy action even without a number, and the
								// radio buttons then stay as the designer set them.
								checkAfterCopy.Checked = true;
								if ((aszArgs[idx].Length > 2) && (nsSELTALIAMath.LIBMath.CheckNumber(aszArgs[idx].Substring(2), ref iTemp))) 
								{
									// 0 means program end, 1 shutdown, 2 reboot, 3 logout, 4
									// suspend and 5 hibernate; any other number falls back to
									// program end with mode 0.
									switch (iTemp) 
									{
										case 0:
											radioAfterCopyShutdown.Checked = false;
											radioAfterCopyReboot.Checked = false;
											radioAfterCopyLogout.Checked = false;
											radioAfterCopySuspend.Checked = false;
											radioAfterCopyHibernate.Checked = false;
											radioAfterCopyProgramEnd.Checked = true;
											m_iAfterCopyMode = 0;
											break;
										case 1:
											radioAfterCopyShutdown.Checked = true;
											radioAfterCopyReboot.Checked = false;
											radioAfterCopyLogout.Checked = false;
											radioAfterCopySuspend.Checked = false;
											radioAfterCopyHibernate.Checked = false;
											radioAfterCopyProgramEnd.Checked = false;
											m_iAfterCopyMode = (int)EAfterCopy.SHUTDOWN;
											break;
										case 2:
											radioAfterCopyShutdown.Checked = false;
											radioAfterCopyReboot.Checked = true;
											radioAfterCopyLogout.Checked = false;
											radioAfterCopySuspend.Checked = false;
											radioAfterCopyHibernate.Checked = false;
											radioAfterCopyProgramEnd.Checked = false;
											m_iAfterCopyMode = (int)EAfterCopy.REBOOT;
											break;
										case 3:
											radioAfterCopyShutdown.Checked = false;
											radioAfterCopyReboot.Checked = false;
											radioAfterCopyLogout.Checked = true;
											radioAfterCopySuspend.Checked = false;
											radioAfterCopyHibernate.Checked = false;
											radioAfterCopyProgramEnd.Checked = false;
											m_iAfterCopyMode = (int)EAfterCopy.LOGOUT;
											break;
										case 4:
											radioAfterCopyShutdown.Checked = false;
											radioAfterCopyReboot.Checked = false;
											radioAfterCopyLogout.Checked = false;
											radioAfterCopySuspend.Checked = true;
											radioAfterCopyHibernate.Checked = false;
											radioAfterCopyProgramEnd.Checked = false;
											m_iAfterCopyMode = (int)EAfterCopy.SUSPEND;
											break;
										case 5:
											radioAfterCopyShutdown.Checked = false;
											radioAfterCopyReboot.Checked = false;
											radioAfterCopyLogout.Checked = false;
											radioAfterCopySuspend.Checked = false;
											radioAfterCopyHibernate.Checked = true;
											radioAfterCopyProgramEnd.Checked = false;
											m_iAfterCopyMode = (int)EAfterCopy.HIBERNATE;
											break;
										default:
											radioAfterCopyShutdown.Checked = false;
											radioAfterCopyReboot.Checked = false;
											radioAfterCopyLogout.Checked = false;
											radioAfterCopySuspend.Checked = false;
											radioAfterCopyHibernate.Checked = false;
											radioAfterCopyProgramEnd.Checked = true;
											m_iAfterCopyMode = 0;
											break;
									}
								}
							} 
							else if (szTemp.ToUpper() == "Q") 
							{
								if (aszArgs[idx].Length >= 3) 
								{
									// Only the third character is read, so "/Q12" selects MODE1
									// and any non-digit gives MODE0.
									szTemp2 = aszArgs[idx].Substring(2, 1);
									switch (szTemp2) 
									{
										case "0":
											m_eQuietMode = EQuietMode.MODE0;
											break;
										case "1":
											m_eQuietMode = EQuietMode.MODE1;
											break;
										case "2":
											m_eQuietMode = EQuietMode.MODE2;
											break;
										case "3":
											m_eQuietMode = EQuietMode.MODE3;
											break;
										case "4":
											m_eQuietMode = EQuietMode.MODE4;
											break;
										default:
											m_eQuietMode = EQuietMode.MODE0;
											break;
									}
								}
							}
						}
					}
				}

				// Auto run needs both /A and /C; adding /K selects the mode that also copies by
				// keyword.
				if (blIsA) 
				{
					if (szCopySetFilename.Length > 0) 
					{
						// Cオプションあり
						if (szKeyword.Length > 0) 
						{
							// Kオプションあり
							m_iAutoMode = (int)EAutoMode.COPYALLETERNATION; // 全部コピー且つキーワードコピー
							m_szAutoRunKeyword = szKeyword;
						} 
						else 
						{
							// Kオプション無し
							m_iAutoMode = (int)EAutoMode.COPYALL; // 全部コピーのみ
						}
					} 
					else 
					{
						// Cオプション無し
						m_iAutoMode = 0;
					}
				} 
				else 
				{
					// Without /A the switches still load a file and set options, but nothing
					// starts on its own.
					m_iAutoMode = 0;
				}
			}
			else
			{
				m_iAutoMode = 0;
			}

			// Only a /C value replaces the file name read from the ini; without /C the ini value
			// stays.
			if (szCopySetFilename.Length > 0) 
			{
				if (szCopySetFilename.IndexOf("\\") < 0) 
				{
					// コピー設定ファイル指定 
					m_szCopySetFilename = m_szExePath + "\\" + szCopySetFilename;
				} 
				else 
				{
					m_szCopySetFilename = szCopySetFilename;
				}
			}

			// コマンドラインからのコピー実行モードを保存
			if ((m_iAutoMode >0) && (iCopyMethodNumber > 0)) 
			{
				// /M is honoured only in auto mode and turns 1 into 0 (NORMAL) and 2 into 1
				// (TEST); "/M0" is ignored.
				m_iCopyMethodNumber = iCopyMethodNumber - 1; // 1,2 を 0,1に変換
			}

			// コピー方法の選択モードを設定
			radioTrashBoxNonUse.Checked = true;

			// A value outside NORMAL and TEST, from the ini or /M, falls back to NORMAL and
			// overwrites m_iCopyMethodNumber, so SaveSystemIniFile later stores a valid number.
			switch (m_iCopyMethodNumber) 
			{
				case (int)ECopyMethod.NORMAL: // 通常
					radioUseCopyMethod1.Checked = true;
					radioUseCopyMethod2.Checked = false;
					checkTestMode.Enabled = false;
					break;
				case (int)ECopyMethod.TEST: // テストモード
					radioUseCopyMethod1.Checked = false;
					radioUseCopyMethod2.Checked = true;
					checkTestMode.Enabled = true;
					break;
				default:
					radioUseCopyMethod1.Checked = true;
					radioUseCopyMethod2.Checked = false;
					checkTestMode.Enabled = false;
					m_iCopyMethodNumber = (int)ECopyMethod.NORMAL;
					break;
			}
		}

		//=============================================
		/// <summary>
		/// 停止変数をセット
		/// </summary>
		/// <param name="blStop"></param>
		//=============================================
		public void SetStopCopy(bool blStop) 
		{
			// Polled by RunPause while a copy is paused.
			this.m_blStopCopy = blStop;
		}
    
		//=============================================
		/// <summary>
		/// 停止変数を取得
		/// </summary>
		//=============================================
		public bool GetStopCopy() 
		{
			return this.m_blStopCopy;
		}

		/// <summary>
		/// RunPause keeps looping while this stays true.
		/// </summary>
		public void SetPauseCopy(bool blPause)
		{
			m_blPauseCopy = blPause;
		}

		public bool GetPauseCopy()
		{
			return m_blPauseCopy;
		}

		//=================================================================================
		/// <summary>
		/// 処理を一時停止する
		/// </summary>
		/// <returns></returns>
		//=================================================================================
		private int RunPause()
		{
			// Pumps window messages so button clicks can change the flags, and returns 0 when the
			// pause ends or 1 when stop is requested during the pause.
			int iRunStatus = 0;
			int iCount = 0;

			while(true)
			{
				Application.DoEvents();
				iCount++;
				// On every 11th pass, Thread.Sleep(0) gives up the rest of the time slice instead
				// of spinning without a break.
				if (iCount > 10)
				{
					// CPU占有率を下げる為、スリープを追加
					Thread.Sleep(0);
					iCount = 0;
				}
				// A stop request is only seen while the pause flag is still set; clearing the
				// pause first leaves the loop with 0.
				if (GetPauseCopy() == true)
				{
					if (GetStopCopy() == true) 
					{
						// 中断ボタン押下
						iRunStatus = 1;
						break; // 処理終了
					}
				}
				else 
				{
					break; // 一時停止終了
				}
			}
			return iRunStatus;
		}

		//=============================================
		/// <summary>
		/// 画面の『開始・終了』ボタンの表示を更新
		/// </summary>
		//=============================================
		private void ChangeButtonText(bool blRunning) 
		{
			// While a copy runs, the start button serves as pause and the end button as abort,
			// matching EnabledMain leaving both enabled.
			if (blRunning) 
			{
				btnEnd.Text = "中止";
				btnStart.Text = "一時停止";
			} 
			else 
			{
				btnEnd.Text = "終了";
				btnStart.Text = "開始";
			}
		}

		//=============================================
		/// <summary>
		/// 変更したかのフラグをセットする
		/// </summary>
		/// <param name="blChanged"></param>
		//=============================================
		private void SetChangedFlag(bool blChanged) 
		{
			// The asterisk on the keyword label is the only visible sign of unsaved edits.
			this.m_blChanged = blChanged;
			if (this.m_blChanged) 
			{
				lblKeywordLabel.Text = "*キーワード";
			} 
			else 
			{
				lblKeywordLabel.Text = "キーワード";
			}
		}
    
		//=============================================
		/// <summary>
		/// 変更したかのフラグを取得する
		/// </summary>
		//=============================================
		private bool GetChangedFlag() 
		{
			return this.m_blChanged;
		}

		//====================================================================
		/// <summary>
		/// システムiniファイルを読み込む（最後に編集した情報を保持）
		/// </summary>
		//====================================================================
		private bool LoadSystemIniFile() 
		{
			// Reads three keys from the SYSTEM section; on any exception it returns false and
			// keeps the values already assigned.
			bool blReturn = false;
			bool blTemp = false;
			string szTemp = "";
			try 
			{

				INIFile cSystemINIFile = new INIFile(m_szExePath + "\\" +  SYSTEMINIFILE);
				string szKey;
				string szDefault;

				// NewFile is false here because an existing file is being read, unlike the save
				// path.
				cSystemINIFile.EndingBufferFlush = false;
				cSystemINIFile.NewFile = false;
				cSystemINIFile.ReadINIFile();

				// Assigned before the numeric parse, so it survives if the next line throws.
				m_szCopySetFilename = cSystemINIFile.GetPrivateProfileString("SYSTEM", "CopySetFilename", "");

				szTemp = cSystemINIFile.GetPrivateProfileString("SYSTEM", "CopyMethodNumber", "0");
				// Convert.ToInt32 throws on text that is not a number, which skips the
				// WriteLogFile read and leaves logging off.
				m_iCopyMethodNumber = System.Convert.ToInt32(szTemp);

				szKey = "WriteLogFile";
				szDefault = "False";
				szTemp = cSystemINIFile.GetPrivateProfileString("SYSTEM", szKey, szDefault);
				// A value that does not parse as a boolean turns logging off instead of failing.
				if (LIBMath.CheckBoolean(szTemp, ref blTemp))
				{
					m_blWriteLogFile = blTemp;
				}
				else
				{
					m_blWriteLogFile = false;
				}

				blReturn = true;

			} 
			catch (System.Exception ex)
			{
				// The constructor ignores the return value, so a missing or broken ini simply
				// leaves the defaults in place.
				m_szErrorMessage = ex.Message;
				blReturn = false;
			}
			return blReturn;
		}

		//====================================================================
		/// <summary>
		/// システムiniファイルを書き出す（最後に編集した情報を保持）
		/// </summary>
		/// <returns></returns>
		//====================================================================
		private bool SaveSystemIniFile() 
		{
			// Rewrites all three SYSTEM keys into a new ini file in the startup folder.
			bool blReturn = false;
			try 
			{

				INIFile cSystemINIFile = new INIFile(m_szExePath + "\\" + SYSTEMINIFILE);
				string szKey;
				string szDefault;
                
				cSystemINIFile.EndingBufferFlush = false;
				// NewFile is true, so the file is built from the three keys written below.
				cSystemINIFile.NewFile = true;

				if (cSystemINIFile.WritePrivateProfileString("SYSTEM", "CopySetFilename", m_szCopySetFilename) == true) 
				{
					blReturn = true;
				} 
				else 
				{
					blReturn = false;
					m_szErrorMessage = cSystemINIFile.ErrorMessage;
				}

				if (cSystemINIFile.WritePrivateProfileString("SYSTEM", "CopyMethodNumber", m_iCopyMethodNumber.ToString()) == true) 
				{
					// blReturn is reassigned after each write, so the final value follows the
					// WriteLogFile write, while m_szErrorMessage keeps the latest failure text.
					blReturn = true;
				} 
				else 
				{
					blReturn = false;
					m_szErrorMessage = cSystemINIFile.ErrorMessage;
				}

				szKey = "WriteLogFile";
				// Stored as "True" or "False", the same form as the load default.
				szDefault = m_blWriteLogFile.ToString();
				if (cSystemINIFile.WritePrivateProfileString("SYSTEM", szKey, szDefault) == true)
				{
					blReturn = true;
				}
				else
				{
					blReturn = false;
					m_szErrorMessage = cSystemINIFile.ErrorMessage;
				}

				cSystemINIFile.WriteINIFile();

			} 
			catch (System.Exception ex)
			{
				m_szErrorMessage = ex.Message;
				blReturn = false;
			}
			return blReturn;
		}

		//====================================================================
		/// <summary>
		/// コピー設定ファイル読み込み関数
		/// </summary>
		//====================================================================
		private bool LoadCopySetFile(string szFilename) 
		{
			bool blReturnCode = true;

			try 
			{
				int idx = 0;

				// The label changes before the read, so it shows the new name even if reading
				// fails.
				lblCopySetFilename.Text = szFilename; // ファイル名をフォームに書き込む
				// Writes the old file back under its old name; this must happen before
				// m_szCopySetFilename is replaced on the next line.
				if (this.m_blWriteOKCopySetFile) 
				{
					m_cCopySetFile.WriteCopySetFile(m_szCopySetFilename);
				}
				m_szCopySetFilename = szFilename;
				// Clears the previous sets so rows from the old file are not mixed in.
				m_cCopySetFile.InitCopySetFile();
				if (m_cCopySetFile.ReadCopySetFile(m_szCopySetFilename) == true) 
				{
					// A stored width of 0 or less falls back to 60 pixels.
					for (idx = 0; idx < m_cCopySetFile.GridColCount; idx ++) 
					{
						// グリッドの列幅を設定する
						if (m_cCopySetFile.GridColWidth[idx] > 0) 
						{
							gridCopySet.Cols[idx].Width = m_cCopySetFile.GridColWidth[idx];
						} 
						else 
						{
							gridCopySet.Cols[idx].Width = 60;
						}
					}

					// コピー設定をグリッドにセットする
					SetGridData(ref m_cCopySetFile);
					// With an empty file, the current row and the controls keep their previous
					// contents.
					if (m_cCopySetFile.Count > 0) 
					{
						// 第1行目をカレント行に設定する
						SetCurrentRow(1);
						SetCopySetToDisplay(m_cCurCopySet);
						// カレント行の表示
						DispCurrentGrid();
					}

					// ウィンドウの位置調整
					if (m_cCopySetFile.Top > 0) 
					{
						this.Top = m_cCopySetFile.Top;
					} 
					else 
					{
						// A Top of 0 is treated as unset and the window is centred vertically, for
						// example a 1040-pixel work area and a saved height of 600 give 520 - 300
						// = 220.
						if (m_cCopySetFile.Height > 0) 
						{
							this.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / 2 - m_cCopySetFile.Height / 2;
						} 
						else 
						{
							this.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / 2 - 306;
						}
						// Storing the computed value back means a later save writes a real
						// position instead of 0.
						m_cCopySetFile.Top = this.Top;
					}
					// ウィンドウの位置調整
					if (m_cCopySetFile.Left > 0) 
					{
						// A Left of 0 counts as unset, the same as Top.
						this.Left = m_cCopySetFile.Left;
					} 
					else 
					{
						if (m_cCopySetFile.Width > 0) 
						{
							// Centres horizontally by the same rule; 333 is used as half the width
							// when no width is saved.
							this.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / 2 - m_cCopySetFile.Width / 2;
						} 
						else 
						{
							this.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / 2 - 333;
						}
						m_cCopySetFile.Left = this.Left;
					}
					// A missing width or height falls back to 667 by 613 and is stored back into
					// the file object.
					if (m_cCopySetFile.Width > 0) 
					{
						this.Width = m_cCopySetFile.Width;
					} 
					else 
					{
						this.Width = 667;
						m_cCopySetFile.Width = this.Width;
					}
					if (m_cCopySetFile.Height > 0) 
					{
						this.Height = m_cCopySetFile.Height;
					} 
					else 
					{
						this.Height = 613;
						m_cCopySetFile.Height = this.Height;
					}
				} 
				else 
				{
					// On a failed read, m_szCopySetFilename and the label already hold the new
					// name while the grid keeps its old rows.
					blReturnCode = false;
					DispMessage("エラー:" + m_cCopySetFile.ErrorMessage);
				}
			} 
			catch (System.Exception ex)
			{
				blReturnCode = false;
				DispMessage("エラー:" + ex.Message);
			}
			return blReturnCode;
		}

		//====================================================================
		/// <summary>
		/// コピー設定フォームの項目をCCopySetクラスに書き込む関数
		/// 行の中でフォームにある項目をセットする
		/// </summary>
		//====================================================================
		private bool SetCopySetFormForm(ref CCopySet CopySet) 
		{
			// Copies the controls into CopySet in order and stops at the first invalid field, so
			// fields handled before it are already updated when false is returned.
			bool blReturnCode = true;
			int iTemp = 0;
			bool blCheck = true;
			string szMessage = "";

			try 
			{
				if (blCheck) 
				{
					// Window state is saved before validation, so it is stored even when the input
					// is rejected.
					SaveWindowsState(ref m_cCopySetFile);
				}

				if (blCheck) 
				{
					// 入力チェック
					if (LIBFile.CheckDirectoryname(txtFrom.Text).Length > 0) 
					{
						// CheckDirectoryname returns non-empty text for a bad name; any text
						// counts as an error.
						blCheck = false;
						szMessage = "コピー元ディレクトリ名が異常です";
					} 
					else 
					{
						CopySet.FromDir = txtFrom.Text;
					}
				}
				if (blCheck) 
				{
					if (LIBFile.CheckDirectoryname(txtTo.Text).Length > 0) 
					{
						blCheck = false;
						szMessage = "コピー先ディレクトリ名が異常です";
					} 
					else 
					{
						CopySet.ToDir = txtTo.Text;
					}
				}
				if (blCheck) 
				{
					// The keyword is not checked and any text, including an empty string, is
					// accepted.
					CopySet.Keyword = txtKeyword.Text;
					if (radioTrashBoxNonUse.Checked) 
					{
						CopySet.KindTrashBox = CCopySet.eTRASHBOXKIND.NOUSE;
					} 
					else if (radioTrashBoxUseWindows.Checked) 
					{
						CopySet.KindTrashBox = CCopySet.eTRASHBOXKIND.USE_WINDOWS;
					} 
					else if (radioTrashBoxUnderTo.Checked) 
					{
						CopySet.KindTrashBox = CCopySet.eTRASHBOXKIND.USE_UNDER_TO;
					} 
					else if (radioTrashBoxUnderRoot.Checked) 
					{
						CopySet.KindTrashBox = CCopySet.eTRASHBOXKIND.USE_UNDER_ROOT;
					} 
					else 
					{
						// With no trash-box radio checked, the set falls back to not using a trash
						// box.
						CopySet.KindTrashBox = CCopySet.eTRASHBOXKIND.NOUSE;
					}
				}
				if (blCheck) 
				{
					// 入力チェック
					if (LIBFile.CheckFilenameString(txtTrashBoxName.Text).Length > 0) 
					{
						// The trash-box name is checked as a single file name, not as a path.
						blCheck = false;
						szMessage = "ごみ箱ディレクトリ名が異常です";
					} 
					else 
					{
						CopySet.TrashBoxName = txtTrashBoxName.Text;
					}
				}
				if (blCheck) 
				{
					// The check boxes copy straight across with no checks.
					CopySet.TrashBoxDelete = checkTrashBoxDelete.Checked;
					CopySet.TrashBoxOverWrite = checkTrashBoxOverWrite.Checked;
					CopySet.SubDir = checkSubDir.Checked;
					CopySet.DeleteNoFileFrom = checkDeleteNoFileFrom.Checked;
					CopySet.CopyUpdateFile = checkCopyUpdateFile.Checked;
					CopySet.CopySizeDifference = checkCopySizeDifference.Checked;
					CopySet.DispSkipFile = checkDispSkipFile.Checked;
					CopySet.IgnoreErrorFile = checkIgnoreErrorFile.Checked;
					CopySet.NoChangeAttrib = checkNoChangeAttrib.Checked;
					CopySet.VerifyMD5 = checkCompareMD5.Checked;

					// 入力チェック
					if (LIBMath.CheckNumber(txtRetryCount.Text, ref iTemp)) 
					{
						CopySet.RetryCount = iTemp;
					} 
					else 
					{
						// A non-numeric retry count is replaced by the default, and the text box
						// is corrected so the screen matches the stored value.
						CopySet.RetryCount = CCopySet.DEFAULT_RETRYCOUNT;
						txtRetryCount.Text = CopySet.RetryCount.ToString();
					}
				}
				// A single message names only the first failing field.
				if (!blCheck) 
				{
					blReturnCode = false;
					System.Windows.Forms.MessageBox.Show("異常です。" + szMessage);
				}
			}
			catch (Exception ex)
			{
				blReturnCode = false;
				System.Windows.Forms.MessageBox.Show("Error : " + ex.Message);
			}
			return blReturnCode;
		}

		//====================================================================
		/// <summary>
		/// ウィンドウの状態を保存する関数
		/// </summary>
		//====================================================================
		private void SaveWindowsState() 
		{
			SaveWindowsState(ref m_cCopySetFile);
		}

		//====================================================================
		/// <summary>
		/// ウィンドウの状態を保存する関数
		/// </summary>
		//====================================================================
		private void SaveWindowsState(ref CCopySetFile CopySetFile) 
		{
			int idx = 0;

			// Does nothing unless writing to the copy-set file is allowed.
			if (m_blWriteOKCopySetFile) 
			{
				// Size and position are kept only in the normal state, so a maximised or minimised
				// window does not overwrite the last normal bounds.
				if (this.WindowState != FormWindowState.Maximized && this.WindowState != FormWindowState.Minimized) 
				{
					// ウィンドウの最大化・最小化していない時だけサイズを保存する
					CopySetFile.Top = this.Top;
					CopySetFile.Left = this.Left;
					CopySetFile.Width = this.Width;
					CopySetFile.Height = this.Height;
				}

				// グリッドの列幅を保存する
				try 
				{
					// The empty catch lets a grid with fewer columns than GridColCount stop the
					// loop without losing the rest of the save.
					for (idx = 0; idx < CopySetFile.GridColCount; idx ++) 
					{
						CopySetFile.GridColWidth[idx] = gridCopySet.Cols[idx].Width;
					}
				} 
				catch  
				{
				}

				// コピー表示用のフォームが存在する場合
				if (m_frmCopying != null) 
				{
					// The copying window's size is saved only after that window has been created
					// at least once.
					CopySetFile.CopyingWindowWidth = m_frmCopying.Width;
					CopySetFile.CopyingWindowHeight = m_frmCopying.Height;
				}

				// コピー設定ファイルが存在する場合のみファイルに書き込む
				if (m_szCopySetFilename.Length > 0) 
				{
					// Writes only the window-state part, and only when a copy-set file name is
					// known.
					CopySetFile.WriteCopySetFileWindowState(m_szCopySetFilename); // 画面が読み込んでいるファイル名
				}
			}
		}

		//====================================================================
		/// <summary>
		/// カレント行を表示する
		/// </summary>
		//====================================================================
		private void SetCurrentRow(int iRow) 
		{
			// The label always shows the new number, including 0 for no selection.
			m_iCurrentRow = iRow;
			lblSelectLine.Text = m_iCurrentRow.ToString();

			// Row 1 maps to CopySet[0]; the upper bound is not checked here, so callers must pass
			// a row no greater than Count.
			if (iRow > 0) 
			{
				// カレント行のコピー設定を取得する
				this.m_cCurCopySet.CopyFrom(m_cCopySetFile.CopySet[iRow - 1]);
			}
		}

		//====================================================================
		/// <summary>
		/// カレント行を増やして、表示する
		/// </summary>
		//====================================================================
		private void SetCurrentRowAdd(int iCount) 
		{
			// Unlike SetCurrentRow, this and SetCurrentRowSub change only the number and the
			// label, leaving m_cCurCopySet as it was.
			m_iCurrentRow = m_iCurrentRow + iCount;
			lblSelectLine.Text = m_iCurrentRow.ToString();
		}

		//====================================================================
		/// <summary>
		/// カレント行を減らして、表示する
		/// </summary>
		//====================================================================
		private void SetCurrentRowSub(int iCount) 
		{
			m_iCurrentRow = m_iCurrentRow - iCount;
			lblSelectLine.Text = m_iCurrentRow.ToString();
		}

		//====================================================================
		/// <summary>
		/// カレント行を返す
		/// </summary>
		//====================================================================
		private int GetCurrentRow() 
		{
			return m_iCurrentRow;
		}

		//====================================================================
		/// <summary>
		/// CCopySetクラスのコピー設定をフォームに表示する関数
		/// カレント行の内容をフォームに表示する
		/// </summary>
		//====================================================================
		private void SetCopySetToDisplay(CCopySet CopySet) 
		{
			// Loads one CCopySet into the controls; SetCopySetFormForm does the reverse.
			txtFrom.Text = CopySet.FromDir;
			txtTo.Text = CopySet.ToDir;

			txtKeyword.Text = CopySet.Keyword;
			// An unknown trash-box kind falls back to the "not used" radio button.
			if (CopySet.KindTrashBox == CCopySet.eTRASHBOXKIND.NOUSE) 
			{
				radioTrashBoxNonUse.Checked = true;
			} 
			else if (CopySet.KindTrashBox == CCopySet.eTRASHBOXKIND.USE_WINDOWS) 
			{
				radioTrashBoxUseWindows.Checked = true;
			} 
			else if (CopySet.KindTrashBox == CCopySet.eTRASHBOXKIND.USE_UNDER_TO) 
			{
				radioTrashBoxUnderTo.Checked = true;
			} 
			else if (CopySet.KindTrashBox == CCopySet.eTRASHBOXKIND.USE_UNDER_ROOT) 
			{
				radioTrashBoxUnderRoot.Checked = true;
			} 
			else 
			{
				radioTrashBoxNonUse.Checked = true;
			}
			txtTrashBoxName.Text = CopySet.TrashBoxName;

			// チェックボックスの設定
			checkTrashBoxDelete.Checked = CopySet.TrashBoxDelete;
			checkTrashBoxOverWrite.Checked = CopySet.TrashBoxOverWrite;
			checkSubDir.Checked = CopySet.SubDir;
			checkDeleteNoFileFrom.Checked = CopySet.DeleteNoFileFrom;
			checkCopyUpdateFile.Checked = CopySet.CopyUpdateFile;
			checkCopySizeDifference.Checked = CopySet.CopySizeDifference;
			checkDispSkipFile.Checked = CopySet.DispSkipFile;
			checkIgnoreErrorFile.Checked = CopySet.IgnoreErrorFile;
			checkNoChangeAttrib.Checked = CopySet.NoChangeAttrib;

			// ベリファイ
			checkCompareMD5.Checked = CopySet.VerifyMD5;
			txtRetryCount.Text = CopySet.RetryCount.ToString();
			// The retry-count controls are enabled only when MD5 verification is on.
			if (CopySet.VerifyMD5 == true) 
			{
				lblRetryCount.Enabled = true;
				txtRetryCount.Enabled = true;
			} 
			else 
			{
				lblRetryCount.Enabled = false;
				txtRetryCount.Enabled = false;
			}

		}
        
		//====================================================================
		/// <summary>
		/// コピー設定クラスをグリッドにセットする関数
		/// </summary>
		//====================================================================
		private void SetGridData(ref CCopySetFile CopySetFile) 
		{
			int idx = 0;
			int iCount = 0; 
			int iTotalLine = 0;
			string szTemp = "";
			// Data rows start at 1 because row 0 is the header, so iDispRow always equals idx + 1.
			int iDispRow = 1;

			// 行をリセットする
			gridCopySet.Rows.Count = 1;
			// Rows.Count has just been set to 1, so an empty file leaves only the header row.
			if (CopySetFile.Count > 0) 
			{
				iTotalLine = CopySetFile.Count; // 配列の要素数
				for (idx = 0; idx < iTotalLine; idx ++) 
				{
					// グリッドの行数追加
					gridCopySet.Rows.Count ++;

					// グリッドの行へデータセット
					iCount = idx + 1;
					// Column 0 shows the 1-based number, for example idx 0 is shown as "1".
					szTemp = iCount.ToString();
					gridCopySet[iDispRow, 0] = szTemp;
					szTemp = CopySetFile.CopySet[idx].Keyword;
					gridCopySet[iDispRow, 1] = szTemp;
					szTemp = CopySetFile.CopySet[idx].FromDir;
					gridCopySet[iDispRow, 2] = szTemp;
					szTemp = CopySetFile.CopySet[idx].ToDir;
					gridCopySet[iDispRow, 3] = szTemp;
					iDispRow ++;
				}
			}

			// 選択したコピーを表示する
			DispSelectedGrid();
		}
        
		//====================================================================
		/// <summary>
		/// 選択したコピーだけを色を変えて表示する
		/// </summary>
		//====================================================================
		private void DispSelectedGrid(int iSelectNumber, bool blSelected) 
		{
			// Colours one data row: light blue when selected, white otherwise.
			int iNo = -1;

			iNo = iSelectNumber;
			// Row 0 (the header) and numbers beyond the last row are ignored, so stale selection
			// entries cannot throw.
			if (0 < iNo && iNo < gridCopySet.Rows.Count) 
			{
				if (blSelected) 
				{
					C1.Win.C1FlexGrid.CellStyle stTrue;
					stTrue = gridCopySet.Styles.Add("True");
					stTrue.BackColor = Color.LightBlue;
					gridCopySet.Rows[iNo].Style = stTrue;
				} 
				else 
				{
					C1.Win.C1FlexGrid.CellStyle stFalse;
					stFalse = gridCopySet.Styles.Add("false");
					stFalse.BackColor = Color.White;
					gridCopySet.Rows[iNo].Style = stFalse;
				}
			}
		}
    
		//====================================================================
		/// <summary>
		/// 画面の編集モードを反映させた、選択したコピーグリッドの表示処理
		/// </summary>
		//====================================================================
		private void DispSelectedGrid() 
		{
			int idx = 0;
			int lngIdx = 0;
			int iItem = 0;
			bool blMulti = true;

			// 画面が『複数選択モード』であり、かつ選択項目が一つ以上の場合、複数選択表示モードに切りかえ
			blMulti = false;
			// The multi-select display is used only when the check box is on and at least one row
			// is selected.
			if ((checkEnableMultiSelect.Checked) && (m_cCopySetFile.SelectCount > 0)) 
			{
				blMulti = true;
			}

			if (blMulti) 
			{
				// 画面が複数選択表示モード
				if (m_cCopySetFile.Count > 0) 
				{
					// 表示を初期化
					lngIdx = gridCopySet.Rows.Count - gridCopySet.Rows.Fixed;
					// Every data row is first reset to white, then only the listed rows are
					// coloured again.
					for (idx = 0; idx < lngIdx; ++ idx) 
					{
						DispSelectedGrid(idx + 1, false);
					}

					// 選択された項目かを確認
					lngIdx = m_cCopySetFile.SelectCount;
					for (idx = 0; idx < lngIdx; idx ++) 
					{
						// Entries in Selected are used directly as grid row numbers, so they are
						// 1-based.
						iItem = m_cCopySetFile.Selected[idx];
						DispSelectedGrid(iItem, true);
					}
				}
			} 
			else 
			{
				// シングル選択表示モード
				if (m_cCopySetFile.Count > 0) 
				{
					// 表示を初期化
					lngIdx = gridCopySet.Rows.Count - 1;
					// Single mode clears all highlighting and relies on the grid's own selection
					// to mark the current row.
					for (idx = 0; idx < lngIdx; idx ++) 
					{
						DispSelectedGrid(idx + 1, false);
					}
				}
			}
		}
    
		//====================================================================
		/// <summary>
		/// カレント行の色を反転して表示する処理
		/// </summary>
		//====================================================================
		private void DispCurrentGrid() 
		{
			if (GetCurrentRow() > 0) 
			{
				// Selects column 1 (the keyword) of the current row; nothing is selected while the
				// row is 0.
				gridCopySet.Select(GetCurrentRow(), 1, false);
			}
		}

		//====================================================================
		/// <summary>
		/// メインフォーム上のすべてのコントロールのEnable設定 
		/// 引数でEnabledにしている個所もあるが、基本このメソッドを呼んで実施すること
		/// </summary>
		//====================================================================
		private void EnabledMainAll(bool blEnabled)
		{
			// Unlike EnabledMain, this also toggles the start button.
			btnStart.Enabled = blEnabled;
			EnabledMain(blEnabled);
		}

		//====================================================================
		/// <summary>
		/// メッセージを表示する
		/// </summary>
		//====================================================================
		private void DispMessage(string szMessage) 
		{
			MessageBox.Show(this, szMessage, "CopyDirectory");
		}

		//====================================================================
		/// <summary>
		/// メインフォーム上のコントロールのEnable設定（開始ボタンと終了ボタンを除く）
		/// 開始ボタンはコピー中は一時停止に、終了ボタンは中止に使う
		/// </summary>
		//====================================================================
		private void EnabledMain(bool blEnabled) 
		{
			// Only the form's direct children are visited; controls nested in group boxes follow
			// their parent.
			foreach (Control cControl in this.Controls) 
			{
				if (cControl != btnStart && cControl != btnEnd) 
				{
					cControl.Enabled = blEnabled;
				}
			}
		}

		//====================================================================
		/// <summary>
		/// コピー状況画面を表示・非表示する（初回に作成する）
		/// </summary>
		//====================================================================
		private void DispFormCopying(bool blDisp) 
		{
			// The window is built once, so the saved size and the three event handlers are applied
			// only on first creation and never subscribed twice.
			if (m_frmCopying == null) 
			{
				m_frmCopying = new frmCopying();
				// The saved size is used only when both width and height are positive.
				if ((m_cCopySetFile.CopyingWindowWidth > 0) && (m_cCopySetFile.CopyingWindowHeight > 0)) 
				{
					m_frmCopying.Width = m_cCopySetFile.CopyingWindowWidth;
					m_frmCopying.Height = m_cCopySetFile.CopyingWindowHeight;
				}
				m_frmCopying.ButtonStop += new EventHandler(frmCopying_ButtonStop);
				m_frmCopying.ButtonPause += new EventHandler(frmCopying_ButtonPause);
				m_frmCopying.AutoCloseChanged += new EventHandler(frmCopying_AutoCloseChanged);
			}
			// AutoClose is refreshed from the copy-set file on every call, not only when the
			// window is first built.
			m_frmCopying.AutoClose = m_cCopySetFile.CloseCopyingWindow;
			if (blDisp) 
			{
				m_frmCopying.Show();
				m_frmCopying.Activate();
			} 
			else 
			{
				m_frmCopying.Hide();
			}
		}

		//====================================================================
		/// <summary>
		/// コピー状況画面の『自動で閉じる』をコピーセットファイルに反映する
		/// </summary>
		//====================================================================
		private void frmCopying_AutoCloseChanged(object sender, EventArgs e) 
		{
			// Mirrors the copying window's auto-close choice back into the copy-set file so a
			// later write saves it.
			m_cCopySetFile.CloseCopyingWindow = m_frmCopying.AutoClose;
		}

		//====================================================================
		/// <summary>
		/// コピー状況画面のラベル（1～3）に表示する
		/// </summary>
		//====================================================================
		private void DispFormCopyingLabel(int iIndex, string szLabel) 
		{
			// Calls made before the copying window exists are dropped.
			if (m_frmCopying != null) 
			{
				m_frmCopying.DispLabel(iIndex, szLabel);
			}
		}

		//====================================================================
		/// <summary>
		/// コピー状況画面に1行表示する
		/// </summary>
		//====================================================================
		private void DispFormCopyingStatus(string szStatus) 
		{
			// Black is the default colour for ordinary status lines.
			DispFormCopyingStatus(szStatus, Color.Black);
		}

		//====================================================================
		/// <summary>
		/// コピー状況画面に色付きで1行表示し、ログファイル書込の時はログファイルにも書く
		/// 表示するのは m_eQuietMode が MODE0 の時だけ
		/// </summary>
		//====================================================================
		private void DispFormCopyingStatus(string szStatus, Color colColor) 
		{
			// In any quiet mode other than MODE0, the line is neither shown nor logged.
			if (m_eQuietMode == EQuietMode.MODE0) 
			{
				if (m_frmCopying != null) 
				{
					m_frmCopying.AddStatus(szStatus, colColor);
				}
				if (m_blWriteLogFile) 
				{
					// The log object is created on the first logged line and points at the startup
					// folder.
					if (m_cLogFile == null) 
					{
						m_cLogFile = new CLogFile();
						m_cLogFile.Path = m_szExePath;
					}
					// The file name is set again for every line, so lines written after midnight
					// go to the next day's file.
					m_cLogFile.Filename = DateTime.Now.ToString(LOGFILE_DATEFORMAT);
					m_cLogFile.Add(szStatus, true, false, true);
				}
			}
		}

		//====================================================================
		/// <summary>
		/// 今日のログファイルのフルパス
		/// </summary>
		//====================================================================
		private string MakeLogFilename() 
		{
			// Builds the startup path plus "\Log", the eight-digit day and ".log".
			return m_szExePath + "\\" + "Log" + DateTime.Now.ToString(LOGFILE_DATEFORMAT) + ".log";
		}
	}
}
