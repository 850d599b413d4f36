// Stand-in for the FlexCell.NET grid control (FlexCell.Grid): painting, scrolling, mouse and
// keyboard, and the in-place editors (a TextBox, or a Windows Forms ComboBox for ComboBox-type
// columns). Everything reads and writes the cell store in Grid.cs.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WinComboBox = System.Windows.Forms.ComboBox;

namespace FlexCell
{
    public partial class Grid
    {
        private int[] _x = new int[0], _w = new int[0], _y = new int[0], _h = new int[0];
        private int _scrollX, _scrollY;
        private VScrollBar _vbar;
        private HScrollBar _hbar;
        private bool _vShown, _hShown;
        private TextBox _textEditor;
        private WinComboBox _comboEditor;
        private Control _editor;
        private int _editRow, _editCol;

        #region Layout and scrolling
        private int W0 => _w.Length > 0 ? _w[0] : 0;
        private int H0 => _h.Length > 0 ? _h[0] : 0;

        /// <summary>Positions and sizes of columns and rows, before scrolling; hidden ones are 0 wide or high.</summary>
        private void Measure()
        {
            int nc = _cols.Count, nr = _rows.Count, pos = 0, last = -1;
            _x = new int[nc]; _w = new int[nc]; _y = new int[nr]; _h = new int[nr];
            for (int c = 0; c < nc; c++)
            {
                _x[c] = pos;
                _w[c] = _cols[c].Visible ? _cols[c].Width : 0;
                pos += _w[c];
                if (_w[c] > 0) last = c;
            }
            int room = ClientSize.Width - (_vShown ? _vbar.Width : 0) - pos;
            if (ExtendLastCol && last > 0 && room > 0) _w[last] += room;
            pos = 0;
            for (int r = 0; r < nr; r++)
            {
                _y[r] = pos;
                _h[r] = _rows[r].Visible ? _rows[r].Height : 0;
                pos += _h[r];
            }
        }

        /// <summary>The client area of the scrolling cells (right of column 0, below row 0).</summary>
        private Rectangle DataArea() => new Rectangle(W0, H0,
            Math.Max(0, ClientSize.Width - W0 - (_vShown ? _vbar.Width : 0)),
            Math.Max(0, ClientSize.Height - H0 - (_hShown ? _hbar.Height : 0)));

        private Rectangle CellBounds(int row, int col) => new Rectangle(
            col == 0 ? 0 : _x[col] - _scrollX, row == 0 ? 0 : _y[row] - _scrollY, _w[col], _h[row]);

        private void UpdateScrollBars()
        {
            if (_vbar == null) return;
            Measure();
            int contentW = _x.Length == 0 ? 0 : _x[_x.Length - 1] + _w[_w.Length - 1] - W0;
            int contentH = _y.Length == 0 ? 0 : _y[_y.Length - 1] + _h[_h.Length - 1] - H0;
            bool v = false, h = false;
            for (int pass = 0; pass < 2; pass++)
            {
                v = contentH > ClientSize.Height - H0 - (h ? _hbar.Height : 0);
                h = contentW > ClientSize.Width - W0 - (v ? _vbar.Width : 0);
            }
            _vShown = v; _hShown = h;
            Rectangle area = DataArea();
            _vbar.SetBounds(ClientSize.Width - _vbar.Width, 0, _vbar.Width, ClientSize.Height - (h ? _hbar.Height : 0));
            _hbar.SetBounds(0, ClientSize.Height - _hbar.Height, ClientSize.Width - (v ? _vbar.Width : 0), _hbar.Height);
            SetUpBar(_vbar, v, contentH, area.Height);
            SetUpBar(_hbar, h, contentW, area.Width);
            _scrollY = v ? _vbar.Value : 0;
            _scrollX = h ? _hbar.Value : 0;
            PlaceEditor();
        }

