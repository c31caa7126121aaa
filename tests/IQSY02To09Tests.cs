/*
 * Drives screens IQSY02 to IQSY09 as a user would and checks the rules behind each key. Each test
 * seeds tables with Sql, then opens or queries a screen. It presses the screen's buttons, sets
 * grid cells and checks the message line, the captured message boxes, the grid and the table rows.
 * The add, modify and delete keys work in two presses: the first puts the grid in that mode and
 * the second commits the new or ticked rows, while Cancel backs out. Ui resets the database before
 * every test, so one test's seed never reaches another.
 */
using System.Linq;
using System.Windows.Forms;
using EF;
using Xunit;
using static IQ.Tests.Kit;

namespace IQ.Tests
{
    /// <summary>Screens IQSY02-IQSY09: each job through the screen's own keys, and the rules they rest on.</summary>
    public class IQSY02To09Tests
    {
        // IQSY02: one record per month

        [Fact]
        public void SY02F2QueriesTheMonthTyped() => Ui(() =>
        {
            // Two months are seeded so the query has something to filter out: only 202611 should
            // come back.
            Sql("insert into tiqsy02 values ('202611', '12'), ('202612', '7');");
            EFForm form = Open("IQSY02");
            // With the condition box still empty, F2 shows a message box giving the month format
            // instead of querying; Kit's timer answers the box and records its text in Boxes.
            Press(form, "F2");
            Assert.Equal(new[] { "请输入查询条件!格式如 200609" }, Boxes);
            Type(form, "efLabelText1", "202611");
            Press(form, "F2");
            // Only the typed month's row is listed, with its value 12; the 202612 row holding 7 is
            // left out.
            Assert.Equal(new[] { "12" }, Column(Grid(form), "stat_value"));
        });

        /// <summary>
        /// The first F3 opens a row and the second saves it; a second add of the same month is
        /// refused and stays open until Cancel.
        /// </summary>
        [Fact]
        public void SY02F3AddsThisMonthOnceOnly() => Ui(() =>
        {
            EFForm form = Open("IQSY02");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            // The opened row already carries the current month as yyyyMM, so the user only fills
            // the value.
            Assert.Equal(ThisMonth, grid[1, "stat_mon"]);
            grid[1, "stat_value"] = "5";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // concat_ws joins month and value with one space; a single result row proves the save
            // wrote exactly once.
            Assert.Equal(new[] { ThisMonth + " 5" }, Sql("select concat_ws(' ', stat_mon, stat_value) from tiqsy02"));

            // Opens a second add row, row 2, which again defaults to this month and so repeats the
            // key just saved.
            Press(form, "F3");
            grid[2, "stat_value"] = "6";
            Press(form, "F3");
            // The repeated month is refused as breaking uniqueness, not saved a second time.
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            // A refused add stays open, so the query key stays disabled while the add is pending.
            Assert.False(Enabled(form, "F2"));
            // With the month blanked, the empty-month message replaces the uniqueness one, so a
            // blank month is stopped on the screen.
            grid[2, "stat_mon"] = "";
            Press(form, "F3");
            Assert.Equal("统计月份不能为空", form.EFMsgInfo);
            Press(form, "Cancel");
            // Cancel removes only the unsaved row; the row saved earlier stays, leaving one user
            // row.
            Assert.Equal(1, grid.EFUserRows);
        });

        /// <summary>
        /// Modify is limited to the ticked row, and the month column cannot be changed.
        /// </summary>
        [Fact]
        public void SY02F4ModifiesTheTickedMonth() => Ui(() =>
        {
            Sql("insert into tiqsy02 values ('202611', '12');");
            EFForm form = Query("IQSY02", "202611");
            EFGrid grid = Grid(form);
            // The first F4 switches the grid into modify mode, in which stat_mon is locked.
            Press(form, "F4");
            Assert.False(grid.Cols["stat_mon"].AllowEditing);
            // The row is ticked before its value changes, because only ticked rows are written.
            grid[1, "check_option"] = true;
            grid[1, "stat_value"] = "13";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            // The table's only row now holds 13 in place of 12.
            Assert.Equal(new[] { "13" }, Sql("select stat_value from tiqsy02"));
        });

