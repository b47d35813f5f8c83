/*
 * Runs the built CopyDirectory.exe under mono in a folder of its own and checks what its switches
 * do. /A with /C runs the sets from a file, /K narrows them to a keyword, /M and /Q shape the log,
 * and /S picks the action after copying. Program prepares the folder and runs the process, and
 * MakeSets builds the shared three-set case in a second temporary folder. Each test then asserts
 * on the copied trees, the rewritten set file, the log or the console output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using nsCCopySet;
using nsSDJINIFile;
using Xunit;

namespace CopyDirectory.Tests
{
    /// <summary>
    /// Runs CopyDirectory.exe as a user runs it, from a folder of its own that holds its
    /// CopyDir_System.ini, its log and the copy-set file given with /C.
    /// </summary>
    public class CommandLineTests
    {
        /// <summary>
        /// Dispose removes the folder through TempDir, so every test wraps Program in using. Output
        /// keeps gathering lines across several Run calls on one instance.
        /// </summary>
        private sealed class Program : IDisposable
        {
            public readonly TempDir Dir = new TempDir();
            public readonly StringBuilder Output = new StringBuilder();

            public Program(CCopySetFile cSets, bool blWriteLogFile)
            {
                foreach (string szFile in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                {
                    if (szFile.EndsWith(".dll") || szFile.EndsWith(".exe") || szFile.EndsWith(".config"))
                    {
                        File.Copy(szFile, Path.Combine(Dir.Path, Path.GetFileName(szFile)));
                    }
                }
                Assert.True(cSets.WriteCopySetFile(Dir.Sub("sets.ini")));
                INIFile cSystem = new INIFile();
                // The INI name comes from frmMain.SYSTEMINIFILE so that the test and the program
                // agree on it. Only SYSTEM/WriteLogFile is written, as bool.ToString gives it.
                cSystem.InitData(Dir.Sub(frmMain.SYSTEMINIFILE));
                cSystem.WritePrivateProfileString("SYSTEM", "WriteLogFile", blWriteLogFile.ToString());
                Assert.True(cSystem.WriteINIFile());
            }

            public string Log
            {
                get { return File.ReadAllText(Dir.Sub("Log" + DateTime.Now.ToString("yyyyMMdd") + ".log")); }
            }

            /// <summary>
            /// Runs the program; true when it ended by itself before the timeout, or, with
            /// szUntil, when its output showed that text (the program is then ended).
            /// </summary>
            public bool Run(string szUntil, params string[] aszArgs)
            {
                // The arguments are joined with single spaces and are not quoted, so none may
                // contain a space; only the exe path is quoted.
                ProcessStartInfo cStart = new ProcessStartInfo("mono", "\"" + Dir.Sub("CopyDirectory.exe") + "\" " + string.Join(" ", aszArgs));
                cStart.UseShellExecute = false;
                cStart.RedirectStandardOutput = true;
                // Deleting today's log first means Log and the existence check see only what this
                // run wrote. File.Delete does not fail when the file is missing.
                File.Delete(Dir.Sub("Log" + DateTime.Now.ToString("yyyyMMdd") + ".log"));
                using (Process cProcess = Process.Start(cStart))
                {
                    // Lines arrive on another thread, so both the handler and the polling loop
                    // lock Output.
                    cProcess.OutputDataReceived += (sender, e) => { lock (Output) { Output.AppendLine(e.Data); } };
                    cProcess.BeginOutputReadLine();
                    // The loop polls at most 600 times with a 100 ms wait each, about a minute in
                    // all. If szUntil is given but the process exits before the text is seen, the
                    // result is false.
                    for (int i = 0; i < 600; i++)
                    {
                        lock (Output)
                        {
                            if (szUntil != null && Output.ToString().Contains(szUntil))
                            {
                                cProcess.Kill();
                                return true;
                            }
                        }
                        if (cProcess.WaitForExit(100))
                        {
                            return szUntil == null;
                        }
                    }
                    cProcess.Kill();
                    return false;
                }
            }

            public void Dispose()
            {
                Dir.Dispose();
            }
        }

        /// <summary>
        /// Three sets from src (a.txt, sub/b.txt) to d1, d2 and d3, keywords k1, k2, k2; 1 and 2 selected.
        /// </summary>
        private static CCopySetFile MakeSets(TempDir cData)
        {
            cData.Write(@"src/a.txt", "a");
            cData.Write(@"src/sub/b.txt", "b");
            CCopySetFile cSets = MainWindow.Sets(cData.Sub("src"), cData.Sub("d1"), cData.Sub("src"), cData.Sub("d2"), cData.Sub("src"), cData.Sub("d3"));
            // CopySet is zero-based, so index 2 is the third set; it is moved to keyword k2 so
            // that /Kk2 matches two sets.
            cSets.CopySet[2].Keyword = "k2";
            // The test expects 1 and 2 to mean CopySet[0] and CopySet[1], because d1 and d2 get
            // filled while d3 stays absent.
            cSets.AddSelected(1);
            cSets.AddSelected(2);
            return cSets;
        }

        [Fact]
        public void AutoRunCopiesTheSelectedSetsAndEnds()
        {
            using (TempDir cData = new TempDir())
            using (Program cProgram = new Program(MakeSets(cData), false))
            {
                Assert.True(cProgram.Run(null, "/A", "/Csets.ini"));
                Assert.Equal(new[] { "a.txt=a", "sub/", "sub/b.txt=b" }, TempDir.Tree(cData.Sub("d1")));
                Assert.Equal(TempDir.Tree(cData.Sub("d1")), TempDir.Tree(cData.Sub("d2")));
                Assert.False(Directory.Exists(cData.Sub("d3")));
                CCopySetFile cRead = new CCopySetFile();
                Assert.True(cRead.ReadCopySetFile(cProgram.Dir.Sub("sets.ini")));
                // Each set that ran should get a LastUpdate written back into the set file in the
                // program's folder, and the unselected third set should not.
                Assert.NotEqual("", cRead.CopySet[0].LastUpdate);
                Assert.Equal("", cRead.CopySet[2].LastUpdate);
            }
        }

        [Fact]
        public void KeywordRunsTheSetsWithThatKeyword()
        {
            using (TempDir cData = new TempDir())
            using (Program cProgram = new Program(MakeSets(cData), false))
            {
                // /Kk2 is expected to override the selection: selected set 1 has k1 and is
                // skipped, while unselected set 3 runs because it shares k2.
                Assert.True(cProgram.Run(null, "/A", "/Csets.ini", "/Kk2"));
                Assert.False(Directory.Exists(cData.Sub("d1")));
                Assert.True(File.Exists(cData.Sub("d2/sub/b.txt")));
                Assert.True(File.Exists(cData.Sub("d3/sub/b.txt")));
            }
        }

        [Fact]
        public void MethodAndQuietModeShapeTheLog()
        {
            using (TempDir cData = new TempDir())
            using (Program cProgram = new Program(MakeSets(cData), true))
            {
                string szSubLine = "処理中「" + cData.Sub("src") + "\\sub」";
                Assert.True(cProgram.Run(null, "/A", "/Csets.ini", "/Kk1", "/M1"));
                Assert.Contains(szSubLine, cProgram.Log);
                Assert.True(cProgram.Run(null, "/A", "/Csets.ini", "/Kk1", "/M2"));
                Assert.DoesNotContain(szSubLine, cProgram.Log);
                Assert.Contains("コピー全て終了しました", cProgram.Log);

                Assert.True(cProgram.Run(null, "/A", "/Csets.ini", "/Kk2", "/Q1"));
                Assert.Contains("新規：" + cData.Sub("src") + "\\a.txt", cProgram.Log);
                // Keyword k2 runs sets 2 and 3, whose destinations are still empty, so 2 files
                // times 2 sets gives 4. /Q1 keeps the per-file 新規 lines but drops the 処理中 lines.
                Assert.Contains("コピーファイル数 = 4 個", cProgram.Log);
                Assert.DoesNotContain("処理中", cProgram.Log);
                Assert.True(cProgram.Run(null, "/A", "/Csets.ini", "/Kk2", "/Q2"));
                // Although the INI turns logging on, /Q2 is expected to write no log; because Run
                // deleted the file first, its absence shows this run wrote none.
                Assert.False(File.Exists(cProgram.Dir.Sub("Log" + DateTime.Now.ToString("yyyyMMdd") + ".log")));
            }
        }

        [Fact]
        public void AfterCopyActionReachesTheHostOrEndsTheProgram()
        {
            using (TempDir cData = new TempDir())
            using (Program cProgram = new Program(MakeSets(cData), false))
            {
                // The Win32Host ExitWindowsEx prints a line starting 'ExitWindowsEx(' and naming
                // the request. Run kills the program on that line, so the copy of set 1 must
                // already be done by then.
                Assert.True(cProgram.Run("ExitWindowsEx(", "/A", "/Csets.ini", "/Kk1", "/S1"));
                Assert.Contains("ExitWindowsEx(EWX_SHUTDOWN", cProgram.Output.ToString());
                Assert.True(File.Exists(cData.Sub("d1/a.txt")));

                // /S0 is expected to ask for no action, so the program ends by itself and Run with
                // null returns true.
                Assert.True(cProgram.Run(null, "/A", "/Csets.ini", "/Kk2", "/S0"));
                Assert.True(File.Exists(cData.Sub("d3/a.txt")));
            }
        }
    }
}
