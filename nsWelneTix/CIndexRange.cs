/*
 * Holds a start and an end integer index that callers set and read through properties; nothing
 * here relates the two or checks their order. The error text can only be cleared, because SetError
 * is private and only ClearError calls it.
 */
using System.Windows.Forms;
using nsWelneTix.Properties;
using nsSDJINIFile;
using nsSELTALIAMath;
namespace nsWelneTix
{
    //--------------------------------------------------------------------------
    // インデックス範囲情報データクラス
    //--------------------------------------------------------------------------
    public class CIndexRange
    {
        //--------------------------------------------------------
        // メンバー変数
        //--------------------------------------------------------
        private string m_szErrorMessage = "";     // エラーメッセージ
        /// <summary>
        /// Both start at -1, outside any zero-based position, until a caller assigns them. The
        /// setters accept any value, including an end below the start.
        /// </summary>
        private int m_iStartIndex = -1;
        private int m_iEndIndex = -1;

        // コンストラクタ
        public CIndexRange()
        {
        }

        //--------------------------------------------------------
        // プロパティ
        //--------------------------------------------------------
        public string ErrorMessage
        {
            get { return m_szErrorMessage; }
        }

        public int StartIndex
        {
            get { return m_iStartIndex; }
            set { m_iStartIndex = value; }
        }

        public int EndIndex
        {
            get { return m_iEndIndex; }
            set { m_iEndIndex = value; }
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
    }

}
