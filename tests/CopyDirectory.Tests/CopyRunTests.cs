/*
 * Drives the main copy window in-process through MainWindow and checks whole copy runs. It covers
 * mirroring by method 1 or 2, overwrite rules, test mode, errors and attributes, the trash box,
 * name filters, pause and stop, multi-selection and the log. Each test writes files into a TempDir
 * and dates them with Time against the shared T0. It then clicks controls by name and compares
 * TempDir.Tree listings and the counters that MainWindow.Count reads from the status.
 */
using System;
using System.IO;
using System.Windows.Forms;
using nsCCopySet;
using Xunit;

namespace CopyDirectory.Tests
{
    public class CopyRunTests
    {
        /// <summary>
        /// T0 is two hours back, so T0 and every offset used from it (up to 20 minutes) lie in the
        /// past in a fixed order. Being static, it is shared by every test in the class.
        /// </summary>
        private static readonly DateTime T0 = DateTime.Now.AddHours(-2);

        private static void Time(string szFile, DateTime dtTime)
        {
            // cDir.Write returns the file's path, so writing and dating fit on one line. An
            // undated file keeps the current time, which is newer than any T0 offset.
            File.SetLastWriteTime(szFile, dtTime);
        }

        /// <summary>
        /// src: new.txt, same.txt, changed.txt (newer), sub/deep.txt;
        /// dst: same.txt, changed.txt (older), gone.txt, gonedir/f.txt.
        /// </summary>
        private static void MakeMirrorCase(TempDir cDir, string szDest)
        {
            cDir.Write(@"src/new.txt", "n");
            Time(cDir.Write(@"src/same.txt", "s"), T0);
            Time(cDir.Write(@"src/changed.txt", "v2"), T0.AddMinutes(10));
            cDir.Write(@"src/sub/deep.txt", "d");
            Time(cDir.Write(szDest + "/same.txt", "s"), T0);
            Time(cDir.Write(szDest + "/changed.txt", "v1"), T0);
            cDir.Write(szDest + "/gone.txt", "g");
            cDir.Write(szDest + "/gonedir/f.txt", "f");
        }

        private static void AssertMirrorCounts(MainWindow cWin)
        {
            // Expected for MakeMirrorCase: 2 copies (new.txt, sub/deep.txt), 1 overwrite
            // (changed.txt), 1 skip (same.txt), 1 deleted file (gone.txt), 1 deleted folder
            // (gonedir, whose f.txt adds no file count) and 1 new folder (sub).
            Assert.Equal(new[] { 2, 1, 1, 1, 1, 1 }, new[] { cWin.Count("コピーファイル数"), cWin.Count("上書きファイル数"), cWin.Count("スキップファイル数"),
                cWin.Count("削除ファイル数"), cWin.Count("削除ディレクトリ数"), cWin.Count("新規作成ディレクトリ数") });
        }

