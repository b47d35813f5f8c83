/*
 * Gives each test its own folder under the system temp folder, builds files in it, and deletes it
 * all on Dispose. Write creates any missing parent folders first, while Sub only joins paths. Tree
 * turns a folder into a sorted list of lines so that two trees can be compared as arrays.
 */
using System;
using System.IO;

namespace CopyDirectory.Tests
{
    /// <summary>
    /// A fresh folder under the system temp folder, removed on Dispose.
    /// </summary>
    public sealed class TempDir : IDisposable
    {
        /// <summary>
        /// The "N" format is 32 hex digits without hyphens, so each instance gets its own name.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cdtest_" + Guid.NewGuid().ToString("N"));

        public TempDir()
        {
            Directory.CreateDirectory(Path);
        }

        public string Sub(string szName)
        {
            return System.IO.Path.Combine(Path, szName);
        }

        public string Write(string szName, string szText)
        {
            string szFile = Sub(szName);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(szFile));
            File.WriteAllText(szFile, szText);
            return szFile;
        }

        /// <summary>
        /// The folders and files under a folder as "relative path" lines, a file with its text.
        /// </summary>
        public static string[] Tree(string szRoot)
        {
            if (!Directory.Exists(szRoot))
            {
                // A missing folder gives an empty list rather than an exception.
                return new string[0];
            }
            string[] aszEntry = Directory.GetFileSystemEntries(szRoot, "*", SearchOption.AllDirectories);
            for (int i = 0; i < aszEntry.Length; i++)
            {
                // Skips the root and the separator after it, so root\a\b.txt becomes a\b.txt.
                string szName = aszEntry[i].Substring(szRoot.Length + 1);
                // Files become name=text and folders become name/, so an empty folder still shows
                // up.
                aszEntry[i] = File.Exists(aszEntry[i]) ? szName + "=" + File.ReadAllText(aszEntry[i]) : szName + "/";
            }
            // Ordinal sorting gives the same order under any culture.
            Array.Sort(aszEntry, StringComparer.Ordinal);
            return aszEntry;
        }

        public void Dispose()
        {
            try
            {
                foreach (string szFile in Directory.GetFiles(Path, "*", SearchOption.AllDirectories))
                {
                    // A read-only file would make the recursive delete fail, so its attributes are
                    // reset first.
                    File.SetAttributes(szFile, FileAttributes.Normal);
                }
                Directory.Delete(Path, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
