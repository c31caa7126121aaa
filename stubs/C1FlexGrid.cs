// Stand-in for ComponentOne's grid C1.Win.C1FlexGrid, which cannot be had here: a small owner-drawn grid
// with the members src/ calls. Row 0 is the fixed header row (it holds the captions), column 0 the fixed
// row-header column. ColumnInfo lists the columns from column 1 on: "name,caption[,bool|combolist];..."
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public enum DrawModeEnum { Normal, OwnerDraw }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col) { Row = row; Col = col; }
        public int Row { get; }
        public int Col { get; }
        public bool Cancel { get; set; }
    }

    public class RowCol
    {
        public bool AllowEditing { get; set; } = true;
        public object UserData { get; set; }
        public string ComboList { get; set; }
    }

    public class Row : RowCol
    {
        internal readonly Dictionary<Column, object> Cells = new Dictionary<Column, object>();
    }

    public class Column : RowCol
    {
        internal C1FlexGrid Grid;
        internal bool IsCheck;
        internal int Width = 90;
        public string Name { get; set; }
        public IDictionary DataMap { get; set; }
        public int Index => Grid.Cols.IndexOf(this);
        public string Caption
        {
            get => Convert.ToString(Grid[0, Index]);
            set => Grid[0, Index] = value;
        }
    }

    public class RowCollection
    {
        readonly C1FlexGrid grid;
        internal readonly List<Row> List = new List<Row> { new Row() };
        internal RowCollection(C1FlexGrid grid) { this.grid = grid; }
        public int DefaultSize { get; set; } = 20;
        public Row this[int index] => List[index];
        public int Count
        {
            get => List.Count;
            set
            {
                while (List.Count < value) List.Add(new Row());
                if (value >= 1 && List.Count > value) List.RemoveRange(value, List.Count - value);
                grid.Changed();
            }
        }
        public Row Add() { Count = Count + 1; return List[List.Count - 1]; }
        public void Remove(int index) { List.RemoveAt(index); grid.Changed(); }
    }

    public class ColumnCollection
    {
        readonly C1FlexGrid grid;
        internal readonly List<Column> List = new List<Column>();
        internal ColumnCollection(C1FlexGrid grid) { this.grid = grid; List.Add(new Column { Grid = grid, Width = 24 }); }
        public Column this[int index] => List[index];
        public Column this[string name] => List.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        public int IndexOf(Column col) => List.IndexOf(col);
        public int Count
        {
            get => List.Count;
            set
            {
                while (List.Count < value) List.Add(new Column { Grid = grid });
                if (value >= 1 && List.Count > value) List.RemoveRange(value, List.Count - value);
                grid.Changed();
            }
        }
        internal Column Add(string name, string caption, string kind)
        {
            var col = new Column { Grid = grid, Name = name, IsCheck = kind == "bool", ComboList = kind == "bool" ? null : kind };
            List.Add(col);
            col.Caption = caption;
            return col;
        }
    }

    public class C1FlexGrid : Control, ISupportInitialize
    {
        readonly VScrollBar vbar = new VScrollBar { Dock = DockStyle.Right };
        readonly HScrollBar hbar = new HScrollBar { Dock = DockStyle.Bottom };
        TextBox editor;
        int row = 1, col = 1, editRow, editCol;
        const int ButtonWidth = 18;

        public C1FlexGrid()
        {
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
            Controls.Add(vbar);
            Controls.Add(hbar);
            vbar.ValueChanged += (s, e) => Invalidate();
            hbar.ValueChanged += (s, e) => Invalidate();
        }

        public RowCollection Rows { get; }
        public ColumnCollection Cols { get; }
        public bool AllowEditing { get; set; } = true;
        /// <summary>
        /// The mode is only stored: painting is the same in either mode, and no OwnerDrawCell event
        /// exists here, whereas C1FlexGrid raises OwnerDrawCell for each cell in OwnerDraw mode.
        /// </summary>
        public DrawModeEnum DrawMode { get; set; }
        public bool ShowCursor { get; set; }
        public event RowColEventHandler BeforeEdit;
        public event RowColEventHandler CellButtonClick;

        public string ColumnInfo
        {
            set
            {
                Cols.Count = 1;
                foreach (string spec in value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] f = spec.Trim().Split(',');
                    Cols.Add(f[0], f.Length > 1 ? f[1] : f[0], f.Length > 2 ? f[2] : null);
                }
                Changed();
            }
        }

        /// <summary>The cursor row: the last data row at most, 0 when there is none.</summary>
        public int Row => Math.Min(Math.Max(row, 1), Rows.Count - 1);

        public Control Editor => editor;

        public object this[int r, int c]
        {
            get { Rows[r].Cells.TryGetValue(Cols[c], out object v); return v; }
            set { Rows[r].Cells[Cols[c]] = value; Invalidate(); }
        }

        public object this[int r, string name]
        {
            get => this[r, Cols[name].Index];
            set => this[r, Cols[name].Index] = value;
        }

        /// <summary>
        /// Always returns true and stores the value as given; C1FlexGrid's SetData converts the
        /// value to the column's DataType and returns false when it cannot.
        /// </summary>
        public bool SetData(int r, string name, object value) { this[r, name] = value; return true; }

        /// <summary>A cell's text as shown: through the column's DataMap where it has one.</summary>
        internal string DisplayText(int r, int c)
        {
            object v = this[r, c];
            IDictionary map = Cols[c].DataMap;
            // DataMap here only changes the text shown (never in header row 0), and editing such a
            // cell types into a plain text box, whereas C1FlexGrid edits a DataMap column through
            // a drop-down of the map's values.
            if (r > 0 && v != null && map != null && map.Contains(v)) v = map[v];
            return Convert.ToString(v) ?? "";
        }

        public void Select(int r, int c, bool show)
        {
            row = r;
            col = c;
            if (show && r > 0) vbar.Value = Math.Min(Math.Max(r - 1, vbar.Minimum), vbar.Maximum);
            Changed();
        }

        public void AutoSizeCols()
        {
            using (Graphics g = CreateGraphics())
                for (int c = 1; c < Cols.Count; c++)
                {
                    int w = 30;
                    for (int r = 0; r < Rows.Count; r++)
                        w = Math.Max(w, (int)g.MeasureString(DisplayText(r, c), Font).Width + 8);
                    Cols[c].Width = w + (string.IsNullOrEmpty(Cols[c].ComboList) ? 0 : ButtonWidth);
                }
            Changed();
        }

        public void BeginInit() { }
        public void EndInit() { Changed(); }

        /// <summary>Ends the in-place editing; cancel drops what was typed.</summary>
        public void FinishEditing(bool cancel)
        {
            if (editor == null) return;
            TextBox box = editor;
            editor = null;
            if (!cancel && editRow < Rows.Count && editCol < Cols.Count) this[editRow, editCol] = box.Text;
            Controls.Remove(box);
            box.Dispose();
            Focus();
        }

        internal void Changed()
        {
            int rowHeight = Rows.DefaultSize;
            int visible = Math.Max(1, (ClientSize.Height - hbar.Height) / rowHeight - 1);
            vbar.Maximum = Math.Max(0, Rows.Count - 2);
            vbar.LargeChange = visible;
            int width = 0;
            foreach (Column c in Cols.List) width += c.Width;
            hbar.Maximum = Math.Max(0, width);
            hbar.LargeChange = Math.Max(1, ClientSize.Width - vbar.Width);
            Invalidate();
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); Changed(); }

        Rectangle CellRect(int r, int c)
        {
            int h = Rows.DefaultSize;
            int y = r == 0 ? 0 : (r - vbar.Value) * h;
            int x = 0;
            for (int i = 0; i < c; i++) x += Cols[i].Width;
            if (c > 0) x -= hbar.Value;
            return new Rectangle(x, y, Cols[c].Width, h);
        }

        /// <summary>The cell's rectangle in screen coordinates.</summary>
        internal Rectangle CellScreenRect(int r, int c) => RectangleToScreen(CellRect(r, c));

        bool HitTest(Point p, out int r, out int c)
        {
            r = c = -1;
            for (int i = 0; i < Cols.Count; i++)
                if (CellRect(0, i).Left <= p.X && p.X < CellRect(0, i).Right && (i == 0 || p.X >= Cols[0].Width)) c = i;
            int h = Rows.DefaultSize;
            r = p.Y < h ? 0 : p.Y / h + vbar.Value;
            return c >= 0 && r < Rows.Count;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int h = Rows.DefaultSize;
            var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
            for (int r = 0; r < Rows.Count; r++)
            {
                if (r > 0 && r <= vbar.Value) continue;
                if (CellRect(r, 0).Top > ClientSize.Height) break;
                for (int pass = 1; pass >= 0; pass--)
                    for (int c = pass; c < (pass == 0 ? 1 : Cols.Count); c++)
                    {
                        Rectangle rc = CellRect(r, c);
                        bool fixedCell = r == 0 || c == 0;
                        // ShowCursor here tints the current cell, and when it is false nothing
                        // marks the cursor at all; in C1FlexGrid it draws a record selector in the
                        // fixed column while the selection is highlighted either way.
                        bool cursor = ShowCursor && r == Row && c == col && !fixedCell;
                        g.FillRectangle(fixedCell ? SystemBrushes.Control : cursor ? SystemBrushes.Info : SystemBrushes.Window, rc);
                        g.DrawRectangle(SystemPens.ControlDark, rc);
                        if (Cols[c].IsCheck && r > 0)
                            ControlPaint.DrawCheckBox(g, rc.X + rc.Width / 2 - 6, rc.Y + h / 2 - 6, 13, 13, true.Equals(this[r, c]) ? ButtonState.Checked : ButtonState.Normal);
                        else
                            g.DrawString(DisplayText(r, c), Font, SystemBrushes.ControlText, new RectangleF(rc.X + 2, rc.Y, rc.Width - 4, rc.Height), format);
                        if (cursor && !string.IsNullOrEmpty(Cols[c].ComboList))
                        {
                            var button = new Rectangle(rc.Right - ButtonWidth, rc.Y, ButtonWidth, rc.Height);
                            ControlPaint.DrawButton(g, button, ButtonState.Normal);
                            g.DrawString("...", Font, SystemBrushes.ControlText, button.X + 1, button.Y + 2);
                        }
                    }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            FinishEditing(false);
            if (!HitTest(e.Location, out int r, out int c) || r == 0 || c == 0) return;
            bool again = r == Row && c == col;
            row = r;
            col = c;
            Invalidate();
            Rectangle rc = CellRect(r, c);
            // Any non-empty ComboList gets an ellipsis button that raises CellButtonClick, and the
            // list itself is never opened; C1FlexGrid shows that button only for "..." and turns a
            // "|"-separated list into a drop-down of those items.
            if (!string.IsNullOrEmpty(Cols[c].ComboList) && e.X >= rc.Right - ButtonWidth)
            {
                if (CanEdit(r, c)) CellButtonClick?.Invoke(this, new RowColEventArgs(r, c));
            }
            else if (Cols[c].IsCheck || again || e.Clicks > 1)
                StartEdit(r, c, null);
        }

        protected override bool IsInputKey(Keys keyData) =>
            (keyData & Keys.KeyCode) >= Keys.Left && (keyData & Keys.KeyCode) <= Keys.Down || base.IsInputKey(keyData);

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (Rows.Count < 2) return;
            int r = Row, c = col;
            switch (e.KeyCode)
            {
                case Keys.Up: r = Math.Max(1, r - 1); break;
                case Keys.Down: r = Math.Min(Rows.Count - 1, r + 1); break;
                case Keys.Left: c = Math.Max(1, c - 1); break;
                case Keys.Right: c = Math.Min(Cols.Count - 1, c + 1); break;
                case Keys.Enter: StartEdit(r, c, null); return;
                default: return;
            }
            Select(r, c, true);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (Rows.Count > 1 && !char.IsControl(e.KeyChar)) StartEdit(Row, col, e.KeyChar.ToString());
        }

        bool CanEdit(int r, int c)
        {
            if (!AllowEditing || !Cols[c].AllowEditing) return false;
            var args = new RowColEventArgs(r, c);
            BeforeEdit?.Invoke(this, args);
            return !args.Cancel;
        }

        void StartEdit(int r, int c, string typed)
        {
            if (!CanEdit(r, c)) return;
            if (Cols[c].IsCheck)
            {
                this[r, c] = !true.Equals(this[r, c]);
                return;
            }
            editRow = r;
            editCol = c;
            Rectangle rc = CellRect(r, c);
            if (!string.IsNullOrEmpty(Cols[c].ComboList)) rc.Width -= ButtonWidth;
            editor = new TextBox { Bounds = rc, BorderStyle = BorderStyle.None, Text = typed ?? Convert.ToString(this[r, c]) };
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) FinishEditing(false);
                if (e.KeyCode == Keys.Escape) FinishEditing(true);
            };
            editor.Leave += (s, e) => FinishEditing(false);
            Controls.Add(editor);
            editor.Focus();
            editor.SelectionStart = editor.Text.Length;
        }
    }
}