        [Fact]
        public void Method1MirrorsTheSourceTree()
        {
            using (TempDir cDir = new TempDir())
            {
                MakeMirrorCase(cDir, "dst");
                using (MainWindow cWin = new MainWindow(MainWindow.Sets(cDir.Sub("src"), cDir.Sub("dst"), cDir.Sub("src"), cDir.Sub("top"))))
                {
                    // Answering No to the method-1 question must leave everything untouched:
                    // gone.txt stays, and the program-end action chosen just before must not close
                    // the form.
                    cWin.Answer = DialogResult.No;
                    cWin.Check("checkAfterCopy", true);
                    cWin.Check("radioAfterCopyProgramEnd", true);
                    cWin.Click("btnStart");
                    Assert.Contains("コピー方法１が選択されていますが、よろしいですか？", cWin.Messages);
                    Assert.True(File.Exists(cDir.Sub("dst/gone.txt")));
                    Assert.False(cWin.Form.IsDisposed);
                    // The after-copy action is cleared before the real run, so the window the rest
                    // of the test uses is not expected to close.
                    cWin.Check("checkAfterCopy", false);

                    cWin.Answer = DialogResult.Yes;
                    cWin.Click("btnStart");
                    Assert.Equal(TempDir.Tree(cDir.Sub("src")), TempDir.Tree(cDir.Sub("dst")));
                    AssertMirrorCounts(cWin);
                    Assert.Contains("－－－－－－－－－－コピー終了", cWin.Status());

                    // Double-clicking row 2 switches to the second set, src to top; with
                    // subfolders off, only the three top-level files arrive.
                    cWin.DoubleClickRow(2);
                    cWin.Check("checkSubDir", false);
                    cWin.Click("btnStart");
                    Assert.Equal(new[] { "changed.txt=v2", "new.txt=n", "same.txt=s" }, TempDir.Tree(cDir.Sub("top")));

                    // Inside the source, in other letter case, or a parent of it.
                    foreach (string szTo in new[] { cDir.Sub("src") + "\\inner", cDir.Sub("SRC/inner"), cDir.Path })
                    {
                        cWin.Messages.Clear();
                        cWin.Type("txtTo", szTo);
                        cWin.Click("btnStart");
                        Assert.Equal(new[] { "ディレクトリが重なっています。コピーできません。" }, cWin.Messages.ToArray());
                    }
                    Assert.False(Directory.Exists(cDir.Sub("src/inner")));
                    Assert.Equal(new[] { "changed.txt=v2", "new.txt=n", "same.txt=s", "sub/", "sub/deep.txt=d" }, TempDir.Tree(cDir.Sub("src")));
                }
            }
        }

        [Fact]
        public void NewerOnlyAndSizeDifferenceDecideOverwrites()
        {
            using (TempDir cDir = new TempDir())
            {
                Time(cDir.Write(@"src/older.txt", "aa"), T0);
                Time(cDir.Write(@"dst/older.txt", "bbb"), T0.AddMinutes(5));
                Time(cDir.Write(@"src/size.txt", "long"), T0);
                Time(cDir.Write(@"dst/size.txt", "s"), T0.AddSeconds(1));
                using (MainWindow cWin = new MainWindow(MainWindow.Sets(cDir.Sub("src"), cDir.Sub("dst"))))
                {
                    // Each destination file is newer than its source (by 5 minutes and by 1
                    // second), so with size difference off both are skipped.
                    cWin.Check("checkCopySizeDifference", false);
                    cWin.Click("btnStart");
                    Assert.Equal(new[] { "older.txt=bbb", "size.txt=s" }, TempDir.Tree(cDir.Sub("dst")));
                    Assert.Equal(2, cWin.Count("スキップファイル数"));

                    // Size difference counts at the same time only: the older source stays out.
                    cWin.Check("checkCopySizeDifference", true);
                    cWin.Click("btnStart");
                    Assert.Equal(new[] { "older.txt=bbb", "size.txt=long" }, TempDir.Tree(cDir.Sub("dst")));
                    cWin.Check("radioUseCopyMethod2", true);
                    cWin.Click("btnStart");
                    Assert.Equal(new[] { "older.txt=bbb", "size.txt=long" }, TempDir.Tree(cDir.Sub("dst")));

                    // With only-newer off, every existing file is overwritten whatever its time,
                    // so older.txt takes the older source text and both files count as overwrites.
                    cWin.Check("checkCopyUpdateFile", false);
                    cWin.Click("btnStart");
                    Assert.Equal(new[] { "older.txt=aa", "size.txt=long" }, TempDir.Tree(cDir.Sub("dst")));
                    Assert.Equal(2, cWin.Count("上書きファイル数"));
                }
            }
        }

