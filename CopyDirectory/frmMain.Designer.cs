using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using nsCCopySet;
using C1.Win.C1FlexGrid;
using nsSDJINIFile;
using nsSELTALIAWin32API;
using nsZenroVex;
using nsSELTALIAMath;
using nsValleTec;

namespace CopyDirectory
{
	/// <summary>
	/// frmMain の概要の説明です。
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{
		#region InitializeComponent
		/// <summary>
		/// Builds every control and wires its handlers; layout and grid initialization stay
		/// suspended until all properties are set, avoiding intermediate relayouts.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.menuMain = new System.Windows.Forms.MenuStrip();
			this.menuFILE = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFILE_END = new System.Windows.Forms.ToolStripMenuItem();
			this.checkEnableMultiSelect = new System.Windows.Forms.CheckBox();
			this.btnAllSelectCopySet = new System.Windows.Forms.Button();
			this.btnCopySetDown = new System.Windows.Forms.Button();
			this.btnCopySetUp = new System.Windows.Forms.Button();
			this.btnAllClearCopySet = new System.Windows.Forms.Button();
			this.lblSelectLine = new System.Windows.Forms.Label();
			this.lblCopySetFilename = new System.Windows.Forms.Label();
			this.btnDeleteCopySet = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.btnReplaceCopySet = new System.Windows.Forms.Button();
			this.btnAddCopySet = new System.Windows.Forms.Button();
			this.btnReferCopySet = new System.Windows.Forms.Button();
			this.btnDispResult = new System.Windows.Forms.Button();
			this.checkAutoCloseFormCopying = new System.Windows.Forms.CheckBox();
			this.groupMultiSelect = new System.Windows.Forms.GroupBox();
			this.btnDelMultiSelected = new System.Windows.Forms.Button();
			this.btnAddMultiSelected = new System.Windows.Forms.Button();
			this.comboMultiSelected = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.radioTrashBoxUnderRoot = new System.Windows.Forms.RadioButton();
			this.radioTrashBoxUnderTo = new System.Windows.Forms.RadioButton();
			this.radioTrashBoxUseWindows = new System.Windows.Forms.RadioButton();
			this.radioTrashBoxNonUse = new System.Windows.Forms.RadioButton();
			this.txtKeyword = new System.Windows.Forms.TextBox();
			this.txtTo = new System.Windows.Forms.TextBox();
			this.checkTrashBoxDelete = new System.Windows.Forms.CheckBox();
			this.checkTrashBoxOverWrite = new System.Windows.Forms.CheckBox();
			this.txtFrom = new System.Windows.Forms.TextBox();
			this.txtTrashBoxName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.checkSubDir = new System.Windows.Forms.CheckBox();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnEnd = new System.Windows.Forms.Button();
			this.checkNoChangeAttrib = new System.Windows.Forms.CheckBox();
			this.checkIgnoreErrorFile = new System.Windows.Forms.CheckBox();
			this.checkDispSkipFile = new System.Windows.Forms.CheckBox();
			this.checkCopyUpdateFile = new System.Windows.Forms.CheckBox();
			this.checkDeleteNoFileFrom = new System.Windows.Forms.CheckBox();
			this.btnReferFrom = new System.Windows.Forms.Button();
			this.btnReferTo = new System.Windows.Forms.Button();
			this.lblKeywordLabel = new System.Windows.Forms.Label();
			this.groupOptionCopy = new System.Windows.Forms.GroupBox();
			this.checkCopySizeDifference = new System.Windows.Forms.CheckBox();
			this.lblRetryCount = new System.Windows.Forms.Label();
			this.txtRetryCount = new System.Windows.Forms.TextBox();
			this.checkCompareMD5 = new System.Windows.Forms.CheckBox();
			this.btnWildCard = new System.Windows.Forms.Button();
			this.btnExclusion = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.groupOptionTrashBox = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupCopyMethod = new System.Windows.Forms.GroupBox();
			this.checkTestMode = new System.Windows.Forms.CheckBox();
			this.radioUseCopyMethod2 = new System.Windows.Forms.RadioButton();
			this.radioUseCopyMethod1 = new System.Windows.Forms.RadioButton();
			this.groupAfterCopy = new System.Windows.Forms.GroupBox();
			this.radioAfterCopyHibernate = new System.Windows.Forms.RadioButton();
			this.radioAfterCopySuspend = new System.Windows.Forms.RadioButton();
			this.radioAfterCopyProgramEnd = new System.Windows.Forms.RadioButton();
			this.checkAfterCopy = new System.Windows.Forms.CheckBox();
			this.radioAfterCopyLogout = new System.Windows.Forms.RadioButton();
			this.radioAfterCopyReboot = new System.Windows.Forms.RadioButton();
			this.radioAfterCopyShutdown = new System.Windows.Forms.RadioButton();
			this.btnChangeFromTo = new System.Windows.Forms.Button();
			this.gridCopySet = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.checkWriteLogFile = new System.Windows.Forms.CheckBox();
			this.menuMain.SuspendLayout();
			this.groupMultiSelect.SuspendLayout();
			this.groupOptionCopy.SuspendLayout();
			this.groupOptionTrashBox.SuspendLayout();
			this.groupCopyMethod.SuspendLayout();
			this.groupAfterCopy.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridCopySet)).BeginInit();
			this.SuspendLayout();
			// 
			// menuMain
			// 
			this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFILE});
			this.menuMain.Location = new System.Drawing.Point(0, 0);
			this.menuMain.Name = "menuMain";
			this.menuMain.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
			this.menuMain.Size = new System.Drawing.Size(718, 24);
			this.menuMain.TabIndex = 20;
			this.menuMain.Text = "menuStrip1";
			// 
			// menuFILE
			// 
			this.menuFILE.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFILE_END});
			this.menuFILE.Name = "menuFILE";
			this.menuFILE.Size = new System.Drawing.Size(67, 22);
			this.menuFILE.Text = "ファイル(&F)";
			// 
			// menuFILE_END
			// 
			this.menuFILE_END.Name = "menuFILE_END";
			this.menuFILE_END.Size = new System.Drawing.Size(113, 22);
			this.menuFILE_END.Text = "終了(&X)";
			this.menuFILE_END.ToolTipText = "プログラムを終了します";
			this.menuFILE_END.Click += new System.EventHandler(this.menuFILE_END_Click);
			// 
			// checkEnableMultiSelect
			// 
			this.checkEnableMultiSelect.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkEnableMultiSelect.Location = new System.Drawing.Point(11, 20);
			this.checkEnableMultiSelect.Margin = new System.Windows.Forms.Padding(2);
			this.checkEnableMultiSelect.Name = "checkEnableMultiSelect";
			this.checkEnableMultiSelect.Size = new System.Drawing.Size(65, 20);
			this.checkEnableMultiSelect.TabIndex = 0;
			this.checkEnableMultiSelect.Text = "有効";
			this.toolTip1.SetToolTip(this.checkEnableMultiSelect, "マルチ選択の有効無効を切り替えます");
			this.checkEnableMultiSelect.CheckedChanged += new System.EventHandler(this.checkEnableMultiSelect_CheckedChanged);
			// 
			// btnAllSelectCopySet
			// 
			this.btnAllSelectCopySet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAllSelectCopySet.Enabled = false;
			this.btnAllSelectCopySet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAllSelectCopySet.Location = new System.Drawing.Point(88, 20);
			this.btnAllSelectCopySet.Margin = new System.Windows.Forms.Padding(2);
			this.btnAllSelectCopySet.Name = "btnAllSelectCopySet";
			this.btnAllSelectCopySet.Size = new System.Drawing.Size(65, 24);
			this.btnAllSelectCopySet.TabIndex = 1;
			this.btnAllSelectCopySet.Text = "全選択";
			this.toolTip1.SetToolTip(this.btnAllSelectCopySet, "全てのコピーセットを選択します");
			this.btnAllSelectCopySet.Click += new System.EventHandler(this.btnAllSelectCopySet_Click);
			// 
			// btnCopySetDown
			// 
			this.btnCopySetDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCopySetDown.Location = new System.Drawing.Point(549, 393);
			this.btnCopySetDown.Margin = new System.Windows.Forms.Padding(2);
			this.btnCopySetDown.Name = "btnCopySetDown";
			this.btnCopySetDown.Size = new System.Drawing.Size(25, 24);
			this.btnCopySetDown.TabIndex = 19;
			this.btnCopySetDown.Text = "↓";
			this.toolTip1.SetToolTip(this.btnCopySetDown, "現在選択中のコピーセットの順序を１つ下にします。");
			this.btnCopySetDown.Click += new System.EventHandler(this.btnCopySetDown_Click);
			// 
			// btnCopySetUp
			// 
			this.btnCopySetUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCopySetUp.Location = new System.Drawing.Point(517, 393);
			this.btnCopySetUp.Margin = new System.Windows.Forms.Padding(2);
			this.btnCopySetUp.Name = "btnCopySetUp";
			this.btnCopySetUp.Size = new System.Drawing.Size(25, 24);
			this.btnCopySetUp.TabIndex = 18;
			this.btnCopySetUp.Text = "↑";
			this.toolTip1.SetToolTip(this.btnCopySetUp, "現在選択中のコピーセットの順序を１つ上にします。");
			this.btnCopySetUp.Click += new System.EventHandler(this.btnCopySetUp_Click);
			// 
			// btnAllClearCopySet
			// 
			this.btnAllClearCopySet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAllClearCopySet.Enabled = false;
			this.btnAllClearCopySet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAllClearCopySet.Location = new System.Drawing.Point(161, 20);
			this.btnAllClearCopySet.Margin = new System.Windows.Forms.Padding(2);
			this.btnAllClearCopySet.Name = "btnAllClearCopySet";
			this.btnAllClearCopySet.Size = new System.Drawing.Size(65, 24);
			this.btnAllClearCopySet.TabIndex = 2;
			this.btnAllClearCopySet.Text = "全解除";
			this.toolTip1.SetToolTip(this.btnAllClearCopySet, "全ての選択を解除します");
			this.btnAllClearCopySet.Click += new System.EventHandler(this.btnAllClearCopySet_Click);
			// 
			// lblSelectLine
			// 
			this.lblSelectLine.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSelectLine.Location = new System.Drawing.Point(345, 397);
			this.lblSelectLine.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblSelectLine.Name = "lblSelectLine";
			this.lblSelectLine.Size = new System.Drawing.Size(27, 16);
			this.lblSelectLine.TabIndex = 39;
			this.lblSelectLine.Text = "0";
			this.lblSelectLine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.lblSelectLine, "現在選択中のコピーセットの番号です");
			// 
			// lblCopySetFilename
			// 
			this.lblCopySetFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblCopySetFilename.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblCopySetFilename.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblCopySetFilename.Location = new System.Drawing.Point(65, 642);
			this.lblCopySetFilename.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblCopySetFilename.Name = "lblCopySetFilename";
			this.lblCopySetFilename.Size = new System.Drawing.Size(568, 20);
			this.lblCopySetFilename.TabIndex = 22;
			this.toolTip1.SetToolTip(this.lblCopySetFilename, "現在使用中のコピーセットです");
			// 
			// btnDeleteCopySet
			// 
			this.btnDeleteCopySet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDeleteCopySet.Location = new System.Drawing.Point(375, 393);
			this.btnDeleteCopySet.Margin = new System.Windows.Forms.Padding(2);
			this.btnDeleteCopySet.Name = "btnDeleteCopySet";
			this.btnDeleteCopySet.Size = new System.Drawing.Size(119, 24);
			this.btnDeleteCopySet.TabIndex = 17;
			this.btnDeleteCopySet.Text = "コピーセットからの削除";
			this.toolTip1.SetToolTip(this.btnDeleteCopySet, "現在選択中のコピーセットが削除されます。やり直しできません。");
			this.btnDeleteCopySet.Click += new System.EventHandler(this.btnDeleteCopySet_Click);
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(260, 397);
			this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.TabIndex = 38;
			this.label6.Text = "現在選択中 No.";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.label6, "現在選択中のコピーセットの番号です");
			// 
			// btnReplaceCopySet
			// 
			this.btnReplaceCopySet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnReplaceCopySet.Location = new System.Drawing.Point(133, 393);
			this.btnReplaceCopySet.Margin = new System.Windows.Forms.Padding(2);
			this.btnReplaceCopySet.Name = "btnReplaceCopySet";
			this.btnReplaceCopySet.Size = new System.Drawing.Size(119, 24);
			this.btnReplaceCopySet.TabIndex = 16;
			this.btnReplaceCopySet.Text = "選択行と置換";
			this.toolTip1.SetToolTip(this.btnReplaceCopySet, "現在選択中のコピーセットと置換します");
			this.btnReplaceCopySet.Click += new System.EventHandler(this.btnReplaceCopySet_Click);
			// 
			// btnAddCopySet
			// 
			this.btnAddCopySet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAddCopySet.Location = new System.Drawing.Point(9, 393);
			this.btnAddCopySet.Margin = new System.Windows.Forms.Padding(2);
			this.btnAddCopySet.Name = "btnAddCopySet";
			this.btnAddCopySet.Size = new System.Drawing.Size(117, 24);
			this.btnAddCopySet.TabIndex = 15;
			this.btnAddCopySet.Text = "コピーセットへの登録";
			this.toolTip1.SetToolTip(this.btnAddCopySet, "コピーセットの最後に追加します");
			this.btnAddCopySet.Click += new System.EventHandler(this.btnAddCopySet_Click);
			// 
			// btnReferCopySet
			// 
			this.btnReferCopySet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnReferCopySet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnReferCopySet.Location = new System.Drawing.Point(638, 642);
			this.btnReferCopySet.Margin = new System.Windows.Forms.Padding(2);
			this.btnReferCopySet.Name = "btnReferCopySet";
			this.btnReferCopySet.Size = new System.Drawing.Size(72, 19);
			this.btnReferCopySet.TabIndex = 23;
			this.btnReferCopySet.Text = "参照...";
			this.toolTip1.SetToolTip(this.btnReferCopySet, "コピーセットファイルを切り替えます");
			this.btnReferCopySet.Click += new System.EventHandler(this.btnReferCopySet_Click);
			// 
			// btnDispResult
			// 
			this.btnDispResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDispResult.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDispResult.Location = new System.Drawing.Point(624, 135);
			this.btnDispResult.Margin = new System.Windows.Forms.Padding(2);
			this.btnDispResult.Name = "btnDispResult";
			this.btnDispResult.Size = new System.Drawing.Size(85, 20);
			this.btnDispResult.TabIndex = 11;
			this.btnDispResult.Text = "結果表示";
			this.toolTip1.SetToolTip(this.btnDispResult, "コピー状況ウィンドウを表示します");
			this.btnDispResult.Click += new System.EventHandler(this.btnDispResult_Click);
			// 
			// checkAutoCloseFormCopying
			// 
			this.checkAutoCloseFormCopying.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkAutoCloseFormCopying.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkAutoCloseFormCopying.Location = new System.Drawing.Point(454, 137);
			this.checkAutoCloseFormCopying.Margin = new System.Windows.Forms.Padding(2);
			this.checkAutoCloseFormCopying.Name = "checkAutoCloseFormCopying";
			this.checkAutoCloseFormCopying.Size = new System.Drawing.Size(160, 18);
			this.checkAutoCloseFormCopying.TabIndex = 10;
			this.checkAutoCloseFormCopying.Text = "コピー状況ウィンドウ自動閉";
			this.checkAutoCloseFormCopying.Visible = false;
			// 
			// groupMultiSelect
			// 
			this.groupMultiSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupMultiSelect.Controls.Add(this.btnDelMultiSelected);
			this.groupMultiSelect.Controls.Add(this.btnAddMultiSelected);
			this.groupMultiSelect.Controls.Add(this.comboMultiSelected);
			this.groupMultiSelect.Controls.Add(this.checkEnableMultiSelect);
			this.groupMultiSelect.Controls.Add(this.btnAllClearCopySet);
			this.groupMultiSelect.Controls.Add(this.btnAllSelectCopySet);
			this.groupMultiSelect.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupMultiSelect.Location = new System.Drawing.Point(10, 586);
			this.groupMultiSelect.Margin = new System.Windows.Forms.Padding(2);
			this.groupMultiSelect.Name = "groupMultiSelect";
			this.groupMultiSelect.Padding = new System.Windows.Forms.Padding(2);
			this.groupMultiSelect.Size = new System.Drawing.Size(697, 48);
			this.groupMultiSelect.TabIndex = 21;
			this.groupMultiSelect.TabStop = false;
			this.groupMultiSelect.Text = "マルチ選択モード";
			// 
			// btnDelMultiSelected
			// 
			this.btnDelMultiSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDelMultiSelected.Enabled = false;
			this.btnDelMultiSelected.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDelMultiSelected.Location = new System.Drawing.Point(519, 20);
			this.btnDelMultiSelected.Margin = new System.Windows.Forms.Padding(2);
			this.btnDelMultiSelected.Name = "btnDelMultiSelected";
			this.btnDelMultiSelected.Size = new System.Drawing.Size(48, 24);
			this.btnDelMultiSelected.TabIndex = 5;
			this.btnDelMultiSelected.Text = "削除";
			this.toolTip1.SetToolTip(this.btnDelMultiSelected, "マルチ選択群を削除します");
			this.btnDelMultiSelected.Visible = false;
			this.btnDelMultiSelected.Click += new System.EventHandler(this.btnDelMultiSelected_Click);
			// 
			// btnAddMultiSelected
			// 
			this.btnAddMultiSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAddMultiSelected.Enabled = false;
			this.btnAddMultiSelected.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAddMultiSelected.Location = new System.Drawing.Point(464, 20);
			this.btnAddMultiSelected.Margin = new System.Windows.Forms.Padding(2);
			this.btnAddMultiSelected.Name = "btnAddMultiSelected";
			this.btnAddMultiSelected.Size = new System.Drawing.Size(48, 24);
			this.btnAddMultiSelected.TabIndex = 4;
			this.btnAddMultiSelected.Text = "追加";
			this.toolTip1.SetToolTip(this.btnAddMultiSelected, "マルチ選択群を追加します");
			this.btnAddMultiSelected.Visible = false;
			this.btnAddMultiSelected.Click += new System.EventHandler(this.btnAddMultiSelected_Click);
			// 
			// comboMultiSelected
			// 
			this.comboMultiSelected.FormattingEnabled = true;
			this.comboMultiSelected.Location = new System.Drawing.Point(242, 20);
			this.comboMultiSelected.Name = "comboMultiSelected";
			this.comboMultiSelected.Size = new System.Drawing.Size(204, 20);
			this.comboMultiSelected.TabIndex = 3;
			this.toolTip1.SetToolTip(this.comboMultiSelected, "マルチ選択群を選択します。新規で入力もできます。");
			this.comboMultiSelected.Visible = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(336, 17);
			this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 12);
			this.label5.TabIndex = 4;
			this.label5.Text = "ゴミ箱ディレクトリ名";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// radioTrashBoxUnderRoot
			// 
			this.radioTrashBoxUnderRoot.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioTrashBoxUnderRoot.Location = new System.Drawing.Point(243, 36);
			this.radioTrashBoxUnderRoot.Margin = new System.Windows.Forms.Padding(2);
			this.radioTrashBoxUnderRoot.Name = "radioTrashBoxUnderRoot";
			this.radioTrashBoxUnderRoot.Size = new System.Drawing.Size(89, 16);
			this.radioTrashBoxUnderRoot.TabIndex = 3;
			this.radioTrashBoxUnderRoot.Text = "ルートの下";
			this.toolTip1.SetToolTip(this.radioTrashBoxUnderRoot, "コピー先ドライブのルートディレクトリの下に作成されます");
			this.radioTrashBoxUnderRoot.CheckedChanged += new System.EventHandler(this.radioTrashBoxUnderRoot_CheckedChanged);
			this.radioTrashBoxUnderRoot.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// radioTrashBoxUnderTo
			// 
			this.radioTrashBoxUnderTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioTrashBoxUnderTo.Location = new System.Drawing.Point(243, 16);
			this.radioTrashBoxUnderTo.Margin = new System.Windows.Forms.Padding(2);
			this.radioTrashBoxUnderTo.Name = "radioTrashBoxUnderTo";
			this.radioTrashBoxUnderTo.Size = new System.Drawing.Size(89, 16);
			this.radioTrashBoxUnderTo.TabIndex = 2;
			this.radioTrashBoxUnderTo.Text = "コピー先の下";
			this.toolTip1.SetToolTip(this.radioTrashBoxUnderTo, "コピー先ディレクトリの下に作成されます");
			this.radioTrashBoxUnderTo.CheckedChanged += new System.EventHandler(this.radioTrashBoxUnderTo_CheckedChanged);
			this.radioTrashBoxUnderTo.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// radioTrashBoxUseWindows
			// 
			this.radioTrashBoxUseWindows.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioTrashBoxUseWindows.Location = new System.Drawing.Point(127, 16);
			this.radioTrashBoxUseWindows.Margin = new System.Windows.Forms.Padding(2);
			this.radioTrashBoxUseWindows.Name = "radioTrashBoxUseWindows";
			this.radioTrashBoxUseWindows.Size = new System.Drawing.Size(112, 16);
			this.radioTrashBoxUseWindows.TabIndex = 1;
			this.radioTrashBoxUseWindows.Text = "Windowsゴミ箱";
			this.toolTip1.SetToolTip(this.radioTrashBoxUseWindows, "Windowsのゴミ箱を使用します。コピー先がネットワークドライブでは無効です。");
			this.radioTrashBoxUseWindows.CheckedChanged += new System.EventHandler(this.radioTrashBoxUseWindows_CheckedChanged);
			this.radioTrashBoxUseWindows.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// radioTrashBoxNonUse
			// 
			this.radioTrashBoxNonUse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioTrashBoxNonUse.Location = new System.Drawing.Point(11, 16);
			this.radioTrashBoxNonUse.Margin = new System.Windows.Forms.Padding(2);
			this.radioTrashBoxNonUse.Name = "radioTrashBoxNonUse";
			this.radioTrashBoxNonUse.Size = new System.Drawing.Size(112, 16);
			this.radioTrashBoxNonUse.TabIndex = 0;
			this.radioTrashBoxNonUse.Text = "ゴミ箱を使用しない";
			this.toolTip1.SetToolTip(this.radioTrashBoxNonUse, "ゴミ箱を使用しません");
			this.radioTrashBoxNonUse.CheckedChanged += new System.EventHandler(this.radioTrashBoxNonUse_CheckedChanged);
			this.radioTrashBoxNonUse.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// txtKeyword
			// 
			this.txtKeyword.Location = new System.Drawing.Point(89, 36);
			this.txtKeyword.Margin = new System.Windows.Forms.Padding(2);
			this.txtKeyword.Name = "txtKeyword";
			this.txtKeyword.Size = new System.Drawing.Size(238, 19);
			this.txtKeyword.TabIndex = 0;
			this.toolTip1.SetToolTip(this.txtKeyword, "自動実行時に使用されるキーワードです");
			this.txtKeyword.TextChanged += new System.EventHandler(this.Text_TextChanged);
			this.txtKeyword.Enter += new System.EventHandler(this.Text_Enter);
			this.txtKeyword.Leave += new System.EventHandler(this.Text_Leave);
			// 
			// txtTo
			// 
			this.txtTo.AllowDrop = true;
			this.txtTo.Location = new System.Drawing.Point(90, 84);
			this.txtTo.Margin = new System.Windows.Forms.Padding(2);
			this.txtTo.Name = "txtTo";
			this.txtTo.Size = new System.Drawing.Size(412, 19);
			this.txtTo.TabIndex = 3;
			this.toolTip1.SetToolTip(this.txtTo, "コピー先ディレクトリ名です");
			this.txtTo.TextChanged += new System.EventHandler(this.Text_TextChanged);
			this.txtTo.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtTo_DragDrop);
			this.txtTo.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtTo_DragEnter);
			this.txtTo.Enter += new System.EventHandler(this.Text_Enter);
			this.txtTo.Leave += new System.EventHandler(this.Text_Leave);
			// 
			// checkTrashBoxDelete
			// 
			this.checkTrashBoxDelete.Checked = true;
			this.checkTrashBoxDelete.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkTrashBoxDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkTrashBoxDelete.Location = new System.Drawing.Point(124, 56);
			this.checkTrashBoxDelete.Margin = new System.Windows.Forms.Padding(2);
			this.checkTrashBoxDelete.Name = "checkTrashBoxDelete";
			this.checkTrashBoxDelete.Size = new System.Drawing.Size(138, 16);
			this.checkTrashBoxDelete.TabIndex = 5;
			this.checkTrashBoxDelete.Text = "削除ファイルゴミ箱移動";
			this.toolTip1.SetToolTip(this.checkTrashBoxDelete, "削除時にゴミ箱に移動します");
			this.checkTrashBoxDelete.CheckedChanged += new System.EventHandler(this.checkTrashBoxDelete_CheckedChanged);
			this.checkTrashBoxDelete.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// checkTrashBoxOverWrite
			// 
			this.checkTrashBoxOverWrite.Checked = true;
			this.checkTrashBoxOverWrite.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkTrashBoxOverWrite.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkTrashBoxOverWrite.Location = new System.Drawing.Point(266, 57);
			this.checkTrashBoxOverWrite.Margin = new System.Windows.Forms.Padding(2);
			this.checkTrashBoxOverWrite.Name = "checkTrashBoxOverWrite";
			this.checkTrashBoxOverWrite.Size = new System.Drawing.Size(154, 16);
			this.checkTrashBoxOverWrite.TabIndex = 6;
			this.checkTrashBoxOverWrite.Text = "上書き先ファイルゴミ箱移動";
			this.toolTip1.SetToolTip(this.checkTrashBoxOverWrite, "上書きされるファイルをゴミ箱に移動します");
			this.checkTrashBoxOverWrite.CheckedChanged += new System.EventHandler(this.checkTrashBoxOverWrite_CheckedChanged);
			this.checkTrashBoxOverWrite.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// txtFrom
			// 
			this.txtFrom.AllowDrop = true;
			this.txtFrom.Location = new System.Drawing.Point(90, 59);
			this.txtFrom.Margin = new System.Windows.Forms.Padding(2);
			this.txtFrom.Name = "txtFrom";
			this.txtFrom.Size = new System.Drawing.Size(412, 19);
			this.txtFrom.TabIndex = 1;
			this.toolTip1.SetToolTip(this.txtFrom, "コピー元ディレクトリ名です");
			this.txtFrom.TextChanged += new System.EventHandler(this.Text_TextChanged);
			this.txtFrom.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFrom_DragDrop);
			this.txtFrom.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtFrom_DragEnter);
			this.txtFrom.Enter += new System.EventHandler(this.Text_Enter);
			this.txtFrom.Leave += new System.EventHandler(this.Text_Leave);
			// 
			// txtTrashBoxName
			// 
			this.txtTrashBoxName.Location = new System.Drawing.Point(338, 34);
			this.txtTrashBoxName.Margin = new System.Windows.Forms.Padding(2);
			this.txtTrashBoxName.Name = "txtTrashBoxName";
			this.txtTrashBoxName.Size = new System.Drawing.Size(194, 19);
			this.txtTrashBoxName.TabIndex = 4;
			this.txtTrashBoxName.Text = "TrashBox";
			this.toolTip1.SetToolTip(this.txtTrashBoxName, "コピー先に作成するゴミ箱の名前を指定します");
			this.txtTrashBoxName.TextChanged += new System.EventHandler(this.Text_TextChanged);
			this.txtTrashBoxName.Enter += new System.EventHandler(this.Text_Enter);
			this.txtTrashBoxName.Leave += new System.EventHandler(this.Text_Leave);
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(8, 642);
			this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(54, 19);
			this.label4.TabIndex = 43;
			this.label4.Text = "コピーセット";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// checkSubDir
			// 
			this.checkSubDir.Checked = true;
			this.checkSubDir.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkSubDir.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkSubDir.Location = new System.Drawing.Point(4, 16);
			this.checkSubDir.Margin = new System.Windows.Forms.Padding(2);
			this.checkSubDir.Name = "checkSubDir";
			this.checkSubDir.Size = new System.Drawing.Size(161, 16);
			this.checkSubDir.TabIndex = 0;
			this.checkSubDir.Text = "サブディレクトリも検索";
			this.toolTip1.SetToolTip(this.checkSubDir, "サブディレクトリもコピーの対象にします");
			this.checkSubDir.CheckedChanged += new System.EventHandler(this.checkSubDir_CheckedChanged);
			this.checkSubDir.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// btnStart
			// 
			this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnStart.Location = new System.Drawing.Point(624, 75);
			this.btnStart.Margin = new System.Windows.Forms.Padding(2);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(83, 36);
			this.btnStart.TabIndex = 7;
			this.btnStart.Text = "開始";
			this.toolTip1.SetToolTip(this.btnStart, "コピーを開始、または中止します");
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnEnd
			// 
			this.btnEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnEnd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEnd.Location = new System.Drawing.Point(624, 27);
			this.btnEnd.Margin = new System.Windows.Forms.Padding(2);
			this.btnEnd.Name = "btnEnd";
			this.btnEnd.Size = new System.Drawing.Size(83, 36);
			this.btnEnd.TabIndex = 6;
			this.btnEnd.Text = "終了";
			this.toolTip1.SetToolTip(this.btnEnd, "このプログラムを終了します");
			this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
			// 
			// checkNoChangeAttrib
			// 
			this.checkNoChangeAttrib.Checked = true;
			this.checkNoChangeAttrib.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkNoChangeAttrib.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkNoChangeAttrib.Location = new System.Drawing.Point(321, 36);
			this.checkNoChangeAttrib.Margin = new System.Windows.Forms.Padding(2);
			this.checkNoChangeAttrib.Name = "checkNoChangeAttrib";
			this.checkNoChangeAttrib.Size = new System.Drawing.Size(124, 16);
			this.checkNoChangeAttrib.TabIndex = 5;
			this.checkNoChangeAttrib.Text = "コピー先属性無変更";
			this.toolTip1.SetToolTip(this.checkNoChangeAttrib, "コピー先の属性を変更しません");
			this.checkNoChangeAttrib.CheckedChanged += new System.EventHandler(this.checkNoChangeAttrib_CheckedChanged);
			this.checkNoChangeAttrib.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// checkIgnoreErrorFile
			// 
			this.checkIgnoreErrorFile.Checked = true;
			this.checkIgnoreErrorFile.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkIgnoreErrorFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkIgnoreErrorFile.Location = new System.Drawing.Point(321, 16);
			this.checkIgnoreErrorFile.Margin = new System.Windows.Forms.Padding(2);
			this.checkIgnoreErrorFile.Name = "checkIgnoreErrorFile";
			this.checkIgnoreErrorFile.Size = new System.Drawing.Size(124, 16);
			this.checkIgnoreErrorFile.TabIndex = 4;
			this.checkIgnoreErrorFile.Text = "エラーを無視";
			this.toolTip1.SetToolTip(this.checkIgnoreErrorFile, "エラーを無視して継続実行します");
			this.checkIgnoreErrorFile.CheckedChanged += new System.EventHandler(this.checkIgnoreErrorFile_CheckedChanged);
			this.checkIgnoreErrorFile.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// checkDispSkipFile
			// 
			this.checkDispSkipFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkDispSkipFile.Location = new System.Drawing.Point(184, 36);
			this.checkDispSkipFile.Margin = new System.Windows.Forms.Padding(2);
			this.checkDispSkipFile.Name = "checkDispSkipFile";
			this.checkDispSkipFile.Size = new System.Drawing.Size(133, 16);
			this.checkDispSkipFile.TabIndex = 3;
			this.checkDispSkipFile.Text = "スキップファイルの表示";
			this.toolTip1.SetToolTip(this.checkDispSkipFile, "スキップファイルも表示します");
			this.checkDispSkipFile.Visible = false;
			this.checkDispSkipFile.CheckedChanged += new System.EventHandler(this.checkDispSkipFile_CheckedChanged);
			this.checkDispSkipFile.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// checkCopyUpdateFile
			// 
			this.checkCopyUpdateFile.Checked = true;
			this.checkCopyUpdateFile.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkCopyUpdateFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkCopyUpdateFile.Location = new System.Drawing.Point(184, 16);
			this.checkCopyUpdateFile.Margin = new System.Windows.Forms.Padding(2);
			this.checkCopyUpdateFile.Name = "checkCopyUpdateFile";
			this.checkCopyUpdateFile.Size = new System.Drawing.Size(133, 16);
			this.checkCopyUpdateFile.TabIndex = 2;
			this.checkCopyUpdateFile.Text = "日付の新しい物をコピー";
			this.toolTip1.SetToolTip(this.checkCopyUpdateFile, "日付の新しい物をコピーします");
			this.checkCopyUpdateFile.CheckedChanged += new System.EventHandler(this.checkCopyUpdateFile_CheckedChanged);
			this.checkCopyUpdateFile.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// checkDeleteNoFileFrom
			// 
			this.checkDeleteNoFileFrom.Checked = true;
			this.checkDeleteNoFileFrom.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkDeleteNoFileFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkDeleteNoFileFrom.Location = new System.Drawing.Point(4, 36);
			this.checkDeleteNoFileFrom.Margin = new System.Windows.Forms.Padding(2);
			this.checkDeleteNoFileFrom.Name = "checkDeleteNoFileFrom";
			this.checkDeleteNoFileFrom.Size = new System.Drawing.Size(161, 16);
			this.checkDeleteNoFileFrom.TabIndex = 1;
			this.checkDeleteNoFileFrom.Text = "コピー元に無いファイルの削除";
			this.toolTip1.SetToolTip(this.checkDeleteNoFileFrom, "コピー先の、コピー元に無いファイルを削除します");
			this.checkDeleteNoFileFrom.CheckedChanged += new System.EventHandler(this.checkDeleteNoFileFrom_CheckedChanged);
			this.checkDeleteNoFileFrom.Click += new System.EventHandler(this.CheckRadio_Click);
			// 
			// btnReferFrom
			// 
			this.btnReferFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnReferFrom.Location = new System.Drawing.Point(506, 59);
			this.btnReferFrom.Margin = new System.Windows.Forms.Padding(2);
			this.btnReferFrom.Name = "btnReferFrom";
			this.btnReferFrom.Size = new System.Drawing.Size(69, 19);
			this.btnReferFrom.TabIndex = 2;
			this.btnReferFrom.Text = "参照...";
			this.toolTip1.SetToolTip(this.btnReferFrom, "コピー元ディレクトリを参照します");
			this.btnReferFrom.Click += new System.EventHandler(this.btnReferFrom_Click);
			// 
			// btnReferTo
			// 
			this.btnReferTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnReferTo.Location = new System.Drawing.Point(506, 84);
			this.btnReferTo.Margin = new System.Windows.Forms.Padding(2);
			this.btnReferTo.Name = "btnReferTo";
			this.btnReferTo.Size = new System.Drawing.Size(69, 19);
			this.btnReferTo.TabIndex = 4;
			this.btnReferTo.Text = "参照...";
			this.toolTip1.SetToolTip(this.btnReferTo, "コピー先ディレクトリを参照します");
			this.btnReferTo.Click += new System.EventHandler(this.btnReferTo_Click);
			// 
			// lblKeywordLabel
			// 
			this.lblKeywordLabel.Location = new System.Drawing.Point(7, 36);
			this.lblKeywordLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblKeywordLabel.Name = "lblKeywordLabel";
			this.lblKeywordLabel.Size = new System.Drawing.Size(78, 19);
			this.lblKeywordLabel.TabIndex = 26;
			this.lblKeywordLabel.Text = "キーワード";
			this.lblKeywordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupOptionCopy
			// 
			this.groupOptionCopy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupOptionCopy.Controls.Add(this.checkCopySizeDifference);
			this.groupOptionCopy.Controls.Add(this.lblRetryCount);
			this.groupOptionCopy.Controls.Add(this.txtRetryCount);
			this.groupOptionCopy.Controls.Add(this.checkCompareMD5);
			this.groupOptionCopy.Controls.Add(this.btnWildCard);
			this.groupOptionCopy.Controls.Add(this.btnExclusion);
			this.groupOptionCopy.Controls.Add(this.checkNoChangeAttrib);
			this.groupOptionCopy.Controls.Add(this.checkIgnoreErrorFile);
			this.groupOptionCopy.Controls.Add(this.checkDispSkipFile);
			this.groupOptionCopy.Controls.Add(this.checkCopyUpdateFile);
			this.groupOptionCopy.Controls.Add(this.checkDeleteNoFileFrom);
			this.groupOptionCopy.Controls.Add(this.checkSubDir);
			this.groupOptionCopy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupOptionCopy.Location = new System.Drawing.Point(10, 314);
			this.groupOptionCopy.Margin = new System.Windows.Forms.Padding(2);
			this.groupOptionCopy.Name = "groupOptionCopy";
			this.groupOptionCopy.Padding = new System.Windows.Forms.Padding(2);
			this.groupOptionCopy.Size = new System.Drawing.Size(697, 64);
			this.groupOptionCopy.TabIndex = 14;
			this.groupOptionCopy.TabStop = false;
			this.groupOptionCopy.Text = "コピーオプション";
			this.toolTip1.SetToolTip(this.groupOptionCopy, "コピー動作に関するオプション");
			// 
			// checkCopySizeDifference
			// 
			this.checkCopySizeDifference.Checked = true;
			this.checkCopySizeDifference.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkCopySizeDifference.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkCopySizeDifference.Location = new System.Drawing.Point(184, 36);
			this.checkCopySizeDifference.Margin = new System.Windows.Forms.Padding(2);
			this.checkCopySizeDifference.Name = "checkCopySizeDifference";
			this.checkCopySizeDifference.Size = new System.Drawing.Size(133, 16);
			this.checkCopySizeDifference.TabIndex = 46;
			this.checkCopySizeDifference.Text = "サイズ違いをコピー";
			this.toolTip1.SetToolTip(this.checkCopySizeDifference, "スキップファイルも表示します");
			// 
			// lblRetryCount
			// 
			this.lblRetryCount.Location = new System.Drawing.Point(462, 37);
			this.lblRetryCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblRetryCount.Name = "lblRetryCount";
			this.lblRetryCount.Size = new System.Drawing.Size(31, 12);
			this.lblRetryCount.TabIndex = 45;
			this.lblRetryCount.Text = "回数";
			this.lblRetryCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtRetryCount
			// 
			this.txtRetryCount.Location = new System.Drawing.Point(497, 34);
			this.txtRetryCount.Margin = new System.Windows.Forms.Padding(2);
			this.txtRetryCount.Name = "txtRetryCount";
			this.txtRetryCount.Size = new System.Drawing.Size(61, 19);
			this.txtRetryCount.TabIndex = 7;
			this.txtRetryCount.Text = "10";
			this.toolTip1.SetToolTip(this.txtRetryCount, "コピー先に作成するゴミ箱の名前を指定します");
			// 
			// checkCompareMD5
			// 
			this.checkCompareMD5.Checked = true;
			this.checkCompareMD5.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkCompareMD5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkCompareMD5.Location = new System.Drawing.Point(464, 16);
			this.checkCompareMD5.Margin = new System.Windows.Forms.Padding(2);
			this.checkCompareMD5.Name = "checkCompareMD5";
			this.checkCompareMD5.Size = new System.Drawing.Size(124, 16);
			this.checkCompareMD5.TabIndex = 6;
			this.checkCompareMD5.Text = "コンペア(MD5)";
			this.toolTip1.SetToolTip(this.checkCompareMD5, "エラーを無視して継続実行します");
			this.checkCompareMD5.CheckedChanged += new System.EventHandler(this.checkVerifyMD5_CheckedChanged);
			// 
			// btnWildCard
			// 
			this.btnWildCard.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnWildCard.Location = new System.Drawing.Point(599, 10);
			this.btnWildCard.Margin = new System.Windows.Forms.Padding(2);
			this.btnWildCard.Name = "btnWildCard";
			this.btnWildCard.Size = new System.Drawing.Size(87, 24);
			this.btnWildCard.TabIndex = 8;
			this.btnWildCard.Text = "ワイルドカード...";
			this.toolTip1.SetToolTip(this.btnWildCard, "ワイルドカードリストを変更します");
			this.btnWildCard.Visible = false;
			this.btnWildCard.Click += new System.EventHandler(this.btnWildCard_Click);
			// 
			// btnExclusion
			// 
			this.btnExclusion.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnExclusion.Location = new System.Drawing.Point(599, 34);
			this.btnExclusion.Margin = new System.Windows.Forms.Padding(2);
			this.btnExclusion.Name = "btnExclusion";
			this.btnExclusion.Size = new System.Drawing.Size(87, 24);
			this.btnExclusion.TabIndex = 9;
			this.btnExclusion.Text = "除外リスト...";
			this.toolTip1.SetToolTip(this.btnExclusion, "除外リストを変更します");
			this.btnExclusion.Visible = false;
			this.btnExclusion.Click += new System.EventHandler(this.btnExclusion_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 59);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 19);
			this.label1.TabIndex = 28;
			this.label1.Text = "コピー元";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupOptionTrashBox
			// 
			this.groupOptionTrashBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupOptionTrashBox.Controls.Add(this.checkTrashBoxOverWrite);
			this.groupOptionTrashBox.Controls.Add(this.checkTrashBoxDelete);
			this.groupOptionTrashBox.Controls.Add(this.txtTrashBoxName);
			this.groupOptionTrashBox.Controls.Add(this.label5);
			this.groupOptionTrashBox.Controls.Add(this.radioTrashBoxUnderRoot);
			this.groupOptionTrashBox.Controls.Add(this.radioTrashBoxUnderTo);
			this.groupOptionTrashBox.Controls.Add(this.radioTrashBoxUseWindows);
			this.groupOptionTrashBox.Controls.Add(this.radioTrashBoxNonUse);
			this.groupOptionTrashBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupOptionTrashBox.Location = new System.Drawing.Point(10, 159);
			this.groupOptionTrashBox.Margin = new System.Windows.Forms.Padding(2);
			this.groupOptionTrashBox.Name = "groupOptionTrashBox";
			this.groupOptionTrashBox.Padding = new System.Windows.Forms.Padding(2);
			this.groupOptionTrashBox.Size = new System.Drawing.Size(697, 82);
			this.groupOptionTrashBox.TabIndex = 12;
			this.groupOptionTrashBox.TabStop = false;
			this.groupOptionTrashBox.Text = "ゴミ箱オプション";
			this.toolTip1.SetToolTip(this.groupOptionTrashBox, "ゴミ箱機能に関するオプション");
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 84);
			this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 19);
			this.label2.TabIndex = 31;
			this.label2.Text = "コピー先";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupCopyMethod
			// 
			this.groupCopyMethod.Controls.Add(this.checkTestMode);
			this.groupCopyMethod.Controls.Add(this.radioUseCopyMethod2);
			this.groupCopyMethod.Controls.Add(this.radioUseCopyMethod1);
			this.groupCopyMethod.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupCopyMethod.Location = new System.Drawing.Point(10, 117);
			this.groupCopyMethod.Name = "groupCopyMethod";
			this.groupCopyMethod.Size = new System.Drawing.Size(213, 37);
			this.groupCopyMethod.TabIndex = 8;
			this.groupCopyMethod.TabStop = false;
			this.groupCopyMethod.Text = "コピー方法";
			this.toolTip1.SetToolTip(this.groupCopyMethod, "コピー方法を選択します。全てのコピーに影響します。");
			// 
			// checkTestMode
			// 
			this.checkTestMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkTestMode.Location = new System.Drawing.Point(124, 14);
			this.checkTestMode.Margin = new System.Windows.Forms.Padding(2);
			this.checkTestMode.Name = "checkTestMode";
			this.checkTestMode.Size = new System.Drawing.Size(83, 18);
			this.checkTestMode.TabIndex = 2;
			this.checkTestMode.Text = "テストモード";
			this.toolTip1.SetToolTip(this.checkTestMode, "コピー動作は行わず、結果を表示します");
			// 
			// radioUseCopyMethod2
			// 
			this.radioUseCopyMethod2.AutoSize = true;
			this.radioUseCopyMethod2.Checked = true;
			this.radioUseCopyMethod2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioUseCopyMethod2.Location = new System.Drawing.Point(82, 15);
			this.radioUseCopyMethod2.Name = "radioUseCopyMethod2";
			this.radioUseCopyMethod2.Size = new System.Drawing.Size(37, 17);
			this.radioUseCopyMethod2.TabIndex = 1;
			this.radioUseCopyMethod2.TabStop = true;
			this.radioUseCopyMethod2.Text = "２";
			this.toolTip1.SetToolTip(this.radioUseCopyMethod2, "ファイル・ディレクトリ数が多いとメモリを大量に消費します");
			this.radioUseCopyMethod2.UseVisualStyleBackColor = true;
			this.radioUseCopyMethod2.CheckedChanged += new System.EventHandler(this.radioUseCopyMethod2_CheckedChanged);
			// 
			// radioUseCopyMethod1
			// 
			this.radioUseCopyMethod1.AutoSize = true;
			this.radioUseCopyMethod1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioUseCopyMethod1.Location = new System.Drawing.Point(11, 15);
			this.radioUseCopyMethod1.Name = "radioUseCopyMethod1";
			this.radioUseCopyMethod1.Size = new System.Drawing.Size(37, 17);
			this.radioUseCopyMethod1.TabIndex = 0;
			this.radioUseCopyMethod1.Text = "１";
			this.toolTip1.SetToolTip(this.radioUseCopyMethod1, "使用メモリは少ないですが、テストができません");
			this.radioUseCopyMethod1.UseVisualStyleBackColor = true;
			this.radioUseCopyMethod1.CheckedChanged += new System.EventHandler(this.radioUseCopyMethod1_CheckedChanged);
			// 
			// groupAfterCopy
			// 
			this.groupAfterCopy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupAfterCopy.Controls.Add(this.radioAfterCopyHibernate);
			this.groupAfterCopy.Controls.Add(this.radioAfterCopySuspend);
			this.groupAfterCopy.Controls.Add(this.radioAfterCopyProgramEnd);
			this.groupAfterCopy.Controls.Add(this.checkAfterCopy);
			this.groupAfterCopy.Controls.Add(this.radioAfterCopyLogout);
			this.groupAfterCopy.Controls.Add(this.radioAfterCopyReboot);
			this.groupAfterCopy.Controls.Add(this.radioAfterCopyShutdown);
			this.groupAfterCopy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupAfterCopy.Location = new System.Drawing.Point(9, 246);
			this.groupAfterCopy.Name = "groupAfterCopy";
			this.groupAfterCopy.Size = new System.Drawing.Size(698, 63);
			this.groupAfterCopy.TabIndex = 13;
			this.groupAfterCopy.TabStop = false;
			this.groupAfterCopy.Text = "コピー終了後";
			this.toolTip1.SetToolTip(this.groupAfterCopy, "コピー終了後の処理を指定します");
			// 
			// radioAfterCopyHibernate
			// 
			this.radioAfterCopyHibernate.AutoSize = true;
			this.radioAfterCopyHibernate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioAfterCopyHibernate.Location = new System.Drawing.Point(297, 40);
			this.radioAfterCopyHibernate.Name = "radioAfterCopyHibernate";
			this.radioAfterCopyHibernate.Size = new System.Drawing.Size(53, 17);
			this.radioAfterCopyHibernate.TabIndex = 5;
			this.radioAfterCopyHibernate.Text = "休止";
			this.toolTip1.SetToolTip(this.radioAfterCopyHibernate, "休止状態にします");
			this.radioAfterCopyHibernate.UseVisualStyleBackColor = true;
			// 
			// radioAfterCopySuspend
			// 
			this.radioAfterCopySuspend.AutoSize = true;
			this.radioAfterCopySuspend.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioAfterCopySuspend.Location = new System.Drawing.Point(297, 18);
			this.radioAfterCopySuspend.Name = "radioAfterCopySuspend";
			this.radioAfterCopySuspend.Size = new System.Drawing.Size(74, 17);
			this.radioAfterCopySuspend.TabIndex = 4;
			this.radioAfterCopySuspend.Text = "スタンバイ";
			this.toolTip1.SetToolTip(this.radioAfterCopySuspend, "Windowsをスタンバイ状態にします");
			this.radioAfterCopySuspend.UseVisualStyleBackColor = true;
			// 
			// radioAfterCopyProgramEnd
			// 
			this.radioAfterCopyProgramEnd.AutoSize = true;
			this.radioAfterCopyProgramEnd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioAfterCopyProgramEnd.Location = new System.Drawing.Point(377, 18);
			this.radioAfterCopyProgramEnd.Name = "radioAfterCopyProgramEnd";
			this.radioAfterCopyProgramEnd.Size = new System.Drawing.Size(98, 17);
			this.radioAfterCopyProgramEnd.TabIndex = 6;
			this.radioAfterCopyProgramEnd.Text = "プログラム終了";
			this.toolTip1.SetToolTip(this.radioAfterCopyProgramEnd, "このプログラムだけを終了します");
			this.radioAfterCopyProgramEnd.UseVisualStyleBackColor = true;
			// 
			// checkAfterCopy
			// 
			this.checkAfterCopy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkAfterCopy.Location = new System.Drawing.Point(12, 17);
			this.checkAfterCopy.Margin = new System.Windows.Forms.Padding(2);
			this.checkAfterCopy.Name = "checkAfterCopy";
			this.checkAfterCopy.Size = new System.Drawing.Size(89, 18);
			this.checkAfterCopy.TabIndex = 0;
			this.checkAfterCopy.Text = "処理有り";
			this.toolTip1.SetToolTip(this.checkAfterCopy, "何もしない場合は、チェックを外してください");
			// 
			// radioAfterCopyLogout
			// 
			this.radioAfterCopyLogout.AutoSize = true;
			this.radioAfterCopyLogout.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioAfterCopyLogout.Location = new System.Drawing.Point(219, 18);
			this.radioAfterCopyLogout.Name = "radioAfterCopyLogout";
			this.radioAfterCopyLogout.Size = new System.Drawing.Size(73, 17);
			this.radioAfterCopyLogout.TabIndex = 3;
			this.radioAfterCopyLogout.Text = "ログアウト";
			this.toolTip1.SetToolTip(this.radioAfterCopyLogout, "ログアウトします");
			this.radioAfterCopyLogout.UseVisualStyleBackColor = true;
			// 
			// radioAfterCopyReboot
			// 
			this.radioAfterCopyReboot.AutoSize = true;
			this.radioAfterCopyReboot.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioAfterCopyReboot.Location = new System.Drawing.Point(119, 40);
			this.radioAfterCopyReboot.Name = "radioAfterCopyReboot";
			this.radioAfterCopyReboot.Size = new System.Drawing.Size(65, 17);
			this.radioAfterCopyReboot.TabIndex = 2;
			this.radioAfterCopyReboot.Text = "再起動";
			this.toolTip1.SetToolTip(this.radioAfterCopyReboot, "Windowsを再起動します");
			this.radioAfterCopyReboot.UseVisualStyleBackColor = true;
			// 
			// radioAfterCopyShutdown
			// 
			this.radioAfterCopyShutdown.AutoSize = true;
			this.radioAfterCopyShutdown.Checked = true;
			this.radioAfterCopyShutdown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioAfterCopyShutdown.Location = new System.Drawing.Point(119, 18);
			this.radioAfterCopyShutdown.Name = "radioAfterCopyShutdown";
			this.radioAfterCopyShutdown.Size = new System.Drawing.Size(89, 17);
			this.radioAfterCopyShutdown.TabIndex = 1;
			this.radioAfterCopyShutdown.TabStop = true;
			this.radioAfterCopyShutdown.Text = "シャットダウン";
			this.toolTip1.SetToolTip(this.radioAfterCopyShutdown, "Windowsをシャットダウンします");
			this.radioAfterCopyShutdown.UseVisualStyleBackColor = true;
			// 
			// btnChangeFromTo
			// 
			this.btnChangeFromTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnChangeFromTo.Location = new System.Drawing.Point(423, 107);
			this.btnChangeFromTo.Margin = new System.Windows.Forms.Padding(2);
			this.btnChangeFromTo.Name = "btnChangeFromTo";
			this.btnChangeFromTo.Size = new System.Drawing.Size(79, 19);
			this.btnChangeFromTo.TabIndex = 5;
			this.btnChangeFromTo.Text = "先・元入替";
			this.toolTip1.SetToolTip(this.btnChangeFromTo, "コピー先ディレクトリとコピー元ディレクトリを入れ替えます");
			this.btnChangeFromTo.Click += new System.EventHandler(this.btnChangeFromTo_Click);
			// 
			// gridCopySet
			// 
			this.gridCopySet.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.gridCopySet.AllowEditing = false;
			this.gridCopySet.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridCopySet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridCopySet.ColumnInfo = resources.GetString("gridCopySet.ColumnInfo");
			this.gridCopySet.Font = new System.Drawing.Font("MS UI Gothic", 9.163636F);
			this.gridCopySet.Location = new System.Drawing.Point(10, 422);
			this.gridCopySet.Name = "gridCopySet";
			this.gridCopySet.Rows.Count = 1;
			this.gridCopySet.Rows.DefaultSize = 19;
			this.gridCopySet.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.gridCopySet.ShowButtons = C1.Win.C1FlexGrid.ShowButtonsEnum.None;
			this.gridCopySet.ShowSortPosition = C1.Win.C1FlexGrid.ShowSortPositionEnum.None;
			this.gridCopySet.Size = new System.Drawing.Size(698, 160);
			this.gridCopySet.StyleInfo = resources.GetString("gridCopySet.StyleInfo");
			this.gridCopySet.TabIndex = 20;
			this.gridCopySet.MouseEnterCell += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridCopySet_MouseEnterCell);
			this.gridCopySet.MouseLeaveCell += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridCopySet_MouseLeaveCell);
			this.gridCopySet.SelChange += new System.EventHandler(this.gridCopySet_SelChange);
			this.gridCopySet.DoubleClick += new System.EventHandler(this.gridCopySet_DoubleClick);
			// 
			// checkWriteLogFile
			// 
			this.checkWriteLogFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkWriteLogFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkWriteLogFile.Location = new System.Drawing.Point(347, 137);
			this.checkWriteLogFile.Margin = new System.Windows.Forms.Padding(2);
			this.checkWriteLogFile.Name = "checkWriteLogFile";
			this.checkWriteLogFile.Size = new System.Drawing.Size(103, 18);
			this.checkWriteLogFile.TabIndex = 9;
			this.checkWriteLogFile.Text = "ログファイル書込";
			this.checkWriteLogFile.CheckedChanged += new System.EventHandler(this.checkWriteLogFile_CheckedChanged);
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(718, 672);
			this.Controls.Add(this.checkWriteLogFile);
			this.Controls.Add(this.btnChangeFromTo);
			this.Controls.Add(this.groupAfterCopy);
			this.Controls.Add(this.gridCopySet);
			this.Controls.Add(this.groupCopyMethod);
			this.Controls.Add(this.btnCopySetDown);
			this.Controls.Add(this.btnCopySetUp);
			this.Controls.Add(this.lblSelectLine);
			this.Controls.Add(this.lblCopySetFilename);
			this.Controls.Add(this.btnDeleteCopySet);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.btnReplaceCopySet);
			this.Controls.Add(this.btnAddCopySet);
			this.Controls.Add(this.btnReferCopySet);
			this.Controls.Add(this.btnDispResult);
			this.Controls.Add(this.checkAutoCloseFormCopying);
			this.Controls.Add(this.groupMultiSelect);
			this.Controls.Add(this.txtKeyword);
			this.Controls.Add(this.txtTo);
			this.Controls.Add(this.txtFrom);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.btnEnd);
			this.Controls.Add(this.lblKeywordLabel);
			this.Controls.Add(this.groupOptionCopy);
			this.Controls.Add(this.btnReferFrom);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnReferTo);
			this.Controls.Add(this.groupOptionTrashBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.menuMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuMain;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "frmMain";
			this.Text = "ディレクトリコピープログラム";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.DoubleClick += new System.EventHandler(this.frmMain_DoubleClick);
			this.Move += new System.EventHandler(this.frmMain_Move);
			this.Resize += new System.EventHandler(this.frmMain_Resize);
			this.menuMain.ResumeLayout(false);
			this.menuMain.PerformLayout();
			this.groupMultiSelect.ResumeLayout(false);
			this.groupOptionCopy.ResumeLayout(false);
			this.groupOptionCopy.PerformLayout();
			this.groupOptionTrashBox.ResumeLayout(false);
			this.groupOptionTrashBox.PerformLayout();
			this.groupCopyMethod.ResumeLayout(false);
			this.groupCopyMethod.PerformLayout();
			this.groupAfterCopy.ResumeLayout(false);
			this.groupAfterCopy.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridCopySet)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion
    }
}
