/*
 * Static parsing helpers that write to the ref target only when parsing succeeds, so a caller can
 * preload a default and keep it on bad input. A truncation helper cuts a number to a given count
 * of decimal places. The number parsers use the current culture, so the decimal separator follows
 * the user's locale settings.
 */
using System;
using System.Globalization;

namespace nsSELTALIAMath
{
    /// <summary>
    /// 数値関係のクラス
    /// </summary>
    public class LIBMath
    {
        /// <summary>
        /// 端数処理の種類
        /// </summary>
        public enum EHASUSYORI
        {
            /// <summary>
            /// The only mode; HasuSyori returns any other value unchanged.
            /// </summary>
            eSIMEKIRI,      // 切り捨て
        };

        /// <summary>
        /// 整数として読めるか判定します。読めた場合だけ iData に値を入れます。
        /// </summary>
        public static bool CheckNumber(string szData, ref int iData)
        {
            int iValue;
            // NumberStyles.Integer allows surrounding whitespace and a leading sign but no
            // thousands separators; a value outside the int range fails.
            bool blResult = int.TryParse(szData, NumberStyles.Integer, CultureInfo.CurrentCulture, out iValue);
            if (blResult)
            {
                iData = iValue;
            }
            return blResult;
        }

        /// <summary>
        /// 実数として読めるか判定します。読めた場合だけ dblData に値を入れます。
        /// </summary>
        public static bool CheckNumber(string szData, ref double dblData)
        {
            double dblValue;
            // NumberStyles.Float allows a decimal point and an exponent such as "1e3", but no
            // thousands separators.
            bool blResult = double.TryParse(szData, NumberStyles.Float, CultureInfo.CurrentCulture, out dblValue);
            if (blResult)
            {
                dblData = dblValue;
            }
            return blResult;
        }

        /// <summary>
        /// "True" / "False" (大文字小文字は問わない) として読めるか判定します。
        /// </summary>
        public static bool CheckBoolean(string szData, ref bool blData)
        {
            bool blValue;
            // Case and surrounding whitespace are ignored; "1" and "yes" do not parse.
            bool blResult = bool.TryParse(szData, out blValue);
            if (blResult)
            {
                blData = blValue;
            }
            return blResult;
        }

        /// <summary>
        /// 小数点以下 iDigits 桁に端数処理します。例: 1.29 を 1 桁で切り捨てると 1.2
        /// </summary>
        public static double HasuSyori(double dblData, int iDigits, EHASUSYORI eMode)
        {
            double dblScale = Math.Pow(10.0, iDigits);
            double dblResult = dblData;
            switch (eMode)
            {
                case EHASUSYORI.eSIMEKIRI:
                    // Truncation is toward zero: -1.29 with 1 digit gives -1.2. A negative iDigits
                    // cuts to tens and above: 123.4 with -1 gives Truncate(12.34) / 0.1 = 120.
                    dblResult = Math.Truncate(dblData * dblScale) / dblScale;
                    break;
            }
            return dblResult;
        }

        /// <summary>
        /// HasuSyori の結果を小数点以下 iDigits 桁の文字列にします。
        /// </summary>
        public static string HasuSyoriS(double dblData, int iDigits, EHASUSYORI eMode)
        {
            // The "F" format pads with zeros, so 1.2 with 2 digits gives "1.20".
            return HasuSyori(dblData, iDigits, eMode).ToString("F" + iDigits.ToString(), CultureInfo.CurrentCulture);
        }
    }
}
