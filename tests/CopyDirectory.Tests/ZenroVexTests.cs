/*
 * Covers the nsZenroVex log writer, the ordering of directory entries, and the path checks in
 * LIBFile. The log test adds lines, waits for the background worker to empty its queue, closes the
 * log, then reads the file. After Close, lines are added from four threads and counted in the
 * queue, where nothing drains them any more. The entry tests sort and search by the path below the
 * root. The LIBFile tests feed accepted and refused names, where an empty return means accepted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using nsZenroVex;
using Xunit;

namespace CopyDirectory.Tests
{
    public class ZenroVexTests
    {
        [Fact]
        public void LogFileWritesDatedFileAndCloseEndsItsThread()
        {
            using (TempDir cDir = new TempDir())
            {
                CLogFile cLog = new CLogFile();
                cLog.Path = cDir.Sub("log");
                cLog.Filename = "20261213";
                // The first line gets a bracketed timestamp prefix. The second, added through the
                // string overload, is written bare.
                cLog.Add("一行目", true, false, true);
                cLog.Add("二行目", "", false, true);
                // The file name is Log plus Filename plus .log, inside Path.
                string szFile = Path.Combine(cLog.Path, "Log20261213.log");
                // Waits on the queue, not the file: a read while the worker writes makes its write fail.
                for (int i = 0; i < 500 && cLog.LogQueue.Count > 0; i++)
                {
                    // At most 500 sleeps of 10 ms, about 5 seconds.
                    Thread.Sleep(10);
                }
                // The worker thread is private, so it is read by reflection. As a background
                // thread, it cannot keep the process alive.
                Thread tWorker = (Thread)typeof(CLogFile).GetField("m_tProcessLog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cLog);
                Assert.True(tWorker.IsBackground);
                cLog.Close();

                string[] aszLine = File.ReadAllLines(szFile);
                Assert.Matches(@"^\[\d{4}/\d\d/\d\d \d\d:\d\d:\d\d\]一行目$", aszLine[0]);
                Assert.Equal("二行目", aszLine[1]);
                Assert.False(tWorker.IsAlive);

                // Lines added on several threads at once are all kept.
                System.Threading.Tasks.Parallel.For(0, 4, i =>
                {
                    for (int j = 0; j < 20000; j++)
                    {
                        cLog.Add("x", false, false, false);
                    }
                });
                // Four threads times 20000 lines each, so a count of 80000 means no line was lost.
                Assert.Equal(80000, cLog.LogQueue.Count);
            }
        }

        /// <summary>
        /// Builds an entry whose FullPath is the root plus the relative path, so tests can vary the
        /// root while keeping FullPathWithoutRoot.
        /// </summary>
        private static CDirectoryFileInfo Entry(string szRoot, string szRelative)
        {
            CDirectoryFileInfo cInfo = new CDirectoryFileInfo();
            cInfo.RootDir = szRoot;
            cInfo.FullPath = szRoot + szRelative;
            cInfo.FullPathWithoutRoot = szRelative;
            return cInfo;
        }

        [Fact]
        public void DirectoryFileInfoSortsAndSearchesByPathWithoutRoot()
        {
            List<CDirectoryFileInfo> acList = new List<CDirectoryFileInfo>();
            acList.Add(Entry(@"C:\src", @"\b.txt"));
            acList.Add(Entry(@"C:\src", @"\a\c.txt"));
            acList.Add(Entry(@"C:\src", @"\a"));
            acList.Sort();
            Assert.Equal(new[] { @"\a", @"\a\c.txt", @"\b.txt" }, acList.ConvertAll(c => c.FullPathWithoutRoot).ToArray());

            // A different root still finds index 1, so comparison ignores RootDir. A miss gives a
            // negative number, as List.BinarySearch does.
            Assert.Equal(1, acList.BinarySearch(Entry(@"D:\dest", @"\a\c.txt")));
            Assert.True(acList.BinarySearch(Entry(@"D:\dest", @"\z.txt")) < 0);

            Assert.False(new CDirectoryFileInfo().GetDirectoryFileInfo("", false));
        }

        [Fact]
        public void LIBFileAcceptsUsableNamesAndRefusesOthers()
        {
            // Drive, UNC and forward-slash paths pass. An empty path, a wildcard, and a colon past
            // the drive letter fail.
            Assert.Equal("", LIBFile.CheckDirectoryname(@"C:\Data\Sub"));
            Assert.Equal("", LIBFile.CheckDirectoryname(@"\\server\share"));
            Assert.Equal("", LIBFile.CheckDirectoryname("/tmp/data"));
            Assert.NotEqual("", LIBFile.CheckDirectoryname(""));
            Assert.NotEqual("", LIBFile.CheckDirectoryname(@"C:\Da*ta"));
            Assert.NotEqual("", LIBFile.CheckDirectoryname(@"C:\a:b"));

            // A file name may not hold a backslash or ?, but an empty name passes.
            Assert.Equal("", LIBFile.CheckFilenameString("TrashBox"));
            Assert.NotEqual("", LIBFile.CheckFilenameString(@"Trash\Box"));
            Assert.NotEqual("", LIBFile.CheckFilenameString("a?b"));
            Assert.Equal("", LIBFile.CheckFilenameString(""));

            // Every trailing backslash is removed, even the one after a drive letter.
            Assert.Equal(@"C:\Data", LIBFile.CutFilenameEndBackSlash(@"C:\Data\\"));
            Assert.Equal("C:", LIBFile.CutFilenameEndBackSlash(@"C:\"));
        }
    }
}
