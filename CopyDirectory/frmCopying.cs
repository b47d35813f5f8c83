/*
 * Shows the progress of a copy: the caller fills the three labels, the progress bar and the
 * coloured status lines through the FrmCopyingForm overrides. The form handles none of its own
 * buttons; each click, and each change of the auto-close box, is only raised as an event for the
 * owner to act on. Closing the window by hand is turned into a stop click, so the window stays
 * open until its owner decides.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using nsZenroVex;

namespace CopyDirectory
{
	/// <summary>
	/// コピー状況を表示する画面
	/// Three labels (1: the file in hand, 3: the count), a progress bar, the coloured status lines,
	/// and the pause and stop/close buttons, whose clicks go to frmMain through ButtonPause and
	/// ButtonStop.
	/// </summary>
	public class frmCopying : FrmCopyingForm
	{
		/// <summary>
		/// Base title; DispCaption appends the copy set name to it, and an empty name restores it.
		/// </summary>
		private const string CAPTION = "コピー状況";

		private System.Windows.Forms.Label lblLabel1;
		private System.Windows.Forms.Label lblLabel2;
		private System.Windows.Forms.Label lblLabel3;
		private System.Windows.Forms.ProgressBar progressCopying;
		private System.Windows.Forms.RichTextBox txtStatus;
		private System.Windows.Forms.CheckBox checkAutoClose;
		private System.Windows.Forms.Button btnPause;
		private System.Windows.Forms.Button btnStop;

		public event EventHandler ButtonStop;
		public event EventHandler ButtonPause;
		public event EventHandler AutoCloseChanged;

		public frmCopying()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 『自動で閉じる』：コピーが終わったらこの画面を閉じる
		/// </summary>
		public bool AutoClose
		{
			get { return checkAutoClose.Checked; }
			set { checkAutoClose.Checked = value; }
		}

		/// <summary>
		/// Only indexes 1 to 3 have a label; any other index is ignored without error.
		/// </summary>
		public override void DispLabel(int iIndex, string szLabel)
		{
			switch (iIndex)
			{
				case 1:
					lblLabel1.Text = szLabel;
					break;
				case 2:
					lblLabel2.Text = szLabel;
					break;
				case 3:
					lblLabel3.Text = szLabel;
					break;
			}
		}

		public override void DispLabel(string szLabel)
		{
			DispLabel(1, szLabel);
		}

		/// <summary>
		/// The result is scaled to the bar's Maximum of 1000: for example, 3 of 4 gives 3*1000/4 =
		/// 750. Math.Min caps the value at Maximum, and when lMaxValue is 0 or less the bar is set
		/// to 0.
		/// </summary>
		public override void SetCopyingProgress(long lCurValue, long lMaxValue)
		{
			int iValue = 0;
			if (lMaxValue > 0)
			{
				iValue = (int)(Math.Min(lCurValue, lMaxValue) * progressCopying.Maximum / lMaxValue);
			}
			progressCopying.Value = iValue;
		}

		public override void AddStatus(string szStatus)
		{
			// Without a colour, the line takes the box's own text colour.
			AddStatus(szStatus, txtStatus.ForeColor);
		}

		public override void AddStatus(string szStatus, Color colColor)
		{
			// The caret is moved to the end with an empty selection so that SelectionColor applies
			// to the appended line only and earlier lines keep their colours.
			txtStatus.SelectionStart = txtStatus.TextLength;
			txtStatus.SelectionLength = 0;
			txtStatus.SelectionColor = colColor;
			txtStatus.AppendText(szStatus + Environment.NewLine);
			// Keeps the newest line in view.
			txtStatus.ScrollToCaret();
		}

		public void ClearStatus()
		{
			txtStatus.Clear();
		}

		/// <summary>
		/// タイトルに処理中のコピーセットを表示する（"" で元に戻す）
		/// </summary>
		public void DispCaption(string szCaption)
		{
			if (szCaption.Length > 0)
			{
				this.Text = CAPTION + " " + szCaption;
			}
			else
			{
				this.Text = CAPTION;
			}
		}

		/// <summary>
		/// true: 『閉じる』ボタン、false: コピー中の『中止』ボタン
		/// </summary>
		public void DispCloseButton(bool blClose)
		{
			if (blClose)
			{
				btnStop.Text = "閉じる";
			}
			else
			{
				btnStop.Text = "中止";
			}
		}

		public void VisiblePause(bool blVisible)
		{
			btnPause.Visible = blVisible;
		}

		/// <summary>
		/// true: 一時停止中（『再開』）、false: 『一時停止』
		/// </summary>
		public void ChangeTextPause(bool blPause)
		{
			if (blPause)
			{
				btnPause.Text = "再開";
			}
			else
			{
				btnPause.Text = "一時停止";
			}
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			// The event is null when nothing has subscribed, so it is checked before it is raised.
			if (ButtonStop != null)
			{
				ButtonStop(this, e);
			}
		}

		private void btnPause_Click(object sender, EventArgs e)
		{
			if (ButtonPause != null)
			{
				ButtonPause(this, e);
			}
		}

		private void checkAutoClose_CheckedChanged(object sender, EventArgs e)
		{
			if (AutoCloseChanged != null)
			{
				AutoCloseChanged(this, e);
			}
		}

		/// <summary>
		/// The window's close box acts as the stop/close button, so the window itself stays.
		/// </summary>
		private void frmCopying_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a close by the user is intercepted; other reasons, such as Windows shutting
			// down, close the form as usual.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				// The close is cancelled first and then handled as a stop click, so the owner
				// chooses between stopping the copy and closing.
				btnStop_Click(sender, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The progress bar's Maximum of 1000 is what SetCopyingProgress scales to. The pause
		/// button starts hidden until VisiblePause(true) is called, and the stop button starts as
		/// the close button.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblLabel1 = new System.Windows.Forms.Label();
			this.lblLabel2 = new System.Windows.Forms.Label();
			this.lblLabel3 = new System.Windows.Forms.Label();
			this.progressCopying = new System.Windows.Forms.ProgressBar();
			this.txtStatus = new System.Windows.Forms.RichTextBox();
			this.checkAutoClose = new System.Windows.Forms.CheckBox();
			this.btnPause = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblLabel1
			// 
			this.lblLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblLabel1.AutoEllipsis = true;
			this.lblLabel1.Location = new System.Drawing.Point(10, 8);
			this.lblLabel1.Name = "lblLabel1";
			this.lblLabel1.Size = new System.Drawing.Size(605, 16);
			this.lblLabel1.TabIndex = 0;
			// 
			// lblLabel2
			// 
			this.lblLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblLabel2.AutoEllipsis = true;
			this.lblLabel2.Location = new System.Drawing.Point(10, 28);
			this.lblLabel2.Name = "lblLabel2";
			this.lblLabel2.Size = new System.Drawing.Size(605, 16);
			this.lblLabel2.TabIndex = 1;
			// 
			// lblLabel3
			// 
			this.lblLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblLabel3.Location = new System.Drawing.Point(10, 48);
			this.lblLabel3.Name = "lblLabel3";
			this.lblLabel3.Size = new System.Drawing.Size(605, 16);
			this.lblLabel3.TabIndex = 2;
			// 
			// progressCopying
			// 
			this.progressCopying.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.progressCopying.Location = new System.Drawing.Point(10, 68);
			this.progressCopying.Maximum = 1000;
			this.progressCopying.Name = "progressCopying";
			this.progressCopying.Size = new System.Drawing.Size(605, 18);
			this.progressCopying.TabIndex = 3;
			// 
			// txtStatus
			// 
			this.txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtStatus.BackColor = System.Drawing.SystemColors.Window;
			this.txtStatus.Location = new System.Drawing.Point(10, 92);
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.ReadOnly = true;
			this.txtStatus.Size = new System.Drawing.Size(605, 300);
			this.txtStatus.TabIndex = 4;
			this.txtStatus.Text = "";
			// 
			// checkAutoClose
			// 
			this.checkAutoClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkAutoClose.Location = new System.Drawing.Point(10, 404);
			this.checkAutoClose.Name = "checkAutoClose";
			this.checkAutoClose.Size = new System.Drawing.Size(150, 20);
			this.checkAutoClose.TabIndex = 5;
			this.checkAutoClose.Text = "自動で閉じる";
			this.checkAutoClose.CheckedChanged += new System.EventHandler(this.checkAutoClose_CheckedChanged);
			// 
			// btnPause
			// 
			this.btnPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPause.Location = new System.Drawing.Point(435, 402);
			this.btnPause.Name = "btnPause";
			this.btnPause.Size = new System.Drawing.Size(85, 24);
			this.btnPause.TabIndex = 6;
			this.btnPause.Text = "一時停止";
			this.btnPause.Visible = false;
			this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
			// 
			// btnStop
			// 
			this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnStop.Location = new System.Drawing.Point(530, 402);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(85, 24);
			this.btnStop.TabIndex = 7;
			this.btnStop.Text = "閉じる";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// frmCopying
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(625, 436);
			this.Controls.Add(this.lblLabel1);
			this.Controls.Add(this.lblLabel2);
			this.Controls.Add(this.lblLabel3);
			this.Controls.Add(this.progressCopying);
			this.Controls.Add(this.txtStatus);
			this.Controls.Add(this.checkAutoClose);
			this.Controls.Add(this.btnPause);
			this.Controls.Add(this.btnStop);
			this.Name = "frmCopying";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = CAPTION;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCopying_FormClosing);
			this.ResumeLayout(false);
		}
	}
}
