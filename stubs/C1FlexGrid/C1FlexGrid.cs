// STAND-IN for the ComponentOne C1FlexGrid grid control (namespace C1.Win.C1FlexGrid), which no
// package registry serves. Own code, written from frmMain's calls only, not from the maker's:
// a Windows Forms DataGridView whose row 0 is the fixed header row.
// - ColumnInfo: the column captions separated by "|", e.g. "No|Name|".
// - StyleInfo: named styles as "name:colour" separated by ";", e.g. "Normal:Window;Fixed:Control";
//   "Normal" colours the cells and "Fixed" the header row.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// These enums hold only the single value frmMain uses, fewer than the C1FlexGrid enums offer.
    /// </summary>
    public enum AllowDraggingEnum { None }
    public enum AllowSortingEnum { None }
    public enum SelectionModeEnum { Row }
    public enum ShowButtonsEnum { None }
    public enum ShowSortPositionEnum { None }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public class RowColEventArgs : EventArgs
    {
        private int m_iRow;
        private int m_iCol;

        public RowColEventArgs(int iRow, int iCol)
        {
            m_iRow = iRow;
            m_iCol = iCol;
        }

        public int Row
        {
            get { return m_iRow; }
        }

        public int Col
        {
            get { return m_iCol; }
        }
    }

    public class CellStyle
    {
        private Color m_colBackColor = Color.Empty;

        public Color BackColor
        {
            get { return m_colBackColor; }
            set { m_colBackColor = value; }
        }
    }

    public class CellStyleCollection
    {
        private Dictionary<string, CellStyle> m_dicStyle = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Returns the style of that name, made when it is not there yet.
        /// </summary>
        public CellStyle Add(string szName)
        {
            CellStyle cStyle;
            if (!m_dicStyle.TryGetValue(szName, out cStyle))
            {
                cStyle = new CellStyle();
                m_dicStyle.Add(szName, cStyle);
            }
            return cStyle;
        }
    }

    public class Row
    {
        private DataGridViewRow m_cRow;

        internal Row(DataGridViewRow cRow)
        {
            m_cRow = cRow;
        }

        /// <summary>
        /// The style's background colour is given to the row when the style is set.
        /// </summary>
        public CellStyle Style
        {
            get { return (CellStyle)m_cRow.Tag; }
            set
            {
                m_cRow.Tag = value;
                m_cRow.DefaultCellStyle.BackColor = value.BackColor;
            }
        }
    }

    public class RowCollection
    {
        private C1FlexGrid m_cGrid;

        internal RowCollection(C1FlexGrid cGrid)
        {
            m_cGrid = cGrid;
        }

        /// <summary>
        /// Rows including the fixed header row; setting it adds or removes rows at the end.
        /// </summary>
        public int Count
        {
            get { return m_cGrid.BaseRows.Count + Fixed; }
            set { m_cGrid.SetRowCount(value); }
        }

        public int Fixed
        {
            // Fixed is always 1 here and cannot be set, unlike C1FlexGrid, where the number of
            // fixed rows is settable.
            get { return 1; }
        }

        public int DefaultSize
        {
            get { return m_cGrid.RowTemplate.Height; }
            set { m_cGrid.RowTemplate.Height = value; }
        }

        /// <summary>
        /// A row below the fixed header row (1 and up).
        /// </summary>
        public Row this[int iIndex]
        {
            get { return new Row(m_cGrid.BaseRows[iIndex - Fixed]); }
        }
    }

    public class Column
    {
        private DataGridViewColumn m_cColumn;

        internal Column(DataGridViewColumn cColumn)
        {
            m_cColumn = cColumn;
        }

        public int Width
        {
            get { return m_cColumn.Width; }
            set { m_cColumn.Width = value; }
        }
    }

    public class ColumnCollection
    {
        private C1FlexGrid m_cGrid;

        internal ColumnCollection(C1FlexGrid cGrid)
        {
            m_cGrid = cGrid;
        }

        public Column this[int iIndex]
        {
            get { return new Column(m_cGrid.Columns[iIndex]); }
        }
    }

    public class C1FlexGrid : DataGridView
    {
        private RowCollection m_cRows;
        private ColumnCollection m_cCols;
        private CellStyleCollection m_cStyles = new CellStyleCollection();
        private string m_szColumnInfo = "";
        private string m_szStyleInfo = "";
        private int m_iRow = -1;
        private bool m_blUpdating = false;
        private AllowDraggingEnum m_eAllowDragging;
        private AllowSortingEnum m_eAllowSorting;
        private SelectionModeEnum m_eSelectionMode;
        private ShowButtonsEnum m_eShowButtons;
        private ShowSortPositionEnum m_eShowSortPosition;

        public event EventHandler SelChange;
        public event RowColEventHandler MouseEnterCell;
        public event RowColEventHandler MouseLeaveCell;

        public C1FlexGrid()
        {
            m_cRows = new RowCollection(this);
            m_cCols = new ColumnCollection(this);
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            ShowCellToolTips = false;
            EnableHeadersVisualStyles = false;
            MultiSelect = false;
        }

        internal DataGridViewRowCollection BaseRows
        {
            get { return base.Rows; }
        }

        public new RowCollection Rows
        {
            get { return m_cRows; }
        }

        public ColumnCollection Cols
        {
            get { return m_cCols; }
        }

        public CellStyleCollection Styles
        {
            get { return m_cStyles; }
        }

        public AllowDraggingEnum AllowDragging
        {
            get { return m_eAllowDragging; }
            set
            {
                // Whatever value is given, column reordering is simply turned off; in C1FlexGrid
                // the value decides what the user may drag.
                m_eAllowDragging = value;
                AllowUserToOrderColumns = false;
            }
        }

        public bool AllowEditing
        {
            get { return !ReadOnly; }
            set { ReadOnly = !value; }
        }

        public AllowSortingEnum AllowSorting
        {
            get { return m_eAllowSorting; }
            set
            {
                // Any value makes every column unsortable, and columns made later by ColumnInfo
                // are unsortable too; in C1FlexGrid the value decides whether sorting is allowed.
                m_eAllowSorting = value;
                foreach (DataGridViewColumn cColumn in Columns)
                {
                    cColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
        }

        public new SelectionModeEnum SelectionMode
        {
            get { return m_eSelectionMode; }
            set
            {
                // Any value gives full-row selection, unlike C1FlexGrid, where the modes differ.
                m_eSelectionMode = value;
                base.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
        }

        /// <summary>
        /// No cell shows a button in this stand-in, which is the one value frmMain sets.
        /// </summary>
        public ShowButtonsEnum ShowButtons
        {
            get { return m_eShowButtons; }
            set { m_eShowButtons = value; }
        }

        /// <summary>
        /// The header shows no sort marks in this stand-in, which is the one value frmMain sets.
        /// </summary>
        public ShowSortPositionEnum ShowSortPosition
        {
            get { return m_eShowSortPosition; }
            set { m_eShowSortPosition = value; }
        }

        /// <summary>
        /// The column captions separated by "|"; setting it replaces the columns.
        /// </summary>
        public string ColumnInfo
        {
            get { return m_szColumnInfo; }
            set
            {
                m_szColumnInfo = value;
                Columns.Clear();
                foreach (string szCaption in value.Split('|'))
                {
                    DataGridViewTextBoxColumn cColumn = new DataGridViewTextBoxColumn();
                    cColumn.HeaderText = szCaption;
                    cColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    Columns.Add(cColumn);
                }
            }
        }

        /// <summary>
        /// Named styles as "name:colour" separated by ";".
        /// </summary>
        public string StyleInfo
        {
            get { return m_szStyleInfo; }
            set
            {
                m_szStyleInfo = value;
                foreach (string szStyle in value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] aszPart = szStyle.Split(':');
                    CellStyle cStyle = m_cStyles.Add(aszPart[0].Trim());
                    cStyle.BackColor = Color.FromName(aszPart[1].Trim());
                    if (string.Compare(aszPart[0].Trim(), "Normal", true) == 0)
                    {
                        DefaultCellStyle.BackColor = cStyle.BackColor;
                    }
                    else if (string.Compare(aszPart[0].Trim(), "Fixed", true) == 0)
                    {
                        ColumnHeadersDefaultCellStyle.BackColor = cStyle.BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// The current row (row 0 is the header), or -1 when there is none.
        /// </summary>
        public int Row
        {
            // Row is read-only here, while C1FlexGrid also lets the current row be set through
            // this property; in this stub only Select and the user's clicks move it.
            get { return m_iRow; }
        }

        /// <summary>
        /// Cell text; row 0 holds the column captions.
        /// </summary>
        public new object this[int iRow, int iCol]
        {
            get { return (iRow == 0) ? Columns[iCol].HeaderText : base.Rows[iRow - 1].Cells[iCol].Value; }
            set
            {
                if (iRow == 0)
                {
                    Columns[iCol].HeaderText = Convert.ToString(value);
                }
                else
                {
                    base.Rows[iRow - 1].Cells[iCol].Value = value;
                }
            }
        }

        /// <summary>
        /// Makes the cell current; SelChange is raised when the row changes.
        /// </summary>
        public void Select(int iRow, int iCol, bool blShow)
        {
            if (iRow >= Rows.Fixed && iRow < Rows.Count)
            {
                bool blChanged = (iRow != m_iRow);
                m_iRow = iRow;
                ShowCurrentRow(iCol);
                if (blShow)
                {
                    FirstDisplayedScrollingRowIndex = iRow - 1;
                }
                if (blChanged && SelChange != null)
                {
                    SelChange(this, EventArgs.Empty);
                }
            }
        }

        internal void SetRowCount(int iCount)
        {
            m_blUpdating = true;
            try
            {
                while (base.Rows.Count > iCount - 1 && base.Rows.Count > 0)
                {
                    base.Rows.RemoveAt(base.Rows.Count - 1);
                }
                if (iCount - 1 > base.Rows.Count)
                {
                    base.Rows.Add(iCount - 1 - base.Rows.Count);
                }
                if (m_iRow >= Rows.Count)
                {
                    m_iRow = (Rows.Count > Rows.Fixed) ? Rows.Count - 1 : -1;
                }
            }
            finally
            {
                m_blUpdating = false;
            }
            ShowCurrentRow(0);
        }

        /// <summary>
        /// Puts the DataGridView's own current cell on the current row, raising no event.
        /// </summary>
        private void ShowCurrentRow(int iCol)
        {
            m_blUpdating = true;
            try
            {
                if (m_iRow >= Rows.Fixed)
                {
                    CurrentCell = base.Rows[m_iRow - 1].Cells[Math.Max(0, Math.Min(iCol, ColumnCount - 1))];
                }
                else
                {
                    CurrentCell = null;
                    ClearSelection();
                }
            }
            finally
            {
                m_blUpdating = false;
            }
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (!m_blUpdating && CurrentCell != null && CurrentCell.RowIndex + 1 != m_iRow)
            {
                m_iRow = CurrentCell.RowIndex + 1;
                if (SelChange != null)
                {
                    SelChange(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseEnter(e);
            if (MouseEnterCell != null)
            {
                MouseEnterCell(this, new RowColEventArgs(e.RowIndex + 1, e.ColumnIndex));
            }
        }

        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseLeave(e);
            if (MouseLeaveCell != null)
            {
                MouseLeaveCell(this, new RowColEventArgs(e.RowIndex + 1, e.ColumnIndex));
            }
        }
    }
}