        private void SetUpBar(ScrollBar bar, bool show, int content, int view)
        {
            bar.Visible = show;
            if (!show) { bar.Value = 0; return; }
            bar.Minimum = 0;
            bar.Maximum = Math.Max(0, content - 1);
            bar.LargeChange = Math.Max(1, view);
            bar.SmallChange = Math.Max(1, _defaultRowHeight);
            bar.Value = Math.Max(0, Math.Min(bar.Value, content - view));
        }

        private void ScrollTo(ScrollBar bar, bool shown, int value)
        {
            if (shown) bar.Value = Math.Max(0, Math.Min(value, bar.Maximum - bar.LargeChange + 1));
        }

        private void EnsureVisible(int row, int col)
        {
            if (_vbar == null || row < 1 || row >= _rows.Count || col < 1 || col >= _cols.Count) return;
            UpdateScrollBars();
            Rectangle area = DataArea();
            int top = _y[row] - H0, left = _x[col] - W0;
            if (top < _scrollY) ScrollTo(_vbar, _vShown, top);
            else if (top + _h[row] > _scrollY + area.Height) ScrollTo(_vbar, _vShown, top + _h[row] - area.Height);
            if (left < _scrollX) ScrollTo(_hbar, _hShown, left);
            else if (left + _w[col] > _scrollX + area.Width) ScrollTo(_hbar, _hShown, left + _w[col] - area.Width);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_vbar != null) return;
            _vbar = new VScrollBar { Visible = false };
            _hbar = new HScrollBar { Visible = false };
            EventHandler scrolled = (s, a) =>
            {
                _scrollY = _vShown ? _vbar.Value : 0;
                _scrollX = _hShown ? _hbar.Value : 0;
                PlaceEditor();
                Invalidate();
            };
            _vbar.ValueChanged += scrolled;
            _hbar.ValueChanged += scrolled;
            Controls.Add(_vbar);
            Controls.Add(_hbar);
            UpdateScrollBars();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Changed(true);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollTo(_vbar, _vShown, _scrollY - e.Delta / 120 * 3 * Math.Max(1, _defaultRowHeight));
        }

        /// <summary>Sets the row's height to what its texts need (wrapped where WrapText is set).</summary>
        internal void AutoFitRow(Row row)
        {
            int height = _defaultRowHeight;
            bool header = _rows.IndexOf(row) == 0;
            using (var bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                for (int c = 0; c < _cols.Count && c < row.Cells.Count; c++)
                {
                    CellData d = row.Cells[c];
                    if (!_cols[c].Visible || _cols[c].Width == 0 || d.Text.Length == 0) continue;
                    Font font = header || c == 0 ? Font : DefaultFont;
                    SizeF size = d.WrapText ? g.MeasureString(d.Text, font, Math.Max(1, _cols[c].Width - 4)) : g.MeasureString(d.Text, font);
                    height = Math.Max(height, (int)Math.Ceiling(size.Height) + 6);
                }
            }
            row.Height = height;
        }
        #endregion

        #region Painting
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Measure();
            using (var background = new SolidBrush(BackColorBkg)) g.FillRectangle(background, ClientRectangle);
            Rectangle data = DataArea();
            int nr = _rows.Count, nc = _cols.Count;
            PaintCells(g, data, 1, nr, 1, nc);
            PaintCells(g, new Rectangle(data.X, 0, data.Width, H0), 0, Math.Min(1, nr), 1, nc);
            PaintCells(g, new Rectangle(0, data.Y, W0, data.Height), 1, nr, 0, Math.Min(1, nc));
            PaintCells(g, new Rectangle(0, 0, W0, H0), 0, Math.Min(1, nr), 0, Math.Min(1, nc));
            using (var pen = new Pen(BorderColor.IsEmpty ? SystemColors.ControlDark : BorderColor))
                g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        private void PaintCells(Graphics g, Rectangle area, int row1, int row2, int col1, int col2)
        {
            if (area.Width <= 0 || area.Height <= 0) return;
            g.SetClip(area);
            for (int r = row1; r < row2; r++)
            {
                if (_h[r] == 0) continue;
                Rectangle rowBounds = CellBounds(r, 0);
                if (rowBounds.Bottom <= area.Top) continue;
                if (rowBounds.Top >= area.Bottom) break;
                for (int c = col1; c < col2; c++)
                {
                    Rectangle b = CellBounds(r, c);
                    if (b.Width > 0 && b.Right > area.Left && b.Left < area.Right) PaintCell(g, r, c, b);
                }
            }
            g.ResetClip();
        }