        /// <summary>
        /// Delete needs a ticked row; the untouched 202612 row must survive.
        /// </summary>
        [Fact]
        public void SY02F5DeletesTheTickedMonth() => Ui(() =>
        {
            Sql("insert into tiqsy02 values ('202611', '12'), ('202612', '7');");
            EFForm form = Query("IQSY02", "202611");
            Press(form, "F5");
            // Pressing F5 again with nothing ticked gives the select-first message and deletes
            // nothing.
            Press(form, "F5");
            Assert.Equal("操作前请先选择记录！", form.EFMsgInfo);
            // Row 1 is the 202611 row, the only one the query listed.
            Grid(form)[1, "check_option"] = true;
            Press(form, "F5");
            // Only 202612 is left, since it was never in the grid.
            Assert.Equal(new[] { "202612" }, Sql("select stat_mon from tiqsy02"));
        });

        // IQSY03: daily discipline inspections, keyed by date, inspection date and name

        const string SY03Seed = "insert into tiqsy03 (stat_data, inspect_date, disobey_name, remark) values ('{0}', '{0}', '张三', 'a'), ('{0}', '{0}', '李四', 'b'), ('20200105', '20200105', '王五', 'c');";

        /// <summary>
        /// Today's two rows are queried, and an empty condition is met with the day-format box.
        /// </summary>
        [Fact]
        public void SY03F2QueriesTheDayTyped() => Ui(() =>
        {
            // string.Format puts today into both dates of the first two seed rows; the third row
            // keeps its fixed older day.
            Sql(string.Format(SY03Seed, Today));
            EFForm form = Query("IQSY03", Today);
            // The older day's row is left out; today's two rows come back in seed order.
            Assert.Equal(new[] { "张三", "李四" }, Column(Grid(form), "disobey_name"));
            Type(form, "efLabelText1", "");
            Press(form, "F2");
            // The hint asks for eight digits, a day rather than IQSY02's six-digit month.
            Assert.Equal(new[] { "请输入查询条件!格式如 20060908" }, Boxes);
        });

        /// <summary>
        /// Add needs an inspection date and a name, and stat_data must be eight digits long.
        /// </summary>
        [Fact]
        public void SY03F3NeedsDateAndNameAndEightDigits() => Ui(() =>
        {
            EFForm form = Open("IQSY03");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            // F3 fills stat_data with today but leaves the inspection date and the name blank.
            Assert.Equal(Today, grid[1, "stat_data"]);
            grid[1, "inspect_date"] = Today;
            Press(form, "F3");
            // With only the name missing, the combined date-and-name message shows, so both must
            // be filled.
            Assert.Equal("检查日期和违纪姓名不能为空", form.EFMsgInfo);
            grid[1, "disobey_name"] = "张三";
            // A seven-digit day is set to fail the length check, which accepts eight digits only.
            grid[1, "stat_data"] = "2026121";
            Press(form, "F3");
            Assert.Equal("统计日期应为八位！", form.EFMsgInfo);
            grid[1, "stat_data"] = Today;
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // Row 2 gets the same default stat_data, inspection date and name as row 1, so its key
            // repeats.
            Press(form, "F3");
            grid[2, "inspect_date"] = Today;
            grid[2, "disobey_name"] = "张三";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            // The refused row never reached the table; only the first add is counted.
            Assert.Equal(1, Count("tiqsy03"));
        });

        /// <summary>
        /// In modify mode only the tick box and remark are open, and the save writes just the
        /// ticked row.
        /// </summary>
        [Fact]
        public void SY03F4OpensTheRowsButNotTheirKeys() => Ui(() =>
        {
            Sql(string.Format(SY03Seed, Today));
            EFForm form = Query("IQSY03", Today);
            EFGrid grid = Grid(form);
            Press(form, "F4");
            Assert.True(grid.Cols["check_option"].AllowEditing);
            Assert.True(grid.Cols["remark"].AllowEditing);
            // DoesNotContain with a predicate passes only when none of the three key columns
            // allows editing.
            Assert.DoesNotContain(new[] { "stat_data", "inspect_date", "disobey_name" }, c => grid.Cols[c].AllowEditing);
            grid[1, "check_option"] = true;
            grid[1, "remark"] = "改";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            // The remark changes only on 张三's row; 李四's row keeps 'b'.
            Assert.Equal(new[] { "改" }, Sql("select remark from tiqsy03 where disobey_name = '张三'"));
        });

