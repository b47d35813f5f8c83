/*
 * Holds a calendar date and time as six separate integer fields and converts them to and from
 * DateTime, to another CDate, and to fixed text layouts chosen by a mode number. Static helpers
 * work on plain values: day gaps between two CDate values, with CheckLeapYear supplying the leap
 * rule; the month length and first weekday of a DateTime's month; and a current-time read that
 * retries while DateTime.Now comes back at or below a fixed tick count. WriteTimeINI and
 * ReadTimeINI store a TimeSpan in an INI file as a single number of hours, minutes or seconds, and
 * the same EWriteTimeMode picks the unit in both directions. Nothing checks the fields when they
 * are set, so bad values only surface when a DateTime is built or a month table is indexed.
 */
using System;
using System.Windows.Forms;
using System.IO;
using nsWelneTix.Properties;
using nsSDJINIFile;
using nsSELTALIAMath;
namespace nsWelneTix
{
    //--------------------------------------------------------------------------
    // 日付情報データクラス
    //--------------------------------------------------------------------------
    public class CDate
    {
        /// <summary>
        /// Upper bound on the rereads in GetNow(ref int); once the count passes it, the method
        /// stops and reports -1.
        /// </summary>
        public const int MAX_GETNOW_RETRYCOUNT = 1000;

        //--------------------------------------------------------
        // メンバー変数
        //--------------------------------------------------------
        public enum EWriteTimeMode
        {
            /// <summary>
            /// Picks the unit for WriteTimeINI and ReadTimeINI. The first three write the total
            /// through LIBMath.HasuSyoriS with 0 as its second argument; the _DOUBLE ones write the
            /// double's ToString. On reading, both members of a unit are parsed the same way.
            /// </summary>
            TIME_HOUR,        // 時間
            TIME_MINUTE,      // 分
            TIME_SECOND,      // 秒
            TIME_HOUR_DOUBLE, // 浮動小数点表記の時間
            TIME_MINUTE_DOUBLE, // 浮動小数点表記の分
            TIME_SECOND_DOUBLE, // 浮動小数点表記の秒
        };

        /// <summary>
        /// All six fields start at 0. Month must be set to 1..12 before the day-gap methods or
        /// CopyTo are used, because both depend on it being in range.
        /// </summary>
        private int m_iYear = 0;          // 年
        private int m_iMonth = 0;         // 月
        private int m_iDay = 0;           // 日
        private int m_iHour = 0;          // 時
        private int m_iMinute = 0;        // 分
        private int m_iSecond = 0;        // 秒
        private string m_szErrorMessage = ""; // エラーメッセージ

        // コンストラクタ
        public CDate()
        {
        }

        /// <summary>
        /// Hour, minute and second stay 0, which is midnight of the given day; no value is
        /// range-checked here.
        /// </summary>
        public CDate(int iYear, int iMonth, int iDay)
        {
            m_iYear = iYear;
            m_iMonth = iMonth;
            m_iDay = iDay;
        }

        public CDate(int iYear, int iMonth, int iDay, int iHour, int iMinute, int iSecond)
        {
            m_iYear = iYear;
            m_iMonth = iMonth;
            m_iDay = iDay;
            m_iHour = iHour;
            m_iMinute = iMinute;
            m_iSecond = iSecond;
        }

        //--------------------------------------------------------
        // プロパティ
        //--------------------------------------------------------
        public string ErrorMessage
        {
            get { return m_szErrorMessage; }
        }

        public int Year
        {
            get { return m_iYear; }
            set { m_iYear = value; }
        }

        public int Month
        {
            get { return m_iMonth; }
            set { m_iMonth = value; }
        }

        public int Day
        {
            get { return m_iDay; }
            set { m_iDay = value; }
        }

        public int Hour
        {
            get { return m_iHour; }
            set { m_iHour = value; }
        }

        public int Minute
        {
            get { return m_iMinute; }
            set { m_iMinute = value; }
        }

        public int Second
        {
            get { return m_iSecond; }
            set { m_iSecond = value; }
        }

        //--------------------------------------------------------
        // public 関数群
        //--------------------------------------------------------

