/*
 * Covers the shared helpers: INIFile storage, LIBMath parsing and truncation, and LIBString
 * wildcard matching, substring, URL decoding and version splitting. The INIFile tests show that
 * lookups ignore case, that an empty key is refused, and that WriteINIFile merges with what is on
 * disk unless NewFile is set. Each test needs only literal inputs and, at most, its own temp
 * folder.
 */
using System.IO;
using nsSDJINIFile;
using nsSELTALIAMath;
using nsValleTec;
using Xunit;

namespace CopyDirectory.Tests
{
    public class INIFileTests
    {
        [Fact]
        public void WritesReadsAndDeletes()
        {
            using (TempDir cDir = new TempDir())
            {
                string szFile = cDir.Sub("a.ini");
                INIFile cIni = new INIFile();
                // The file does not exist yet, and the written keys are checked only after
                // WriteINIFile, through a new instance.
                cIni.InitData(szFile);
                Assert.True(cIni.WritePrivateProfileString("S1", "k1", "v1"));
                Assert.True(cIni.WritePrivateProfileString("S1", "k2", "v2"));
                Assert.True(cIni.WritePrivateProfileString("S2", "k", "x=y"));
                // An empty key is refused with false and adds nothing.
                Assert.False(cIni.WritePrivateProfileString("S1", "", "v"));
                cIni.DeleteKey("S1", "k2");
                Assert.True(cIni.WriteINIFile());

                INIFile cRead = new INIFile(szFile);
                // Lookups ignore case, so "s1" and "K1" find the entry written as S1 and k1.
                Assert.Equal("v1", cRead.GetPrivateProfileString("s1", "K1", "d"));
                Assert.Equal("d", cRead.GetPrivateProfileString("S1", "k2", "d"));
                // A value that contains = comes back whole.
                Assert.Equal("x=y", cRead.GetPrivateProfileString("S2", "k", "d"));
                // DeleteSection affects lookups at once, without writing the file.
                cRead.DeleteSection("S2");
                Assert.Equal("d", cRead.GetPrivateProfileString("S2", "k", "d"));
            }
        }

        [Fact]
        public void MissingFileGivesDefaults()
        {
            using (TempDir cDir = new TempDir())
            {
                INIFile cIni = new INIFile(cDir.Sub("none.ini"));
                // A missing file makes ReadINIFile return false with an error message, yet lookups
                // still fall back to their defaults.
                Assert.False(cIni.ReadINIFile());
                Assert.NotEqual("", cIni.ErrorMessage);
                Assert.Equal("def", cIni.GetPrivateProfileString("S", "k", "def"));
            }
        }

        [Fact]
        public void NewFileReplacesWhileUpdateMergesWithDisk()
        {
            using (TempDir cDir = new TempDir())
            {
                string szFile = cDir.Write("a.ini", "[S]\r\nold=1\r\ngone=2\r\n");

                // Without NewFile, the key already on disk (old) survives, new is added and the
                // deleted key (gone) is dropped.
                INIFile cUpdate = new INIFile();
                cUpdate.InitData(szFile);
                cUpdate.WritePrivateProfileString("S", "new", "3");
                cUpdate.DeleteKey("S", "gone");
                Assert.True(cUpdate.WriteINIFile());
                INIFile cRead = new INIFile(szFile);
                Assert.Equal("1", cRead.GetPrivateProfileString("S", "old", ""));
                Assert.Equal("3", cRead.GetPrivateProfileString("S", "new", ""));
                Assert.Equal("", cRead.GetPrivateProfileString("S", "gone", ""));

                INIFile cNew = new INIFile();
                cNew.InitData(szFile);
                // With NewFile set, the write replaces the whole file, so section S and its old
                // key disappear.
                cNew.NewFile = true;
                cNew.WritePrivateProfileString("T", "only", "4");
                Assert.True(cNew.WriteINIFile());
                cRead = new INIFile(szFile);
                Assert.Equal("", cRead.GetPrivateProfileString("S", "old", ""));
                Assert.Equal("4", cRead.GetPrivateProfileString("T", "only", ""));
            }
        }
    }

