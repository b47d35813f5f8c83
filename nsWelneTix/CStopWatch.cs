/*
 * Measures wall-clock time between Start and Stop by reading DateTime.Now in each call, and
 * returns the difference in seconds. Stop leaves the start time set, so repeated Stop calls each
 * measure from the same Start until InitMember clears it.
 */
using System;

namespace nsWelneTix
{
    /// <summary>
    /// ストップウォッチクラス
    /// </summary>
    public class CStopWatch
    {
        // メンバ変数
        private string m_szErrorMessage = "";     // エラーメッセージ
        /// <summary>
        /// DateTime.MinValue means no start has been recorded; Stop checks for it, and InitMember
        /// resets both fields to it.
        /// </summary>
        private DateTime m_dtStart = DateTime.MinValue;
        private DateTime m_dtEnd = DateTime.MinValue;

        // コンストラクタ
        public CStopWatch()
        {
        }

        public string ErrorMessage
        {
            get { return m_szErrorMessage; }
        }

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

        public void InitMember()
        {
            m_dtStart = DateTime.MinValue;
            m_dtEnd = DateTime.MinValue;
        }

        public bool Start()
        {
            bool bAnswer = true;
            try
            {
                m_dtStart = DateTime.Now;
            }
            catch( Exception e )
            {
                bAnswer = false;
                SetError( e.Message );
            }

            return bAnswer;
        }

        public double Stop()
        {
            double dblAnswer = 0.0;
            try
            {
                m_dtEnd = DateTime.Now;

                if (m_dtStart != DateTime.MinValue)
                {
                    const double ToSeconds = 10000000.0; // 1e+7
                    long ltimes = m_dtEnd.Ticks - m_dtStart.Ticks;
                    // Two Now reads within the clock's resolution can be equal; a zero difference
                    // returns 0 and records an error instead of a result.
                    if (ltimes != 0)
                    {
                        // Ticks are 100 ns each, so dividing by 10,000,000 gives seconds:
                        // 15,000,000 ticks give 1.5.
                        dblAnswer = ltimes / ToSeconds;
                    }
                    else
                    {
                        dblAnswer = 0;
                        SetError("時間計測間隔が短すぎます");
                    }
                }
                else
                {
                    dblAnswer = 0;
                    SetError("時間計測開始されていません");
                }

            }
            catch (Exception e)
            {
                SetError(e.Message);
            }

            return dblAnswer;
        }
    }

}