        /// <summary>
        /// A row from another month may be ticked and edited, but its save is refused.
        /// </summary>
        [Fact]
        public void SY03F4ChangesOnlyThisMonth() => Ui(() =>
        {
            Sql(string.Format(SY03Seed, Today));
            // Querying the older day lists only 王五's row, which belongs to a month other than the
            // current one.
            EFForm form = Query("IQSY03", "20200105");
            EFGrid grid = Grid(form);
            Press(form, "F4");
            grid[1, "check_option"] = true;
            grid[1, "remark"] = "改";
            Press(form, "F4");
            // The save is turned down by a message box saying only the current month's data can be
            // changed.
            Assert.Equal(new[] { "只能修改当月数据！" }, Boxes);
            // The modify stays open after the refusal, so F2 is still disabled.
            Assert.False(Enabled(form, "F2"));
            // The table still holds the seeded remark 'c'.
            Assert.Equal(new[] { "c" }, Sql("select remark from tiqsy03 where disobey_name = '王五'"));
        });

        /// <summary>
        /// Deleting a ticked row removes it from both the grid and the table.
        /// </summary>
        [Fact]
        public void SY03F5DeletesTheTickedRows() => Ui(() =>
        {
            Sql(string.Format(SY03Seed, Today));
            EFForm form = Query("IQSY03", Today);
            Press(form, "F5");
            // In delete mode remark is locked as well, so only the tick box can change.
            Assert.False(Grid(form).Cols["remark"].AllowEditing);
            Grid(form)[1, "check_option"] = true;
            Press(form, "F5");
            // The grid now shows only today's remaining row.
            Assert.Equal(new[] { "李四" }, Column(Grid(form), "disobey_name"));
            // Two rows remain: 李四's and the older day's 王五.
            Assert.Equal(2, Count("tiqsy03"));
        });

        // IQSY04: monthly rows by 序号

        const string SY04Seed = "insert into tiqsy04 (stat_mon, seq_id, stat_item) values ('202611', '1', '钢'), ('202611', '2', '铁'), ('202612', '1', '材');";

        /// <summary>
        /// The typed month selects its rows only.
        /// </summary>
        [Fact]
        public void SY04F2QueriesTheMonthTyped() => Ui(() =>
        {
            Sql(SY04Seed);
            EFForm form = Query("IQSY04", "202611");
            // The 202612 row, 材, is excluded.
            Assert.Equal(new[] { "钢", "铁" }, Column(Grid(form), "stat_item"));
        });

        /// <summary>
        /// An add needs a seq_id that is not already used in its month.
        /// </summary>
        [Fact]
        public void SY04F3NeedsASeqIdUniqueInItsMonth() => Ui(() =>
        {
            Sql(SY04Seed);
            EFForm form = Open("IQSY04");
            EFGrid grid = Grid(form);
            // F3 opens a row; the second press, with seq_id blank, gives the seq_id-required
            // message.
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("序号不能为空", form.EFMsgInfo);
            grid[1, "stat_mon"] = "202611";
            // Seq_id 2 under 202611 repeats a seeded key, so the save is refused.
            grid[1, "seq_id"] = "2";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            grid[1, "seq_id"] = "3";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // After the save the grid lists all three 202611 rows, seeded 1 and 2 plus the new 3,
            // not just the added row.
            Assert.Equal(new[] { "1", "2", "3" }, Column(grid, "seq_id"));
        });

        /// <summary>
        /// A modify changes only the row that matches both the month and the seq_id.
        /// </summary>
        [Fact]
        public void SY04F4ModifiesByMonthAndSeqId() => Ui(() =>
        {
            Sql(SY04Seed);
            EFForm form = Query("IQSY04", "202611");
            EFGrid grid = Grid(form);
            Press(form, "F4");
            // seq_id is locked in modify mode, being part of the row's key.
            Assert.False(grid.Cols["seq_id"].AllowEditing);
            grid[1, "check_option"] = true;
            grid[1, "month_plan"] = "100";
            Press(form, "F4");
            // Ordered by month and then seq_id, only (202611, 1) becomes 100; (202612, 1) shares
            // seq_id 1 and stays null, so the month also limits the update.
            Assert.Equal(new[] { "100", null, null }, Sql("select month_plan from tiqsy04 order by stat_mon, seq_id"));
        });

