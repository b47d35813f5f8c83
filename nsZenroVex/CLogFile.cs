/*
 * Add can be called from any thread: it prefixes an optional timestamp and enqueues a CLogOne
 * under a lock. The worker started at construction dequeues one entry per pass and hands it to
 * _ProcessLog. _ProcessLog moves itself onto the display parent's thread with Invoke when needed,
 * clears the box when the new line would reach MaxLength, and appends the line to a file named
 * from Path, FilenamePrefix, Filename, FilenameSuffix and Ext. Close stops the worker, waiting
 * briefly and then aborting it; FlushLog processes whatever is left on the calling thread. Errors
 * are stored in ErrorMessage, and file-write errors are also queued as a display-only line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using nsWelneTix;

namespace nsZenroVex
{
    /// <summary>
    /// Collects log lines in a queue and drains it on one background thread to a TextBox or
    /// RichTextBox and to a daily file. Every constructor starts that thread, as a background
    /// thread that does not keep the process alive; call Close (and FlushLog) to end it.
    /// </summary>
    public class CLogFile
    {
        // ログファイルを出力し、画面の表示する TextBox に表示を行う

        //使い方
        //(1) クラスを実体化する
        //(2) コンストラクターに、２つの引数を与える。txtStatus は NULL で可
        //(3) Path 等を設定する
        //(4) EncCode プロパティを設定する。初期値は UTF8
        //(5) TextBoxMode プロパティを設定する。初期値は Normal
        //(6) Add() でログを追加する。追加したログはスレッドで処理される
        //Add（）で使うデータリストを指定するのではなく、クラス内部でデータリストを管理する

        //---- PUBLIC メンバ ----

        //---- PRIVATE メンバ ----

        private string m_szErrorMessage = "";

        private string m_szPath = "";
        private string m_szFilenamePrefix = "Log"; //ファイル名につける頭の文字  '日付'.log
        private string m_szFilenameSuffix = "";    //ファイル名につける後ろの文字

        /// <summary>
        /// Stays null until it is assigned or until the first file write, which stores UTF-8 here.
        /// </summary>
        private Encoding m_encCode; //ファイル書き込み用指定コード

        /// <summary>
        /// Empty by default, and WriteStatusToLogFile writes nothing while it is empty, so Filename
        /// must be set before any file output happens.
        /// </summary>
        private string m_szFilename = "";
        private string m_szExt = ".log";
        private Control m_cTxtStatusParent; //ログを表示させる TextBox の親オブジェクト
        public enum ETextBoxMode{Normal, Rich}; //ログ表示用 TextBox のタイプ
        /// <summary>
        /// Selects which of m_txtStatus and m_txtStatusRich is used for display, error clearing and
        /// GetTextBox; it is set by the constructors and by both control setters.
        /// </summary>
        private ETextBoxMode m_eTextBoxMode;

        private TextBox m_txtStatus; //ログを表示させる TextBox（通常の物）
        private RichTextBox m_txtStatusRich; //ログを表示させる RichTextBox

        /// <summary>
        /// Add on callers' threads and Dequeue on the worker take m_objLogQueueLock first.
        /// </summary>
        private Queue<CLogOne> m_cLogQueue;
        private readonly object m_objLogQueueLock = new object();

        /// <summary>
        /// Set to true by ThreadProcessLogStop and read by the worker on each pass; nothing here
        /// sets it back to false.
        /// </summary>
        private bool m_blThreadEnd;
        private ThreadStart m_tsProcessLog;
        private System.Threading.Thread m_tProcessLog;

        //---- メソッドのオーバーライド ----

        //------------------------------------------------------------------
        //---- コンストラクション＆デストラクション ----
        public CLogFile()
        {
            // With no display control, entries marked for the text box show nowhere until
            // TxtStatus or TxtStatusRich is assigned.
            this.InitMember();
        }

        public CLogFile(Control cTxtStatusParent,
                         TextBox txtStatus)
        {
            InitMember(cTxtStatusParent, txtStatus);
        }

        public CLogFile(Control cTxtStatusParent,
                         RichTextBox txtStatus)
        {
            InitMember(cTxtStatusParent, txtStatus);
        }

        ~CLogFile()
        {
            ThreadProcessLogStop();
        }

        //---- プロパティー ----

        public string ErrorMessage
        {
            get
            {
                return (m_szErrorMessage);
            }
        }

        public string Path
        {
            get
            {
                return (m_szPath);
            }
            set
            {
                m_szPath = value;
            }
        }

        public string FilenamePrefix
        {
            get
            {
                return (m_szFilenamePrefix);
            }
            set
            {
                m_szFilenamePrefix = value;
            }
        }

        public string FilenameSuffix
        {
            get
            {
                return (m_szFilenameSuffix);
            }
            set
            {
                m_szFilenameSuffix = value;
            }
        }

        public string Filename
        {
            get
            {
                return (m_szFilename);
            }
            set
            {
                m_szFilename = value;
            }
        }

        public string Ext
        {
            get
            {
                return (m_szExt);
            }
            set
            {
                m_szExt = value;
            }
        }

        public Encoding EncCode
        {
            get
            {
                return (m_encCode);
            }
            set
            {
                m_encCode = value;
            }
        }

        public Control TxtStatusParent
        {
            get
            {
                return (m_cTxtStatusParent);
            }
            set
            {
                m_cTxtStatusParent = value;
            }
        }

        public ETextBoxMode TextBoxMode
        {
            get
            {
                return (m_eTextBoxMode);
            }
            set
            {
                m_eTextBoxMode = value;
            }
        }

        public TextBox TxtStatus
        {
            get
            {
                return (m_txtStatus);
            }
            set
            {
                m_txtStatus = value;
                // Assigning a plain TextBox switches to Normal mode, so whichever of the two
                // controls was set last is the one used.
                m_eTextBoxMode = ETextBoxMode.Normal;
            }
        }

        public RichTextBox TxtStatusRich
        {
            get
            {
                return (m_txtStatusRich);
            }
            set
            {
                m_txtStatusRich = value;
                // Assigning a RichTextBox switches to Rich mode, overriding an earlier TxtStatus
                // assignment.
                m_eTextBoxMode = ETextBoxMode.Rich;
            }
        }

        public Queue<CLogOne> LogQueue
        {
            get
            {
                // Returns the same queue the worker drains, not a copy.
                return (m_cLogQueue);
            }
            set
            {
                m_cLogQueue = value;
            }
        }


        //----
        public void ClearError()
        {
            this.SetError("");
        }

        private void SetError(string szErrorMessage)
        {
            m_szErrorMessage = szErrorMessage;
        }

        //-------------------------------------------------------------------------------
        //---- メソッド ----
        private void InitMember()
        {
            m_szPath = "";
            m_szFilenamePrefix = "Log";
            m_szFilenameSuffix = "";
            m_szFilename = "";
            m_szExt = ".log";
            m_cTxtStatusParent = null;
            m_eTextBoxMode = ETextBoxMode.Normal;
            m_txtStatus = null;
            m_txtStatusRich = null;
            m_cLogQueue = new Queue<CLogOne>();

            ThreadProcessLogStart();
        }

        private void InitMember(Control cTxtStatusParent, TextBox txtStatus)
        {
            m_szPath = "";
            m_szFilenamePrefix = "Log";
            m_szFilenameSuffix = "";
            m_szFilename = "";
            m_szExt = ".log";
            m_cTxtStatusParent = cTxtStatusParent;
            m_eTextBoxMode = ETextBoxMode.Normal;
            m_txtStatus = txtStatus;
            m_cLogQueue = new Queue<CLogOne>();
            ThreadProcessLogStart();
        }

        private void InitMember(Control cTxtStatusParent, RichTextBox txtStatus)
        {
            m_szPath = "";
            m_szFilenamePrefix = "Log";
            m_szFilenameSuffix = "";
            m_szFilename = "";
            m_szExt = ".log";
            m_cTxtStatusParent = cTxtStatusParent;
            m_eTextBoxMode = ETextBoxMode.Rich;
            m_txtStatusRich = txtStatus;
            m_cLogQueue = new Queue<CLogOne>();
            ThreadProcessLogStart();
        }

        //----
        public Control GetTextBox()
        {
            Control cRet = null;

            // Returns null when the control for the current mode has not been assigned.
            switch (m_eTextBoxMode)
            {
                case ETextBoxMode.Normal:
                    cRet = m_txtStatus;
                    break;
                case ETextBoxMode.Rich:
                    cRet = m_txtStatusRich;
                    break;
            }
            return (cRet);
        }
        //-----

        public void Close()
        {
            // Entries still in the queue are not processed here; FlushLog handles them.
            ThreadProcessLogStop();
        }

        //---- データの追加 ----

        public void Add(string szString, bool blAddDateTime, bool blAddTextBox, bool blAddFile)
        {
            string szDateTimeFormat;

            szDateTimeFormat = "";
            if (blAddDateTime)
            {
                // This format gives a 19-character stamp; the other Add overload wraps it in
                // brackets.
                szDateTimeFormat = "yyyy/MM/dd HH:mm:ss";
            }
            Add(szString, szDateTimeFormat, blAddTextBox, blAddFile);
        }

        public void Add(string szString, string szDateTimeFormat, bool blAddTextBox, bool blAddFile)
        {
            CLogOne cLogOne = new CLogOne();
            DateTime dtNow;

            // A null or empty format adds no timestamp.
            if (szDateTimeFormat != null && szDateTimeFormat.Length > 0)
            {
                dtNow = CDate.GetNow();
                // With the default format a line reads "[yyyy/MM/dd HH:mm:ss]text", with no space
                // after the bracket. A custom format goes through DateTime.ToString, so an invalid
                // one throws here on the caller's thread.
                szString = "[" + dtNow.ToString(szDateTimeFormat) + "]" + szString;
            }

            cLogOne.Message = szString;
            cLogOne.AddTextBox = blAddTextBox;
            cLogOne.AddFile = blAddFile;

            lock (m_objLogQueueLock)
            {
                // A queue set to null through LogQueue is replaced here before the enqueue.
                if (m_cLogQueue == null)
                {
                    m_cLogQueue = new Queue<CLogOne>();
                }
                m_cLogQueue.Enqueue(cLogOne);
            }
        }

        //==== スレッド関係 ====
        private void ThreadProcessLogStart()
        {
            //スレッドを作成
            this.m_tsProcessLog = new ThreadStart(this.ThreadProcessLogQueue);
            this.m_tProcessLog = new Thread(this.m_tsProcessLog);

            //スレッドの優先度はデフォルトの Normal にしている
            this.m_tProcessLog.Priority = ThreadPriority.Normal;
            // A background thread does not keep the process running after the foreground threads
            // exit.
            this.m_tProcessLog.IsBackground = true;

            //実行開始
            this.m_tProcessLog.Start();
        }

        /// <summary>
        /// Polls up to 101 times, each time after DoEvents and a 1 ms sleep, then aborts a worker
        /// that is still alive.
        /// </summary>
        private void ThreadProcessLogStop()
        {
            int iStop;
            this.m_blThreadEnd = true;
            iStop = 0;
            do
            {
                // DoEvents lets the UI thread run pending Invoke calls from _ProcessLog, so a
                // worker blocked on the display control can finish when Stop runs on that UI
                // thread.
                Application.DoEvents();
                Thread.Sleep(1);
                if (!this.m_tProcessLog.IsAlive)
                {
                    return;
                }
                else
                {
                    iStop++;
                }
            }
            while (iStop <= 100);
            // Reached only after the worker has stayed alive through every poll.
            this.m_tProcessLog.Abort();
        }

        private void ThreadProcessLogQueue()
        {
            CLogOne cLogOne = new CLogOne();

            while (true)
            {
                // The 1 ms sleep each pass limits the worker to one entry per pass, which keeps an
                // idle loop from spinning.
                Thread.Sleep(1);
                // The end flag is checked before dequeuing, so entries still queued at that moment
                // stay in the queue.
                if (this.m_blThreadEnd)
                {
                    break;
                }
                lock (m_objLogQueueLock)
                {
                    // Only the dequeue is inside the lock; processing happens outside it, so Add
                    // is not blocked during display or file work.
                    cLogOne = (m_cLogQueue.Count > 0) ? m_cLogQueue.Dequeue() : null;
                }
                if (cLogOne != null)
                {
                    _ProcessLog(cLogOne);
                }
            }
        }


        //-----------------

        public void FlushLog()
        {
            // Runs on the calling thread until a check finds the queue empty, so entries added
            // while it runs are processed as well.
            CLogOne cLogOne = new CLogOne();

            while (true)
            {
                lock (m_objLogQueueLock)
                {
                    cLogOne = (m_cLogQueue.Count > 0) ? m_cLogQueue.Dequeue() : null;
                }
                if (cLogOne == null)
                {
                    break;
                }
                _ProcessLog(cLogOne);
            }
        }

        //---- データの処理 ----

        private void _ProcessLog(CLogOne cLogOne)
        {
            try
            {
                // 表示先の TextBox は、それを作ったスレッドで読み書きする
                if (cLogOne.AddTextBox && (m_cTxtStatusParent != null) && !m_cTxtStatusParent.IsDisposed && m_cTxtStatusParent.InvokeRequired)
                {
                    // Invoke is synchronous and runs this whole method again on the parent's
                    // thread, including the file write, then this call returns without doing
                    // anything more.
                    m_cTxtStatusParent.Invoke(new Action<CLogOne>(_ProcessLog), cLogOne);
                    return;
                }
                if (cLogOne.AddTextBox)
                {
                    switch (m_eTextBoxMode)
                    {
                        case ETextBoxMode.Normal:
                            if (m_txtStatus != null)
                            {
                                // Clears the box when the new line would reach MaxLength. With the
                                // TextBox default of 32767 and 32700 characters already shown, a
                                // 63-character message plus the 2-character newline gives 32765
                                // and is kept, while a 65-character message gives 32767 and the
                                // box is cleared first.
                                if ((m_txtStatus.Text.Length + cLogOne.Message.Length + Environment.NewLine.Length) >= m_txtStatus.MaxLength)
                                {
                                    LIBStd.ClearText(m_cTxtStatusParent, m_txtStatus);
                                }
                                LIBStd.AppendText(m_cTxtStatusParent, m_txtStatus, cLogOne.Message + Environment.NewLine);
                                // Places the caret inside the newly added text, then sets the
                                // selection length to the message length and back to zero, leaving
                                // nothing highlighted.
                                int iStrPos = m_txtStatus.TextLength - cLogOne.Message.Length;
                                LIBStd.SelectionStart(m_cTxtStatusParent, m_txtStatus, iStrPos);
                                LIBStd.SelectionLength(m_cTxtStatusParent, m_txtStatus, cLogOne.Message.Length);
                                LIBStd.SelectionLength(m_cTxtStatusParent, m_txtStatus, 0);
                            }
                            break;
                        case ETextBoxMode.Rich:
                            if (m_txtStatusRich != null)
                            {
                                if ((m_txtStatusRich.Text.Length + cLogOne.Message.Length + Environment.NewLine.Length) >= m_txtStatusRich.MaxLength)
                                {
                                    LIBStd.ClearText(m_cTxtStatusParent, m_txtStatusRich);
                                }
                                LIBStd.AppendText(m_cTxtStatusParent, m_txtStatusRich, cLogOne.Message + Environment.NewLine);
                                int iStrPos = m_txtStatusRich.TextLength - cLogOne.Message.Length;
                                LIBStd.SelectionStart(m_cTxtStatusParent, m_txtStatusRich, iStrPos);
                                LIBStd.SelectionLength(m_cTxtStatusParent, m_txtStatusRich, cLogOne.Message.Length);
                                LIBStd.SelectionLength(m_cTxtStatusParent, m_txtStatusRich, 0);
                            }
                            break;
                    }
                }

                if (cLogOne.AddFile)
                {
                    WriteStatusToLogFile(cLogOne.Message);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an Invoke on a parent that closed after the check above,
                // is stored in ErrorMessage, and the display box for the current mode is then
                // cleared.
                this.SetError("_ProcessLog:" + ex.Message);

                switch (m_eTextBoxMode)
                {
                    case ETextBoxMode.Normal:
                        if (m_txtStatus != null)
                        {
                            LIBStd.ClearText(m_cTxtStatusParent, m_txtStatus);
                        }
                        break;

                    case ETextBoxMode.Rich:
                        if (m_txtStatusRich != null)
                        {
                            LIBStd.ClearText(m_cTxtStatusParent, m_txtStatusRich);
                        }
                        break;
                }
            }
        }

        //======================================
        private bool WriteStatusToLogFile(string szString)
        {
            // Returns true when the write succeeded or when it was skipped because Path, Filename
            // or Ext is empty.
            bool blRet = true;
            DateTime dtNow;


            dtNow = nsWelneTix.CDate.GetNow();

            try
            {
                // File output happens only when all three name parts are non-empty.
                if (m_szPath.Length > 0 && m_szFilename.Length > 0 && m_szExt.Length > 0)
                {
                    //2014/11/18 追加
                    //StreamWriter に指定する Encoding.GetEncoding の引数をかえる
                    //UTF8でファイルを記録する時、文字が化けるのが解消。
                    Encoding enc;
                    // Once the default is chosen it is stored in m_encCode, so later writes and
                    // the EncCode property use UTF-8.
                    if (m_encCode == null)
                    {
                        enc = System.Text.Encoding.GetEncoding("utf-8");
                        m_encCode = enc;
                    }
                    else
                    {
                        enc = m_encCode;
                    }

                    // Creates the folder, including missing parents, on first use.
                    if (!Directory.Exists(m_szPath))
                    {
                        Directory.CreateDirectory(m_szPath);
                    }

                    // Path is joined with "//": Path "C:\logs", FilenamePrefix "Log", Filename
                    // "A", an empty suffix and ".log" give "C:\logs//LogA.log". The file is opened
                    // in append mode and closed for each line, so no handle stays open between
                    // entries.
                    using (StreamWriter sw = new StreamWriter(m_szPath + "//" + m_szFilenamePrefix + m_szFilename + m_szFilenameSuffix + m_szExt, true, enc))
                    {
                        sw.WriteLine(szString);
                        sw.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is queued as a timestamped line with blAddFile false, so it goes
                // only to the display box and never comes back into this method.
                blRet = false;
                SetError("WriteStatusToLogFile:" + ex.Message);
                //メモリ不足になるので、再帰呼び出しにならないようにしてある
                Add("WriteStatusToLogFile:" + ex.Message, true, true, false);
            }
            return (blRet);
        }

    }
}
