/*
 * Holds a snapshot of one file or directory: its full path and the parts split from it, whether it
 * exists, its times, attributes, size and access-control object, plus a destination path, size and
 * write time and a mode number that this class only stores. GetDirectoryFileInfo fills the
 * snapshot from the file system. RootDir must be set before that call for FullPathWithoutRoot to
 * come out relative to it. Instances sort by that relative path through both comparison
 * interfaces. Clear resets the fields and CopyTo writes them into another instance.
 * GetDirectoryFileInfo reports failure by returning false, with ErrorMessage set for most causes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace nsZenroVex
{
    /// <summary>
    /// Both comparison interfaces order by FullPathWithoutRoot alone, so entries under different
    /// roots with the same relative path compare equal. List.Sort with no comparer uses CompareTo,
    /// and any instance can also be passed as an explicit IComparer.
    /// </summary>
    public class CDirectoryFileInfo:IComparer<CDirectoryFileInfo> , IComparable<CDirectoryFileInfo>
    {
        // ディレクトリかファイルの情報を管理するクラス

        //使い方
        //（１）クラスをインスタンス化する
        //（２）変数を初期化する 
        //（３）現在の情報を取得する場合は GetDirectoryFileInfo（）
        //（４）変数にデータを割り当てる場合は直接代入する
        //（５）ほかのインスタンスにコピーする場合は CopyTo（）

        //---- PUBLIC メンバー ----

        //---- PRIVATE メンバー ----

        private bool m_blDirectoryFileKind;
        private bool m_blExist;
        private DateTime m_dtCreationTime;
        private DateTime m_dtLastWriteTime;
        private DateTime m_dtLastAccessTime;
        /// <summary>
        /// GetDirectoryFileInfo fills only one of these two security objects, m_fsAccessControl for
        /// a file and m_dsAccessControl for a directory; the other keeps its earlier value, which
        /// is null after construction or Clear.
        /// </summary>
        private System.Security.AccessControl.FileSecurity m_fsAccessControl;
        private System.Security.AccessControl.DirectorySecurity m_dsAccessControl;
        private long m_lFileSize;

        private int m_iRunMode;

        /// <summary>
        /// Only the property setters write these two destination values; neither Clear nor CopyTo
        /// touches them.
        /// </summary>
        private long m_lDestFileSize;
        private DateTime m_dtDestLastWriteTime;

        /// <summary>
        /// GetDirectoryFileInfo sets this on some failures but never clears it on success, so read
        /// it only after a false result, or call ClearError before the lookup.
        /// </summary>
        private string m_szErrorMessage = "";
        private string m_szRootDir = "";
        private string m_szFullPath = "";
        private string m_szFullPathWithoutRoot = "";
        private string m_szDir = "";
        private string m_szFilenameExt = "";
        private string m_szFilename = "";
        private string m_szExt = "";
        /// <summary>
        /// Archive is both the starting value and the value Clear restores; only the file branch of
        /// GetDirectoryFileInfo replaces it.
        /// </summary>
        private FileAttributes m_faAttribute = FileAttributes.Archive;
        private string m_szDestPath = "";

        //---- メソッドのオーバーライド ----

        //------------------------------------------------------------------
        //---- コンストラクション＆デストラクション ----
        public CDirectoryFileInfo()
        {
        }

        //-------------------------------------------------------------
        //---- プロパティー ----

        public string ErrorMessage
        {
            get
            {
                return (m_szErrorMessage);
            }
        }

        public string RootDir
        {
            get
            {
                return (m_szRootDir);
            }
            set
            {
                m_szRootDir = value;
            }
        }

        public string FullPath
        {
            get
            {
                return (m_szFullPath);
            }
            set
            {
                m_szFullPath = value;
            }
        }

        public string FullPathWithoutRoot
        {
            get
            {
                return (m_szFullPathWithoutRoot);
            }
            set
            {
                m_szFullPathWithoutRoot = value;
            }
        }

        public string Dir
        {
            get
            {
                return (m_szDir);
            }
            set
            {
                m_szDir = value;
            }
        }

        public string FilenameExt
        {
            get
            {
                return (m_szFilenameExt);
            }
            set
            {
                m_szFilenameExt = value;
            }
        }

        public string Filename
        {
            get
            {
                return (m_szFilename);
            }
            set
            {
                m_szFilename = value;
            }
        }

        public string Ext
        {
            get
            {
                return (m_szExt);
            }
            set
            {
                m_szExt = value;
            }
        }

        /// <summary>
        /// True means directory and false means file: GetDirectoryFileInfo uses it to choose
        /// between Directory.Exists and File.Exists and between DirectoryInfo and FileInfo.
        /// </summary>
        public bool DirectoryFileKind
        {
            get
            {
                return (m_blDirectoryFileKind);
            }
            set
            {
                m_blDirectoryFileKind = value;
            }
        }

        /// <summary>
        /// Written by GetDirectoryFileInfo only once the existence check runs; an empty path or one
        /// without a backslash leaves the previous value.
        /// </summary>
        public bool Exist
        {
            get
            {
                return (m_blExist);
            }
            set
            {
                m_blExist = value;
            }
        }

        public FileAttributes Attribute
        {
            get
            {
                return (m_faAttribute);
            }
            set
            {
                m_faAttribute = value;
            }
        }

        public DateTime CreationTime
        {
            get
            {
                return (m_dtCreationTime);
            }
            set
            {
                m_dtCreationTime = value;
            }
        }

        public DateTime LastWriteTime
        {
            get
            {
                return (m_dtLastWriteTime);
            }
            set
            {
                m_dtLastWriteTime = value;
            }
        }

        public DateTime LastAccessTime
        {
            get
            {
                return (m_dtLastAccessTime);
            }
            set
            {
                m_dtLastAccessTime = value;
            }
        }

        public System.Security.AccessControl.FileSecurity AccessControlFile
        {
            get
            {
                return (m_fsAccessControl);
            }
            set
            {
                m_fsAccessControl = value;
            }
        }

        public System.Security.AccessControl.DirectorySecurity AccessControlDirectory
        {
            get
            {
                return (m_dsAccessControl);
            }
            set
            {
                m_dsAccessControl = value;
            }
        }

        /// <summary>
        /// Filled only for files, from FileInfo.Length in bytes; a directory lookup leaves whatever
        /// value was there.
        /// </summary>
        public long FileSize
        {
            get
            {
                return (m_lFileSize);
            }
            set
            {
                m_lFileSize = value;
            }
        }

        public int RunMode
        {
            get
            {
                return (m_iRunMode);
            }
            set
            {
                m_iRunMode = value;
            }
        }

        public string DestPath
        {
            get
            {
                return (m_szDestPath);
            }
            set
            {
                m_szDestPath = value;
            }
        }

        public long DestFileSize
        {
            get
            {
                return (m_lDestFileSize);
            }
            set
            {
                m_lDestFileSize = value;
            }
        }

        public DateTime DestLastWriteTime
        {
            get
            {
                return (m_dtDestLastWriteTime);
            }
            set
            {
                m_dtDestLastWriteTime = value;
            }
        }

        //----

        public void ClearError()
        {
            this.SetError("");
        }

        private void SetError(string szMessage)
        {
            m_szErrorMessage = szMessage;
        }

        /// <summary>
        /// Uses string.CompareTo, which compares by the current culture; a null x or y throws
        /// NullReferenceException.
        /// </summary>
        public int Compare(CDirectoryFileInfo x, CDirectoryFileInfo y)
        {
            return (x.FullPathWithoutRoot.CompareTo(y.FullPathWithoutRoot));
        }

        /// <summary>
        /// Same ordering as Compare with this instance on the left: a result below zero sorts this
        /// entry first. A null argument throws NullReferenceException.
        /// </summary>
        public int CompareTo(CDirectoryFileInfo x)
        {
            return (this.m_szFullPathWithoutRoot.CompareTo(x.FullPathWithoutRoot));
        }

        //------------------------------------------------------------------------------
        //-------- メソッド ----

        public void Clear()
        {
            //初期化
            m_szRootDir = "";
            // Resets the path parts, flags, times, security objects, size, RunMode, DestPath and
            // the error text; DestFileSize and DestLastWriteTime keep their values.
            m_szFullPath = "";
            m_szFullPathWithoutRoot = "";
            m_szDir = "";
            m_szFilenameExt = "";
            m_szFilename = "";
            m_szExt = "";
            m_blDirectoryFileKind = false;
            m_blExist = false;
            m_faAttribute = FileAttributes.Archive;
            //ファイルの属性
            m_dtCreationTime = default(DateTime);
            //ファイルが作成された日時
            m_dtLastWriteTime = default(DateTime);
            //ファイルが最後に書き込まれた日付および時刻
            m_dtLastAccessTime = default(DateTime);
            //ファイルが最後にアクセスされた日付および時刻
            m_fsAccessControl = null;
            //ファイルの時
            m_dsAccessControl = null;
            //ディレクトリの時
            m_lFileSize = 0;
            //ファイルサイズ
            m_iRunMode = 0;
            m_szDestPath = "";
            this.ClearError();
        }

        /// <summary>
        /// Writes this instance's fields into the object passed in. The reference itself is never
        /// reassigned, so dfiDest must already exist; a null one throws NullReferenceException. The
        /// security objects are copied as references, so both instances share them afterwards.
        /// </summary>
        public void CopyTo(ref CDirectoryFileInfo dfiDest)
        {
            //コピー
            dfiDest.m_szRootDir = m_szRootDir;
            dfiDest.m_szFullPath = m_szFullPath;
            dfiDest.m_szFullPathWithoutRoot = m_szFullPathWithoutRoot;
            dfiDest.m_szDir = m_szDir;
            dfiDest.m_szFilenameExt = m_szFilenameExt;
            dfiDest.m_szFilename = m_szFilename;
            dfiDest.m_szExt = m_szExt;
            dfiDest.m_blDirectoryFileKind = m_blDirectoryFileKind;
            dfiDest.m_blExist = m_blExist;
            dfiDest.m_faAttribute = m_faAttribute;
            dfiDest.m_dtCreationTime = m_dtCreationTime;
            dfiDest.m_dtLastWriteTime = m_dtLastWriteTime;
            dfiDest.m_dtLastAccessTime = m_dtLastAccessTime;
            dfiDest.m_fsAccessControl = m_fsAccessControl;
            dfiDest.m_dsAccessControl = m_dsAccessControl;
            dfiDest.m_lFileSize = m_lFileSize;
            dfiDest.m_iRunMode = m_iRunMode;
            dfiDest.m_szDestPath = m_szDestPath;
            // The error text goes through SetError because it has no public setter.
            dfiDest.SetError(m_szErrorMessage);
        }

        /// <summary>
        /// Returns true only when the path is non-empty, contains a backslash, exists as the
        /// requested kind and every metadata read succeeds. szFullPath must not be null, since its
        /// Length is read first. Fields are updated step by step, so a false result can leave some
        /// of them already changed.
        /// </summary>
        public Boolean GetDirectoryFileInfo(string szFullPath, bool blDirectoryFileKind)
        {
            Boolean blRet = false;
            bool blTrue = false;
            Boolean blReady = false;

            DirectoryInfo di = null;
            FileInfo fi = null;

            blReady = true;

            // An empty path returns false without touching ErrorMessage or any field.
            if (szFullPath.Length > 0)
            {
                m_blDirectoryFileKind = blDirectoryFileKind;
                if (blReady)
                {
                    // A path with no backslash, such as "a.txt", is rejected; "C:\a.txt" passes.
                    // FullPath is stored only after this check.
                    if (szFullPath.IndexOf(@"\") < 0)
                    {
                        blReady = false;
                        this.SetError("フルパス名ではないと思われます");
                    }
                    else
                    {
                        m_szFullPath = szFullPath;
                    }
                }
                if (blReady)
                {
                    //存在チェック
                    if (blDirectoryFileKind)
                    {
                        // A missing path makes the result false and sets Exist to false, but the
                        // check below still runs so that a name clash can be reported.
                        blTrue = Directory.Exists(szFullPath);
                    }
                    else
                    {
                        blTrue = File.Exists(szFullPath);
                    }
                    if (!blTrue)
                    {
                        blReady = false;
                        m_blExist = false;
                    }
                    else
                    {
                        m_blExist = true;
                    }
                    // Looks for the other kind under the same name. When the requested kind is
                    // missing but the other one exists, for example a file where a directory was
                    // asked for, ErrorMessage says so; a path that is simply missing leaves
                    // ErrorMessage unchanged.
                    if (blDirectoryFileKind)
                    {
                        blTrue = File.Exists(szFullPath);
                        if (blTrue && (!m_blExist))
                        {
                            this.SetError("指定されたディレクトリと同じ名前のファイルがあります");
                        }
                    }
                    else
                    {
                        blTrue = Directory.Exists(szFullPath);
                        if (blTrue && (!m_blExist))
                        {
                            this.SetError("指定されたファイルと同じ名前のディレクトリがあります");
                        }
                    }
                }
                if (blReady)
                {
                    try
                    {
                        // blTrue is reused here as the success flag for the metadata reads; only
                        // the catch below sets it to false.
                        blTrue = true; //OKに設定

                        //フルパスを分解
                        m_szDir = System.IO.Path.GetDirectoryName(szFullPath);
                        // Path splits the text without touching the disk: for "C:\a\b.txt", Dir is
                        // "C:\a", FilenameExt "b.txt", Filename "b" and Ext ".txt".
                        m_szFilenameExt = System.IO.Path.GetFileName(szFullPath);
                        m_szFilename = System.IO.Path.GetFileNameWithoutExtension(szFullPath);
                        m_szExt = System.IO.Path.GetExtension(szFullPath);

                        // Cuts by length only. With RootDir "C:\src" and path "C:\src\a\b.txt",
                        // the first 6 characters are removed, giving "\a\b.txt".
                        if (m_szRootDir.Length > 0 && m_szRootDir.Length <= szFullPath.Length)
                        {
                            m_szFullPathWithoutRoot = szFullPath.Substring(m_szRootDir.Length);
                        }
                        else
                        {
                            // With no RootDir, or one longer than the path, the relative path
                            // becomes a backslash plus the file name, for example "\b.txt".
                            m_szFullPathWithoutRoot = @"\" + m_szFilenameExt;
                        }

                        //情報の取得
                        if (blDirectoryFileKind)
                        {
                            //ディレクトリ
                            di = new DirectoryInfo(szFullPath);
                            // The directory branch reads the times and DirectorySecurity but
                            // leaves Attribute, FileSize and the FileSecurity object as they were.
                            m_dtCreationTime = di.CreationTime; //ディレクトリが作成された日時
                            m_dtLastWriteTime = di.LastWriteTime; //ディレクトリが最後に書き込まれた日付および時刻
                            m_dtLastAccessTime = di.LastAccessTime; //ディレクトリが最後にアクセスされた日付および時刻
                            m_dsAccessControl = di.GetAccessControl(); //ディレクトリに関する情報を扱う、DirectorySecurity を返します
                        }
                        else
                        {
                            //ファイル
                            fi = new FileInfo(szFullPath);
                            // The file branch also reads Attributes and Length. Any exception from
                            // these reads, such as a file removed after the existence check, is
                            // caught below.
                            m_dtCreationTime = fi.CreationTime; //ファイルが作成された日
                            m_dtLastWriteTime = fi.LastWriteTime; //ファイルが最後に書き込まれた日付および時刻
                            m_dtLastAccessTime = fi.LastAccessTime; //ファイルが最後にアクセスされた日付および時刻
                            m_faAttribute = fi.Attributes; //ファイルの属性
                            m_fsAccessControl = fi.GetAccessControl(); //ファイルに関する情報を扱う、FileSecurity を返します
                            m_lFileSize = fi.Length; //ファイルのサイズ
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception text becomes ErrorMessage; fields already set before the
                        // exception keep their new values.
                        blTrue = false; //NGに設定
                        this.SetError(ex.Message);
                    }
                    if (!blTrue)
                    {
                        blReady = false;
                    }
                }
            }
            else
            {
                blReady = false;
            }
            // blReady is cleared by each failed step above, so the result is true only if no step
            // failed.
            if (blReady)
            {
                blRet = true;
            }
            else
            {
                blRet = false;
            }
            return (blRet);
        }
    }
}
