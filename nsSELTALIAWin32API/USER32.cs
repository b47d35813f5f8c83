namespace nsSELTALIAWin32API
{
    /// <summary>
    /// user32.dll の定義
    /// </summary>
    public class USER32
    {
        /// <summary>
        /// ExitWindowsEx に渡すフラグ
        /// </summary>
        public enum EExitWindowsExFlag : uint
        {
            EWX_LOGOFF = 0x00,      // ログオフ
            EWX_SHUTDOWN = 0x01,    // シャットダウン
            EWX_REBOOT = 0x02,      // 再起動
        };
    }
}