        /// <summary>
        /// エラーメッセージをクリアす
        /// </summary>
        public void ClearError()
        {
            SetError("");
        }

        /// <summary>
        /// エラーメッセージを設定す
        /// </summary>
        /// <param name="szErrorMessage"></param>
        private void SetError(string szErrorMessage)
        {
            m_szErrorMessage = szErrorMessage;
        }

        /// <summary>
        /// 開始日付と終了日付から経過日数を算出
        /// </summary>
        /// <param name="cStartDate">開始日付</param>
        /// <param name="cEndDate">終了日付</param>
        /// <returns>経過日数</returns>
        public static int CalcPassDays(CDate cStartDate, CDate cEndDate)
        {
            int iPassDays = 0;
            // Days before each month in a common year: index m-1 gives the days before month m, so
            // index 2 (March) is 31 + 28 = 59. Leap days come from the year terms below.
            int[] aiCountDays = new int[12] { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };

            int iStartYear = cStartDate.Year;
            int iStartMonth = cStartDate.Month;
            int iStartDay = cStartDate.Day;
            // Turns each date into one running day count: whole years times 365, plus the /4, /100
            // and /400 leap corrections, plus days before the month, plus the day. The gap is the
            // difference of the two counts. The /4 count takes in this year's leap day, which is
            // taken back out for January and February.
            int iTemp1 = (iStartYear - 1) * 365;
            iTemp1 += iStartYear / 4;
            iTemp1 -= iStartYear / 100;
            iTemp1 += iStartYear / 400;
            // Month must be 1..12 or the index throws IndexOutOfRangeException. The day is not
            // compared with the month length, so in a common year 31 February yields the same
            // count as 3 March (31 + 31 = 59 + 3 = 62).
            iTemp1 += aiCountDays[iStartMonth - 1];
            if (iStartMonth <= 2 && CheckLeapYear(iStartYear)) iTemp1--;
            iTemp1 += iStartDay;

            int iEndYear = cEndDate.Year;
            int iEndMonth = cEndDate.Month;
            int iEndDay = cEndDate.Day;
            int iTemp2 = (iEndYear - 1) * 365;
            iTemp2 += iEndYear / 4;
            iTemp2 -= iEndYear / 100;
            iTemp2 += iEndYear / 400;
            iTemp2 += aiCountDays[iEndMonth - 1];
            if (iEndMonth <= 2 && CheckLeapYear(iEndYear)) iTemp2--;
            iTemp2 += iEndDay;

            // The sign is dropped, so swapping start and end gives the same result. Example:
            // 2024-02-28 to 2024-03-01. The year terms are equal and cancel, leaving (59 + 1) -
            // (31 - 1 + 28) = 2, which includes the leap day.
            if (iTemp1 > iTemp2) iPassDays = (iTemp1 - iTemp2);
            else iPassDays = (iTemp2 - iTemp1);

            return iPassDays;
        }

        /// <summary>
        /// うるう年かを算出
        /// </summary>
        /// <param name="iYear"></param>
        /// <returns></returns>
        public static bool CheckLeapYear(int iYear)
        {
            bool bAnswer = false;

            // Divisible by 4 and not by 100, or divisible by 400: 2024 and 2000 give true, 1900
            // and 2023 give false.
            if ((iYear % 4) == 0)
            {
                if ((iYear % 100) == 0)
                {
                    if ((iYear % 400) == 0)
                    {
                        bAnswer = true;
                    }
                }
                else
                {
                    bAnswer = true;
                }

            }

            return bAnswer;
        }

