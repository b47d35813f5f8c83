/*
 * Keeps a set of one-shot System.Timers.Timer objects, each known by a number that AddTimer picks,
 * and uses them to block the calling thread for a given number of milliseconds while Windows Forms
 * messages keep being pumped. Four lists run in parallel, so one index addresses a timer, its
 * number, its elapsed flag and its stop flag; AddTimer and DelTimer add and remove at the same
 * index in all four. Wait starts a timer and spins until its flag turns true, either in the
 * Elapsed handler or through StopWait. Callers pass the number, not the list index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using nsWelneTix.Properties;
using nsSDJINIFile;
using nsSELTALIAMath;
using System.Timers;

namespace nsWelneTix
{
    /// <summary>
    /// 複数wait管理用クラス
    /// </summary>
    public class CWaitTimer
    {
        // メンバ変数
        private string m_szErrorMessage = "";     // エラーメッセージ

        /// <summary>
        /// The properties hand out these same list objects, so changes made through them change
        /// what AddTimer, Wait and DelTimer see. All four lists must stay the same length.
        /// </summary>
        private List<System.Timers.Timer> m_atmWaitTimer = new List<System.Timers.Timer>();
        private List<int> m_aiWaitTimerNumber = new List<int>();
        /// <summary>
        /// Set true by the Elapsed handler or by StopWait; Wait clears it before starting and loops
        /// until it turns true again.
        /// </summary>
        private List<bool> m_ablWaitTimerON = new List<bool>();
        private List<bool> m_ablStopWaitTimer = new List<bool>();

        // コンストラクタ
        public CWaitTimer()
        {
        }

        //--------------------------------------------------------
        // プロパティ
        //--------------------------------------------------------
        public string ErrorMessage
        {
            get { return m_szErrorMessage; }
        }

        public List<System.Timers.Timer> WaitTimer
        {
            get { return m_atmWaitTimer; }
        }

        public List<int> WaitTimerNumber
        {
            get { return m_aiWaitTimerNumber; }
        }

        public List<bool> WaitTimerON
        {
            get { return m_ablWaitTimerON; }
        }

        public List<bool> StopWaitTimer
        {
            get { return m_ablStopWaitTimer; }
            set { m_ablStopWaitTimer = value; }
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
            // Swaps in new empty lists. Timers created earlier are not unhooked, so if one fires
            // later the handler does not find it in the new list and changes nothing.
            m_atmWaitTimer = new List<System.Timers.Timer>();
            m_aiWaitTimerNumber = new List<int>();
            m_ablWaitTimerON = new List<bool>();
            m_ablStopWaitTimer = new List<bool>();
        }

        public int AddTimer()
        {
            int iAnswer = -1;
            int i = -1;
            int iMaxCount = -1;
            int iTimerNumber = -1;
            int iCopyNumber = 0;

            try
            {
                // The new entry is appended with number -1, which no timer holds, first. The number
                // is chosen below and overwritten.
                m_atmWaitTimer.Add(new System.Timers.Timer());
                m_aiWaitTimerNumber.Add(-1);
                m_ablWaitTimerON.Add(false);
                m_ablStopWaitTimer.Add(false);

                // Lengths can only differ after changes made through the public list properties.
                // The error is recorded and -1 returned, and the appended entries stay in place.
                if (m_atmWaitTimer.Count != m_ablWaitTimerON.Count)
                {
                    //異常処理
                    SetError(Resources.Error_AbnormalTimerInfo);
                }
                else
                {
                    // 番号決定
                    iCopyNumber = 0;
                    iMaxCount = m_atmWaitTimer.Count;
                    bool bFlag = false;
                    // Takes the smallest number no other timer holds. Example: numbers [0,1]
                    // plus the new entry take 2. After deleting 0 from [0,1,2], the next new
                    // entry takes 0 and the one after it 3.
                    for (i = 0; i < iMaxCount; i++)
                    {
                        if (!m_aiWaitTimerNumber.Contains(i))
                        {
                            iCopyNumber = i;
                            bFlag = true;
                            break;
                        }
                    }

                    if(!bFlag)
                    {
                        for (i = 0; i < iMaxCount - 1; i++)
                        {
                            if (m_aiWaitTimerNumber[i] >= iCopyNumber)
                            {
                                iCopyNumber = m_aiWaitTimerNumber[i] + 1;
                            }
                        }
                    }

                    // 設定処理
                    iTimerNumber = m_atmWaitTimer.Count - 1;
                    // Each timer starts disabled and fires once per Start (AutoReset false). With
                    // no SynchronizingObject set, Elapsed runs on a thread-pool thread.
                    m_atmWaitTimer[iTimerNumber].Enabled = false;
                    m_atmWaitTimer[iTimerNumber].AutoReset = false;
                    m_atmWaitTimer[iTimerNumber].Elapsed += new System.Timers.ElapsedEventHandler(CWaitTimerMS_Elapsed);
                    m_aiWaitTimerNumber[iTimerNumber] = iCopyNumber;
                    m_ablWaitTimerON[iTimerNumber] = false;
                    m_ablStopWaitTimer[iTimerNumber] = false;
                    // The caller gets the number. An entry's index shifts down when an earlier
                    // entry is deleted, but its number stays the same.
                    iAnswer = iCopyNumber;
                }

            }
            catch (Exception e)
            {
                SetError( e.Message );
            }

            return iAnswer;
        }

        /// <summary>
        /// イベント駆動を操作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CWaitTimerMS_Elapsed(object sender, ElapsedEventArgs e)
        {
            int i;
            int iMaxCount = m_atmWaitTimer.Count;
            int iCopyIndex = -1;

            // Finds the firing timer by reference; a timer that is no longer in the list is
            // ignored.
            for (i = 0; i < iMaxCount; i++)
            {
                if (m_atmWaitTimer[i].Equals(sender))
                {
                    iCopyIndex = i;
                    break;
                }
            }

            if (iCopyIndex >= 0)
            {
                m_ablWaitTimerON[iCopyIndex] = true;
            }
        }

        public bool DelTimer(int iNumber)
        {
            bool bAnswer = true;
            int i;
            int iMaxCount;
            int iCopyIndex = -1;

            try
            {
                iMaxCount = m_atmWaitTimer.Count;
                for (i = 0; i < iMaxCount; i++)
                {
                    if (m_aiWaitTimerNumber[i] == iNumber)
                    {
                        iCopyIndex = i;
                        break;
                    }
                }

                if (iCopyIndex >= 0)
                {
                    // Removes the entry at the same index from all four lists so they stay
                    // aligned; its number becomes free for the next AddTimer.
                    m_atmWaitTimer.RemoveAt(iCopyIndex);
                    m_aiWaitTimerNumber.RemoveAt(iCopyIndex);
                    m_ablWaitTimerON.RemoveAt(iCopyIndex);
                    m_ablStopWaitTimer.RemoveAt(iCopyIndex);
                }
            }
            catch (Exception e)
            {
                SetError( e.Message );
                bAnswer = false;
            }

            return bAnswer;
        }

        /// <summary>
        /// 指定秒(Wait)だけ待つ
        /// </summary>
        /// <param name="iNumber"></param>
        /// <param name="iWaitTimeMS"></param>
        /// <returns></returns>
        public bool Wait(int iNumber, int iWaitTimeMS)
        {
            bool bAnswer = true;
            int i;
            int iMaxCount;
            int iCopyIndex = -1;

            try
            {
                iMaxCount = m_atmWaitTimer.Count;
                for (i = 0; i < iMaxCount; i++)
                {
                    if (m_aiWaitTimerNumber[i] == iNumber)
                    {
                        iCopyIndex = i;
                        break;
                    }
                }

                if (0 <= iCopyIndex && iCopyIndex < m_atmWaitTimer.Count)
                {
                    // A zero or negative time gives one round of message pumping and a yield, then
                    // returns true without using the timer.
                    if(iWaitTimeMS <= 0)
                    {
                        //--------------------------------------------------------------
                        //      引数が不正な値のため、ごく短い待ち時間とする
                        //--------------------------------------------------------------
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(0);
                    }
                    else
                    {
                        //--------------------------------------------------------------
                        //      指定した時間(ミリ秒)、待ち時間とする
                        //--------------------------------------------------------------
                        m_atmWaitTimer[iCopyIndex].Interval = iWaitTimeMS;
                        // Clearing the flag before Start keeps an earlier elapse or StopWait from
                        // ending this wait at once. Clearing it after Start could erase a timer
                        // that had already fired, and the loop would then never end.
                        m_ablWaitTimerON[iCopyIndex] = false;
                        m_atmWaitTimer[iCopyIndex].Start();
                        do
                        {
                            // DoEvents lets other UI events run inside this loop, including one
                            // that calls StopWait; Sleep(0) yields the rest of the time slice. The
                            // loop has no timeout of its own.
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(0);
                        } while (m_ablWaitTimerON[iCopyIndex] != true);
                    }
                }
                else
                {
                    //異常処理
                    SetError(Resources.Error_IllegalNumber);
                    bAnswer = false;
                }

            }
            catch (Exception e)
            {
                SetError(e.Message);
                bAnswer = false;
            }

            return bAnswer;
        }

        public void StopWait(int iNumber)
        {
            int i;
            int iMaxCount;
            int iCopyIndex = -1;

            try
            {
                iMaxCount = m_atmWaitTimer.Count;
                for (i = 0; i < iMaxCount; i++)
                {
                    // Unlike Wait and DelTimer, this loop does not stop at the first match;
                    // because AddTimer hands out distinct numbers, the result is the same.
                    if (m_aiWaitTimerNumber[i] == iNumber)
                    {
                        iCopyIndex = i;
                    }
                }

                if (iCopyIndex >= 0)
                {
                    // Ends a Wait in progress on this number at its next loop check. The timer
                    // keeps running, and its later Elapsed sets the flag again, which the next
                    // Wait clears first. An unknown number changes nothing.
                    m_ablWaitTimerON[iCopyIndex] = true;
                }

            }
            catch (Exception e)
            {
                SetError( e.Message );
            }
        }
    }
}
