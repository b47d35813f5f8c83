/*
 * Static text helpers for substrings, version splitting, date and duration formatting, wildcard
 * matching, URL percent-decoding and guessing the character encoding of a byte array. Left, Right
 * and the one-argument Mid clamp their arguments and then call the three-argument Mid, which
 * returns "" instead of throwing; DivVersion builds on Left and Mid. Each URLDecode…String method
 * first turns the text into raw bytes with URLDecodeStringToByte and then decodes them, either
 * with a fixed encoding or, in URLDecodeString, with the charset name that GetCode guesses.
 * GetTextEncoding is an instance method: it tries byte order marks, then IsJis and IsAscii, then
 * compares the byte counts from IsUTF8, IsSJIS and IsEUC. No method keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace nsValleTec
{
	/// <summary>
	/// 文字列関係のクラス
	/// </summary>
	public class LIBString
	{
		/// <summary>
		/// 半角文字の定義
		/// </summary>
		private const string STRING_NUM = "0123456789ABCDEF"; // 0～9及びA～FまでのHEXで扱う半角文字のデータ
		// 16進数の文字列

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LIBString()
		{
			// 処理なし
		}

		/// <summary>
		/// 指定した文字列の先行および後続の空白文字をすべて削除します。
		/// </summary>
		/// <param name="szString">対象の文字列</param>
		/// <returns>空白文字を削除した文字列</returns>
		public static string Trim(string szString)
		{
			string szRetData = "";
			try
			{
				// Strips ASCII space, the full-width space, LF, CR and tab from both ends, and
				// only those characters; a null string throws inside the try and yields "".
				szRetData = szString.Trim(" 　\n\r\t".ToCharArray());
			}
			catch
			{
				szRetData = "";
			}

			return szRetData;
		}

		/// <summary>
		/// 指定した数の文字列を指定した文字列の左側から取得します。
		/// </summary>
		/// <param name="szString">対象の文字列</param>
		/// <returns>取得した文字列</returns>
		public static string Left(string szString, int iLength)
		{
			string szRetData = "";

			try
			{
				// Only the upper bound is clamped here, and a negative length passes through for
				// Mid to turn into "". Example: Left("abc", 5) clamps the length to 3 and returns
				// "abc".
				if(iLength >= szString.Length)
				{
					iLength = szString.Length;
				}
				szRetData = Mid(szString, 0, iLength);
			}
			catch
			{
				szRetData = "";
			}

			return szRetData;
		}
		/// <summary>
		/// 指定した数の文字列を指定した文字列の右側から取得します。
		/// </summary>
		/// <param name="szString">対象の文字列</param>
		/// <returns>取得した文字列</returns>
		public static string Right(string szString, int iLength)
		{
			string szRetData = "";
			int iIndex = 0;

			try
			{
				// The start index counts back from the end: Right("abcdef", 2) gives iIndex 6 - 2
				// = 4, and Mid returns "ef". A length at or past the string length returns the
				// whole string.
				if (iLength >= szString.Length)
				{
					iIndex = 0;
					iLength = szString.Length;
				}
				else
				{
					iIndex = szString.Length - iLength;
				}
				szRetData = Mid(szString, iIndex, iLength);
			}
			catch
			{
				szRetData = "";
			}
			
			return szRetData;
		}

		/// <summary>
		/// 指定した位置以降の文字列を取得します。
		/// </summary>
		/// <param name="szString">対象の文字列</param>
		/// <returns>取得した文字列</returns>
		public static string Mid(string szString, int iStart)
		{
			string szRetData = "";
			int iLength = 0;
			try
			{
				// A negative start or an empty string yields "". A start equal to the length gives
				// length 0, which Mid turns into "", and a start past the end gives a negative
				// length, which the next test skips. Example: Mid("abcdef", 2) asks for 4
				// characters and returns "cdef".
				if(iStart >= 0 && szString.Length > 0)
				{
					iLength = szString.Length - iStart;
					if (iLength >= 0)
					{
						szRetData = Mid(szString, iStart, iLength);
					}
				}
			}
			catch
			{
				szRetData = "";
			}
			
			return szRetData;
		}

		/// <summary>
		/// 指定した文字列から部分文字列を取得します。
		/// </summary>
		/// <param name="szString">対象の文字列</param>
		/// <returns>取得した文字列</returns>
		public static string Mid(string szString, int iStart, int iLength)
		{
			string szRetData = "";

			try
			{
				// Zero or a negative length gives "". A length past the end gives the rest from
				// iStart. Any exception, including a null string, gives "" rather than propagating.
				if(iStart >= 0 && iLength > 0)
				{
					// Clamping keeps Substring inside the string. If iStart is past the end, the
					// difference is negative and Substring throws, so the catch returns "". For
					// example, Mid("abc", 5, 1) clamps the length to -2.
					if(iLength >= szString.Length - iStart)
					{
						iLength = szString.Length - iStart;
					}
					szRetData= szString.Substring(iStart, iLength);
				}
			}
			catch
			{
				szRetData = "";
			}
			
			return szRetData;
		}

		/// <summary>
		/// バージョンを分解します。
		/// </summary>
		/// <returns></returns>
		public static bool DivVersion(string szVersion, ref string szMajor, ref string szMinor, ref string szBuild, ref string szRevision)
		{
			bool blRetData = true;
			int iStart = -1;
			int iIndex = 0;
			int iLength = 0;

			bool blMain = true;

			// The outputs are cleared before the try, so every part the parse does not reach stays
			// "".
			szMajor = "";
			szMinor = "";
			szBuild = "";
			szRevision = "";
			try
			{
				iStart = -1;

				// An empty version skips every step and returns true with all four parts empty; a
				// null version throws on Length, and the method returns false.
				if (szVersion.Length < 1)
				{
					blMain = false;
				}

				// メジャー
				if (blMain)
				{
					// 1つ目の「.」を検索して、[MajorNumber]部までを抜き出します。
					iIndex = szVersion.IndexOf(".", 0);
					// Example "10.20.3": the first dot is at index 2, so szMajor is "10" and
					// iStart marks that dot. With no dot at all, the whole string becomes the
					// major part.
					if (iIndex >= 0)
					{
						iLength = iIndex;
						szMajor = LIBString.Left(szVersion, iLength);
						iStart = iIndex;
					}
					else
					{
						blMain = false;
						szMajor = szVersion;
					}
				}

				// マイナー
				if (blMain)
				{
					// 2つ目の「.」を検索して、[MinorNumber]部を抜き出します。
					iIndex = szVersion.IndexOf(".", iStart + 1);
					if (iIndex >= 0)
					{
						// The part lies strictly between the previous dot and this one. For
						// "10.20.3" the second dot is at 5, so the length is 5 - 2 - 1 = 2 and
						// szMinor is "20". Two dots in a row give length 0 and an empty part.
						iLength = iIndex - iStart - 1;
						szMinor = LIBString.Mid(szVersion, iStart + 1, iLength);
						iStart = iIndex;
					}
					else
					{
						blMain = false;
						// With no further dot, everything after the last dot is the minor part and
						// parsing stops, so "10.20" leaves build and revision empty.
						szMinor = LIBString.Mid(szVersion, iStart + 1);
					}
				}

				// ビルド
				if (blMain)
				{
					// 3つ目の「.」を検索して、[BuildNumber]部を抜き出します。
					iIndex = szVersion.IndexOf(".", iStart + 1);
					if (iIndex >= 0)
					{
						iLength = iIndex - iStart - 1;
						szBuild = LIBString.Mid(szVersion, iStart + 1, iLength);
						iStart = iIndex;
					}
					else
					{
						blMain = false;
						// When a third dot exists, the next block gives the revision all text
						// after it, so "1.2.3.4.5" yields revision "4.5".
						szBuild = LIBString.Mid(szVersion, iStart + 1);
					}
				}

				// リビジョン
				if (blMain && iStart >= 0)
				{
					// (残り)[Revision]部を抜き出します。
					szRevision = LIBString.Mid(szVersion, iStart + 1);
				}
				blRetData = true;
			}
			catch
			{
				// Any exception makes the result false; parts already assigned keep their values.
				blRetData = false;
			}

			return blRetData;
		}

		/// <summary>
		/// 日付を変換する
		/// yyyy/MM/dd HH:mm:ss
		/// </summary>
		/// <returns></returns>
		public static string DateTimeToString1(System.DateTime dtData)
		{
			// In a .NET custom format, "/" and ":" stand for the current culture's date and time
			// separators, so the output can vary by culture; DateTimeToString2 shares the ":"
			// behaviour. HH is the 24-hour clock.
			return dtData.ToString("yyyy/MM/dd HH:mm:ss");
		}
		/// <summary>
		/// 日付を変換する
		/// yyyy.MM.dd HH:mm:ss
		/// </summary>
		/// <returns></returns>
		public static string DateTimeToString2(System.DateTime dtData)
		{
			return dtData.ToString("yyyy.MM.dd HH:mm:ss");
		}
		/// <summary>
		/// 日付を変換する
		/// yyyy年MM月dd日HH時mm分ss秒
		/// </summary>
		/// <returns></returns>
		public static string DateTimeToString3(System.DateTime dtData)
		{
			return dtData.ToString("yyyy年MM月dd日HH時mm分ss秒");
		}

		/// <summary>
		/// Builds a Japanese duration text from Days, Hours, Minutes and Seconds, dropping leading
		/// zero units; once any unit is printed, later zero units appear as "00". Example: 1 day
		/// and 5 minutes gives "1日00時間05分00秒", and 3 min 7 s gives "03分07秒". Days are not
		/// zero-padded and milliseconds are ignored. A zero or negative span gives "", because
		/// every component is then zero or negative.
		/// </summary>
		public static string TimeSpanToString1(System.TimeSpan tsData)
		{
			string szData = "";
			bool blStart = false;
			if(tsData.Days > 0)
			{
				szData +=  tsData.Days.ToString() + "日";
				blStart = true;
			}
			if (tsData.Hours > 0)
			{
				szData += tsData.Hours.ToString("00") + "時間";
				blStart = true;
			}
			else if (blStart)
			{
				szData += "00時間";
			}

			if (tsData.Minutes > 0)
			{
				szData += tsData.Minutes.ToString("00") + "分";
				blStart = true;
			}
			else if (blStart)
			{
				szData += "00分";
			}

			if (tsData.Seconds > 0)
			{
				szData += tsData.Seconds.ToString("00") + "秒";
				blStart = true;
			}
			else if (blStart)
			{
				szData += "00秒";
			}

			return szData;
		}



		/// <summary>
		/// モジュール名 : ワイルドカード判定
		/// 関数名 : CheckWildcard
		/// 
		/// 関数補足 :
		/// </summary>
		/// <param name="szString">[In] 比較する文字列</param>
		/// <param name="szWildcard">[In] ワイルドカードを含んだ文字列</param>
		/// <returns>一致した場合 = true、見つからない時にfalse</returns>
		public static bool CheckWildcard(string szString, string szWildcard)
		{
			bool blRetData = true;
			int iPoint = 0;
			string szChar = "";
			int iWildcardLength = 0;

			Regex rex = null;
			Match mtString = null;

			string szCheck = "";
			
			// A null wildcard throws on Length. An empty one leaves szCheck empty, so the
			// first-character checks below throw ArgumentOutOfRangeException. Neither exception is
			// caught here.
			iWildcardLength = szWildcard.Length;
			szCheck = "";

			// "?" becomes "." and "*" becomes ".*". Every other character is escaped, so "." or
			// "(" in a name stands for itself.
			for (iPoint = 0; iPoint < iWildcardLength; iPoint++)
			{
				szChar = szWildcard.Substring(iPoint, 1);
				if (szChar == "?")
				{
					szCheck += ".";
				}
				else if (szChar == "*")
				{
					szCheck += ".*";
				}
				else
				{
					szCheck += Regex.Escape(szChar);
				}
			}

			// The pattern is anchored at both ends. Example: "ab*" matches "abc" and "abcXYZ", and
			// "*.txt" does not match "a.txt.bak".
			if (szCheck.Substring(0, 1) == "*")
			{
				szCheck = "^" + szCheck;
			}
			else if (szCheck.Substring(0, 1) == ".")
			{
				szCheck = "^" + szCheck;
			}
			else if (szCheck.Substring(0, 1) == "^")
			{
				// 何もしない。
			}
			else
			{
				szCheck = "^" + szCheck;
			}

			szCheck += "$";

			// IgnoreCase makes "A?C" match "abc". Singleline lets "." match a newline, so "?" and
			// "*" also span line breaks. A null szString makes Match throw.
			rex = new Regex(szCheck, (RegexOptions.IgnoreCase | RegexOptions.Singleline));
			mtString = rex.Match(szString);

			if (mtString.Success)
			{
				blRetData = true;
			}
			else
			{
				blRetData = false;
			}
			
			return blRetData;
		}



		/// <summary>
		/// モジュール名 : URLデコード処理
		/// 関数名 : URLDecode
		/// 
		/// 関数補足 :
		/// </summary>
		/// <param name="szString">デコードする文字列</param>
		/// <returns>デコードされたバイト列</returns>
		private static byte[] URLDecodeStringToByte(string szString)
		{
			// When nothing is decoded, an empty array is returned.
			byte[] abyRetData = new byte[0];

			int iPoint = 0;

			string szChar = "";
			byte abyChar;
			List<byte> alistByte = new List<byte>();
			int iByteCode = -1;


			alistByte.Clear();

			// Scanning runs left to right. Each branch advances iPoint past what it consumed, and
			// the loop increment then steps past the last character read. A null input throws here
			// and is not caught.
			for (iPoint = 0; iPoint < szString.Length; iPoint++)
			{
				// The upper-cased copy is used only for the tests; the literal branch re-reads the
				// original character, so letter case is kept.
				szChar = szString.Substring(iPoint, 1).ToUpper();
				if (szChar == "%")
				{
					iByteCode = -1;

					// (注) パーセントを付けて単独でコード化されるものにプラスは含まれない。
					if (iPoint + 1 < szString.Length)
					{
						// Only "%u" or "%U" selects the four-digit Unicode path. Every other
						// character after "%", and the end of input, selects the two-digit path.
						szChar = szString.Substring(iPoint + 1, 1).ToUpper();
						if (szChar == "U")
						{
							iByteCode = 1;
							iPoint++;
						}
						else if (szChar == "&" || szChar == "\"" || szChar == "=")
						{
							// ※新しい％スタートです。
							iByteCode = 0;
						}
						else if (iPoint + 3 < szString.Length)
						{
							iByteCode = 0;
						}
						else
						{
							iByteCode = 0;
						}
					}
					else
					{
						iByteCode = 0;
					}


					switch (iByteCode)
					{
						case 0:	// UTF-8、SHIFT_JIS、EUCの判定
							// Reads two hex digits as high and low nibble: "%41" gives 4 * 16 + 1
							// = 0x41. A non-hex digit makes Convert.ToByte throw FormatException,
							// which is not caught. A "%" with fewer than two following characters
							// adds no byte.
							iPoint++;
							if (iPoint < szString.Length)
							{
								szChar = szString.Substring(iPoint, 1);
								abyChar = (byte)(Convert.ToByte(szChar, 16) * 16);
								if ((abyChar != 0xfe) && (abyChar != 0xff))
								{
									iPoint++;
									if (iPoint < szString.Length)
									{
										szChar = szString.Substring(iPoint, 1);
										abyChar += Convert.ToByte(szChar, 16);
										alistByte.Add(abyChar);
									}
								}
							}
							break;
						case 1:	// Unicode判定
							// For "%u3042" the index moves past "u" and reads two bytes, 0x30 then
							// 0x42, high byte first. Only complete digit pairs add a byte, so a
							// truncated sequence such as "%u304" yields one byte.
							iPoint++;
							if (iPoint < szString.Length)
							{
								szChar = szString.Substring(iPoint, 1);
								abyChar = (byte)(Convert.ToByte(szChar, 16) * 16);
								iPoint++;
								if (iPoint < szString.Length)
								{
									szChar = szString.Substring(iPoint, 1);
									abyChar += Convert.ToByte(szChar, 16);
									alistByte.Add(abyChar);
									iPoint++;
								}
							}
							if (iPoint < szString.Length)
							{
								szChar = szString.Substring(iPoint, 1);
								abyChar = (byte)(Convert.ToByte(szChar, 16) * 16);
								iPoint++;
								if (iPoint < szString.Length)
								{
									szChar = szString.Substring(iPoint, 1);
									abyChar += Convert.ToByte(szChar, 16);
									alistByte.Add(abyChar);
								}
							}
							break;
						case 2 :	// JIS判定
							iPoint++;
							if (iPoint < szString.Length)
							{
								szChar = szString.Substring(iPoint, 1);
								abyChar = (byte)(Convert.ToByte(szChar, 16) * 16);
								iPoint++;
								if (iPoint < szString.Length)
								{
									szChar = szString.Substring(iPoint, 1);
									abyChar += Convert.ToByte(szChar, 16);
									alistByte.Add(abyChar);
									iPoint++;
								}
							}
							if (iPoint < szString.Length)
							{
								szChar = szString.Substring(iPoint, 1);
								System.Text.ASCIIEncoding eEnc = new System.Text.ASCIIEncoding();
								alistByte.Add(eEnc.GetBytes(szChar)[0]);
							}
							break;
					}
				}
				else if (szChar == "&" || szChar == "\"" || szChar == "=")
				{
					// ※新しい半角スタートです。
					break;
				}
				else
				{
					// An unescaped "&", double quote or "=" ends decoding before this branch is
					// reached, so "a%41=b" yields only the bytes of "aA". Here "+" becomes a
					// space. Any other character adds the first byte of its ASCII encoding, which
					// for a non-ASCII character is the "?" replacement byte.
					szChar = szString.Substring(iPoint, 1);
					if (szChar == "+")
					{
						szChar = " ";
					}
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();   //ASCIIでエンコード
					abyChar = enc.GetBytes(szChar)[0];
					alistByte.Add(abyChar);
				}
			}

			if (alistByte.Count > 0)
			{
				abyRetData = alistByte.ToArray();
			}
			
			return abyRetData;
		}

		/// <summary>
		/// モジュール名 : URLデコード処理
		/// 関数名 : URLDecode
		/// 
		/// 関数補足 :
		/// </summary>
		/// <param name="szString">URLエンコードした文字列</param>
		/// <returns>URLデコードした文字列</returns>
		public static string URLDecodeString(string szString)
		{
			string szRetData = "";
			byte[] abyByte = new byte[1];
			string szCode = "";


			abyByte = URLDecodeStringToByte(szString);
			// 文字コードの確定
			if (abyByte.Length > 0)
			{
				// GetCode returns a charset name or "". The empty result covers ties and data it
				// cannot classify, and that case falls back to UTF-8 below. Example: "%E3%81%82"
				// gives bytes E3 81 82, which GetCode names "utf-8".
				szCode = GetCode(abyByte);
				if (szCode.Length > 0)
				{
					// The name can also be "utf-16", which .NET maps to little-endian UTF-16. On
					// .NET Core and later, the Japanese code-page names resolve only after a
					// code-pages encoding provider is registered; otherwise GetEncoding throws.
					System.Text.Encoding enc = System.Text.Encoding.GetEncoding(szCode);
					szRetData = enc.GetString(abyByte);
				}
				else
				{
					System.Text.Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
					szRetData = enc.GetString(abyByte);
				}
			}

			return szRetData;
		}


		/// <summary>
		/// モジュール名 : URLデコード処理
		/// 関数名 : URLDecode
		/// 
		/// 関数補足 :
		/// </summary>
		/// <param name="szString">URLエンコードした文字列</param>
		/// <returns>URLデコードした文字列</returns>
		public static string URLDecodeUnicodeString(string szString)
		{
			string szRetData = "";
			byte[] abyByte = new byte[1];


			// Plain "%XX" escapes and literal characters are collected as single bytes too, and
			// all bytes are then read in pairs as UTF-16.
			abyByte = URLDecodeStringToByte(szString);
			// 文字コードの確定
			if (abyByte.Length > 0)
			{
				//UTF16（%uXXXX は上位バイトから並ぶのでビッグエンディアン）
				System.Text.Encoding enc = System.Text.Encoding.BigEndianUnicode;
				szRetData = enc.GetString(abyByte);
			}

			return szRetData;
		}


		/// <summary>
		/// モジュール名 : URLデコード処理
		/// 関数名 : URLDecode
		/// 
		/// 関数補足 :
		/// </summary>
		/// <param name="szString">URLエンコードした文字列</param>
		/// <returns>URLデコードした文字列</returns>
		public static string URLDecodeUTF8String(string szString)
		{
			string szRetData = "";
			byte[] abyByte = new byte[1];


			abyByte = URLDecodeStringToByte(szString);
			// 文字コードの確定
			if (abyByte.Length > 0)
			{
				// With this decoder, byte sequences that are not valid UTF-8 become U+FFFD rather
				// than throwing.
				System.Text.Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
				szRetData = enc.GetString(abyByte);
			}

			return szRetData;
		}


		/// <summary>
		/// モジュール名 : URLデコード処理
		/// 関数名 : URLDecode
		/// 
		/// 関数補足 :
		/// </summary>
		/// <param name="szString">URLエンコードした文字列</param>
		/// <returns>URLデコードした文字列</returns>
		public static string URLDecodeEUCString(string szString)
		{
			string szRetData = "";
			byte[] abyByte = new byte[1];


			abyByte = URLDecodeStringToByte(szString);
			// 文字コードの確定
			if (abyByte.Length > 0)
			{
				// The bytes are read as EUC-JP whatever they contain; no detection takes place.
				System.Text.Encoding enc = System.Text.Encoding.GetEncoding("EUC-JP");
				szRetData = enc.GetString(abyByte);
			}

			return szRetData;
		}

		/// <summary>
		/// モジュール名 : URLデコード処理
		/// 関数名 : URLDecode
		/// 
		/// 関数補足 :
		/// </summary>
		/// <param name="szString">URLエンコードした文字列</param>
		/// <returns>URLデコードした文字列</returns>
		public static string URLDecodeSHIFTJISString(string szString)
		{
			string szRetData = "";
			byte[] abyByte = new byte[1];


			abyByte = URLDecodeStringToByte(szString);
			// 文字コードの確定
			if (abyByte.Length > 0)
			{
				//SHIFT_JIS
				System.Text.Encoding enc = System.Text.Encoding.GetEncoding("shift_jis");
				// As with the EUC variant, the decoder is fixed and the bytes are not inspected
				// first.
				szRetData = enc.GetString(abyByte);
			}

			return szRetData;
		}


		/// <summary>
		/// モジュール名 : URLデコード処理
		/// 関数名 : URLDecode
		/// 
		/// 関数補足 :
		/// </summary>
		/// <param name="szString">URLエンコードした文字列</param>
		/// <returns>URLデコードした文字列</returns>
		public static string URLDecodeJISString(string szString)
		{
			string szRetData = "";
			byte[] abyByte = new byte[1];


			abyByte = URLDecodeStringToByte(szString);
			// 文字コードの確定
			if (abyByte.Length > 0)
			{
				//JIS;
				System.Text.Encoding enc = System.Text.Encoding.GetEncoding("iso-2022-jp");
				// The same byte collection is read as ISO-2022-JP; escape bytes must already be in
				// the input as "%1B" escapes.
				szRetData = enc.GetString(abyByte);
			}

			return szRetData;
		}

		/// <summary>
		/// エンコード判定処理
		/// </summary>
		/// <param name="byts"></param>
		/// <returns></returns>
		public static string GetCode(byte[] byts)
		{
			string szCode = "";

			bool blCode = true;

			int iPoint = 0;

			byte abyChar;
			byte abyNext;

			// Runs up to three passes, each skipped once blCode is false: control-like bytes
			// first, then ISO-2022 escape sequences, then a vote among Shift_JIS, EUC-JP and UTF-8
			// byte patterns. An empty array skips every loop and returns "".
			int iMain = byts.Length;

			int iCountMinusU = 0;
			int iCountMinus16 = 0;

			int iCountSJIS = 0;
			int iCountEUCJP = 0;
			int iCountUTF8 = 0;

			for (iPoint = 0; iPoint < iMain; iPoint++)
			{
				// バイナリデータの値
				abyChar = byts[iPoint];

				// utf-8じゃない
				if (abyChar <= 0x06 || abyChar == 0x7f || abyChar == 0xff)
				{
					// utf16かutf16be
					iCountMinusU++;
					// A zero byte counts toward UTF-16 only when it is neither first nor last and
					// follows a byte of 0x7F or less. In 41 00 42 00, the zero at index 1
					// qualifies.
					if ((iMain - 1 > iPoint) && abyChar == 0 && iPoint > 0 && byts[iPoint - 1] <= 0x7f)
					{
						iCountMinus16++;
					}
				}
			}
			if (iCountMinusU > 0)
			{
				if (iCountMinus16 > 0)
				{
					szCode = "utf-16";
					blCode = false;
				}
				else
				{
					// Flagged bytes with no qualifying zero give "", and URLDecodeString then
					// decodes as UTF-8.
					szCode = "";
					blCode = false;
				}
			}

			// SJIS、UTF-8、EUC、ISO-2022-JP、Unicode
			if (blCode == true)
			{
				// This loop does not stop at a match, so when several escapes appear, the last
				// recognized one sets szCode. ESC followed by a byte of 0x80 or more yields
				// "iso-8859-1".
				for (iPoint = 0; iPoint < iMain - 1; iPoint++)
				{
					abyChar = byts[iPoint];
					abyNext = byts[iPoint + 1];
					if (abyChar == 0x1b)
					{
						if (abyNext >= 0x80)
						{
							szCode = "iso-8859-1";
							blCode = false;
						}
						else if ((iMain - 2 > iPoint && abyNext == 0x24 && byts[iPoint + 2] == 0x40))
						{
							szCode = "iso-2022-jp";
							blCode = false;
						}
						else if (iMain - 2 > iPoint && abyNext == 0x24 && byts[iPoint + 2] == 0x42)
						{
							szCode = "iso-2022-jp";
							blCode = false;
						}
						else if (iMain - 5 > iPoint && abyNext == 0x26 && byts[iPoint + 2] == 0x40 && byts[iPoint + 3] == 0x1b && byts[iPoint + 4] == 0x24 && byts[iPoint + 5] == 0x42)
						{
							szCode = "iso-2022-jp";
							blCode = false;
						}
						else if (iMain - 3 > iPoint && abyNext == 0x24 && byts[iPoint + 2] == 0x28 && byts[iPoint + 3] == 0x44)
						{
							szCode = "iso-2022-jp";
							blCode = false;
						}
						else if (iMain - 2 > iPoint && abyNext == 0x28)
						{
							if (byts[iPoint + 2] == 0x42 || byts[iPoint + 2] == 0x4a)
							{
								szCode = "iso-2022-jp";
								blCode = false;
							}
							else if (byts[iPoint + 2] == 0x49)
							{
								szCode = "iso-2022-jp";
								blCode = false;
							}
						}
					}
				}
			}

			if (blCode == true)
			{
				// SJIS、UTF-8、EUCの判断処理
				for (iPoint = 0; iPoint < iMain - 1; iPoint++)
				{
					abyChar = byts[iPoint];
					abyNext = byts[iPoint + 1];
					// Each pass counts the bytes in the pairs or triples it accepts and jumps over
					// them; unmatched bytes are passed one at a time. Example E3 81 82: this pass
					// counts the pair E3 81 for 2, the EUC pass counts 0 because 0x81 is below
					// 0xA1, and the UTF-8 pass counts the triple for 3.
					if (abyChar >= 0x81 && abyChar <= 0x9f || abyChar >= 0xe0 && abyChar <= 0xfc)
					{
						if ((abyNext >= 0x40 && abyNext <= 0x7e) || (abyNext >= 0x80 && abyNext <= 0xfc))
						{
							iCountSJIS = iCountSJIS + 2;
							iPoint++;
						}
					}
				}
				for (iPoint = 0; iPoint < iMain - 1; iPoint++)
				{
					abyChar = byts[iPoint];
					abyNext = byts[iPoint + 1];
					if ((abyChar >= 0xa1 && abyChar <= 0xfe && abyNext >= 0xa1 && abyNext <= 0xfe) || (abyChar == 0x8e && abyNext >= 0xa1 && abyNext <= 0xdf))
					{
						iCountEUCJP = iCountEUCJP + 2;
						iPoint++;
					}
					else if (iMain - 2 > iPoint && abyChar == 0x8f && abyNext >= 0xa1 && abyNext <= 0xfe && byts[iPoint + 2] >= 0xa1 && byts[iPoint + 2] <= 0xfe)
					{
						iCountEUCJP = iCountEUCJP + 3;
						iPoint = iPoint + 2;
					}
				}
				for (iPoint = 0; iPoint < iMain - 1; iPoint++)
				{
					abyChar = byts[iPoint];
					abyNext = byts[iPoint + 1];
					if (abyChar >= 0xc0 && abyChar <= 0xdf && abyNext >= 0x80 && abyNext <= 0xbf)
					{
						iCountUTF8 = iCountUTF8 + 2;
						iPoint++;
					}
					else if (iMain - 2 > iPoint && abyChar >= 0xe0 && abyChar <= 0xef && abyNext >= 0x80 && abyNext <= 0xbf && byts[iPoint + 2] >= 0x80 && byts[iPoint + 2] <= 0xbf)
					{
						iCountUTF8 = iCountUTF8 + 3;
						iPoint = iPoint + 2;
					}
				}

				// Only a strict maximum decides. Equal top counts, including all zeros for plain
				// ASCII, leave szCode "". With E3 81 82, UTF-8 wins 3 to 2.
				if (iCountEUCJP > iCountSJIS && iCountEUCJP > iCountUTF8)
				{
					szCode = "EUC-JP";
					blCode = false;
				}
				else if (iCountSJIS > iCountEUCJP && iCountSJIS > iCountUTF8)
				{
					szCode = "shift_jis";
					blCode = false;
				}
				else if (iCountUTF8 > iCountEUCJP && iCountUTF8 > iCountSJIS)
				{
					szCode = "utf-8";
					blCode = false;
				}
			}

			return szCode;
		}

		/// <summary>
		/// エンコード判定処理
		/// </summary>
		/// <param name="abyString"></param>
		/// <returns></returns>
		public System.Text.Encoding GetTextEncoding(Byte[] abyString)
		{
			// Stays null when no test decides, so callers must handle a null result.
			System.Text.Encoding txtEnc = null;			// 変換結果格納用
			int iUTF8 = 0;
			int iSJIS = 0;
			int iEUC = 0;
			bool blBomFlag = false;
			bool blCheckUTF8;
			bool blCheckSJIS;
			bool blCheckEUC;
			bool blFlag = false;

			if (!blFlag)
			{														// 暫定：UTF-32処理
				// The UTF-32LE mark FF FE 00 00 begins with the UTF-16LE mark FF FE, so it has to
				// be tested first; reversing the order would report UTF-16 for UTF-32LE data.
				if ((abyString.Length >= 4) 
					&& (abyString[0] == 0xFF) && (abyString[1] == 0xFE) && (abyString[2] == 0x00) && (abyString[3] == 0x00))
				{
					// ここでは、UTF-32LEとして処理  [ FF FE 00 00 ]
					txtEnc = System.Text.Encoding.GetEncoding(12000);
					blFlag = true;
				}
			}
			if (!blFlag)
			{														// 暫定：UTF-32処理
				if ((abyString.Length >= 4) 
				 && (abyString[0] == 0x00) && (abyString[1] == 0x00) && (abyString[2] == 0xFE) && (abyString[3] == 0xFF)) 
				{
					// ここでは、UTF-32BEとして処理  [ 00 00 FE FF ]
					txtEnc = System.Text.Encoding.GetEncoding(12001);
					blFlag = true;
				}
			}
			if (!blFlag)
			{														// 暫定：UTF-16処理
				if ((abyString.Length >= 2)
					&& (abyString[0] == 0xFF) && (abyString[1] == 0xFE))
				{
					// ここでは、UTF-16LEとして処理  [ FF FE ]
					txtEnc = System.Text.Encoding.GetEncoding(1200);
					blFlag = true;
				}
			}
			if (!blFlag)
			{														// 暫定：UTF-16処理
				if ((abyString.Length >= 2)
					&& (abyString[0] == 0xFE) && (abyString[1] == 0xFF)) 
				{
					// ここでは、UTF-16BEとして処理  [ FE FF ]
					txtEnc = System.Text.Encoding.GetEncoding(1201);
					blFlag = true;
				}
			}
			if (!blFlag)
			{														// JIS判定
				// JIS text is 7-bit and would also pass IsAscii, so JIS is tested first to keep
				// escape-marked data from being reported as ASCII.
				if (IsJis(abyString))
				{
					txtEnc = System.Text.Encoding.GetEncoding(50220);
					blFlag = true;
				}
			}
			if (!blFlag)
			{														// ASCII判定
				// An empty array fails IsJis and passes here, so it is reported as ASCII.
				if (IsAscii(abyString))
				{
					txtEnc = System.Text.Encoding.GetEncoding(20127);
					blFlag = true;
				}
			}

			if (!blFlag)
			{
				iUTF8 = 0;
				iSJIS = 0;
				iEUC = 0;
				blBomFlag = false;

				// All three scans run and fill their counts even when they return false, because
				// each counter grows before a later byte can fail. Example E3 81 82: IsUTF8 passes
				// with 3, IsSJIS counts 2 and then fails on the lone 0x82, and IsEUC fails with 0,
				// so the result is UTF-8 without BOM. Ties leave the result null.
				blCheckUTF8 = IsUTF8(abyString, ref iUTF8, ref blBomFlag);
				blCheckSJIS = IsSJIS(abyString, ref iSJIS);
				blCheckEUC = IsEUC(abyString, ref iEUC);

				if (blCheckUTF8 || blCheckSJIS || blCheckEUC)
				{
					if (iEUC > iSJIS && iEUC > iUTF8)
					{
						txtEnc = System.Text.Encoding.GetEncoding(51932);
					}
					else if (iSJIS > iEUC && iSJIS > iUTF8)
					{
						txtEnc = System.Text.Encoding.GetEncoding(932);
					}
					else if (iUTF8 > iEUC && iUTF8 > iSJIS)
					{
						// blBomFlag is set when IsUTF8 met EF BB BF anywhere in the data;
						// UTF8Encoding(true) differs only in supplying that mark as its preamble.
						if (blBomFlag)
						{
							txtEnc = new System.Text.UTF8Encoding(true);
						}
						else
						{
							txtEnc = new System.Text.UTF8Encoding(false);
						}
					}
				}
			}

			return txtEnc;
		}


		/// <summary>
		/// JISの判断処理
		/// </summary>
		/// <param name="abyString"></param>
		/// <returns></returns>
		private bool IsJis(byte[] abyString)
		{
			bool blData = false;

			int iPoint;
			int iLength = abyString.Length;
			byte bChar, bChar2, bChar3, bChar4, bChar5, bChar6;
			bool blEnd = false;

			for (iPoint = 0; iPoint < iLength; iPoint++)
			{
				// Scanning stops at the first byte above 0x7F or the first recognized escape,
				// whichever comes first, so an escape after a high byte is never seen.
				bChar = abyString[iPoint];

				if (bChar > 0x7f)
				{
					// ASCII以外を検出したら終了
					blData = false;
					blEnd = true;
				}
				else if (iPoint < iLength - 2)
				{
					// Each escape is tested only when all its bytes fit: the three-byte ESC ( B,
					// ESC ( J, ESC ( I, ESC $ @ and ESC $ B here, then the four-byte ESC $ ( D and
					// the six-byte ESC & @ ESC $ B. Plain 7-bit text with no escape returns false.
					bChar2 = abyString[iPoint + 1];
					bChar3 = abyString[iPoint + 2];

					if (bChar == 0x1b && bChar2 == 0x28 && bChar3 == 0x42)
					{
						blData = true;
						blEnd = true;
					}
					else if (bChar == 0x1b && bChar2 == 0x28 && bChar3 == 0x4a)
					{
						blData = true;
						blEnd = true;
					}
					else if (bChar == 0x1b && bChar2 == 0x28 && bChar3 == 0x49)
					{
						blData = true;
						blEnd = true;
					}
					else if (bChar == 0x1b && bChar2 == 0x24 && bChar3 == 0x40)
					{
						blData = true;
						blEnd = true;
					}
					else if (bChar == 0x1b && bChar2 == 0x24 && bChar3 == 0x42)
					{
						blData = true;
						blEnd = true;
					}
				}
				if (!blEnd && iPoint < iLength - 3)
				{
					bChar2 = abyString[iPoint + 1];
					bChar3 = abyString[iPoint + 2];
					bChar4 = abyString[iPoint + 3];

					if (bChar == 0x1b && bChar2 == 0x24 && bChar3 == 0x28 && bChar4 == 0x44)
					{
						blData = true;
						blEnd = true;
					}
				}
				if (!blEnd && iPoint < iLength - 5)
				{
					bChar2 = abyString[iPoint + 1];
					bChar3 = abyString[iPoint + 2];
					bChar4 = abyString[iPoint + 3];
					bChar5 = abyString[iPoint + 4];
					bChar6 = abyString[iPoint + 5];

					if (bChar == 0x1b && bChar2 == 0x26 && bChar3 == 0x40 && bChar4 == 0x1b && bChar5 == 0x24 && bChar6 == 0x42)
					{
						blData = true;
						blEnd = true;
					}
				}
				if (blEnd) break;
			}

			return blData;
		}


		/// <summary>
		/// ASCIIの判断処理
		/// </summary>
		/// <param name="abyString"></param>
		/// <returns></returns>
		private bool IsAscii(byte[] abyString)
		{
			// An empty array returns true.
			for (int iPoint = 0; iPoint < abyString.Length; iPoint++)
			{
				if (abyString[iPoint] < 0x00 || 0x7f < abyString[iPoint])
				{
					return false;
				}
			}
			return true;
		}


		/// <summary>
		/// SHIFT_JISの判断処理
		/// </summary>
		/// <param name="abyString"></param>
		/// <param name="iSJIS"></param>
		/// <returns></returns>
		private bool IsSJIS(byte[] abyString, ref int iSJIS)
		{
			int iLength = abyString.Length;
			byte bChar, bNextChar;

			for (int iPoint = 0; iPoint < iLength; iPoint++)
			{
				bChar = abyString[iPoint];
				if (bChar < 0x00 || 0x7f < bChar)
				{
					// Single bytes A1–DF are accepted without counting. Any other high byte must
					// start a lead/trail pair, which adds 2; bytes 0x7F and below pass uncounted.
					// Example: 82 A0 counts 2. A lone high byte at the end returns false, but
					// iSJIS keeps the pairs already counted.
					if (0xa1 <= bChar && bChar <= 0xdf)
					{
						continue;
					}
					else
					{
						if (iPoint < iLength - 1)
						{
							bNextChar = abyString[iPoint + 1];

							if (((0x81 <= bChar && bChar <= 0x9f) || (0xe0 <= bChar && bChar <= 0xfc)) &&
								((0x40 <= bNextChar && bNextChar <= 0x7e) || (0x80 <= bNextChar && bNextChar <= 0xfc)))
							{

								iPoint++;
								iSJIS = iSJIS + 2;
								continue;
							}
						}
						return false;
					}
				}
			}
			return true;
		}


		/// <summary>
		/// EUCの判断処理
		/// </summary>
		/// <param name="abyString"></param>
		/// <param name="iEUC"></param>
		/// <returns></returns>
		private bool IsEUC(byte[] abyString, ref int iEUC)
		{
			int iLength = abyString.Length;
			byte bChar, bChar2, bChar3;

			for (int iPoint = 0; iPoint < iLength; iPoint++)
			{
				bChar = abyString[iPoint];
				if (bChar < 0x00 || 0x7f < bChar)
				{
					// A high byte is accepted as an A1–FE pair or 8E followed by A1–DF (2 each),
					// or as 8F followed by two A1–FE bytes (3). Anything else returns false, and
					// iEUC keeps its earlier counts. Example: A4 A2 counts 2.
					if (iPoint < iLength - 1)
					{
						bChar2 = abyString[iPoint + 1];
						if (0xa1 <= bChar && bChar <= 0xfe && 0xa1 <= bChar2 && bChar2 <= 0xfe)
						{
							iPoint++;
							iEUC = iEUC + 2;
							continue;
						}
						else if (bChar == 0x8e && 0xa1 <= bChar2 && bChar2 <= 0xdf)
						{
							iPoint++;
							iEUC = iEUC + 2;
							continue;
						}
					}
					if (iPoint < iLength - 2)
					{
						bChar2 = abyString[iPoint + 1];
						bChar3 = abyString[iPoint + 2];
						if (bChar == 0x8f && 0xa1 <= bChar2 && bChar2 <= 0xfe && 0xa1 <= bChar3 && bChar3 <= 0xfe)
						{
							iPoint = iPoint + 2;
							iEUC = iEUC + 3;
							continue;
						}
					}
					return false;
				}
			}
			return true;
		}



		/// <summary>
		/// UTF8の判断処理
		/// </summary>
		/// <param name="abyString"></param>
		/// <param name="iUTF8"></param>
		/// <param name="blBomFlag">BOM付きならTRUE</param>
		/// <returns></returns>
		private bool IsUTF8(byte[] abyString, ref int iUTF8, ref bool blBomFlag)
		{
			int iLength = abyString.Length;
			byte bChar, bChar2, bChar3, bChar4;

			for (int iPoint = 0; iPoint < iLength; iPoint++)
			{
				bChar = abyString[iPoint];
				if ((bChar < 0x00) || (0x7f < bChar))
				{
					if (iPoint < iLength - 1)
					{
						bChar2 = abyString[iPoint + 1];
						// Sequences are tried shortest first: two bytes with a C0–DF lead, three
						// with E0–EF, four with F0–F7, each followed by 80–BF continuation bytes.
						// A non-ASCII byte that matches none returns false, and iUTF8 keeps its
						// earlier counts.
						if (0xc0 <= bChar && bChar <= 0xdf && 0x80 <= bChar2 && bChar2 <= 0xbf)
						{
							iPoint++;
							iUTF8 = iUTF8 + 2;
							continue;
						}
					}
					if (iPoint < iLength - 2)
					{
						bChar2 = abyString[iPoint + 1];
						bChar3 = abyString[iPoint + 2];
						// EF BB BF would also pass the general three-byte test, so it is checked
						// first in order to set blBomFlag. It is recognized at any position, not
						// only at the start, and counts 3 like any other triple.
						if (bChar == 0xEF && bChar2 == 0xBB && bChar3 == 0xBF)
						{
							// BOM
							blBomFlag = true;
							iPoint = iPoint + 2;
							iUTF8 = iUTF8 + 3;
							continue;
						}
						else if (
							0xe0 <= bChar && bChar <= 0xef &&
							0x80 <= bChar2 && bChar2 <= 0xbf &&
							0x80 <= bChar3 && bChar3 <= 0xbf)
						{
							iPoint = iPoint + 2;
							iUTF8 = iUTF8 + 3;
							continue;
						}
					}
					if (iPoint < iLength - 3)
					{
						bChar2 = abyString[iPoint + 1];
						bChar3 = abyString[iPoint + 2];
						bChar4 = abyString[iPoint + 3];

						if (0xf0 <= bChar && bChar <= 0xf7 &&
							0x80 <= bChar2 && bChar2 <= 0xbf &&
							0x80 <= bChar3 && bChar3 <= 0xbf &&
							0x80 <= bChar4 && bChar4 <= 0xbf)
						{
							iPoint = iPoint + 3;
							iUTF8 = iUTF8 + 4;
							continue;
						}
					}
					return false;
				}
			}
			return true;
		}




		/// <summary>
		/// 半角カナ判定
		/// </summary>
		/// <returns>半角カナが含まれているか</returns>
		public static bool CheckHankakuKana(string szString)
		{
			bool blRetData = false;
			// The class spans U+FF61 through U+FF9F, the half-width katakana and half-width
			// Japanese punctuation forms; one such character anywhere gives true. A null string
			// makes IsMatch throw.
			Regex rex = new Regex(@"[\uff61-\uff9f]");

			if (rex.IsMatch(szString))
			{
				blRetData = true;
			}

			return blRetData;
		}
	}
}
