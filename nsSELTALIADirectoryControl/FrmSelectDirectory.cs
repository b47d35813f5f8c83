/*
 * Presents a modal folder picker that links a drive combo box, a directory tree and a path text
 * box. Choosing a drive raises the combo's SelectedIndexEvent, whose handler re-roots the tree.
 * Selecting a tree node copies its full path into the text box. Pressing Enter in the text box
 * pushes the typed path back to the combo and the tree. A path given through InitDirectory is
 * applied on the first Activated event after it is set, the OK and Cancel buttons only set
 * DialogResult, and callers read the chosen folder from SelectDirectory after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace nsSELTALIADirectoryControl
{
    #region class FrmSelectDirectory
    /// <summary>
    /// ディレクトリ選択用ダイアログクラス
    /// </summary>
    public class FrmSelectDirectory : System.Windows.Forms.Form
    {
        #region delegate
        #region ErrorEventHandler
        /// <summary>
        /// エラーメッセージ送信デリゲート
        /// </summary>
        /// <param name="szErrorMessage"></param>
        public delegate void ErrorEventHandler(string szErrorMessage);
        #endregion
        #endregion	// delegate

        #region メンバー変数
        string m_szErrorMessage = "";
        /// <summary>
        /// Applied at the first activation after it is set, so later activations keep the folder
        /// the user browsed to.
        /// </summary>
        string m_szInitDirectory = "";
        /// <summary>
        /// Stays false until the Activated handler has applied m_szInitDirectory; the InitDirectory
        /// setter puts it back to false.
        /// </summary>
        bool m_blInitDirectoryDone = false;
        #endregion	// メンバー変数

        #region 標準メンバー変数
        private System.ComponentModel.IContainer components;
        private SELTALIAComboDrive comboDrive;
        private SELTALIATreeDirectory treeDirectory;
        private System.Windows.Forms.TextBox txtDirectory;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        #endregion	// 標準メンバー変数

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

        #region InitDirectory
        /// <summary>
        /// Read on the next Activated event; setting it before showing the dialog lets the drive
        /// and tree jump to this folder when it opens.
        /// </summary>
        public string InitDirectory
        {
            get
            {
                return m_szInitDirectory;
            }
            set
            {
                m_szInitDirectory = value;
                // Resetting the flag lets one dialog instance be reused: each new value is applied
                // once, even after an earlier value was applied.
                m_blInitDirectoryDone = false;
            }
        }
        #endregion

        #region SelectDirectory
        public string SelectDirectory
        {
            get
            {
                // Returns the text box as it stands, so text typed without pressing Enter comes
                // back exactly as typed; an empty string means nothing was selected or typed.
                return txtDirectory.Text;
            }
        }
        #endregion
        #endregion	// プロパティ

        #region publicメソッド ■■■■■■■■■■■■■■■■■■■■■■■■■
        #region FrmSelectDirectory デフォルトコンストラクタ
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public FrmSelectDirectory()
        {
            InitializeComponent();
        }
        #endregion

        #region FrmSelectDirectory オーバロードコンストラクタ
        /// <summary>
        /// オーバロードコンストラクタ
        /// </summary>
        /// <param name="szInitDirectory">選択初期値</param>
        public FrmSelectDirectory(string szInitDirectory)
        {
            InitializeComponent();
            // Only the tree is told here, so the drive combo keeps the drive it already shows;
            // SetSelectDirectory and the Activated handler set both the combo and the tree.
            treeDirectory.SetSelectDirectory(szInitDirectory);
        }
        #endregion

        #region ClearError
        /// <summary>
        /// エラーメッセージをクリアする。
        /// </summary>
        public void ClearError()
        {
            m_szErrorMessage = "";
        }
        #endregion

        #region SetSelectDirectory
        public bool SetSelectDirectory(string szDirectory)
        {
            bool bRet = true;

            // Null or empty paths are ignored. The drive is set first because a changed combo
            // index raises SelectedIndexEvent, and comboDrive_SelectedIndexEvent then calls
            // treeDirectory.SetRootDirectory; the directory is selected only after that call. For
            // example, "D:\work" while C: is shown selects D: and then D:\work.
            if (szDirectory != null && szDirectory.Length > 0)
            {
                comboDrive.SetSelectDrive(szDirectory);
                treeDirectory.SetSelectDirectory(szDirectory);
            }

            return bRet;
        }
        #endregion
        #endregion  // メソッド

        #region 各イベント ■■■■■■■■■■■■■■■■■■■■■■■■■■
        #region comboDrive_SelectedIndexEvent
        /// <summary>
        /// インデックス変更イベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void comboDrive_SelectedIndexEvent(object sender, System.EventArgs e)
        {
            // SelectedDriveName is the raw entry, such as "C:\" or "\\name", read from the index
            // that the combo cached just before it raised this event.
            treeDirectory.SetRootDirectory(comboDrive.SelectedDriveName);
        }
        #endregion

        #region treeDirectory_AfterSelectEvent
        /// <summary>
        /// ツリー選択イベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void treeDirectory_AfterSelectEvent(object sender, System.EventArgs e)
        {
            // Keeps the text box in step with the tree, so the box and SelectDirectory now hold
            // the full path of the selected node.
            txtDirectory.Text = treeDirectory.SelectedDirectoryFull;
        }
        #endregion

        #region btnOK_Click
        /// <summary>
        /// ＯＫボタン押下処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // For a form shown with ShowDialog, setting DialogResult closes it, and this value
            // becomes ShowDialog's return value.
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region btnCancel_Click
        /// <summary>
        /// ＣＡＮＣＥＬボタン押下イベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // SelectDirectory stays readable after Cancel, so callers check the dialog result
            // before they use it.
            DialogResult = DialogResult.Cancel;
        }
        #endregion
        #endregion	// 各イベント

        #region ユーザーイベント ■■■■■■■■■■■■■■■■■■■■■■■■■■
        #region ErrorEvent
        /// <summary>
        /// エラーイベント
        /// </summary>
        public event ErrorEventHandler ErrorEvent;
        #endregion

        #region OnErrorEvent
        /// <summary>
        /// ユーザーコントロールｅｒｒｏｒイベント呼出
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
        #endregion	// ユーザーイベント

        #region privateイベント ■■■■■■■■■■■■■■■■■■■■■■■■■■
        #region txtDirectory_KeyPress
        /// <summary>
        /// テキストコントロール押下処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void txtDirectory_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // KeyChar 13 is the carriage return that Enter sends; other keys only edit the text.
            // The same empty check and the same drive-then-tree order as SetSelectDirectory apply
            // here.
            if (e.KeyChar == 13)
            {
                string szDir = ((TextBox)sender).Text;
                if (szDir != null && szDir.Length > 0)
                {
                    comboDrive.SetSelectDrive(szDir);
                    treeDirectory.SetSelectDirectory(szDir);
                }
            }
        }
        #endregion

        #region FrmSelectDirectory_Activated
        private void FrmSelectDirectory_Activated(object sender, System.EventArgs e)
        {
            // Activated fires again whenever the dialog regains focus, so InitDirectory is
            // selected only the first time and what the user browsed to stays.
            if (!m_blInitDirectoryDone && m_szInitDirectory.Length > 0)
            {
                comboDrive.SetSelectDrive(m_szInitDirectory);
                treeDirectory.SetSelectDirectory(m_szInitDirectory);
                m_blInitDirectoryDone = true;
            }
        }
        #endregion
        #endregion	// privateイベント

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never assigns components, so this null check is what keeps
            // disposal from throwing; the child controls are disposed by base.Dispose.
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
            this.txtDirectory = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.treeDirectory = new nsSELTALIADirectoryControl.SELTALIATreeDirectory();
            this.comboDrive = new nsSELTALIADirectoryControl.SELTALIAComboDrive();
            this.SuspendLayout();
            // 
            // txtDirectory
            // 
            this.txtDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDirectory.Location = new System.Drawing.Point(10, 338);
            this.txtDirectory.Margin = new System.Windows.Forms.Padding(2);
            this.txtDirectory.Name = "txtDirectory";
            this.txtDirectory.Size = new System.Drawing.Size(381, 19);
            this.txtDirectory.TabIndex = 2;
            this.txtDirectory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDirectory_KeyPress);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(323, 361);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(249, 361);
            this.btnOK.Margin = new System.Windows.Forms.Padding(2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(68, 24);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // treeDirectory
            // 
            this.treeDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeDirectory.InitDirectory = "";
            this.treeDirectory.Location = new System.Drawing.Point(11, 38);
            this.treeDirectory.Margin = new System.Windows.Forms.Padding(2);
            this.treeDirectory.Name = "treeDirectory";
            this.treeDirectory.RootDirectory = "";
            this.treeDirectory.Size = new System.Drawing.Size(381, 295);
            this.treeDirectory.TabIndex = 1;
            this.treeDirectory.AfterSelectEvent += new nsSELTALIADirectoryControl.SELTALIATreeDirectory.AfterSelectEventHandler(this.treeDirectory_AfterSelectEvent);
            // 
            // comboDrive
            // 
            this.comboDrive.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboDrive.ListMode = nsSELTALIADirectoryControl.SELTALIAComboDrive.eListMode.OnlyDrive;
            this.comboDrive.Location = new System.Drawing.Point(11, 14);
            this.comboDrive.Margin = new System.Windows.Forms.Padding(2);
            this.comboDrive.Name = "comboDrive";
            this.comboDrive.SelectedDriveName = "";
            this.comboDrive.SelectedIndex = -1;
            this.comboDrive.Size = new System.Drawing.Size(383, 20);
            this.comboDrive.TabIndex = 0;
            this.comboDrive.SelectedIndexEvent += new nsSELTALIADirectoryControl.SELTALIAComboDrive.SelectedIndexChangedEventHandler(this.comboDrive_SelectedIndexEvent);
            // 
            // FrmSelectDirectory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 394);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtDirectory);
            this.Controls.Add(this.treeDirectory);
            this.Controls.Add(this.comboDrive);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FrmSelectDirectory";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmSelectDirectory";
            this.Activated += new System.EventHandler(this.FrmSelectDirectory_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion	// Windows フォーム デザイナで生成されたコード
    }
    #endregion	// class FrmSelectDirectory
}