    public class LIBMathTests
    {
        [Fact]
        public void AcceptsNumbersAndBooleansAndRefusesOthers()
        {
            int iData = 5;
            Assert.True(LIBMath.CheckNumber("-12", ref iData));
            Assert.Equal(-12, iData);
            Assert.False(LIBMath.CheckNumber("12a", ref iData));
            Assert.False(LIBMath.CheckNumber("", ref iData));
            // After the two failed parses, iData still holds -12, so a failed check leaves the ref
            // argument unchanged.
            Assert.Equal(-12, iData);

            double dblData = 0;
            // The value is formatted with the current culture, so the input uses the machine's own
            // decimal separator.
            Assert.True(LIBMath.CheckNumber((2.5).ToString(), ref dblData));
            Assert.Equal(2.5, dblData);
            Assert.False(LIBMath.CheckNumber("abc", ref dblData));

            bool blData = false;
            Assert.True(LIBMath.CheckBoolean("true", ref blData));
            Assert.True(blData);
            // "1" is not accepted as a boolean; only the word form is checked as valid.
            Assert.False(LIBMath.CheckBoolean("1", ref blData));
        }

        [Fact]
        public void SimekiriTruncates()
        {
            // eSIMEKIRI cuts the digits after the given place instead of rounding. 1.29 at one
            // place gives 1.2, -3.9 at zero places gives -3.0 (toward zero, not -4), and 90.99
            // formats as "90". The trailing 10 is the precision of the double comparison.
            Assert.Equal(1.2, LIBMath.HasuSyori(1.29, 1, LIBMath.EHASUSYORI.eSIMEKIRI), 10);
            Assert.Equal(-3.0, LIBMath.HasuSyori(-3.9, 0, LIBMath.EHASUSYORI.eSIMEKIRI));
            Assert.Equal("90", LIBMath.HasuSyoriS(90.99, 0, LIBMath.EHASUSYORI.eSIMEKIRI));
        }
    }

    public class LIBStringTests
    {
        [Fact]
        public void CheckWildcardMatchesFromTheStart()
        {
            // Matching ignores case and must cover the whole name. "ba1" fails "a?" because the
            // match starts at the first character, "atxt" fails "*.txt" for lack of the dot, and
            // parentheses are matched literally.
            Assert.True(LIBString.CheckWildcard("report.TXT", "*.txt"));
            Assert.True(LIBString.CheckWildcard("a1", "a?"));
            Assert.False(LIBString.CheckWildcard("ba1", "a?"));
            Assert.False(LIBString.CheckWildcard("atxt", "*.txt"));
            Assert.True(LIBString.CheckWildcard("a(1).txt", "a(1).*"));
        }

        [Fact]
        public void MidAndUrlDecoding()
        {
            // Start 2 lands on "c", so the start is zero-based, and a length past the end stops at
            // the end of the string.
            Assert.Equal("cd", LIBString.Mid("abcd", 2, 10));
            // Both the %u and %U prefixes are decoded, each followed by the character's code in
            // four hex digits.
            Assert.Equal("あい", LIBString.URLDecodeUnicodeString("%u3042%U3044"));
            Assert.Equal("", LIBString.URLDecodeUTF8String(""));
        }

        [Fact]
        public void DivVersionSplitsFourParts()
        {
            string szMajor = "", szMinor = "", szBuild = "", szRevision = "";
            Assert.True(LIBString.DivVersion("1.2.3.4", ref szMajor, ref szMinor, ref szBuild, ref szRevision));
            Assert.Equal(new[] { "1", "2", "3", "4" }, new[] { szMajor, szMinor, szBuild, szRevision });
            // The missing build and revision are set to empty strings, replacing the 3 and 4 left
            // from the previous call.
            Assert.True(LIBString.DivVersion("7.8", ref szMajor, ref szMinor, ref szBuild, ref szRevision));
            Assert.Equal(new[] { "7", "8", "", "" }, new[] { szMajor, szMinor, szBuild, szRevision });
        }
    }
}
