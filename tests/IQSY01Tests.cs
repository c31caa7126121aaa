/*
 * Tests the IQSY01 screen end to end against the table tiqsy01, using helpers from Kit. Each test
 * seeds rows with Sql, opens the form, presses its function keys and edits grid cells. It then
 * checks the grid, the status message in EFMsgInfo and the table rows that result. The last test
 * skips the form and calls the server services iqsy01_inq and sm_acdynsql directly.
 */
using System.Linq;
using EF;
using EI;
using Xunit;
using static IQ.Tests.Kit;

namespace IQ.Tests
{
    /// <summary>Screen IQSY01 (monthly figures per cargo kind) and the framework rules its jobs rest on.</summary>
    public class IQSY01Tests
    {
        /// <summary>
        /// Two rows share the first month and one sits in the next, so querying the first month
        /// returns two rows. Re-adding that third month with the same kind gives the duplicate
        /// case.
        /// </summary>
        const string Seed = "insert into tiqsy01 (stat_mon, mat_kind, month_plan) values ('202611', '铁矿', '10'), ('202611', '焦炭', '20'), ('202612', '煤', '30');";

        [Fact]
        public void F2QueriesTheMonthTyped() => Ui(() =>
        {
            Sql(Seed);
            EFForm form = Open("IQSY01");
            var grid = Grid(form);
            Press(form, "F2");
            // An empty month box blocks the query and yields only this prompt text.
            Assert.Equal(new[] { "请输入查询条件!格式如 200609" }, Boxes);

            Type(form, "efLabelText1", "202611");
            Press(form, "F2");
            // Grid rows are numbered from 1 to EFUserRows, and the test fixes their display order.
            Assert.Equal(new[] { "焦炭", "铁矿" }, Enumerable.Range(1, grid.EFUserRows).Select(r => grid.GetDataDisplay(r, "mat_kind")));
            Assert.Equal("202611", grid.GetDataDisplay(grid.Row, 2));

            Type(form, "efLabelText1", "202001");
            Press(form, "F2");
            // A month with no rows still reports success and leaves the grid empty.
            Assert.Equal("查询成功,没有查询到记录！", form.EFMsgInfo);
            Assert.Equal(0, grid.EFUserRows);
        });

        [Fact]
        public void F3AddsARowOfThisMonth() => Ui(() =>
        {
            EFForm form = Open("IQSY01");
            var grid = Grid(form);
            Press(form, "F3");
            // The first F3 adds a row stamped with the current month and ticks it, and the second
            // F3 saves it.
            Assert.Equal(ThisMonth, grid[grid.EFUserRows, "stat_mon"]);
            Assert.Equal(1, grid.EFChoiceCount);
            grid[1, "mat_kind"] = "焦炭";
            grid[1, "month_plan"] = "12.5";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // concat_ws joins the three columns so one string checks the whole stored row, with
            // the plan kept as 12.5.
            Assert.Equal(new[] { ThisMonth + " 焦炭 12.5" }, Sql("select concat_ws(' ', stat_mon, mat_kind, month_plan) from tiqsy01"));
            Assert.Equal("焦炭", grid.GetDataDisplay(1, "mat_kind"));
            Assert.True(Find<System.Windows.Forms.Button>(form, "F4").Enabled);
        });

        [Fact]
        public void F3RefusesAnEmptyKindAShortMonthAndADuplicateAndHoldsTheOperation() => Ui(() =>
        {
            Sql(Seed);
            EFForm form = Open("IQSY01");
            var grid = Grid(form);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("货种不能为空", form.EFMsgInfo);
            // F2 stays disabled while an unsaved added row is pending.
            Assert.False(Find<System.Windows.Forms.Button>(form, "F2").Enabled);

            grid[1, "mat_kind"] = "煤";
            // The checks run in order: empty kind, then month length, then uniqueness in the
            // database.
            grid[1, "stat_mon"] = "20261";
            Press(form, "F3");
            Assert.Equal("统计月份应为六位！", form.EFMsgInfo);

            grid[1, "stat_mon"] = "202612";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            // A refused insert leaves the three seeded rows untouched.
            Assert.Equal(3, Sql("select count(*) from tiqsy01").Select(int.Parse).Single());

            Press(form, "Cancel");
            Assert.Equal(0, grid.EFUserRows);
            Assert.True(Find<System.Windows.Forms.Button>(form, "F2").Enabled);
        });

        [Fact]
        public void F4ModifiesOnlyTheTickedRowsByKey() => Ui(() =>
        {
            Sql(Seed);
            EFForm form = Query("IQSY01", "202611");
            var grid = Grid(form);
            Press(form, "F4");
            // The first F4 enters edit mode and locks the kind column. The second F4 needs a
            // ticked row.
            Assert.False(grid.Cols["mat_kind"].AllowEditing);
            Press(form, "F4");
            Assert.Equal("操作前请先选择记录！", form.EFMsgInfo);

            grid[1, "check_option"] = true;
            grid[1, "month_plan"] = "21";
            grid[2, "month_plan"] = "99";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            // Grid row 1 is the 焦炭 row, so only its plan changes from 20 to 21. Row 2 was edited
            // to 99 but not ticked, so it keeps 10.
            Assert.Equal(new[] { "21", "10", "30" }, Sql("select month_plan from tiqsy01 order by stat_mon, mat_kind"));
        });

        [Fact]
        public void F5DeletesTheTickedRowsOrIsCancelled() => Ui(() =>
        {
            Sql(Seed);
            EFForm form = Query("IQSY01", "202611");
            var grid = Grid(form);
            Press(form, "F5");
            Press(form, "Cancel");
            // The expected message keeps its leading space.
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);

            Press(form, "F5");
            grid[2, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            // Deleting ticked row 2 removes 铁矿, leaving one grid row for that month.
            Assert.Equal(new[] { "焦炭", "煤" }, Sql("select mat_kind from tiqsy01 order by stat_mon, mat_kind"));
            Assert.Equal(1, grid.EFUserRows);
        });

        [Fact]
        public void TheServerTakesABlankFilterAsAllAndRunsDynamicSql() => Ui(() =>
        {
            Sql(Seed);
            var input = new EIInfo();
            input.SetColName(1, "stat_mon");
            // A single space counts as a blank filter, so all three seeded rows come back.
            input.SetColVal(1, 1, " ");
            EIInfo all = EITuxedo.CallService("iqsy01_inq", input);
            Assert.Equal(3, all.blk_info[0].Row);
            Assert.Equal("stat_mon", all.blk_info[0].colname[0]);

            // The database's yyyyMM month must equal ThisMonth for the F3 assertions to hold.
            Assert.Equal(ThisMonth, Class1_sm.getValue("select to_char(sysdate,'yyyyMM') from dual"));
            input.SetColVal(1, "code_class", "select nothing from nowhere");
            // The same input now carries an invalid statement in code_class, and the failure shows
            // as a negative sqlcode.
            Assert.True(EITuxedo.CallService("sm_acdynsql", input).sys_info.sqlcode < 0);
        });
    }
}