        [Fact]
        public void Method2GivesTheSameTreeAndTestModeChangesNothing()
        {
            using (TempDir cDir = new TempDir())
            {
                MakeMirrorCase(cDir, "dst1");
                MakeMirrorCase(cDir, "dst2");
                using (MainWindow cWin = new MainWindow(MainWindow.Sets(cDir.Sub("src"), cDir.Sub("dst1"), cDir.Sub("src"), cDir.Sub("dst2"))))
                {
                    cWin.Click("btnStart");
                    Assert.Equal(TempDir.Tree(cDir.Sub("src")), TempDir.Tree(cDir.Sub("dst1")));

                    cWin.DoubleClickRow(2);
                    cWin.Check("radioUseCopyMethod2", true);
                    // Test mode must report the same counts as a real mirror while changing
                    // nothing. The later real run into dst2 confirms this with equal counts and a
                    // tree equal to dst1.
                    cWin.Check("checkTestMode", true);
                    string[] aszBefore = TempDir.Tree(cDir.Sub("dst2"));
                    cWin.Click("btnStart");
                    Assert.Contains("コピー方法２が選択されていますが、よろしいですか？", cWin.Messages);
                    Assert.Equal(aszBefore, TempDir.Tree(cDir.Sub("dst2")));
                    AssertMirrorCounts(cWin);

                    cWin.Check("checkTestMode", false);
                    cWin.Click("btnStart");
                    Assert.Equal(TempDir.Tree(cDir.Sub("dst1")), TempDir.Tree(cDir.Sub("dst2")));
                    AssertMirrorCounts(cWin);
                }
            }
        }

