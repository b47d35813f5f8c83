/*
 * Checks the date, timer and helper classes of nsWelneTix against known inputs. The CDate tests
 * trace day counts across month and year ends, the string modes, and a time value written to an
 * INI file and read back. The timer tests measure real sleeps and a wait stopped from another
 * thread. The LIBStd tests read bits and update a label from a worker thread.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using nsWelneTix;
using Xunit;

namespace CopyDirectory.Tests
{
    public class CDateTests
    {
        [Fact]
        public void DayCountsCrossLeapYearsAndMonthEnds()
        {
            CDate cStart = new CDate(2024, 2, 28);
            CDate cEnd = new CDate(2024, 3, 1);
            // Feb 28 to Mar 1 is 2 days in a leap year and 1 otherwise, for both CalcPassDays and
            // CalcPassDays2. A whole leap year counts 366 days.
            Assert.Equal(2, CDate.CalcPassDays(cStart, cEnd));
            Assert.Equal(2, CDate.CalcPassDays2(cStart, cEnd));
            Assert.Equal(1, CDate.CalcPassDays2(new CDate(2023, 2, 28), new CDate(2023, 3, 1)));
            Assert.Equal(366, CDate.CalcPassDays(new CDate(2024, 1, 1), new CDate(2025, 1, 1)));
            // Crossing a year end, Dec 30 to Jan 2 is 3 days.
            Assert.Equal(3, CDate.CalcPassDays2(new CDate(2023, 12, 30), new CDate(2024, 1, 2)));
            // The last day of February follows the Gregorian rule: a century year divisible by 400
            // has 29 days, other century years 28.
            Assert.Equal(29, CDate.GetLastDay(new DateTime(2000, 2, 10)));
            Assert.Equal(28, CDate.GetLastDay(new DateTime(1900, 2, 10)));
            Assert.Equal(30, CDate.GetLastDay(new DateTime(2023, 4, 1)));
        }

        [Fact]
        public void ToStringModes()
        {
            CDate cDate = new CDate(2024, 1, 5, 9, 30, 7);
            // The default mode gives date and time. Modes 1 and 2 give each half, modes 3 and 7
            // compact forms, and mode 8 an empty string.
            Assert.Equal("2024/01/05 09:30:07", cDate.ToString());
            Assert.Equal("2024/01/05", cDate.ToString(1));
            Assert.Equal("09:30:07", cDate.ToString(2));
            Assert.Equal("20240105_093007", cDate.ToString(3));
            Assert.Equal("240105093007", cDate.ToString(7));
            Assert.Equal("", cDate.ToString(8));
        }

        [Fact]
        public void TimeWrittenToIniReadsBack()
        {
            using (TempDir cDir = new TempDir())
            {
                string szFile = Path.Combine(cDir.Sub("sub"), "time.ini");
                // An empty return means success. The write creates the missing sub folder, and
                // 90.7 seconds later reads back as 90.
                Assert.Equal("", CDate.WriteTimeINI(szFile, "", "", TimeSpan.FromSeconds(90.7), CDate.EWriteTimeMode.TIME_SECOND));
                Assert.Equal("", CDate.WriteTimeINI(szFile, "S", "K", TimeSpan.FromMinutes(1.5), CDate.EWriteTimeMode.TIME_MINUTE_DOUBLE));

                TimeSpan tsRead = TimeSpan.MaxValue;
                // A null section and key read the value written with empty ones, so both fall back
                // to the same place.
                Assert.Equal("", CDate.ReadTimeINI(szFile, null, null, ref tsRead, CDate.EWriteTimeMode.TIME_SECOND));
                Assert.Equal(TimeSpan.FromSeconds(90), tsRead);
                // 1.5 minutes written in minute-double mode reads back as 90 seconds in minute
                // mode.
                Assert.Equal("", CDate.ReadTimeINI(szFile, "S", "K", ref tsRead, CDate.EWriteTimeMode.TIME_MINUTE));
                Assert.Equal(TimeSpan.FromSeconds(90), tsRead);

                tsRead = TimeSpan.MaxValue;
                // An empty file name still returns success and sets the value to zero.
                Assert.Equal("", CDate.ReadTimeINI("", "S", "K", ref tsRead, CDate.EWriteTimeMode.TIME_SECOND));
                Assert.Equal(TimeSpan.Zero, tsRead);
            }
        }
    }

    public class TimerTests
    {
        [Fact]
        public void StopWatchMeasuresSinceStart()
        {
            CStopWatch cWatch = new CStopWatch();
            // Stop before Start returns 0 and leaves an error message.
            Assert.Equal(0.0, cWatch.Stop());
            Assert.Equal("時間計測開始されていません", cWatch.ErrorMessage);
            Assert.True(cWatch.Start());
            Thread.Sleep(50);
            // Stop returns seconds, so a 50 ms sleep gives at least 0.04.
            Assert.InRange(cWatch.Stop(), 0.04, 5.0);
        }

        [Fact]
        public void WaitTimerWaitsStopsAndRefusesUnknownNumbers()
        {
            CWaitTimer cTimer = new CWaitTimer();
            // Timer numbers start at 0 and go up by one.
            int iFirst = cTimer.AddTimer();
            int iSecond = cTimer.AddTimer();
            Assert.Equal(new[] { 0, 1 }, new[] { iFirst, iSecond });

            DateTime dtStart = DateTime.Now;
            Assert.True(cTimer.Wait(iFirst, 100));
            Assert.True((DateTime.Now - dtStart).TotalMilliseconds >= 90);

            // StopWait from another thread ends a 60-second wait after about 100 ms, and Wait
            // still returns true.
            Thread tStopper = new Thread(() => { Thread.Sleep(100); cTimer.StopWait(iSecond); });
            tStopper.Start();
            dtStart = DateTime.Now;
            Assert.True(cTimer.Wait(iSecond, 60000));
            Assert.True((DateTime.Now - dtStart).TotalSeconds < 30);

            Assert.True(cTimer.DelTimer(iFirst));
            // A deleted number is refused with IllegalNumber. The next AddTimer reuses the freed
            // 0, then takes 2 because 1 is still in use.
            Assert.False(cTimer.Wait(iFirst, 10));
            Assert.Equal("IllegalNumber", cTimer.ErrorMessage);
            Assert.Equal(new[] { 0, 2 }, new[] { cTimer.AddTimer(), cTimer.AddTimer() });
        }
    }

    public class LIBStdTests
    {
        [Fact]
        public void CheckBit32ReadsEachBit()
        {
            LIBStd cStd = new LIBStd();
            // Bit 0 is the lowest bit and 31 the highest, and both are set in 0x80000001.
            Assert.True(cStd.CheckBit32(0x80000001u, 0));
            Assert.True(cStd.CheckBit32(0x80000001u, 31));
            Assert.False(cStd.CheckBit32(0x80000001u, 1));
        }

        [Fact]
        public void ControlMadeOnAnotherThreadIsUpdatedThroughItsParent()
        {
            using (Form frmForm = new Form())
            {
                Label lblLabel = new Label();
                frmForm.Controls.Add(lblLabel);
                frmForm.Show();
                Thread tWorker = new Thread(() => LIBStd.ChangeText(frmForm, lblLabel, "更新"));
                tWorker.Start();
                // The label belongs to this thread, so a change passed to it through the form can
                // only run while this loop pumps messages.
                while (tWorker.IsAlive)
                {
                    Application.DoEvents();
                    Thread.Sleep(1);
                }
                Assert.Equal("更新", lblLabel.Text);
            }
        }
    }
}
