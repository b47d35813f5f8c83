using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using nsCCopySet;
using nsSDJINIFile;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CopyDirectory.Tests
{
    /// <summary>
    /// Drives the real frmMain in this process. The program's folder (Application.StartupPath,
    /// here the test host's) is pointed at a temp folder, where CopyDir_System.ini names the
    /// copy-set file, and the system ini is read again from there, as the constructor does.
    /// Message boxes that open while a control is clicked are answered with Answer, other modal
    /// dialogs are handed to OnDialog (by default their OK button is pressed), and the texts are
    /// collected in Messages.
    /// </summary>
    public sealed class MainWindow : IDisposable
    {
        private const BindingFlags ANY = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public readonly TempDir Dir = new TempDir();
        public readonly frmMain Form;
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        public Action<Form> OnDialog;

        public MainWindow(CCopySetFile cSetFile, params string[] aszArgs)
        {
            if (cSetFile != null)
            {
                Assert.True(cSetFile.WriteCopySetFile(SetFile));
                INIFile cIni = new INIFile();
                cIni.InitData(Path.Combine(Dir.Path, frmMain.SYSTEMINIFILE));
                cIni.WritePrivateProfileString("SYSTEM", "CopySetFilename", SetFile);
                Assert.True(cIni.WriteINIFile());
            }
            Form = new frmMain(ref aszArgs);
            Set("m_szExePath", Dir.Path);
            Call("LoadSystemIniFile");
            OnDialog = AnswerDialog;
            Form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// A file or folder dialog is answered by its OK button, which takes the name it opened on.
        /// </summary>
        private void AnswerDialog(Form frmDialog)
        {
            ((Button)frmDialog.AcceptButton).PerformClick();
        }

        public string SetFile
        {
            get { return Dir.Sub("sets.ini"); }
        }

        /// <summary>
        /// A copy-set file with one set per (from, to) pair, keywords k1, k2, ...
        /// </summary>
        public static CCopySetFile Sets(params string[] aszFromTo)
        {
            CCopySetFile cFile = new CCopySetFile();
            for (int i = 0; i < aszFromTo.Length; i += 2)
            {
                CCopySet cSet = new CCopySet();
                cSet.FromDir = aszFromTo[i];
                cSet.ToDir = aszFromTo[i + 1];
                cSet.Keyword = "k" + (i / 2 + 1);
                cFile.Add(cSet);
            }
            cFile.Top = 40;
            cFile.Left = 30;
            cFile.Width = 760;
            cFile.Height = 690;
            return cFile;
        }

        public T Get<T>(string szName)
        {
            return (T)typeof(frmMain).GetField(szName, ANY).GetValue(Form);
        }

        public void Set(string szName, object objValue)
        {
            typeof(frmMain).GetField(szName, ANY).SetValue(Form, objValue);
        }

        public object Call(string szName, params object[] aobjArgs)
        {
            foreach (MethodInfo cMethod in typeof(frmMain).GetMethods(ANY))
            {
                if (cMethod.Name == szName && cMethod.GetParameters().Length == aobjArgs.Length)
                {
                    return cMethod.Invoke(Form, aobjArgs);
                }
            }
            throw new MissingMethodException(szName);
        }

        public static T Field<T>(object objOwner, string szName)
        {
            return (T)objOwner.GetType().GetField(szName, ANY).GetValue(objOwner);
        }

        public C1.Win.C1FlexGrid.C1FlexGrid Grid
        {
            get { return Get<C1.Win.C1FlexGrid.C1FlexGrid>("gridCopySet"); }
        }

        /// <summary>
        /// Double-clicks a grid row: the click makes it current, then the grid raises DoubleClick.
        /// </summary>
        public void DoubleClickRow(int iRow)
        {
            Grid.Select(iRow, 1, false);
            WhileDialogs(() => typeof(Control).GetMethod("OnDoubleClick", ANY).Invoke(Grid, new object[] { EventArgs.Empty }));
        }

        /// <summary>
        /// The copy-set file as it is on disk now.
        /// </summary>
        public CCopySetFile ReadSetFile()
        {
            CCopySetFile cFile = new CCopySetFile();
            Assert.True(cFile.ReadCopySetFile(SetFile));
            return cFile;
        }

        public string[] FromDirs()
        {
            return ReadSetFile().CopySet.Select(cSet => cSet.FromDir).ToArray();
        }

        /// <summary>
        /// The lines of the progress window.
        /// </summary>
        public string Status()
        {
            return Field<RichTextBox>(Get<frmCopying>("m_frmCopying"), "txtStatus").Text;
        }

        /// <summary>
        /// A count of the last run's summary, e.g. Count("コピーファイル数").
        /// </summary>
        public int Count(string szLabel)
        {
            System.Text.RegularExpressions.Match mtCount = System.Text.RegularExpressions.Regex.Match(Status(), szLabel + " = ([0-9,]+) ");
            Assert.True(mtCount.Success, szLabel);
            return int.Parse(mtCount.Groups[1].Value.Replace(",", ""));
        }

        public string Text(string szControl)
        {
            return Get<Control>(szControl).Text;
        }

        public void Type(string szControl, string szText)
        {
            Get<Control>(szControl).Text = szText;
        }

        public void Check(string szControl, bool blChecked)
        {
            object objControl = Get<object>(szControl);
            if (objControl is RadioButton)
            {
                ((RadioButton)objControl).Checked = blChecked;
            }
            else
            {
                ((CheckBox)objControl).Checked = blChecked;
            }
        }

        /// <summary>
        /// Clicks a button or menu item of the main window, answering the dialogs it opens.
        /// </summary>
        public void Click(string szControl)
        {
            object objControl = Get<object>(szControl);
            WhileDialogs(() =>
            {
                if (objControl is ToolStripItem)
                {
                    ((ToolStripItem)objControl).PerformClick();
                }
                else
                {
                    ((Button)objControl).PerformClick();
                }
            });
        }

        /// <summary>
        /// Runs an action while a timer hands each modal dialog that opens to OnDialog.
        /// </summary>
        public void WhileDialogs(Action actRun)
        {
            HashSet<Form> afrmAnswered = new HashSet<Form>();
            using (Timer tmDialog = new Timer())
            {
                tmDialog.Interval = 20;
                tmDialog.Tick += delegate
                {
                    foreach (Form frmOpen in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (frmOpen.Modal && frmOpen.Visible && afrmAnswered.Add(frmOpen))
                        {
                            FieldInfo cText = frmOpen.GetType().GetField("msgbox_text", ANY);
                            if (cText != null)
                            {
                                Messages.Add((string)cText.GetValue(frmOpen));
                                frmOpen.DialogResult = Answer;
                            }
                            else
                            {
                                Messages.Add(frmOpen.Text);
                                OnDialog(frmOpen);
                            }
                        }
                    }
                };
                tmDialog.Start();
                actRun();
            }
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                Form.Close();
                Form.Dispose();
            }
            Dir.Dispose();
        }
    }
}
