/*
 * Drives screens IQMF01 to IQMF06 through the shared Kit helpers. Each test seeds tables with SQL,
 * opens a screen and presses its function keys, then checks the message line, the grid contents
 * and the table rows left behind. Masters fills the code tables that the pickers and the F6 jobs
 * read from. Days adds rows dated Today and Old to the daily tables, so the same seed serves both
 * the query-by-date checks and the rule that only this month's rows may be modified. The local
 * helpers find a grid row by value, switch tabs, call protected handlers by reflection and type
 * into a cell the way a user does.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EF;
using Xunit;
using static IQ.Tests.Kit;

namespace IQ.Tests
{
    /// <summary>Screens IQMF01-06 (daily figures and the code tables they pick from) and the rules their jobs rest on.</summary>
    public class IQMF01To06Tests
    {
        /// <summary>
        /// A yyyyMMdd date that the tests treat as outside the current month, so F4 and FA on its
        /// rows must be refused.
        /// </summary>
        const string Old = "20250105";
        /// <summary>
        /// Two codes go into each picker table. tiqmf25 gets three indicators, and E01 and E03
        /// belong to factory F1, which is why F6 on IQMF02 with F1 picked yields exactly two rows.
        /// </summary>
        static readonly string Masters =
            "insert into tiqmf28 values ('T01', '余热发电'), ('T02', '煤气发电');" +
            "insert into tiqmf29 values ('H01', '一号转炉'), ('H02', '二号转炉');" +
            "insert into tiqmf25 (economic_indi, eco_indi_name, eco_indi_unit, factory_code, factory_name) values " +
            "('E01', '钢铁料消耗', 'kg/t', 'F1', '炼钢厂'), ('E02', '利用系数', 't/m3d', 'F2', '炼铁厂'), ('E03', '日历作业率', '%', 'F1', '炼钢厂');" +
            "insert into tiqmf04 values ('K01', '铁矿石'), ('K02', '焦炭');" +
            "insert into tiqmf05 values ('P01', '峰电'), ('P02', '谷电');" +
            "insert into tiqmf06 values ('W01', '钢坯外运'), ('W02', '钢材发运');";
        /// <summary>
        /// Today's rows go into every daily table, and tiqmf01, tiqmf19, tiqmf02 and tiqmf03 also
        /// get an Old row. A query by Today therefore returns one row per table, and a query by Old
        /// returns one row in the first four tables.
        /// </summary>
        static readonly string Days = Masters +
            $"insert into tiqmf01 (stat_data, tc_item, item_code, day_output) values ('{Today}', '余热发电', 'T01', '11'), ('{Old}', '煤气发电', 'T02', '5');" +
            $"insert into tiqmf19 values ('{Today}', '一号转炉', 'H01', '95'), ('{Old}', '二号转炉', 'H02', '90');" +
            $"insert into tiqmf02 (stat_date, eco_indi_name, economic_indi, eco_indi_unit, day_value) values ('{Today}', '炼钢厂钢铁料消耗', 'E01', 'kg/t', '1085'), ('{Old}', '炼铁厂利用系数', 'E02', 't/m3d', '2.4');" +
            $"insert into tiqmf03 values ('{Today}', '铁矿石', 'K01', '1200'), ('{Old}', '焦炭', 'K02', '800');" +
            $"insert into tiqmf20 values ('{Today}', '峰电', 'P01', '0.62');" +
            $"insert into tiqmf21 values ('{Today}', '钢坯外运', 'W01', '3000');";

        /// <summary>
        /// Gives the 1-based grid row whose column holds the value, since the tests index Column's
        /// values from grid row 1. A value that is absent gives 0, because IndexOf returns -1.
        /// </summary>
        static int Row(EFGrid grid, string col, string value) => Array.IndexOf(Column(grid, col), value) + 1;
        /// <summary>
        /// On IQMF03 the selected tab decides which grid and table F2 to F5 act on.
        /// </summary>
        static void Tab(Form form, int index) => Find<TabControl>(form, "efTabControl1").SelectedIndex = index;

        /// <summary>Runs a control's handler of a user's key or click, as Windows does.</summary>
        static void Call(Control control, string method, EventArgs args, Type type = null) =>
            (type ?? typeof(Control)).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });

        /// <summary>Types into a cell as a user does (cursor there, a key, Enter; a key ticks a check box); false if the grid
        /// refused to edit it.</summary>
        static bool Edit(EFGrid grid, int row, string col, string text)
        {
            // The value is kept so that a key which changes the cell without opening an editor,
            // such as one that ticks a check box, still counts as an edit.
            object before = grid[row, col];
            // The cursor must sit on the target cell, or the key press below edits whatever cell
            // is current.
            grid.Select(row, grid.Cols[col].Index, false);
            // Only the first character is sent as the key that starts editing. The full text is
            // put into the editor afterwards.
            Call(grid, "OnKeyPress", new KeyPressEventArgs(text[0]));
            // No editor opened, so the edit succeeded only if the key itself changed the value. A
            // read-only column is left unchanged and yields false.
            if (grid.Editor == null) return !Equals(before, grid[row, col]);
            // This overwrites whatever the first key put in, so the cell ends up holding exactly
            // the given text.
            grid.Editor.Text = text;
            // Commits the editor's text into the cell and closes the editor.
            grid.FinishEditing(false);
            return true;
        }

        /// <summary>Asserts that the key opened the screen of that name.</summary>
        static void OpensScreen(EFForm form, string key, string screen)
        {
            Press(form, key);
            // The match is any visible open form whose type name is "Form" plus the screen code,
            // so an earlier hidden instance does not count.
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "Form" + screen && f.Visible);
        }

        // IQMF01: power output (efGrid1: F2-F5) and hot-metal charging (efGrid2: F8-FB)

        [Fact]
        public void MF01_F2QueriesThePowerOutputOfTheDayTyped() => Ui(() =>
        {
            // Days dates only one power row Old, so the later query shows exactly that row.
            Sql(Days);
            EFForm form = Open("IQMF01");
            // With no date typed, F2 shows the format prompt in a message box and runs no query.
            Press(form, "F2");
            Assert.Equal(new[] { "请输入查询条件!格式如 20060908" }, Boxes);
            Type(form, "efLabelText1", Old);
            Press(form, "F2");
            // F2 fills efGrid1 only and leaves the hot-charging grid empty.
            Assert.Equal(new[] { "煤气发电" }, Column(Grid(form), "tc_item"));
            Assert.Equal(0, Grid(form, "efGrid2").EFUserRows);
            // A valid date with no rows gives the empty-result message on the message line instead
            // of a box.
            Type(form, "efLabelText1", "20200101");
            Press(form, "F2");
            Assert.Equal("查询成功,没有查询到记录！", form.EFMsgInfo);
        });

        [Fact]
        public void MF01_F3AddsAPowerItemPickedFromIQMF28AndRefusesEmptyShortOrDuplicate() => Ui(() =>
        {
            // Today already has T01, so adding T01 again must hit the unique key while T02 goes
            // through.
            Sql(Days);
            EFForm form = Open("IQMF01");
            var grid = Grid(form);
            // The first F3 opens a new row with today's date filled in. The next F3 validates and
            // saves it.
            Press(form, "F3");
            Assert.Equal(Today, grid[1, "stat_data"]);
            Press(form, "F3");
            // The item is checked before the date and before uniqueness.
            Assert.Equal("发电项目不能为空", form.EFMsgInfo);

            // Picks the first code. The cell button then copies both the name and the code from
            // tiqmf28 into the row.
            Pick(1);
            ClickCellButton(grid, 1, "item_code");
            Assert.Equal(new[] { "余热发电", "T01" }, new[] { grid.GetDataDisplay(1, "tc_item"), grid.GetDataDisplay(1, "item_code") });
            Press(form, "F3");
            // T01 on Today already exists, so the save is refused before the date length is looked
            // at again.
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            // A seven-digit date is refused with the length message, once the row is otherwise
            // valid.
            grid[1, "stat_data"] = "2026121";
            Press(form, "F3");
            Assert.Equal("统计日期应为八位！", form.EFMsgInfo);

            grid[1, "stat_data"] = Today;
            // The tc_item button and the item_code button both pick from the same list; here it
            // picks T02.
            Pick(2);
            ClickCellButton(grid, 1, "tc_item");
            grid[1, "day_output"] = "7";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // Today's T01 row is untouched and the new T02 row carries the typed output.
            Assert.Equal(new[] { "余热发电 T01 11", "煤气发电 T02 7" }, Sql($"select concat_ws(' ', tc_item, item_code, day_output) from tiqmf01 where stat_data = '{Today}' order by item_code"));
            // After a save the grid shows both of today's rows and leaves edit mode.
            Assert.Equal(2, grid.EFUserRows);
            Assert.False(grid.AllowEditing);
        });

        [Fact]
        public void MF01_F4ModifiesRowsOfThisMonthOnlyAndClosesTheGrid() => Ui(() =>
        {
            Sql(Days);
            // The grid opens on the Old row, which is outside the current month.
            EFForm form = Query("IQMF01", Old);
            var grid = Grid(form);
            // The first F4 enters modify mode. The second, with nothing ticked, stops at the
            // select-first message.
            Press(form, "F4");
            Press(form, "F4");
            Assert.Equal("操作前请先选择记录！", form.EFMsgInfo);
            grid[1, "check_option"] = true;
            Press(form, "F4");
            // The month check raises a message box and writes nothing. Cancel then leaves modify
            // mode with its own message.
            Assert.Equal(new[] { "只能修改当月数据！" }, Boxes);
            Press(form, "Cancel");
            Assert.Equal("取消了修改", form.EFMsgInfo);

            // Re-querying Today switches to a row that the month rule allows.
            Type(form, "efLabelText1", Today);
            Press(form, "F2");
            Press(form, "F4");
            grid[1, "check_option"] = true;
            grid[1, "day_output"] = "12";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            // Ordered newest first, so the updated Today row comes before the untouched Old row
            // with 5.
            Assert.Equal(new[] { "12", "5" }, Sql("select day_output from tiqmf01 order by stat_data desc"));
            Assert.False(grid.AllowEditing);
        });

        [Fact]
        public void MF01_F5DeletesTheTickedPowerRows() => Ui(() =>
        {
            // A second 煤气发电 row today means the grid's order is not fixed, so Row locates the 余热发电
            // row by its name.
            Sql(Days + $"insert into tiqmf01 (stat_data, tc_item) values ('{Today}', '煤气发电');");
            EFForm form = Query("IQMF01", Today);
            var grid = Grid(form);
            // Cancel after entering delete mode reports the cancellation and deletes nothing.
            Press(form, "F5");
            Press(form, "Cancel");
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);
            Press(form, "F5");
            // Only the ticked row is deleted; the two 煤气发电 rows, today's and Old's, remain.
            grid[Row(grid, "tc_item", "余热发电"), "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "煤气发电", "煤气发电" }, Sql("select tc_item from tiqmf01"));
            Assert.False(grid.AllowEditing);
        });

        [Fact]
        public void MF01_F8QueriesTheHotChargingOfTheDayTyped() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Open("IQMF01");
            // F8 shares the date field with F2 and shows the same prompt when it is empty.
            Press(form, "F8");
            Assert.Equal(new[] { "请输入查询条件!格式如 20060908" }, Boxes);
            Type(form, "efLabelText1", Today);
            Press(form, "F8");
            Assert.Equal(new[] { "一号转炉" }, Column(Grid(form, "efGrid2"), "iron_hot_charge_item"));
            // F8 fills only efGrid2, so the power grid stays empty.
            Assert.Equal(0, Grid(form).EFUserRows);
        });

        [Fact]
        public void MF01_F9AddsAHotChargeItemPickedFromIQMF29KeyedByDayAndItem() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Open("IQMF01");
            var grid = Grid(form, "efGrid2");
            // F9 prefills today's date in efGrid2, the same way F3 does in efGrid1.
            Press(form, "F9");
            Assert.Equal(Today, grid[1, "stat_data"]);
            Press(form, "F9");
            Assert.Equal("铁水热装项目不能为空", form.EFMsgInfo);
            Pick(1);
            ClickCellButton(grid, 1, "iron_hot_charge_item");
            // H01 is already stored for today, and the message names date plus item as the
            // composite key.
            Press(form, "F9");
            Assert.Equal("新增失败！违反唯一性原则！统计日期，铁水热装项目为联合主键！", form.EFMsgInfo);
            // Repicking through the item_code button swaps the row to H02, which is free for
            // today.
            Pick(2);
            ClickCellButton(grid, 1, "item_code");
            grid[1, "charge_qty"] = "88";
            Press(form, "F9");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "H01 95", "H02 88" }, Sql($"select concat_ws(' ', item_code, charge_qty) from tiqmf19 where stat_data = '{Today}' order by item_code"));
            // A successful save makes FA usable again.
            Assert.True(Enabled(form, "FA"));
        });

        [Fact]
        public void MF01_FAModifiesHotChargingOfThisMonthOnly() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Open("IQMF01");
            var grid = Grid(form, "efGrid2");
            Type(form, "efLabelText1", Old);
            Press(form, "F8");
            // The first FA enters modify mode on the Old row. Ticking it and pressing FA again
            // hits the month check.
            Press(form, "FA");
            grid[1, "check_option"] = true;
            Press(form, "FA");
            Assert.Equal(new[] { "只能修改当月数据！" }, Boxes);
            Press(form, "Cancel");

            Type(form, "efLabelText1", Today);
            Press(form, "F8");
            Press(form, "FA");
            grid[1, "check_option"] = true;
            grid[1, "charge_qty"] = "97";
            Press(form, "FA");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            // Newest first: today's row now shows 97 and the Old row keeps 90.
            Assert.Equal(new[] { "97", "90" }, Sql("select charge_qty from tiqmf19 order by stat_data desc"));
            Assert.False(grid.AllowEditing);
        });

        [Fact]
        public void MF01_FBDeletesTheTickedHotChargingRows() => Ui(() =>
        {
            // A second today row named 二号转炉 gives the delete a row to leave behind.
            Sql(Days + $"insert into tiqmf19 (stat_data, iron_hot_charge_item) values ('{Today}', '二号转炉');");
            EFForm form = Open("IQMF01");
            var grid = Grid(form, "efGrid2");
            Type(form, "efLabelText1", Today);
            Press(form, "F8");
            // The first FB enters delete mode. The second, with nothing ticked, only asks for a
            // selection.
            Press(form, "FB");
            Press(form, "FB");
            Assert.Equal("操作前请先选择记录！", form.EFMsgInfo);
            grid[Row(grid, "iron_hot_charge_item", "一号转炉"), "check_option"] = true;
            Press(form, "FB");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            // The Old row and the extra today row, both named 二号转炉, are all that remain.
            Assert.Equal(new[] { "二号转炉", "二号转炉" }, Sql("select iron_hot_charge_item from tiqmf19"));
        });

        [Fact]
        public void MF01_F6AndFCOpenTheCodeScreens() => Ui(() =>
        {
            EFForm form = Open("IQMF01");
            // F6 and FC open the code screens for the power items and the hot-charging items.
            OpensScreen(form, "F6", "IQMF28");
            OpensScreen(form, "FC", "IQMF29");
        });

        // IQMF02: daily technical-economic indicators

        [Fact]
        public void MF02_F2QueriesTheIndicatorsOfTheDayTyped() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Open("IQMF02");
            Press(form, "F2");
            // IQMF02 prompts for the date in the same format as IQMF01.
            Assert.Equal(new[] { "请输入查询条件!格式如 20060908" }, Boxes);
            Type(form, "efLabelText1", Today);
            Press(form, "F2");
            // The stored name carries a factory prefix, so the grid shows the full name from
            // tiqmf02.
            Assert.Equal(new[] { "炼钢厂钢铁料消耗" }, Column(Grid(form), "eco_indi_name"));
        });

        [Fact]
        public void MF02_F3AddsAnIndicatorPickedFromIQMF25() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Open("IQMF02");
            var grid = Grid(form);
            Press(form, "F3");
            // With the name empty, the second F3 stops at the indicator-name message.
            Press(form, "F3");
            Assert.Equal("技术经济指标名称不能为空", form.EFMsgInfo);
            // Picking through the unit cell's button fills name, code and unit together from
            // tiqmf25's second row. The name shown is the bare tiqmf25 name, without the factory
            // prefix.
            Pick(2);
            ClickCellButton(grid, 1, "eco_indi_unit");
            Assert.Equal(new[] { "利用系数", "E02", "t/m3d" }, new[] { "eco_indi_name", "economic_indi", "eco_indi_unit" }.Select(c => grid.GetDataDisplay(1, c)));
            // day_value stays editable in add mode, so Edit goes through the editor and returns
            // true.
            Assert.True(Edit(grid, 1, "day_value", "2.5"));
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // The new row is found by its bare name, which is the form F3 stores.
            Assert.Equal(new[] { "E02 2.5" }, Sql($"select concat_ws(' ', economic_indi, day_value) from tiqmf02 where eco_indi_name = '利用系数'"));
        });

        [Fact]
        public void MF02_F4ModifiesValuesOfThisMonthButNotTheIndicator() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Query("IQMF02", Old);
            var grid = Grid(form);
            // Modify mode on the Old row; the month check below must refuse it.
            Press(form, "F4");
            grid[1, "check_option"] = true;
            Press(form, "F4");
            Assert.Equal(new[] { "只能修改当月数据！" }, Boxes);
            Press(form, "Cancel");

            Type(form, "efLabelText1", Today);
            Press(form, "F2");
            Press(form, "F4");
            // In modify mode the indicator code is read-only. The grid refuses the key and puts
            // its column message on the message line.
            Assert.False(Edit(grid, 1, "economic_indi", "E09"));
            Assert.Equal("此列不允许修改", form.EFMsgInfo);
            grid[1, "check_option"] = true;
            Assert.True(Edit(grid, 1, "day_value", "1080"));
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            // Only day_value changed; the code stays E01.
            Assert.Equal(new[] { "E01 1080" }, Sql($"select concat_ws(' ', economic_indi, day_value) from tiqmf02 where stat_date = '{Today}'"));
        });

        [Fact]
        public void MF02_F5DeletesTheTickedIndicators() => Ui(() =>
        {
            // An extra today indicator, so the delete has a row to leave behind.
            Sql(Days + $"insert into tiqmf02 (stat_date, eco_indi_name) values ('{Today}', '炼钢厂日历作业率');");
            EFForm form = Query("IQMF02", Today);
            var grid = Grid(form);
            Press(form, "F5");
            int row = Row(grid, "eco_indi_name", "炼钢厂钢铁料消耗");
            // In delete mode the value column is locked. The tick box still changes on a key press
            // without an editor, so Edit returns true for it.
            Assert.False(Edit(grid, row, "day_value", "1"));
            Assert.True(Edit(grid, row, "check_option", "x"));
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            // What remains is the other today row and the Old row, newest first.
            Assert.Equal(new[] { "炼钢厂日历作业率", "炼铁厂利用系数" }, Sql("select eco_indi_name from tiqmf02 order by stat_date desc"));
        });

        [Fact]
        public void MF02_F6AddsARowPerIndicatorOfTheFactoryPickedAndChecksTheLastOneToo() => Ui(() =>
        {
            Sql(Masters);
            EFForm form = Open("IQMF02");
            var grid = Grid(form);
            var combo = Find<EFComboBox>(form, "efc_unit_code");
            // Picks the first factory, so the combo's drop-down handler fills F1.
            Pick(1);
            // OnDropDown is declared on ComboBox, not Control, so the reflection lookup has to
            // start from that type.
            Call(combo, "OnDropDown", EventArgs.Empty, typeof(ComboBox));
            Assert.Equal("F1", combo.Text);

            Type(form, "efLabelText1", "20261201");
            // F6 adds one row per indicator of factory F1, dated with the typed day, ready for
            // values.
            Press(form, "F6");
            Assert.Equal(new[] { "炼钢厂钢铁料消耗", "炼钢厂日历作业率" }, Column(grid, "eco_indi_name"));
            Assert.Equal(new[] { "20261201", "20261201" }, Column(grid, "stat_date"));
            Assert.True(Edit(grid, 2, "day_value", "96"));
            // Blanking the last row's name checks that F6 validates every row through the last
            // one.
            grid[2, "eco_indi_name"] = "";
            Press(form, "F6");
            Assert.Equal("名称不能为空", form.EFMsgInfo);
            // A single invalid row stops the whole batch, so no row is saved.
            Assert.Empty(Sql("select * from tiqmf02"));

            grid[2, "eco_indi_name"] = "炼钢厂日历作业率";
            Press(form, "F6");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // coalesce turns the missing value of E01 into an empty string, so that row reads "E01
            // " with a trailing space.
            Assert.Equal(new[] { "E01 ", "E03 96" }, Sql("select concat(economic_indi, ' ', coalesce(day_value, '')) from tiqmf02 order by economic_indi"));
        });

        [Fact]
        public void MF02_F6CancelTakesTheNewRowsBack() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Query("IQMF02", Today);
            var grid = Grid(form);
            Press(form, "F6");
            // Three new rows join the one queried row.
            Assert.Equal(4, grid.EFUserRows);
            Press(form, "Cancel");
            // Cancel drops only the added rows and keeps the queried one, then leaves edit mode.
            Assert.Equal(new[] { "炼钢厂钢铁料消耗" }, Column(grid, "eco_indi_name"));
            Assert.False(grid.AllowEditing);
        });

        [Fact]
        public void MF02_F8OpensTheIndicatorCodes() => Ui(() => OpensScreen(Open("IQMF02"), "F8", "IQMF25"));

        // IQMF03: inventory, electricity price and logistics, one tab each

        [Fact]
        public void MF03_F2QueriesTheTableOfTheTabShown() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Open("IQMF03");
            Press(form, "F2");
            Assert.Equal(new[] { "请输入查询条件!格式如 20060908" }, Boxes);
            Type(form, "efLabelText1", Today);
            // Each F2 queries only the table behind the tab shown, so one query runs per tab here:
            // tiqmf03, then tiqmf20, then tiqmf21.
            Press(form, "F2");
            Tab(form, 1);
            Press(form, "F2");
            Tab(form, 2);
            Press(form, "F2");
            Assert.Equal(new[] { "铁矿石" }, Column(Grid(form), "inv_name"));
            Assert.Equal(new[] { "峰电" }, Column(Grid(form, "efGrid2"), "power_price_item"));
            Assert.Equal(new[] { "钢坯外运" }, Column(Grid(form, "efGrid3"), "trans_item_name"));
        });

        [Fact]
        public void MF03_F3AddsToTheTabShownWhatItsPickerGives() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Open("IQMF03");
            // Add mode on the inventory tab. An empty item gives that tab's own message.
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("库存统计项名称不能为空", form.EFMsgInfo);
            Pick(2);
            ClickCellButton(Grid(form), 1, "inv_name_code");
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);

            Tab(form, 1);
            Press(form, "F3");
            // P01 already has a price today, so this add fails on the unique key and is cancelled.
            Pick(1);
            ClickCellButton(Grid(form, "efGrid2"), 1, "power_price_item");
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            Press(form, "Cancel");

            Tab(form, 2);
            Press(form, "F3");
            Pick(2);
            ClickCellButton(Grid(form, "efGrid3"), 1, "trans_item_name");
            // The quantity column accepts typing through the editor in add mode.
            Assert.True(Edit(Grid(form, "efGrid3"), 1, "trans_qty", "40"));
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // Today's seeded K01 plus the new K02.
            Assert.Equal(new[] { "K01", "K02" }, Sql($"select inv_name_code from tiqmf03 where stat_data = '{Today}' order by 1"));
            // The refused electricity row was not stored.
            Assert.Equal(new[] { "P01" }, Sql("select power_price_item_code from tiqmf20"));
            // The seeded W01 row and the new W02 row with 40.
            Assert.Equal(new[] { "W01 3000", "W02 40" }, Sql("select concat_ws(' ', trans_item_code, trans_qty) from tiqmf21 order by 1"));
        });

        [Fact]
        public void MF03_F4ModifiesThisMonthsFiguresButNotTheItems() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Query("IQMF03", Old);
            Press(form, "F4");
            // The Old inventory row, which the month check must refuse.
            Grid(form)[1, "check_option"] = true;
            Press(form, "F4");
            Assert.Equal(new[] { "只能修改当月数据！" }, Boxes);
            Press(form, "Cancel");

            Type(form, "efLabelText1", Today);
            Tab(form, 1);
            Press(form, "F2");
            var grid = Grid(form, "efGrid2");
            Press(form, "F4");
            // In modify mode the code column refuses keys, while the tick box and the price stay
            // open.
            Assert.False(Edit(grid, 1, "power_price_item_code", "P09"));
            Assert.True(Edit(grid, 1, "check_option", "x"));
            Assert.True(Edit(grid, 1, "power_price", "0.58"));
            Press(form, "F4");
            // The code is unchanged and only the price took the new value.
            Assert.Equal(new[] { "P01 0.58" }, Sql("select concat_ws(' ', power_price_item_code, power_price) from tiqmf20"));
            Assert.False(grid.AllowEditing);
        });

        [Fact]
        public void MF03_F5DeletesFromTheTabShownAndCancelClosesTheGrid() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Query("IQMF03", Today);
            Press(form, "F5");
            Press(form, "Cancel");
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);
            // Cancelling a delete also takes the grid out of edit mode.
            Assert.False(Grid(form).AllowEditing);

            Tab(form, 2);
            Press(form, "F2");
            Press(form, "F5");
            Assert.True(Edit(Grid(form, "efGrid3"), 1, "check_option", "x"));
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            // The only tiqmf21 row is gone and its grid is empty, while tiqmf03 on the other tab
            // keeps both of its rows.
            Assert.Empty(Sql("select * from tiqmf21"));
            Assert.Equal(0, Grid(form, "efGrid3").EFUserRows);
            Assert.Equal(2, Sql("select count(*) from tiqmf03").Select(int.Parse).Single());
        });

        [Fact]
        public void MF03_F6AddsATypableRowPerInventoryItemAndChecksTheLastOneToo() => Ui(() =>
        {
            Sql(Masters);
            EFForm form = Open("IQMF03");
            var grid = Grid(form);
            // With no date typed, F6 dates each new inventory row Today, one row per tiqmf04 item.
            Press(form, "F6");
            Assert.Equal(new[] { "铁矿石", "焦炭" }, Column(grid, "inv_name"));
            Assert.Equal(new[] { Today, Today }, Column(grid, "stat_data"));
            Assert.True(Edit(grid, 2, "inv_qty", "50"));
            // Blanking the last row's name checks that every row, the last included, is validated
            // before anything is saved.
            grid[2, "inv_name"] = "";
            Press(form, "F6");
            Assert.Equal("名称不能为空", form.EFMsgInfo);
            Assert.Empty(Sql("select * from tiqmf03"));

            grid[2, "inv_name"] = "焦炭";
            Press(form, "F6");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // K01 is saved with no quantity, which coalesce shows as an empty string after the
            // space.
            Assert.Equal(new[] { "K01 ", "K02 50" }, Sql("select concat(inv_name_code, ' ', coalesce(inv_qty, '')) from tiqmf03 order by 1"));
            Assert.Equal(2, grid.EFUserRows);
        });

        [Fact]
        public void MF03_F6CancelTakesTheNewRowsBack() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Query("IQMF03", Today);
            Press(form, "F6");
            // One queried row plus the two tiqmf04 items.
            Assert.Equal(3, Grid(form).EFUserRows);
            Press(form, "Cancel");
            Assert.Equal(new[] { "铁矿石" }, Column(Grid(form), "inv_name"));
        });

        // IQMF04-06: the code tables IQMF03 picks from

        [Theory]
        [InlineData("IQMF04", "inv_name_code", "inv_name")]
        [InlineData("IQMF05", "power_price_item_code", "power_price_item")]
        [InlineData("IQMF06", "trans_item_code", "trans_item_name")]
        public void CodeTable_F2QueriesTheCodeTypedOrAll(string screen, string code, string name) => Ui(() =>
        {
            Sql(Masters);
            EFForm form = Open(screen);
            Press(form, "F2");
            // With the code field empty, F2 returns every code, here the two seeded ones.
            Assert.Equal(2, Grid(form).EFUserRows);
            // The code and the expected name are read from the table "t" plus the lowercased
            // screen, so one test covers all three tables.
            Type(form, "efLabelText1", Sql($"select max({code}) from t{screen.ToLower()}").Single());
            Press(form, "F2");
            Assert.Equal(Sql($"select {name} from t{screen.ToLower()} order by {code} desc limit 1"), Column(Grid(form), name));
        });

        [Theory]
        [InlineData("IQMF04", "inv_name_code", "库存统计项代码不能为空")]
        [InlineData("IQMF05", "power_price_item_code", "电价统计项目代码不能为空")]
        [InlineData("IQMF06", "trans_item_code", "物流统计项目代码不能为空")]
        public void CodeTable_F3AddsANewCodeOnly(string screen, string code, string empty) => Ui(() =>
        {
            Sql(Masters);
            EFForm form = Open(screen);
            var grid = Grid(form);
            // The second F3 with no code gives the screen-specific empty-code message.
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal(empty, form.EFMsgInfo);
            // Reusing the smallest existing code must hit the unique key.
            grid[1, code] = Sql($"select min({code}) from t{screen.ToLower()}").Single();
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            grid[1, code] = "X9";
            // Column 3 is taken as the name column in all three grids; column 2 is the code.
            grid[1, 3] = "新项目";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "新项目" }, Sql($"select {grid.Cols[3].Name} from t{screen.ToLower()} where {code} = 'X9'"));
        });

        [Theory]
        [InlineData("IQMF04")]
        [InlineData("IQMF05")]
        [InlineData("IQMF06")]
        public void CodeTable_F4ModifiesTheNameByCodeAndCancelLeavesTheGridAlive(string screen) => Ui(() =>
        {
            Sql(Masters);
            EFForm form = Open(screen);
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F4");
            // Modify mode locks the code column, and a Cancel afterwards still leaves the grid
            // enabled.
            Assert.False(grid.Cols[2].AllowEditing);
            Press(form, "Cancel");
            Assert.True(grid.Enabled);

            Press(form, "F4");
            Assert.True(Edit(grid, 1, "check_option", "x"));
            Assert.True(Edit(grid, 1, grid.Cols[3].Name, "改名"));
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            // Two statements in one call: the name of the first code by order, then the row count,
            // which must stay 2 because modify never inserts.
            Assert.Equal(new[] { "改名", "2" }, Sql($"select {grid.Cols[3].Name} from t{screen.ToLower()} order by {grid.Cols[2].Name} limit 1; select count(*) from t{screen.ToLower()}"));
        });

        [Theory]
        [InlineData("IQMF04")]
        [InlineData("IQMF05")]
        [InlineData("IQMF06")]
        public void CodeTable_F5DeletesTheTickedCodes(string screen) => Ui(() =>
        {
            Sql(Masters);
            EFForm form = Open(screen);
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F5");
            // Delete mode locks the name column, so only the tick can be changed.
            Assert.False(Edit(grid, 2, grid.Cols[3].Name, "x"));
            grid[2, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            // After deleting row 2, only row 1's code is left in the table.
            Assert.Equal(new[] { grid.GetDataDisplay(1, 2) }, Sql($"select {grid.Cols[2].Name} from t{screen.ToLower()}"));
        });

        // Rules the jobs rest on

        [Fact]
        public void TheKeysF10ToF12RunTheFAToFCJobsAndEscCancels() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Open("IQMF01");
            Type(form, "efLabelText1", Today);
            // The key goes through the form's key handler instead of the toolbar.
            Call(form, "OnKeyDown", new KeyEventArgs(Keys.F8));
            Assert.Equal(1, Grid(form, "efGrid2").EFUserRows);
            // F11 runs the FB delete job: efGrid2 becomes editable for ticking and F8 is disabled
            // while the job is open.
            Call(form, "OnKeyDown", new KeyEventArgs(Keys.F11));
            Assert.True(Grid(form, "efGrid2").AllowEditing);
            Assert.False(Enabled(form, "F8"));
            // Esc cancels the open delete with the delete-cancel message and re-enables FA.
            Call(form, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);
            Assert.True(Enabled(form, "FA"));
        });

        [Fact]
        public void WhatIsBeingTypedWhenAKeyConfirmsIsSaved() => Ui(() =>
        {
            Sql(Days);
            EFForm form = Query("IQMF02", Today);
            var grid = Grid(form);
            Press(form, "F4");
            grid[1, "check_option"] = true;
            grid.Select(1, grid.Cols["day_value"].Index, false);
            // The '9' opens the editor but is not yet committed to the cell.
            Call(grid, "OnKeyPress", new KeyPressEventArgs('9'));
            Assert.NotNull(grid.Editor);
            Press(form, "F4");
            // Confirming with F4 first closes the editor and commits its text, so the pending 9 is
            // what gets saved.
            Assert.Null(grid.Editor);
            Assert.Equal(new[] { "9" }, Sql($"select day_value from tiqmf02 where stat_date = '{Today}'"));
        });
    }
}
