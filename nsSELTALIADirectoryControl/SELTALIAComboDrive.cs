/*
 * Shows a drop-down list of local drive roots, workgroup computer names, or both, and draws each
 * entry with an icon from SELTALIADirectoryControlImage. SetListAll fills two parallel arrays in
 * combo item order: m_aszDrive holds the raw names and m_adtiDrive holds the icon kinds, and every
 * later lookup relies on that index match. A selection made by the user or by SetSelectDrive
 * caches the index in m_iSelectedIndex and raises SelectedIndexEvent so an owner can react.
 * Failures are stored in ErrorMessage and reported through ErrorEvent rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using nsSELTALIAWin32API;

namespace nsSELTALIADirectoryControl
{
    #region class SELTALIAComboDrive
    /// <summary>
    /// ドライブ一覧コンボボックスコントロールクラス
    /// </summary>
    public class SELTALIAComboDrive : System.Windows.Forms.UserControl
    {
        #region delegate　■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■
        #region ErrorEventHandler
        /// <summary>
        /// errorイベント用デリゲート
        /// </summary>
        /// <param name="szErrorMessage">エラーメッセージ</param>
        public delegate void ErrorEventHandler(string szErrorMessage);
        #endregion

        #region SelectedIndexChangeEventHandler
        /// <summary>
        /// SelectedIndexChanged用デリゲート
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        public delegate void SelectedIndexChangedEventHandler(object sender, System.EventArgs e);
        #endregion
        #endregion	// delegate

        #region 定数 ■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■
        /// <summary>
        /// 表示モード
        /// </summary>
        public enum eListMode : int
        {
            /// <summary>ドライブのみ表示</summary>
            OnlyDrive = 0,

            /// <summary>ネットワークコンピュータのみ表示</summary>
            OnlyNetwork,

            /// <summary>ドライブとネットワークコンピュータ両方</summary>
            DriveAndNetwork

        };
        #endregion	// 定数

        #region メンバ変数
        /// <summary>
        /// Starts as OnlyDrive, the enum's zero value, which is the mode the default constructor
        /// lists with.
        /// </summary>
        eListMode m_eListMode;				// 表示モードリスト
        string m_szErrorMessage = "";		// エラーメッセージ
        /// <summary>
        /// Mirrors the combo index after each change; -1 means nothing is selected, and
        /// SelectedDriveName then returns an empty string.
        /// </summary>
        int m_iSelectedIndex = -1;			// 選択インデックス
        /// <summary>
        /// One TyDriveTypeImage per combo item, cast to int by DrawItem and used as an image-list
        /// index.
        /// </summary>
        SELTALIADirectoryControlImage.TyDriveTypeImage[] m_adtiDrive;	// ドライブ／ＰＣ種別配列
        /// <summary>
        /// Raw entries such as "C:\" or "\\name" in combo order; DrawItem paints these, not the
        /// item text, and SetSelectDrive compares against them.
        /// </summary>
        string[] m_aszDrive;				// ドライブ名／ＰＣ名配列
        #endregion	// メンバ変数

        #region プロパティ	■■■■■■■■■■■■■■■■■■■■■■■■■■
        #region ErrorMessage
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return m_szErrorMessage;
            }
        }
        #endregion

        #region ListMode
        /// <summary>
        /// 表示モードリスト
        /// </summary>
        public eListMode ListMode
        {
            get
            {
                return m_eListMode;
            }
            set
            {
                // Only stores the mode; the displayed list changes only when SetListAll() is
                // called afterwards.
                m_eListMode = value;
            }
        }
        #endregion

        #region DriveNames
        /// <summary>
        /// ドライブリスト備配列
        /// </summary>
        public string[] DriveNames
        {
            get
            {
                // Returns the stored array itself, so any change a caller makes to it shows up in
                // drawing and in lookups.
                return m_aszDrive;
            }
        }
        #endregion

        #region SelectedIndex
        /// <summary>
        /// 選択インデックス
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                // Reads and writes the inner combo directly; setting a different value raises the
                // combo's change event, which updates m_iSelectedIndex and raises
                // SelectedIndexEvent.
                return comboDrive.SelectedIndex;
            }
            set
            {
                comboDrive.SelectedIndex = value;
            }
        }
        #endregion

        #region SelectedDriveName
        /// <summary>
        /// 選択ドライブ名
        /// </summary>
        public string SelectedDriveName
        {
            get
            {
                // Uses the cached index rather than the combo's own index, and returns "" when
                // that index is -1.
                if (m_iSelectedIndex >= 0)
                {
                    return m_aszDrive[m_iSelectedIndex];
                }
                return "";
            }
            set
            {
                // A name that matches no entry leaves the selection as it was; the empty string
                // that the designer assigns returns from SetSelectDrive at once.
                SetSelectDrive(value);
            }
        }
        #endregion
        #endregion	// プロパティ

        #region 標準メンバ変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox comboDrive;
        private SELTALIADirectoryControlImage seltaliaDirectoryControlImage;
        #endregion	// 標準メンバ変数

        #region デフォルトコンストラクタ ■■■■■■■■■■■■■■■■■■■
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public SELTALIAComboDrive()
        {
            InitializeComponent();
            // Fills the list at construction so the combo has entries before any owner sets
            // ListMode; with the field's default value this lists drives only.
            SetListAll();
        }
        #endregion

        #region オーバロードコンストラクタ ■■■■■■■■■■■■■■■■■■■■■■
        /// <summary>
        /// オーバロードコンストラクタ
        /// </summary>
        public SELTALIAComboDrive(eListMode eMode)
        {
            InitializeComponent();
            SetListAll(eMode);
        }
        #endregion

        #region publicメソッド　■■■■■■■■■■■■■■■■■■■■■■■■■■■■
        #region ClearError
        /// <summary>
        /// エラーメッセージをクリアする。
        /// </summary>
        public void ClearError()
        {
            m_szErrorMessage = "";
        }
        #endregion

        #region SetListAll オーバロード(引数なし)
        /// <summary>
        /// ドライブ一覧取得（オーバロード）
        /// </summary>
        public void SetListAll()
        {
            // Reuses the stored mode, so calling this after setting ListMode rebuilds the list for
            // that mode.
            SetListAll(m_eListMode);
        }
        #endregion

        #region SetListAll オーバロード（引数あり）
        /// <summary>
        /// ドライブ一覧取得（オーバロード）
        /// </summary>
        public void SetListAll(eListMode eMode)
        {
            m_eListMode = eMode;
            switch (eMode)
            {
                case eListMode.OnlyDrive:
                    SetAllDrive();
                    break;

                case eListMode.OnlyNetwork:
                    SetAllNetworkComputer();
                    break;

                case eListMode.DriveAndNetwork:
                    SetAllDriveAndNetworkComputer();
                    break;

                default:
                    // A value outside the three named modes, such as a cast integer, lists drives
                    // and stores OnlyDrive so that ListMode matches what is shown.
                    SetAllDrive();
                    m_eListMode = eListMode.OnlyDrive;
                    break;
            }
        }
        #endregion

        #region SetFont
        /// <summary>
        /// フォント設定
        /// </summary>
        /// <param name="fFont"></param>
        /// <returns></returns>
        public bool SetFont(System.Drawing.Font fFont)
        {
            bool bRet = true;
            try
            {
                ClearError();
                // Builds new Font instances from the argument for both the control and the combo.
                // Any exception sets ErrorMessage, raises ErrorEvent and makes the method return
                // false.
                this.Font = new Font(fFont, fFont.Style);
                comboDrive.Font = new Font(fFont, fFont.Style);
            }
            catch (Exception ex)
            {
                bRet = false;
                m_szErrorMessage = ex.Message;
                OnErrorEvent(m_szErrorMessage);
            }
            return bRet;
        }
        #endregion

        #region SetSelectDrive
        public bool SetSelectDrive(string szSelectDrive)
        {
            bool bRet = false;

            // Null or empty input returns false and leaves the selection untouched.
            if (szSelectDrive != null && szSelectDrive.Length > 0)
            {
                int iLoop;
                // A path that does not start with two backslashes is matched by its first
                // character only, case-insensitively. For example, "d:\work\x" compares "D" with
                // the first letter of each entry and selects "D:\" when that entry exists.
                if (!szSelectDrive.StartsWith("\\\\", StringComparison.Ordinal))
                {
                    for (iLoop = 0; iLoop < m_aszDrive.Length; iLoop++)
                    {
                        if (szSelectDrive.Substring(0, 1).ToUpper() == m_aszDrive[iLoop].Substring(0, 1).ToUpper())
                        {
                            bRet = true;
                            // Setting the combo index raises its change event, which also sets
                            // m_iSelectedIndex. The assignment on the next line keeps the cache
                            // right when the index was already selected and no event fires.
                            comboDrive.SelectedIndex = iLoop;
                            m_iSelectedIndex = iLoop;
                            break;
                        }
                    }
                }
                else
                {
                    string szPcName = "";
                    // For a UNC path, the computer part ends at the first backslash after position
                    // 2. "\\pc1\share\dir" gives position 5 and "\\pc1"; "\\pc1" alone has no such
                    // backslash and is used whole. The result is compared case-insensitively with
                    // entries that the network listers stored with the same "\\" prefix.
                    int iPos = szSelectDrive.IndexOf(@"\", 2);
                    if (iPos >= 0)
                    {
                        szPcName = szSelectDrive.Substring(0, iPos);
                    }
                    else
                    {
                        szPcName = szSelectDrive;
                    }
                    if (szPcName.Length > 0)
                    {
                        for (iLoop = 0; iLoop < m_aszDrive.Length; iLoop++)
                        {
                            if (szPcName.ToUpper() == m_aszDrive[iLoop].ToUpper())
                            {
                                bRet = true;
                                comboDrive.SelectedIndex = iLoop;
                                m_iSelectedIndex = iLoop;
                                break;
                            }
                        }
                    }
                }
            }

            // Returns true only when an entry matched; in OnlyDrive mode a UNC path returns false
            // because no entry starts with "\\".
            return bRet;
        }
        #endregion
        #endregion	// publicメソッド

        #region privateメソッド　■■■■■■■■■■■■■■■■■■■■■■■■■■■■
        #region SetAllDrive
        /// <summary>
        /// ドライブ全表示
        /// </summary>
        /// <returns></returns>
        private bool SetAllDrive()
        {
            bool bRet = true;
            int iLoop;
            try
            {
                ClearError();

                // BeginUpdate and EndUpdate bracket the refill so the combo repaints once;
                // EndUpdate sits in finally so it runs even after an exception.
                comboDrive.BeginUpdate();
                comboDrive.Items.Clear();
                string[] aszData = Directory.GetLogicalDrives();
                if (aszData.Length > 0)
                {
                    m_adtiDrive = new SELTALIADirectoryControlImage.TyDriveTypeImage[aszData.Length];
                    m_aszDrive = new string[aszData.Length];

                    for (iLoop = 0; iLoop < aszData.Length; iLoop++)
                    {
                        DriveInfo diData = new DriveInfo(aszData[iLoop]);
                        m_adtiDrive[iLoop] = nsSELTALIADirectoryControl.SELTALIADirectoryControlImage.ConvertType(diData.DriveType);
                        m_aszDrive[iLoop] = aszData[iLoop];
                        // Item text comes out as, for example, " C:\ (Fixed)", built from the
                        // DriveType name; the painted text comes from m_aszDrive instead.
                        comboDrive.Items.Add(" " + aszData[iLoop] + " (" + diData.DriveType.ToString() + ")");
                    }
                }
                else
                {
                    // Zero-length arrays rather than null keep the loops in SetSelectDrive and the
                    // length checks in DrawItem working when no drive is reported.
                    m_adtiDrive = new SELTALIADirectoryControlImage.TyDriveTypeImage[0];
                    m_aszDrive = new string[0];
                }
            }
            catch (Exception ex)
            {
                // On failure the message is kept, ErrorEvent is raised and false is returned;
                // Items may already have been cleared by then.
                m_szErrorMessage = ex.Message;
                bRet = false;
                OnErrorEvent(m_szErrorMessage);
            }
            finally
            {
                comboDrive.EndUpdate();
            }

            return bRet;
        }
        #endregion

        #region SetAllNetworkComputerC
        /// <summary>
        /// ネットワークコンピュータ全表示
        /// </summary>
        /// <returns></returns>
        private bool SetAllNetworkComputer()
        {
            bool bRet = true;
            int iLoop;
            // Passed by reference to GetNetServerName, along with the workgroup name from
            // GetWorkgroupName; the computer names come back in aszData.
            int iNum = 10;
            try
            {
                ClearError();

                comboDrive.BeginUpdate();
                comboDrive.Items.Clear();
                string[] aszData;
                // A false result or an empty name array leaves both arrays empty, so the combo
                // shows nothing in this mode.
                if (Win32API.GetNetServerName(Win32API.GetWorkgroupName(), ref iNum, out aszData) && aszData.Length > 0)
                {
                    m_adtiDrive = new SELTALIADirectoryControlImage.TyDriveTypeImage[aszData.Length];
                    m_aszDrive = new string[aszData.Length];

                    for (iLoop = 0; iLoop < aszData.Length; iLoop++)
                    {
                        m_adtiDrive[iLoop] = SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkComputer;
                        // The "\\" prefix gives each entry the UNC form that SetSelectDrive's UNC
                        // branch compares against; the item text shows the icon kind name, for
                        // example " \\pc1 (NetworkComputer)".
                        m_aszDrive[iLoop] = @"\\" + aszData[iLoop];
                        comboDrive.Items.Add(@" \\" + aszData[iLoop] + " (" + m_adtiDrive[iLoop].ToString() + ")");
                    }
                }
                else
                {
                    m_adtiDrive = new SELTALIADirectoryControlImage.TyDriveTypeImage[0];
                    m_aszDrive = new string[0];
                }
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
                bRet = false;
                OnErrorEvent(m_szErrorMessage);
            }
            finally
            {
                comboDrive.EndUpdate();
            }

            return bRet;
        }
        #endregion

        #region SetAllDriveAndNetworkComputer
        /// <summary>
        /// ドライブとネットワークコンピュータ全表示
        /// </summary>
        /// <returns></returns>
        private bool SetAllDriveAndNetworkComputer()
        {
            bool bRet = true;
            int iLoop;
            int iNum = 10;
            int iNumData = 0;
            int iNumIndex = 0;

            try
            {
                ClearError();

                comboDrive.BeginUpdate();
                comboDrive.Items.Clear();

                // ドライブ取得
                string[] aszDriveData = Directory.GetLogicalDrives();
                // Starts as the drive count and grows by the computer count so both kinds share
                // one array. For example, 3 drives and 2 computers give 5 entries: drives at 0–2
                // and computers at 3–4.
                iNumData = aszDriveData.Length;

                // ネットワークコンピュータ取得
                string[] aszNetworkData;
                // When either lookup fails or no local drive exists, the drives are listed alone.
                if (Win32API.GetNetServerName(Win32API.GetWorkgroupName(), ref iNum, out aszNetworkData) && iNumData > 0)
                {
                    iNumData += aszNetworkData.Length;

                    // ドライブ＋ネットワークコンピュータ
                    iNumIndex = 0;
                    m_adtiDrive = new SELTALIADirectoryControlImage.TyDriveTypeImage[iNumData];
                    m_aszDrive = new string[iNumData];

                    // ドライブ
                    for (iLoop = 0; iLoop < aszDriveData.Length; iLoop++)
                    {
                        DriveInfo diData = new DriveInfo(aszDriveData[iLoop]);
                        m_adtiDrive[iNumIndex] = nsSELTALIADirectoryControl.SELTALIADirectoryControlImage.ConvertType(diData.DriveType);
                        m_aszDrive[iNumIndex] = aszDriveData[iLoop];
                        comboDrive.Items.Add(" " + aszDriveData[iLoop] + " (" + diData.DriveType.ToString() + ")");
                        iNumIndex++;
                    }

                    // ネットワークコンピュータ
                    for (iLoop = 0; iLoop < aszNetworkData.Length; iLoop++)
                    {
                        m_adtiDrive[iNumIndex] = SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkComputer;
                        m_aszDrive[iNumIndex] = @"\\" + aszNetworkData[iLoop];
                        comboDrive.Items.Add(@" \\" + aszNetworkData[iLoop] + " (" + m_adtiDrive[iNumIndex].ToString() + ")");
                        iNumIndex++;
                    }

                }
                else
                {
                    // SetAllDrive does its own clearing, its own BeginUpdate/EndUpdate pair and
                    // its own error reporting, and its result becomes this method's result.
                    // BeginUpdate calls nest, so the outer EndUpdate below still balances this
                    // method's BeginUpdate.
                    bRet = SetAllDrive();
                }
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
                bRet = false;
                OnErrorEvent(m_szErrorMessage);
            }
            finally
            {
                comboDrive.EndUpdate();
            }

            return bRet;
        }
        #endregion
        #endregion	// privateメソッド

        #region 各イベント ■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■
        #region SELTALIAComboDrive_Layout
        private void SELTALIAComboDrive_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
        {
            // Stretches the inner combo to the control's size, then adopts the height the combo
            // actually took, so the control stays exactly as tall as the visible box.
            comboDrive.Width = this.Width;
            comboDrive.Height = this.Height;
            this.Height = comboDrive.Height;
        }
        #endregion

        #region comboDrive_DrawItem
        /// <summary>
        /// コンボボックス描画イベント処理
        /// 本処理により、ドライブアイコンを表示させるようにする
        /// </summary>
        /// <param name="sender">イベント送信元</param> 
        /// <param name="e">イベント引数</param>
        private void comboDrive_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            int iIndex = 0;
            int iAry = 0;
            Graphics g = null;

            try
            {
                // Draw the background of the ListBox control for each item.
                e.DrawBackground();

                // 引数がコンボボックスと対応
                iIndex = e.Index;

                // -1が来たらコデバッグ呼ばれている　無視する
                if (m_adtiDrive != null && iIndex >= 0)
                {
                    g = e.Graphics;
                    float y;

                    // The image index is the entry's TyDriveTypeImage value, and the icon is
                    // centred vertically. For example, a 20-pixel item and a 16-pixel image give y
                    // = (20 − 16) / 2 = 2; a negative result, from an image taller than the item,
                    // is clamped to 0.
                    if (m_adtiDrive.Length > iIndex)
                    {
                        // ドライブタイプ配列のノードインデックスに合わせて
                        iAry = (int)m_adtiDrive[iIndex];
                        y = (e.Bounds.Height - this.seltaliaDirectoryControlImage.ImageListDrive.Images[iAry].Height) / 2f;
                        if (y < 0)
                        {
                            y = 0;
                        }
                        this.seltaliaDirectoryControlImage.ImageListDrive.Draw(g, e.Bounds.X, (e.Bounds.Y + (int)y), iAry);
                    }

                    // Draw the current item text based on the current Font 
                    // and the custom brush settings.
                    string s = m_aszDrive[iIndex];
                    // A copy of the control font and a brush in the item's fore colour are made
                    // for each item and disposed after the text is drawn.
                    Font f = new Font(this.Font, this.Font.Style);
                    SolidBrush t = new SolidBrush(e.ForeColor);

                    // When the font height plus 2 is under 16, the text is centred as if it were
                    // 18 pixels tall; otherwise it is centred by the font height. For a 20-pixel
                    // item, a 12-pixel font gives (20 − 18) / 2 = 1 and a 15-pixel font gives (20
                    // − 15) / 2 = 2.5; negative results become 0.
                    if ((f.Height + 2) < 16)
                    {
                        y = ((e.Bounds.Height - 18)) / 2f;
                    }
                    else
                    {
                        y = (e.Bounds.Height - f.Height) / 2f;
                    }
                    if (y < 0)
                    {
                        y = 0;
                    }

                    // The text rectangle starts right after the icon width and is narrowed by the
                    // same amount, so the text does not overlap the icon.
                    RectangleF r = new RectangleF(e.Bounds.X + this.seltaliaDirectoryControlImage.ImageListDrive.Images[iAry].Size.Width,
                        (e.Bounds.Y + y),
                        e.Bounds.Width - this.seltaliaDirectoryControlImage.ImageListDrive.Images[iAry].Size.Width,
                        e.Bounds.Height);
                    g.DrawString(s, f, t, r);
                    f.Dispose();
                    t.Dispose();
                }
            }
            catch (Exception ex)
            {
                // A drawing failure is reported through ErrorMessage and ErrorEvent and is not
                // rethrown out of the paint handler.
                m_szErrorMessage = ex.Message;
                OnErrorEvent(m_szErrorMessage);
            }
        }
        #endregion

        #region comboDrive_SelectedIndexChanged
        /// <summary>
        /// ドライブのインデックスが変更された
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void comboDrive_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Caches the index before raising SelectedIndexEvent so that handlers reading
            // SelectedDriveName see the new entry; the event's sender is this control, not the
            // inner combo.
            m_iSelectedIndex = ((ComboBox)sender).SelectedIndex;
            OnSelectedIndexEvent(this, new EventArgs());
        }
        #endregion

        #region comboDrive_MeasureItem
        /// <summary>
        /// リストアイテムのサイズを決定する処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void comboDrive_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            // Because the combo is OwnerDrawVariable, each item is measured here and takes the
            // control's current height, which is the height DrawItem centres the icon and the text
            // in.
            int iHeight = this.Height;
            e.ItemHeight = iHeight;
        }
        #endregion
        #endregion	// 各イベント

        #region ユーザーイベント ■■■■■■■■■■■■■■■■■■■■■■■■■
        #region ErrorEvent
        /// <summary>エラーイベント</summary>
        public event ErrorEventHandler ErrorEvent;
        #endregion

        #region SelectedIndexEvent
        /// <summary>選択変更イベント</summary>
        public event SelectedIndexChangedEventHandler SelectedIndexEvent;
        #endregion

        #region OnErrorEvent
        /// <summary>
        /// ユーザーコントロールerrorイベント呼出
        /// </summary>
        /// <param name="szErrorMessage"></param>
        private void OnErrorEvent(string szErrorMessage)
        {
            if (ErrorEvent != null)
            {
                ErrorEvent(szErrorMessage);
            }
        }
        #endregion

        #region OnSelectedIndexEvent
        /// <summary>
        /// ユーザーコントロールSelectedIndexChangedEvent呼出
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void OnSelectedIndexEvent(object sender, System.EventArgs e)
        {
            if (SelectedIndexEvent != null)
            {
                SelectedIndexEvent(sender, e);
            }
        }
        #endregion
        #endregion	// ユーザーイベント

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the SELTALIADirectoryControlImage instance, which added itself to
            // that container, so disposing the container also releases the image list.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboDrive = new System.Windows.Forms.ComboBox();
            this.seltaliaDirectoryControlImage = new nsSELTALIADirectoryControl.SELTALIADirectoryControlImage(this.components);
            this.SuspendLayout();
            // 
            // comboDrive
            // 
            this.comboDrive.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDrive.FormattingEnabled = true;
            this.comboDrive.Location = new System.Drawing.Point(0, 0);
            this.comboDrive.Margin = new System.Windows.Forms.Padding(2);
            this.comboDrive.Name = "comboDrive";
            this.comboDrive.Size = new System.Drawing.Size(200, 20);
            this.comboDrive.TabIndex = 0;
            this.comboDrive.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboDrive_DrawItem);
            this.comboDrive.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.comboDrive_MeasureItem);
            this.comboDrive.SelectedIndexChanged += new System.EventHandler(this.comboDrive_SelectedIndexChanged);
            // 
            // SELTALIAComboDrive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboDrive);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SELTALIAComboDrive";
            this.Size = new System.Drawing.Size(229, 21);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.SELTALIAComboDrive_Layout);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion	// Windows フォーム デザイナで生成されたコード
    }
    #endregion	// class SELTALIAComboDrive
}
