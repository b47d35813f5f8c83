/*
 * Holds an INI file in memory as a list of sections, each holding key/value pairs. Reading takes
 * UTF-8 lines and skips comments and key lines that come before any section. Every public edit
 * goes through Change, which updates the buffer and also logs the edit. WriteINIFile either writes
 * out the buffer as it is, or first rereads the file on disk and replays the log onto it, so keys
 * that this object never touched keep their current disk values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace nsSDJINIFile
{
    /// <summary>
    /// INIファイルをメモリ上に保持して読み書きするクラス
    /// Sections and keys keep their file order and are matched without regard to case. Nothing
    /// reaches the disk until WriteINIFile, or, with EndingBufferFlush, until the object is
    /// finalized with unwritten changes.
    /// </summary>
    public class INIFile
    {
        /// <summary>
        /// 1セクション分のキーと値
        /// </summary>
        private class CSection
        {
            public string Name;
            /// <summary>
            /// Each entry is a two-element array {key, value}; SetKey updates element 1 in place.
            /// </summary>
            public List<string[]> Keys = new List<string[]>();
        }

        private string m_szFileName = "";
        /// <summary>
        /// Holds the last failure; a later success does not clear it.
        /// </summary>
        private string m_szErrorMessage = "";
        private bool m_blNewFile = false;
        private bool m_blEndingBufferFlush = true;
        private bool m_blChanged = false;
        private List<CSection> m_aSection = new List<CSection>();
        /// <summary>
        /// Changes since the last read or write, as {section, key, value}; a null value deletes the
        /// key and a null key the section. With NewFile false, WriteINIFile replays them on the file
        /// as it is on disk.
        /// </summary>
        private List<string[]> m_aszChange = new List<string[]>();

        public INIFile()
        {
        }

        /// <summary>
        /// 指定したファイルを読み込んだ状態で作成します。ファイルが無い場合は空のままです。
        /// </summary>
        public INIFile(string szFileName)
        {
            // When the file is missing, ReadINIFile records a message and leaves the buffer empty;
            // the constructor ignores the result.
            InitData(szFileName);
            ReadINIFile();
        }

        ~INIFile()
        {
            // Runs at a time chosen by the garbage collector; a failed write here is only recorded
            // in ErrorMessage.
            if (m_blEndingBufferFlush && m_blChanged)
            {
                WriteINIFile();
            }
        }

        /// <summary>
        /// Changing the name does not clear or reread the buffer; InitData and ReadINIFile do that.
        /// </summary>
        public string FileName
        {
            get { return m_szFileName; }
            set { m_szFileName = value; }
        }

        /// <summary>
        /// true: the buffer is the whole file; false: WriteINIFile merges the changes into the file
        /// on disk.
        /// </summary>
        public bool NewFile
        {
            get { return m_blNewFile; }
            set { m_blNewFile = value; }
        }

        public bool EndingBufferFlush
        {
            get { return m_blEndingBufferFlush; }
            set { m_blEndingBufferFlush = value; }
        }

        public string ErrorMessage
        {
            get { return m_szErrorMessage; }
        }

        /// <summary>
        /// ファイル名を設定し、バッファを空にします。
        /// </summary>
        public void InitData(string szFileName)
        {
            m_szFileName = szFileName;
            m_aSection.Clear();
            m_aszChange.Clear();
            m_blChanged = false;
        }

        /// <summary>
        /// ファイルをバッファに読み込みます。ファイルが無い場合はバッファを空にして false を返します。
        /// </summary>
        public bool ReadINIFile()
        {
            bool blResult = false;
            CSection cSection = null;

            // Reading discards the buffer and every unwritten change.
            m_aSection.Clear();
            m_aszChange.Clear();
            m_blChanged = false;
            try
            {
                if (File.Exists(m_szFileName))
                {
                    foreach (string szLine in File.ReadAllLines(m_szFileName, Encoding.UTF8))
                    {
                        string szData = szLine.Trim();
                        int iPos = szData.IndexOf('=');
                        // The header test comes before the '=' test, so "[a=b]" is read as a
                        // section. A repeated header returns the existing section, and its keys
                        // merge into it.
                        if (szData.StartsWith("[") && szData.EndsWith("]"))
                        {
                            // "[ Main ]" gives the section "Main".
                            cSection = GetSection(szData.Substring(1, szData.Length - 2).Trim(), true);
                        }
                        else if (cSection != null && iPos > 0 && !szData.StartsWith(";"))
                        {
                            // iPos > 0 needs a non-empty key, and lines starting with ';' are
                            // skipped as comments. "Name = abc" gives the key "Name" with the
                            // value "abc"; a repeated key keeps its first position and takes the
                            // later value.
                            SetKey(cSection, szData.Substring(0, iPos).Trim(), szData.Substring(iPos + 1).Trim());
                        }
                    }
                    blResult = true;
                }
                else
                {
                    m_szErrorMessage = "ファイルがありません[" + m_szFileName + "]";
                }
            }
            catch (Exception e)
            {
                // An exception part way through leaves the sections read so far in the buffer.
                m_szErrorMessage = e.Message;
            }
            return blResult;
        }

        /// <summary>
        /// バッファをファイルに書き込みます。
        /// </summary>
        public bool WriteINIFile()
        {
            bool blResult = false;
            try
            {
                if (!m_blNewFile && File.Exists(m_szFileName))
                {
                    // The log is copied first because ReadINIFile clears m_aszChange.
                    List<string[]> aszChange = new List<string[]>(m_aszChange);
                    ReadINIFile();
                    foreach (string[] aszData in aszChange)
                    {
                        // The edits are replayed with Apply rather than Change, so they are not
                        // logged again, and in their original order: deleting a key and then
                        // writing it again leaves the key present.
                        Apply(aszData[0], aszData[1], aszData[2]);
                    }
                }
                StringBuilder sbData = new StringBuilder();
                foreach (CSection cSection in m_aSection)
                {
                    // Sections without keys are written as a header only. Comments and blank lines
                    // from the read file are not written back.
                    sbData.Append("[" + cSection.Name + "]\r\n");
                    foreach (string[] aszKey in cSection.Keys)
                    {
                        sbData.Append(aszKey[0] + "=" + aszKey[1] + "\r\n");
                    }
                }
                // The file is written as UTF-8 without a BOM and is created or overwritten.
                File.WriteAllText(m_szFileName, sbData.ToString(), new UTF8Encoding(false));
                // After a successful write the buffer matches the file, so the log and the flag
                // are reset.
                m_aszChange.Clear();
                m_blChanged = false;
                blResult = true;
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
            }
            return blResult;
        }

        /// <summary>
        /// キーの値を取得します。セクションかキーが無い場合は既定値を返します。
        /// </summary>
        public string GetPrivateProfileString(string szSection, string szKey, string szDefault)
        {
            CSection cSection = GetSection(szSection, false);
            if (cSection != null)
            {
                foreach (string[] aszKey in cSection.Keys)
                {
                    if (string.Compare(aszKey[0], szKey, true) == 0)
                    {
                        return aszKey[1];
                    }
                }
            }
            return szDefault;
        }

        public bool WritePrivateProfileString(string szSection, string szKey, string szValue)
        {
            if (string.IsNullOrEmpty(szSection) || string.IsNullOrEmpty(szKey))
            {
                m_szErrorMessage = "セクション名とキー名を指定してください";
                return false;
            }
            // A null value is stored as "" because null in the change log means delete.
            return Change(szSection, szKey, (szValue == null) ? "" : szValue);
        }

        public bool DeleteKey(string szSection, string szKey)
        {
            // A null szKey makes this remove the whole section, the same as DeleteSection.
            return Change(szSection, szKey, null);
        }

        public bool DeleteSection(string szSection)
        {
            return Change(szSection, null, null);
        }

        /// <summary>
        /// Always returns true, and marks the object as changed even when a delete found nothing to
        /// remove.
        /// </summary>
        private bool Change(string szSection, string szKey, string szValue)
        {
            Apply(szSection, szKey, szValue);
            m_aszChange.Add(new string[] { szSection, szKey, szValue });
            m_blChanged = true;
            return true;
        }

        private void Apply(string szSection, string szKey, string szValue)
        {
            // A section is created only when a value is written; deleting from a missing section
            // does nothing.
            CSection cSection = GetSection(szSection, szValue != null);
            if (cSection == null)
            {
                return;
            }
            if (szKey == null)
            {
                m_aSection.Remove(cSection);
            }
            else if (szValue == null)
            {
                // Removes every key whose name matches, ignoring case.
                cSection.Keys.RemoveAll(aszKey => string.Compare(aszKey[0], szKey, true) == 0);
            }
            else
            {
                SetKey(cSection, szKey, szValue);
            }
        }

        /// <summary>
        /// Sections are matched ignoring case, and new sections are appended, so they are written
        /// after all existing ones.
        /// </summary>
        private CSection GetSection(string szSection, bool blCreate)
        {
            foreach (CSection cSection in m_aSection)
            {
                if (string.Compare(cSection.Name, szSection, true) == 0)
                {
                    return cSection;
                }
            }
            CSection cNewSection = null;
            if (blCreate)
            {
                cNewSection = new CSection();
                cNewSection.Name = szSection;
                m_aSection.Add(cNewSection);
            }
            return cNewSection;
        }

        /// <summary>
        /// An existing key keeps its position and its original spelling: writing "NAME" over "Name"
        /// is written back as "Name=value".
        /// </summary>
        private static void SetKey(CSection cSection, string szKey, string szValue)
        {
            foreach (string[] aszKey in cSection.Keys)
            {
                if (string.Compare(aszKey[0], szKey, true) == 0)
                {
                    aszKey[1] = szValue;
                    return;
                }
            }
            cSection.Keys.Add(new string[] { szKey, szValue });
        }
    }
}
