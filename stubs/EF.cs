// Stand-in for the EF client framework (forms, F-key button bar, grid and entry controls), which cannot be
// had here: the members src/ calls, written from how the screens use them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace EF
{
    public enum ValueType { String, Char }

    public enum ArrangeMode { Horizontal, Vertical, None }

    /// <summary>The operations as BeforeEdit handlers read ef_args.buttonNow (the F-key number - 1).</summary>
    public enum OP { DO_INPUT_ON = 0, DO_CANCEL_ON = 1, DO_ZENGJIA_ON = 2, DO_MODIFY_ON = 3, DO_REMOVE_ON = 4 }

    public delegate void EFDropDownEventHandler(object sender, EventArgs e);

    public class EF_Args : EventArgs
    {
        /// <summary>Set by a DO handler to keep its operation open.</summary>
        public bool buttonStatusHold;
        /// <summary>The F-key number - 1 of the operation under way; 1 when none is.</summary>
        public int buttonNow = 1;
        /// <summary>The screen that is active, by name (FormIQFI05 is "IQFI05").</summary>
        public static string formENameNow;
        public static string common_parameter_1, common_parameter_2, common_parameter_3,
            common_parameter_4, common_parameter_5, common_parameter_6;
    }

    public class EFButtonBar
    {
        public delegate void EFDoFnEventHandler(object sender, EF_Args e);
    }

    /// <summary>A screen: the F-key bar on top, the message line at the bottom. A key with a PRE handler opens an
    /// operation (the other keys wait); pressing it again confirms (DO), Esc or 取消 cancels; DO keeps it open
    /// while the handler sets buttonStatusHold. A key without PRE runs DO at once. A DO that isn't held unticks
    /// the rows of the screen's grids.</summary>
    public class EFForm : Form
    {
        public delegate void EFFormEvent(object sender, EF_Args e);

        static readonly string[] Keys = { "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "FA", "FB", "FC" };
        static readonly Dictionary<string, string> Captions = new Dictionary<string, string>
            { { "F2", "F2 查询" }, { "F3", "F3 新增" }, { "F4", "F4 修改" }, { "F5", "F5 删除" }, { "FA", "F10" }, { "FB", "F11" }, { "FC", "F12" } };
        readonly Dictionary<string, EFButtonBar.EFDoFnEventHandler> handlers = new Dictionary<string, EFButtonBar.EFDoFnEventHandler>();
        readonly FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
        readonly Label messageLine = new Label { Dock = DockStyle.Bottom, Height = 22, BorderStyle = BorderStyle.Fixed3D, TextAlign = ContentAlignment.MiddleLeft };
        string open;

        public EFForm()
        {
            KeyPreview = true;
            Controls.Add(bar);
            Controls.Add(messageLine);
        }

        public EF_Args ef_args { get; } = new EF_Args();

        public string EFMsgInfo { get => messageLine.Text; set => messageLine.Text = value; }

        public event EFFormEvent EF_START_FORM_BY_EF;

        string ScreenName => Name.StartsWith("Form") ? Name.Substring(4) : Name;

        /// <summary>Opens the screen of that name in its own window.</summary>
        public void EFCallForm(string name)
        {
            EF_Args.formENameNow = ScreenName;
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("IQ.Form" + name)).FirstOrDefault(t => t != null);
            var form = (EFForm)Activator.CreateInstance(type);
            form.Show();
            form.EF_START_FORM_BY_EF?.Invoke(this, form.ef_args);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            EF_Args.formENameNow = ScreenName;
        }

        protected override void OnLoad(EventArgs e)
        {
            if (Text == "") Text = ScreenName;
            foreach (string key in Keys.Where(k => handlers.Keys.Any(h => h.EndsWith(k))))
                AddButton(key, Captions.TryGetValue(key, out string caption) ? caption : key, () => Press(key));
            AddButton("OK", "确定", () => Press(open));
            AddButton("Cancel", "取消", Cancel);
            UpdateBar();
            base.OnLoad(e);
        }

        void AddButton(string name, string text, Action click)
        {
            var button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += (s, e) => click();
            bar.Controls.Add(button);
        }

        void UpdateBar()
        {
            foreach (Control button in bar.Controls)
            {
                bool confirmOrCancel = button.Name == "OK" || button.Name == "Cancel";
                button.Enabled = open == null ? !confirmOrCancel : confirmOrCancel || button.Name == open;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            int n = e.KeyCode - System.Windows.Forms.Keys.F1 + 1;
            if (n >= 2 && n <= 12 && bar.Controls.ContainsKey(Keys[n - 2])) Press(Keys[n - 2]);
            else if (e.KeyCode == System.Windows.Forms.Keys.Escape && open != null) Cancel();
            else return;
            e.Handled = true;
        }

        void Press(string key)
        {
            if (key == null || open != null && key != open) return;
            FinishEditing(this);
            ef_args.buttonStatusHold = false;
            if (open == null)
            {
                ef_args.buttonNow = Array.IndexOf(Keys, key) + 1;
                if (handlers.ContainsKey("PRE" + key))
                {
                    open = key;
                    Raise("PRE", key);
                    UpdateBar();
                    return;
                }
            }
            Raise("DO", key);
            if (!ef_args.buttonStatusHold) Untick(this);
            if (open == null || !ef_args.buttonStatusHold) EndOperation();
        }

        void Cancel()
        {
            FinishEditing(this);
            Raise("CANCEL", open);
            EndOperation();
        }

        void EndOperation()
        {
            open = null;
            ef_args.buttonNow = 1;
            UpdateBar();
        }

        static void FinishEditing(Control control)
        {
            (control as C1FlexGrid)?.FinishEditing(false);
            foreach (Control child in control.Controls) FinishEditing(child);
        }

        static void Untick(Control control)
        {
            if (control is EFGrid grid && grid.Cols["check_option"] != null)
                for (int row = 1; row < grid.Rows.Count; row++) grid[row, "check_option"] = false;
            foreach (Control child in control.Controls) Untick(child);
        }

        void Raise(string step, string key)
        {
            if (handlers.TryGetValue(step + key, out var handler)) handler(this, ef_args);
        }

        void On(string name, EFButtonBar.EFDoFnEventHandler value) =>
            handlers[name] = (EFButtonBar.EFDoFnEventHandler)Delegate.Combine(handlers.TryGetValue(name, out var h) ? h : null, value);

        void Off(string name, EFButtonBar.EFDoFnEventHandler value) =>
            handlers[name] = (EFButtonBar.EFDoFnEventHandler)Delegate.Remove(handlers.TryGetValue(name, out var h) ? h : null, value);

        public event EFButtonBar.EFDoFnEventHandler EF_DO_F2 { add => On("DOF2", value); remove => Off("DOF2", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_PRE_DO_F3 { add => On("PREF3", value); remove => Off("PREF3", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_DO_F3 { add => On("DOF3", value); remove => Off("DOF3", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_CANCEL_DO_F3 { add => On("CANCELF3", value); remove => Off("CANCELF3", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_PRE_DO_F4 { add => On("PREF4", value); remove => Off("PREF4", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_DO_F4 { add => On("DOF4", value); remove => Off("DOF4", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_CANCEL_DO_F4 { add => On("CANCELF4", value); remove => Off("CANCELF4", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_PRE_DO_F5 { add => On("PREF5", value); remove => Off("PREF5", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_DO_F5 { add => On("DOF5", value); remove => Off("DOF5", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_CANCEL_DO_F5 { add => On("CANCELF5", value); remove => Off("CANCELF5", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_PRE_DO_F6 { add => On("PREF6", value); remove => Off("PREF6", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_DO_F6 { add => On("DOF6", value); remove => Off("DOF6", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_CANCEL_DO_F6 { add => On("CANCELF6", value); remove => Off("CANCELF6", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_DO_F7 { add => On("DOF7", value); remove => Off("DOF7", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_DO_F8 { add => On("DOF8", value); remove => Off("DOF8", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_PRE_DO_F9 { add => On("PREF9", value); remove => Off("PREF9", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_DO_F9 { add => On("DOF9", value); remove => Off("DOF9", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_CANCEL_DO_F9 { add => On("CANCELF9", value); remove => Off("CANCELF9", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_PRE_DO_FA { add => On("PREFA", value); remove => Off("PREFA", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_DO_FA { add => On("DOFA", value); remove => Off("DOFA", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_CANCEL_DO_FA { add => On("CANCELFA", value); remove => Off("CANCELFA", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_PRE_DO_FB { add => On("PREFB", value); remove => Off("PREFB", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_DO_FB { add => On("DOFB", value); remove => Off("DOFB", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_CANCEL_DO_FB { add => On("CANCELFB", value); remove => Off("CANCELFB", value); }
        public event EFButtonBar.EFDoFnEventHandler EF_DO_FC { add => On("DOFC", value); remove => Off("DOFC", value); }
    }

    /// <summary>The grid of a screen: column check_option ticks a row; EFUserRows is the last data row.</summary>
    public class EFGrid : C1FlexGrid
    {
        public EFGrid(IContainer container) { container?.Add(this); }

        public bool EFAllowMenu { get; set; }
        public bool EFAllowMenuChoice { get; set; }
        public bool EFAllowMenuChoiceAll { get; set; }
        public bool EFAllowMenuNew { get; set; }
        public bool EFAllowMenuSaveAs { get; set; }
        public int EFCols { get; set; }
        public int EFRows { get; set; }
        public int EFUserCols { get; set; }

        public int EFUserRows { get => Rows.Count - 1; set => Rows.Count = value + 1; }

        /// <summary>The number of ticked rows.</summary>
        public int EFChoiceCount
        {
            get => Cols["check_option"] == null ? 0 : Enumerable.Range(1, Rows.Count - 1).Count(r => true.Equals(this[r, "check_option"]));
            set { }
        }

        public string GetDataDisplay(int row, int col) => DisplayText(row, col);

        public string GetDataDisplay(int row, string col) => DisplayText(row, Cols[col].Index);
    }

    /// <summary>A caption (EFCname) and an entry box (EFEnterText, at most EFLen characters), side by side, or the
    /// caption above where EFArrange is Vertical and the control is tall enough.</summary>
    public class EFLabelText : UserControl
    {
        readonly Label label = new Label { AutoSize = true };
        readonly TextBox box = new TextBox();
        ArrangeMode arrange;

        public EFLabelText()
        {
            Controls.Add(label);
            Controls.Add(box);
        }

        public ArrangeMode EFArrange { get => arrange; set { arrange = value; PerformLayout(); } }
        public string EFCname { get => label.Text; set { label.Text = value; PerformLayout(); } }
        public string EFEname { get; set; }
        public string EFEnterText { get => box.Text; set => box.Text = value; }
        public string EFLeaveExpression { get; set; }
        public int EFLen { get => box.MaxLength; set => box.MaxLength = value; }
        public ValueType EFType { get; set; }
        public bool EFUpperCase { get; set; }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (arrange == ArrangeMode.Vertical && Height >= label.Height + box.PreferredHeight)
            {
                label.Location = new Point(0, 0);
                box.Bounds = new Rectangle(0, label.Height, Width, Math.Max(box.Height, Height - label.Height));
            }
            else
            {
                int left = label.PreferredWidth + 4;
                label.Location = new Point(0, (Height - label.Height) / 2);
                box.Bounds = new Rectangle(left, 0, Math.Max(20, Width - left), Height);
            }
        }
    }

    public class EFGroupBox : GroupBox
    {
        public EFGroupBox(IContainer container) { container?.Add(this); }
    }

    /// <summary>A combo box; where a screen handles EFDropDownEvent, opening it raises the event instead of the list.</summary>
    public class EFComboBox : ComboBox
    {
        public EFComboBox(IContainer container) { container?.Add(this); }

        public string EFCname { get; set; }
        public bool EFDropDown { get; set; }
        public event EFDropDownEventHandler EFDropDownEvent;

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            if (EFDropDownEvent == null) return;
            DroppedDown = false;
            EFDropDownEvent(this, e);
        }
    }

    public class EFLabel : Label { }

    public class EFTextBox : TextBox { }

    public class EFTabControl : TabControl
    {
        public EFTabControl(IContainer container) { container?.Add(this); }
    }

    public class EFDateTimePicker : DateTimePicker { }

    public class EFFunction
    {
        /// <summary>A grid cell's rectangle on the screen.</summary>
        public static Rectangle EFGetRectangle(EFGrid grid, int row, int col) => grid.CellScreenRect(row, col);

        /// <summary>A combo box's rectangle on the screen.</summary>
        public static Rectangle EFGetRectangle(EFComboBox comboBox) => comboBox.RectangleToScreen(comboBox.ClientRectangle);
    }
}