        [Fact]
        public void VerifiesIgnoresErrorsAndKeepsAttributes()
        {
            using (TempDir cDir = new TempDir())
            {
                cDir.Write(@"src/a.txt", "a");
                File.SetAttributes(cDir.Write(@"src/b_ro.txt", "b"), FileAttributes.ReadOnly);
                cDir.Write(@"src/c_locked.txt", "c");
                cDir.Write(@"src/d.txt", "d");
                // The exclusive FileShare.None handle keeps c_locked.txt from being read, which
                // yields one error file. The expected trees assume the files are handled in the
                // name order a, b, c, d.
                using (FileStream fsLock = new FileStream(cDir.Sub("src/c_locked.txt"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                using (MainWindow cWin = new MainWindow(MainWindow.Sets(cDir.Sub("src"), cDir.Sub("dst1"), cDir.Sub("src"), cDir.Sub("dst2"))))
                {
                    // With checkNoChangeAttrib off, the copy is expected to keep the read-only
                    // attribute. With error files ignored, the run goes on past c_locked.txt to
                    // d.txt.
                    cWin.Check("checkNoChangeAttrib", false);
                    cWin.Click("btnStart");
                    Assert.Equal(new[] { "a.txt=a", "b_ro.txt=b", "d.txt=d" }, TempDir.Tree(cDir.Sub("dst1")));
                    Assert.True((File.GetAttributes(cDir.Sub("dst1/b_ro.txt")) & FileAttributes.ReadOnly) != 0);
                    Assert.Equal(1, cWin.Count("エラーファイル数"));
                    Assert.DoesNotContain("Verifyエラー", cWin.Status());

                    cWin.DoubleClickRow(2);
                    cWin.Check("checkNoChangeAttrib", true);
                    // Here the attribute is expected to be cleared, and the first error stops the
                    // run. d.txt, which comes after c_locked.txt, is never copied, and the status
                    // shows コピー中止.
                    cWin.Check("checkIgnoreErrorFile", false);
                    cWin.Click("btnStart");
                    Assert.Equal(new[] { "a.txt=a", "b_ro.txt=b" }, TempDir.Tree(cDir.Sub("dst2")));
                    Assert.True((File.GetAttributes(cDir.Sub("dst2/b_ro.txt")) & FileAttributes.ReadOnly) == 0);
                    Assert.Contains("－－－－－－－－－－コピー中止", cWin.Status());
                }
            }
        }

        [Fact]
        public void TrashBoxUnderTheDestinationKeepsWhatIsReplaced()
        {
            using (TempDir cDir = new TempDir())
            {
                Time(cDir.Write(@"src/keep.txt", "v2"), T0.AddMinutes(10));
                Time(cDir.Write(@"dst/keep.txt", "v1"), T0);
                cDir.Write(@"dst/gone.txt", "g");
                cDir.Write(@"plain/gone.txt", "g");
                using (MainWindow cWin = new MainWindow(MainWindow.Sets(cDir.Sub("src"), cDir.Sub("dst"), cDir.Sub("src"), cDir.Sub("plain"))))
                {
                    // What the mirror replaces or deletes is expected to move into dst/TrashBox,
                    // so the old keep.txt (v1) and gone.txt survive there.
                    cWin.Check("radioTrashBoxUnderTo", true);
                    cWin.Type("txtTrashBoxName", "TrashBox");
                    cWin.Click("btnStart");
                    Assert.Equal(new[] { "TrashBox/", "TrashBox/gone.txt=g", "TrashBox/keep.txt=v1", "keep.txt=v2" }, TempDir.Tree(cDir.Sub("dst")));

                    // A second replacement must overwrite TrashBox/keep.txt with v2 without an
                    // error. TrashBox itself must be kept even though src has no such folder.
                    Time(cDir.Write(@"src/keep.txt", "v3"), T0.AddMinutes(20));
                    cWin.Click("btnStart");
                    Assert.Equal(new[] { "TrashBox/", "TrashBox/gone.txt=g", "TrashBox/keep.txt=v2", "keep.txt=v3" }, TempDir.Tree(cDir.Sub("dst")));
                    Assert.Equal(0, cWin.Count("エラーファイル数"));

                    cWin.DoubleClickRow(2);
                    cWin.Check("radioTrashBoxNonUse", true);
                    cWin.Click("btnStart");
                    Assert.Equal(new[] { "keep.txt=v3" }, TempDir.Tree(cDir.Sub("plain")));
                }
            }
        }

        [Fact]
        public void WildcardsAndExclusionsKeepNamesOut()
        {
            using (TempDir cDir = new TempDir())
            {
                foreach (string szFile in new[] { "a.txt", "a.txt.bak", "b.doc", "secret.txt", "skip/x.txt", "skipped/z.txt", "keep/y.txt" })
                {
                    cDir.Write("src/" + szFile, "x");
                }
                CCopySetFile cSets = MainWindow.Sets(cDir.Sub("src"), cDir.Sub("dst"));
                // Only *.txt names pass, so a.txt.bak and b.doc stay out. The first exclusion is
                // expected to drop the skip folder but keep skipped, and the second drops
                // secret.txt.
                cSets.CopySet[0].AddWildCard("*.txt");
                cSets.CopySet[0].AddExclusionList(new tyExclusion(true, "skip"));
                cSets.CopySet[0].AddExclusionList(new tyExclusion(false, "secret*"));
                using (MainWindow cWin = new MainWindow(cSets))
                {
                    cWin.Click("btnStart");
                    Assert.Equal(new[] { "a.txt=x", "keep/", "keep/y.txt=x", "skipped/", "skipped/z.txt=x" }, TempDir.Tree(cDir.Sub("dst")));
                }
            }
        }

        [Fact]
        public void PauseResumeAndStopDuringACopy()
        {
            using (TempDir cDir = new TempDir())
            {
                Directory.CreateDirectory(cDir.Sub("src"));
                // A 32 MiB file with CopyBufferSize 256 keeps the copy busy while the timer acts
                // in the middle of the file. a_big sorts before b.txt, so it is handled first.
                File.WriteAllBytes(cDir.Sub("src/a_big.bin"), new byte[32 * 1024 * 1024]);
                cDir.Write(@"src/b.txt", "b");
                CCopySetFile cSets = MainWindow.Sets(cDir.Sub("src"), cDir.Sub("dst"));
                cSets.CopyBufferSize = 256;
                using (MainWindow cWin = new MainWindow(cSets))
                using (Timer tmUser = new Timer())
                {
                    int iStep = 0;
                    bool blPausedSeen = false;
                    bool blResumed = false;
                    long lPausedSize = -1;
                    tmUser.Interval = 30;
                    // Ticks run on the UI thread while cWin.Click waits for the run. They do
                    // nothing until copying has begun and dst/a_big.bin exists, and iStep advances
                    // only on ticks that pass that check.
                    tmUser.Tick += delegate
                    {
                        if (!cWin.Get<bool>("m_blRunningCopy") || !File.Exists(cDir.Sub("dst/a_big.bin")))
                        {
                            return;
                        }
                        frmCopying frmProgress = cWin.Get<frmCopying>("m_frmCopying");
                        long lSize = new FileInfo(cDir.Sub("dst/a_big.bin")).Length;
                        // Step 0 clicks btnStart mid-run, which the test expects to pause the
                        // copy, and step 1 records the size. Steps 2 and 3 let time pass. Step 4
                        // checks that the size is unchanged and the pause flag is set, then
                        // resumes with btnPause. Step 5 checks that the file grew, then stops with
                        // btnStop.
                        switch (iStep++)
                        {
                            case 0:
                                cWin.Get<Button>("btnStart").PerformClick();
                                break;
                            case 1:
                                lPausedSize = lSize;
                                break;
                            case 4:
                                blPausedSeen = cWin.Get<bool>("m_blPauseCopy") && (lSize == lPausedSize);
                                MainWindow.Field<Button>(frmProgress, "btnPause").PerformClick();
                                break;
                            case 5:
                                blResumed = !cWin.Get<bool>("m_blPauseCopy") && (lSize > lPausedSize);
                                MainWindow.Field<Button>(frmProgress, "btnStop").PerformClick();
                                break;
                        }
                    };
                    tmUser.Start();
                    cWin.Click("btnStart");
                    tmUser.Stop();

                    Assert.True(blPausedSeen);
                    Assert.True(blResumed);
                    Assert.Contains("中止しました", cWin.Status());
                    Assert.Contains("－－－－－－－－－－コピー中止", cWin.Status());
                    // Stopping is expected to leave dst with no files, not even the partly copied
                    // a_big.bin, and to restore btnStart's 開始 caption.
                    Assert.Empty(TempDir.Tree(cDir.Sub("dst")));
                    Assert.Equal("開始", cWin.Text("btnStart"));
                }
            }
        }

        [Fact]
        public void MultiSelectRunsTheSelectedSets()
        {
            using (TempDir cDir = new TempDir())
            {
                cDir.Write(@"src/a.txt", "a");
                using (MainWindow cWin = new MainWindow(MainWindow.Sets(cDir.Sub("src"), cDir.Sub("d1"), cDir.Sub("src"), cDir.Sub("d2"), cDir.Sub("src"), cDir.Sub("d3"))))
                {
                    // Double-clicking rows 1 and 3 with multi-select on selects those two sets.
                    // The second run finds both copies current, so it gives 0 copies and 2 skips.
                    cWin.Check("checkEnableMultiSelect", true);
                    cWin.DoubleClickRow(1);
                    cWin.DoubleClickRow(3);
                    for (int iRun = 0; iRun < 2; iRun++)
                    {
                        cWin.Click("btnStart");
                        Assert.Equal(iRun == 0 ? 2 : 0, cWin.Count("コピーファイル数"));
                        Assert.Equal(iRun == 0 ? 0 : 2, cWin.Count("スキップファイル数"));
                    }
                    Assert.True(File.Exists(cDir.Sub("d1/a.txt")));
                    Assert.False(Directory.Exists(cDir.Sub("d2")));
                    Assert.True(File.Exists(cDir.Sub("d3/a.txt")));
                    // The status is expected to name the third set's keyword in brackets, and only
                    // sets 1 and 3 get a LastUpdate.
                    Assert.Contains("[k3]", cWin.Status());
                    CCopySet[] acSet = cWin.ReadSetFile().CopySet;
                    Assert.Equal(new[] { true, false, true }, Array.ConvertAll(acSet, cSet => cSet.LastUpdate.Length > 0));
                }
            }
        }

        [Fact]
        public void LogFileHoldsTheRunsLines()
        {
            using (TempDir cDir = new TempDir())
            {
                cDir.Write(@"src/a.txt", "a");
                string szLog;
                using (MainWindow cWin = new MainWindow(MainWindow.Sets(cDir.Sub("src"), cDir.Sub("dst"))))
                {
                    cWin.Check("checkWriteLogFile", true);
                    cWin.Click("btnStart");
                    szLog = cWin.Dir.Sub("Log" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                    // The log is read only after the form is closed and disposed. Each expected
                    // text follows a ']', so the check does not depend on the line's bracketed
                    // prefix.
                    cWin.Form.Close();
                    cWin.Form.Dispose();
                    string szText = File.ReadAllText(szLog);
                    Assert.Contains("]コピー開始します [", szText);
                    Assert.Contains("]新規：" + cDir.Sub("src") + "\\a.txt", szText);
                    Assert.Contains("]コピーファイル数 = 1 個", szText);
                }
            }
        }
    }
}
