/*
 * Drives the main form through a MainWindow helper that builds the form over a copy-set file and
 * looks up its controls by name, then checks both the screen and the files the form writes. Each
 * test starts from the sets given to MainWindow.Sets as from/to pairs. It acts through clicks,
 * typing, check boxes and direct handler calls, then reads the results back with ReadSetFile or
 * from the system INI in the helper's folder. Assertions made right after single actions show that
 * edits reach the set file as they happen, not only on close. Modal dialogs are steered through
 * Answer, OnDialog and WhileDialogs.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using nsCCopySet;
using nsSDJINIFile;
using Xunit;

namespace CopyDirectory.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartsFromTheSystemIniAndSavesOnClose()
        {
            // Two from/to pairs give two sets, with keywords k1 and k2 as the asserts below
            // expect.
            using (MainWindow cWin = new MainWindow(MainWindow.Sets("/a1", "/b1", "/a2", "/b2")))
            {
                Assert.Equal("CopyDirectory on .NET (Version 1.0.0.0)", cWin.Form.Text);
                C1FlexGrid cGrid = cWin.Get<C1FlexGrid>("gridCopySet");
                // Three rows are the header row plus the two sets, so set n sits on row n, with
                // the keyword in column 1 and the source folder in column 2.
                Assert.Equal(3, cGrid.Rows.Count);
                Assert.Equal("k2", cGrid[2, 1]);
                Assert.Equal("/a2", cGrid[2, 2]);
                // Before any row is chosen, the edit boxes show the first set.
                Assert.Equal("/a1", cWin.Text("txtFrom"));
                Assert.Equal("k1", cWin.Text("txtKeyword"));
                // The window bounds come from the copy-set file, and the width of 760 is checked
                // again in the saved file below.
                Assert.Equal(new Rectangle(30, 40, 760, 690), cWin.Form.Bounds);

                // Closing the form saves both files. The system INI gets the set file name and the
                // log option written as the text of a bool, and the set file keeps both sets and
                // the width.
                cWin.Check("checkWriteLogFile", true);
                cWin.Form.Close();

                INIFile cSystem = new INIFile(cWin.Dir.Sub(frmMain.SYSTEMINIFILE));
                Assert.Equal(cWin.SetFile, cSystem.GetPrivateProfileString("SYSTEM", "CopySetFilename", ""));
                Assert.Equal("True", cSystem.GetPrivateProfileString("SYSTEM", "WriteLogFile", ""));
                CCopySetFile cRead = new CCopySetFile();
                Assert.True(cRead.ReadCopySetFile(cWin.SetFile));
                Assert.Equal(2, cRead.Count);
                Assert.Equal(760, cRead.Width);
            }
        }
    
        [Fact]
        public void ReferLoadsAnotherFileButRefusesTheSystemIni()
        {
            // One set only, so the grid holds the header row and one row.
            using (MainWindow cWin = new MainWindow(MainWindow.Sets("/a1", "/b1")))
            {
                string szOther = cWin.Dir.Sub("other.ini");
                Assert.True(MainWindow.Sets("/x1", "/y1", "/x2", "/y2").WriteCopySetFile(szOther));
                C1FlexGrid cGrid = cWin.Get<C1FlexGrid>("gridCopySet");

                // The file dialog opens on the file the label names; answering OK takes it.
                cWin.Answer = DialogResult.OK;
                // With the label pointing at the system INI, the refer step picks that file. It is
                // refused with a message, and the grid keeps its single set.
                cWin.Get<Label>("lblCopySetFilename").Text = cWin.Dir.Sub(frmMain.SYSTEMINIFILE);
                cWin.Click("btnReferCopySet");
                Assert.Contains(cWin.Messages, szMessage => szMessage.StartsWith("システム情報ファイルは選択できません"));
                Assert.Equal(2, cGrid.Rows.Count);

                // A normal file is taken instead: its two sets fill the grid, the first fills the
                // boxes, and the system INI now names that file.
                cWin.Get<Label>("lblCopySetFilename").Text = szOther;
                cWin.Click("btnReferCopySet");
                Assert.Equal(3, cGrid.Rows.Count);
                Assert.Equal("/x1", cWin.Text("txtFrom"));
                INIFile cSystem = new INIFile(cWin.Dir.Sub(frmMain.SYSTEMINIFILE));
                Assert.Equal(szOther, cSystem.GetPrivateProfileString("SYSTEM", "CopySetFilename", ""));
            }
        }
    
        [Fact]
        public void EditsSetsAndWritesEveryChange()
        {
            using (MainWindow cWin = new MainWindow(MainWindow.Sets("/a1", "/b1")))
            {
                // Cleared before adding, so the new set is stored with this option off.
                cWin.Check("checkCopySizeDifference", false);
                cWin.Type("txtFrom", "/a2");
                cWin.Type("txtTo", "/b2");
                // The added set goes to the end and becomes the selected line, shown 1-based in
                // lblSelectLine.
                cWin.Click("btnAddCopySet");
                Assert.Equal(new[] { "/a1", "/a2" }, cWin.FromDirs());
                Assert.Equal("2", cWin.Text("lblSelectLine"));

                // The asterisk makes the destination invalid, so Add shows an error and the file
                // still holds two sets; refused edits are not written.
                cWin.Type("txtTo", "/b*2");
                cWin.Click("btnAddCopySet");
                Assert.Contains("異常です。コピー先ディレクトリ名が異常です", cWin.Messages);
                Assert.Equal(2, cWin.ReadSetFile().Count);

                cWin.Type("txtTo", "/b2");
                // The swap moves /b2 into the source box, and Replace then writes it over the
                // selected row 2.
                cWin.Click("btnChangeFromTo");
                Assert.Equal("/b2", cWin.Text("txtFrom"));
                cWin.Click("btnReplaceCopySet");
                Assert.Equal(new[] { "/a1", "/b2" }, cWin.FromDirs());

                // Moving a row up carries the selection with it, so the selected line becomes 1.
                // Down restores the order.
                cWin.Click("btnCopySetUp");
                Assert.Equal(new[] { "/b2", "/a1" }, cWin.FromDirs());
                Assert.Equal("1", cWin.Text("lblSelectLine"));
                cWin.Click("btnCopySetDown");
                Assert.Equal(new[] { "/a1", "/b2" }, cWin.FromDirs());

                // A double-click loads row 1 into the boxes, including its own size-difference
                // setting, and selects it. Delete then removes /a1, leaving the header and one
                // row.
                cWin.DoubleClickRow(1);
                Assert.Equal("/a1", cWin.Text("txtFrom"));
                Assert.True(cWin.Get<CheckBox>("checkCopySizeDifference").Checked);
                cWin.Click("btnDeleteCopySet");
                Assert.Equal(new[] { "/b2" }, cWin.FromDirs());
                Assert.Equal(2, cWin.Grid.Rows.Count);

                // A dropped file gives its folder; the folder dialog opens on the box's folder.
                string szFile = cWin.Dir.Write(Path.Combine("drop", "f.txt"), "x");
                // The handler is called directly with a FileDrop payload holding one file path.
                DataObject cData = new DataObject(DataFormats.FileDrop, new[] { szFile });
                cWin.Call("txtFrom_DragDrop", cWin.Get<TextBox>("txtFrom"), new DragEventArgs(cData, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
                Assert.Equal(cWin.Dir.Sub("drop"), cWin.Text("txtFrom"));
                // With a real folder in the box, the folder dialog's title lands in Messages and
                // the box keeps the folder it opened on.
                cWin.Type("txtTo", cWin.Dir.Path);
                cWin.Click("btnReferTo");
                Assert.Contains("Browse For Folder", cWin.Messages);
                Assert.Equal(cWin.Dir.Path, cWin.Text("txtTo"));
            }
        }

        [Fact]
        public void MultiSelectMarksRowsAndSavesTheSelection()
        {
            // Three sets, so the grid has rows 1 to 3 under the header.
            using (MainWindow cWin = new MainWindow(MainWindow.Sets("/a1", "/b1", "/a2", "/b2", "/a3", "/b3")))
            {
                // Select-all stays disabled until multi-select is switched on.
                Assert.False(cWin.Get<Button>("btnAllSelectCopySet").Enabled);
                cWin.Check("checkEnableMultiSelect", true);
                cWin.Click("btnAllSelectCopySet");
                // Selected holds 1-based row numbers and is saved at once. Marked rows turn light
                // blue.
                Assert.Equal(new[] { 1, 2, 3 }, cWin.ReadSetFile().Selected.ToArray());
                Assert.Equal(Color.LightBlue, cWin.Grid.Rows[2].Style.BackColor);

                // With multi-select on, a double-click toggles one row: row 2 leaves the selection
                // and turns white again.
                cWin.DoubleClickRow(2);
                Assert.Equal(new[] { 1, 3 }, cWin.ReadSetFile().Selected.ToArray());
                Assert.Equal(Color.White, cWin.Grid.Rows[2].Style.BackColor);

                // After clearing all, marking row 3 makes it the only selected row.
                cWin.Click("btnAllClearCopySet");
                cWin.DoubleClickRow(3);
                Assert.Equal(new[] { 3 }, cWin.ReadSetFile().Selected.ToArray());
                Assert.Equal(Color.LightBlue, cWin.Grid.Rows[3].Style.BackColor);
                Assert.Equal(Color.White, cWin.Grid.Rows[1].Style.BackColor);

                // Deleting a row moves the later selected rows up with it.
                cWin.DoubleClickRow(1);
                // The double-click just marked row 1, giving {1, 3}. Delete removes row 1, which
                // takes 1 out of the selection and turns 3 into 2.
                cWin.Click("btnDeleteCopySet");
                Assert.Equal(new[] { 2 }, cWin.ReadSetFile().Selected.ToArray());
            }
        }

        /// <summary>
        /// The designer keeps the 除外リスト button hidden, so its handler is called as the button would.
        /// </summary>
        [Fact]
        public void ExclusionDialogEditsTheCurrentSet()
        {
            using (MainWindow cWin = new MainWindow(MainWindow.Sets("/a1", "/b1")))
            {
                // The callback fills the dialog as a user would: a folder entry, then a file
                // pattern, then OK.
                cWin.OnDialog = frmDialog =>
                {
                    MainWindow.Field<TextBox>(frmDialog, "txtName").Text = "obj";
                    MainWindow.Field<RadioButton>(frmDialog, "radioDirectory").Checked = true;
                    MainWindow.Field<Button>(frmDialog, "btnAdd").PerformClick();
                    MainWindow.Field<TextBox>(frmDialog, "txtName").Text = "*.tmp";
                    MainWindow.Field<RadioButton>(frmDialog, "radioFile").Checked = true;
                    MainWindow.Field<Button>(frmDialog, "btnAdd").PerformClick();
                    MainWindow.Field<Button>(frmDialog, "btnOK").PerformClick();
                };
                // The handler opens the dialog, and the call runs inside WhileDialogs, where
                // OnDialog is expected to act on it.
                cWin.WhileDialogs(() => cWin.Call("btnExclusion_Click", null, System.EventArgs.Empty));
                CCopySet cSet = cWin.ReadSetFile().CopySet[0];
                Assert.Equal(2, cSet.GetExclusionListCount());
                // Kind is true for the entry added with the directory radio button and false for
                // the file pattern.
                Assert.True(cSet.GetExclusionList(0).Kind);
                Assert.Equal("obj", cSet.GetExclusionList(0).Filename);
                Assert.False(cSet.GetExclusionList(1).Kind);

                // This pass deletes an entry from the list but then cancels, so the saved set
                // still has both entries.
                cWin.OnDialog = frmDialog =>
                {
                    ListView lvList = MainWindow.Field<ListView>(frmDialog, "listExclusion");
                    lvList.Items[0].Selected = true;
                    MainWindow.Field<Button>(frmDialog, "btnDelete").PerformClick();
                    Assert.Single(lvList.Items);
                    MainWindow.Field<Button>(frmDialog, "btnCancel").PerformClick();
                };
                cWin.WhileDialogs(() => cWin.Call("btnExclusion_Click", null, System.EventArgs.Empty));
                Assert.Equal(2, cWin.ReadSetFile().CopySet[0].GetExclusionListCount());
            }
        }

        [Fact]
        public void ProgressWindowTooltipAndExit()
        {
            using (TempDir cData = new TempDir())
            {
                cData.Write(Path.Combine("src", "a.txt"), "a");
                // One set copies the temp src folder into a dst folder that does not exist yet.
                using (MainWindow cWin = new MainWindow(MainWindow.Sets(cData.Sub("src"), cData.Sub("dst"))))
                {
                    // The progress window is a field of the main form and is shown before any copy
                    // starts.
                    cWin.Click("btnDispResult");
                    frmCopying frmProgress = cWin.Get<frmCopying>("m_frmCopying");
                    Assert.True(frmProgress.Visible);
                    // With auto-close on, the progress window hides itself once the copy ends, and
                    // that choice is saved in the set file.
                    MainWindow.Field<CheckBox>(frmProgress, "checkAutoClose").Checked = true;
                    cWin.Click("btnStart");
                    Assert.True(File.Exists(Path.Combine(cData.Sub("dst"), "a.txt")));
                    Assert.False(frmProgress.Visible);
                    Assert.True(cWin.ReadSetFile().CloseCopyingWindow);

                    // OnCellMouseEnter is protected, so it is invoked by reflection. The arguments
                    // are column 1 and row 0, which the tooltip ties to the first set.
                    typeof(DataGridView).GetMethod("OnCellMouseEnter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(cWin.Grid, new object[] { new DataGridViewCellEventArgs(1, 0) });
                    string szLastUpdate = cWin.ReadSetFile().CopySet[0].LastUpdate;
                    // The copy run stamped LastUpdate, which begins with the current year followed
                    // by 年. The tooltip shows it after a fixed label.
                    Assert.StartsWith(System.DateTime.Now.ToString("yyyy年"), szLastUpdate);
                    Assert.Equal("最終実行日：" + szLastUpdate, cWin.Get<ToolTip>("toolTip1").GetToolTip(cWin.Grid));

                    // The menu's end item closes and disposes the form.
                    cWin.Click("menuFILE_END");
                    Assert.True(cWin.Form.IsDisposed);
                }
                // A MainWindow built from null has no sets to load, and the end button still
                // disposes the form.
                using (MainWindow cWin = new MainWindow(null))
                {
                    cWin.Click("btnEnd");
                    Assert.True(cWin.Form.IsDisposed);
                }
            }
        }
    }
}
