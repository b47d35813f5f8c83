/*
 * Mirrors a source folder into a destination folder for the form, in one of two ways.
 * DirectoryCopy calls itself once per folder level, while DirectoryCopy2 lists each whole tree
 * once. Both follow the same order: list and sort both sides, delete destination entries the
 * source lacks, give each source file a RunMode (0 skip, 1 new, 2 overwrite), then copy with
 * free-space check, optional MD5 verify and retry. They share GetDirectoryFileInfo for listing,
 * FileDelete for plain, recycle-bin or trash-folder removal, and FileCopy with CalcMD5 for
 * copying. The shared form state is m_szErrorMessage, which carries a helper's last failure reason
 * back to the caller, and m_cTotalCount, which adds up results. m_eQuietMode is lowered from MODE1
 * to MODE0 while anything is deleted or copied, then restored.
 */
namespace CopyDirectory
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.IO;
    using System.Drawing;
    using System.Security.Cryptography;
    using System.Threading;
    using nsValleTec;
    using nsZenroVex;
    using nsSELTALIAMath;
    using nsCCopySet;

    public partial class frmMain : Form
    {
        /// <summary>
        /// Handles one folder level. It lists only the direct entries of both folders, deletes what
        /// the source lacks, calls itself for each source subfolder, and only then decides and
        /// copies this folder's own files, so a folder's subfolders are finished before the files
        /// beside them. cCopySet's FromDir and ToDir are changed in place for each recursive call
        /// and loaded back from a saved copy after each successful call. The return value is false
        /// after a stop, a failed listing, a full disk or an unignored file error.
        /// </summary>
        private bool DirectoryCopy(CCopySet cCopySet)
        {
            // bResult is the value returned, while bRet decides whether the later phases run. A
            // false bRet also forces bResult to false at the end.
            bool bResult = true;
            bool bRet = true;
            bool bResult2 = false;
            int nCopyResult = 0;
            int lp = 0;
            string szDestPath = "";
            int nNode = 0;
            int nDestNode = -1;
            string szFromDir = "";
            string szToDir = "";
            string szDestRoot = "";
            string szSrcPath = "";
            List<CDirectoryFileInfo> cDirectoryFileInfoFrom = new List<CDirectoryFileInfo>();
            List<CDirectoryFileInfo> cDirectoryFileInfoTo = new List<CDirectoryFileInfo>();
            List<CDirectoryFileInfo> cDirectoryFileInfoDel = new List<CDirectoryFileInfo>();
            CCopySet cNextCopySet = new CCopySet();
            int nResult = 0;
            DriveInfo cDriveInfo = null;
            DateTime cSrcTime;
            DateTime cDestTime;
            // Holds the quiet mode to put back after the delete phase and after each copied file,
            // since MODE1 is switched to MODE0 for the time of that work.
            EQuietMode eQuietMode = m_eQuietMode;

            // Counts the verify retries of one file and is reset to 0 before each file.
            int nApiRetryCount = 0;

            bool bTrashBox2 = false;
            string szTrashBoxName2 = "";

            bool bTrashBox3 = false;
            string szTrashBoxName3 = "";

            m_szErrorMessage = "";
            try
            {
                // Checked before anything else, so once stop is pressed every later recursive call
                // ends here without creating its destination folder.
                if (GetStopCopy())
                {
                    m_szErrorMessage = "中止しました";
                    goto ErrorEnd;
                }

                // Both the delete-missing phase (the "3" pair) and the overwrite phase (the "2"
                // pair) take their trash settings from the same kind. USE_WINDOWS sets the flag
                // with an empty name, NOUSE clears both, and any other kind passes the folder
                // name with the flag cleared.
                switch (cCopySet.KindTrashBox)
                {
                    case CCopySet.eTRASHBOXKIND.NOUSE:
                        bTrashBox2 = false;
                        szTrashBoxName2 = "";
                        bTrashBox3 = false;
                        szTrashBoxName3 = "";
                        break;
                    case CCopySet.eTRASHBOXKIND.USE_WINDOWS:
                        bTrashBox2 = true;
                        szTrashBoxName2 = "";
                        bTrashBox3 = true;
                        szTrashBoxName3 = "";
                        break;
                    default:
                        bTrashBox2 = false;
                        szTrashBoxName2 = cCopySet.TrashBoxName;
                        bTrashBox3 = false;
                        szTrashBoxName3 = cCopySet.TrashBoxName;
                        break;
                }

                // 引数を退避
                cNextCopySet.CopyFrom(cCopySet);

                // Trailing backslashes are cut so that the later joins with "\\" give a single
                // separator; for example "D:\dst\" becomes "D:\dst", and its subfolder "a" becomes
                // "D:\dst\a".
                szFromDir = cCopySet.FromDir;
                szToDir = cCopySet.ToDir;
                if (LIBString.Right(szFromDir, 1) == "\\") szFromDir = LIBString.Left(szFromDir, szFromDir.Length - 1);
                if (LIBString.Right(szToDir, 1) == "\\") szToDir = LIBString.Left(szToDir, szToDir.Length - 1);
                DispFormCopyingLabel(1, szFromDir);
                DispFormCopyingStatus("処理中「" + szFromDir + "」");

                bRet = true;

                // コピー元がなければエラー
                if (!Directory.Exists(szFromDir))
                {
                    m_szErrorMessage = "コピー元ディレクトリがありません";
                    bRet = false;
                }

                // コピー先がなければ作成する
                if (!Directory.Exists(szToDir))
                {
                    DispFormCopyingStatus("Make Directory [" + szToDir + "]", Color.Green);
                    try
                    {
                        Directory.CreateDirectory(szToDir);
                        m_cTotalCount.MakeDirCount++;
                    }
                    catch (Exception ex)
                    {
                        m_szErrorMessage = ex.Message;
                        bRet = false;
                    }
                }

                if (bRet == true)
                {
                    // 処理するディレクトリを記憶
                    m_szSrcRootDir = szFromDir;

                    m_ulAllDirCount = 0;
                    m_ulAllFileCount = 0;

                    if (bRet == true)
                    {
                        // Lists only this folder's direct entries (blSubDir false), with folders
                        // included when the set copies subfolders, filtered by the set's
                        // exclusions and, for files, its wildcard.
                        bResult2 = GetDirectoryFileInfo(ref cDirectoryFileInfoFrom, szFromDir, m_szSrcRootDir, false, true, true, cCopySet);
                        if (bResult2 == false)
                        {
                            bRet = false;
                        }
                    }

                    m_ulSrcAllDirCount += m_ulAllDirCount;
                    m_ulSrcAllFileCount += m_ulAllFileCount;

                    // ソート
                    cDirectoryFileInfoFrom.Sort();

                    // szDestRoot is still "" at this point, so destination entries also get "\"
                    // plus their name as FullPathWithoutRoot, the same form the source entries
                    // got.
                    m_szDestRootDir = szDestRoot;

                    m_ulAllDirCount = 0;
                    m_ulAllFileCount = 0;

                    if (bRet == true)
                    {
                        // The destination listing applies no wildcard or exclusion and only drops
                        // the trash folder. With DeleteNoFileFrom, a destination file that the
                        // source filters left out of the source list is therefore deleted.
                        bResult2 = GetDirectoryFileInfo(ref cDirectoryFileInfoTo, szToDir, m_szDestRootDir, false, true, false, cCopySet);
                        if (bResult2 == false)
                        {
                            bRet = false;
                        }
                    }

                    m_ulDestAllDirCount += m_ulAllDirCount;
                    m_ulDestAllFileCount += m_ulAllFileCount;

                    // ソート
                    cDirectoryFileInfoTo.Sort();
                }

                // コピー先で 元のディレクトリに存在しないファイルを削除
                if (cCopySet.DeleteNoFileFrom)
                {
                    if (bRet == true)
                    {
                        DispFormCopyingStatus("ファイル・ディレクトリ削除チェック中．．．");

                        cDirectoryFileInfoDel.Clear();
                        cDirectoryFileInfoDel.TrimExcess();
                        nResult = cDirectoryFileInfoTo.Count;
                        for (nNode = 0; nNode < nResult; nNode++)
                        {
                            // DoEvents lets the form process its messages, such as pause and stop
                            // clicks, while this loop runs; Sleep(0) on every fifth entry gives up
                            // the rest of the thread's time slice.
                            System.Windows.Forms.Application.DoEvents();
                            if ((nNode % 5) == 0)
                                System.Threading.Thread.Sleep(0);

                            if (GetPauseCopy() == true)
                                RunPause();

                            if (GetStopCopy())
                            {
                                m_szErrorMessage = "中止しました";
                                goto ErrorEnd;
                            }

                            // A destination entry is marked for deletion when the source has no
                            // entry that compares equal, or has one of the other kind. For
                            // example, a destination file "x" where the source has a folder "x" is
                            // deleted.
                            lp = cDirectoryFileInfoFrom.BinarySearch(cDirectoryFileInfoTo[nNode]);
                            if (lp >= 0)
                            {
                                if (cDirectoryFileInfoFrom[lp].DirectoryFileKind != cDirectoryFileInfoTo[nNode].DirectoryFileKind)
                                {
                                    cDirectoryFileInfoDel.Add(cDirectoryFileInfoTo[nNode]);
                                }
                            }
                            else
                            {
                                cDirectoryFileInfoDel.Add(cDirectoryFileInfoTo[nNode]);
                            }
                        }
                        nResult = cDirectoryFileInfoDel.Count;
                        if (nResult > 0)
                        {
                            // MODE1 is lowered to MODE0 for the whole delete phase and put back
                            // after the loop; the other modes are left as they are.
                            switch (m_eQuietMode)
                            {
                                case EQuietMode.MODE1:
                                    eQuietMode = m_eQuietMode;
                                    m_eQuietMode = EQuietMode.MODE0;
                                    break;
                                case EQuietMode.MODE0:
                                case EQuietMode.MODE2:
                                case EQuietMode.MODE3:
                                case EQuietMode.MODE4:
                                    break;
                            }

                            DispFormCopyingStatus("ファイル・ディレクトリ削除中．．．");

                            for (nNode = 0; nNode < nResult; nNode++)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                if ((nNode % 5) == 0)
                                    System.Threading.Thread.Sleep(0);

                                if (GetPauseCopy() == true)
                                    RunPause();

                                if (GetStopCopy())
                                {
                                    m_szErrorMessage = "中止しました";
                                    goto ErrorEnd;
                                }

                                // FullPath is the destination path as listed: the folder and the
                                // name joined with a backslash.
                                szDestPath = cDirectoryFileInfoDel[nNode].FullPath;
                                if (cDirectoryFileInfoDel[nNode].DirectoryFileKind == true)
                                {
                                    DispFormCopyingStatus("削除中ディレクトリ：「" + szDestPath + "」", Color.Purple);
                                }
                                else
                                {
                                    DispFormCopyingStatus("削除中ファイル：「" + szDestPath + "」", Color.Purple);
                                }

                                // テストモードでは削除せず、削除したものとして数える
                                if (checkTestMode.Checked != true)
                                {
                                    // The "3" trash settings pick the recycle bin, the trash
                                    // folder or a plain delete. A folder goes with everything it
                                    // holds, which is why its listed children are not visited at
                                    // this level.
                                    bResult2 = FileDelete(szDestPath, bTrashBox3, szTrashBoxName3);
                                }
                                else
                                {
                                    bResult2 = true;
                                }
                                // A failed delete is counted and the loop goes on.
                                // m_szErrorMessage holds FileDelete's reason for the red line.
                                if (bResult2 == true)
                                {
                                    if (cDirectoryFileInfoDel[nNode].DirectoryFileKind == true)
                                    {
                                        m_cTotalCount.DeleteDirCount++;
                                    }
                                    else
                                    {
                                        m_cTotalCount.DeleteFileCount++;
                                        // Only files add size, because GetDirectoryFileInfo sets
                                        // FileSize for files alone.
                                        m_cTotalCount.DeleteFileSize += (ulong)cDirectoryFileInfoDel[nNode].FileSize;
                                    }
                                }
                                else
                                {
                                    if (cDirectoryFileInfoDel[nNode].DirectoryFileKind == true)
                                    {
                                        DispFormCopyingStatus(m_szErrorMessage + "：ディレクトリ「" + szDestPath + "」", Color.Red);
                                        m_cTotalCount.ErrorDirCount++;
                                    }
                                    else
                                    {
                                        DispFormCopyingStatus(m_szErrorMessage + "：ファイル「" + szDestPath + "」", Color.Red);
                                        m_cTotalCount.ErrorFileCount++;
                                        m_cTotalCount.ErrorFileSize += (ulong)cDirectoryFileInfoDel[nNode].FileSize;
                                    }
                                }
                            }
                            m_eQuietMode = eQuietMode;
                        }
                        else
                        {
                            DispFormCopyingStatus("削除するファイル・ディレクトリはありません");
                        }
                    }
                }

                // A stop pressed during the last delete is caught here before any subfolder is
                // entered.
                if (GetStopCopy())
                {
                    m_szErrorMessage = "中止しました";
                    goto ErrorEnd;
                }

                // 元のディレクトリで ディレクトリキー扱いならば再帰
                if (bRet == true)
                {
                    nResult = cDirectoryFileInfoFrom.Count;
                    for (nNode = 0; nNode < nResult; nNode++)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        if ((nNode % 5) == 0)
                            System.Threading.Thread.Sleep(0);

                        if (GetPauseCopy() == true)
                            RunPause();

                        if (GetStopCopy())
                        {
                            m_szErrorMessage = "中止しました";
                            goto ErrorEnd;
                        }

                        // Each source folder is handled by a recursive call whose paths are this
                        // folder's paths plus the folder name, for example "D:\src\a" to
                        // "D:\dst\a". The call reads them from cCopySet, so the set is changed in
                        // place.
                        if (cDirectoryFileInfoFrom[nNode].DirectoryFileKind == true)
                        {
                            cCopySet.FromDir = szFromDir + "\\" + cDirectoryFileInfoFrom[nNode].FilenameExt;
                            cCopySet.ToDir = szToDir + "\\" + cDirectoryFileInfoFrom[nNode].FilenameExt;
                            bResult2 = DirectoryCopy(cCopySet);
                            // A failing subfolder clears bRet, which skips this folder's own file
                            // phases but not its remaining subfolders. The set is then not loaded
                            // back; the next subfolder still gets correct paths because they are
                            // built from the local szFromDir and szToDir.
                            if (bResult2 == false)
                            {
                                bRet = false;
                            }
                            if (bRet == true)
                            {
                                // コピー条件戻す
                                cCopySet.CopyFrom(cNextCopySet);

                                // 処理するファイルを表示します。
                                szFromDir = cCopySet.FromDir;
                                szToDir = cCopySet.ToDir;
                                if (LIBString.Right(szFromDir, 1) == "\\") szFromDir = LIBString.Left(szFromDir, szFromDir.Length - 1);
                                if (LIBString.Right(szToDir, 1) == "\\") szToDir = LIBString.Left(szToDir, szToDir.Length - 1);
                                DispFormCopyingLabel(1, szFromDir);
                                DispFormCopyingStatus("処理中「" + szFromDir + "」");
                            }
                        }
                    }
                }

                // ファイルのコピー条件設定
                if (bRet == true)
                {
                    DispFormCopyingStatus("ファイルコピー設定中．．．");

                    nResult = cDirectoryFileInfoFrom.Count;
                    for (nNode = 0; nNode < nResult; nNode++)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        if ((nNode % 5) == 0)
                            System.Threading.Thread.Sleep(0);

                        if (GetPauseCopy() == true)
                            RunPause();

                        if (GetStopCopy())
                        {
                            m_szErrorMessage = "中止しました";
                            goto ErrorEnd;
                        }

                        if (cDirectoryFileInfoFrom[nNode].DirectoryFileKind == false)
                        {
                            // Shows the position as "index / count", counting folder entries as
                            // well, so it does not advance evenly over files only.
                            DispFormCopyingLabel(3, nNode.ToString() + " / " + nResult.ToString());

                            // The destination entry that compares equal decides the RunMode: 0
                            // skips, 1 copies as new, 2 overwrites.
                            lp = cDirectoryFileInfoTo.BinarySearch(cDirectoryFileInfoFrom[nNode]);
                            if (lp >= 0)
                            {
                                nDestNode = lp;
                                if (cCopySet.CopyUpdateFile)
                                {
                                    // メモ：秒より小さい単位は無視する
                                    cSrcTime = cDirectoryFileInfoFrom[nNode].LastWriteTime;
                                    cDestTime = cDirectoryFileInfoTo[nDestNode].LastWriteTime;

                                    // Times less than two seconds apart count as equal, so a copy
                                    // kept on a file system that stores write times in two-second
                                    // steps still matches its source. For example, 10:00:01
                                    // against 10:00:00 is a skip, while 10:00:03 against 10:00:00
                                    // is an overwrite.
                                    if (Math.Abs(cSrcTime.Subtract(cDestTime).TotalSeconds) < 2.0)
                                    {
                                        cDirectoryFileInfoFrom[nNode].RunMode = 0;
                                    }
                                    else if (cSrcTime > cDestTime)
                                    {
                                        cDirectoryFileInfoFrom[nNode].RunMode = 2;
                                        // DestPath is the folder of the existing destination file,
                                        // so the copy lands in the same place. DestFileSize feeds
                                        // the free-space check, and DestLastWriteTime feeds the
                                        // overwrite line.
                                        cDirectoryFileInfoFrom[nNode].DestPath = cDirectoryFileInfoTo[nDestNode].Dir;
                                        cDirectoryFileInfoFrom[nNode].DestFileSize = cDirectoryFileInfoTo[nDestNode].FileSize;
                                        cDirectoryFileInfoFrom[nNode].DestLastWriteTime = cDirectoryFileInfoTo[nDestNode].LastWriteTime;
                                    }
                                    else
                                    {
                                        cDirectoryFileInfoFrom[nNode].RunMode = 0;
                                    }
                                }
                                else
                                {
                                    // Without CopyUpdateFile, every source file that exists at the
                                    // destination is overwritten, whatever the times.
                                    cDirectoryFileInfoFrom[nNode].RunMode = 2;
                                    cDirectoryFileInfoFrom[nNode].DestPath = cDirectoryFileInfoTo[nDestNode].Dir;
                                    cDirectoryFileInfoFrom[nNode].DestFileSize = cDirectoryFileInfoTo[nDestNode].FileSize;
                                    cDirectoryFileInfoFrom[nNode].DestLastWriteTime = cDirectoryFileInfoTo[nDestNode].LastWriteTime;
                                }

                                // 同一時刻で サイズ変更ありならば
                                if (cCopySet.CopySizeDifference)
                                {
                                    // Only a skip decided by equal times is turned into an
                                    // overwrite when the sizes differ. A skip because the
                                    // destination is newer stays a skip, since those times differ
                                    // by two seconds or more.
                                    if ((cDirectoryFileInfoFrom[nNode].RunMode == 0) && (Math.Abs(cDirectoryFileInfoFrom[nNode].LastWriteTime.Subtract(cDirectoryFileInfoTo[nDestNode].LastWriteTime).TotalSeconds) < 2.0))
                                    {
                                        if (cDirectoryFileInfoFrom[nNode].FileSize != cDirectoryFileInfoTo[nDestNode].FileSize)
                                        {
                                            cDirectoryFileInfoFrom[nNode].RunMode = 2;
                                            cDirectoryFileInfoFrom[nNode].DestPath = cDirectoryFileInfoTo[nDestNode].Dir;
                                            cDirectoryFileInfoFrom[nNode].DestFileSize = cDirectoryFileInfoTo[nDestNode].FileSize;
                                            cDirectoryFileInfoFrom[nNode].DestLastWriteTime = cDirectoryFileInfoTo[nDestNode].LastWriteTime;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A file missing at the destination is new and goes into this
                                // level's destination folder.
                                cDirectoryFileInfoFrom[nNode].RunMode = 1;
                                cDirectoryFileInfoFrom[nNode].DestPath = szToDir;
                            }
                        }
                    }
                }

                // ファイルのコピー
                if (bRet == true)
                {
                    DispFormCopyingStatus("ファイルコピー開始．．．");

                    nResult = cDirectoryFileInfoFrom.Count;
                    for (nNode = 0; nNode < nResult; nNode++)
                    {
                        DispFormCopyingLabel(3, nNode.ToString() + " / " + nResult.ToString());

                        System.Windows.Forms.Application.DoEvents();
                        if ((nNode % 5) == 0)
                            System.Threading.Thread.Sleep(0);

                        if (GetPauseCopy() == true)
                            RunPause();

                        if (GetStopCopy())
                        {
                            m_szErrorMessage = "中止しました";
                            goto ErrorEnd;
                        }

                        if (cDirectoryFileInfoFrom[nNode].DirectoryFileKind == false)
                        {
                            // RunModes -1, 1 and 2 lower MODE1 to MODE0 for this file only; the
                            // mode is put back at the end of the loop body.
                            switch (cDirectoryFileInfoFrom[nNode].RunMode)
                            {
                                case -1:
                                case 1:
                                case 2:
                                    switch (m_eQuietMode)
                                    {
                                        case EQuietMode.MODE1:
                                            eQuietMode = m_eQuietMode;
                                            m_eQuietMode = EQuietMode.MODE0;
                                            break;
                                        case EQuietMode.MODE0:
                                        case EQuietMode.MODE2:
                                        case EQuietMode.MODE3:
                                        case EQuietMode.MODE4:
                                            break;
                                    }
                                    break;
                            }
                            switch (cDirectoryFileInfoFrom[nNode].RunMode)
                            {
                                case 0:
                                    m_cTotalCount.SkipFileCount++;
                                    m_cTotalCount.SkipFileSize += (ulong)cDirectoryFileInfoFrom[nNode].FileSize;
                                    break;
                                case 1:
                                    szSrcPath = cDirectoryFileInfoFrom[nNode].FullPath;
                                    szDestPath = cDirectoryFileInfoFrom[nNode].DestPath + "\\" + cDirectoryFileInfoFrom[nNode].FilenameExt;

                                    DispFormCopyingLabel(1, szSrcPath);

                                    // The free-space check runs only for a root of the form "X:\".
                                    // For "D:\dst\a.txt" the root "D:\" gives ":\" after its first
                                    // character, while a network root such as "\\server\share"
                                    // does not match and is not checked.
                                    szDestRoot = Path.GetPathRoot(szDestPath);
                                    if (szDestRoot.Substring(1) == @":\")
                                    {
                                        cDriveInfo = new DriveInfo(szDestRoot);
                                        // A new file needs its whole size free.
                                        if (cDirectoryFileInfoFrom[nNode].FileSize > cDriveInfo.AvailableFreeSpace)
                                        {
                                            DispFormCopyingStatus("コピー先容量不足です", Color.Red);
                                            bRet = false;
                                            // 容量不足はエラー表示済のため上位ディレクトリの処理に非通知
                                            bResult = false;
                                            goto ErrorEnd;
                                        }
                                    }

                                    DispFormCopyingStatus("新規：" + szSrcPath + "[" + cDirectoryFileInfoFrom[nNode].LastWriteTime.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]", Color.Green);
                                    DispFormCopyingStatus("→" + szDestPath, Color.Green);

                                    if (checkTestMode.Checked != true)
                                    {
                                        nApiRetryCount = 0;
                                        // Only an MD5 mismatch (2) is retried, up to RetryCount
                                        // more times. With RetryCount 2 the copy runs at most
                                        // three times, and a third mismatch leaves nCopyResult at
                                        // 2. A stop (1) or another error (-1) leaves the loop at
                                        // once.
                                        for (; ; )
                                        {
                                            // A source equal to the path from MakeLogFilename() is
                                            // copied with verify turned off, whatever VerifyMD5
                                            // says.
                                            if (szSrcPath == MakeLogFilename())
                                            {
                                                nCopyResult = FileCopy(szSrcPath, szDestPath, true, cCopySet.NoChangeAttrib, false, m_frmCopying);
                                            }
                                            else
                                            {
                                                nCopyResult = FileCopy(szSrcPath, szDestPath, true, cCopySet.NoChangeAttrib, cCopySet.VerifyMD5, m_frmCopying);
                                            }
                                            if ((nCopyResult == 2) && (nApiRetryCount < cCopySet.RetryCount))
                                            {
                                                ++nApiRetryCount;
                                                DispFormCopyingStatus("Verifyエラーのためコピー再試行 (" + nApiRetryCount.ToString() + " / " + cCopySet.RetryCount.ToString() + ")", Color.Green);
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        nCopyResult = 0;
                                    }

                                    // With IgnoreErrorFile the failure is counted and the next
                                    // file follows. Otherwise this level returns false, so the
                                    // caller's bRet turns false: it skips its own files but still
                                    // recurses into its remaining subfolders.
                                    if (nCopyResult != 0)
                                    {
                                        if (cCopySet.IgnoreErrorFile == false)
                                        {
                                            // FileCopy returns 1 when stopped. Checking for a stop
                                            // first reports it as a stop, not as a file error.
                                            if (GetStopCopy())
                                            {
                                                m_szErrorMessage = "中止しました";
                                                goto ErrorEnd;
                                            }
                                            DispFormCopyingStatus("エラー：" + m_szErrorMessage, Color.Red);
                                            bResult = false;
                                            goto ErrorEnd;
                                        }
                                        else
                                        {
                                            DispFormCopyingStatus("エラー：" + m_szErrorMessage, Color.Red);
                                            m_cTotalCount.ErrorFileCount++;
                                            m_cTotalCount.ErrorFileSize += (ulong)cDirectoryFileInfoFrom[nNode].FileSize;
                                        }
                                    }
                                    else
                                    {
                                        m_cTotalCount.CopyFileCount++;
                                        m_cTotalCount.CopyFileSize += (ulong)cDirectoryFileInfoFrom[nNode].FileSize;
                                    }
                                    break;
                                case 2:
                                    szSrcPath = cDirectoryFileInfoFrom[nNode].FullPath;
                                    szDestPath = cDirectoryFileInfoFrom[nNode].DestPath + "\\" + cDirectoryFileInfoFrom[nNode].FilenameExt;

                                    DispFormCopyingLabel(1, szSrcPath);

                                    szDestRoot = Path.GetPathRoot(szDestPath);
                                    if (szDestRoot.Substring(1) == @":\")
                                    {
                                        cDriveInfo = new DriveInfo(szDestRoot);
                                        // An overwrite needs only the growth. A 10 MB source over
                                        // a 4 MB destination needs 6 MB free, and a smaller source
                                        // needs none, since the difference is then negative.
                                        if ((cDirectoryFileInfoFrom[nNode].FileSize - cDirectoryFileInfoFrom[nNode].DestFileSize) > cDriveInfo.AvailableFreeSpace)
                                        {
                                            DispFormCopyingStatus("コピー先容量不足です", Color.Red);
                                            bRet = false;
                                            // 容量不足はエラー表示済のため上位ディレクトリの処理に非通知
                                            bResult = false;
                                            goto ErrorEnd;
                                        }
                                    }

                                    DispFormCopyingStatus("上書：" + szSrcPath + "[" + cDirectoryFileInfoFrom[nNode].LastWriteTime.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]", Color.Blue);
                                    DispFormCopyingStatus("→" + szDestPath + "[" + cDirectoryFileInfoFrom[nNode].DestLastWriteTime.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]", Color.Blue);

                                    // ファイル削除後作成コピー
                                    if (checkTestMode.Checked != true)
                                    {
                                        // The old file is removed first, using the "2" trash
                                        // settings. If the copy then fails, FileCopy removes its
                                        // partial file, so the destination file is gone and only a
                                        // recycle-bin or trash-folder copy keeps the old version.
                                        bResult2 = FileDelete(szDestPath, bTrashBox2, szTrashBoxName2);
                                    }
                                    else
                                    {
                                        bResult2 = true;
                                    }

                                    // With IgnoreErrorFile a failed delete is counted, and
                                    // bResult2 stays false, so the copy below is skipped for this
                                    // file.
                                    if (bResult2 == false)
                                    {
                                        if (GetStopCopy())
                                        {
                                            m_szErrorMessage = "中止しました";
                                            goto ErrorEnd;
                                        }
                                        if (cCopySet.IgnoreErrorFile == false)
                                        {
                                            DispFormCopyingStatus("エラー：" + m_szErrorMessage, Color.Red);
                                            bResult = false;
                                            goto ErrorEnd;
                                        }
                                        else
                                        {
                                            DispFormCopyingStatus("エラー：" + m_szErrorMessage, Color.Red);
                                            m_cTotalCount.ErrorFileCount++;
                                            m_cTotalCount.ErrorFileSize += (ulong)cDirectoryFileInfoFrom[nNode].FileSize;
                                        }
                                    }

                                    if (bResult2 == true)
                                    {
                                        if (checkTestMode.Checked != true)
                                        {
                                            nApiRetryCount = 0;
                                            for (; ; )
                                            {
                                                if (szSrcPath == MakeLogFilename())
                                                {
                                                    nCopyResult = FileCopy(szSrcPath, szDestPath, true, cCopySet.NoChangeAttrib, false, m_frmCopying);
                                                }
                                                else
                                                {
                                                    nCopyResult = FileCopy(szSrcPath, szDestPath, true, cCopySet.NoChangeAttrib, cCopySet.VerifyMD5, m_frmCopying);
                                                }
                                                if ((nCopyResult == 2) && (nApiRetryCount < cCopySet.RetryCount))
                                                {
                                                    ++nApiRetryCount;
                                                    DispFormCopyingStatus("Verifyエラーのためコピー再試行 (" + nApiRetryCount.ToString() + " / " + cCopySet.RetryCount.ToString() + ")", Color.Green);
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            nCopyResult = 0;
                                        }

                                        if (nCopyResult != 0)
                                        {
                                            if (GetStopCopy())
                                            {
                                                m_szErrorMessage = "中止しました";
                                                goto ErrorEnd;
                                            }
                                            if (cCopySet.IgnoreErrorFile == false)
                                            {
                                                DispFormCopyingStatus("エラー：" + m_szErrorMessage, Color.Red);
                                                bResult = false;
                                                goto ErrorEnd;
                                            }
                                            else
                                            {
                                                DispFormCopyingStatus("エラー：" + m_szErrorMessage, Color.Red);
                                                m_cTotalCount.ErrorFileCount++;
                                                m_cTotalCount.ErrorFileSize += (ulong)cDirectoryFileInfoFrom[nNode].FileSize;
                                            }
                                        }
                                        else
                                        {
                                            // Overwrites are counted apart from new copies, both
                                            // by number and by source size.
                                            m_cTotalCount.UpdateFileCount++;
                                            m_cTotalCount.UpdateFileSize += (ulong)cDirectoryFileInfoFrom[nNode].FileSize;
                                        }
                                    }
                                    break;
                                case -1:
                                    break;
                            }
                            // Puts back the quiet mode lowered above; for a skipped file it is the
                            // same value.
                            m_eQuietMode = eQuietMode;
                        }
                    }
                }

                // 再帰終了
            }
            catch (Exception ex)
            {
                // Any exception in this level ends it with a failure. The message carries the
                // exception text and is shown at ErrorEnd.
                bRet = false;
                m_szErrorMessage = "エラー：" + ex.Message + Environment.NewLine + "処理を中止します";
            }

            szFromDir = cCopySet.FromDir;
            szToDir = cCopySet.ToDir;

        // Every exit passes here, including each goto from a stop, full disk or error. The message
        // is shown once in red, and the three lists are emptied and trimmed before control returns
        // up the recursion.
        ErrorEnd:
            if (m_szErrorMessage.Length > 0)
            {
                DispFormCopyingStatus(m_szErrorMessage, Color.Red);
            }

            cDirectoryFileInfoFrom.Clear();
            cDirectoryFileInfoFrom.TrimExcess();
            cDirectoryFileInfoTo.Clear();
            cDirectoryFileInfoTo.TrimExcess();
            cDirectoryFileInfoDel.Clear();
            cDirectoryFileInfoDel.TrimExcess();

            // A stopped copy is not a finished one.
            if (bRet == false || GetStopCopy())
            {
                bResult = false;
            }

            // bResult is false after a failed phase, a full disk, a stop or an unignored file
            // error. Errors that were ignored or counted only show in m_cTotalCount.
            return (bResult);
        }

        /// <summary>
        /// Copy method 2: lists the whole trees under m_szSrcRootDir and m_szDestRootDir at once,
        /// with names relative to those roots, then runs DirectoryCopy's phases over them: delete
        /// what the source lacks, make the missing folders, decide new / overwrite / skip for each
        /// file, and copy with verify and retry. In test mode every action is shown and counted and
        /// no file or folder is changed.
        /// </summary>
        private bool DirectoryCopy2(CCopySet cCopySet)
        {
            // Read once, so changing the check box during the run does not change this run;
            // DirectoryCopy reads it again at each file.
            bool bTestMode = checkTestMode.Checked;
            bool bTrashBox = false;
            string szTrashBoxName = "";
            string szSrcPath = "";
            string szDestPath = "";
            string szDestRoot = "";
            int nNode = 0;
            int nResult = 0;
            int lp = 0;
            int nCopyResult = 0;
            int nApiRetryCount = 0;
            long lNeedSize = 0;
            CDirectoryFileInfo cFrom = null;
            CDirectoryFileInfo cTo = null;
            List<CDirectoryFileInfo> cDirectoryFileInfoFrom = new List<CDirectoryFileInfo>();
            List<CDirectoryFileInfo> cDirectoryFileInfoTo = new List<CDirectoryFileInfo>();
            List<CDirectoryFileInfo> cDirectoryFileInfoDel = new List<CDirectoryFileInfo>();
            // Filled with the folders to be deleted, to drop the entries that lie inside them.
            List<CDirectoryFileInfo> cDirectoryFileInfoDelDir = null;
            EQuietMode eQuietMode = m_eQuietMode;

            m_szErrorMessage = "";
            // ゴミ箱の設定は DirectoryCopy と同じ
            switch (cCopySet.KindTrashBox)
            {
                case CCopySet.eTRASHBOXKIND.NOUSE:
                    break;
                case CCopySet.eTRASHBOXKIND.USE_WINDOWS:
                    bTrashBox = true;
                    break;
                default:
                    szTrashBoxName = cCopySet.TrashBoxName;
                    break;
            }

            // Both roots stay fixed for the whole run. Every entry's FullPathWithoutRoot is
            // therefore relative to the top folders, and the same relative path on both sides
            // matches.
            m_szSrcRootDir = LIBFile.CutFilenameEndBackSlash(cCopySet.FromDir);
            m_szDestRootDir = LIBFile.CutFilenameEndBackSlash(cCopySet.ToDir);
            DispFormCopyingLabel(1, m_szSrcRootDir);
            DispFormCopyingStatus("処理中「" + m_szSrcRootDir + "」");

            try
            {
                if (!Directory.Exists(m_szSrcRootDir))
                {
                    m_szErrorMessage = "コピー元ディレクトリがありません";
                    // EndDirectoryCopy2 shows the message and returns false.
                    return EndDirectoryCopy2();
                }

                // コピー先がなければ作成する
                if (!Directory.Exists(m_szDestRootDir))
                {
                    DispFormCopyingStatus("Make Directory [" + m_szDestRootDir + "]", Color.Green);
                    // In test mode the destination root is not made, but it is still counted as
                    // made.
                    if (!bTestMode)
                    {
                        Directory.CreateDirectory(m_szDestRootDir);
                    }
                    m_cTotalCount.MakeDirCount++;
                }

                // ツリー全体の一覧
                m_ulAllDirCount = 0;
                m_ulAllFileCount = 0;
                // One call lists the whole source tree (blSubDir true). A listing failure anywhere
                // ends the run before any delete or copy.
                if (!GetDirectoryFileInfo(ref cDirectoryFileInfoFrom, m_szSrcRootDir, m_szSrcRootDir, true, true, true, cCopySet))
                {
                    return EndDirectoryCopy2();
                }
                m_ulSrcAllDirCount += m_ulAllDirCount;
                m_ulSrcAllFileCount += m_ulAllFileCount;
                cDirectoryFileInfoFrom.Sort();

                m_ulAllDirCount = 0;
                m_ulAllFileCount = 0;
                // In test mode the destination root may not exist. Its listing is then skipped,
                // and the empty list makes every source file new and every source folder one to
                // make.
                if (Directory.Exists(m_szDestRootDir) && !GetDirectoryFileInfo(ref cDirectoryFileInfoTo, m_szDestRootDir, m_szDestRootDir, true, true, false, cCopySet))
                {
                    return EndDirectoryCopy2();
                }
                m_ulDestAllDirCount += m_ulAllDirCount;
                m_ulDestAllFileCount += m_ulAllFileCount;
                cDirectoryFileInfoTo.Sort();

                // コピー先で 元のディレクトリに存在しないファイルを削除（削除するディレクトリの中は除く）
                if (cCopySet.DeleteNoFileFrom)
                {
                    DispFormCopyingStatus("ファイル・ディレクトリ削除チェック中．．．");
                    foreach (CDirectoryFileInfo cDest in cDirectoryFileInfoTo)
                    {
                        lp = cDirectoryFileInfoFrom.BinarySearch(cDest);
                        if (lp < 0 || cDirectoryFileInfoFrom[lp].DirectoryFileKind != cDest.DirectoryFileKind)
                        {
                            cDirectoryFileInfoDel.Add(cDest);
                        }
                    }
                    // Deleting a folder takes everything in it, so entries inside a folder being
                    // deleted are dropped from the list. For example, with "\old" and "\old\a.txt"
                    // marked, only "\old" stays; the added "\\" keeps "\older\b.txt" from matching
                    // "\old".
                    cDirectoryFileInfoDelDir = cDirectoryFileInfoDel.FindAll(cDel => cDel.DirectoryFileKind);
                    cDirectoryFileInfoDel.RemoveAll(cDest => cDirectoryFileInfoDelDir.Exists(cDel => cDest.FullPathWithoutRoot.StartsWith(cDel.FullPathWithoutRoot + "\\", StringComparison.Ordinal)));
                    nResult = cDirectoryFileInfoDel.Count;
                    if (nResult > 0)
                    {
                        // MODE1 is lowered to MODE0 for the delete phase and put back after the
                        // loop and in finally.
                        if (m_eQuietMode == EQuietMode.MODE1)
                        {
                            m_eQuietMode = EQuietMode.MODE0;
                        }
                        DispFormCopyingStatus("ファイル・ディレクトリ削除中．．．");
                        for (nNode = 0; nNode < nResult; nNode++)
                        {
                            // A stop ends the run with the stop message; entries deleted so far
                            // stay deleted.
                            if (CheckStopCopy2(nNode))
                            {
                                return EndDirectoryCopy2();
                            }
                            cTo = cDirectoryFileInfoDel[nNode];
                            if (cTo.DirectoryFileKind == true)
                            {
                                DispFormCopyingStatus("削除中ディレクトリ：「" + cTo.FullPath + "」", Color.Purple);
                            }
                            else
                            {
                                DispFormCopyingStatus("削除中ファイル：「" + cTo.FullPath + "」", Color.Purple);
                            }
                            // In test mode FileDelete is never called, because || stops at a true
                            // bTestMode, and the entry is counted as deleted.
                            if (bTestMode || FileDelete(cTo.FullPath, bTrashBox, szTrashBoxName))
                            {
                                if (cTo.DirectoryFileKind == true)
                                {
                                    m_cTotalCount.DeleteDirCount++;
                                }
                                else
                                {
                                    m_cTotalCount.DeleteFileCount++;
                                    m_cTotalCount.DeleteFileSize += (ulong)cTo.FileSize;
                                }
                            }
                            else if (cTo.DirectoryFileKind == true)
                            {
                                DispFormCopyingStatus(m_szErrorMessage + "：ディレクトリ「" + cTo.FullPath + "」", Color.Red);
                                m_cTotalCount.ErrorDirCount++;
                            }
                            else
                            {
                                DispFormCopyingStatus(m_szErrorMessage + "：ファイル「" + cTo.FullPath + "」", Color.Red);
                                m_cTotalCount.ErrorFileCount++;
                                m_cTotalCount.ErrorFileSize += (ulong)cTo.FileSize;
                            }
                        }
                        m_eQuietMode = eQuietMode;
                    }
                    else
                    {
                        DispFormCopyingStatus("削除するファイル・ディレクトリはありません");
                    }
                }

                // コピー先に無いディレクトリを作成し、ファイルのコピー条件を設定する
                DispFormCopyingStatus("ファイルコピー設定中．．．");
                // nResult stays the source count and also bounds the copy loop below.
                nResult = cDirectoryFileInfoFrom.Count;
                for (nNode = 0; nNode < nResult; nNode++)
                {
                    if (CheckStopCopy2(nNode))
                    {
                        return EndDirectoryCopy2();
                    }
                    cFrom = cDirectoryFileInfoFrom[nNode];
                    lp = cDirectoryFileInfoTo.BinarySearch(cFrom);
                    if (cFrom.DirectoryFileKind == true)
                    {
                        // A folder is made when the destination lacks it or has a file of that
                        // name. Directory.CreateDirectory also makes missing parents, so the order
                        // of the sorted list does not matter here.
                        if (lp < 0 || cDirectoryFileInfoTo[lp].DirectoryFileKind == false)
                        {
                            szDestPath = m_szDestRootDir + cFrom.FullPathWithoutRoot;
                            DispFormCopyingStatus("Make Directory [" + szDestPath + "]", Color.Green);
                            try
                            {
                                if (!bTestMode)
                                {
                                    Directory.CreateDirectory(szDestPath);
                                }
                                m_cTotalCount.MakeDirCount++;
                            }
                            catch (Exception ex)
                            {
                                // A folder that cannot be made is shown and counted, and the run
                                // goes on with the next entry; m_szErrorMessage is not set by this
                                // path.
                                DispFormCopyingStatus(ex.Message + "：ディレクトリ「" + szDestPath + "」", Color.Red);
                                m_cTotalCount.ErrorDirCount++;
                            }
                        }
                    }
                    else if (lp < 0)
                    {
                        // コピー先に無いファイルは新規
                        cFrom.RunMode = 1;
                        // DestPath is the destination root plus the relative folder. For
                        // "\sub\a.txt" with name "a.txt", 11 - 5 - 1 = 5 characters give "\sub",
                        // so DestPath is "D:\dst\sub". For "\a.txt" it is the root itself.
                        cFrom.DestPath = m_szDestRootDir + cFrom.FullPathWithoutRoot.Substring(0, cFrom.FullPathWithoutRoot.Length - cFrom.FilenameExt.Length - 1);
                    }
                    else
                    {
                        // 日付の新しい物、同一時刻でサイズ違いの物は上書き（DirectoryCopy と同じ条件、秒未満は無視）
                        cTo = cDirectoryFileInfoTo[lp];
                        // Starts from overwrite and lowers to skip under CopyUpdateFile. For
                        // example, a source of 09:00:00 and 100 bytes against a destination of
                        // 09:00:01 and 120 bytes is a skip by time, then an overwrite by size when
                        // CopySizeDifference is set.
                        cFrom.RunMode = 2;
                        if (cCopySet.CopyUpdateFile)
                        {
                            if ((Math.Abs(cFrom.LastWriteTime.Subtract(cTo.LastWriteTime).TotalSeconds) < 2.0) || (cFrom.LastWriteTime < cTo.LastWriteTime))
                            {
                                cFrom.RunMode = 0;
                            }
                        }
                        if (cCopySet.CopySizeDifference && (cFrom.RunMode == 0) && (cFrom.FileSize != cTo.FileSize) && (Math.Abs(cFrom.LastWriteTime.Subtract(cTo.LastWriteTime).TotalSeconds) < 2.0))
                        {
                            cFrom.RunMode = 2;
                        }
                        // These are set for skips too; the copy loop uses them only for RunMode 2.
                        cFrom.DestPath = cTo.Dir;
                        cFrom.DestFileSize = cTo.FileSize;
                        cFrom.DestLastWriteTime = cTo.LastWriteTime;
                    }
                }

                // ファイルのコピー
                DispFormCopyingStatus("ファイルコピー開始．．．");
                for (nNode = 0; nNode < nResult; nNode++)
                {
                    DispFormCopyingLabel(3, nNode.ToString() + " / " + nResult.ToString());
                    if (CheckStopCopy2(nNode))
                    {
                        return EndDirectoryCopy2();
                    }
                    cFrom = cDirectoryFileInfoFrom[nNode];
                    // Folders were handled in the setup loop; only files are copied here.
                    if (cFrom.DirectoryFileKind == true)
                    {
                        continue;
                    }
                    if (cFrom.RunMode == 0)
                    {
                        m_cTotalCount.SkipFileCount++;
                        m_cTotalCount.SkipFileSize += (ulong)cFrom.FileSize;
                        continue;
                    }

                    // MODE1 is lowered for each file that is copied and put back at the end of the
                    // loop body.
                    if (m_eQuietMode == EQuietMode.MODE1)
                    {
                        m_eQuietMode = EQuietMode.MODE0;
                    }
                    szSrcPath = cFrom.FullPath;
                    szDestPath = cFrom.DestPath + "\\" + cFrom.FilenameExt;
                    DispFormCopyingLabel(1, szSrcPath);

                    // 容量チェック（ドライブ名のあるコピー先のみ）。上書きは増える分だけ
                    szDestRoot = Path.GetPathRoot(szDestPath);
                    // A new file needs its whole size and an overwrite only the growth. A 4 MB
                    // file over a 10 MB one gives -6 MB, which never exceeds the free space.
                    lNeedSize = cFrom.FileSize - ((cFrom.RunMode == 2) ? cFrom.DestFileSize : 0);
                    // && keeps DriveInfo from being built for roots that are not of the form
                    // "X:\", such as network roots, which are not checked.
                    if ((szDestRoot.Substring(1) == @":\") && (lNeedSize > new DriveInfo(szDestRoot).AvailableFreeSpace))
                    {
                        DispFormCopyingStatus("コピー先容量不足です", Color.Red);
                        // Returns false at once without EndDirectoryCopy2; the red line above is
                        // the only report, and finally still restores the quiet mode.
                        return false;
                    }

                    if (cFrom.RunMode == 1)
                    {
                        DispFormCopyingStatus("新規：" + szSrcPath + "[" + cFrom.LastWriteTime.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]", Color.Green);
                        DispFormCopyingStatus("→" + szDestPath, Color.Green);
                    }
                    else
                    {
                        DispFormCopyingStatus("上書：" + szSrcPath + "[" + cFrom.LastWriteTime.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]", Color.Blue);
                        DispFormCopyingStatus("→" + szDestPath + "[" + cFrom.DestLastWriteTime.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]", Color.Blue);
                    }

                    // Starts at 0 so that in test mode nothing is touched and the file is counted
                    // as copied or updated.
                    nCopyResult = 0;
                    if (!bTestMode)
                    {
                        // 上書きは削除（またはゴミ箱へ移動）してからコピー
                        if ((cFrom.RunMode == 2) && !FileDelete(szDestPath, bTrashBox, szTrashBoxName))
                        {
                            nCopyResult = -1;
                        }
                        // The loop runs while nCopyResult is 0. Only an MD5 mismatch (2) with
                        // retries left resets it to 0 for another try, so RetryCount 2 means at
                        // most three copies.
                        for (nApiRetryCount = 0; nCopyResult == 0; )
                        {
                            // Verify is asked for only when VerifyMD5 is set and the source is not
                            // the path from MakeLogFilename().
                            nCopyResult = FileCopy(szSrcPath, szDestPath, true, cCopySet.NoChangeAttrib, cCopySet.VerifyMD5 && (szSrcPath != MakeLogFilename()), m_frmCopying);
                            if ((nCopyResult != 2) || (nApiRetryCount >= cCopySet.RetryCount))
                            {
                                break;
                            }
                            ++nApiRetryCount;
                            DispFormCopyingStatus("Verifyエラーのためコピー再試行 (" + nApiRetryCount.ToString() + " / " + cCopySet.RetryCount.ToString() + ")", Color.Green);
                            nCopyResult = 0;
                        }
                    }

                    if (nCopyResult != 0)
                    {
                        // FileCopy returns 1 on a stop, so a stop is reported as a stop and ends
                        // the run.
                        if (GetStopCopy())
                        {
                            m_szErrorMessage = "中止しました";
                            return EndDirectoryCopy2();
                        }
                        DispFormCopyingStatus("エラー：" + m_szErrorMessage, Color.Red);
                        if (cCopySet.IgnoreErrorFile == false)
                        {
                            // Without IgnoreErrorFile the first failed file ends the run; the
                            // error line is already shown.
                            return false;
                        }
                        m_cTotalCount.ErrorFileCount++;
                        m_cTotalCount.ErrorFileSize += (ulong)cFrom.FileSize;
                    }
                    else if (cFrom.RunMode == 1)
                    {
                        m_cTotalCount.CopyFileCount++;
                        m_cTotalCount.CopyFileSize += (ulong)cFrom.FileSize;
                    }
                    else
                    {
                        m_cTotalCount.UpdateFileCount++;
                        m_cTotalCount.UpdateFileSize += (ulong)cFrom.FileSize;
                    }
                    // Puts back the quiet mode lowered for this file.
                    m_eQuietMode = eQuietMode;
                }
            }
            catch (Exception ex)
            {
                // An exception ends the run; the message makes EndDirectoryCopy2 return false.
                m_szErrorMessage = "エラー：" + ex.Message + Environment.NewLine + "処理を中止します";
            }
            finally
            {
                // Runs on every exit from the try, including the early returns, so a lowered MODE1
                // is always put back.
                m_eQuietMode = eQuietMode;
            }
            return EndDirectoryCopy2();
        }

        /// <summary>
        /// DirectoryCopy2 の終わり：エラーがあれば表示し、エラーが無い時だけ true
        /// </summary>
        private bool EndDirectoryCopy2()
        {
            // Any message still in m_szErrorMessage makes the result false. This includes one left
            // by a delete, listing or copy error that was counted and passed over, since those
            // paths do not clear it.
            if (m_szErrorMessage.Length > 0)
            {
                DispFormCopyingStatus(m_szErrorMessage, Color.Red);
                return false;
            }
            return true;
        }

        /// <summary>
        /// DirectoryCopy2 の各項目の前：画面を更新し、一時停止中は待つ。中止なら true
        /// </summary>
        private bool CheckStopCopy2(int nNode)
        {
            // DoEvents lets the form process pause and stop clicks between entries, and Sleep(0)
            // on every fifth entry yields the thread. While paused, RunPause is called before the
            // stop check.
            System.Windows.Forms.Application.DoEvents();
            if ((nNode % 5) == 0)
                System.Threading.Thread.Sleep(0);
            if (GetPauseCopy() == true)
                RunPause();
            if (GetStopCopy())
            {
                m_szErrorMessage = "中止しました";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lists the entries of szDirectory into cDirectoryFileInfoList. FullPath is the folder and
        /// the name joined with a backslash; FullPathWithoutRoot is the part after szRootDir, or "\"
        /// and the name when szRootDir is empty, so the same name on both sides of a copy compares
        /// equal. Each entry listed is counted in m_ulAllDirCount or m_ulAllFileCount.
        /// </summary>
        /// <param name="blSubDir">一覧にしたディレクトリの中も一覧にする</param>
        /// <param name="blDirectory">ディレクトリも一覧にする（コピーセットがサブディレクトリを含める時）</param>
        /// <param name="blSource">true: コピー元（ワイルドカードと除外リストを使う）、false: コピー先（ゴミ箱ディレクトリは除く）</param>
        private bool GetDirectoryFileInfo(ref List<CDirectoryFileInfo> cDirectoryFileInfoList, string szDirectory, string szRootDir, bool blSubDir, bool blDirectory, bool blSource, CCopySet cCopySet)
        {
            bool bResult = true;
            bool bDirectory = false;
            string szFullPath = "";

            try
            {
                // One read of the folder. The entries come in the order the file system returns
                // them, and callers sort the list afterwards.
                foreach (FileSystemInfo cEntry in new DirectoryInfo(szDirectory).GetFileSystemInfos())
                {
                    bDirectory = ((cEntry.Attributes & FileAttributes.Directory) != 0);
                    szFullPath = szDirectory + "\\" + cEntry.Name;
                    // Folders are kept only when blDirectory and the set's SubDir are both true.
                    // Every call in this file passes blDirectory true, so SubDir decides.
                    if (bDirectory && !(blDirectory && cCopySet.SubDir))
                    {
                        continue;
                    }
                    if (blSource)
                    {
                        // Exclusions apply to files and folders. The wildcard applies only to
                        // files, so a pattern such as "*.txt" does not drop folders. An excluded
                        // folder is not recursed into either, since recursion follows the add
                        // below.
                        if (CheckExclusion(cEntry.Name, bDirectory, cCopySet) || (!bDirectory && !CheckWildcard(cEntry.Name, cCopySet)))
                        {
                            continue;
                        }
                    }
                    else if (bDirectory && (szFullPath == GetTrashBoxDir(cCopySet.TrashBoxName)))
                    {
                        continue;
                    }

                    CDirectoryFileInfo cInfo = new CDirectoryFileInfo();
                    cInfo.RootDir = szRootDir;
                    cInfo.FullPath = szFullPath;
                    // With root "C:\src" and full path "C:\src\sub\a.txt", FullPathWithoutRoot is
                    // "\sub\a.txt". An empty root gives "\" plus the name instead.
                    if (szRootDir.Length > 0 && szRootDir.Length <= szFullPath.Length)
                    {
                        cInfo.FullPathWithoutRoot = szFullPath.Substring(szRootDir.Length);
                    }
                    else
                    {
                        cInfo.FullPathWithoutRoot = "\\" + cEntry.Name;
                    }
                    cInfo.Dir = szDirectory;
                    cInfo.FilenameExt = cEntry.Name;
                    cInfo.Filename = Path.GetFileNameWithoutExtension(cEntry.Name);
                    cInfo.Ext = cEntry.Extension;
                    cInfo.DirectoryFileKind = bDirectory;
                    cInfo.Exist = true;
                    cInfo.Attribute = cEntry.Attributes;
                    cInfo.CreationTime = cEntry.CreationTime;
                    cInfo.LastWriteTime = cEntry.LastWriteTime;
                    cInfo.LastAccessTime = cEntry.LastAccessTime;
                    // The entry is a reference, so FileSize set below still reaches the listed
                    // entry. A folder is added before its own children.
                    cDirectoryFileInfoList.Add(cInfo);

                    if (bDirectory)
                    {
                        m_ulAllDirCount++;
                        // A failing subfolder makes the result false but the remaining entries are
                        // still listed; m_szErrorMessage keeps the last reason.
                        if (blSubDir && !GetDirectoryFileInfo(ref cDirectoryFileInfoList, szFullPath, szRootDir, blSubDir, blDirectory, blSource, cCopySet))
                        {
                            bResult = false;
                        }
                    }
                    else
                    {
                        m_ulAllFileCount++;
                        // GetFileSystemInfos returns FileInfo objects for files, so the cast gives
                        // the length.
                        cInfo.FileSize = ((FileInfo)cEntry).Length;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends this folder's listing. Entries added before it stay in the
                // list, and the result is false.
                m_szErrorMessage = ex.Message;
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// The trash folder of the set being copied: under its destination (USE_UNDER_TO) or under
        /// the root of the destination's drive (USE_UNDER_ROOT); "" for the other kinds.
        /// </summary>
        private string GetTrashBoxDir(string szTrashBoxName)
        {
            // The folder comes from m_cRunCopySet, not from the set passed to the copy methods.
            string szToDir = LIBFile.CutFilenameEndBackSlash(m_cRunCopySet.ToDir);
            string szTrashBoxDir = "";

            switch (m_cRunCopySet.KindTrashBox)
            {
                // For ToDir "D:\dst" and name "trash", this gives "D:\dst\trash", while
                // USE_UNDER_ROOT gives "D:\trash".
                case CCopySet.eTRASHBOXKIND.USE_UNDER_TO:
                    szTrashBoxDir = szToDir + "\\" + szTrashBoxName;
                    break;
                case CCopySet.eTRASHBOXKIND.USE_UNDER_ROOT:
                    szTrashBoxDir = Path.Combine(Path.GetPathRoot(szToDir), szTrashBoxName);
                    break;
            }
            // For any other kind this is "", which never equals a listed path.
            return szTrashBoxDir;
        }

        /// <summary>
        /// Removes a file or a folder with all it holds. blTrashBox sends it to the Windows recycle
        /// bin; a trash box name moves it into the set's trash folder, where a same-named entry is
        /// deleted first (TrashBoxDelete) or overwritten (TrashBoxOverWrite), and is otherwise an
        /// error; with neither it is deleted. Returns false with m_szErrorMessage on failure.
        /// </summary>
        private bool FileDelete(string szPath, bool blTrashBox, string szTrashBoxName)
        {
            bool bResult = true;
            // The kind is read before anything changes. A path that is not an existing folder
            // takes the file branches.
            bool bDirectory = Directory.Exists(szPath);
            string szTrashBoxDir = "";
            string szTrashPath = "";

            try
            {
                if (blTrashBox)
                {
                    if (bDirectory)
                    {
                        // The VisualBasic FileSystem calls move the entry to the recycle bin, and
                        // OnlyErrorDialogs lets them show a dialog when they fail.
                        Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(szPath, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                    }
                    else
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(szPath, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                    }
                }
                else if (szTrashBoxName.Length > 0)
                {
                    szTrashBoxDir = GetTrashBoxDir(szTrashBoxName);
                    // Only the last name is kept, so files from different subfolders land side by
                    // side in the trash. For example, "D:\dst\a\x.txt" and "D:\dst\b\x.txt" both
                    // map to "D:\dst\trash\x.txt", and the second meets the same-name rule.
                    szTrashPath = szTrashBoxDir + "\\" + Path.GetFileName(szPath);
                    // Creating a folder that exists does nothing, so this runs before every move.
                    Directory.CreateDirectory(szTrashBoxDir);
                    if (File.Exists(szTrashPath) || Directory.Exists(szTrashPath))
                    {
                        if (m_cRunCopySet.TrashBoxDelete)
                        {
                            // The old trash entry is deleted outright (no trash, no name), and the
                            // move below follows only if that delete worked.
                            bResult = FileDelete(szTrashPath, false, "");
                        }
                        else if (m_cRunCopySet.TrashBoxOverWrite)
                        {
                            if (bDirectory)
                            {
                                Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(szPath, szTrashPath, true);
                            }
                            else
                            {
                                Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(szPath, szTrashPath, true);
                            }
                            // With overwrite the move replaces the same-named entry, and the
                            // method returns without the move below.
                            return true;
                        }
                        else
                        {
                            m_szErrorMessage = "ゴミ箱に同じ名前があります";
                            return false;
                        }
                    }
                    // bResult is false only when the old trash entry could not be deleted; the
                    // move is then skipped and false is returned.
                    if (bResult && bDirectory)
                    {
                        Directory.Move(szPath, szTrashPath);
                    }
                    else if (bResult)
                    {
                        File.Move(szPath, szTrashPath);
                    }
                }
                else if (bDirectory)
                {
                    Directory.Delete(szPath, true);
                }
                else
                {
                    // Attributes are set to Normal first because File.Delete fails on a read-only
                    // file, and FileCopy may have copied a read-only attribute.
                    File.SetAttributes(szPath, FileAttributes.Normal);
                    File.Delete(szPath);
                }
            }
            catch (Exception ex)
            {
                // Every failure path leaves its reason here for the caller's red line.
                m_szErrorMessage = ex.Message;
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Copies a file in CopyBufferSize blocks, showing the progress and following pause and
        /// stop, and gives the copy the source's write time. With blVerifyMD5 the MD5 of both files
        /// must match. blNoChangeAttrib leaves the copy's attributes as made; otherwise it takes the
        /// source's. A copy that does not succeed is removed.
        /// </summary>
        /// <returns>0: 成功、1: 中止、2: MD5 不一致、-1: その他のエラー（m_szErrorMessage に理由）</returns>
        private int FileCopy(string szSrcPath, string szDestPath, bool blOverWrite, bool blNoChangeAttrib, bool blVerifyMD5, FrmCopyingForm frmProgress)
        {
            int iResult = 0;
            int iRead = 0;
            long lDone = 0;
            bool bCreated = false;
            FileInfo cSrcInfo = new FileInfo(szSrcPath);
            // The block size comes from m_cCopySetFile and is the size of each read and of each
            // progress step.
            byte[] abyBuffer = new byte[m_cCopySetFile.CopyBufferSize];

            try
            {
                // FileShare.ReadWrite lets the source be read while another process has it open
                // for writing. The destination is replaced with Create, or must be new with
                // CreateNew.
                using (FileStream fsSrc = new FileStream(szSrcPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (FileStream fsDest = new FileStream(szDestPath, blOverWrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
                {
                    // Set only after both streams opened. A failed open, such as CreateNew on an
                    // existing file, never leads to deleting a file this call did not make.
                    bCreated = true;
                    while ((iRead = fsSrc.Read(abyBuffer, 0, abyBuffer.Length)) > 0)
                    {
                        fsDest.Write(abyBuffer, 0, iRead);
                        lDone += iRead;
                        if (frmProgress != null)
                        {
                            // Progress is reported as bytes done against the source length after
                            // each block.
                            frmProgress.SetCopyingProgress(lDone, fsSrc.Length);
                        }
                        System.Windows.Forms.Application.DoEvents();
                        if (GetPauseCopy() == true)
                            RunPause();
                        // A stop ends the copy with 1. The partial destination is removed below.
                        if (GetStopCopy())
                        {
                            m_szErrorMessage = "中止しました";
                            iResult = 1;
                            break;
                        }
                    }
                }
                // Runs after the using blocks have closed both streams, so no later write through
                // the stream changes the time set here.
                if (iResult == 0)
                {
                    File.SetLastWriteTime(szDestPath, cSrcInfo.LastWriteTime);
                    // Both hashes are compared as text in the same format from CalcMD5. A mismatch
                    // gives 2, which callers retry.
                    if (blVerifyMD5 && (CalcMD5(szSrcPath) != CalcMD5(szDestPath)))
                    {
                        m_szErrorMessage = "MD5が一致しません";
                        iResult = 2;
                    }
                    else if (!blNoChangeAttrib)
                    {
                        // Attributes are copied only after a passed or skipped verify, and only
                        // without blNoChangeAttrib.
                        File.SetAttributes(szDestPath, cSrcInfo.Attributes);
                    }
                }
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
                iResult = -1;
            }

            // Any failure after the destination was opened removes it, clearing attributes first
            // in case it was made read-only.
            if (iResult != 0 && bCreated)
            {
                try
                {
                    File.SetAttributes(szDestPath, FileAttributes.Normal);
                    File.Delete(szDestPath);
                }
                catch
                {
                }
            }
            return iResult;
        }

        /// <summary>
        /// ファイルの MD5 を MD5_CALC_DIV_BYTE ずつ読んで求める
        /// </summary>
        private string CalcMD5(string szPath)
        {
            int iRead = 0;
            // The file is hashed in MD5_CALC_DIV_BYTE blocks, so large files are not read into
            // memory at once.
            byte[] abyBuffer = new byte[MD5_CALC_DIV_BYTE];

            using (MD5 cMD5 = MD5.Create())
            using (FileStream fsFile = new FileStream(szPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                while ((iRead = fsFile.Read(abyBuffer, 0, abyBuffer.Length)) > 0)
                {
                    // TransformBlock with a null output only feeds the hash. DoEvents keeps the
                    // form responding, but pause and stop are not checked while hashing.
                    cMD5.TransformBlock(abyBuffer, 0, iRead, null, 0);
                    System.Windows.Forms.Application.DoEvents();
                }
                // An empty final block ends the hash so that Hash can be read.
                cMD5.TransformFinalBlock(abyBuffer, 0, 0);
                // BitConverter.ToString gives hex pairs joined by hyphens; FileCopy compares two
                // such strings.
                return BitConverter.ToString(cMD5.Hash);
            }
        }
    }
}