        /// <summary>
        /// The ticked row's delete is confirmed on the message line.
        /// </summary>
        [Fact]
        public void SY04F5DeletesTheTickedRow() => Ui(() =>
        {
            Sql(SY04Seed);
            EFForm form = Query("IQSY04", "202611");
            Press(form, "F5");
            // Row 2 of the 202611 query is 铁.
            Grid(form)[2, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            // Left are 钢 from 202611 and 材 from 202612.
            Assert.Equal(new[] { "钢", "材" }, Sql("select stat_item from tiqsy04 order by stat_mon, seq_id"));
        });

        // IQSY05: monthly records per level-2 department (grid field result, named efGrid1)

        const string Departments = "insert into tiqfi08 values ('0101', '炼铁一车间'), ('0201', '炼钢一车间');";
        /// <summary>
        /// Two departments share one month; their values 1 and 2 let the modify test tell the rows
        /// apart.
        /// </summary>
        const string SY05Seed = "insert into tiqsy05 (stat_mon, dept_l2_name, dept_l2_code, stat_value) values ('202611', '炼铁一车间', '0101', '1'), ('202611', '炼钢一车间', '0201', '2');";

        [Fact]
        public void SY05F2QueriesTheMonthTyped() => Ui(() =>
        {
            Sql(SY05Seed);
            EFForm form = Query("IQSY05", "202611");
            // Both departments' rows for the month are listed by code.
            Assert.Equal(new[] { "0101", "0201" }, Column(Grid(form), "dept_l2_code"));
        });

        [Fact]
        public void SY05F3PicksTheDepartmentFromTheCodeTable() => Ui(() =>
        {
            // The picker's rows come from this table: choosing its second row below yields 0201.
            Sql(Departments);
            EFForm form = Open("IQSY05");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            Press(form, "F3");
            // Saving the blank row stops at the department-name check.
            Assert.Equal("一级部门名称不能为空", form.EFMsgInfo);
            // Pick is queued before the click because the list opens as a modal window, and Kit's
            // timer hands it to the queued handler; row 2 fills both the name and the code.
            Pick(2);
            ClickCellButton(grid, 1, "dept_l2_name");
            Assert.Equal("0201", grid[1, "dept_l2_code"]);
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // The saved row carries this month, the picked name and the code the picker filled.
            Assert.Equal(new[] { ThisMonth + " 炼钢一车间 0201" }, Sql("select concat_ws(' ', stat_mon, dept_l2_name, dept_l2_code) from tiqsy05"));
        });

        /// <summary>
        /// With tiqfi08 empty, the cell's picker button reports that and leaves the row blank.
        /// </summary>
        [Fact]
        public void SY05PickerSaysWhenTheCodeTableIsEmpty() => Ui(() =>
        {
            EFForm form = Open("IQSY05");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            // The code cell's button opens the same picker.
            ClickCellButton(grid, 1, "dept_l2_code");
            Assert.Equal(new[] { "部门代码表中还没有数据" }, Boxes);
            // No department is filled in after the message.
            Assert.Equal("", grid.GetDataDisplay(1, "dept_l2_name"));
        });

        [Fact]
        public void SY05F4ModifiesButKeepsTheDepartment() => Ui(() =>
        {
            Sql(SY05Seed);
            EFForm form = Query("IQSY05", "202611");
            EFGrid grid = Grid(form);
            Press(form, "F4");
            // Both department columns are locked in modify mode.
            Assert.False(grid.Cols["dept_l2_name"].AllowEditing || grid.Cols["dept_l2_code"].AllowEditing);
            grid[2, "check_option"] = true;
            grid[2, "stat_value"] = "20";
            Press(form, "F4");
            // Ordered by code, 0101 keeps 1 and 0201 becomes 20.
            Assert.Equal(new[] { "1", "20" }, Sql("select stat_value from tiqsy05 order by dept_l2_code"));
        });

        [Fact]
        public void SY05F5DeletesTheTickedDepartment() => Ui(() =>
        {
            Sql(SY05Seed);
            EFForm form = Query("IQSY05", "202611");
            Press(form, "F5");
            Grid(form)[1, "check_option"] = true;
            Press(form, "F5");
            // Row 1 was 0101, so only 0201 remains.
            Assert.Equal(new[] { "0201" }, Sql("select dept_l2_code from tiqsy05"));
        });

        /// <summary>
        /// F9 fills one row per department for this month, checks every row before writing, and
        /// refuses a repeat.
        /// </summary>
        [Fact]
        public void SY05F9AddsAMonthRowPerDepartmentOnce() => Ui(() =>
        {
            // F9's rows come from tiqfi09, not from tiqfi08, which the picker uses.
            Sql("insert into tiqfi09 values ('0101', '炼铁一车间'), ('0201', '炼钢一车间');");
            EFForm form = Open("IQSY05");
            EFGrid grid = Grid(form);
            Press(form, "F9");
            Assert.Equal(new[] { "0101", "0201" }, Column(grid, "dept_l2_code"));
            // F9 ticks every row it adds, here both departments.
            Assert.Equal(2, grid.EFChoiceCount);
            Assert.Equal(new[] { ThisMonth, ThisMonth }, Column(grid, "stat_mon"));
            // Row 2 gets a five-digit month to fail the six-digit check.
            grid[2, "stat_mon"] = "20261";
            Press(form, "F9");
            Assert.Equal("统计月份应为六位！", form.EFMsgInfo);
            // Row 1 was valid but is not written either, so the whole batch is checked before any
            // insert.
            Assert.Equal(0, Count("tiqsy05"));
            grid[2, "stat_mon"] = ThisMonth;
            Press(form, "F9");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(2, Count("tiqsy05"));

            // A second F9 adds the same two departments for the same month, so their keys repeat.
            Press(form, "F9");
            Press(form, "F9");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            Press(form, "Cancel");
            // Cancel drops every unsaved F9 row, leaving the grid empty.
            Assert.Equal(0, grid.EFUserRows);
            // The two rows saved earlier are untouched.
            Assert.Equal(2, Count("tiqsy05"));
        });

        /// <summary>
        /// After a cancelled F9, new F9 and F3 rows must still accept typing.
        /// </summary>
        [Fact]
        public void SY05CancellingF9LeavesF9AndF3RowsOpenToTyping() => Ui(() =>
        {
            Sql("insert into tiqfi09 values ('0101', '炼铁一车间'), ('0201', '炼钢一车间');");
            Sql(Departments);
            EFForm form = Open("IQSY05");
            EFGrid grid = Grid(form);
            // F9 is opened and then cancelled before the real checks.
            Press(form, "F9");
            Press(form, "Cancel");
            Press(form, "F9");
            // Edit types through the grid's own key handling, which consults AllowEditing and
            // BeforeEdit, so true means the cell really took the input.
            Assert.True(Edit(grid, 1, "stat_value", "7"));
            Press(form, "Cancel");
            Press(form, "F3");
            // The F3 row, opened after the second cancel, must accept typing in the same way.
            Assert.True(Edit(grid, 1, "stat_value", "12"));
            Pick(1);
            ClickCellButton(grid, 1, "dept_l2_name");
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // The saved row joins this month, 0101 from the first picked row, and the typed value
            // 12.
            Assert.Equal(new[] { ThisMonth + " 0101 12" }, Sql("select concat_ws(' ', stat_mon, dept_l2_code, stat_value) from tiqsy05"));
        });

        [Fact]
        public void SY05F9WithNoDepartmentsLeavesNoStaleRows() => Ui(() =>
        {
            // Only tiqsy05 is seeded, so tiqfi09 gives F9 nothing to add.
            Sql(SY05Seed);
            EFForm form = Query("IQSY05", "202611");
            Press(form, "F9");
            // The two queried rows are cleared anyway, so no earlier row lingers in the F9 grid.
            Assert.Equal(0, Grid(form).EFUserRows);
        });

        [Fact]
        public void SY05F8OpensTheDepartmentCodes() => Ui(() =>
        {
            EFForm form = Open("IQSY05");
            Press(form, "F8");
            // F8 leaves the department-code screen open and visible among the application's forms.
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Name == "FormIQFI08" && f.Visible);
        });

