using System;
using System.IO;
using System.Windows.Forms;
using nsSELTALIADirectoryControl;
using nsZenroVex;

namespace SelectDirectory
{
    /// <summary>
    /// 例: コマンドラインで指定したフォルダで FrmSelectDirectory を開き、閉じたときに選ばれたフォルダを表示する
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] aszArgs)
        {
            string szStart = Path.GetFullPath((aszArgs.Length > 0) ? aszArgs[0] : ".");
            string szRoot = Path.GetPathRoot(szStart);
            // The controls take the drive name without its trailing backslash, then the folders
            // separated by backslashes (C:\Data\Sub; here /\tmp\Sub).
            string szControlPath = LIBFile.CutFilenameEndBackSlash(szRoot) + "\\" + szStart.Substring(szRoot.Length).Replace('/', '\\');

            using (FrmSelectDirectory frmDialog = new FrmSelectDirectory())
            {
                frmDialog.Text = "フォルダの選択";
                frmDialog.Shown += delegate { frmDialog.SetSelectDirectory(szControlPath); };
                if (frmDialog.ShowDialog() == DialogResult.OK)
                {
                    Console.WriteLine(frmDialog.SelectDirectory);
                }
                else
                {
                    Console.WriteLine("キャンセルされました");
                }
            }
        }
    }
}
