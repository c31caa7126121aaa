/*
 * These xUnit tests drive the IQFI screens the way a user does. Each test runs inside Ui, seeds
 * tables with Sql, opens a screen, and presses function keys and Cancel. It then checks the
 * message line (EFMsgInfo), the grid, and the table rows read back through Sql. Most keys are
 * pressed twice: the assertions show that the first press opens the grid for that job and the
 * second press commits it. RowOf finds a row by its value, and TypeIntoCell checks whether a cell
 * accepts typing in the current mode.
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
    /// <summary>Screens IQFI01-05 and IQFI08 (project and department figures and their code tables), and the
    /// framework rules their jobs rest on: the drop-down pick, EFCallForm's formENameNow, DataMap display.</summary>
    public class IQFITests
    {
        /// <summary>
        /// Both project tables get the same two codes, XM01 and XM02. Screens that read either
        /// table, and F6 on IQFI01 or IQFI03, therefore find exactly two rows.
        /// </summary>
        const string Projects = "insert into tiqfi02 (item_code, project_name) values ('XM01', '烧结矿'), ('XM02', '球团矿');"
            + "insert into tiqfi04 (item_code, project_name) values ('XM01', '烧结矿'), ('XM02', '球团矿');";
        /// <summary>
        /// Only tiqfi08 is seeded. IQFI05's cell button and F6 read it, while IQFI08 started by
        /// itself works on tiqfi09.
        /// </summary>
        const string Depts = "insert into tiqfi08 (dept_l2_code, dept_l2_name) values ('0101', '炼铁一车间'), ('0201', '炼钢一车间');";

        /// <summary>
        /// IndexOf is 0-based and gives -1 when the value is missing, so adding 1 turns it into a
        /// grid row, taking Column's first value as row 1. For example, "球团矿" in {"烧结矿", "球团矿"}
        /// gives index 1, which is row 2. A missing value gives 0.
        /// </summary>
        static int RowOf(EFGrid grid, string col, string value) => Array.IndexOf(Column(grid, col), value) + 1;

        /// <summary>Types a key into a cell, as the user does; answers whether an editor opened.</summary>
        static bool TypeIntoCell(EFGrid grid, int row, string col)
        {
            // The target cell is made current first, so the simulated key press lands on it.
            grid.Select(row, grid.Cols[col].Index, false);
            // OnKeyPress is protected on Control, so it is reached by reflection. A digit goes
            // through the same path as a typed key, which lets the screen's edit rules decide
            // whether an editor opens.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyPressEventArgs('9') });
            // The editor's state must be read before FinishEditing closes it, or the answer would
            // always be false.
            bool opened = grid.Editor != null;
            grid.FinishEditing(true);
            return opened;
        }

        /// <summary>
        /// The first four characters of ThisMonth, so "202501" gives "2025". IQFI05's tab 1 keeps
        /// budgets per year under this value.
        /// </summary>
        static string Year => ThisMonth.Substring(0, 4);

        // ---- IQFI01: monthly figures per project (iqfi01_*, projects from iqfi02) ----

        [Fact]
        public void FI01F2QueriesTheMonthTyped() => Ui(() =>
        {
            // Two rows for 202501 and one for 202502, so a query for 202501 must return exactly
            // the first two.
            Sql("insert into tiqfi01 (stat_mon, project_name, item_code, month_qty) values ('202501', '烧结矿', 'XM01', '10'), ('202501', '球团矿', 'XM02', '20'), ('202502', '块矿', 'XM03', '30');");
            EFForm form = Open("IQFI01");
            EFGrid grid = Grid(form);
            // With the month box still empty, F2 only shows a box asking for a month in the form
            // 200609.
            Press(form, "F2");
            Assert.Equal(new[] { "请输入查询条件!格式如 200609" }, Boxes);

            Type(form, "efLabelText1", "202501");
            Press(form, "F2");
            // Both sides are sorted ordinally, so this checks which projects came back, not their
            // order.
            Assert.Equal(new[] { "烧结矿", "球团矿" }.OrderBy(s => s, StringComparer.Ordinal), Column(grid, "project_name").OrderBy(s => s, StringComparer.Ordinal));
            Assert.Equal("20", grid.GetDataDisplay(RowOf(grid, "project_name", "球团矿"), "month_qty"));
            // Column index 2 of the current row holds the queried month.
            Assert.Equal("202501", grid.GetDataDisplay(grid.Row, 2));

            // A month with no rows gives the "nothing found" message. The grid holds zero rows
            // afterwards, so rows left from the earlier query are cleared.
            Type(form, "efLabelText1", "202001");
            Press(form, "F2");
            Assert.Equal("查询成功,没有查询到记录！", form.EFMsgInfo);
            Assert.Equal(0, grid.EFUserRows);
        });

        [Fact]
        public void FI01F3AddsAProjectOfThisMonthOnceOnly() => Ui(() =>
        {
            EFForm form = Open("IQFI01");
            EFGrid grid = Grid(form);
            // The first F3 opens a new row with stat_mon already set to this month.
            Press(form, "F3");
            Assert.Equal(ThisMonth, grid[1, "stat_mon"]);
            // The second F3 tries to commit, and the empty project name stops it.
            Press(form, "F3");
            Assert.Equal("项目名称不能为空", form.EFMsgInfo);

            grid[1, "project_name"] = "烧结矿";
            grid[1, "item_code"] = "XM01";
            grid[1, "month_amount"] = "3.5";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // The row is written with the month filled in by the first F3 and the three values
            // typed.
            Assert.Equal(new[] { ThisMonth + " 烧结矿 XM01 3.5" }, Sql("select concat_ws(' ', stat_mon, project_name, item_code, month_amount) from tiqfi01"));

            // The new row repeats month and project. The message names these two as the joint key,
            // so the insert is refused.
            Press(form, "F3");
            grid[2, "project_name"] = "烧结矿";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！统计月份，项目名称为联合主键！", form.EFMsgInfo);
            // After the refused insert, F2 stays disabled.
            Assert.False(Enabled(form, "F2"));
        });

        [Fact]
        public void FI01F4ModifiesTheTickedRowAndKeepsItsKey() => Ui(() =>
        {
            Sql("insert into tiqfi01 (stat_mon, project_name, item_code, month_qty) values ('202501', '烧结矿', 'XM01', '10'), ('202501', '球团矿', 'XM02', '20');");
            EFForm form = Query("IQFI01", "202501");
            EFGrid grid = Grid(form);
            // The first F4 opens the grid for modifying. The checks below show which columns it
            // lets the user change.
            Press(form, "F4");
            int row = RowOf(grid, "project_name", "烧结矿");
            // project_name is part of the key, so typing into it opens no editor and shows the
            // "may not be changed" message. month_qty does accept typing.
            Assert.False(TypeIntoCell(grid, row, "project_name"));
            Assert.Equal("此列不允许修改!", form.EFMsgInfo);
            Assert.True(TypeIntoCell(grid, row, "month_qty"));

            // Only ticked rows are sent, so the row must be ticked before the second F4.
            grid[row, "check_option"] = true;
            grid[row, "month_qty"] = "11";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            // Ordering by item_code descending puts XM02 first, so the expected result is "20",
            // then the changed "11".
            Assert.Equal(new[] { "20", "11" }, Sql("select month_qty from tiqfi01 order by item_code desc"));
        });

        [Fact]
        public void FI01F5DeletesTheTickedRow() => Ui(() =>
        {
            Sql("insert into tiqfi01 (stat_mon, project_name) values ('202501', '烧结矿'), ('202501', '球团矿');");
            EFForm form = Query("IQFI01", "202501");
            EFGrid grid = Grid(form);
            // The second F5, with nothing ticked, asks the user to choose a record first and
            // deletes nothing.
            Press(form, "F5");
            Press(form, "F5");
            Assert.Equal("操作前请先选择记录！", form.EFMsgInfo);
            grid[RowOf(grid, "project_name", "球团矿"), "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "烧结矿" }, Sql("select project_name from tiqfi01"));
            // The deleted row is gone from both the table and the grid.
            Assert.Equal(new[] { "烧结矿" }, Column(grid, "project_name"));
        });

        [Fact]
        public void FI01CellButtonsPickAProjectOrLeaveTheRow() => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open("IQFI01");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            // Pick sets the answer the drop-down list gives. The assertions show that 2 takes the
            // second code row, and that this fills both project_name and item_code even though the
            // button clicked is on item_code.
            Pick(2);
            ClickCellButton(grid, 1, "item_code");
            Assert.Equal("球团矿", grid[1, "project_name"]);
            Assert.Equal("XM02", grid[1, "item_code"]);

            // -1 is GetDropDownChoice's answer when no row is taken, and the row keeps what it
            // already had.
            Pick(-1);
            ClickCellButton(grid, 1, "project_name");
            Assert.Equal("球团矿", grid[1, "project_name"]);
            Press(form, "F3");
            // The row filled by the pick commits with its code XM02.
            Assert.Equal(new[] { "XM02" }, Sql("select item_code from tiqfi01"));
        });

        [Fact]
        public void FI01F6AddsEveryProjectChecksTheLastOneOrIsTakenBack() => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open("IQFI01");
            EFGrid grid = Grid(form);
            // F6 adds one row for each project in the code table. EFChoiceCount is 2, one for each
            // added row.
            Press(form, "F6");
            Assert.Equal(new[] { "烧结矿", "球团矿" }, Column(grid, "project_name"));
            Assert.Equal(2, grid.EFChoiceCount);
            // Cancel takes all the added rows back, and the grid is left empty.
            Press(form, "Cancel");
            Assert.Equal(0, grid.EFUserRows);

            Press(form, "F6");
            grid[2, "project_name"] = "";
            // One blank name stops the whole batch: no row at all is written, not even the valid
            // one.
            Press(form, "F6");
            Assert.Equal("一级部门名称不能为空", form.EFMsgInfo);
            Assert.Empty(Sql("select * from tiqfi01"));

            grid[2, "project_name"] = "球团矿";
            Press(form, "F6");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // Once the name is restored, both rows are saved under this month.
            Assert.Equal(new[] { ThisMonth + " XM01", ThisMonth + " XM02" }, Sql("select concat_ws(' ', stat_mon, item_code) from tiqfi01 order by item_code"));
        });

        [Fact]
        public void FI01F8OpensTheProjectCodes() => Ui(() =>
        {
            EFForm form = Open("IQFI01");
            Press(form, "F8");
            // F8 opens exactly one project-code screen, FormIQFI02.
            Assert.Single(Application.OpenForms.OfType<FormIQFI02>());
        });

        // ---- IQFI02 / IQFI04: the project code tables ----

        [Theory]
        [InlineData("IQFI02", "tiqfi02", "项目名称代码不能为空", "新增失败！违反唯一性原则！不能有相同的项目代码！")]
        [InlineData("IQFI04", "tiqfi04", "项目名称不能为空", "新增失败！违反唯一性原则！已存在相同的项目代码！")]
        public void CodeTableF3AddsACodeOnceOnly(string screen, string table, string empty, string duplicate) => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open(screen);
            EFGrid grid = Grid(form);
            // The second F3, on an empty row, shows each screen's own empty-field message.
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal(empty, form.EFMsgInfo);
            grid[1, "item_code"] = "XM03";
            grid[1, "project_name"] = "块矿";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // The grid then holds all three codes, the two seeded ones and the new one, not just
            // the row added.
            Assert.Equal(3, grid.EFUserRows);

            Press(form, "F3");
            grid[4, "item_code"] = "XM01";
            grid[4, "project_name"] = "烧结矿";
            Press(form, "F3");
            // XM01 is already seeded, so the insert is refused with the screen's duplicate-code
            // message, and the table keeps its three rows.
            Assert.Equal(duplicate, form.EFMsgInfo);
            Assert.Equal(new[] { "XM01 烧结矿", "XM02 球团矿", "XM03 块矿" }, Sql("select concat_ws(' ', item_code, project_name) from " + table + " order by item_code"));
        });

        [Theory]
        [InlineData("IQFI02", "tiqfi02")]
        [InlineData("IQFI04", "tiqfi04")]
        public void CodeTableF2F4F5QueryModifyAndDelete(string screen, string table) => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open(screen);
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(new[] { "XM01", "XM02" }, Column(grid, "item_code"));
            // A typed code narrows the query, so only XM02's row comes back.
            Type(form, "efLabelText1", "XM02");
            Press(form, "F2");
            Assert.Equal(new[] { "球团矿" }, Column(grid, "project_name"));

            // Clearing the box and querying again brings both rows back, so rows 1 and 2 exist for
            // the steps below.
            Type(form, "efLabelText1", "");
            Press(form, "F2");
            Press(form, "F4");
            // item_code is the key of these tables and accepts no typing in F4 mode.
            Assert.False(TypeIntoCell(grid, 1, "item_code"));
            grid[1, "check_option"] = true;
            grid[1, "project_name"] = "烧结矿粉";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);

            Press(form, "F5");
            grid[2, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            // Row 2 was deleted, so only XM01 is left, carrying the name changed by F4.
            Assert.Equal(new[] { "XM01 烧结矿粉" }, Sql("select concat_ws(' ', item_code, project_name) from " + table));
        });

        [Fact]
        public void FI04CancellingF5LeavesTheGridClosed() => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open("IQFI04");
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Press(form, "F5");
            // The first F5 opens the grid for ticking rows.
            Assert.True(grid.AllowEditing);
            Press(form, "Cancel");
            // The expected text starts with a space and must match exactly. Cancel also closes the
            // grid for editing again.
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);
            Assert.False(grid.AllowEditing);
        });

        // ---- IQFI03: as IQFI01, with the account set ----

        [Fact]
        public void FI03F2ShowsTheAccountSetByName() => Ui(() =>
        {
            // company_code_flag holds a short code, SW or SS, and only the 202501 row should be
            // queried.
            Sql("insert into tiqfi03 (stat_mon, project_name, item_code, company_code_flag) values ('202501', '烧结矿', 'XM01', 'SW'), ('202502', '块矿', 'XM03', 'SS');");
            EFForm form = Query("IQFI03", "202501");
            EFGrid grid = Grid(form);
            Assert.Equal(new[] { "烧结矿" }, Column(grid, "project_name"));
            Assert.Equal("SW", grid[1, "company_code_flag"]);
            // The cell keeps the code, while GetDataDisplay shows the name mapped to it.
            Assert.Equal("示例钢铁", grid.GetDataDisplay(1, "company_code_flag"));

            Press(form, "F4");
            grid[1, "check_option"] = true;
            grid[1, "month_amount"] = "8";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            // Modifying the amount leaves the stored code as SW.
            Assert.Equal(new[] { "SW 8" }, Sql("select concat_ws(' ', company_code_flag, month_amount) from tiqfi03 where stat_mon = '202501'"));
        });

        [Fact]
        public void FI03F3AddsOnceAndF5Deletes() => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open("IQFI03");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            // Pick(1) takes the first project, which fills the project name from the item_code
            // button.
            Pick(1);
            ClickCellButton(grid, 1, "item_code");
            Assert.Equal("烧结矿", grid[1, "project_name"]);
            // A five-character month is refused with the "should be six digits" message before
            // anything is written.
            grid[1, "stat_mon"] = "20251";
            Press(form, "F3");
            Assert.Equal("统计月份应为六位！", form.EFMsgInfo);
            grid[1, "stat_mon"] = "202501";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);

            Press(form, "F3");
            grid[2, "stat_mon"] = "202501";
            grid[2, "project_name"] = "烧结矿";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！统计月份，项目名称为联合主键！", form.EFMsgInfo);
            // Cancel drops the refused second row, so row 1 is the saved record when F5 starts.
            Press(form, "Cancel");

            Press(form, "F5");
            grid[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Empty(Sql("select * from tiqfi03"));
            // After the delete, both the table and the grid are empty.
            Assert.Equal(0, grid.EFUserRows);
        });

        [Fact]
        public void FI03TheAccountSetComboPicksFromTheMasterAndF6TakesIt() => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open("IQFI03");
            EFGrid grid = Grid(form);
            var combo = Find<EFComboBox>(form, "efc_company_code_flag");
            Pick(5);
            // OnDropDown is protected on ComboBox, so the drop-down is opened by reflection. The
            // pick then sets the combo to SW.
            typeof(ComboBox).GetMethod("OnDropDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { EventArgs.Empty });
            Assert.Equal("SW", combo.Text);

            Press(form, "F6");
            // The F6 rows take the combo's code and show its mapped name, which is why both cells
            // read the same.
            Assert.Equal(new[] { "示例钢铁", "示例钢铁" }, Column(grid, "company_code_flag"));
            // The six-digit month check also applies to rows added by F6.
            grid[2, "stat_mon"] = "20251";
            Press(form, "F6");
            Assert.Equal("统计月份应为六位！", form.EFMsgInfo);
            grid[2, "stat_mon"] = ThisMonth;
            Press(form, "F6");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // Both projects are stored with the combo's code SW.
            Assert.Equal(new[] { "XM01 SW", "XM02 SW" }, Sql("select concat_ws(' ', item_code, company_code_flag) from tiqfi03 order by item_code"));

            // Cancel after a new F6 removes only the rows just added, which leaves the two saved
            // rows.
            Press(form, "F6");
            Press(form, "Cancel");
            Assert.Equal(2, grid.EFUserRows);
        });

        [Fact]
        public void FI03F8OpensItsProjectCodes() => Ui(() =>
        {
            EFForm form = Open("IQFI03");
            Press(form, "F8");
            // IQFI03's F8 opens FormIQFI04, not FormIQFI02.
            Assert.Single(Application.OpenForms.OfType<FormIQFI04>());
        });

        // ---- IQFI05: management expenses, annual budget (tab 1) and monthly actuals (tab 2) ----

        [Fact]
        public void FI05F2QueriesTheSelectedTab() => Ui(() =>
        {
            // tiqfi05 holds yearly budgets keyed by a four-digit stat_mon, and tiqfi06 holds
            // monthly actuals.
            Sql("insert into tiqfi05 (stat_mon, dept_l2_code, dept_l2_name, year_budget) values ('2025', '0101', '炼铁一车间', '500');"
                + "insert into tiqfi06 (stat_mon, dept_l2_name, dept_l2_code, month_actual) values ('202501', '炼钢一车间', '0201', '40');");
            EFForm form = Query("IQFI05", "2025");
            Assert.Equal(new[] { "500" }, Column(Grid(form), "year_budget"));

            // On tab 2 the month box is retyped before F2, because tab 2 works by month, not by
            // year.
            Find<TabControl>(form, "efTabControl1").SelectedIndex = 1;
            Type(form, "efLabelText1", "202501");
            Press(form, "F2");
            Assert.Equal(new[] { "40" }, Column(Grid(form, "efGrid2"), "month_actual"));
            // F2 on tab 2 fills efGrid2 and leaves the first grid's one row in place.
            Assert.Equal(1, Grid(form).EFUserRows);
        });

        [Fact]
        public void FI05F3AddsABudgetOfThisYearOnceOnly() => Ui(() =>
        {
            Sql(Depts);
            EFForm form = Open("IQFI05");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            // On this tab a new row's stat_mon is the year, not the month.
            Assert.Equal(Year, grid[1, "stat_mon"]);
            Press(form, "F3");
            Assert.Equal("部门名称不能为空", form.EFMsgInfo);
            // Pick(2) through the name button fills the second department's code, 0201.
            Pick(2);
            ClickCellButton(grid, 1, "dept_l2_name");
            Assert.Equal("0201", grid[1, "dept_l2_code"]);
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);

            Press(form, "F3");
            grid[2, "dept_l2_name"] = "炼钢一车间";
            grid[2, "dept_l2_code"] = "0201";
            Press(form, "F3");
            // Year and department code form the key on tab 1, so the same code is refused.
            Assert.Equal("新增失败！违反唯一性原则！统计月份，部门代码为联合主键！", form.EFMsgInfo);
            Assert.Equal(new[] { Year + " 0201" }, Sql("select concat_ws(' ', stat_mon, dept_l2_code) from tiqfi05"));
        });

        [Fact]
        public void FI05F3OnTab2AddsAMonthAndClosesTheGrid() => Ui(() =>
        {
            EFForm form = Open("IQFI05");
            EFGrid grid = Grid(form, "efGrid2");
            Find<TabControl>(form, "efTabControl1").SelectedIndex = 1;
            Press(form, "F3");
            grid[1, "dept_l2_name"] = "炼铁一车间";
            Press(form, "F3");
            Assert.Equal("部门代码不能为空", form.EFMsgInfo);
            grid[1, "dept_l2_code"] = "0101";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // After a successful add on tab 2, efGrid2 is closed for editing.
            Assert.False(grid.AllowEditing);
            Assert.Equal(new[] { ThisMonth + " 炼铁一车间" }, Sql("select concat_ws(' ', stat_mon, dept_l2_name) from tiqfi06"));

            Press(form, "F3");
            // Same month and name with a different code is still refused: here the key is month
            // and name, unlike tab 1's month and code.
            grid[2, "dept_l2_name"] = "炼铁一车间";
            grid[2, "dept_l2_code"] = "0102";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！统计月份，部门名称为联合主键！", form.EFMsgInfo);
        });

        [Fact]
        public void FI05F4ModifiesAndF5DeletesOnTheSelectedTab() => Ui(() =>
        {
            Sql("insert into tiqfi05 (stat_mon, dept_l2_code, dept_l2_name) values ('2025', '0101', '炼铁一车间'), ('2025', '0201', '炼钢一车间');"
                + "insert into tiqfi06 (stat_mon, dept_l2_name, dept_l2_code) values ('202501', '炼铁一车间', '0101'), ('202501', '炼钢一车间', '0201');");
            EFForm form = Query("IQFI05", "2025");
            EFGrid grid = Grid(form);
            Press(form, "F4");
            grid[1, "check_option"] = true;
            grid[1, "year_budget"] = "600";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            // F4 followed by Cancel reports the cancel and changes nothing.
            Press(form, "F4");
            Press(form, "Cancel");
            Assert.Equal("取消了修改!", form.EFMsgInfo);

            Press(form, "F5");
            grid[2, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            // Deleting row 2 leaves 0101 with the budget set by F4.
            Assert.Equal(new[] { "0101 600" }, Sql("select concat_ws(' ', dept_l2_code, year_budget) from tiqfi05"));

            Find<TabControl>(form, "efTabControl1").SelectedIndex = 1;
            // The tab 2 grid has to be queried for 202501 before rows can be ticked for deleting.
            Type(form, "efLabelText1", "202501");
            Press(form, "F2");
            Press(form, "F5");
            Grid(form, "efGrid2")[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "炼铁一车间" }, Sql("select dept_l2_name from tiqfi06"));
            // The remaining row is checked in both the table and efGrid2.
            Assert.Equal(new[] { "炼铁一车间" }, Column(Grid(form, "efGrid2"), "dept_l2_name"));
        });

        [Fact]
        public void FI05CellButtonSaysWhenThereAreNoDepartments() => Ui(() =>
        {
            EFForm form = Open("IQFI05");
            Press(form, "F3");
            // With tiqfi08 empty, the cell button shows a box saying the code table has no data,
            // instead of a list.
            ClickCellButton(Grid(form), 1, "dept_l2_code");
            Assert.Equal(new[] { "代码表中还没有数据!" }, Boxes);
        });

        [Fact]
        public void FI05F6AddsEveryDepartmentToTheSelectedTab() => Ui(() =>
        {
            Sql(Depts);
            EFForm form = Open("IQFI05");
            EFGrid grid = Grid(form, "efGrid2");
            Find<TabControl>(form, "efTabControl1").SelectedIndex = 1;
            // F6 on tab 2 fills efGrid2 with one row for each department.
            Press(form, "F6");
            Assert.Equal(2, grid.EFChoiceCount);
            Press(form, "Cancel");
            Assert.Equal(0, grid.EFUserRows);

            // The second F6 commits. Only efGrid2 is closed by it, and the first grid's
            // AllowEditing stays true.
            Press(form, "F6");
            Press(form, "F6");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.False(grid.AllowEditing);
            Assert.True(Grid(form).AllowEditing);
            Assert.Equal(new[] { ThisMonth + " 0101 炼铁一车间", ThisMonth + " 0201 炼钢一车间" }, Sql("select concat_ws(' ', stat_mon, dept_l2_code, dept_l2_name) from tiqfi06 order by dept_l2_code"));

            Find<TabControl>(form, "efTabControl1").SelectedIndex = 0;
            // F6 on tab 1 adds the same two departments, stored with the year as stat_mon.
            Press(form, "F6");
            Press(form, "F6");
            Assert.Equal(new[] { Year, Year }, Sql("select stat_mon from tiqfi05"));
        });

        [Fact]
        public void FI05F6WithNoDepartmentsLeavesNoStaleRows() => Ui(() =>
        {
            // A row is saved for this year, so the query shows it before F6 runs.
            Sql("insert into tiqfi05 (stat_mon, dept_l2_code, dept_l2_name) values ('" + Year + "', '0101', '炼铁一车间');");
            EFForm form = Query("IQFI05", Year);
            EFGrid grid = Grid(form);
            Assert.Equal(1, grid.EFUserRows);
            // With no departments seeded, F6 adds no rows and also clears the queried one.
            Press(form, "F6");
            Assert.Equal(0, grid.EFUserRows);
            // Committing an empty batch still reports success.
            Press(form, "F6");
            Assert.Equal("新增成功！", form.EFMsgInfo);
        });

        [Fact]
        public void FI05F8OpensTheDepartmentsOfIQFI05() => Ui(() =>
        {
            EFForm form = Open("IQFI05");
            Press(form, "F8");
            // From IQFI05, F8 opens exactly one FormIQFI08.
            EFForm codes = Application.OpenForms.OfType<FormIQFI08>().Single();
            Press(codes, "F3");
            Grid(codes)[1, "dept_l2_code"] = "0101";
            Grid(codes)[1, "dept_l2_name"] = "炼铁一车间";
            Press(codes, "F3");
            Assert.Equal("新增成功！", codes.EFMsgInfo);
            Assert.Equal(new[] { "0101" }, Sql("select dept_l2_code from tiqfi08"));
            // Opened from IQFI05, the code screen writes to tiqfi08 and leaves tiqfi09 untouched.
            Assert.Empty(Sql("select * from tiqfi09"));
        });

        // ---- IQFI08: the level-2 department codes (tiqfi09 when started by itself) ----

        [Fact]
        public void FI08F3PicksADepartmentAndAddsItOnceOnly() => Ui(() =>
        {
            // formENameNow is static, so it is reset here rather than left at whatever an earlier
            // screen set.
            EF_Args.formENameNow = null; // started by itself, from no other screen
            EFForm form = Open("IQFI08");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("部门名称不能为空", form.EFMsgInfo);
            // Pick(2) through the code button fills both the name and the code of the second
            // department.
            Pick(2);
            ClickCellButton(grid, 1, "dept_l2_code");
            Assert.Equal("炼钢一车间", grid[1, "dept_l2_name"]);
            Assert.Equal("0201", grid[1, "dept_l2_code"]);
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);

            Press(form, "F3");
            grid[2, "dept_l2_code"] = "0201";
            grid[2, "dept_l2_name"] = "炼钢二车间";
            Press(form, "F3");
            // 0201 is already stored, so a different name under it is refused as a duplicate code.
            Assert.Equal("新增失败！违反唯一性原则！已存在相同的部门名称代码！", form.EFMsgInfo);
            // Started by itself, the screen saves to tiqfi09, and tiqfi08 stays empty.
            Assert.Equal(new[] { "0201 炼钢一车间" }, Sql("select concat_ws(' ', dept_l2_code, dept_l2_name) from tiqfi09"));
            Assert.Empty(Sql("select * from tiqfi08"));
        });

        [Fact]
        public void FI08F2F4F5QueryModifyAndDelete() => Ui(() =>
        {
            EF_Args.formENameNow = null;
            Sql("insert into tiqfi09 (dept_l2_code, dept_l2_name) values ('0101', '炼铁一车间'), ('0201', '炼钢一车间');");
            // The query box matches only 0201, so exactly one department is listed.
            EFForm form = Query("IQFI08", "0201");
            EFGrid grid = Grid(form);
            Assert.Equal(new[] { "炼钢一车间" }, Column(grid, "dept_l2_name"));
            // Querying with an empty box brings both rows back before the F4 and F5 steps.
            Type(form, "efLabelText1", "");
            Press(form, "F2");
            Press(form, "F4");
            grid[1, "check_option"] = true;
            grid[1, "dept_l2_name"] = "炼铁二车间";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Press(form, "F5");
            grid[2, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            // 0201 was deleted, and 0101 keeps the name changed by F4.
            Assert.Equal(new[] { "0101 炼铁二车间" }, Sql("select concat_ws(' ', dept_l2_code, dept_l2_name) from tiqfi09"));
        });
    }
}