        // IQSY06: monthly records per branch factory

        const string SY06Seed = "insert into tiqsy06 (stat_mon, dept_l1_code, dept_l1_name, stat_value) values ('202611', '01', '炼铁厂', '1'), ('202611', '02', '炼钢厂', '2');";

        /// <summary>
        /// The typed month's factories are listed by name.
        /// </summary>
        [Fact]
        public void SY06F2QueriesTheMonthTyped() => Ui(() =>
        {
            Sql(SY06Seed);
            EFForm form = Query("IQSY06", "202611");
            Assert.Equal(new[] { "炼铁厂", "炼钢厂" }, Column(Grid(form), "dept_l1_name"));
        });

        /// <summary>
        /// An add needs the factory code, which the picker fills, and a month that does not repeat.
        /// </summary>
        [Fact]
        public void SY06F3PicksTheFactoryAndNeedsItsCode() => Ui(() =>
        {
            Sql(SY06Seed);
            EFForm form = Open("IQSY06");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            // In add mode the factory name is open for editing, unlike in modify mode.
            Assert.True(grid.Cols["dept_l1_name"].AllowEditing);
            Press(form, "F3");
            // Saving the blank row stops at the factory-code check.
            Assert.Equal("分厂代码不能为空", form.EFMsgInfo);
            Pick(2);
            ClickCellButton(grid, 1, "dept_l1_name");
            // Picking row 2 fills both the code and the name of the same factory.
            Assert.Equal("02 炼钢厂", grid[1, "dept_l1_code"] + " " + grid[1, "dept_l1_name"]);
            grid[1, "stat_mon"] = "202611";
            Press(form, "F3");
            // (202611, 02) is already seeded, so the save is refused.
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            grid[1, "stat_mon"] = ThisMonth;
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // Under this month the factory saves, its code 02.
            Assert.Equal(new[] { "02" }, Sql("select dept_l1_code from tiqsy06 where stat_mon = '" + ThisMonth + "'"));
        });

