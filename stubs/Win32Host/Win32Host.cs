// STAND-IN for the Windows host: the user32.dll and netapi32.dll functions that
// nsSELTALIAWin32API calls. This machine has no Windows underneath, so:
// - ExitWindowsEx shuts nothing down, logs no one off and restarts nothing: it prints the
//   request it got and answers success;
// - the network enumeration reports this machine as the one server of its workgroup, and it
//   shares no folders.
using System;

namespace Win32Host
{
    /// <summary>
    /// user32.dll の代わり
    /// </summary>
    public static class User32
    {
        private const uint EWX_SHUTDOWN = 0x01;
        private const uint EWX_REBOOT = 0x02;

        public static bool ExitWindowsEx(uint uFlags, uint dwReason)
        {
            string szRequest = "EWX_LOGOFF";
            if ((uFlags & EWX_REBOOT) != 0)
            {
                szRequest = "EWX_REBOOT";
            }
            else if ((uFlags & EWX_SHUTDOWN) != 0)
            {
                szRequest = "EWX_SHUTDOWN";
            }
            Console.WriteLine("ExitWindowsEx(" + szRequest + ", 0x" + uFlags.ToString("X8") + ", reason 0x" + dwReason.ToString("X8") + "): stand-in, nothing was done");
            return true;
        }
    }

    /// <summary>
    /// netapi32.dll の代わり
    /// </summary>
    public static class NetApi32
    {
        /// <summary>
        /// The workgroup this machine belongs to.
        /// </summary>
        public static string GetJoinedWorkgroup()
        {
            return Environment.UserDomainName;
        }

        /// <summary>
        /// The servers of a workgroup: this machine in its own workgroup, none in any other.
        /// </summary>
        public static string[] NetServerEnum(string szWorkgroup)
        {
            if (string.Compare(szWorkgroup, GetJoinedWorkgroup(), true) == 0)
            {
                return new string[] { Environment.MachineName };
            }
            return new string[0];
        }

        /// <summary>
        /// The folders a server shares: none here.
        /// </summary>
        public static string[] NetShareEnum(string szServer)
        {
            return new string[0];
        }
    }
}