        /// <summary>
        /// 開始日付と終了日付から経過日数を算出
        /// </summary>
        /// <param name="cStartDate">開始日付</param>
        /// <param name="cEndDate">終了日付</param>
        /// <returns>経過日数</returns>
        public static int CalcPassDays2(CDate cStartDate, CDate cEndDate)
        {
            int iPassDays = 0;
            // Month lengths for a common year; each loop adds one day to February when
            // CheckLeapYear holds for the year being walked.
            int[] aiDays = new int[12] {31,28,31,30,31,30,31,31,30,31,30,31};

            int iStartYear = cStartDate.Year;
            int iStartMonth = cStartDate.Month;
            int iStartDay = cStartDate.Day;

            int iEndYear = cEndDate.Year;
            int iEndMonth = cEndDate.Month;
            int iEndDay = cEndDate.Day;

            // Walks month by month instead of using the closed formula in CalcPassDays, and takes
            // no absolute value. Within one month the result is the end day minus the start day,
            // which is negative when the end day is earlier. The other paths hold when the start
            // is not after the end.
            if (iStartYear == iEndYear)
            {
                bool bLeapYear = CheckLeapYear(iStartYear);
                if (iStartMonth == iEndMonth)
                {
                    iPassDays = iEndDay - iStartDay;
                }
                else
                {
                    // Adds the days left in the start month, then each whole month in between,
                    // then the end day. Example: 2024-01-30 to 2024-03-02 gives (31 - 30) + (28 +
                    // 1) + 2 = 32.
                    iPassDays += (aiDays[iStartMonth - 1] - iStartDay);
                    if (iStartMonth == 2)
                    {
                        if (bLeapYear) iPassDays++;
                    }
                    for (int i = iStartMonth + 1; i < iEndMonth; i++)
                    {
                        iPassDays += aiDays[i - 1];
                        if (i == 2)
                        {
                            if (bLeapYear) iPassDays++;
                        }
                    }
                    iPassDays += iEndDay;
                }
            }
            else 
            {
                bool bLeapYear1 = CheckLeapYear(iStartYear);
                // Across years: the rest of the start year, then each full year in between, then
                // the end year's months before the end month, then the end day.
                iPassDays += (aiDays[iStartMonth - 1] - iStartDay);
                if (iStartMonth == 2)
                {
                    if (bLeapYear1) iPassDays++;
                }
                for (int i = iStartMonth + 1; i <= 12; i++)
                {
                    iPassDays += aiDays[i - 1];
                    if (i == 2)
                    {
                        if (bLeapYear1) iPassDays++;
                    }
                }

                // Each middle year adds 365 or 366. Example: 2023-12-30 to 2025-01-02 gives 1 from
                // December, plus 366 for 2024, plus no months of 2025, plus 2, for 369.
                for (int i = iStartYear + 1; i < iEndYear; i++)
                {
                    bool bLeapYearTemp = CheckLeapYear(i);
                    for (int j = 1; j <= 12; j++)
                    {
                        iPassDays += aiDays[j - 1];
                        if (j == 2)
                        {
                            if (bLeapYearTemp) iPassDays++;
                        }
                    }
                }

                bool bLeapYear2 = CheckLeapYear(iEndYear);
                for (int i = 1; i < iEndMonth; i++)
                {
                    iPassDays += aiDays[i - 1];
                    if (i == 2)
                    {
                        if (bLeapYear2) iPassDays++;
                    }
                }
                iPassDays += iEndDay;
            }
            return iPassDays;
        }

        /// <summary>
        /// 現在時間を取得する
        /// この関数が使われる理由:
        /// SELTALIA_Alpha1.1.0系で定周期信号による周期実行があり
        /// その中でDateTime.Now.ToString()すると
        /// 初回実行時に0001/01/01を返すことが確認された
        /// この解消として本関数を定義する
        /// DateTime.Nowは関数を使わなければ本当に不要な変数バッファを
        /// 無駄に取り続けるという状況でもある
        /// </summary>
        /// <returns>現在日時取得結果</returns>
        public static DateTime GetNow()
        {
            // The retry count is discarded here; callers that need to know whether the retries ran
            // out call GetNow(ref int) instead.
            int iCount = 0;
            return GetNow(ref iCount);
        }

