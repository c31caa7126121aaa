/*
 * Runs the monthly screens IQMF08 to IQMF13 through one table of cases, and the daily
 * energy-medium screen IQMF07 through its own facts. Each Monthly row gives a screen and grid with
 * its table, name and value columns, the expected empty-name and short-month messages, whether F4
 * refuses earlier months, the F4 and F5 success messages, and the columns F4 must lock. IQMF10
 * appears twice, once per tab. Seed writes two rows in the month under test and one in Old, so
 * every theory can tell this month's rows from an earlier month's. The IQMF07 facts seed item
 * codes and day rows and set the screen's date picker instead of typing a date.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EF;
using Xunit;
using static IQ.Tests.Kit;

namespace IQ.Tests
{
    /// <summary>Screens IQMF07 to IQMF13 (daily energy media, monthly figures per department or unit) and the rules
    /// their jobs rest on.</summary>
    public class IQMF07To13Tests
    {
        /// <summary>
        /// Old is a month before the current one, whose rows the month check refuses. Empty is a
        /// month that nothing seeds.
        /// </summary>
        const string Old = "201912", Empty = "202001";

        // ---- the monthly screens: screen, grid, table, name column, value column, messages, F4 rules ----

        /// <summary>screen, grid, table, name column, value column, empty-name message, short-month message,
        /// F4 refuses earlier months, F4/F5 message, columns F4 locks.</summary>
        public static IEnumerable<object[]> Monthly => new[]
        {
            new object[] { "IQMF08", "efGrid1", "tiqmf08", "dep_name", "power", "部门名称不能为空", "统计月份应为六位！", false, "修改成功！|删除成功！", "stat_mon,dep_name" },
            new object[] { "IQMF09", "efGrid1", "tiqmf09", "dep_name", "power", "部门名称不能为空", "统计月份应为六位！", false, "修改成功！|删除成功！", "stat_mon,dep_name" },
            new object[] { "IQMF10", "efGrid1", "tiqmf10", "depart_name", "total_kwh", "部门名称不能为空", "统计月份应为六位！", true, "|", "stat_mon,depart_name" },
            new object[] { "IQMF10", "efGrid2", "tiqmf22", "project_name", "elec_qty", "项目名称不能为空", "统计月份应为六位！", true, "|", "stat_mon,project_name" },
            new object[] { "IQMF11", "efGrid1", "tiqmf11", "DEP_NAME", "water_vol", "部门名称不能为空", "统计月份应为6位！", true, "修改成功！|删除成功！", "STAT_MON,DEP_NAME" },
            new object[] { "IQMF12", "efGrid1", "tiqmf12", "DEP_NAME", "chem_count", "部门名称不能为空", "统计月份应为6位！", true, "修改成功！|删除成功！", "STAT_MON,DEP_NAME,COUNT_TOTAL" },
            new object[] { "IQMF13", "efGrid1", "tiqmf13", "UNIT_NAME", "power_amt", "单位名称不能为空", "统计月份应为6位！", true, "修改成功！|删除成功！", "STAT_MON,UNIT_NAME,sum_amt" },
        };

        /// <summary>
        /// The Old row shares the name 炼钢厂 with a this-month row, so the month filter and the
        /// ordering by stat_mon both show in the results.
        /// </summary>
        static void Seed(string table, string name, string value, string month) =>
            Sql($"insert into {table} (stat_mon, {name}, {value}) values ('{month}', '炼钢厂', '10'), ('{month}', '轧钢厂', '20'), ('{Old}', '炼钢厂', '30');");

        /// <summary>Opens the screen on the tab of that grid.</summary>
        static EFGrid Screen(string screen, string gridName, out EFForm form)
        {
            // A new form is opened for each call.
            form = Open(screen);
            // efGrid2 sits on the second tab, which has to be shown for the keys to act on that
            // grid.
            if (gridName == "efGrid2") Find<EFTabControl>(form, "efTabControl1").SelectedIndex = 1;
            return Find<EFGrid>(form, gridName);
        }

        [Theory, MemberData(nameof(Monthly))]
        public void F2QueriesTheMonthTyped(string screen, string gridName, string table, string name, string value, string emptyMsg, string shortMsg, bool monthCheck, string msgs, string locked) => Ui(() =>
        {
            Seed(table, name, value, ThisMonth);
            EFGrid grid = Screen(screen, gridName, out EFForm form);
            Press(form, "F2");
            // With no month typed, F2 shows the format prompt in a message box.
            Assert.Equal(new[] { "请输入查询条件!格式如 200609" }, Boxes);

            Type(form, "efLabelText1", ThisMonth);
            Press(form, "F2");
            Assert.Equal(new[] { "炼钢厂", "轧钢厂" }, Column(grid, name));
            Assert.Equal(new[] { "10", "20" }, Column(grid, value));
            // Column 2 of the current row shows the queried month.
            Assert.Equal(ThisMonth, grid.GetDataDisplay(grid.Row, 2));

            Type(form, "efLabelText1", Empty);
            Press(form, "F2");
            Assert.Equal("查询成功,没有查询到记录！", form.EFMsgInfo);
            // An unseeded month clears the grid and shows the empty-result message.
            Assert.Equal(0, grid.EFUserRows);
        });

        [Theory, MemberData(nameof(Monthly))]
        public void F3AddsARowOfThisMonth(string screen, string gridName, string table, string name, string value, string emptyMsg, string shortMsg, bool monthCheck, string msgs, string locked) => Ui(() =>
        {
            // No seed, so the added row is the only row in the table afterwards.
            EFGrid grid = Screen(screen, gridName, out EFForm form);
            Type(form, "efLabelText1", ThisMonth);
            Press(form, "F3");
            Assert.Equal(ThisMonth, grid[1, "stat_mon"]);
            // The new row is the one chosen row, so F3 saves only that row.
            Assert.Equal(1, grid.EFChoiceCount);
            Assert.True(grid.Cols[name].AllowEditing);
            grid[1, name] = "烧结厂";
            grid[1, value] = "12.5";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // stat_mon comes from the typed month and the rest from the cells that were set.
            Assert.Equal(new[] { ThisMonth + " 烧结厂 12.5" }, Sql($"select concat_ws(' ', stat_mon, {name}, {value}) from {table}"));
            Assert.Equal(new[] { "烧结厂" }, Column(grid, name));
            // A successful add makes F4 usable again.
            Assert.True(Enabled(form, "F4"));
        });

        [Theory, MemberData(nameof(Monthly))]
        public void F3RefusesAnEmptyNameAShortMonthAndADuplicateAndHolds(string screen, string gridName, string table, string name, string value, string emptyMsg, string shortMsg, bool monthCheck, string msgs, string locked) => Ui(() =>
        {
            Seed(table, name, value, ThisMonth);
            EFGrid grid = Screen(screen, gridName, out EFForm form);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal(emptyMsg, form.EFMsgInfo);
            // F2 stays disabled while the add is pending.
            Assert.False(Enabled(form, "F2"));

            grid[1, name] = "炼钢厂";
            // A five-digit month is refused with the screen's short-month message.
            grid[1, "stat_mon"] = "20261";
            Press(form, "F3");
            Assert.Equal(shortMsg, form.EFMsgInfo);

            grid[1, "stat_mon"] = ThisMonth;
            Press(form, "F3");
            // 炼钢厂 already exists this month, so the table keeps its three seeded rows.
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            Assert.Equal("3", Sql($"select count(*) from {table}").Single());

            // Cancel drops the pending row and gives F2 back.
            Press(form, "Cancel");
            Assert.Equal(0, grid.EFUserRows);
            Assert.True(Enabled(form, "F2"));
        });

        [Theory, MemberData(nameof(Monthly))]
        public void F4ModifiesTheTickedRowsOfThisMonthWithTheKeysLocked(string screen, string gridName, string table, string name, string value, string emptyMsg, string shortMsg, bool monthCheck, string msgs, string locked) => Ui(() =>
        {
            Seed(table, name, value, ThisMonth);
            EFGrid grid = Screen(screen, gridName, out EFForm form);
            Type(form, "efLabelText1", ThisMonth);
            Press(form, "F2");
            Press(form, "F4");
            // Column 0 is skipped. Each other column must be locked exactly when its name is in
            // the list, and the names are compared case-sensitively.
            for (int c = 1; c < grid.Cols.Count; c++)
                Assert.Equal(locked.Split(',').Contains(grid.Cols[c].Name), !grid.Cols[c].AllowEditing);
            Press(form, "F4");
            Assert.Equal("操作前请先选择记录！", form.EFMsgInfo);

            grid[2, "check_option"] = true;
            // Only row 2 is ticked, so row 1's change to 99 must not reach the table.
            grid[2, value] = "21";
            grid[1, value] = "99";
            Press(form, "F4");
            Assert.Equal(msgs.Split('|')[0], form.EFMsgInfo);
            // Expected order: Old's 30 first, then this month's 10 and the updated 21.
            Assert.Equal(new[] { "30", "10", "21" }, Sql($"select {value} from {table} order by stat_mon, {name}"));
            // The grid re-reads after the save, which drops row 1's unsaved 99.
            Assert.Equal(new[] { "10", "21" }, Column(grid, value));
        });

        [Theory, MemberData(nameof(Monthly))]
        public void F4OnAnEarlierMonth(string screen, string gridName, string table, string name, string value, string emptyMsg, string shortMsg, bool monthCheck, string msgs, string locked) => Ui(() =>
        {
            Seed(table, name, value, ThisMonth);
            EFGrid grid = Screen(screen, gridName, out EFForm form);
            Type(form, "efLabelText1", Old);
            Press(form, "F2");
            Press(form, "F4");
            grid[1, "check_option"] = true;
            grid[1, value] = "31";
            Press(form, "F4");
            // Screens with the month check show a box, stay in modify mode with OK enabled and
            // keep 30. The others save 31 silently.
            Assert.Equal(monthCheck ? new[] { "只能修改当月数据！" } : new string[0], Boxes);
            Assert.Equal(monthCheck, Enabled(form, "OK"));
            Assert.Equal(monthCheck ? "30" : "31", Sql($"select {value} from {table} where stat_mon = '{Old}'").Single());
        });

        [Theory, MemberData(nameof(Monthly))]
        public void F5DeletesTheTickedRowsOrIsCancelled(string screen, string gridName, string table, string name, string value, string emptyMsg, string shortMsg, bool monthCheck, string msgs, string locked) => Ui(() =>
        {
            Seed(table, name, value, ThisMonth);
            EFGrid grid = Screen(screen, gridName, out EFForm form);
            Type(form, "efLabelText1", ThisMonth);
            Press(form, "F2");
            Press(form, "F5");
            Press(form, "Cancel");
            // Cancelling the delete keeps both queried rows.
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);
            Assert.Equal(2, grid.EFUserRows);

            Press(form, "F5");
            // The first F5 re-enters delete mode. The second, with nothing ticked, asks for a
            // selection.
            Press(form, "F5");
            Assert.Equal("操作前请先选择记录！", form.EFMsgInfo);
            grid[2, "check_option"] = true;
            Press(form, "F5");
            // For IQMF10 both message parts are empty, so an empty message line is what is
            // expected there.
            Assert.Equal(msgs.Split('|')[1], form.EFMsgInfo);
            // The ticked this-month row is gone; the Old row and the other this-month row remain.
            Assert.Equal(new[] { "30", "10" }, Sql($"select {value} from {table} order by stat_mon, {name}"));
            Assert.Equal(new[] { "炼钢厂" }, Column(grid, name));
        });

        [Theory]
        [InlineData("IQMF12", "DEP_NAME", "COUNT_TOTAL", "chem_count,phys_count,gas_count", "1,2,3.5", "6.5", "7.5")]
        [InlineData("IQMF13", "UNIT_NAME", "sum_amt", "power_amt,water_amt,gas_amt", "100,50,5", "155", "156")]
        public void TheServerKeepsTheTotalOfTheRowsFigures(string screen, string name, string total, string figures, string values, string added, string modified) => Ui(() =>
        {
            EFGrid grid = Screen(screen, "efGrid1", out EFForm form);
            Type(form, "efLabelText1", ThisMonth);
            Press(form, "F3");
            grid[1, name] = "化验室";
            string[] columns = figures.Split(','), numbers = values.Split(',');
            for (int i = 0; i < columns.Length; i++) grid[1, columns[i]] = numbers[i];
            Press(form, "F3");
            // The total is read after a fresh query, from what the server stored. For example,
            // 1+2+3.5 gives 6.5, and 100+50+5 gives 155.
            Press(form, "F2");
            Assert.Equal(new[] { added }, Column(grid, total));

            Press(form, "F4");
            grid[1, "check_option"] = true;
            // Raising the first figure by 1 should move the total to 7.5 or 156 after the modify
            // re-reads the rows.
            grid[1, columns[0]] = (double.Parse(numbers[0]) + 1).ToString();
            Press(form, "F4");
            Assert.Equal(new[] { modified }, Column(grid, total));
        });

        [Fact]
        public void IQMF10ProjectButtonPicksANameFromTheProjectList() => Ui(() =>
        {
            Sql("insert into tiqmf26 (serial_no, project_name) values ('000001', '照明'), ('000002', '空调');");
            EFGrid grid = Screen("IQMF10", "efGrid2", out EFForm form);
            Press(form, "F3");
            string[] shown = null;
            // The dialog handler records the list's column headers, selects the second entry, 空调,
            // and closes with OK.
            Dialog(f =>
            {
                shown = f.Controls.OfType<ListView>().Single().Columns.Cast<ColumnHeader>().Select(h => h.Text).ToArray();
                f.Controls.OfType<ListView>().Single().Items[1].Selected = true;
                f.DialogResult = DialogResult.OK;
            });
            ClickCellButton(grid, 1, "project_name");
            Assert.Equal(new[] { "serial_no", "project_name" }, shown);
            Assert.Equal("空调", grid[1, "project_name"]);
            // Pick(-1) makes the next button click leave the name as it was.
            Pick(-1);
            ClickCellButton(grid, 1, "project_name");
            Assert.Equal("空调", grid[1, "project_name"]);
            grid[1, "elec_qty"] = "500";
            Press(form, "F3");
            Assert.Equal(new[] { ThisMonth + " 空调 500" }, Sql("select concat_ws(' ', stat_mon, project_name, elec_qty) from tiqmf22"));
        });

        // ---- IQMF07: daily energy-medium figures on the day picked ----

        const string Prompt = "当月记录已经存在,是否还要新增本月记录?";
        /// <summary>
        /// LastMonth always falls in the previous calendar month. Day minus 40 days matches neither
        /// seeded day.
        /// </summary>
        static readonly DateTime Day = DateTime.Today, LastMonth = DateTime.Today.AddMonths(-1);

        static void SeedItems() => Sql("insert into tiqmf24 (item_code, project_name) values ('E01', '焦炉煤气'), ('E02', '新水'), ('E03', '电力');");

        /// <summary>
        /// Writes two item rows for the given day, with the date formatted as yyyyMMdd to match
        /// stat_data.
        /// </summary>
        static void SeedDay(DateTime day) => Sql($"insert into tiqmf07 (stat_data, project_name, day_vol, item_code) values "
            + $"('{day:yyyyMMdd}', '焦炉煤气', '1.5', 'E01'), ('{day:yyyyMMdd}', '新水', '300', 'E02');");

        static EFGrid MF07(DateTime day, out EFForm form)
        {
            form = Open("IQMF07");
            // IQMF07 takes its day from a date picker, so tests set Value instead of typing.
            Find<EFDateTimePicker>(form, "efLabelText1").Value = day;
            return Grid(form);
        }

        static void PickDay(EFForm form, DateTime day) => Find<EFDateTimePicker>(form, "efLabelText1").Value = day;

        [Fact]
        public void IQMF07F2QueriesThePickedDay() => Ui(() =>
        {
            SeedDay(Day);
            SeedDay(LastMonth);
            EFGrid grid = MF07(Day, out EFForm form);
            Press(form, "F2");
            // The grid lists E02 before E01, and only the picked day's rows appear, not last
            // month's.
            Assert.Equal(new[] { "E02", "E01" }, Column(grid, "item_code"));
            Assert.Equal(new[] { "300", "1.5" }, Column(grid, "day_vol"));
            Assert.Equal(Day.ToString("yyyyMMdd"), grid.GetDataDisplay(grid.Row, 2));

            PickDay(form, Day.AddDays(-40));
            Press(form, "F2");
            Assert.Equal("查询成功,没有查询到记录！", form.EFMsgInfo);
            Assert.Equal(0, grid.EFUserRows);
        });

        [Fact]
        public void IQMF07F3AsksWhenTheDayHasRecordsAndRefusesAnEmptyNameAndADuplicate() => Ui(() =>
        {
            SeedDay(Day);
            EFGrid grid = MF07(Day, out EFForm form);
            // No to the prompt: F3 shows the day's two existing rows and adds none.
            Reply(DialogResult.No);
            Press(form, "F3");
            Assert.Equal(new[] { Prompt }, Boxes);
            Assert.Equal(2, grid.EFUserRows);
            Assert.Equal(0, grid.EFChoiceCount);
            Press(form, "Cancel");

            Reply(DialogResult.Yes);
            // Yes adds a third row dated the picked day, which is the only chosen row.
            Press(form, "F3");
            Assert.Equal(3, grid.EFUserRows);
            Assert.Equal(Day.ToString("yyyyMMdd"), grid[3, "stat_data"]);
            Assert.Equal(1, grid.EFChoiceCount);
            Press(form, "F3");
            Assert.Equal("能源介质项目名称不能为空", form.EFMsgInfo);

            grid[3, "project_name"] = "新水";
            grid[3, "item_code"] = "E02";
            Press(form, "F3");
            // E02 already exists for the day. The save is refused and OK stays enabled.
            Assert.Equal("当日数据已经存在！", form.EFMsgInfo);
            Assert.True(Enabled(form, "OK"));

            grid[3, "project_name"] = "电力";
            grid[3, "item_code"] = "E03";
            grid[3, "day_vol"] = "42";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // The day's seeded rows plus the new E03 row with 42.
            Assert.Equal(new[] { "E01 1.5", "E02 300", "E03 42" }, Sql($"select concat_ws(' ', item_code, day_vol) from tiqmf07 where stat_data = '{Day:yyyyMMdd}' order by item_code"));
        });

        [Fact]
        public void IQMF07CellButtonsPickAnItemFromTheCodeTable() => Ui(() =>
        {
            SeedItems();
            EFGrid grid = MF07(Day, out EFForm form);
            Press(form, "F3");
            // The day has no rows, so F3 adds without asking.
            Assert.Empty(Boxes);
            Pick(3);
            // Either button fills both name and code from tiqmf24. Pick(3) gives E03, and Pick(1)
            // on the name button gives E01.
            ClickCellButton(grid, 1, "item_code");
            Assert.Equal("电力", grid[1, "project_name"]);
            Assert.Equal("E03", grid[1, "item_code"]);
            Pick(1);
            ClickCellButton(grid, 1, "project_name");
            Assert.Equal("E01", grid[1, "item_code"]);
            Pick(-1);
            // Pick(-1) leaves the earlier pick in place.
            ClickCellButton(grid, 1, "project_name");
            Assert.Equal("焦炉煤气", grid[1, "project_name"]);
        });

        [Fact]
        public void IQMF07F4ModifiesTheTickedRows() => Ui(() =>
        {
            SeedDay(Day);
            EFGrid grid = MF07(Day, out EFForm form);
            Press(form, "F2");
            Press(form, "F4");
            Press(form, "F4");
            Assert.Equal("操作前请先选择记录！", form.EFMsgInfo);

            // Row 2 is E01 in the grid's order. Only that row is ticked, so row 1's change to 9 is
            // not saved.
            grid[2, "check_option"] = true;
            grid[2, "day_vol"] = "1.8";
            grid[1, "day_vol"] = "9";
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "1.8", "300" }, Sql("select day_vol from tiqmf07 order by item_code"));
            // The grid re-reads in its own order and shows the stored values.
            Assert.Equal(new[] { "300", "1.8" }, Column(grid, "day_vol"));
        });

        [Fact]
        public void IQMF07F4RefusesRowsOutsideThePickedMonth() => Ui(() =>
        {
            SeedDay(LastMonth);
            EFGrid grid = MF07(LastMonth, out EFForm form);
            Press(form, "F2");
            // The rows come from last month, but the picked day is now in this month, so the month
            // check refuses them.
            PickDay(form, Day);
            Press(form, "F4");
            grid[1, "check_option"] = true;
            grid[1, "day_vol"] = "7";
            Press(form, "F4");
            Assert.Equal(new[] { "只能修改当月数据！" }, Boxes);
            Assert.True(Enabled(form, "OK"));
            // Nothing is written and modify mode stays open.
            Assert.Equal(new[] { "1.5", "300" }, Sql("select day_vol from tiqmf07 order by item_code"));
        });

        [Fact]
        public void IQMF07F5DeletesTheTickedRowsOrIsCancelled() => Ui(() =>
        {
            SeedDay(Day);
            EFGrid grid = MF07(Day, out EFForm form);
            Press(form, "F2");
            Press(form, "F5");
            Press(form, "Cancel");
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);

            Press(form, "F5");
            // Row 1 is E02 in the grid's order, so only E01 remains.
            grid[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "E01" }, Sql("select item_code from tiqmf07"));
            Assert.Equal(new[] { "E01" }, Column(grid, "item_code"));
        });

        [Fact]
        public void IQMF07F6AddsARowPerItemAndRefusesDuplicatesOrIsCancelled() => Ui(() =>
        {
            SeedItems();
            EFGrid grid = MF07(Day, out EFForm form);
            Press(form, "F6");
            Assert.Empty(Boxes);
            Assert.Equal(new[] { "E01", "E02", "E03" }, Column(grid, "item_code"));
            // F6 adds one row per tiqmf24 item with every row chosen, so rows without a value are
            // saved too.
            Assert.Equal(3, grid.EFChoiceCount);
            grid[2, "day_vol"] = "300";
            Press(form, "F6");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            // concat_ws skips the null day_vol, so those rows show only the code.
            Assert.Equal(new[] { "E01", "E02 300", "E03" }, Sql("select concat_ws(' ', item_code, day_vol) from tiqmf07 order by item_code"));
            Assert.Equal(3, grid.EFUserRows);

            Reply(DialogResult.Yes);
            // The day now has rows, so F6 asks first. Yes keeps the three saved rows and adds
            // three more.
            Press(form, "F6");
            Assert.Equal(new[] { Prompt }, Boxes);
            Assert.Equal(6, grid.EFUserRows);
            Press(form, "F6");
            // The new rows repeat saved items, so the batch hits the unique key.
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            Press(form, "Cancel");
            // Cancel clears the grid completely, and the three saved rows are untouched.
            Assert.Equal(0, grid.EFUserRows);
            Assert.Equal("3", Sql("select count(*) from tiqmf07").Single());
        });

        [Fact]
        public void IQMF07F6ChecksEveryNewRowUpToTheLast() => Ui(() =>
        {
            SeedItems();
            EFGrid grid = MF07(Day, out EFForm form);
            Press(form, "F6");
            // Blanking the last row checks that validation runs through the last row.
            grid[3, "project_name"] = "";
            Press(form, "F6");
            Assert.Equal("项目名称不能为空", form.EFMsgInfo);

            grid[3, "project_name"] = "电力";
            // A seven-digit date on the last row is refused after the name is fixed.
            grid[3, "stat_data"] = "2026121";
            Press(form, "F6");
            Assert.Equal("统计日期应为八位！", form.EFMsgInfo);
            // Neither failure saved any row, and the job stays open with OK enabled.
            Assert.Equal("0", Sql("select count(*) from tiqmf07").Single());
            Assert.True(Enabled(form, "OK"));
        });

        [Fact]
        public void IQMF07F3DoesNotAskAfterAQueryOfAnotherDay() => Ui(() =>
        {
            SeedDay(LastMonth);
            EFGrid grid = MF07(LastMonth, out EFForm form);
            Press(form, "F2");
            Assert.Equal(2, grid.EFUserRows);
            PickDay(form, Day);
            // F3 for a day other than the one queried does not ask. It clears the grid down to the
            // single new row.
            Press(form, "F3");
            Assert.Empty(Boxes);
            Assert.Equal(1, grid.EFUserRows);
            Assert.Equal(Day.ToString("yyyyMMdd"), grid[1, "stat_data"]);
        });

        [Fact]
        public void IQMF07F8OpensTheItemCodeScreen() => Ui(() =>
        {
            EFForm form = Open("IQMF07");
            Press(form, "F8");
            // The form is matched by its Name, not by its type name as in the other file.
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Name == "FormIQMF24" && f.Visible);
        });
    }
}