        private bool InSelection(int row, int col) =>
            row >= _selRow1 && row <= _selRow2 && (_byRow || (col >= _selCol1 && col <= _selCol2));

        private void PaintCell(Graphics g, int r, int c, Rectangle b)
        {
            CellData d = _rows[r].Cells[c];
            Column column = _cols[c];
            bool fixedCell = r == 0 || c == 0;
            bool active = !fixedCell && r == _activeRow && (c == _activeCol || _byRow);
            Color back = fixedCell ? SystemColors.Control
                : active && c == _activeCol ? (BackColorActiveCellSel.IsEmpty ? Color.FromArgb(185, 209, 234) : BackColorActiveCellSel)
                : InSelection(r, c) ? Color.FromArgb(220, 232, 246)
                : r % 2 == 0 && !BackColor2.IsEmpty ? BackColor2 : BackColor;
            using (var brush = new SolidBrush(back)) g.FillRectangle(brush, b);
            if (_ownerDraw) OwnerDrawCell?.Invoke(this, new OwnerDrawCellEventArgs(r, c, g, b));

            string text = c == 0 && r > 0 && DisplayRowNumber ? r.ToString(CultureInfo.InvariantCulture) : d.Text;
            CellTypeEnum? type = fixedCell ? null : column.Type;
            if (type == CellTypeEnum.CheckBox)
            {
                bool on = IsTrue(text);
                Image image = on ? CheckedImage : UncheckedImage;
                if (image != null)
                    g.DrawImage(image, b.X + (b.Width - image.Width) / 2, b.Y + (b.Height - image.Height) / 2, image.Width, image.Height);
                else
                    ControlPaint.DrawCheckBox(g, b.X + (b.Width - 13) / 2, b.Y + (b.Height - 13) / 2, 13, 13,
                        on ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
            }
            else
            {
                Rectangle textBounds = b;
                if (type == CellTypeEnum.Button) ControlPaint.DrawButton(g, b, ButtonState.Normal);
                if (type == CellTypeEnum.ComboBox && r == _activeRow && c == _activeCol && b.Width > 32)
                {
                    ControlPaint.DrawComboButton(g, b.Right - 17, b.Y + 1, 16, b.Height - 2, ButtonState.Normal);
                    textBounds.Width -= 17;
                }
                AlignmentEnum? align = d.Alignment ?? column.AlignmentValue;
                textBounds.Inflate(align == AlignmentEnum.CenterWithMarginsH ? -4 : -2, 0);
                TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter
                    | (align == AlignmentEnum.RightCenter ? TextFormatFlags.Right
                       : align != null || r == 0 || type == CellTypeEnum.Button ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left)
                    | (d.WrapText || r == 0 || text.IndexOf('\n') >= 0 ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                TextRenderer.DrawText(g, text, fixedCell ? Font : DefaultFont, textBounds, d.ForeColor.IsEmpty ? ForeColor : d.ForeColor, flags);
            }

            Color line = fixedCell ? (CellBorderColorFixed.IsEmpty ? SystemColors.ControlDark : CellBorderColorFixed)
                : CellBorderColor.IsEmpty ? GridColor : CellBorderColor;
            if ((fixedCell || !HideGridLines) && line.A > 0)
                using (var pen = new Pen(line))
                {
                    g.DrawLine(pen, b.Left, b.Bottom - 1, b.Right - 1, b.Bottom - 1);
                    g.DrawLine(pen, b.Right - 1, b.Top, b.Right - 1, b.Bottom - 1);
                }
        }

        /// <summary>Check cells are ticked for "True" (any case) or "1".</summary>
        private static bool IsTrue(string text) =>
            string.Equals(text?.Trim(), "True", StringComparison.OrdinalIgnoreCase) || text?.Trim() == "1";
        #endregion

        #region Mouse and keyboard
        private bool HitTest(Point p, out int row, out int col)
        {
            Measure();
            Rectangle area = DataArea();
            row = col = -1;
            if (p.X >= area.Right || p.Y >= area.Bottom) return false;
            col = Find(_x, _w, p.X, W0, _scrollX);
            row = Find(_y, _h, p.Y, H0, _scrollY);
            return row >= 0 && col >= 0;
        }

        private static int Find(int[] pos, int[] size, int v, int fixedSize, int offset)
        {
            if (v < fixedSize) return size.Length > 0 ? 0 : -1;
            v += offset;
            for (int i = 1; i < pos.Length; i++)
                if (size[i] > 0 && v >= pos[i] && v < pos[i] + size[i]) return i;
            return -1;
        }

        private bool Editable(int row, int col) => Enabled && !Locked && row > 0 && col > 0
            && row < _rows.Count && col < _cols.Count && !_rows[row].Locked && !_cols[col].Locked;

        private void Toggle(int row, int col)
        {
            if (Editable(row, col)) SetText(row, col, IsTrue(_rows[row].Cells[col].Text) ? "False" : "True", true);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left || !HitTest(e.Location, out int r, out int c) || r == 0) return;
            EndEdit(true);
            if (c == 0) c = Step(_w, 0, 1);
            if (r >= _rows.Count || c < 1 || c >= _cols.Count) return;
            if (MultiSelect && (ModifierKeys & Keys.Shift) != 0) { ExtendSelection(r, c); return; }
            bool wasActive = r == _activeRow && c == _activeCol;
            SelectRange(r, c, r, c);
            CellTypeEnum? type = _cols[c].Type;
            if (type == CellTypeEnum.Button) ButtonClick?.Invoke(this, new ButtonClickEventArgs());
            else if (type == CellTypeEnum.CheckBox) Toggle(r, c);
            else if (type == CellTypeEnum.ComboBox || wasActive) BeginEdit(null);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left && MultiSelect && _editor == null
                && HitTest(e.Location, out int r, out int c) && r > 0 && c > 0 && (r != _selRow2 || c != _selCol2))
                ExtendSelection(r, c);
        }