        /// <summary>
        /// 現在時間を取得する
        /// この関数が使われる理由:
        /// SELTALIA_Alpha1.1.0系で定周期信号による周期実行があり
        /// その中でDateTime.Now.ToString()すると
        /// 初回実行時に0001/01/01を返すことが確認された
        /// この解消として本関数を定義する
        /// DateTime.Nowは関数を使わなければ本当に不要な変数バッファを
        /// 無駄に取り続けるという状況でもある
        /// 
        /// 補足1:0001/01/01のとき
        /// TimeZoneInfo.ClearCachedData();
        /// を実行することで解消
        /// 
        /// 補足2:TimeZoneInfo.ClearCachedDataした際にスレッド固まり事象発生
        /// スレッド化してのリトライ回数上限処理するように修正
        /// </summary>
        /// <param name="iCount">リトライ回数(-1の場合はリトライオーバー、0以上で現在時刻取得成功)</param>
        /// <returns>現在日時取得結果</returns>
        public static DateTime GetNow(ref int iCount)
        {
            DateTime dt = DateTime.Now;

            iCount = 0;
            // Rereads DateTime.Now in a tight loop, with no sleep, while the tick count is at or
            // below this fixed value. The first read above it ends the loop, leaving iCount at the
            // number of rereads: 0 when the first read already passed.
            while (dt.Ticks <= 630822816000000000)
            {
                iCount = iCount + 1;
                dt = DateTime.Now;
                // With the limit at 1000, the loop gives up on the 1001st reread. iCount becomes
                // -1 and the returned value is that last read, which is still at or below the
                // threshold.
                if(iCount > MAX_GETNOW_RETRYCOUNT)
                {
                    iCount = -1;
                    break;
                }
            }
            return dt;
        }

