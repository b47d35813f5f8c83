/*
 * Thin static wrappers that pass Windows shutdown and network lookups to the Win32Host User32 and
 * NetApi32 classes and shape what comes back. The server list is cut to a maximum the caller
 * gives, and hidden shares can be filtered out. Both list methods always return true, so their
 * flag never reports a failure.
 */
using System.Collections.Generic;
using Win32Host;

namespace nsSELTALIAWin32API
{
    /// <summary>
    /// Windows API を呼び出すクラス
    /// </summary>
    public class Win32API
    {
        /// <summary>
        /// Windows を終了（シャットダウン・再起動・ログオフ）します。
        /// </summary>
        public static bool ExitWindows(USER32.EExitWindowsExFlag eFlag)
        {
            return User32.ExitWindowsEx((uint)eFlag, 0);
        }

        /// <summary>
        /// このコンピュータが属するワークグループ名を取得します。
        /// </summary>
        public static string GetWorkgroupName()
        {
            return NetApi32.GetJoinedWorkgroup();
        }

        /// <summary>
        /// ワークグループのコンピュータ名を取得します。
        /// </summary>
        /// <param name="szWorkgroup">ワークグループ名</param>
        /// <param name="iCount">[In] 取得する最大数、[Out] 取得した数</param>
        /// <param name="aszServer">コンピュータ名</param>
        public static bool GetNetServerName(string szWorkgroup, ref int iCount, out string[] aszServer)
        {
            List<string> aszList = new List<string>(NetApi32.NetServerEnum(szWorkgroup));
            // iCount works both ways. If 5 servers are found with iCount 3, the first 3 are kept
            // and iCount stays 3. If 2 are found with iCount 3, both are kept and iCount becomes
            // 2. A negative iCount makes RemoveRange throw.
            if (aszList.Count > iCount)
            {
                aszList.RemoveRange(iCount, aszList.Count - iCount);
            }
            aszServer = aszList.ToArray();
            iCount = aszServer.Length;
            return true;
        }

        /// <summary>
        /// コンピュータの共有フォルダ名を取得します。
        /// </summary>
        /// <param name="szServer">コンピュータ名（「\\」なし）</param>
        /// <param name="blHidden">true: 「$」で終わる隠し共有も含める</param>
        /// <param name="aszShare">共有フォルダ名</param>
        public static bool GetNetShareName(string szServer, bool blHidden, out string[] aszShare)
        {
            List<string> aszList = new List<string>(NetApi32.NetShareEnum(szServer));
            if (!blHidden)
            {
                // A share counts as hidden only by a trailing '$': 'ADMIN$' is dropped and 'Data'
                // is kept.
                aszList.RemoveAll(szShare => szShare.EndsWith("$"));
            }
            aszShare = aszList.ToArray();
            return true;
        }
    }
}
