/*
 * A Windows Forms control that shows a folder tree in a TreeView, lets the user pick a directory
 * and lets callers select one from a path. The tree is filled lazily. Folder, drive and share
 * nodes keep their full path in Tag and get one placeholder child so they can be expanded.
 * Expanding a node runs SetSubNode through treeData_AfterExpand, which swaps the placeholder for
 * real subfolders or, for a bare UNC server name, its share names. SetRoot builds a computer node
 * over all logical drives, and SetRootDirectory roots the tree at one folder or network path.
 * SetSelectDirectory then walks a path segment by segment and selects the deepest node it reaches,
 * keeping the last failure's text in m_szErrorMessage.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using nsZenroVex;
using nsSELTALIAWin32API;

namespace nsSELTALIADirectoryControl
{
    /// <summary>
    /// The tree is the control's only child, and the Layout handler keeps it the same size as the
    /// control.
    /// </summary>
    public class SELTALIATreeDirectory : UserControl
    {
        /// <summary>
        /// Container handed to ilistData when it is created in InitializeComponent; Dispose
        /// disposes it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The visible tree: its AfterExpand event drives the lazy loading, and its AfterSelect is
        /// forwarded as AfterSelectEvent.
        /// </summary>
        private System.Windows.Forms.TreeView treeData;
        /// <summary>
        /// Supplies the ImageList given to the tree and the image indices (Computer, Close, Open,
        /// NetworkComputer, NetworkFolder and per drive type) set on nodes.
        /// </summary>
        private SELTALIADirectoryControlImage ilistData;
        /// <summary>
        /// Text of the last failure. Most methods reset it with ClearError on entry, and nested
        /// work such as the SetSubNode run by an expand also resets it, so it reflects only the
        /// most recent step.
        /// </summary>
        private String m_szErrorMessage = "";
        /// <summary>
        /// Path the tree is rooted at. Empty means no root, and SetSelectDirectory then matches
        /// against the drive nodes built by SetRoot. SetSubNode overwrites it with its normalized
        /// form, and SetRoot clears it.
        /// </summary>
        private String m_szRootDirectory = "";
        /// <summary>
        /// Directory InitMember tries to select once the tree is built; nothing else reads it.
        /// </summary>
        private String m_szInitDirectory = "";
        //------------------------------------------------------------ E-vnt定義
        public delegate void ErrorEventHandler(String szErrorMessage);
        /// <summary>
        /// AfterSelectEvent and AfterExpandEvent pass this control as sender and EventArgs.Empty,
        /// so handlers read SelectedDirectory or SelectedDirectoryFull instead of receiving a node.
        /// </summary>
        public delegate void AfterSelectEventHandler(Object sender, EventArgs e);
        public delegate void AfterExpandEventHandler(Object sender, EventArgs e);
        //------------------------------------------------------------ E-vnt定義
        public event ErrorEventHandler ErrorEvent;
        /// <summary>
        /// Raised from treeData_AfterSelect for every selection change, whether made by the user or
        /// by SetSelectDirectory.
        /// </summary>
        public event AfterSelectEventHandler AfterSelectEvent;
        public event AfterExpandEventHandler AfterExpandEvent;
        //==================================================================== 実装
        public SELTALIATreeDirectory()
        {
            // Builds the child controls only; no tree exists until SetRoot or SetRootDirectory is
            // called.
            InitializeComponent();
        }
        /// <summary>
        /// ErrorEvent can have no subscribers while a constructor runs, so a failure in InitMember
        /// here is visible only through ErrorMessage.
        /// </summary>
        public SELTALIATreeDirectory(String szRootDirectory)
        {
            InitializeComponent();
            //----------------------------------------------------- 初期パス作成
            m_szRootDirectory = LIBFile.CutFilenameEndBackSlash(szRootDirectory);
            //----------------------------------------------------- 初期パス作成
            InitMember();
        }
        /// <summary>
        /// Same as the one-argument constructor, but InitMember also selects szInitDirectory when
        /// it contains the root path.
        /// </summary>
        public SELTALIATreeDirectory(String szRootDirectory, String szInitDirectory)
        {
            InitializeComponent();
            //----------------------------------------------------- 初期パス作成
            m_szRootDirectory = LIBFile.CutFilenameEndBackSlash(szRootDirectory);
            m_szInitDirectory = LIBFile.CutFilenameEndBackSlash(szInitDirectory);
            //----------------------------------------------------- 初期パス作成
            InitMember();
        }
        //--------------------------------------------------------------------- 属性
        public String ErrorMessage
        {
            // Not cleared by reading; the next call that runs ClearError resets it.
            get { return m_szErrorMessage; }
        }
        public String RootDirectory
        {
            get { return m_szRootDirectory; }
            // Setting the root only stores the value; the tree changes only when SetRootDirectory
            // is called with a path.
            set { m_szRootDirectory = LIBFile.CutFilenameEndBackSlash(value); }
        }
        public String InitDirectory
        {
            get { return m_szInitDirectory; }
            // Only stored; InitMember, run by the constructors that take paths, is the sole
            // reader.
            set { m_szInitDirectory = LIBFile.CutFilenameEndBackSlash(value); }
        }
        public String SelectedDirectory
        {
            // The selected node's Text: the last folder name, a drive string or the computer
            // node's caption, or an empty string when nothing is selected.
            get { return GetSelectedDirectory(); }
        }
        public String SelectedDirectoryFull
        {
            // The selected node's Tag, i.e. its full path. For the computer node built by SetRoot,
            // whose Tag is never set, the result is null rather than empty.
            get { return GetSelectedDirectoryFull(); }
        }
        //--------------------------------------------------------------------- 属性
        //------------------------------------------------------------------- Method
        public void ClearError()
        {
            // Called at the start of most operations in this control, so callers rarely need to
            // call it themselves.
            m_szErrorMessage = "";
        }
        /// <summary>
        /// Builds the tree from the constructor-supplied root, then tries the initial directory.
        /// Returns false when SetRootDirectory fails or an exception is caught. SetRootDirectory
        /// reports its own failure only in the message, which the following SetSelectDirectory call
        /// may clear.
        /// </summary>
        private bool InitMember()
        {
            bool bRet = true;
            //-------------------------------------------------- EXCEPTION開始
            try
            {
                //---------------------------------------------- 空以外なら
                if (m_szRootDirectory.Length > 0)
                {
                    //------------------------------------------ ツリーの設定
                    if (SetRootDirectory(m_szRootDirectory) == false)
                    {
                        // A failed build does not stop the initial directory from being tried
                        // below.
                        bRet = false;
                    }
                    //--------------------------------- 初期ディレクトリチェック
                    if (m_szInitDirectory.Length > 0)
                    {
                        // A substring test: the initial directory must contain the root path
                        // somewhere, not only at its start, or it is silently ignored. For example
                        // "D:\Work\Src" passes when the root is "D:\Work".
                        if (m_szInitDirectory.IndexOf(m_szRootDirectory) >= 0)
                        {
                            SetSelectDirectory(m_szInitDirectory);
                        }
                    }
                }
                else
                {
                    //--------------------------------- 初期ディレクトリチェック
                    if (m_szInitDirectory.Length > 0)
                    {
                        // With no root, SetSelectDirectory looks for the path's drive among the
                        // children of treeData.Nodes[0], the computer node that SetRoot builds.
                        SetSelectDirectory(m_szInitDirectory);
                    }
                }
            }
            catch (Exception exc)
            {
                // Unexpected failures are stored, make the result false and are passed to
                // ErrorEvent subscribers.
                m_szErrorMessage = exc.Message;
                bRet = false;
                OnErrorEvent(m_szErrorMessage);
            }
            return bRet;
        }
        /// <summary>
        /// Applies a copy of the given font, with the same style, to both the control and the tree.
        /// A failure only sets ErrorMessage and returns false; ErrorEvent is not raised.
        /// </summary>
        public bool SetFont(Font fFont)
        {
            bool bRet = true;
            //-------------------------------------------------- EXCEPTION開始
            try
            {
                ClearError();
                //--------------------------------------------- コントロールの設定
                this.Font = new Font(fFont, fFont.Style);
                treeData.Font = new Font(fFont, fFont.Style);
            }
            catch (Exception exc)
            {
                bRet = false;
                m_szErrorMessage = exc.Message;
            }
            return bRet;
        }
        /// <summary>
        /// Rebuilds the tree as a computer node with one child per logical drive and clears the
        /// stored root, which switches SetSelectDirectory to drive matching. A drive's folders are
        /// read only when its node is expanded.
        /// </summary>
        public bool SetRoot()
        {
            bool bRet = true;
            //-------------------------------------------------- EXCEPTION開始
            try
            {
                ClearError();
                //-------------------------------------------------- ツリーの設定
                //-------------------------- ユーザーが指定したルートパスクリア
                m_szRootDirectory = "";
                //-------------------------------------------------------- 再描画中
                treeData.BeginUpdate();
                //---------------------------------------------- ツリーの全クリア
                treeData.Nodes.Clear();
                //---------------------------------------- イメージリストの設定
                treeData.ImageList = ilistData.ImageListDrive;
                //-------------------------------------- 'マイコンピュータ'
                //の部分
                TreeNode tnRoot = treeData.Nodes.Add("マイコンピュータ");
                // This node gets no Tag, unlike every node below it.
                tnRoot.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Computer;
                tnRoot.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Computer;
                //------------------------ システムドライブを取得し子ノードに追加
                foreach (string sDrive in Directory.GetLogicalDrives())
                {
                    //---------------------------------------------- ドライブノー
                    //ド
                    TreeNode tnNode = tnRoot.Nodes.Add(sDrive);
                    // DriveInfo supplies the drive type, which ConvertType maps to an icon. The
                    // drive string itself, such as "C:\", becomes both Text and Tag.
                    DriveInfo diData = new DriveInfo(sDrive);
                    tnNode.ImageIndex = (int)SELTALIADirectoryControlImage.ConvertType(diData.DriveType);
                    tnNode.SelectedImageIndex = (int)SELTALIADirectoryControlImage.ConvertType(diData.DriveType);
                    tnNode.Tag = sDrive;
                    // The placeholder gives the drive an expand button; expanding fires
                    // treeData_AfterExpand, which replaces it with the drive's folders.
                    tnNode.Nodes.Add("読み込み中...");
                }
            }
            catch (Exception exc)
            {
                // EndUpdate in the finally block still runs after a failure, so the tree redraws
                // even when the drive list is only partly built.
                m_szErrorMessage = exc.Message;
                bRet = false;
                OnErrorEvent(m_szErrorMessage);
            }
            //-------------------------------------------------- EXCEPTION終了
            finally
            {
                //---------------------------------------------------- 再描画終了
                treeData.EndUpdate();
            }
            return bRet;
        }
        /// <summary>
        /// Roots the tree at szFullPath by passing a null node to SetSubNode. On failure it returns
        /// false with the reason in ErrorMessage and raises no ErrorEvent.
        /// </summary>
        public bool SetRootDirectory(String szFullPath)
        {
            bool bRet = SetSubNode(treeData, null, szFullPath);
            return bRet;
        }
        /// <summary>
        /// Walks szFullPath from the root node, or from the matching drive node, expanding each
        /// matched folder so its children are loaded. If a segment has no match, the deepest node
        /// reached is selected and the method still returns true. It returns false only when an
        /// exception is caught. An empty path does nothing and leaves ErrorMessage untouched.
        /// </summary>
        public bool SetSelectDirectory(String szFullPath)
        {
            //-------------------------------------------------------- 宣言
            bool bRet = true;
            bool bNodeExist;
            int nPosDelim;
            String szRoot, szRootForSearch, szDirectory, szSubDirectory;
            TreeNode tnSelected = null, tnParent = null;
            //-------------------------------------------------------- 宣言
            //-------------------------------------------------- EXCEPTION開始
            try
            {
                //--------------------------------------- パスサイズがﾅﾝかある場合
                if (szFullPath.Length > 0)
                {
                    // Used only when no root is set: "C:\Data\A" gives "C:\", which is compared
                    // with the drive node texts.
                    szRoot = Path.GetPathRoot(szFullPath);
                    ClearError();
                    //-------------------------- ルートパスが設定されている場合
                    if (m_szRootDirectory.Length > 0)
                    {
                        //------------------------------------ ルートチェック
                        if (szFullPath.IndexOf(m_szRootDirectory) >= 0)
                        {
                            //------------------------------ ツリー展開開始
                            tnParent = treeData.Nodes[0];
                            //------------------------------ 全パス作成
                            szRoot = m_szRootDirectory;
                            // The root is given exactly one trailing backslash so the cut below
                            // starts at the first folder name. If the normalized root is
                            // "C:\Data", szRoot becomes "C:\Data\", and a path "C:\Data\A\B"
                            // leaves szSubDirectory "A\B".
                            szRoot = LIBFile.CutFilenameEndBackSlash(szRoot);
                            szRoot = szRoot + "\\";
                            szRootForSearch = szRoot;
                            //------------------------------ マイコンピュータ展
                            //開
                            tnParent.Expand();
                            //------------------------ ディレクトリパスが途中の場合
                            // The root itself leaves no folder name, and the root stays selected.
                            szSubDirectory = (szFullPath.Length <= szRoot.Length) ? "" : szFullPath.Substring(
                               szRoot.Length,
                               szFullPath.Length - szRoot.Length);
                            // Each pass takes the text before the next backslash: "A\B" yields "A"
                            // now and leaves "B" for the final match after the loop. A remainder
                            // with no backslash skips the loop entirely.
                            while ((nPosDelim = szSubDirectory.IndexOf("\\")) >= 0)
                            {
                                //-------------------------- ルートディレクトリ名
                                szDirectory = szSubDirectory.Substring(0, nPosDelim);
                                szSubDirectory = szSubDirectory.Substring(
                                   nPosDelim + 1,
                                   szSubDirectory.Length - (nPosDelim + 1));
                                //--------------------------------------------------- 一階層上ならﾁｪｯｸ
                                if (tnParent.Nodes.Count > 0)
                                {
                                    // Children already present, loaded by an earlier expand or by
                                    // SetSubNode, are matched directly. Names are compared
                                    // case-insensitively through ToUpper.
                                    bNodeExist = false;
                                    foreach (TreeNode tnNode in tnParent.Nodes)
                                    {
                                        //---------------------------- 名前チェック
                                        if (tnNode.Text.ToUpper() == szDirectory.ToUpper())
                                        {
                                            //------------------------ フォルダー展開開始
                                            tnNode.Expand();
                                            // When the matched node was collapsed, the Expand just
                                            // above raises AfterExpand, which reloads its children
                                            // from disk. The next segment is therefore matched
                                            // against real folder names, not the placeholder.
                                            tnParent = tnNode;
                                            bNodeExist = true;
                                            break;
                                        }
                                    }
                                    // A missing segment ends the walk early: the deepest matched
                                    // node is selected and scrolled into view, and true is
                                    // returned.
                                    if (!bNodeExist)
                                    {
                                        tnParent.Expand();
                                        treeData.SelectedNode = tnParent;
                                        tnParent.EnsureVisible();
                                        return bRet;
                                    }
                                    else
                                    {
                                        szRootForSearch = szRootForSearch + "\\"
+ szDirectory;
                                    }
                                }
                                //----------------------- 一階層下なので、該当パス内部までサーチ
                                else if (SearchDirectoryTreeOne(tnParent) > 0)
                                {
                                    // Reached only when tnParent has no children at all.
                                    // SearchDirectoryTreeOne has just read its folder from disk,
                                    // and the same matching runs on the fresh list. If no
                                    // subfolders are found, this segment is passed over and
                                    // tnParent stays where it is.
                                    bNodeExist = false;
                                    foreach (TreeNode tnNode in tnParent.Nodes)
                                    {
                                        //---------------------------- 名前チェック
                                        if (tnNode.Text.ToUpper() == szDirectory.ToUpper())
                                        {
                                            //------------------------ フォルダー展開開始
                                            tnNode.Expand();
                                            tnParent = tnNode;
                                            bNodeExist = true;
                                            break;
                                        }
                                    }
                                    if (!bNodeExist)
                                    {
                                        tnParent.Expand();
                                        treeData.SelectedNode = tnParent;
                                        tnParent.EnsureVisible();
                                        return bRet;
                                    }
                                    else
                                    {
                                        szRootForSearch = szRootForSearch + "\\"
+ szDirectory;
                                    }
                                }
                            }
                            //------------------------------------ 最後のディ
                            //レクトリ名
                            szDirectory = szSubDirectory;
                            // The last segment becomes the selection. When the path ends in a
                            // backslash, as in "C:\Data\A\", szDirectory is empty, matches
                            // nothing, and tnParent itself is selected.
                            bNodeExist = false;
                            foreach (TreeNode tnNode in tnParent.Nodes)
                            {
                                //------------------------ 名前チェック
                                if (tnNode.Text.ToUpper() == szDirectory.ToUpper())
                                {
                                    tnSelected = tnNode;
                                    tnNode.Expand();
                                    bNodeExist = true;
                                    break;
                                }
                            }
                            if (!bNodeExist)
                            {
                                //---- 見つからなければ，見つかった階層を展開
                                tnParent.Expand();
                                treeData.SelectedNode = tnParent;
                                tnParent.EnsureVisible();
                            }
                            else
                            {
                                //---------------------------------- 展開して見せる
                                treeData.SelectedNode = tnSelected;
                                // EnsureVisible expands any collapsed ancestors and scrolls so the
                                // selected node is on screen.
                                tnSelected.EnsureVisible();
                            }
                        }
                    }
                    //-------------------------- ルートパスが設定されていない場合
                    else
                    {
                        //------------------------------ 一階層下なので、該当パス内部までサーチ
                        foreach (TreeNode tnNode in treeData.Nodes[0].Nodes)
                        {
                            // Each drive node under the computer node is tried. Only the one whose
                            // text equals the path root, ignoring case, is walked, and the loop
                            // does not stop after it.
                            tnParent = tnNode;
                            //---------------------------- 名前チェック
                            if (szRoot.ToUpper() == tnParent.Text.ToUpper())
                            {
                                //------------------------ ルートのパス作成
                                szRootForSearch = szRoot.Substring(0, szRoot.Length - 1);
                                //------------------------ ツリー展開開始
                                tnParent.Expand();
                                //------------------------ ディレクトリパスが途中の場合
                                szSubDirectory = szFullPath.Substring(
                                   szRoot.Length,
                                   szFullPath.Length - szRoot.Length);
                                // Unlike the rooted walk, this loop needs at least one character
                                // before the backslash. In "C:\\A" the remainder "\A" has its
                                // backslash at index 0, so the loop ends and "\A" is matched as
                                // one name.
                                while ((nPosDelim = szSubDirectory.IndexOf("\\")) > 0)
                                {
                                    //-------------------------- ルートディレクトリ名
                                    szDirectory = szSubDirectory.Substring(0, nPosDelim);
                                    szSubDirectory = szSubDirectory.Substring(
                                       nPosDelim + 1,
                                       szSubDirectory.Length - (nPosDelim + 1));
                                    //--------------------------------------------------- 一階層上ならﾁｪｯｸ
                                    if (tnParent.Nodes.Count > 0)
                                    {
                                        // Same case-insensitive matching and early-exit selection
                                        // as the rooted walk, applied below the drive node.
                                        bNodeExist = false;
                                        foreach (TreeNode tnPath in tnParent.Nodes)
                                        {
                                            //---------------------------- 名前ﾁｪｯｸ
                                            if (tnPath.Text.ToUpper() == szDirectory.ToUpper())
                                            {
                                                //------------------ フォルダー展開開始
                                                tnPath.Expand();
                                                tnParent = tnPath;
                                                bNodeExist = true;
                                                break;
                                            }
                                        }
                                        if (!bNodeExist)
                                        {
                                            tnParent.Expand();
                                            treeData.SelectedNode = tnParent;
                                            tnParent.EnsureVisible();
                                            return bRet;
                                        }
                                        else
                                        {
                                            szRootForSearch = szRootForSearch + "\\"
+ szDirectory;
                                        }
                                    }
                                    //----------------------- 一階層下なので、該当パス内部までサーチ
                                    else if (SearchDirectoryTreeOne(tnParent) > 0)
                                    {
                                        bNodeExist = false;
                                        foreach (TreeNode tnPath in tnParent.Nodes)
                                        {
                                            //---------------------------- 名前チェック
                                            if (tnPath.Text.ToUpper() == szDirectory.ToUpper())
                                            {
                                                //------------------ フォルダー展開開始
                                                tnPath.Expand();
                                                tnParent = tnPath;
                                                bNodeExist = true;
                                                break;
                                            }
                                        }
                                        if (!bNodeExist)
                                        {
                                            tnParent.Expand();
                                            treeData.SelectedNode = tnParent;
                                            tnParent.EnsureVisible();
                                            return bRet;
                                        }
                                        else
                                        {
                                            szRootForSearch = szRootForSearch + "\\"
+ szDirectory;
                                        }
                                    }
                                }
                                //------------------------------------ 最後のディ
                                //レクトリ名
                                szDirectory = szSubDirectory;
                                // The final segment selects its node; with no match, the deepest
                                // matched node is selected instead.
                                bNodeExist = false;
                                foreach (TreeNode tnPath in tnParent.Nodes)
                                {
                                    //------------------------ 名前チェック
                                    if (tnPath.Text.ToUpper() == szDirectory.ToUpper())
                                    {
                                        tnSelected = tnPath;
                                        tnPath.Expand();
                                        bNodeExist = true;
                                        break;
                                    }
                                }
                                if (!bNodeExist)
                                {
                                    //---- 見つからなければ，見つかった階層を展開
                                    tnParent.Expand();
                                    treeData.SelectedNode = tnParent;
                                    tnParent.EnsureVisible();
                                }
                                else
                                {
                                    //---------------------------------- 展開して見せる
                                    treeData.SelectedNode = tnSelected;
                                    tnSelected.EnsureVisible();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Exceptions thrown by the walk itself are stored, returned as false and raised
                // through ErrorEvent. Any node already selected stays selected.
                m_szErrorMessage = exc.Message;
                bRet = false;
                OnErrorEvent(m_szErrorMessage);
            }
            return bRet;
        }
        /// <summary>
        /// This replaces the node's children with the subfolders of the path in the node's Tag,
        /// each with a placeholder child, and returns their number. An unreadable folder raises
        /// ErrorEvent.
        /// </summary>
        private int SearchDirectoryTreeOne(TreeNode tnRoot)
        {
            //-------------------------------------------------------- 宣言
            int nItemCount = 0;
            // The node must carry a string path in Tag and belong to a TreeView, since that
            // TreeView's BeginUpdate and EndUpdate are called.
            String szPath = (String)tnRoot.Tag;
            //-------------------------------------------------------- 宣言
            //-------------------------------------------------- EXCEPTION開始
            try
            {
                // This also wipes any message left earlier in the surrounding SetSelectDirectory
                // call.
                ClearError();
                //-------------------------------------------------------- 再描画中
                tnRoot.TreeView.BeginUpdate();
                //--------------------------------------------- パスサイズがﾅﾝかある場合
                if (szPath.Length > 0)
                {
                    //--------------- [a]の部分からのディレクトリ情報を取得し追加
                    tnRoot.Nodes.Clear();
                    //--------------------------- パスのリストを取得し子ノードに追加
                    foreach (String sPath in Directory.GetDirectories(szPath))
                    {
                        //-------------------------------------- ディレクトリノー
                        //ド
                        TreeNode tnPath = tnRoot.Nodes.Add(Path.GetFileName(sPath));
                        // Closed-folder icon normally, open-folder icon while the node is
                        // selected.
                        tnPath.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                        tnPath.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                        tnPath.Tag = sPath;
                        tnPath.Nodes.Add("読み込み中...");
                        // For a node tagged "C:\Data" with subfolders "A" and "B", the count ends
                        // at 2 and the node holds those two children, each with its own
                        // placeholder.
                        nItemCount++;
                    }
                }
            }
            catch (Exception exc)
            {
                m_szErrorMessage = exc.Message;
                // On failure the count is reset to 0, so the caller sees no subfolders even if
                // some were added before the exception. An empty Tag also returns 0 and leaves the
                // children as they were.
                nItemCount = 0;
                OnErrorEvent(m_szErrorMessage);
            }
            //-------------------------------------------------- EXCEPTION終了
            finally
            {
                //---------------------------------------------------- 再描画終了
                tnRoot.TreeView.EndUpdate();
            }
            return nItemCount;
        }
        /// <summary>
        /// The selected node's text, not its path. ClearError runs first, so ErrorMessage is empty
        /// afterwards.
        /// </summary>
        public String GetSelectedDirectory()
        {
            String szDirectory = "";
            TreeNode tnNode = treeData.SelectedNode;
            ClearError();
            if (tnNode != null)
            {
                szDirectory = tnNode.Text;
            }
            return szDirectory;
        }
        /// <summary>
        /// The full path from the selected node's Tag, or an empty string when nothing is selected.
        /// </summary>
        public String GetSelectedDirectoryFull()
        {
            String szDirectory = "";
            TreeNode tnNode = treeData.SelectedNode;
            ClearError();
            if (tnNode != null)
            {
                szDirectory = (String)tnNode.Tag;
            }
            return szDirectory;
        }
        /// <summary>
        /// Works in two modes. With tnCurrent null it clears the whole tree, roots it at szRoot and
        /// stores the normalized root in m_szRootDirectory. Otherwise szRoot is replaced by the
        /// node's Tag, and that path's entries replace the node's children. Each path is sorted as
        /// a local path, a UNC path with a share part, or a bare UNC server name, whose shares are
        /// listed instead of folders. Failures set ErrorMessage and return false without raising
        /// ErrorEvent.
        /// </summary>
        private bool SetSubNode(TreeView tvData, TreeNode tnCurrent, String szRoot)
        {
            bool bRet = true;
            //-------------------------------------------------- EXCEPTION開始
            try
            {
                ClearError();
                //-------------------------------------------------------- 再描画中
                tvData.BeginUpdate();
                if (tnCurrent == null)
                {
                    //--------------------------------------- ネットワークのパスかチェック
                    if (!szRoot.StartsWith("\\\\"))
                    {
                        //--------------------------------------- バックスラッシュカット
                        szRoot = LIBFile.CutFilenameEndBackSlash(szRoot);
                        // A result ending in a colon gets its backslash back, so "D:" becomes
                        // "D:\" and names the drive's root folder rather than the current
                        // directory on that drive.
                        if (szRoot.Substring(szRoot.Length - 1) == ":")
                        {
                            szRoot = szRoot + "\\";
                        }
                        //--------------------------------------- サイズがゼロ以上
                        if (szRoot.Length > 0)
                        {
                            //--------------------------------------- ルートパスの制限
                            m_szRootDirectory = szRoot;
                            //-------------------------------------- ツリーの設定
                            //---------------------------------- イメージリストの設定
                            tvData.ImageList = ilistData.ImageListDrive;
                            //---------------------------------- ツリーの全クリア
                            tvData.Nodes.Clear();
                            // The root node gets its subfolders at once instead of a placeholder.
                            // Its Tag holds the same path, so a later expand reloads them.
                            TreeNode tnNode = tvData.Nodes.Add(szRoot);
                            tnNode.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                            tnNode.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                            tnNode.Tag = szRoot;
                            //---------------------------------- パスのリストを取得し
                            //子ノードに追加
                            String[] szDirectories = Directory.GetDirectories(szRoot);
                            if (szDirectories.Length > 0)
                            {
                                foreach (String szDirectory in szDirectories)
                                {
                                    //------------------------ ディレクトリノード
                                    String szName = Path.GetFileName(szDirectory);
                                    TreeNode tnPath = tnNode.Nodes.Add(szName);
                                    tnPath.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                                    tnPath.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                                    tnPath.Tag = szDirectory;
                                    // Each subfolder gets a placeholder so it can be expanded and
                                    // loaded on demand.
                                    tnPath.Nodes.Add("読み込み中...");
                                }
                            }
                        }
                        //-------------------------- サイズがゼロ、つまりからのパス
                        else
                        {
                            m_szErrorMessage = "ルートディレクトリが設定されていません"
;
                            bRet = false;
                        }
                    }
                    //--------------------------------------- ネットワークのパスかチェック
                    else if (szRoot.IndexOf("\\", 2) > 0)
                    {
                        //--------------------------------------- バックスラッシュカット
                        szRoot = LIBFile.CutFilenameEndBackSlash(szRoot);
                        // Reached for a UNC path with a backslash after the server name, such as
                        // "\\server\share": IndexOf from index 2 finds it at 8, so the share is
                        // browsed like a local folder.
                        if (szRoot.Substring(szRoot.Length - 1) == ":")
                        {
                            szRoot = szRoot + "\\";
                        }
                        //--------------------------------------- エス=0以上
                        if (szRoot.Length > 0)
                        {
                            //--------------------------------------- ルートパスの制限
                            m_szRootDirectory = szRoot;
                            //-------------------------------------- ツリーの設定
                            //---------------------------------- イメージリストの設定
                            tvData.ImageList = ilistData.ImageListDrive;
                            //---------------------------------- ツリーの全クリア
                            tvData.Nodes.Clear();
                            TreeNode tnNode = tvData.Nodes.Add(szRoot);
                            tnNode.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                            tnNode.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                            tnNode.Tag = szRoot;
                            //---------------------------------- パスのリストを取得し
                            //子ノードに追加
                            String[] szDirectories = Directory.GetDirectories(szRoot);
                            if (szDirectories.Length > 0)
                            {
                                foreach (String szDirectory in szDirectories)
                                {
                                    //------------------------ ディレクトリノード
                                    String szName
= Path.GetFileName(szDirectory);
                                    TreeNode tnPath = tnNode.Nodes.Add(szName);
                                    tnPath.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                                    tnPath.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                                    tnPath.Tag = szDirectory;
                                    tnPath.Nodes.Add("読み込み中...");
                                }
                            }
                        }
                        //-------------------------- エス=0、つまりからのパス
                        else
                        {
                            m_szErrorMessage = "ルートディレクトリが設定されていません"
;
                            bRet = false;
                        }
                    }
                    else
                    {
                        //-------------------------------------- ツリーの設定
                        //---------------------------------- イメージリストの設定
                        tvData.ImageList = ilistData.ImageListDrive;
                        //---------------------------------- ツリーの全クリア
                        tvData.Nodes.Clear();
                        // Reached for a bare server name such as "\\server", where no backslash
                        // follows index 2 and IndexOf returns -1. The node lists shares instead of
                        // folders.
                        TreeNode tnNode = tvData.Nodes.Add(szRoot);
                        tnNode.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkComputer;
                        tnNode.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkComputer;
                        tnNode.Tag = szRoot;
                        //--------------------------------------- ルートパスの制限
                        m_szRootDirectory = szRoot;
                        //-------------------------------------- netview
                        String[] szNetPath;
                        // Trim strips the backslashes, so "\\server" is passed as "server". Share
                        // names are added only when the call returns true; otherwise the node
                        // keeps no children.
                        if (Win32API.GetNetShareName(szRoot.Trim('\\'), false, out szNetPath))
                        {
                            //-------------------------------------- ツリー内に子ノードを追加
                            if (szNetPath.Length > 0)
                            {
                                foreach (String szPath in szNetPath)
                                {
                                    TreeNode tnPath = tnNode.Nodes.Add(szPath);
                                    tnPath.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkFolder;
                                    tnPath.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkFolder;
                                    // The Tag rebuilds a share path such as "\\server\share", so
                                    // expanding this node later takes the UNC share branch and
                                    // lists its folders.
                                    tnPath.Tag = szRoot + "\\" + szPath;
                                    tnPath.Nodes.Add("読み込み中...");
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An expand passes the node itself, so the path comes from its Tag. The szRoot
                    // argument, empty when called from treeData_AfterExpand, is ignored.
                    szRoot = (String)tnCurrent.Tag;
                    //--------------------------------------- ネットワークのパスかチェック
                    if (!szRoot.StartsWith("\\\\"))
                    {
                        //--------------------------------------- バックスラッシュカット
                        szRoot = LIBFile.CutFilenameEndBackSlash(szRoot);
                        if (szRoot.Substring(szRoot.Length - 1) == ":")
                        {
                            szRoot = szRoot + "\\";
                        }
                        //--------------------------------------- サイズがゼロ以上
                        if (szRoot.Length > 0)
                        {
                            //-------------------------------------- ツリーの設定
                            TreeNode tnNode = tnCurrent;
                            // Clearing first removes the placeholder and any children from a
                            // previous expand, so every expand rereads the folder and picks up
                            // changes on disk.
                            tnNode.Nodes.Clear();
                            //---------------------------------- パスのリストを取得し
                            //子ノードに追加
                            String[] szDirectories = Directory.GetDirectories(szRoot);
                            if (szDirectories.Length > 0)
                            {
                                foreach (String szDirectory in szDirectories)
                                {
                                    //------------------------ ディレクトリノード
                                    String szName = Path.GetFileName(szDirectory);
                                    TreeNode tnPath = tnNode.Nodes.Add(szName);
                                    tnPath.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                                    tnPath.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                                    tnPath.Tag = szDirectory;
                                    tnPath.Nodes.Add("読み込み中...");
                                }
                            }
                        }
                        //-------------------------- サイズがゼロ、つまりからのパス
                        else
                        {
                            m_szErrorMessage = "ルートディレクトリが設定されていません"
;
                            bRet = false;
                        }
                    }
                    //--------------------------------------- ネットワークのパスかチェック
                    else if (szRoot.IndexOf("\\", 2) > 0)
                    {
                        //--------------------------------------- バックスラッシュカット
                        szRoot = LIBFile.CutFilenameEndBackSlash(szRoot);
                        if (szRoot.Substring(szRoot.Length - 1) == ":")
                        {
                            szRoot = szRoot + "\\";
                        }
                        //--------------------------------------- エス=0以上
                        if (szRoot.Length > 0)
                        {
                            //-------------------------------------- ツリーの設定
                            TreeNode tnNode = tnCurrent;
                            tnNode.Nodes.Clear();
                            //---------------------------------- パスのリストを取得し
                            //子ノードに追加
                            String[] szDirectories = Directory.GetDirectories(szRoot);
                            if (szDirectories.Length > 0)
                            {
                                foreach (String szDirectory in szDirectories)
                                {
                                    //------------------------ ディレクトリノード
                                    string szName
= Path.GetFileName(szDirectory);
                                    TreeNode tnPath = tnNode.Nodes.Add(szName);
                                    tnPath.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                                    tnPath.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                                    tnPath.Tag = szDirectory;
                                    tnPath.Nodes.Add("読み込み中...");
                                }
                            }
                        }
                        //-------------------------- エス=0、つまりからのパス
                        else
                        {
                            m_szErrorMessage = "ルートディレクトリが設定されていません"
;
                            bRet = false;
                        }
                    }
                    else
                    {
                        //-------------------------------------- ツリーの設定
                        TreeNode tnNode = tnCurrent;
                        // Children are cleared before the share lookup, so a failed lookup leaves
                        // the server node with no children.
                        tnNode.Nodes.Clear();
                        //-------------------------------------- netview
                        String[] szNetPath;
                        if (Win32API.GetNetShareName(szRoot.Trim('\\'), false, out szNetPath))
                        {
                            if (szNetPath.Length > 0)
                            {
                                //-------------------------------------- パスのリストを取得し子ノードに追加
                                foreach (String szPath in szNetPath)
                                {
                                    TreeNode tnPath = tnNode.Nodes.Add(szPath);
                                    tnPath.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkFolder;
                                    tnPath.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkFolder;
                                    tnPath.Tag = szRoot + "\\" + szPath;
                                    tnPath.Nodes.Add("読み込み中...");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures here are only stored. An error while expanding a node appears in
                // ErrorMessage and the false result, but not as ErrorEvent.
                m_szErrorMessage = exc.Message;
                bRet = false;
            }
            //-------------------------------------------------- EXCEPTION終了
            finally
            {
                //---------------------------------------------------- 再描画終了
                tvData.EndUpdate();
            }
            return bRet;
        }
        //------------------------------------------------------- イベントハンドラ
        private void SELTALIATreeDirectory_Layout(Object sender, LayoutEventArgs e)
        {
            // The tree fills the control from its top-left corner. Height is then read back from
            // the tree so both report the same value.
            treeData.Width = Width;
            treeData.Height = Height;
            Height = treeData.Height;
        }
        //------------------------------------------------------- イベントハンドラ
        private void treeData_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Tree selection changes, including those made by SetSelectDirectory, reach
            // subscribers with this control as sender.
            OnAfterSelectEvent(this, EventArgs.Empty);
        }
        //------------------------------------------------------- イベントハンドラ
        private void treeData_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // The expanded node is refilled before subscribers hear of the expand, so an
            // AfterExpandEvent handler sees the loaded children. This also runs for expands
            // triggered by SetSelectDirectory.
            SetSubNode((TreeView)sender, e.Node, "");
            OnAfterExpandEvent(this, EventArgs.Empty);
        }
        //-------------------------------------------------------------------- イベント
        private void OnErrorEvent(String szErrorMessage)
        {
            //---------------------------------------------------------- イベント判定
            if (ErrorEvent != null)
            //---------------------------------------------------------- イベント判定
            {
                // Runs synchronously on the calling thread, and nothing happens when no handler is
                // attached.
                ErrorEvent(szErrorMessage);
            }
        }
        //-------------------------------------------------------------------- イベント
        private void OnAfterSelectEvent(object sender, EventArgs e)
        {
            //---------------------------------------------------------- イベント判定
            if (AfterSelectEvent != null)
            //---------------------------------------------------------- イベント判定
            {
                AfterSelectEvent(sender, e);
            }
        }
        //-------------------------------------------------------------------- イベント
        private void OnAfterExpandEvent(object sender, EventArgs e)
        {
            //---------------------------------------------------------- イベント判定
            if (AfterExpandEvent != null)
            //---------------------------------------------------------- イベント判定
            {
                AfterExpandEvent(sender, e);
            }
        }
        //-------------------------------------------------------------------- イベント
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not from a finalizer. The
            // tree, a child control, is disposed through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the tree and image holder, then wires the tree's AfterExpand and AfterSelect and
        /// the control's Layout. The tree's design size differs from the control's, and the Layout
        /// handler resizes it to match at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeData = new System.Windows.Forms.TreeView();
            this.ilistData = new SELTALIADirectoryControlImage(this.components);
            this.SuspendLayout();
            // 
            // treeData
            // 
            this.treeData.Location = new System.Drawing.Point(0, 0);
            this.treeData.Margin = new System.Windows.Forms.Padding(2);
            this.treeData.Name = "treeData";
            this.treeData.Size = new System.Drawing.Size(474, 441);
            this.treeData.TabIndex = 0;
            this.treeData.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeData_AfterExpand);
            this.treeData.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeData_AfterSelect);
            // 
            // SELTALIATreeDirectory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeData);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SELTALIATreeDirectory";
            this.Size = new System.Drawing.Size(447, 441);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.SELTALIATreeDirectory_Layout);
            this.ResumeLayout(false);
        }
    }
}