        private void ExtendSelection(int row, int col)
        {
            _selRow1 = Math.Min(_activeRow, row); _selRow2 = Math.Max(_activeRow, row);
            _selCol1 = Math.Min(_activeCol, col); _selCol2 = Math.Max(_activeCol, col);
            Changed(false);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Click?.Invoke(this, e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            DoubleClick?.Invoke(this, e);
            BeginEdit(null);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Enter: return true;
                default: return base.IsInputKey(keyData);
            }
        }

        /// <summary>The next visible index after from in direction delta (from itself if none).</summary>
        private static int Step(int[] size, int from, int delta)
        {
            for (int i = from + delta; i >= 1 && i < size.Length; i += delta)
                if (size[i] > 0) return i;
            return from;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Measure();
            int r = _activeRow, c = _activeCol;
            switch (e.KeyCode)
            {
                case Keys.Up: r = Step(_h, r, -1); break;
                case Keys.Down: r = Step(_h, r, 1); break;
                case Keys.Left: c = Step(_w, c, -1); break;
                case Keys.Right: c = Step(_w, c, 1); break;
                case Keys.F2: case Keys.Enter: BeginEdit(null); return;
                case Keys.Space:
                    if (c > 0 && c < _cols.Count && _cols[c].Type == CellTypeEnum.Button) ButtonClick?.Invoke(this, new ButtonClickEventArgs());
                    else if (c > 0 && c < _cols.Count && _cols[c].Type == CellTypeEnum.CheckBox) Toggle(r, c);
                    return;
                default: return;
            }
            e.Handled = true;
            if (r > 0 && c > 0) SelectRange(r, c, r, c);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            KeyPress?.Invoke(this, e);
            if (!e.Handled && !char.IsControl(e.KeyChar)) BeginEdit(e.KeyChar.ToString());
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            KeyUp?.Invoke(this, e);
        }
        #endregion