        /// <summary>
        /// 末日を求める
        /// </summary>
        /// <param name="dtData">年月を求めたい日付情報</param>
        /// <returns>末尾を求めた結果</returns>
        public static int GetLastDay(DateTime dtData)
        {
            int iLastDay = 31;
            int iYear = dtData.Year;
            int iMonth = dtData.Month;
            int[] iMonthDays = new int[12]{ 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
            
            if (iYear >= 1900)
            {
                if(iMonth == 2) 
                {
                    // Same leap rule as CheckLeapYear, written out inline: 2000 gives 29, 1900
                    // gives 28 and 2024 gives 29.
                    if (iYear % 4 == 0)
                    {
                        if (iYear % 100 == 0)
                        {
                            if (iYear % 400 == 0)
                            {
                                iLastDay = 29;
                            }
                            else
                            {
                                iLastDay = 28;
                            }
                        }
                        else
                        {
                            iLastDay = 29;
                        }
                    }
                    else
                    {
                        iLastDay = 28;
                    }
                }
                else
                {
                    // DateTime.Month is always 1..12, so this index stays inside the common-year
                    // table.
                    iLastDay = iMonthDays[iMonth - 1];
                }
            }

            return iLastDay;
        }

        /// <summary>
        /// 第一週の曜日取得
        /// カレンダボタン作成時に、何も処理しないボタンを配置するのに
        /// 必要になるため定義
        /// </summary>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public static DayOfWeek GetFirstWeek(DateTime dtData)
        {
            int iYear = dtData.Year;
            int iMonth = dtData.Month;
            // Only the year and month of dtData are used; its day and time play no part. The
            // result is the weekday of the 1st of that month.
            DateTime dtFirstDay = new DateTime(iYear, iMonth, 1);
            return dtFirstDay.DayOfWeek;
        }

        /// <summary>
        /// C#Date2LocalDate
        /// CDateクラスへのコピー
        /// </summary>
        /// <param name="cDate"></param>
        public void CopyTo(ref CDate cDate)
        {
            // Overwrites all six fields of the object the caller passes in; the reference itself
            // is not replaced.
            cDate.m_iYear = m_iYear;
            cDate.m_iMonth = m_iMonth;
            cDate.m_iDay = m_iDay;
            cDate.m_iHour = m_iHour;
            cDate.m_iMinute = m_iMinute;
            cDate.m_iSecond = m_iSecond;
        }

        /// <summary>
        /// C#Date2LocalDate
        /// C#日付情報へのコピー
        /// </summary>
        /// <param name="dtDate"></param>
        public void CopyTo(ref DateTime dtDate)
        {
            // new DateTime throws ArgumentOutOfRangeException when any field is out of range, for
            // example the zero fields of a default CDate or day 31 in a 30-day month. The result
            // has DateTimeKind.Unspecified.
            dtDate = new DateTime(
                m_iYear,
                m_iMonth,
                m_iDay,
                m_iHour,
                m_iMinute,
                m_iSecond);
        }
        public void CopyToNoTime(ref DateTime dtDate)
        {
            // Same as CopyTo(ref DateTime), but the time is midnight; this object's hour, minute
            // and second are ignored.
            dtDate = new DateTime(
                m_iYear,
                m_iMonth,
                m_iDay);
        }

        /// <summary>
        /// LocalData2CSharp
        /// LocalDate情報のコピー
        /// </summary>
        /// <param name="cDate"></param>
        public void CopyFrom(CDate cDate)
        {
            m_iYear = cDate.m_iYear;
            m_iMonth = cDate.m_iMonth;
            m_iDay = cDate.m_iDay;
            m_iHour = cDate.m_iHour;
            m_iMinute = cDate.m_iMinute;
            m_iSecond = cDate.m_iSecond;
        }

        /// <summary>
        /// LocalDate2CSharp
        /// </summary>
        /// <param name="dtDate"></param>
        public void CopyFrom(DateTime dtDate)
        {
            // Only whole seconds are kept; the DateTime's milliseconds and Kind are not stored.
            m_iYear = dtDate.Year;
            m_iMonth = dtDate.Month;
            m_iDay = dtDate.Day;
            m_iHour= dtDate.Hour;
            m_iMinute = dtDate.Minute;
            m_iSecond = dtDate.Second;
        }
        public void CopyFromNoTime(DateTime dtDate)
        {
            // Hour, minute and second keep their previous values, so an earlier time stays
            // attached to the new date.
            m_iYear = dtDate.Year;
            m_iMonth = dtDate.Month;
            m_iDay = dtDate.Day;
        }

        /// <summary>
        /// ToString
        /// 文字列型に変換してくれる
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// ToString
        /// 文字列型に変換してくれる
        /// </summary>
        /// <returns></returns>
        public string ToString(int iMode)
        {
            string szAnswer = "";

            // Example for 2024/03/05 07:08:09: mode 0 gives 2024/03/05 07:08:09, 1 gives
            // 2024/03/05, 2 gives 07:08:09, 3 gives 20240305_070809, 4 gives 20240305, 5 gives
            // 070809 and 6 gives 20240305070809. A mode outside 0..7 returns an empty string.
            switch (iMode)
            {
                case 0:
                    szAnswer = 
                        m_iYear.ToString("0000") + @"/" +
                        m_iMonth.ToString("00") + @"/" +
                        m_iDay.ToString("00") + " " +
                        m_iHour.ToString("00") + @":" +
                        m_iMinute.ToString("00") + @":" +
                        m_iSecond.ToString("00");
                    break;
                case 1:
                    szAnswer =
                        m_iYear.ToString("0000") + @"/" +
                        m_iMonth.ToString("00") + @"/" +
                        m_iDay.ToString("00");
                    break;
                case 2:
                    szAnswer =
                        m_iHour.ToString("00") + @":" +
                        m_iMinute.ToString("00") + @":" +
                        m_iSecond.ToString("00");
                    break;
                case 3:
                    szAnswer =
                        m_iYear.ToString("0000") +
                        m_iMonth.ToString("00") +
                        m_iDay.ToString("00") +
                        "_" +
                        m_iHour.ToString("00") +
                        m_iMinute.ToString("00") +
                        m_iSecond.ToString("00");
                    break;
                case 4:
                    szAnswer =
                        m_iYear.ToString("0000") +
                        m_iMonth.ToString("00") +
                        m_iDay.ToString("00");
                    break;
                case 5:
                    szAnswer =
                        m_iHour.ToString("00") +
                        m_iMinute.ToString("00") +
                        m_iSecond.ToString("00");
                    break;
                case 6:
                    szAnswer =
                        m_iYear.ToString("0000") +
                        m_iMonth.ToString("00") +
                        m_iDay.ToString("00") +
                        m_iHour.ToString("00") +
                        m_iMinute.ToString("00") +
                        m_iSecond.ToString("00");
                    break;
                case 7:
                    // Keeps the third and fourth characters of the four-digit year, so 2024
                    // becomes 24 and the example above becomes 240305070809.
                    string szYear = m_iYear.ToString("0000");
                    szYear = szYear.Substring(2, 2);
                    szAnswer =
                        szYear +
                        m_iMonth.ToString("00") +
                        m_iDay.ToString("00") +
                        m_iHour.ToString("00") +
                        m_iMinute.ToString("00") +
                        m_iSecond.ToString("00");
                    break;
            }

            return szAnswer;
        }

        /// <summary>
        /// 時間をINIファイルに書き込む関数
        /// </summary>
        /// <param name="szFullPath">出力先のフルパス</param>
        /// <param name="szSection">キーのセクションを指定する文字列</param>
        /// <param name="szKey">キーを指定する文字列</param>
        /// <param name="tsDateTime">出力する時間</param>
        /// <param name="eMode">書き込み形式</param>
        /// <returns>エラーメッセージ(エラーが起こなければ空文字)</returns>
        public static string WriteTimeINI(string szFullPath, string szSection, string szKey, TimeSpan tsDateTime, EWriteTimeMode eMode)
        {
            string szAnswer = "";
            try
            {
                // A null or empty path skips all work and returns an empty string, the same value
                // a successful write returns.
                if (szFullPath != null && szFullPath.Length > 0)
                {
                    // ReadTimeINI uses the same Time fallback for the section and key, so the two
                    // methods find the same entry.
                    if (szSection == null || szSection.Length <= 0) szSection = "Time";
                    if (szKey == null || szKey.Length <= 0) szKey = "Time";

                    // 出力先のフォルダが存在しなければ作成す
                    string szFileFolder = Path.GetDirectoryName(szFullPath);
                    // Creates the whole folder chain when it is absent, before the INI file object
                    // is opened on the path.
                    if (!Directory.Exists(szFileFolder))
                    {
                        Directory.CreateDirectory(szFileFolder);
                    }

                    INIFile cINIFile = new INIFile(szFullPath);
                    cINIFile.EndingBufferFlush = false;
                    string szTime = "";
                    switch (eMode)
                    {
                        case EWriteTimeMode.TIME_HOUR:
                            // Whole-number modes pass the total through LIBMath.HasuSyoriS with 0
                            // and eSIMEKIRI. The _DOUBLE modes write the full double with
                            // ToString, which follows the current culture's number format.
                            szTime = LIBMath.HasuSyoriS(tsDateTime.TotalHours, 0, LIBMath.EHASUSYORI.eSIMEKIRI);
                            break;
                        case EWriteTimeMode.TIME_MINUTE:
                            szTime = LIBMath.HasuSyoriS(tsDateTime.TotalMinutes, 0, LIBMath.EHASUSYORI.eSIMEKIRI);
                            break;
                        case EWriteTimeMode.TIME_SECOND:
                            szTime = LIBMath.HasuSyoriS(tsDateTime.TotalSeconds, 0, LIBMath.EHASUSYORI.eSIMEKIRI);
                            break;
                        case EWriteTimeMode.TIME_HOUR_DOUBLE:
                            szTime = tsDateTime.TotalHours.ToString();
                            break;
                        case EWriteTimeMode.TIME_MINUTE_DOUBLE:
                            szTime = tsDateTime.TotalMinutes.ToString();
                            break;
                        case EWriteTimeMode.TIME_SECOND_DOUBLE:
                            szTime = tsDateTime.TotalSeconds.ToString();
                            break;
                    }

                    // The value is set first with WritePrivateProfileString and then saved with
                    // WriteINIFile. A failure at either step returns the INIFile object's
                    // ErrorMessage rather than throwing.
                    if (cINIFile.WritePrivateProfileString(szSection, szKey, szTime) == true)
                    {
                        if (cINIFile.WriteINIFile() != true)
                        {
                            szAnswer = cINIFile.ErrorMessage;
                        }
                    }
                    else
                    {
                        szAnswer = cINIFile.ErrorMessage;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from Path or Directory, becomes the return value;
                // callers treat an empty string as success.
                szAnswer = e.Message;
            }

            return szAnswer;
        }

        /// <summary>
        /// 時間をINIファイルから読み出す関数
        /// </summary>
        /// <param name="szFullPath">読み出し元のフルパス</param>
        /// <param name="szSection">キーのセクションを指定する文字列</param>
        /// <param name="szKey">キーを指定する文字列</param>
        /// <param name="tsDateTime">読み出した結果</param>
        /// <returns>エラーメッセージ(エラーが起こなければ空文字)</returns>
        public static string ReadTimeINI(string szFullPath, string szSection, string szKey, ref TimeSpan tsDateTime, EWriteTimeMode eMode)
        {
            string szAnswer = "";
            try
            {
                if (szFullPath != null && szFullPath.Length > 0)
                {
                    if (szSection == null || szSection.Length <= 0) szSection = "Time";
                    if (szKey == null || szKey.Length <= 0) szKey = "Time";

                    // 出力先のフォルダが存在しなければ作成す
                    string szFileFolder = Path.GetDirectoryName(szFullPath);
                    // Reading also creates the folder when it is absent.
                    if (!Directory.Exists(szFileFolder))
                    {
                        Directory.CreateDirectory(szFileFolder);
                    }

                    INIFile cINIFile = new INIFile(szFullPath);
                    cINIFile.EndingBufferFlush = false;
                    string szTime = "";
                    string szDefault = "0";
                    // A missing key reads back as the default "0", which gives a zero span.
                    szTime = cINIFile.GetPrivateProfileString(szSection, szKey, szDefault);

                    double dblTime = 0;
                    long lTime = 0;
                    // Scales the stored number to 100-nanosecond ticks, 10,000,000 per second.
                    // Example: 1.5 in an hour mode gives 1.5 * 3600 * 10,000,000 = 54,000,000,000
                    // ticks, a span of 1:30:00.
                    switch (eMode)
                    {
                        case EWriteTimeMode.TIME_HOUR:
                        case EWriteTimeMode.TIME_HOUR_DOUBLE:
                            if (LIBMath.CheckNumber(szTime, ref dblTime))
                            {
                                dblTime = dblTime * 60.0 * 60.0 * 10000000.0;
                                lTime = (long)LIBMath.HasuSyori(dblTime, 0, LIBMath.EHASUSYORI.eSIMEKIRI);
                                tsDateTime = new TimeSpan(lTime);
                            }
                            else
                            {
                                // Text that LIBMath.CheckNumber rejects leaves a zero span, and
                                // the method still returns an empty string.
                                tsDateTime = new TimeSpan(0);
                            }
                            break;
                        case EWriteTimeMode.TIME_MINUTE:
                        case EWriteTimeMode.TIME_MINUTE_DOUBLE:
                            if (LIBMath.CheckNumber(szTime, ref dblTime))
                            {
                                dblTime = dblTime * 60.0 * 10000000.0;
                                lTime = (long)LIBMath.HasuSyori(dblTime, 0, LIBMath.EHASUSYORI.eSIMEKIRI);
                                tsDateTime = new TimeSpan(lTime);
                            }
                            else
                            {
                                tsDateTime = new TimeSpan(0);
                            }
                            break;
                        case EWriteTimeMode.TIME_SECOND:
                        case EWriteTimeMode.TIME_SECOND_DOUBLE:
                            if (LIBMath.CheckNumber(szTime, ref dblTime))
                            {
                                dblTime = dblTime * 10000000.0;
                                lTime = (long)LIBMath.HasuSyori(dblTime, 0, LIBMath.EHASUSYORI.eSIMEKIRI);
                                tsDateTime = new TimeSpan(lTime);
                            }
                            else
                            {
                                tsDateTime = new TimeSpan(0);
                            }
                            break;
                    }
                }
                else
                {
                    // Without a path nothing is read; the span becomes zero and the returned
                    // string is empty.
                    tsDateTime = new TimeSpan(0);
                }
            }
            catch (Exception e)
            {
                // The span is reset to zero here as well, so an error string always comes back
                // with a zero span.
                szAnswer = e.Message;
                tsDateTime = new TimeSpan(0);
            }

            return szAnswer;
        }
    }

}
