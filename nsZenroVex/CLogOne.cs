/*
 * Holds one queued log entry: the message text plus two flags that tell CLogFile._ProcessLog
 * whether to show it in the display box and whether to write it to the file. The parameterless
 * constructor gives an empty message with both flags true, and the three-argument constructor sets
 * all three values at once. ErrorMessage starts empty, and only ClearError writes it, setting it
 * to empty again.
 */
namespace nsZenroVex
{
    public class CLogOne
    {
        //メッセージログオブジェクト

        //使い方
        //(1) クラスを実体化する
        //(2) コンストラクターに、３つの引数を与える

        //---- PUBLIC メンバ ----

        //---- PRIVATE メンバ ----

        private string m_szErrorMessage = "";
        private string m_szMessage = "";

        private bool m_blAddTextBox = true; //TEXTBOX に書き込みするかフラグ
        private bool m_blAddFile = true; //ファイルに書き込みするかフラグ

        //---- メソッドのオーバーライド ----

        //------------------------------------------------------------------
        //---- コンストラクション＆デストラクション ----
        public CLogOne()
        {
            InitMember();
        }

        /// <summary>
        /// Takes the message and both flags as given; a message passed in as null is stored as
        /// null.
        /// </summary>
        public CLogOne(string szMessage, bool blAddTextBox, bool blAddFile) //初期化
        {
            m_szMessage = szMessage;
            m_blAddTextBox = blAddTextBox;
            m_blAddFile = blAddFile;
        }

        //---- プロパティー ----

        public string ErrorMessage
        {
            get
            {
                return (m_szErrorMessage);
            }
        }

        public string Message
        {
            get
            {
                return (m_szMessage);
            }
            set
            {
                m_szMessage = value;
            }
        }

        public bool AddTextBox
        {
            get
            {
                return (m_blAddTextBox);
            }
            set
            {
                m_blAddTextBox = value;
            }
        }

        public bool AddFile
        {
            get
            {
                return (m_blAddFile);
            }
            set
            {
                m_blAddFile = value;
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
            m_szMessage = "";
            m_blAddTextBox = true; //TEXTBOX に書き込みするかフラグ
            m_blAddFile = true; //ファイルに書き込みするかフラグ
        }

    }
}