        #region Editing
        /// <summary>Opens the editor on the active cell: typed replaces the text, null keeps it.</summary>
        private void BeginEdit(string typed)
        {
            int r = _activeRow, c = _activeCol;
            if (_editor != null || !IsHandleCreated || !Editable(r, c)) return;
            CellTypeEnum? type = _cols[c].Type;
            if (type == CellTypeEnum.CheckBox || type == CellTypeEnum.Button) return;
            EnsureVisible(r, c);
            if (type == CellTypeEnum.ComboBox)
            {
                if (_comboEditor == null)
                {
                    _comboEditor = new WinComboBox { DropDownStyle = ComboBoxStyle.DropDown, Visible = false };
                    _comboEditor.SelectionChangeCommitted += (s, e) => EndEdit(true, Convert.ToString(_comboEditor.SelectedItem, CultureInfo.CurrentCulture));
                    Hook(_comboEditor);
                }
                _comboEditor.Items.Clear();
                foreach (string item in ComboBox(c).Items()) _comboEditor.Items.Add(item);
                _editor = _comboEditor;
            }
            else
            {
                if (_textEditor == null)
                {
                    _textEditor = new TextBox { BorderStyle = BorderStyle.FixedSingle, Visible = false };
                    Hook(_textEditor);
                }
                _editor = _textEditor;
            }
            _editRow = r;
            _editCol = c;
            _editor.Font = DefaultFont;
            _editor.Text = typed ?? _rows[r].Cells[c].Text;
            PlaceEditor();
            _editor.Visible = true;
            _editor.Focus();
            if (_editor is TextBox box) box.Select(box.TextLength, 0);
            else _comboEditor.Select(_comboEditor.Text.Length, 0);
        }

        private void Hook(Control editor)
        {
            editor.KeyPress += (s, e) => KeyPress?.Invoke(this, e);
            editor.KeyUp += (s, e) => KeyUp?.Invoke(this, e);
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape) return;
                e.SuppressKeyPress = true;
                EndEdit(e.KeyCode == Keys.Enter);
            };
            editor.LostFocus += (s, e) => EndEdit(true);
            Controls.Add(editor);
        }

        private void PlaceEditor()
        {
            if (_editor == null) return;
            Measure();
            if (_editRow >= _rows.Count || _editCol >= _cols.Count) return;
            Rectangle b = CellBounds(_editRow, _editCol);
            _editor.SetBounds(b.X, b.Y + Math.Max(0, (b.Height - _editor.Height) / 2), b.Width, b.Height);
        }

        /// <summary>Closes the editor; commit writes its text to the cell (raising CellChanging and CellChange).</summary>
        private void EndEdit(bool commit, string chosen = null)
        {
            Control editor = _editor;
            if (editor == null) return;
            _editor = null;
            string text = chosen ?? editor.Text;
            if (editor.ContainsFocus) Focus();
            editor.Visible = false;
            if (commit) SetText(_editRow, _editCol, text, true);
        }

        internal void DropDownCombo(int col)
        {
            if (_editor != null && _editor == _comboEditor && _editCol == col) _comboEditor.DroppedDown = true;
        }
        #endregion
    }
}
