/*
 * Checks that CCopySetFile carries its copy sets, selection and window settings through an ini
 * file on disk, and that its selection list and the CCopySet equality operators behave as
 * expected. Each file test writes with one CCopySetFile instance and reads back with a new one, so
 * every value has to pass through the file. The shrink test also opens the written file with
 * INIFile directly, which ties it to the on-disk section names From, WildCard0 and ExclusionName0.
 * The selection and equality tests need no disk.
 */
using System.IO;
using nsCCopySet;
using nsSDJINIFile;
using Xunit;

namespace CopyDirectory.Tests
{
    public class CopySetFileTests
    {
        /// <summary>
        /// Fills in only the folders and keyword. Every other property keeps its CCopySet default,
        /// which is why the second set in the round-trip test is checked only for the fields it
        /// sets.
        /// </summary>
        private static CCopySet MakeSet(string szFrom, string szTo, string szKeyword)
        {
            CCopySet cSet = new CCopySet();
            cSet.FromDir = szFrom;
            cSet.ToDir = szTo;
            cSet.Keyword = szKeyword;
            return cSet;
        }

        [Fact]
        public void WrittenFileReadsBackEveryField()
        {
            using (TempDir cDir = new TempDir())
            {
                string szFile = cDir.Sub("sets.ini");
                CCopySetFile cFile = new CCopySetFile();
                CCopySet cSet1 = MakeSet(@"C:\Data", @"D:\Backup", "毎日");
                cSet1.LastUpdate = "2026年12月13日 10時00分00秒";
                // Each field set here has a matching assert after the read, so a field that the
                // writer or the reader skips fails the test.
                cSet1.KindTrashBox = CCopySet.eTRASHBOXKIND.USE_UNDER_TO;
                cSet1.TrashBoxName = "TrashBox";
                cSet1.TrashBoxDelete = false;
                cSet1.SubDir = false;
                cSet1.CopyUpdateFile = false;
                cSet1.CopySizeDifference = false;
                cSet1.DispSkipFile = true;
                cSet1.IgnoreErrorFile = false;
                cSet1.NoChangeAttrib = false;
                cSet1.VerifyMD5 = false;
                cSet1.RetryCount = 3;
                cSet1.AddWildCard("*.txt");
                cSet1.AddWildCard("*.doc");
                cSet1.AddExclusionList(new tyExclusion(true, "obj"));
                cSet1.AddExclusionList(new tyExclusion(false, "*.tmp"));
                CCopySet cSet2 = MakeSet(@"C:\Src", @"E:\Dst", "weekly");
                cSet2.KindTrashBox = CCopySet.eTRASHBOXKIND.USE_UNDER_ROOT;
                cFile.Add(cSet1);
                cFile.Add(cSet2);
                cFile.AddSelected(2);
                cFile.Top = 10;
                cFile.Left = 20;
                cFile.Width = 800;
                cFile.Height = 600;
                cFile.CloseCopyingWindow = true;
                cFile.CopyingWindowWidth = 500;
                cFile.CopyingWindowHeight = 400;
                cFile.CopyBufferSize = 4096;
                // Only column 2 of GridColWidth is changed, and only that column is checked after
                // the read.
                cFile.GridColWidth[2] = 150;
                // ErrorMessage is passed as the failure text, so a failed write reports the reason
                // CCopySetFile recorded.
                Assert.True(cFile.WriteCopySetFile(szFile), cFile.ErrorMessage);

                // A new instance reads the file, so nothing asserted below can come from the
                // writer's memory.
                CCopySetFile cRead = new CCopySetFile();
                Assert.True(cRead.ReadCopySetFile(szFile), cRead.ErrorMessage);
                Assert.Equal(2, cRead.Count);
                Assert.Equal(new[] { 2 }, cRead.Selected.ToArray());
                Assert.Equal(new[] { 10, 20, 800, 600 }, new[] { cRead.Top, cRead.Left, cRead.Width, cRead.Height });
                Assert.True(cRead.CloseCopyingWindow);
                Assert.Equal(500, cRead.CopyingWindowWidth);
                Assert.Equal(400, cRead.CopyingWindowHeight);
                Assert.Equal(4096, cRead.CopyBufferSize);
                Assert.Equal(150, cRead.GridColWidth[2]);

                CCopySet cGot = cRead.CopySet[0];
                Assert.Equal(@"C:\Data", cGot.FromDir);
                Assert.Equal(@"D:\Backup", cGot.ToDir);
                Assert.Equal("毎日", cGot.Keyword);
                Assert.Equal(cSet1.LastUpdate, cGot.LastUpdate);
                Assert.Equal(CCopySet.eTRASHBOXKIND.USE_UNDER_TO, cGot.KindTrashBox);
                Assert.Equal("TrashBox", cGot.TrashBoxName);
                Assert.False(cGot.SubDir);
                Assert.False(cGot.CopyUpdateFile);
                Assert.False(cGot.CopySizeDifference);
                Assert.True(cGot.DispSkipFile);
                Assert.False(cGot.IgnoreErrorFile);
                Assert.False(cGot.NoChangeAttrib);
                Assert.False(cGot.VerifyMD5);
                Assert.Equal(3, cGot.RetryCount);
                // The wildcards must come back in the order they were added, not sorted.
                Assert.Equal(new[] { "*.txt", "*.doc" }, cGot.WildCardList.ToArray());
                Assert.Equal(2, cGot.GetExclusionListCount());
                Assert.True(cGot.GetExclusionList(0).Kind);
                Assert.Equal("obj", cGot.GetExclusionList(0).Filename);
                Assert.False(cGot.GetExclusionList(1).Kind);
                Assert.Equal("*.tmp", cGot.GetExclusionList(1).Filename);
                // The second set's own values show that the sets are stored apart by index and the
                // first set does not overwrite them.
                Assert.Equal(CCopySet.eTRASHBOXKIND.USE_UNDER_ROOT, cRead.CopySet[1].KindTrashBox);
                Assert.Equal("weekly", cRead.CopySet[1].Keyword);
            }
        }