        [Fact]
        public void SY06F4ModifiesButKeepsTheFactory() => Ui(() =>
        {
            Sql(SY06Seed);
            EFForm form = Query("IQSY06", "202611");
            EFGrid grid = Grid(form);
            Press(form, "F4");
            // The factory name is locked in modify mode.
            Assert.False(grid.Cols["dept_l1_name"].AllowEditing);
            grid[1, "check_option"] = true;
            grid[1, "remark"] = "备";
            Press(form, "F4");
            // Ordered by code, factory 01 gets the remark and 02 stays null.
            Assert.Equal(new[] { "备", null }, Sql("select remark from tiqsy06 order by dept_l1_code"));
        });

        [Fact]
        public void SY06F5DeletesTheTickedFactory() => Ui(() =>
        {
            Sql(SY06Seed);
            EFForm form = Query("IQSY06", "202611");
            Press(form, "F5");
            // Row 2 of the query is factory 02.
            Grid(form)[2, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal(new[] { "01" }, Sql("select dept_l1_code from tiqsy06"));
        });

        /// <summary>
        /// F6 appends this month's factory rows to the queried ones; Cancel takes them back, and a
        /// second press saves them.
        /// </summary>
        [Fact]
        public void SY06F6AddsAMonthRowPerFactoryOrTakesThemBack() => Ui(() =>
        {
            Sql(SY06Seed);
            EFForm form = Query("IQSY06", "202611");
            EFGrid grid = Grid(form);
            Press(form, "F6");
            // The two queried rows plus three added rows make five.
            Assert.Equal(5, grid.EFUserRows);
            // Only the three added rows are ticked; the queried two are not.
            Assert.Equal(3, grid.EFChoiceCount);
            Press(form, "Cancel");
            // Cancel removes the three added rows and keeps the queried two.
            Assert.Equal(2, grid.EFUserRows);

            Press(form, "F6");
            Press(form, "F6");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // Three rows are saved under this month, with codes 01, 02 and 03.
            Assert.Equal(new[] { "01", "02", "03" }, Sql("select dept_l1_code from tiqsy06 where stat_mon = '" + ThisMonth + "' order by 1"));
        });

        /// <summary>
        /// Validation covers the final new row as well.
        /// </summary>
        [Fact]
        public void SY06F6ChecksEveryNewRowUpToTheLast() => Ui(() =>
        {
            EFForm form = Open("IQSY06");
            EFGrid grid = Grid(form);
            Press(form, "F6");
            // grid.EFUserRows is the index of the last row, since rows count from 1.
            grid[grid.EFUserRows, "dept_l1_name"] = "";
            Press(form, "F6");
            Assert.Equal("一级部门名称不能为空", form.EFMsgInfo);
            // The blank last row stops the whole save before any row is written.
            Assert.Equal(0, Count("tiqsy06"));
        });

        // IQSY07: daily safety items; the layout spells STAT_DATA and SECU_ITEM as the code compares them

        [Fact]
        public void SY07F2QueriesTheDayTyped() => Ui(() =>
        {
            // A positional insert sets all four columns, the last to null.
            Sql("insert into tiqsy07 values ('20200105', '防火', '好', null), ('20200106', '防汛', '好', null);");
            EFForm form = Query("IQSY07", "20200105");
            Assert.Equal(new[] { "防火" }, Column(Grid(form), "secu_item"));
            // Column 2 is named in capitals as STAT_DATA.
            Assert.Equal("STAT_DATA", Grid(form).Cols[2].Name);
        });

        /// <summary>
        /// The day defaults to today, the item is required, and a repeated day and item pair is
        /// refused.
        /// </summary>
        [Fact]
        public void SY07F3AddsASafetyItemForToday() => Ui(() =>
        {
            EFForm form = Open("IQSY07");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            // The new row shows today in its STAT_DATA cell.
            Assert.Equal(Today, grid.GetDataDisplay(1, "STAT_DATA"));
            Press(form, "F3");
            Assert.Equal("安全事项不能为空", form.EFMsgInfo);
            grid[1, "SECU_ITEM"] = "防火";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Press(form, "F3");
            grid[2, "SECU_ITEM"] = "防火";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            // Only the first add is stored, joined here as today and its item.
            Assert.Equal(new[] { Today + " 防火" }, Sql("select concat_ws(' ', stat_data, secu_item) from tiqsy07"));
        });

        [Fact]
        public void SY07F4ChangesOnlyThisMonth() => Ui(() =>
        {
            // Today's row and the older day's row share one item and start with the same result.
            Sql("insert into tiqsy07 values ('" + Today + "', '防火', '好', null), ('20200105', '防火', '好', null);");
            EFForm form = Query("IQSY07", Today);
            EFGrid grid = Grid(form);
            Press(form, "F4");
            Assert.False(grid.Cols["SECU_ITEM"].AllowEditing);
            grid[1, "check_option"] = true;
            grid[1, "check_result"] = "差";
            // Today's row belongs to the current month, so its change saves.
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);

            Type(form, "efLabelText1", "20200105");
            Press(form, "F2");
            Press(form, "F4");
            grid[1, "check_option"] = true;
            grid[1, "check_result"] = "差";
            Press(form, "F4");
            // The older day's change is refused with the current-month-only box.
            Assert.Equal(new[] { "只能修改当月数据！" }, Boxes);
            // Ordered by day, the older row keeps 好 and today's now reads 差.
            Assert.Equal(new[] { "好", "差" }, Sql("select check_result from tiqsy07 order by stat_data"));
        });

