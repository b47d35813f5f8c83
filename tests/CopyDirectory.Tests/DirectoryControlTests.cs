/*
 * Exercises the folder tree, file list, drive combo and folder-selection dialog against real temp
 * folders and the machine's drives. Private controls such as the tree's TreeView and the dialog's
 * OK button are fetched by reflection, so these tests depend on those field names. The dialog test
 * calls Form.OnActivated by reflection to run the activation handling without a message loop, and
 * it passes paths in the drive-name form that ControlPath builds.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using nsSELTALIADirectoryControl;
using Xunit;

namespace CopyDirectory.Tests
{
    public class DirectoryControlTests
    {
        private static T Field<T>(object objOwner, string szName)
        {
            // GetField returns null when no field has that name, so a renamed field shows up as a
            // NullReferenceException here.
            return (T)objOwner.GetType().GetField(szName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objOwner);
        }

        /// <summary>
        /// The controls take a path as the drive name, without its trailing backslash, followed by
        /// backslash-separated folders: C:\Data\Sub, and here /\tmp\Sub.
        /// </summary>
        private static string ControlPath(string szPath)
        {
            string szRoot = Path.GetPathRoot(szPath);
            // For C:\Data\Sub, GetPathRoot gives C:\, which is cut to C:, and the remainder
            // Data\Sub is appended after a backslash. Any forward slashes in the remainder become
            // backslashes.
            return nsZenroVex.LIBFile.CutFilenameEndBackSlash(szRoot) + "\\" + szPath.Substring(szRoot.Length).Replace('/', '\\');
        }

        [Fact]
        public void TreeShowsSubfoldersAndSelectsOne()
        {
            using (TempDir cDir = new TempDir())
            {
                Directory.CreateDirectory(cDir.Sub("alpha"));
                Directory.CreateDirectory(Path.Combine(cDir.Sub("beta"), "inner"));
                // The temp folder is the tree's root, so its single top node has exactly the two
                // direct subfolders as children; inner sits one level lower.
                SELTALIATreeDirectory cTree = new SELTALIATreeDirectory(cDir.Path);
                TreeView tvData = Field<TreeView>(cTree, "treeData");
                Assert.Single(tvData.Nodes);
                string[] aszNode = { tvData.Nodes[0].Nodes[0].Text, tvData.Nodes[0].Nodes[1].Text };
                // Sorted because the order of the nodes is not part of what is checked.
                Array.Sort(aszNode);
                Assert.Equal(new[] { "alpha", "beta" }, aszNode);

                int iExpanded = 0;
                // Counts expansions so that the test can require at least one when a nested folder
                // is selected.
                cTree.AfterExpandEvent += delegate { iExpanded++; };
                Assert.True(cTree.SetSelectDirectory(cDir.Path + "\\beta\\inner"));
                Assert.Equal("inner", cTree.SelectedDirectory);
                Assert.Equal(Path.Combine(cDir.Sub("beta"), "inner"), cTree.SelectedDirectoryFull);
                Assert.True(iExpanded > 0);

                // Selecting the root itself must also succeed and report the root path unchanged.
                Assert.True(cTree.SetSelectDirectory(cDir.Path));
                Assert.Equal(cDir.Path, cTree.SelectedDirectoryFull);
            }
        }

        [Fact]
        public void ListFileListsTheFilesOfAFolder()
        {
            using (TempDir cDir = new TempDir())
            {
                cDir.Write("a.txt", "1");
                cDir.Write("b.log", "22");
                Directory.CreateDirectory(cDir.Sub("sub"));
                SELTALIAListFile cList = new SELTALIAListFile();
                cList.SearchPattern = "*.txt";
                // The pattern keeps a.txt and leaves out b.log and the folder sub.
                Assert.True(cList.SetListFiles(cDir.Path));
                Assert.Equal(new[] { "a.txt" }, cList.Filename);
                // a.txt was written with the single character 1, so its length is expected to be
                // 1.
                Assert.Equal(1, cList.FileInfo[0].Length);
                // A folder that does not exist returns false and sets Filename to null instead of
                // keeping the previous list.
                Assert.False(cList.SetListFiles(cDir.Sub("none")));
                Assert.Null(cList.Filename);
            }
        }

        [Fact]
        public void ComboListsDrivesAndTheNetworkComputer()
        {
            SELTALIAComboDrive cCombo = new SELTALIAComboDrive();
            // The combo must list exactly the logical drives, in the same order.
            Assert.Equal(Directory.GetLogicalDrives(), cCombo.DriveNames);
            Assert.True(cCombo.SetSelectDrive(cCombo.DriveNames[0]));
            Assert.Equal(cCombo.DriveNames[0], cCombo.SelectedDriveName);

            cCombo.SetListAll(SELTALIAComboDrive.eListMode.OnlyNetwork);
            Assert.Equal(new[] { @"\\" + Environment.MachineName }, cCombo.DriveNames);
            // A share path under the listed computer selects that computer's entry, which is the
            // only one, index 0.
            Assert.True(cCombo.SetSelectDrive(@"\\" + Environment.MachineName + @"\share"));
            Assert.Equal(0, cCombo.SelectedIndex);
        }

        [Fact]
        public void DialogHandsBackTheSelectedDirectory()
        {
            using (TempDir cDir = new TempDir())
            {
                string szWanted = Path.Combine(cDir.Sub("pick"), "me");
                Directory.CreateDirectory(szWanted);
                using (FrmSelectDirectory frmDialog = new FrmSelectDirectory())
                {
                    // Fetched once because activation is simulated twice: once after Show and once
                    // after browsing.
                    MethodInfo cActivated = typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance);
                    frmDialog.InitDirectory = ControlPath(cDir.Sub("pick"));
                    frmDialog.Show();
                    cActivated.Invoke(frmDialog, new object[] { EventArgs.Empty });
                    // After activation, the dialog reports InitDirectory as an ordinary path.
                    Assert.Equal(cDir.Sub("pick"), frmDialog.SelectDirectory);
                    Assert.True(frmDialog.SetSelectDirectory(ControlPath(szWanted)));
                    // Coming back to the dialog keeps the folder browsed to.
                    cActivated.Invoke(frmDialog, new object[] { EventArgs.Empty });
                    Assert.Equal(szWanted, frmDialog.SelectDirectory);
                    // Pressing the private OK button must leave DialogResult set to OK.
                    Field<Button>(frmDialog, "btnOK").PerformClick();
                    Assert.Equal(DialogResult.OK, frmDialog.DialogResult);
                }
            }
        }
    }
}
