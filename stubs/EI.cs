// Stand-in for the EI packets (EIInfo) and the Tuxedo client (EITuxedo), which cannot be had here.
// A packet holds one block of named columns (numbered from 1) and rows (numbered from 1).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EF;

namespace EI
{
    public class SysInfo
    {
        public const int RET_OK = 0;
    }

    public class EITuxedo
    {
        /// <summary>Calls a server service; the answer's sys_info says how it went.</summary>
        public static EIInfo CallService(string service, EIInfo input) => Server.Call(service, input);
    }

    public class EIInfo
    {
        public class eiinfo_sys
        {
            /// <summary>0 when the service ran, -1 for a duplicate key, another negative number for any other failure.</summary>
            public int sqlcode;
            public string msg = "";
            public int flag;
        }

        public class eiinfo_blk
        {
            internal readonly SortedDictionary<int, string> Names = new SortedDictionary<int, string>();
            internal readonly List<Dictionary<string, string>> Rows = new List<Dictionary<string, string>>();

            public int Row => Rows.Count;
            public int Col => Names.Count;

            /// <summary>The column names in order, from 0; the slots past the last column are empty.</summary>
            public string[] colname
            {
                get
                {
                    var names = new string[Math.Max(Col, 10)];
                    Names.Values.CopyTo(names, 0);
                    return names;
                }
            }

            internal Dictionary<string, string> At(int row)
            {
                while (Rows.Count < row) Rows.Add(new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
                return Rows[row - 1];
            }

            internal string Name(int col) => Names[col];

            internal void AddName(string name)
            {
                if (!Names.Values.Contains(name, StringComparer.OrdinalIgnoreCase)) Names[Names.Count == 0 ? 1 : Names.Keys.Max() + 1] = name;
            }
        }

        public eiinfo_sys sys_info { get; } = new eiinfo_sys();
        public eiinfo_blk[] blk_info { get; } = { new eiinfo_blk() };
        eiinfo_blk Block => blk_info[0];

        public eiinfo_sys GetSys() => sys_info;

        public void SetColName(int col, string name) => Block.Names[col] = name;
        public void SetColName(int block, int col, string name) => SetColName(col, name);

        public void SetColVal(int row, int col, string value) => Block.At(row)[Block.Name(col)] = value;
        public void SetColVal(int row, string name, string value)
        {
            Block.AddName(name);
            Block.At(row)[name] = value;
        }
        public void SetColVal(int block, int row, string name, string value) => SetColVal(row, name, value);

        public string GetColVal(int row, string name) => Block.At(row).TryGetValue(name, out string value) ? value ?? "" : "";
        public string GetColVal(int row, int col) => GetColVal(row, Block.Name(col));
        public string GetColVal(int block, int row, string name) => GetColVal(row, name);

        /// <summary>A value by 0-based row and column, null where none was set.</summary>
        public string this[int row, int col]
        {
            get => this[row, Block.Names.Values.ElementAt(col)];
            set => Block.At(row + 1)[Block.Names.Values.ElementAt(col)] = value;
        }

        public string this[int row, string name] => Block.At(row + 1).TryGetValue(name, out string value) ? value : null;

        /// <summary>Packs the grid's ticked rows, with every named column.</summary>
        public void SetBlockVal(EFGrid grid)
        {
            Block.Names.Clear();
            Block.Rows.Clear();
            for (int c = 1; c < grid.Cols.Count; c++)
                if (!string.IsNullOrEmpty(grid.Cols[c].Name)) Block.AddName(grid.Cols[c].Name);
            for (int r = 1; r < grid.Rows.Count; r++)
            {
                if (grid.Cols["check_option"] == null || !true.Equals(grid[r, "check_option"])) continue;
                Dictionary<string, string> row = Block.At(Block.Row + 1);
                foreach (string name in Block.Names.Values)
                    row[name] = grid[r, name]?.ToString();
            }
        }

        /// <summary>Shows the block's rows in the grid, by column name, none of them ticked.</summary>
        public void GetBlockVal(EFGrid grid)
        {
            grid.Rows.Count = 1;
            grid.Rows.Count = 1 + Block.Row;
            for (int r = 1; r <= Block.Row; r++)
                for (int c = 1; c < grid.Cols.Count; c++)
                {
                    string name = grid.Cols[c].Name;
                    if (string.Equals(name, "check_option", StringComparison.OrdinalIgnoreCase)) grid[r, c] = false;
                    else if (name != null && Block.Rows[r - 1].TryGetValue(name, out string value)) grid[r, c] = value;
                }
        }

        /// <summary>Lists the block's rows in the named columns below the rectangle; answers the picked row, or -1.</summary>
        public int GetDropDownChoice(Rectangle rectangle, int width, params object[] names)
        {
            string[] columns = names.OfType<string>().Where(n => Block.Names.Values.Contains(n, StringComparer.OrdinalIgnoreCase)).ToArray();
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            foreach (string column in columns) list.Columns.Add(column, width * 8);
            foreach (Dictionary<string, string> row in Block.Rows)
                list.Items.Add(new ListViewItem(columns.Select(c => row.TryGetValue(c, out string v) ? v : "").ToArray()));
            using (var choice = new Form { FormBorderStyle = FormBorderStyle.SizableToolWindow, StartPosition = FormStartPosition.Manual, ShowInTaskbar = false })
            {
                choice.Location = new Point(rectangle.Left, rectangle.Bottom);
                choice.Size = new Size(Math.Max(rectangle.Width, columns.Length * width * 8 + 30), Math.Min(300, 60 + Block.Row * 18));
                choice.Controls.Add(list);
                list.ItemActivate += (s, e) => choice.DialogResult = DialogResult.OK;
                list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) choice.DialogResult = DialogResult.Cancel; };
                if (list.Items.Count > 0) list.Items[0].Selected = true;
                return choice.ShowDialog() == DialogResult.OK && list.SelectedIndices.Count == 1 ? list.SelectedIndices[0] + 1 : -1;
            }
        }
    }
}
