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
            using (MainWindow cWin = new MainWindow(MainWindow.Sets("/a1", "/b1", "/a2", "/b2")))
            {
                Assert.Equal("CopyDirectory on .NET (Version 1.0.0.0)", cWin.Form.Text);
                C1FlexGrid cGrid = cWin.Get<C1FlexGrid>("gridCopySet");
                Assert.Equal(3, cGrid.Rows.Count);
                Assert.Equal("k2", cGrid[2, 1]);
                Assert.Equal("/a2", cGrid[2, 2]);
                Assert.Equal("/a1", cWin.Text("txtFrom"));
                Assert.Equal("k1", cWin.Text("txtKeyword"));
                Assert.Equal(new Rectangle(30, 40, 760, 690), cWin.Form.Bounds);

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
    }
}
