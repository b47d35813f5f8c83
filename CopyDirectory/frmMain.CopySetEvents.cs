/*
 * These are the main form's event handlers for copy sets: starting, pausing and stopping a copy,
 * and editing the list of saved copy sets. A copy set is read from the form with
 * SetCopySetFormForm and checked for overlapping source and destination. It is then saved to
 * m_cCopySetFile, which is written to m_szCopySetFilename, and copied with DirectoryCopy or
 * DirectoryCopy2. The flags m_blRunningCopy, stop and pause are shared with the copying window's
 * Stop and Pause handlers, so one button starts a copy or toggles pause. Grid rows and the file's
 * Selected list use 1-based row numbers, while the file's records use 0-based indexes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using nsCCopySet;
using nsSDJINIFile;
using nsZenroVex;
using nsSELTALIAWin32API;
using nsSELTALIAMath;
using nsValleTec;

namespace CopyDirectory
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		//コピー開始・一時停止ボタンの処理
		private void btnStart_Click(object sender, System.EventArgs e)
		{
			// Each stage below runs only while isContinue is still true, so a refused validation
			// or a No answer skips all later stages. The window reset at the end still runs.
			bool	blRtn = false;
			string	szMsg = "";
			string	szWk = "";
			bool	isContinue = true;

			int iWk = -1;
			nsCCopySet.CCopySet cWkCurCopySet = new nsCCopySet.CCopySet();

			// The quiet mode is saved here because it is changed for a while around status output
			// and then restored from this copy.
			EQuietMode eWkQuietMode = this.m_eQuietMode;

			// When no copy is running the button starts one; otherwise the else branch toggles
			// pause.
			if( this.m_blRunningCopy == false )
			{
				isContinue = true;
				//フォームからデータを取得
				if( isContinue == true )
				{
					blRtn = this.SetCopySetFormForm( ref cWkCurCopySet );
					if( blRtn == false )
					{
						isContinue = false;
					}
				}
				//コピーパスにディレクトリのかぶりチェック
				if( isContinue == true )
				{
					// szMsg holds the normalized source path until the overlap check is done, and
					// is then reused for message text.
					szMsg = cWkCurCopySet.FromDir.Replace( '/', '\\' );
					if( LIBString.Right( szMsg, 1 ) != "\\" )
					{
						szMsg = szMsg + "\\";
					}
					szWk = cWkCurCopySet.ToDir.Replace( '/', '\\' );
					if( LIBString.Right( szWk, 1 ) != "\\" )
					{
						szWk = szWk + "\\";
					}
					// Both paths end in a backslash, so "C:\Data" does not match "C:\Data2\". With
					// FromDir "C:\Data" and ToDir "C:\Data\Backup", "C:\Data\Backup\" contains
					// "C:\Data\" and the copy is refused, and so is the other way round (the
					// destination a parent of the source). A destination equal to the source is
					// refused too. Slashes count as backslashes and letter case is ignored.
					if( ( szWk.IndexOf( szMsg, StringComparison.OrdinalIgnoreCase ) >= 0 ) || ( szMsg.IndexOf( szWk, StringComparison.OrdinalIgnoreCase ) >= 0 ) )
					{
						szMsg = "ディレクトリが重なっています。コピーできません。";
						MessageBox.Show( this, szMsg, "CopyDirectory" );
						isContinue = false;
					}
				}
				//コピー方法チェック
				if( isContinue == true )
				{
					// If neither radio button is checked, the NORMAL method is used.
					if( this.radioUseCopyMethod1.Checked == true )
					{
						this.m_iCopyMethodNumber = (int)ECopyMethod.NORMAL;
					}
					else if( this.radioUseCopyMethod2.Checked == true )
					{
						this.m_iCopyMethodNumber = (int)ECopyMethod.TEST;
					}
					else
					{
						this.m_iCopyMethodNumber = (int)ECopyMethod.NORMAL;
					}

					// The confirmation prompt appears only when m_iAutoMode is 0; any other value
					// starts the copy without asking.
					if( this.m_iAutoMode == 0 )
					{
						switch( this.m_iCopyMethodNumber )
						{
							case (int)ECopyMethod.NORMAL:
								szMsg = "コピー方法１が選択されていますが、よろしいですか？";
								break;
							case (int)ECopyMethod.TEST:
								szMsg = "コピー方法２が選択されていますが、よろしいですか？";
								break;
							default:
								this.m_iCopyMethodNumber = (int)ECopyMethod.NORMAL;
								break;
						}
						if( MessageBox.Show( this, szMsg, "CopyDirectory",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button1 ) == DialogResult.No )
						{
							isContinue = false;
						}
					}
				}
				//コピー処理開始
				if( isContinue == true )
				{
					// Once this flag is set, further clicks on this button and the copying
					// window's Pause button toggle pause instead of starting a copy.
					this.m_blRunningCopy = true;
					this.EnabledMain( false );
					if( this.m_frmCopying != null )
					{
						this.m_frmCopying.DispCloseButton( false );
						if( this.m_frmCopying.Visible == false )
						{
							this.m_frmCopying.Show( this );
						}
						this.m_frmCopying.VisiblePause( true );
					}
					// The stop and pause flags are cleared before the run, so a stop or pause left
					// from a previous run does not cancel or stall this one.
					this.SetStopCopy( false );
					this.SetPauseCopy( false );
					this.ChangeButtonText( true );
				}

				//選択中のコピーセットファイルの更新
				if( ( isContinue == true ) && ( this.checkEnableMultiSelect.Checked == false ) )
				{
					// The saved record is refreshed before the copy. If the form's set differs
					// from m_cCurCopySet by CCopySet's != operator, iWk becomes -1 and the set is
					// added as a new record. Otherwise the record at the current row (0-based iWk)
					// is overwritten. For example, with current row 3, record 2 is replaced.
					if( this.GetChangedFlag() == true )
					{
						iWk = this.GetCurrentRow() - 1;
						if( isContinue == true )
						{
							if( cWkCurCopySet != this.m_cCurCopySet )
							{
								iWk = -1;
							}
							if( iWk >= 0 )
							{
								//元のレコードに表示中の情報を上書きし、ファイルに書き込み
								this.SetCurrentRow( iWk + 1 );
								// Before the record is replaced, CopyWildCardExclusionFrom takes
								// values from m_cCurCopySet, the object that btnExclusion_Click
								// edits, into the set read from the form.
								cWkCurCopySet.CopyWildCardExclusionFrom( this.m_cCurCopySet );
								// In test mode LastUpdate keeps its old value; otherwise it is
								// stamped with the current time.
								if( this.checkTestMode.Checked == false )
								{
									cWkCurCopySet.LastUpdate = DateTime.Now.ToString( "yyyy年MM月dd日 HH時mm分ss秒" );
								}
								this.m_cCopySetFile.Replace( iWk, cWkCurCopySet );
								this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );
								this.SetCurrentRow( iWk + 1 );
							}
							else if( iWk == -1 )
							{
								//表示中の情報を新規追加し、ファイルに書き込み
								if( this.checkTestMode.Checked == false )
								{
									cWkCurCopySet.LastUpdate = DateTime.Now.ToString( "yyyy年MM月dd日 HH時mm分ss秒" );
								}
								// Add returns the new record's 0-based index, or a negative value
								// on failure, in which case the current row is left unchanged.
								iWk = this.m_cCopySetFile.Add( cWkCurCopySet );
								this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );

								if( iWk >= 0 )
								{
									this.SetCurrentRow( iWk + 1 );
								}
							}
						}
						if( isContinue == true )
						{
							// Only this changed-flag path rebuilds the grid and copies the form's
							// set into m_cCurCopySet, which the copy below reads.
							this.SetGridData( ref this.m_cCopySetFile );
						}
						if( isContinue == true )
						{
							this.DispCurrentGrid();
						}
						if( isContinue == true )
						{
							cWkCurCopySet.CopyTo( ref this.m_cCurCopySet );
						}
					}
					else
					{
						// When nothing is flagged as changed, the stored m_iCurrentRow is read
						// directly instead of calling GetCurrentRow.
						iWk = this.m_iCurrentRow - 1;
						if( isContinue == true )
						{
							if( cWkCurCopySet != this.m_cCurCopySet )
							{
								iWk = -1;
							}
							if( iWk >= 0 )
							{
								//元のレコードに表示中の情報を上書きし、ファイルに書き込み
								this.SetCurrentRow( iWk + 1 );
								cWkCurCopySet.CopyWildCardExclusionFrom( this.m_cCurCopySet );
								if( this.checkTestMode.Checked == false )
								{
									cWkCurCopySet.LastUpdate = DateTime.Now.ToString( "yyyy年MM月dd日 HH時mm分ss秒" );
								}
								this.m_cCopySetFile.Replace( iWk, cWkCurCopySet );
								this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );
								this.SetCurrentRow( iWk + 1 );
							}
							else if( iWk == -1 )
							{
								//表示中の情報を新規追加し、ファイルに書き込み
								if( this.checkTestMode.Checked == false )
								{
									cWkCurCopySet.LastUpdate = DateTime.Now.ToString( "yyyy年MM月dd日 HH時mm分ss秒" );
								}
								iWk = this.m_cCopySetFile.Add( cWkCurCopySet );
								this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );

								if( iWk >= 0 )
								{
									this.SetCurrentRow( iWk + 1 );
								}
							}
						}
					}
				}
				
				//メインのコピー開始
				if( isContinue == true )
				{
					if( this.m_frmCopying != null )
					{
						this.m_frmCopying.ClearStatus();
					}
					// A single set is copied here; with multi-select on, RunCopySelectedCopyset
					// handles the selected sets.
					if( this.checkEnableMultiSelect.Checked == false )
					{
						// All totals are reset so the summary below counts only this run.
						this.m_ulSrcAllDirCount = 0;
						this.m_ulSrcAllFileCount = 0;
						this.m_ulDestAllDirCount = 0;
						this.m_ulDestAllFileCount = 0;

						this.m_cTotalCount.DeleteDirCount = 0;
						this.m_cTotalCount.DeleteFileCount = 0;
						this.m_cTotalCount.DeleteFileSize = 0;
						this.m_cTotalCount.MakeDirCount = 0;
						this.m_cTotalCount.CopyFileCount = 0;
						this.m_cTotalCount.CopyFileSize = 0;
						this.m_cTotalCount.UpdateFileCount = 0;
						this.m_cTotalCount.UpdateFileSize = 0;
						this.m_cTotalCount.ErrorDirCount = 0;
						this.m_cTotalCount.ErrorFileCount = 0;
						this.m_cTotalCount.ErrorFileSize = 0;
						this.m_cTotalCount.SkipFileCount = 0;
						this.m_cTotalCount.SkipFileSize = 0;

						DateTime dtStart = DateTime.Now;
						// Quiet MODE1 is switched to MODE0 while the start header and keyword are
						// written, then restored.
						if( eWkQuietMode == EQuietMode.MODE1 )
						{
							this.m_eQuietMode = EQuietMode.MODE0;
						}

						this.DispFormCopyingStatus( "コピー開始します [" + dtStart.ToString( "yyyy年MM月dd日 HH時mm分ss秒" ) + "]" );

						this.DispFormCopyingStatus( "[" + m_cCurCopySet.Keyword + "]" );
						this.m_eQuietMode = eWkQuietMode;

						if( this.m_frmCopying != null )
						{
							this.m_frmCopying.DispCaption( "No." + this.m_iCurrentRow.ToString() + "「" + this.m_cCurCopySet.Keyword + "」" );
						}

						// The root directories and m_cRunCopySet are filled from m_cCurCopySet
						// before the copy method is called with that same set.
						this.m_szSrcRootDir = m_cCurCopySet.FromDir;
						this.m_szDestRootDir = m_cCurCopySet.ToDir;
						this.m_cRunCopySet.CopyFrom( m_cCurCopySet );

						switch( this.m_iCopyMethodNumber )
						{
							case (int)ECopyMethod.NORMAL:
								// blRtn from the copy method picks the "finished" or "stopped"
								// line in the summary below.
								blRtn = this.DirectoryCopy( this.m_cCurCopySet );
								break;
							case (int)ECopyMethod.TEST:
								blRtn = this.DirectoryCopy2( this.m_cCurCopySet );
								break;
							default:
								this.m_iCopyMethodNumber = (int)ECopyMethod.NORMAL;
								break;
						}

						// MODE1 is again switched to MODE0 for the whole summary block, and
						// restored afterwards.
						if( eWkQuietMode == EQuietMode.MODE1 )
						{
							this.m_eQuietMode = EQuietMode.MODE0;
						}
						this.DispFormCopyingStatus( "－－－－－－－－－－" );
						this.DispFormCopyingStatus( "削除ディレクトリ数 = " + this.m_cTotalCount.DeleteDirCount.ToString() + " 個", Color.Purple );
						this.DispFormCopyingStatus( "削除ファイル数 = " + this.m_cTotalCount.DeleteFileCount.ToString() + " 個", Color.Purple );
						// Byte sizes use the "#,##0" format, so 1234567 is shown as 1,234,567.
						this.DispFormCopyingStatus( "削除ファイルサイズ = " + this.m_cTotalCount.DeleteFileSize.ToString( "#,##0" ) + " バイト", Color.Purple );
						this.DispFormCopyingStatus( "新規作成ディレクトリ数 = " + this.m_cTotalCount.MakeDirCount.ToString() + " 個", Color.Green );
						this.DispFormCopyingStatus( "コピーファイル数 = " + this.m_cTotalCount.CopyFileCount.ToString() + " 個", Color.Green );
						this.DispFormCopyingStatus( "コピーファイルサイズ = " + this.m_cTotalCount.CopyFileSize.ToString( "#,##0" ) + " バイト", Color.Green );
						this.DispFormCopyingStatus( "上書きファイル数 = " + this.m_cTotalCount.UpdateFileCount.ToString() + " 個", Color.Blue );
						this.DispFormCopyingStatus( "上書きファイルサイズ = " + this.m_cTotalCount.UpdateFileSize.ToString( "#,##0" ) + " バイト", Color.Blue );
						this.DispFormCopyingStatus( "エラーディレクトリ数 = " + this.m_cTotalCount.ErrorDirCount.ToString() + " 個", Color.Red );
						this.DispFormCopyingStatus( "エラーファイル数 = " + this.m_cTotalCount.ErrorFileCount.ToString() + " 個", Color.Red );
						this.DispFormCopyingStatus( "エラーファイルサイズ = " + this.m_cTotalCount.ErrorFileSize.ToString( "#,##0" ) + " バイト", Color.Red );
						this.DispFormCopyingStatus( "スキップファイル数 = " + this.m_cTotalCount.SkipFileCount.ToString() + " 個", Color.DarkViolet );
						this.DispFormCopyingStatus( "スキップファイルサイズ = " + this.m_cTotalCount.SkipFileSize.ToString( "#,##0" ) + " バイト", Color.DarkViolet );

						if( blRtn == true )
						{
							this.DispFormCopyingStatus( "－－－－－－－－－－コピー終了" );
						}
						else
						{
							this.DispFormCopyingStatus( "－－－－－－－－－－コピー中止" );
						}

						DateTime dtEnd = DateTime.Now;
						this.DispFormCopyingStatus( "コピー終了しました [" + dtEnd.ToString( "yyyy年MM月dd日 HH時mm分ss秒" ) + "]" );

						// Elapsed time is end minus start; for example, 10:00:00 to 10:01:30 gives
						// a TimeSpan of 90 seconds for MakeTimeSpanString to format.
						TimeSpan ts = dtEnd - dtStart;
						szMsg = this.MakeTimeSpanString( ts );
						this.DispFormCopyingStatus( "所要時間 [" + szMsg + "]" );

						this.DispFormCopyingStatus( "－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－" );

						this.m_eQuietMode = eWkQuietMode;
						if( this.m_frmCopying != null )
						{
							this.m_frmCopying.DispCaption( "" );
							// A minimized copying window is restored so the summary is shown once
							// the copy ends.
							if( this.m_frmCopying.WindowState == FormWindowState.Minimized )
							{
								this.m_frmCopying.WindowState = FormWindowState.Normal;
							}
						}
						System.GC.Collect();
					}
					else
					{
						//複数行の選択があるためマルチコールモードとして処理
						blRtn = this.RunCopySelectedCopyset();
					}
					// The three status labels and the progress bar are cleared after either the
					// single-set or the multi-select copy.
					this.DispFormCopyingLabel( 1, "" );
					this.DispFormCopyingLabel( 2, "" );
					this.DispFormCopyingLabel( 3, "" );
					this.m_frmCopying.SetCopyingProgress( 0, 1 );
				}

				// The copying window goes back to its idle state here, whether the copy ran or was
				// refused. It is hidden only when the file's CloseCopyingWindow setting is true.
				this.m_frmCopying.DispCloseButton( true );
				this.m_frmCopying.VisiblePause( false );
				if( ( this.m_frmCopying != null ) && ( this.m_cCopySetFile.CloseCopyingWindow == true ) )
				{
					this.m_frmCopying.Hide();
				}

				this.ChangeButtonText( false );
				// The changed flag is cleared, because the form's contents were saved above when
				// the copy started.
				this.SetChangedFlag( false );
				this.m_blRunningCopy = false;
				this.EnabledMain( true );

				// The after-copy process runs only when a copy ran and was not stopped. If
				// StartEndProcess returns true, the form closes and nothing else runs.
				if( ( isContinue == true ) && ( this.GetStopCopy() == false ) && ( this.checkAfterCopy.Checked == true ) )
				{
					if( this.StartEndProcess() == true )
					{
						this.Close();
						return;
					}
				}
			}
			else
			{
				// While a copy runs, this button toggles pause. The copy method is expected to
				// read the pause flag through GetPauseCopy.
				if( this.GetPauseCopy() == true )
				{
					//再開処理
					this.SetPauseCopy( false );
				}
				else
				{
					//一時停止処理
					this.SetPauseCopy( true );

				}
			}

		}


		//コピー結果を表示
		private void btnDispResult_Click(object sender, System.EventArgs e)
		{
			this.DispFormCopying( true );
		}

		//すべてのコピーセットを選択する
		private void btnAllSelectCopySet_Click(object sender, System.EventArgs e)
		{
			int		i = 0;
			int		iCount = -1;

			// The selection is rebuilt as every row from 1 to Count, for example 1, 2, 3 for three
			// records. It is saved right away.
			this.m_cCopySetFile.ClearSelected();
			iCount = this.m_cCopySetFile.Count;
			for( i = 0; i < iCount; i ++ )
			{
				this.m_cCopySetFile.AddSelected( i + 1 );
			}
			this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );
			this.DispSelectedGrid();
		}

		//すべてのコピーセットを非選択にする
		private void btnAllClearCopySet_Click(object sender, System.EventArgs e)
		{
			this.m_cCopySetFile.ClearSelected();
			this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );
			this.DispSelectedGrid();
		}

		//コピーセットを追加する
		private void btnAddCopySet_Click(object sender, System.EventArgs e)
		{
			int	iWk = -1;

			nsCCopySet.CCopySet cWkCopySet = new nsCCopySet.CCopySet();

			//フォームからデータを取得
			if( this.SetCopySetFormForm( ref cWkCopySet ) == false )
			{
				return;
			}
			
			//選択中のレコードにデータを追加し、ファイルに書き込み
			iWk = this.m_cCopySetFile.Add( cWkCopySet );
			if( iWk < 0 )
			{
				this.DispMessage( this.m_cCopySetFile.ErrorMessage );
			}
			else
			{
				this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );
				this.SetCurrentRow( iWk + 1 );
			}
			this.SetGridData( ref m_cCopySetFile );
			this.DispCurrentGrid();
			this.SetChangedFlag( false );
		}

		//コピーセットを置き換える
		private void btnReplaceCopySet_Click(object sender, System.EventArgs e)
		{
			DialogResult eRtn = DialogResult.No;
			int		i = -1;

			// GetCurrentRow is 1-based, so 0 (no row) gives -1 and nothing happens.
			i = this.GetCurrentRow() - 1;

			if( i >= 0 )
			{
				eRtn = MessageBox.Show( this,
					"No." + this.GetCurrentRow().ToString() + " と置換します。" + System.Environment.NewLine + "よろしいですか？",
					"選択行と置換",
					MessageBoxButtons.YesNo );
				if( eRtn == DialogResult.Yes )
				{
					nsCCopySet.CCopySet clsWkCopySet = new nsCCopySet.CCopySet();

					//フォームからデータを取得
					if( this.SetCopySetFormForm( ref clsWkCopySet ) == false )
					{
						return;
					}

					//選択中のレコードにデータを追加し、ファイルに書き込み
					this.m_cCopySetFile.Replace( i, clsWkCopySet );
					this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );
					this.SetGridData( ref m_cCopySetFile );
					this.DispCurrentGrid();
					this.SetChangedFlag( false );
				}
			}
		}

		//コピーセットを削除する
		private void btnDeleteCopySet_Click(object sender, System.EventArgs e)
		{
			int		i = -1;
			int		iSel = 0;
			DialogResult eRtn = DialogResult.No;


			i = this.GetCurrentRow() - 1;

			if( i >= 0 )
			{
				eRtn = MessageBox.Show( this,
					"No." + this.GetCurrentRow().ToString() + " を削除します。" + System.Environment.NewLine + "よろしいですか？",
					"選択行を削除",
					MessageBoxButtons.YesNo );
				if( eRtn == DialogResult.Yes )
				{
					// The record and its entry in the selection are removed together. Rows after
					// it move up one number in the selection list too.
					this.m_cCopySetFile.RemoveAt( i );

					// Example: deleting row 2 (i = 1) with selection {1, 3, 4} removes no entry,
					// and then 3 becomes 2 and 4 becomes 3, giving {1, 2, 3}.
					this.m_cCopySetFile.RemoveSelected( i + 1 );
					for( iSel = 0; iSel < this.m_cCopySetFile.SelectCount; iSel ++ )
					{
						if( this.m_cCopySetFile.Selected[iSel] > i + 1 )
						{
							this.m_cCopySetFile.Selected[iSel] --;
						}
					}

					this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );

					// After a delete no row is current.
					this.SetCurrentRow( 0 );
					this.SetGridData( ref m_cCopySetFile );
					this.DispCurrentGrid();
				}
			}
		}

		//コピーセットを指定行より上に持ってくる
		private void btnCopySetUp_Click(object sender, System.EventArgs e)
		{
			int		iSendFrom = -1;
			int		iSendTo = -1;

			// The move works only when both rows exist. Row 1 cannot move up because iSendTo would
			// be -1. Records are swapped by 0-based index and selection entries by 1-based row
			// number, so a row keeps its selected state when it moves.
			iSendFrom = this.GetCurrentRow() - 1;

			iSendTo = iSendFrom - 1;

			if( ( iSendFrom >= 0 ) && ( iSendFrom < this.m_cCopySetFile.Count ) &&
				( iSendTo >= 0 ) && ( iSendTo < this.m_cCopySetFile.Count ) )
			{
				this.m_cCopySetFile.Exchange( iSendFrom, iSendTo );

				this.m_cCopySetFile.ExchangeSelected( iSendFrom + 1, iSendTo + 1 );

				this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );
				// The current row moves up one with the set, so the same set stays current.
				this.SetCurrentRowSub( 1 );
				this.SetGridData( ref m_cCopySetFile );
				this.DispCurrentGrid();
			}
		}

		//コピーセットを指定行より下に持ってくる
		private void btnCopySetDown_Click(object sender, System.EventArgs e)
		{
			int		iSendFrom = -1;
			int		iSendTo = -1;

			// The last row cannot move down because iSendTo would equal Count.
			iSendFrom = this.GetCurrentRow() - 1;

			iSendTo = iSendFrom + 1;

			if( ( iSendFrom >= 0 ) && ( iSendFrom < this.m_cCopySetFile.Count ) &&
				( iSendTo >= 0 ) && ( iSendTo < this.m_cCopySetFile.Count ) )
			{
				this.m_cCopySetFile.Exchange( iSendFrom, iSendTo );

				this.m_cCopySetFile.ExchangeSelected( iSendFrom + 1, iSendTo + 1 );

				this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );
				this.SetCurrentRowAdd( 1 );
				this.SetGridData( ref m_cCopySetFile );
				this.DispCurrentGrid();
			}
		}

		private void btnAddMultiSelected_Click(object sender, System.EventArgs e)
		{
		}

		private void btnDelMultiSelected_Click(object sender, System.EventArgs e)
		{
		}

		//フォルダビュー：コピー方法１
		private void radioUseCopyMethod1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Method 1 forces test mode off and locks its checkbox.
			if( ( (RadioButton)sender).Checked == true )
			{
				this.m_iCopyMethodNumber = (int)ECopyMethod.NORMAL;
				this.checkTestMode.Checked = false;
				this.checkTestMode.Enabled = false;
			}
		}

		//フォルダビュー：コピー方法２
		private void radioUseCopyMethod2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only method 2 enables the test-mode checkbox; leaving method 2 clears and disables
			// it.
			if( ( (RadioButton)sender).Checked == true )
			{
				this.m_iCopyMethodNumber = (int)ECopyMethod.TEST;
				this.checkTestMode.Enabled = true;
			}
			else
			{
				this.checkTestMode.Checked = false;
				this.checkTestMode.Enabled = false;
			}
		}

		//ビュー：コピー除外
		private void btnExclusion_Click(object sender, System.EventArgs e)
		{
			int	iWk = -1;

			// frmExclusion receives m_cCurCopySet by ref. On OK the edited set is written into the
			// current row's record (row minus one), but only when a row is current.
			frmExclusion frmWk = new frmExclusion( ref this.m_cCurCopySet );
			frmWk.ShowDialog( this );
			DialogResult eRtn = frmWk.DialogResult;
			frmWk.Dispose();

			if( eRtn == DialogResult.OK )
			{
				iWk = this.GetCurrentRow();
				if( iWk > 0 )
				{
					//ファイルに書き込み
					this.m_cCopySetFile.Replace( iWk - 1, this.m_cCurCopySet );
					this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );
				}
			}
		}

		//ビュー：ワイルドカード（非対応）
		private void btnWildCard_Click(object sender, System.EventArgs e)
		{
		}

		//入れ替えボタン
		private void btnChangeFromTo_Click(object sender, System.EventArgs e)
		{
			string szWk = "";
			// The From and To text boxes are swapped; nothing is saved until a later add, replace
			// or start.
			szWk = this.txtFrom.Text;
			this.txtFrom.Text = this.txtTo.Text;
			this.txtTo.Text = szWk;
		}

		//コピー中ウィンドウにて、中止ボタンが押下された場合
		private void frmCopying_ButtonStop(object sender, System.EventArgs e)
		{
			// The copying window's Stop button hides that window when idle, and sets the stop flag
			// during a copy. The window is not hidden while copying.
			if( this.m_blRunningCopy == false )
			{
				//コピー中ではないのに中止ボタンを押すとコピー中ウィンドウを閉じる
				this.m_frmCopying.Hide();
			}
			else
			{
				//コピー中に中止ボタンを押すとコピー中画面は閉じずに中止する
				this.SetStopCopy( true );
			}

			//コピー中ウィンドウの一時停止ボタンは表示コードを必ずもどす
			this.m_frmCopying.ChangeTextPause( false );
		}

		//コピー中ウィンドウにて、一時停止ボタンが押下された場合
		private void frmCopying_ButtonPause(object sender, System.EventArgs e)
		{
			bool blRtn = false;

			// Pause is ignored when no copy is running. The button text follows the new pause
			// state.
			if( this.m_blRunningCopy == true )
			{
				//コピー中のみ一時停止ボタンは機能させる
				blRtn = this.GetPauseCopy();

				if( blRtn == true )
				{
					this.SetPauseCopy( false );

					if( this.m_frmCopying != null )
					{
						this.m_frmCopying.ChangeTextPause( false );
					}
				}
				else
				{
					this.SetPauseCopy( true );

					if( this.m_frmCopying != null )
					{
						this.m_frmCopying.ChangeTextPause( true );
					}
				}
			}
		}

		//gridCopyset：マウスが入った場合、ツールチップにコピーセットの最終実行日を表示する
		private void gridCopySet_MouseEnterCell(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			int iRow = -1;

			// Grid rows 1 to Count map to CopySet[row - 1]. Row 0 and rows past Count get the
			// general tooltip.
			iRow = e.Row;

			if( ( iRow > 0 ) && ( iRow <= this.m_cCopySetFile.Count ) )
			{
				// m_iPreGridCopySetIndex remembers the last row shown, so the tooltip is set only
				// when the mouse moves to a different row.
				if( m_iPreGridCopySetIndex != iRow )
				{
					toolTip1.SetToolTip( this.gridCopySet, "最終実行日：" + m_cCopySetFile.CopySet[ iRow - 1 ].LastUpdate );
				}
				m_iPreGridCopySetIndex = iRow;
			}
			else
			{
				// The general tooltip is set again only when a row tooltip was showing, that is,
				// when the remembered index is above 0.
				if( m_iPreGridCopySetIndex > 0 )
				{
					toolTip1.SetToolTip( this.gridCopySet, "コピーセットの一覧を表示します" );
				}
				m_iPreGridCopySetIndex = -1;
			}
		}

		//gridCopyset：マウスが離れた場合、ツールチップの表示文字列をもとに戻す
		private void gridCopySet_MouseLeaveCell(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			toolTip1.SetToolTip( this.gridCopySet, "コピーセットの一覧を表示します" );
			m_iPreGridCopySetIndex = -1;
		}

		//gridCopyset：ダブルクリックされた場合
		private void gridCopySet_DoubleClick(object sender, System.EventArgs e)
		{
			int		i = 0;
			int		iCount = 0;
			bool	blFound = false;
			int		iRow = 0;

			iRow = this.gridCopySet.Row;

			// In normal mode a double-click loads that set into the form. In multi-select mode it
			// toggles the row's entry in the Selected list.
			if( this.checkEnableMultiSelect.Checked == false )
			{
				//普通のモード：行が指定されていたら、指定行をセットする
				if( iRow > 0 )
				{
					this.SetCurrentRow( iRow );
					this.SetCopySetToDisplay( this.m_cCurCopySet );
				}
			}
			else
			{
				if( iRow > 0 )
				{
					//複数選択モード
					blFound = false;
					this.SetCurrentRow( iRow );
					iCount = this.m_cCopySetFile.Selected.Count;
					// The list holds 1-based row numbers. iRow is reused to hold the matching list
					// position, which is what RemoveAtSelected takes.
					for( i = 0 ; i < iCount ; i ++ )
					{
						if( this.m_cCopySetFile.Selected[ i ] == this.GetCurrentRow() )
						{
							blFound = true;
							iRow = i;
							break;
						}
					}

					if( blFound == true )
					{
						if( this.m_cCopySetFile.RemoveAtSelected( iRow ) == false )
						{
							this.DispMessage( "何らかの原因で、有効無効が切り替えられませんでした" );
							this.DispMessage( this.m_cCopySetFile.ErrorMessage );
						}
						else
						{
							// After a removal the current row is cleared; after an addition it
							// stays on the double-clicked row.
							this.DispSelectedGrid( this.GetCurrentRow(), false );
							this.SetCurrentRow( 0 );
							this.SetChangedFlag( true );
						}
					}
					else
					{
						if( this.m_cCopySetFile.AddSelected( this.GetCurrentRow() ) < 0 )
						{
							this.DispMessage( "何らかの原因で、有効無効が切り替えられませんでした" );
							this.DispMessage( this.m_cCopySetFile.ErrorMessage );
						}
						else
						{
							this.DispSelectedGrid( this.GetCurrentRow(), true );
							this.SetChangedFlag( true );
						}
					}
					// The file is written after either toggle, even when the toggle failed.
					this.m_cCopySetFile.WriteCopySetFile( this.m_szCopySetFilename );
				}
			}
		}

		//gridCopyset：カレントセルが変更された場合
		private void gridCopySet_SelChange(object sender, System.EventArgs e)
		{
			if( this.checkEnableMultiSelect.Checked == true )
			{
				//複数選択モード
				//行が指定されていたら、指定行をセットする
				if( ( (C1.Win.C1FlexGrid.C1FlexGrid)sender ).Row >= 0 )
				{
					this.SetCurrentRow( ( (C1.Win.C1FlexGrid.C1FlexGrid)sender ).Row );
					this.SetCopySetToDisplay( this.m_cCurCopySet );
				}
			}
		}

		//ビュー：ログファイルを記録する
		private void checkWriteLogFile_CheckedChanged(object sender, System.EventArgs e)
		{
			// The checkbox state is copied into m_blWriteLogFile each time it changes.
			this.m_blWriteLogFile = ( (CheckBox)sender ).Checked;
		}

		//テスト表示用メソッド
		private void Readme()
		{
			string szMs1 = "誰かさんへのメッセージ";
			string szMs2 = "逆コンパイルなどをしてこのメッセージが見える人へ。";

			string szMs5 = "Contosoプログラムは、難読化等をしていないため、中身が丸わかりです。";
			string szMs3 = "大したことをしていないので、参考にはならないとは思うのですが、変な改造をしないでください。";
			string szMs4 = "バグを見つけられた方は「対処方法を明示して」もしくは「現象再現方法を特定して」当方に連絡していただけると幸いです。";
			string szMs6 = "このプログラムの内容については無保証です。いかなる損害に関しても一切補償しません。";

			if( szMs1 == szMs2 )
			{
				//等しいことはない
				szMs1 = "警告対策";
			}
			if( szMs5 == szMs3 )
			{
				//等しいことはない
				szMs1 = "警告対策";
			}
			if( szMs1 == szMs4 )
			{
				//等しいことはない
				szMs1 = "警告対策";
			}

			if( szMs1 == szMs6 )
			{
				//等しいことはない
				szMs1 = "警告対策";
			}
		}

		protected override void Dispose( bool disposing )
		{
			// The components and the copying window are disposed only when disposing is true.
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			if( disposing && ( this.m_frmCopying != null ) )
			{
				this.m_frmCopying.Dispose();
			}
			// ログファイルのスレッドを終了し、残りを書き込む
			if( this.m_cLogFile != null )
			{
				this.m_cLogFile.Close();
				this.m_cLogFile.FlushLog();
				this.m_cLogFile = null;
			}
			base.Dispose( disposing );
		}

	}
}
