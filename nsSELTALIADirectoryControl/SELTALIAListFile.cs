/*
 * Lists the files of one folder in a list box and keeps three arrays in step with the list: bare
 * file names, full paths and FileInfo objects, each at the same index as its list item.
 * SetListFiles rebuilds everything from Directory.GetFiles using SearchPattern and SearchOption,
 * and the Selected properties map the list box's current index into those arrays. Selection
 * changes are re-raised as SelectedIndexChangedEvent with this control as sender. Failures go to
 * ErrorMessage and, except in SetFont, also to ErrorEvent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;  // 追加

namespace nsSELTALIADirectoryControl
{
    #region class SELTALIAListFile
    /// <summary>
    /// ファイル一覧操作用クラス
    /// </summary>
    public class SELTALIAListFile : System.Windows.Forms.UserControl
    {
        #region delegate
        #region ErrorEventHandler
        /// <summary>
        /// errorイベント用デリゲート
        /// </summary>
        /// <param name="szErrorMessage">エラーメッセージ</param>
        public delegate void ErrorEventHandler(string szErrorMessage);
        #endregion

        #region SelectedIndexChangedEvent
        /// <summary>
        /// SelectedIndexChanged用デリゲート
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        public delegate void SelectedIndexChangedEventHandler(object sender, System.EventArgs e);
        #endregion
        #endregion	// delegate

        #region メンバ変数
        /// <summary>
        /// Holds the name part only, from Path.GetFileName, so files from different subfolders can
        /// repeat here when SearchOption includes subdirectories; FullPathname tells them apart.
        /// </summary>
        string[] m_aszFilename;
        /// <summary>
        /// This array and the other two are null before the first listing, after a call with no
        /// directory and after a search that found nothing.
        /// </summary>
        string[] m_aszFullPathname;
        string m_szErrorMessage = "";
        /// <summary>
        /// Passed unchanged to Directory.GetFiles; "*.*" lists every file.
        /// </summary>
        string m_szSearchPattern = "*.*";
        System.IO.FileInfo[] m_afiFileInfo;
        /// <summary>
        /// Defaults to TopDirectoryOnly, the enum's zero value, so only the given folder is
        /// searched until this is set.
        /// </summary>
        System.IO.SearchOption m_soSearchOption;
        #endregion	// メンバ変数

        #region プロパティ	■■■■■■■■■■■■■■■■■■■■■■■■■■
        #region ErrorMessage
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return m_szErrorMessage;
            }
        }
        #endregion

        #region Filename
        /// <summary>
        /// リスト備ファイル一覧配列
        /// </summary>
        public string[] Filename
        {
            get
            {
                return m_aszFilename;
            }
        }
        #endregion

        #region FullPathname
        /// <summary>
        /// リスト備フルパスファイル一覧配列
        /// </summary>
        public string[] FullPathname
        {
            get
            {
                return m_aszFullPathname;
            }
        }
        #endregion

        #region FileInfo
        /// <summary>
        /// ファイル情報
        /// </summary>
        public System.IO.FileInfo[] FileInfo
        {
            get
            {
                // Like Filename and FullPathname, returns the stored array itself, or null when
                // nothing is listed.
                return m_afiFileInfo;
            }
        }
        #endregion

        #region SelectedFile
        /// <summary>
        /// 選択ファイル
        /// </summary>
        public string SelectedFile
        {
            get
            {
                // Computed on each read from the list box selection; returns "" when nothing is
                // selected.
                return GetSelectedFile();
            }
        }
        #endregion

        #region SelectedFileFull
        /// <summary>
        /// 選択フルパスファイル
        /// </summary>
        public string SelectedFileFull
        {
            get
            {
                return GetSelectedFileFull();
            }
        }
        #endregion

        #region SelectedFileInfo
        /// <summary>
        /// 選択ファイル情報
        /// </summary>
        public System.IO.FileInfo SelectedFileInfo
        {
            get
            {
                return GetSelectedFileInfo();
            }
        }
        #endregion

        #region SearchPattern
        /// <summary>
        /// ファイル選択パターン文字列
        /// </summary>
        public string SearchPattern
        {
            get
            {
                return m_szSearchPattern;
            }
            set
            {
                // Takes effect on the next SetListFiles call; the list already shown is not
                // refreshed.
                m_szSearchPattern = value;
            }
        }
        #endregion

        #region SearchOption
        /// <summary>
        /// サブディレクトリを対象にするかの設定
        /// </summary>
        public System.IO.SearchOption SearchOption
        {
            get
            {
                return m_soSearchOption;
            }
            set
            {
                m_soSearchOption = value;
            }
        }
        #endregion
        #endregion	// プロパティ

        #region 標準メンバ変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox listFile;
        #endregion	// 標準メンバ変数

        #region デフォルトコンストラクタ ■■■■■■■■■■■■■■
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public SELTALIAListFile()
        {
            InitializeComponent();
            InitMember();
        }
        #endregion

        #region publicメソッド ■■■■■■■■■■■■■■■■■■■■■■■■■
        #region ClearError
        /// <summary>
        /// エラーメッセージをクリアする。
        /// </summary>
        public void ClearError()
        {
            m_szErrorMessage = "";
        }
        #endregion

        #region SetFont
        /// <summary>
        /// フォント設定
        /// </summary>
        /// <param name="fFont"></param>
        /// <returns></returns>
        public bool SetFont(System.Drawing.Font fFont)
        {
            bool bRet = true;
            try
            {
                ClearError();
                // A failure here is only recorded in ErrorMessage; ErrorEvent is not raised,
                // unlike the drive combo's SetFont.
                this.Font = new Font(fFont, fFont.Style);
                listFile.Font = new Font(fFont, fFont.Style);
            }
            catch (Exception ex)
            {
                bRet = false;
                m_szErrorMessage = ex.Message;
            }
            return bRet;
        }
        #endregion
        #endregion	// publicメソッド

        #region privateメソッド ■■■■■■■■■■■■■■■■■■■■■■■■
        #region InitMember
        /// <summary>
        /// メンバー変数初期化
        /// </summary>
        /// <returns></returns>
        private bool InitMember()
        {
            bool bRet = true;

            return bRet;
        }
        #endregion

        #region SetListFiles
        /// <summary>
        /// 一覧リスト取得
        /// </summary>
        /// <param name="szDirectory">検索ディレクトリ</param>
        /// <returns></returns>
        public bool SetListFiles(string szDirectory)
        {
            bool bRet = true;

            try
            {
                // Everything is cleared before the search, so a null or empty directory, a folder
                // with no matches, or an exception from GetFiles leaves an empty list and null
                // arrays.
                listFile.Items.Clear();
                m_aszFilename = null;
                m_aszFullPathname = null;
                m_afiFileInfo = null;

                if (szDirectory != null && szDirectory.Length > 0)
                {
                    string szFullpath;
                    int iLoop;
                    int iNum;
                    // For example, "C:\data" with "*.txt" that returns "C:\data\a.txt" stores that
                    // path, a FileInfo for it, and "a.txt" as the item text at index 0.
                    string[] aszData = System.IO.Directory.GetFiles(szDirectory, m_szSearchPattern, m_soSearchOption);
                    iNum = aszData.Length;
                    if (iNum > 0)
                    {
                        m_aszFilename = new string[iNum];
                        m_aszFullPathname = new string[iNum];
                        m_afiFileInfo = new System.IO.FileInfo[iNum];

                        for (iLoop = 0; iLoop < iNum; iLoop++)
                        {
                            szFullpath = aszData[iLoop];
                            m_aszFullPathname[iLoop] = szFullpath;

                            System.IO.FileInfo f = new System.IO.FileInfo(szFullpath);
                            m_afiFileInfo[iLoop] = f;

                            m_aszFilename[iLoop] = System.IO.Path.GetFileName(szFullpath);
                            listFile.Items.Add(m_aszFilename[iLoop]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing folder or denied access from GetFiles ends here: the message is kept,
                // ErrorEvent is raised and false is returned.
                bRet = false;
                m_szErrorMessage = ex.Message;
                OnErrorEvent(m_szErrorMessage);
            }
            return bRet;
        }
        #endregion

        #region GetSelectedFile
        /// <summary>
        /// 選択されたファイル取得
        /// </summary>
        /// <returns></returns>
        public string GetSelectedFile()
        {
            string szRet = "";

            // The index is read before ClearError, and -1 (no selection) returns ""; the try turns
            // any index error into ErrorMessage and ErrorEvent and still returns "".
            int iSelectedIndex = listFile.SelectedIndex;
            ClearError();
            try
            {
                if (iSelectedIndex >= 0)
                {
                    szRet = m_aszFilename[iSelectedIndex];
                }
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
                OnErrorEvent(m_szErrorMessage);
            }

            return szRet;
        }
        #endregion

        #region GetSelectedFileFull
        /// <summary>
        /// 選択されたフルパスファイル取得
        /// </summary>
        /// <returns></returns>
        public string GetSelectedFileFull()
        {
            string szRet = "";

            int iSelectedIndex = listFile.SelectedIndex;
            ClearError();
            try
            {
                if (iSelectedIndex >= 0)
                {
                    szRet = m_aszFullPathname[iSelectedIndex];
                }
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
                OnErrorEvent(m_szErrorMessage);
            }

            return szRet;
        }
        #endregion

        #region GetSelectedFileInfo
        /// <summary>
        /// 選択されたファイル情報取得
        /// </summary>
        /// <returns>選択ファイル情報</returns>
        public System.IO.FileInfo GetSelectedFileInfo()
        {
            System.IO.FileInfo fiRet = null;

            int iSelectedIndex = listFile.SelectedIndex;
            ClearError();
            try
            {
                if (iSelectedIndex >= 0)
                {
                    // Returns null when nothing is selected or when the lookup failed.
                    fiRet = m_afiFileInfo[iSelectedIndex];
                }
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
                OnErrorEvent(m_szErrorMessage);
            }

            return fiRet;
        }
        #endregion
        #endregion	// privateメソッド

        #region 各イベント ■■■■■■■■■■■■■■■■■■■■■■■
        #region SELTALIAListFile_Layout
        private void SELTALIAListFile_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
        {
            // Stretches the list box to the control, then adopts the list box's own height,
            // because a list box with IntegralHeight on (the default) shows only whole rows and
            // can end up shorter than requested.
            listFile.Width = this.Width;
            listFile.Height = this.Height;
            this.Height = listFile.Height;
        }
        #endregion

        #region listFile_SelectedIndexChanged
        /// <summary>
        /// リストボックスの選択インデックスが変更された
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void listFile_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Re-raised with this control as sender, so subscribers use the Selected properties
            // rather than the inner list box.
            OnSelectedIndexChangedEvent(this, new EventArgs());
        }
        #endregion
        #endregion	// 各イベント

        #region ユーザーイベント ■■■■■■■■■■■■■■■■■■■■
        #region ErrorEvent
        /// <summary>errorイベント</summary>
        public event ErrorEventHandler ErrorEvent;
        #endregion

        #region SelectedIndexChangedEvent
        /// <summary>SelectedIndexChangedイベント</summary>
        public event SelectedIndexChangedEventHandler SelectedIndexChangedEvent;
        #endregion

        #region OnErrorEvent
        /// <summary>
        /// ユーザーコントロールerrorイベント呼出
        /// </summary>
        /// <param name="szErrorMessage">エラーメッセージ</param>
        private void OnErrorEvent(string szErrorMessage)
        {
            if (ErrorEvent != null)
            {
                ErrorEvent(szErrorMessage);
            }
        }
        #endregion

        #region OnSelectedIndexChangedEvent
        /// <summary>
        /// ユーザーコントロールSelectedIndexChangedEvent呼出
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void OnSelectedIndexChangedEvent(object sender, System.EventArgs e)
        {
            if (SelectedIndexChangedEvent != null)
            {
                SelectedIndexChangedEvent(sender, e);
            }
        }
        #endregion
        #endregion	// ユーザーイベント

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never assigns components, so this null check keeps disposal
            // from throwing; the list box is disposed by base.Dispose as a child control.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.listFile = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listFile
            // 
            this.listFile.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listFile.FormattingEnabled = true;
            this.listFile.HorizontalScrollbar = true;
            this.listFile.ItemHeight = 12;
            this.listFile.Location = new System.Drawing.Point(0, 0);
            this.listFile.Margin = new System.Windows.Forms.Padding(2);
            this.listFile.Name = "listFile";
            this.listFile.Size = new System.Drawing.Size(280, 280);
            this.listFile.TabIndex = 0;
            this.listFile.SelectedIndexChanged += new System.EventHandler(this.listFile_SelectedIndexChanged);
            // 
            // SELTALIAListFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listFile);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SELTALIAListFile";
            this.Size = new System.Drawing.Size(280, 280);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.SELTALIAListFile_Layout);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion	// Windows フォーム デザイナで生成されたコード
    }
    #endregion	// class SELTALIAListFile
}
