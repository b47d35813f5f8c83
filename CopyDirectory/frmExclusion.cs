/*
 * Edits the exclusion list of a copy set. The constructor fills a two-column ListView from the
 * set, and Add and Delete change only the ListView rows. OK rebuilds the set's list from those
 * rows in their shown order. Each row's Tag holds the entry kind as a bool, so the rows can be
 * turned back into tyExclusion values without reading the column text.
 */
using System;
using System.Windows.Forms;

using nsCCopySet;

namespace CopyDirectory
{
	/// <summary>
	/// 除外リストの編集画面
	/// The list is edited here and written back into the copy set only by OK; Cancel leaves the
	/// set as it was.
	/// </summary>
	public class frmExclusion : System.Windows.Forms.Form
	{
		private const string KIND_FILE = "ファイル";
		private const string KIND_DIRECTORY = "ディレクトリ";

		/// <summary>
		/// OK writes the edited list into this object.
		/// </summary>
		private CCopySet m_cCopySet;

		private System.Windows.Forms.ListView listExclusion;
		private System.Windows.Forms.ColumnHeader columnKind;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.RadioButton radioFile;
		private System.Windows.Forms.RadioButton radioDirectory;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frmExclusion(ref CCopySet cCopySet)
		{
			int iLoop;

			InitializeComponent();

			m_cCopySet = cCopySet;
			for (iLoop = 0; iLoop < m_cCopySet.GetExclusionListCount(); iLoop++)
			{
				tyExclusion stExclusion = m_cCopySet.GetExclusionList(iLoop);
				AddItem(stExclusion.Kind, stExclusion.Filename);
			}
		}

		/// <summary>
		/// 一覧に1行追加する（Kind は true がディレクトリ）
		/// </summary>
		private void AddItem(bool blKind, string szFilename)
		{
			ListViewItem cItem = new ListViewItem(blKind ? KIND_DIRECTORY : KIND_FILE);
			cItem.SubItems.Add(szFilename);
			// The Tag keeps the bool so that btnOK_Click can cast it back; the kind column text is
			// for display only.
			cItem.Tag = blKind;
			listExclusion.Items.Add(cItem);
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Surrounding blanks are trimmed and a blank name is ignored. Names are not checked
			// against the existing rows.
			string szName = txtName.Text.Trim();
			if (szName.Length > 0)
			{
				AddItem(radioDirectory.Checked, szName);
				txtName.Text = "";
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			// The first selected row is removed until none is left, because removing rows while
			// enumerating SelectedItems would change the collection under the loop.
			while (listExclusion.SelectedItems.Count > 0)
			{
				listExclusion.Items.Remove(listExclusion.SelectedItems[0]);
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The set's list is cleared before it is refilled, so rows deleted in the dialog also
			// disappear from the set.
			m_cCopySet.ClearExclusionList();
			foreach (ListViewItem cItem in listExclusion.Items)
			{
				// SubItems[1] is the name column; SubItems[0] holds only the kind text.
				m_cCopySet.AddExclusionList(new tyExclusion((bool)cItem.Tag, cItem.SubItems[1].Text));
			}
			// Setting DialogResult closes the modal dialog.
			DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// File is the default kind for new rows. OK is the AcceptButton, so pressing Enter in the
		/// name box commits the dialog rather than adding the name.
		/// </summary>
		private void InitializeComponent()
		{
			this.listExclusion = new System.Windows.Forms.ListView();
			this.columnKind = new System.Windows.Forms.ColumnHeader();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.radioFile = new System.Windows.Forms.RadioButton();
			this.radioDirectory = new System.Windows.Forms.RadioButton();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listExclusion
			// 
			this.listExclusion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listExclusion.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnKind,
			this.columnName});
			this.listExclusion.FullRowSelect = true;
			this.listExclusion.HideSelection = false;
			this.listExclusion.Location = new System.Drawing.Point(10, 10);
			this.listExclusion.Name = "listExclusion";
			this.listExclusion.Size = new System.Drawing.Size(380, 200);
			this.listExclusion.TabIndex = 0;
			this.listExclusion.View = System.Windows.Forms.View.Details;
			// 
			// columnKind
			// 
			this.columnKind.Text = "種類";
			this.columnKind.Width = 90;
			// 
			// columnName
			// 
			this.columnName.Text = "名前（ワイルドカード可）";
			this.columnName.Width = 270;
			// 
			// radioFile
			// 
			this.radioFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.radioFile.Checked = true;
			this.radioFile.Location = new System.Drawing.Point(10, 218);
			this.radioFile.Name = "radioFile";
			this.radioFile.Size = new System.Drawing.Size(80, 20);
			this.radioFile.TabIndex = 1;
			this.radioFile.TabStop = true;
			this.radioFile.Text = KIND_FILE;
			// 
			// radioDirectory
			// 
			this.radioDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.radioDirectory.Location = new System.Drawing.Point(95, 218);
			this.radioDirectory.Name = "radioDirectory";
			this.radioDirectory.Size = new System.Drawing.Size(95, 20);
			this.radioDirectory.TabIndex = 2;
			this.radioDirectory.Text = KIND_DIRECTORY;
			// 
			// txtName
			// 
			this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtName.Location = new System.Drawing.Point(10, 244);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(230, 19);
			this.txtName.TabIndex = 3;
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdd.Location = new System.Drawing.Point(250, 242);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(65, 24);
			this.btnAdd.TabIndex = 4;
			this.btnAdd.Text = "追加";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDelete.Location = new System.Drawing.Point(325, 242);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(65, 24);
			this.btnDelete.TabIndex = 5;
			this.btnDelete.Text = "削除";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(250, 280);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(65, 24);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(325, 280);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(65, 24);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmExclusion
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 314);
			this.Controls.Add(this.listExclusion);
			this.Controls.Add(this.radioFile);
			this.Controls.Add(this.radioDirectory);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmExclusion";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "除外リスト";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