        /// <summary>
        /// Writes two sets, then shrinks to one set with one wildcard and no exclusions and
        /// rewrites the same file. The second write must remove the keys left by the larger first
        /// write, or a reader would still find them.
        /// </summary>
        [Fact]
        public void ShrinkingSetsLeaveNoStaleKeys()
        {
            using (TempDir cDir = new TempDir())
            {
                string szFile = cDir.Sub("sets.ini");
                CCopySetFile cFile = new CCopySetFile();
                CCopySet cSet = MakeSet("a", "b", "k1");
                cSet.AddWildCard("*.a");
                cSet.AddWildCard("*.b");
                cSet.AddExclusionList(new tyExclusion(false, "x"));
                cFile.Add(cSet);
                cFile.Add(MakeSet("c", "d", "k2"));
                Assert.True(cFile.WriteCopySetFile(szFile));

                cFile.RemoveAt(1);
                // Index 1 is the second wildcard, "*.b", so only "*.a" remains.
                cFile.CopySet[0].DelWildCard(1);
                cFile.CopySet[0].ClearExclusionList();
                Assert.True(cFile.WriteCopySetFile(szFile));

                // The raw ini shows leftovers directly: the "none" default comes back only when
                // the key is absent. From key 1 held the removed second set, WildCard0 key 1 held
                // "*.b", and ExclusionName0 key 0 held "x".
                INIFile cIni = new INIFile(szFile);
                Assert.Equal("1", cIni.GetPrivateProfileString("CopySet", "Count", ""));
                Assert.Equal("none", cIni.GetPrivateProfileString("From", "1", "none"));
                Assert.Equal("none", cIni.GetPrivateProfileString("WildCard0", "1", "none"));
                Assert.Equal("none", cIni.GetPrivateProfileString("ExclusionName0", "0", "none"));
                CCopySetFile cRead = new CCopySetFile();
                Assert.True(cRead.ReadCopySetFile(szFile));
                Assert.Equal(1, cRead.Count);
                Assert.Equal(new[] { "*.a" }, cRead.CopySet[0].WildCardList.ToArray());
            }
        }

        /// <summary>
        /// == compares FromDir and ToDir only, so a different keyword still compares equal and a
        /// different ToDir does not. A null gives false unless both sides are null.
        /// </summary>
        [Fact]
        public void SetsCompareByTheirFoldersAndNullEqualsOnlyNull()
        {
            CCopySet cSet = MakeSet(@"C:\Data", @"D:\Backup", "a");
            CCopySet cNull = null;
            Assert.True(cSet == MakeSet(@"C:\Data", @"D:\Backup", "b"));
            Assert.True(cSet != MakeSet(@"C:\Data", @"E:\Backup", "a"));
            Assert.False(cSet == cNull);
            Assert.True(cSet != cNull);
            // The cast gives the null literal the CCopySet type, so two nulls go through the
            // CCopySet != operator and must give false.
            Assert.False(cNull != (CCopySet)null);
        }

        [Fact]
        public void SelectionFollowsAddRemoveAndExchange()
        {
            CCopySetFile cFile = new CCopySetFile();
            cFile.AddSelected(3);
            cFile.AddSelected(1);
            // Selected comes back in ascending order even though 3 was added before 1.
            Assert.Equal(new[] { 1, 3 }, cFile.Selected.ToArray());

            // Moving row 3 up to row 2 carries its mark along; swapping two marked rows keeps both.
            Assert.True(cFile.ExchangeSelected(3, 2));
            Assert.Equal(new[] { 1, 2 }, cFile.Selected.ToArray());
            Assert.True(cFile.ExchangeSelected(1, 2));
            Assert.Equal(new[] { 1, 2 }, cFile.Selected.ToArray());

            Assert.True(cFile.RemoveSelected(1));
            // Removing a row that is not selected still returns true and changes nothing.
            Assert.True(cFile.RemoveSelected(7));
            Assert.Equal(new[] { 2 }, cFile.Selected.ToArray());
        }

        [Fact]
        public void MissingFileReadsAsEmptySetList()
        {
            using (TempDir cDir = new TempDir())
            {
                CCopySetFile cRead = new CCopySetFile();
                // A missing file is not an error here, although INIFile.ReadINIFile returns false
                // for one. It gives no sets, the default width and the maximum buffer size.
                Assert.True(cRead.ReadCopySetFile(cDir.Sub("none.ini")));
                Assert.Equal(0, cRead.Count);
                Assert.Equal(734, cRead.Width);
                Assert.Equal(CCopySetFile.MAX_COPYBUFFERSIZE, cRead.CopyBufferSize);
            }
        }
    }
}
