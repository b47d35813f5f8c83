/*
 * Checks Windows-style directory paths and file names, and trims trailing backslashes from paths.
 * The checks return an empty string when a name is acceptable, or a Japanese message naming the
 * first problem. The directory check rejects null and blank input, while the file-name check lets
 * null and empty names pass.
 */
namespace nsZenroVex
{
    /// <summary>
    /// ファイル名・ディレクトリ名関係のクラス
    /// The names are checked against the Windows rules, whatever the system the program runs on.
    /// </summary>
    public class LIBFile
    {
        /// <summary>
        /// Backslash, slash and colon are left out of this list because a path needs them; the
        /// colon is checked by its position afterwards.
        /// </summary>
        private const string INVALID_DIRECTORY_CHAR = "<>\"|?*";     // ディレクトリ名（パス）に使えない文字
        private const string INVALID_FILENAME_CHAR = "\\/:<>\"|?*";  // ファイル名に使えない文字

        /// <summary>
        /// ディレクトリ名（フルパス）が使えるか検査します。
        /// </summary>
        /// <returns>使える場合は ""、使えない場合はその理由</returns>
        public static string CheckDirectoryname(string szDirectory)
        {
            if (szDirectory == null || szDirectory.Trim().Length == 0)
            {
                return "ディレクトリ名がありません";
            }
            foreach (char cData in szDirectory)
            {
                // Every control character below space, such as a tab or newline, is rejected along
                // with the listed characters, and the first offending one is quoted in the
                // message.
                if (cData < ' ' || INVALID_DIRECTORY_CHAR.IndexOf(cData) >= 0)
                {
                    return "ディレクトリ名に使えない文字があります「" + cData + "」";
                }
            }
            // 「:」はドライブ名の後ろにだけ使える (例: C:\Data)
            int iColon = szDirectory.IndexOf(':');
            // Only a single colon at index 1 passes. 'C:\Data' passes. 'Data:x' fails because its
            // colon is at 4. 'C:\a:b' fails because a second colon is found from index 2.
            if (iColon >= 0 && (iColon != 1 || szDirectory.IndexOf(':', 2) >= 0))
            {
                return "ディレクトリ名に使えない位置に「:」があります";
            }
            return "";
        }

        /// <summary>
        /// ファイル名（パスを含まない名前）に使えない文字が無いか検査します。空の名前は検査しません。
        /// </summary>
        /// <returns>使える場合は ""、使えない場合はその理由</returns>
        public static string CheckFilenameString(string szFilename)
        {
            if (szFilename == null)
            {
                return "";
            }
            foreach (char cData in szFilename)
            {
                if (cData < ' ' || INVALID_FILENAME_CHAR.IndexOf(cData) >= 0)
                {
                    return "ファイル名に使えない文字があります「" + cData + "」";
                }
            }
            return "";
        }

        /// <summary>
        /// 末尾の「\」を取り除きます。例: "C:\Data\" は "C:\Data"、"C:\" は "C:"
        /// </summary>
        public static string CutFilenameEndBackSlash(string szFilename)
        {
            string szResult = (szFilename == null) ? "" : szFilename;
            // The loop removes every trailing backslash, so 'C:\Data' followed by two backslashes
            // becomes 'C:\Data', and null becomes an empty string.
            while (szResult.EndsWith("\\"))
            {
                szResult = szResult.Substring(0, szResult.Length - 1);
            }
            return szResult;
        }
    }
}
