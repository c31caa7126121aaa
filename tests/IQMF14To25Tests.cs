/*
 * These tests drive the screens IQMF14 to IQMF18, IQMF24 and IQMF25 through their function keys
 * inside Ui: F2 queries, F3 adds, F4 modifies and F5 deletes. Each test seeds its tables with Sql,
 * opens the screen, presses keys and then checks the grid, the status text in EFMsgInfo, the
 * message-box texts in Boxes and the stored rows. F3, F4 and F5 work in two presses: the first
 * press enters a mode and changes which columns can be edited, and the second press checks the
 * input and saves it. The last two tests call the iqmf25_inq service directly and compare each
 * grid's columns with the columns of its table.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EF;
using EI;
using Xunit;
using static IQ.Tests.Kit;

namespace IQ.Tests
{
    /// <summary>Screens IQMF14-18, IQMF24 and IQMF25 and the rules their jobs rest on.</summary>
    public class IQMF14To25Tests
    {
        /// <summary>
        /// Gives the month before the current one as yyyyMM. AddMonths moves the year back as well,
        /// so in January it yields December of the year before. Tests pair it with ThisMonth to get
        /// a month that the screens treat as past.
        /// </summary>
        static string LastMonth => DateTime.Now.AddMonths(-1).ToString("yyyyMM");

        /// <summary>
        /// Selects tab page index and then pumps the message queue, so that anything the form
        /// queues on the tab switch runs before the next key press. Index 1 is the second page,
        /// which holds efGrid2 on IQMF14.
        /// </summary>
        static void Tab(EFForm form, int index)
        {
            Find<EFTabControl>(form, "efTabControl1").SelectedIndex = index;
            Application.DoEvents();
        }

        // ---- IQMF15, IQMF16, IQMF17: monthly figures per department, the same jobs on their own tables ----

        [Theory]
        [InlineData("IQMF15", "tiqmf15", "month_plan")]
        [InlineData("IQMF16", "tiqmf16", "month_vol")]
        [InlineData("IQMF17", "tiqmf17", "fresh_water")]
        public void DeptF2QueriesTheMonthTyped(string screen, string table, string figure) => Ui(() =>
        {
            // Two departments are seeded for one month and one department for another month. A
            // query for 202001 can only return exactly two rows if the month filter is applied.
            Sql($"insert into {table} (stat_mon, dep_name, {figure}) values ('202001', '1号高炉', '10'), ('202001', '2号高炉', '20'), ('202002', '1号高炉', '30');");
            EFForm form = Open(screen);
            var grid = Grid(form);
            // An empty month field is refused with the format prompt in a message box, not in the
            // status line.
            Press(form, "F2");
            Assert.Equal(new[] { "请输入查询条件!格式如 200609" }, Boxes);

            Type(form, "efLabelText1", "202001");
            Press(form, "F2");
            Assert.Equal(new[] { "1号高炉", "2号高炉" }, Column(grid, "DEP_NAME"));
            Assert.Equal(new[] { "10", "20" }, Column(grid, figure));

            // A month with no rows must leave zero user rows and the no-records message, so the
            // rows from the previous query must be cleared.
            Type(form, "efLabelText1", "202003");
            Press(form, "F2");
            Assert.Equal("查询成功,没有查询到记录！", form.EFMsgInfo);
            Assert.Equal(0, grid.EFUserRows);
        });

        /// <summary>
        /// The first F3 appends a row that is already ticked (EFChoiceCount 1) and prefilled with
        /// the current month. Each later F3 checks the input in this order: empty department, month
        /// length, uniqueness, and then insert. "20261" has five characters, so it fails the
        /// six-character rule. F2 stays disabled while an add is pending.
        /// </summary>
        [Theory]
        [InlineData("IQMF15", "tiqmf15", "month_plan")]
        [InlineData("IQMF16", "tiqmf16", "month_vol")]
        [InlineData("IQMF17", "tiqmf17", "fresh_water")]
        public void DeptF3AddsARowButNoEmptyDepartmentShortMonthOrDuplicate(string screen, string table, string figure) => Ui(() =>
        {
            // This row with the current month is the one that the duplicate check later hits once
            // the department name is typed.
            Sql($"insert into {table} (stat_mon, dep_name) values ('{ThisMonth}', '炼钢厂');");
            EFForm form = Open(screen);
            var grid = Grid(form);
            Press(form, "F3");
            Assert.Equal(ThisMonth, grid[1, "STAT_MON"]);
            Assert.Equal(1, grid.EFChoiceCount);
            Press(form, "F3");
            Assert.Equal("部门名称不能为空", form.EFMsgInfo);
            Assert.False(Enabled(form, "F2"));

            grid[1, "DEP_NAME"] = "炼钢厂";
            grid[1, "STAT_MON"] = "20261";
            Press(form, "F3");
            Assert.Equal("统计月份应为6位！", form.EFMsgInfo);

            grid[1, "STAT_MON"] = ThisMonth;
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);

            grid[1, "DEP_NAME"] = "热轧厂";
            grid[1, figure] = "12.5";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // The figure is read back from the table, so the test shows that the text "12.5" was
            // stored as typed.
            Assert.Equal(new[] { "12.5" }, Sql($"select {figure} from {table} where dep_name = '热轧厂' and stat_mon = '{ThisMonth}'"));
            Assert.True(Enabled(form, "F2"));
        });

        /// <summary>
        /// The first F4 locks DEP_NAME and opens the figure column for editing. A second F4 with no
        /// ticked row asks for a selection first. Only ticked rows are saved: row 1 is edited to 99
        /// but not ticked, so it stays 1. Sorting by stat_mon descending and then dep_name puts
        /// this month's rows (1, 22) before last month's row (3).
        /// </summary>
        [Theory]
        [InlineData("IQMF15", "tiqmf15", "month_plan")]
        [InlineData("IQMF16", "tiqmf16", "month_vol")]
        [InlineData("IQMF17", "tiqmf17", "fresh_water")]
        public void DeptF4ModifiesTheTickedRowsOfThisMonthOnly(string screen, string table, string figure) => Ui(() =>
        {
            Sql($"insert into {table} (stat_mon, dep_name, {figure}) values ('{ThisMonth}', '1号高炉', '1'), ('{ThisMonth}', '2号高炉', '2'), ('{LastMonth}', '1号高炉', '3');");
            EFForm form = Open(screen);
            var grid = Grid(form);
            Type(form, "efLabelText1", ThisMonth);
            Press(form, "F2");
            Press(form, "F4");
            Assert.False(grid.Cols["DEP_NAME"].AllowEditing);
            Assert.True(grid.Cols[figure].AllowEditing);
            Press(form, "F4");
            Assert.Equal("操作前请先选择记录！", form.EFMsgInfo);

            grid[2, "check_option"] = true;
            grid[2, figure] = "22";
            grid[1, figure] = "99";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "1", "22", "3" }, Sql($"select {figure} from {table} order by stat_mon desc, dep_name"));

            // Saving a ticked row of a past month is refused in a message box. F2 stays disabled
            // because modify mode is still active, and the stored value 3 does not change.
            Type(form, "efLabelText1", LastMonth);
            Press(form, "F2");
            Press(form, "F4");
            grid[1, "check_option"] = true;
            grid[1, figure] = "33";
            Press(form, "F4");
            Assert.Equal(new[] { "只能修改当月数据！" }, Boxes);
            Assert.False(Enabled(form, "F2"));
            Assert.Equal(new[] { "3" }, Sql($"select {figure} from {table} where stat_mon = '{LastMonth}'"));
        });

        /// <summary>
        /// The first F5 locks DEP_NAME and Cancel backs out of delete mode. The leading space in
        /// the cancel text is part of the exact expected string. After ticking row 1, a second F5
        /// deletes only that row. The grid then shows the remaining row and DEP_NAME can be edited
        /// again.
        /// </summary>
        [Theory]
        [InlineData("IQMF15", "tiqmf15")]
        [InlineData("IQMF16", "tiqmf16")]
        [InlineData("IQMF17", "tiqmf17")]
        public void DeptF5DeletesTheTickedRowsOrIsCancelled(string screen, string table) => Ui(() =>
        {
            Sql($"insert into {table} (stat_mon, dep_name) values ('202001', '1号高炉'), ('202001', '2号高炉');");
            EFForm form = Open(screen);
            var grid = Grid(form);
            Type(form, "efLabelText1", "202001");
            Press(form, "F2");
            Press(form, "F5");
            Assert.False(grid.Cols["DEP_NAME"].AllowEditing);
            Press(form, "Cancel");
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);

            Press(form, "F5");
            grid[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "2号高炉" }, Sql($"select dep_name from {table}"));
            Assert.Equal(new[] { "2号高炉" }, Column(grid, "DEP_NAME"));
            Assert.True(grid.Cols["DEP_NAME"].AllowEditing);
        });

        // ---- IQMF14: kWh per department (tab 1, iqmf14_*) and per project (tab 2, iqmf23_*) ----

        const string Mf14Seed = "insert into tiqmf14 (stat_mon, dep_name, month_elec) values ('{0}', '1号高炉', '100'), ('{0}', '2号高炉', '200');"
            + "insert into tiqmf23 (stat_mon, project_name, month_elec) values ('{0}', '码头起重', '30'), ('{0}', '路灯照明', '40');";

        /// <summary>
        /// IQMF14 has a department grid on tab 0 and a project grid on tab 1. F2 fills only the
        /// grid of the active tab, so efGrid2 stays empty after the first query. Column 2 of
        /// efGrid2 shows the month, because column 1 is the check_option column.
        /// </summary>
        [Fact]
        public void MF14F2QueriesTheActiveTab() => Ui(() =>
        {
            // Mf14Seed is a format string: {0} places the same month into both tiqmf14 and
            // tiqmf23.
            Sql(string.Format(Mf14Seed, "202001"));
            EFForm form = Open("IQMF14");
            var grid1 = Grid(form);
            var grid2 = Grid(form, "efGrid2");
            Press(form, "F2");
            Assert.Equal(new[] { "请输入查询条件!格式如 200609" }, Boxes);
            Type(form, "efLabelText1", "202001");
            Press(form, "F2");
            Assert.Equal(new[] { "1号高炉", "2号高炉" }, Column(grid1, "DEP_NAME"));
            Assert.Equal(0, grid2.EFUserRows);

            Tab(form, 1);
            Press(form, "F2");
            Assert.Equal(new[] { "30", "40" }, Column(grid2, "month_elec"));
            Assert.Equal("202001", grid2.GetDataDisplay(grid2.Row, 2));
        });

        /// <summary>
        /// Adding on the department tab checks for an empty name and for a duplicate, but not for
        /// the month length. After the add succeeds the grid holds three rows, the two seeded rows
        /// plus the new one.
        /// </summary>
        [Fact]
        public void MF14F3AddsADepartmentRowButNoEmptyNameOrDuplicate() => Ui(() =>
        {
            Sql(string.Format(Mf14Seed, ThisMonth));
            EFForm form = Open("IQMF14");
            var grid = Grid(form);
            Press(form, "F3");
            Assert.Equal(ThisMonth, grid[1, "STAT_MON"]);
            Press(form, "F3");
            Assert.Equal("部门名称不能为空", form.EFMsgInfo);
            grid[1, "DEP_NAME"] = "1号高炉";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);

            grid[1, "DEP_NAME"] = "3号高炉";
            grid[1, "peak_elec"] = "7";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "7" }, Sql("select peak_elec from tiqmf14 where dep_name = '3号高炉'"));
            Assert.Equal(3, grid.EFUserRows);
        });

        /// <summary>
        /// Project names come from tiqmf26 through a cell button. Pick(2) is set before
        /// ClickCellButton, and the expected result is 码头起重, the second seeded row. The insert goes
        /// only to tiqmf23 with the current month, and tiqmf14 stays empty.
        /// </summary>
        [Fact]
        public void MF14F3AddsAProjectPickedFromIqmf26() => Ui(() =>
        {
            Sql("insert into tiqmf26 (serial_no, project_name) values ('000001', '路灯照明'), ('000002', '码头起重');");
            EFForm form = Open("IQMF14");
            var grid = Grid(form, "efGrid2");
            Tab(form, 1);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("项目名称不能为空", form.EFMsgInfo);

            Pick(2);
            ClickCellButton(grid, 1, "project_name");
            Assert.Equal("码头起重", grid[1, "project_name"]);
            grid[1, "month_elec"] = "55";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { ThisMonth + " 码头起重 55" }, Sql("select concat_ws(' ', stat_mon, project_name, month_elec) from tiqmf23"));
            Assert.Equal(0, Count("tiqmf14"));
        });

        [Fact]
        public void MF14F4ModifiesTheTickedRowsOfThisMonthOnly() => Ui(() =>
        {
            // Both months are seeded by joining two formatted seeds. Only ticked row 2 changes to
            // 222, and the unticked row keeps 100. DEP_NAME becomes editable again after the save.
            Sql(string.Format(Mf14Seed, ThisMonth) + string.Format(Mf14Seed, LastMonth));
            EFForm form = Query("IQMF14", ThisMonth);
            var grid = Grid(form);
            Press(form, "F4");
            Assert.False(grid.Cols["DEP_NAME"].AllowEditing);
            grid[2, "check_option"] = true;
            grid[2, "month_elec"] = "222";
            Press(form, "F4");
            Assert.Equal(new[] { "100", "222" }, Sql($"select month_elec from tiqmf14 where stat_mon = '{ThisMonth}' order by dep_name"));
            Assert.True(grid.Cols["DEP_NAME"].AllowEditing);

            // On the department tab a past month is refused just as on IQMF15-17, and F2 stays
            // disabled afterwards.
            Type(form, "efLabelText1", LastMonth);
            Press(form, "F2");
            Press(form, "F4");
            grid[1, "check_option"] = true;
            Press(form, "F4");
            Assert.Equal(new[] { "只能修改当月数据！" }, Boxes);
            Assert.False(Enabled(form, "F2"));
        });

        /// <summary>
        /// Cancel in modify mode on tab 1 brings back the queried values 30 and 40 in place of the
        /// unsaved 999. It also enables the grid and F2 again.
        /// </summary>
        [Fact]
        public void MF14F4CancelDropsTheEditsOfTheActiveTab() => Ui(() =>
        {
            Sql(string.Format(Mf14Seed, ThisMonth));
            EFForm form = Open("IQMF14");
            var grid = Grid(form, "efGrid2");
            Tab(form, 1);
            Type(form, "efLabelText1", ThisMonth);
            Press(form, "F2");
            Press(form, "F4");
            grid[1, "month_elec"] = "999";
            Press(form, "Cancel");
            Assert.Equal(new[] { "30", "40" }, Column(grid, "month_elec"));
            Assert.True(grid.Enabled);
            Assert.True(Enabled(form, "F2"));
        });

        /// <summary>
        /// F5 on tab 1 deletes only from tiqmf23, so tiqmf14 keeps its two rows. The test expects
        /// project_name to stay locked after a modify is cancelled. It expects a completed delete
        /// to make both project_name and STAT_MON editable again.
        /// </summary>
        [Fact]
        public void MF14F5DeletesOnTheActiveTabAndReopensItsColumns() => Ui(() =>
        {
            Sql(string.Format(Mf14Seed, "202001"));
            EFForm form = Open("IQMF14");
            var grid = Grid(form, "efGrid2");
            Tab(form, 1);
            Type(form, "efLabelText1", "202001");
            Press(form, "F2");
            Press(form, "F5");
            Press(form, "Cancel");
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);

            Press(form, "F4");
            Press(form, "Cancel");
            Assert.False(grid.Cols["project_name"].AllowEditing);
            Press(form, "F5");
            grid[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal(new[] { "路灯照明" }, Sql("select project_name from tiqmf23"));
            Assert.Equal(2, Count("tiqmf14"));
            Assert.Equal(new[] { "路灯照明" }, Column(grid, "project_name"));
            Assert.True(grid.Cols["project_name"].AllowEditing);
            Assert.True(grid.Cols["STAT_MON"].AllowEditing);
        });

        // ---- IQMF18: monthly stock-yard records, materials through the pop-up FormIQMF18_pop ----

        const string Mf18Seed = "insert into tiqmf18 (stat_mon, stock_yard_code, stock_no, heat_no) values ('{0}', 'A01', 'S1', 'H1'), ('{0}', 'A02', 'S2', 'H2');";

        /// <summary>
        /// The month filter works as on IQMF15-17. heat_no is checked to show that more than the
        /// key column is loaded.
        /// </summary>
        [Fact]
        public void MF18F2QueriesTheMonthTyped() => Ui(() =>
        {
            Sql(string.Format(Mf18Seed, "202001"));
            EFForm form = Open("IQMF18");
            var grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(new[] { "请输入查询条件!格式如 200609" }, Boxes);
            Type(form, "efLabelText1", "202001");
            Press(form, "F2");
            Assert.Equal(new[] { "A01", "A02" }, Column(grid, "stock_yard_code"));
            Assert.Equal(new[] { "H1", "H2" }, Column(grid, "heat_no"));
        });

        /// <summary>
        /// The checks run in this order: empty stock yard code, month length ("2026" has four
        /// characters) and duplicate yard for the same month. This screen names its month column in
        /// lower case, stat_mon.
        /// </summary>
        [Fact]
        public void MF18F3AddsARowButNoEmptyYardShortMonthOrDuplicate() => Ui(() =>
        {
            Sql(string.Format(Mf18Seed, ThisMonth));
            EFForm form = Open("IQMF18");
            var grid = Grid(form);
            Press(form, "F3");
            Assert.Equal(ThisMonth, grid[1, "stat_mon"]);
            Press(form, "F3");
            Assert.Equal("仓库编号不能为空", form.EFMsgInfo);
            grid[1, "stock_yard_code"] = "A01";
            grid[1, "stat_mon"] = "2026";
            Press(form, "F3");
            Assert.Equal("统计月份应为6位！", form.EFMsgInfo);
            grid[1, "stat_mon"] = ThisMonth;
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);

            grid[1, "stock_yard_code"] = "B01";
            grid[1, "mat_weight"] = "25.3";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "25.3" }, Sql("select mat_weight from tiqmf18 where stock_yard_code = 'B01'"));
        });

        /// <summary>
        /// Dialog sets up a handler for the pop-up, and ClickCellButton on stock_no opens it. The
        /// six pop-up fields map in order onto stock_no, heat_no, sg_sign, sg_std, mat_thick and
        /// mat_width. EF_Args.common_parameter_1 is shared state and must be empty once the pop-up
        /// has returned. The following F3 stores all six values.
        /// </summary>
        [Fact]
        public void MF18CellButtonFillsTheMaterialFromThePopUp() => Ui(() =>
        {
            EFForm form = Open("IQMF18");
            var grid = Grid(form);
            Press(form, "F3");
            grid[1, "stock_yard_code"] = "B01";
            Dialog(pop =>
            {
                string[] values = { "S0002", "H456", "Q235B", "GB700", "12", "1500" };
                // Field index i + 1 receives values[i], so efLabelText1 gets S0002 and
                // efLabelText6 gets 1500.
                for (int i = 0; i < 6; i++) Find<EFLabelText>(pop, "efLabelText" + (i + 1)).EFEnterText = values[i];
                Find<Button>(pop, "btnOK").PerformClick();
            });
            ClickCellButton(grid, 1, "stock_no");
            Assert.Equal(new[] { "S0002", "H456", "Q235B", "GB700", "12", "1500" },
                new[] { "stock_no", "heat_no", "sg_sign", "sg_std", "mat_thick", "mat_width" }.Select(c => grid.GetDataDisplay(1, c)));
            Assert.Equal("", EF_Args.common_parameter_1);

            Press(form, "F3");
            Assert.Equal(new[] { "S0002 H456 Q235B GB700 12 1500" },
                Sql("select concat_ws(' ', stock_no, heat_no, sg_sign, sg_std, mat_thick, mat_width) from tiqmf18"));
        });

        /// <summary>
        /// Unlike IQMF14-17, there is no current-month rule here, so a row from 202001 can still be
        /// modified. Both stock_yard_code and stat_mon are locked while modifying.
        /// </summary>
        [Fact]
        public void MF18F4ModifiesTheTickedRowsOfAnyMonth() => Ui(() =>
        {
            Sql(string.Format(Mf18Seed, "202001"));
            EFForm form = Query("IQMF18", "202001");
            var grid = Grid(form);
            Press(form, "F4");
            Assert.False(grid.Cols["stock_yard_code"].AllowEditing);
            Assert.False(grid.Cols["stat_mon"].AllowEditing);
            grid[2, "check_option"] = true;
            grid[2, "heat_no"] = "H9";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "H1", "H9" }, Sql("select heat_no from tiqmf18 order by stock_yard_code"));
        });

        /// <summary>
        /// Ticking row 1 deletes A01. Both the table and the requeried grid must then hold only
        /// A02.
        /// </summary>
        [Fact]
        public void MF18F5DeletesTheTickedRows() => Ui(() =>
        {
            Sql(string.Format(Mf18Seed, "202001"));
            EFForm form = Query("IQMF18", "202001");
            var grid = Grid(form);
            Press(form, "F5");
            grid[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "A02" }, Sql("select stock_yard_code from tiqmf18"));
            Assert.Equal(new[] { "A02" }, Column(grid, "stock_yard_code"));
        });

        // ---- IQMF24: energy-medium item codes ----

        const string Mf24Seed = "insert into tiqmf24 (item_code, project_name) values ('E01', '高炉煤气'), ('E02', '焦炉煤气');";

        /// <summary>
        /// An empty code field is not refused here: F2 lists every code. Typing E02 narrows the
        /// result to that single code.
        /// </summary>
        [Fact]
        public void MF24F2QueriesTheCodeTypedOrAll() => Ui(() =>
        {
            Sql(Mf24Seed);
            EFForm form = Open("IQMF24");
            var grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(new[] { "高炉煤气", "焦炉煤气" }, Column(grid, "project_name"));
            Type(form, "efLabelText1", "E02");
            Press(form, "F2");
            Assert.Equal(new[] { "E02" }, Column(grid, "item_code"));
        });

        /// <summary>
        /// The checks are an empty code and then a duplicate of the seeded E01. After E03 is added
        /// the grid lists all three codes, so the screen shows the full set again.
        /// </summary>
        [Fact]
        public void MF24F3AddsACodeButNoEmptyOrDuplicate() => Ui(() =>
        {
            Sql(Mf24Seed);
            EFForm form = Open("IQMF24");
            var grid = Grid(form);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("能源介质项目代码不能为空", form.EFMsgInfo);
            grid[1, "item_code"] = "E01";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            grid[1, "item_code"] = "E03";
            grid[1, "project_name"] = "蒸汽";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "E01", "E02", "E03" }, Column(grid, "item_code"));
            Assert.Equal(new[] { "蒸汽" }, Sql("select project_name from tiqmf24 where item_code = 'E03'"));
        });

        /// <summary>
        /// item_code is locked while modifying. The ticked row is saved with its new name and the
        /// other row keeps its name.
        /// </summary>
        [Fact]
        public void MF24F4ModifiesTheNameByCode() => Ui(() =>
        {
            Sql(Mf24Seed);
            EFForm form = Open("IQMF24");
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F4");
            Assert.False(grid.Cols["item_code"].AllowEditing);
            grid[1, "check_option"] = true;
            grid[1, "project_name"] = "转炉煤气";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "转炉煤气", "焦炉煤气" }, Sql("select project_name from tiqmf24 order by item_code"));
        });

        /// <summary>
        /// Only ticked row 2 (E02) is deleted, after one delete attempt has been cancelled.
        /// </summary>
        [Fact]
        public void MF24F5DeletesTheTickedCodesOrIsCancelled() => Ui(() =>
        {
            Sql(Mf24Seed);
            EFForm form = Open("IQMF24");
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F5");
            Press(form, "Cancel");
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);
            Press(form, "F5");
            grid[2, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "E01" }, Sql("select item_code from tiqmf24"));
        });

        // ---- IQMF25: technical-economic indicator codes per branch factory ----

        const string Mf25Seed = "insert into tiqmf25 (economic_indi, eco_indi_name, eco_indi_unit, factory_code, factory_name) values "
            + "('I01', '吨钢综合能耗', 'kgce/t', 'F1', '炼钢分厂'), ('I02', '高炉利用系数', 't/m3.d', 'F2', '炼铁分厂'), ('I03', '转炉作业率', '%', 'F1', '炼钢分厂');";

        /// <summary>
        /// efLabelText2 filters by factory and efLabelText1 by indicator, and the two filters
        /// combine. Factory F1 is still typed when I03 is entered, so one row matches. With both
        /// fields empty, all three rows are returned.
        /// </summary>
        [Fact]
        public void MF25F2QueriesByIndicatorAndFactory() => Ui(() =>
        {
            Sql(Mf25Seed);
            EFForm form = Open("IQMF25");
            var grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(3, grid.EFUserRows);
            Type(form, "efLabelText2", "F1");
            Press(form, "F2");
            Assert.Equal(new[] { "I01", "I03" }, Column(grid, "ECONOMIC_INDI"));
            Type(form, "efLabelText1", "I03");
            Press(form, "F2");
            Assert.Equal(new[] { "转炉作业率" }, Column(grid, "eco_indi_name"));
        });

        /// <summary>
        /// The checks are an empty code and then a duplicate of the seeded I02. F2 is disabled
        /// while the add is pending.
        /// </summary>
        [Fact]
        public void MF25F3AddsAnIndicatorButNoEmptyCodeOrDuplicate() => Ui(() =>
        {
            Sql(Mf25Seed);
            EFForm form = Open("IQMF25");
            var grid = Grid(form);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("技术经济指标代码不能为空", form.EFMsgInfo);
            Assert.False(Enabled(form, "F2"));
            grid[1, "ECONOMIC_INDI"] = "I02";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            grid[1, "ECONOMIC_INDI"] = "I04";
            grid[1, "eco_indi_name"] = "铁钢比";
            grid[1, "factory_code"] = "F2";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "铁钢比 F2" }, Sql("select concat_ws(' ', eco_indi_name, factory_code) from tiqmf25 where economic_indi = 'I04'"));
        });

        /// <summary>
        /// ECONOMIC_INDI is locked while modifying. Factory code and unit of ticked row 2 (I02) are
        /// both saved, and the row is found again by its code.
        /// </summary>
        [Fact]
        public void MF25F4ModifiesByIndicatorCode() => Ui(() =>
        {
            Sql(Mf25Seed);
            EFForm form = Open("IQMF25");
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F4");
            Assert.False(grid.Cols["ECONOMIC_INDI"].AllowEditing);
            grid[2, "check_option"] = true;
            grid[2, "factory_code"] = "F3";
            grid[2, "eco_indi_unit"] = "t/(m3.d)";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "F3 t/(m3.d)" }, Sql("select concat_ws(' ', factory_code, eco_indi_unit) from tiqmf25 where economic_indi = 'I02'"));
        });

        /// <summary>
        /// Rows 1 and 3 are both ticked, so a single F5 deletes I01 and I03 and leaves I02.
        /// </summary>
        [Fact]
        public void MF25F5DeletesTheTickedIndicators() => Ui(() =>
        {
            Sql(Mf25Seed);
            EFForm form = Open("IQMF25");
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F5");
            grid[1, "check_option"] = true;
            grid[3, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "I02" }, Sql("select economic_indi from tiqmf25"));
        });

        // ---- the rules these jobs rest on ----

        [Fact]
        public void Iqmf25InqAnswersCodeNameAndUnitAtColumns5To7AsFormIQMF02ReadsThem() => Ui(() =>
        {
            // Calls the service without the screen. The input holds one column, eco_indi_name,
            // with a single space as its value, and the test expects all three seeded rows back.
            // Skip(5) means the zero-based positions 5, 6 and 7 must be code, name and unit,
            // compared in lower case. Row 2 must carry 高炉利用系数, the second seeded indicator.
            Sql(Mf25Seed);
            var input = new EIInfo();
            input.SetColName(1, "eco_indi_name");
            input.SetColVal(1, 1, " ");
            EIInfo answer = EITuxedo.CallService("iqmf25_inq", input);
            Assert.Equal(3, answer.blk_info[0].Row);
            string[] names = answer.blk_info[0].colname;
            Assert.Equal(new[] { "economic_indi", "eco_indi_name", "eco_indi_unit" }, names.Skip(5).Take(3).Select(n => n.ToLower()));
            Assert.Equal("高炉利用系数", answer.GetColVal(2, names[6]));
        });

        /// <summary>
        /// For each grid the column count must match EFCols, and column 1 must be check_option
        /// captioned 选择. Every column from index 2 to the end must exist in its table in the
        /// current database. Range(2, Count - 2) covers indexes 2 to Count - 1, so with 10 columns
        /// it checks 2 to 9. Except leaves the names the table lacks, and that set must be empty.
        /// </summary>
        [Theory]
        [InlineData("IQMF14", "efGrid1", "tiqmf14")]
        [InlineData("IQMF14", "efGrid2", "tiqmf23")]
        [InlineData("IQMF15", "efGrid1", "tiqmf15")]
        [InlineData("IQMF16", "efGrid1", "tiqmf16")]
        [InlineData("IQMF17", "efGrid1", "tiqmf17")]
        [InlineData("IQMF18", "efGrid1", "tiqmf18")]
        [InlineData("IQMF24", "efGrid1", "tiqmf24")]
        [InlineData("IQMF25", "efGrid1", "tiqmf25")]
        public void EachGridHasItsDesignersColumnsAndKeepsThemAllInItsTable(string screen, string gridName, string table) => Ui(() =>
        {
            var grid = Find<EFGrid>(Open(screen), gridName);
            Assert.Equal(grid.EFCols, grid.Cols.Count);
            Assert.Equal("check_option", grid.Cols[1].Name);
            Assert.Equal("选择", grid.Cols[1].Caption);
            var columns = Sql($"select column_name from information_schema.columns where table_schema = database() and table_name = '{table}'");
            Assert.Equal(new string[0], Enumerable.Range(2, grid.Cols.Count - 2).Select(c => grid.Cols[c].Name.ToLower()).Except(columns));
        });
    }
}
