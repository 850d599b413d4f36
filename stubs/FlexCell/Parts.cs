// Stand-in for the FlexCell.NET grid control: the cell, column, row, range and combo objects that
// FlexCell.Grid hands out, and the enums the forms use. Only the members the forms call exist.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;

namespace FlexCell
{
    public enum AlignmentEnum { CenterCenter, CenterWithMarginsH, RightCenter }

    public enum CellTypeEnum { Button, CheckBox, ComboBox }

    public enum SelectionModeEnum { ByRow }

    public enum DrawModeEnum { OwnerDraw }

    /// <summary>What one cell of the store holds.</summary>
    internal sealed class CellData
    {
        public string Text = "";
        public Color ForeColor = Color.Empty;
        public AlignmentEnum? Alignment;
        public bool WrapText;
    }

    /// <summary>A handle on cell (Row, Col); out-of-range handles read "" and ignore writes.</summary>
    public class Cell
    {
        private readonly Grid _grid;

        internal Cell(Grid grid, int row, int col) { _grid = grid; Row = row; Col = col; }

        public int Row { get; }
        public int Col { get; }

        private CellData Data => _grid.DataAt(Row, Col);

        /// <summary>Writing a different text raises CellChange (CellChanging only comes before a user's edit).</summary>
        public string Text
        {
            get => Data?.Text ?? "";
            set => _grid.SetText(Row, Col, value);
        }

        public float SingleValue => (float)DoubleValue;

        /// <summary>The text as a number (current culture, then invariant); 0 when empty or not a number.</summary>
        public double DoubleValue
        {
            get
            {
                string s = Text.Trim();
                return double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out double v)
                    || double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out v) ? v : 0;
            }
        }

        public Color ForeColor
        {
            get => Data?.ForeColor ?? Color.Empty;
            set { if (Data != null) { Data.ForeColor = value; _grid.Changed(false); } }
        }

        public AlignmentEnum Alignment
        {
            set { if (Data != null) { Data.Alignment = value; _grid.Changed(false); } }
        }

        public bool WrapText
        {
            get => Data?.WrapText ?? false;
            set { if (Data != null) { Data.WrapText = value; _grid.Changed(false); } }
        }
    }

    /// <summary>A column's layout and type. Column 0 is the fixed row-number column.</summary>
    public class Column
    {
        private readonly Grid _grid;
        private int _width;
        private bool _visible = true, _locked;
        internal AlignmentEnum? AlignmentValue;
        internal CellTypeEnum? Type;
        internal GridComboBox Combo;

        internal Column(Grid grid, int width) { _grid = grid; _width = width; }

        /// <summary>0 hides the column.</summary>
        public int Width { get => _width; set { _width = Math.Max(0, value); _grid?.Changed(true); } }
        public bool Visible { get => _visible; set { _visible = value; _grid?.Changed(true); } }
        public bool Locked { get => _locked; set { _locked = value; _grid?.Changed(false); } }
        public AlignmentEnum Alignment { set { AlignmentValue = value; _grid?.Changed(false); } }
        public CellTypeEnum CellType { set { Type = value; _grid?.Changed(false); } }
    }

    /// <summary>A row's layout; it owns the row's cells. Row 0 is the header.</summary>
    public class Row
    {
        private readonly Grid _grid;
        private int _height = -1;
        private bool _visible = true, _locked;
        internal readonly List<CellData> Cells = new List<CellData>();

        internal Row(Grid grid) { _grid = grid; }

        /// <summary>The row's height in pixels; until set, the grid's DefaultRowHeight. 0 hides the row.</summary>
        public int Height
        {
            get => _height >= 0 ? _height : _grid?.DefaultRowHeight ?? 0;
            set { _height = Math.Max(0, value); _grid?.Changed(true); }
        }
        public bool Visible { get => _visible; set { _visible = value; _grid?.Changed(true); } }
        public bool Locked { get => _locked; set { _locked = value; _grid?.Changed(false); } }

        /// <summary>Sets the height to what the row's (wrapped) texts need.</summary>
        public void AutoFit() => _grid?.AutoFitRow(this);

        /// <summary>Removes the row; later rows move up.</summary>
        public void Delete() => _grid?.DeleteRow(this);
    }

    /// <summary>A block of cells from (row1, col1) to (row2, col2).</summary>
    public class Range
    {
        private readonly Grid _grid;
        private readonly int _row1, _col1, _row2, _col2;

        internal Range(Grid grid, int row1, int col1, int row2, int col2)
        {
            _grid = grid;
            _row1 = Math.Min(row1, row2); _row2 = Math.Max(row1, row2);
            _col1 = Math.Min(col1, col2); _col2 = Math.Max(col1, col2);
        }

        public int LastRow => _row2;

        /// <summary>Makes this range the grid's Selection and its first cell the ActiveCell.</summary>
        public void SelectCells() => _grid.SelectRange(_row1, _col1, _row2, _col2);

        /// <summary>Deletes the range's rows (never the header row).</summary>
        public void DeleteByRow() => _grid.DeleteRows(_row1, _row2);
    }

    /// <summary>The list of a ComboBox-type column: its items are the DisplayMember values of the
    /// DataSource (a DataTable's current rows, or any list's items). A chosen item's text becomes the cell text.</summary>
    public class GridComboBox
    {
        private readonly Grid _grid;
        private readonly int _col;

        internal GridComboBox(Grid grid, int col) { _grid = grid; _col = col; }

        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        /// <summary>Kept only: the forms always set it equal to DisplayMember, and the cell holds the displayed text.</summary>
        public string ValueMember { get; set; }

        /// <summary>Opens the list when the active cell of this column is being edited.</summary>
        public void DropDown() => _grid?.DropDownCombo(_col);

        internal IEnumerable<string> Items()
        {
            if (DataSource is DataTable table)
            {
                bool named = !string.IsNullOrEmpty(DisplayMember) && table.Columns.Contains(DisplayMember);
                foreach (DataRowView row in table.DefaultView)
                    yield return Convert.ToString(named ? row[DisplayMember] : row[0], CultureInfo.CurrentCulture);
            }
            else if (DataSource is IEnumerable list && !(DataSource is string))
            {
                foreach (object item in list)
                    yield return Convert.ToString(item, CultureInfo.CurrentCulture);
            }
        }
    }
}