        [Fact]
        public void SY07F5DeletesTheTickedItem() => Ui(() =>
        {
            // Two items are seeded on one day.
            Sql("insert into tiqsy07 values ('20200105', '防火', '好', null), ('20200105', '防汛', '好', null);");
            EFForm form = Query("IQSY07", "20200105");
            Press(form, "F5");
            // Row 1 holds 防汛, since 防火 is what remains after the delete.
            Grid(form)[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal(new[] { "防火" }, Sql("select secu_item from tiqsy07"));
        });

        // IQSY08: monthly logistics per project (tonnes)

        const string SY08Seed = "insert into tiqsy08 (stat_mon, project_name, seq_no, month_plan) values ('202611', '铁矿', '1', '10'), ('202611', '焦炭', '2', '20');";

        [Fact]
        public void SY08F2QueriesTheMonthTyped() => Ui(() =>
        {
            Sql(SY08Seed);
            EFForm form = Query("IQSY08", "202611");
            // The grid lists 焦炭 before 铁矿, the reverse of seq_no 1 and 2, and the modify and
            // delete tests below pick their rows by this order.
            Assert.Equal(new[] { "焦炭", "铁矿" }, Column(Grid(form), "PROJECT_NAME"));
        });

        /// <summary>
        /// An add needs a project name and a seq_no of at most three digits, and a month and
        /// project pair may not repeat.
        /// </summary>
        [Fact]
        public void SY08F3NeedsAProjectAndASeqNoOfThreeAtMost() => Ui(() =>
        {
            Sql(SY08Seed);
            EFForm form = Open("IQSY08");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            // The new row shows this month in STAT_MON.
            Assert.Equal(ThisMonth, grid.GetDataDisplay(1, "STAT_MON"));
            Press(form, "F3");
            Assert.Equal("项目名称不能为空", form.EFMsgInfo);
            grid[1, "PROJECT_NAME"] = "铁矿";
            grid[1, "seq_no"] = "1234";
            Press(form, "F3");
            // A four-digit seq_no is rejected by its length check.
            Assert.Equal("序列号不能超过3位!", form.EFMsgInfo);
            grid[1, "seq_no"] = "123";
            grid[1, "STAT_MON"] = "202611";
            Press(form, "F3");
            // seq_no 123 differs from the seeded 1, yet 202611 with 铁矿 is still refused, so the
            // clash is on the month and the project.
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            grid[1, "STAT_MON"] = ThisMonth;
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // Under this month the row saves with seq_no 123.
            Assert.Equal(new[] { "123" }, Sql("select seq_no from tiqsy08 where stat_mon = '" + ThisMonth + "'"));
        });

        [Fact]
        public void SY08F4ModifiesButKeepsMonthAndProject() => Ui(() =>
        {
            Sql(SY08Seed);
            EFForm form = Query("IQSY08", "202611");
            EFGrid grid = Grid(form);
            Press(form, "F4");
            Assert.False(grid.Cols["STAT_MON"].AllowEditing || grid.Cols["PROJECT_NAME"].AllowEditing);
            // seq_no stays editable in modify mode, while the month and the project are locked.
            Assert.True(grid.Cols["seq_no"].AllowEditing);
            // Row 2 is 铁矿, by the grid order noted above.
            grid[2, "check_option"] = true;
            grid[2, "month_actual"] = "9.5";
            Press(form, "F4");
            Assert.Equal(new[] { "9.5" }, Sql("select month_actual from tiqsy08 where project_name = '铁矿'"));
        });

        [Fact]
        public void SY08F5DeletesTheTickedProject() => Ui(() =>
        {
            Sql(SY08Seed);
            EFForm form = Query("IQSY08", "202611");
            Press(form, "F5");
            // Row 1 is 焦炭, so 铁矿 remains.
            Grid(form)[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal(new[] { "铁矿" }, Sql("select project_name from tiqsy08"));
        });

        // IQSY09: daily records per contract

        [Fact]
        public void SY09F2QueriesTheDayTyped() => Ui(() =>
        {
            // HT02 is inserted before HT01, and a third row sits on another day.
            Sql("insert into tiqsy09 (stat_data, contract_code) values ('20200105', 'HT02'), ('20200105', 'HT01'), ('20200106', 'HT03');");
            EFForm form = Query("IQSY09", "20200105");
            // Only the queried day's contracts are listed, with HT01 ahead of HT02.
            Assert.Equal(new[] { "HT01", "HT02" }, Column(Grid(form), "CONTRACT_CODE"));
        });

        [Fact]
        public void SY09F3NeedsAContractCode() => Ui(() =>
        {
            EFForm form = Open("IQSY09");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            // The new row defaults to today.
            Assert.Equal(Today, grid.GetDataDisplay(1, "STAT_DATA"));
            Press(form, "F3");
            Assert.Equal("合同编号不能为空", form.EFMsgInfo);
            grid[1, "CONTRACT_CODE"] = "HT01";
            grid[1, "STAT_DATA"] = "202001";
            Press(form, "F3");
            // A six-digit day fails the eight-digit check.
            Assert.Equal("统计日期应为8位！", form.EFMsgInfo);
            grid[1, "STAT_DATA"] = Today;
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Press(form, "F3");
            grid[2, "CONTRACT_CODE"] = "HT01";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            // Only the first add reached the table; the repeated contract on the same day was
            // refused.
            Assert.Equal(1, Count("tiqsy09"));
        });

        /// <summary>
        /// Only rows of the current month can be modified.
        /// </summary>
        [Fact]
        public void SY09F4ChangesOnlyThisMonth() => Ui(() =>
        {
            // The same contract is seeded for today and for an older day.
            Sql("insert into tiqsy09 (stat_data, contract_code) values ('" + Today + "', 'HT01'), ('20200105', 'HT01');");
            EFForm form = Query("IQSY09", Today);
            EFGrid grid = Grid(form);
            Press(form, "F4");
            // The contract code is locked in modify mode.
            Assert.False(grid.Cols["CONTRACT_CODE"].AllowEditing);
            grid[1, "check_option"] = true;
            grid[1, "contract_money"] = "1000";
            Press(form, "F4");
            // Today's row is in the current month, so its change saves.
            Assert.Equal("修改成功！", form.EFMsgInfo);

            Type(form, "efLabelText1", "20200105");
            Press(form, "F2");
            Press(form, "F4");
            grid[1, "check_option"] = true;
            grid[1, "contract_money"] = "1";
            Press(form, "F4");
            // The older day's change is refused with a message box.
            Assert.Equal(new[] { "只能修改当月数据！" }, Boxes);
            // Ordered by day, the older row keeps its null and today's holds 1000.
            Assert.Equal(new[] { null, "1000" }, Sql("select contract_money from tiqsy09 order by stat_data"));
        });

        [Fact]
        public void SY09F5DeletesTheTickedContract() => Ui(() =>
        {
            Sql("insert into tiqsy09 (stat_data, contract_code) values ('20200105', 'HT01'), ('20200105', 'HT02');");
            EFForm form = Query("IQSY09", "20200105");
            Press(form, "F5");
            // Row 2 is HT02, so HT01 remains.
            Grid(form)[2, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal(new[] { "HT01" }, Sql("select contract_code from tiqsy09"));
        });
    }
}
