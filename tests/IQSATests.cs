/*
 * Drives IQSA01-06, IQSA05A, IQSA05B and the Class1_sm helpers through key presses, grid edits and
 * cell buttons, then checks messages, boxes, grid columns and table rows. IQSA01-03 share one
 * layout and run as MemberData theories over CodeTables. Their differing empty-code messages come
 * from CodeRequired. Several tests drop a table after the screen opens, so that the next server
 * call fails, and then check that the screen stops with one box rather than going on to a no-data
 * message. Call and CursorCol use reflection to reach a non-public handler and the grid's private
 * current column.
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
    /// <summary>Screens IQSA01-06, IQSA05A, IQSA05B (sales code tables, notices, forecast prices, weights, tonnage
    /// rates) and Class1_sm's lookups, through the screens' own keys, grid cells and cell buttons.</summary>
    public class IQSATests
    {
        /// <summary>
        /// yyyyMM of the current time plus one month, with AddMonths rolling the year over from
        /// December. IQSA05 prefills new rows with this month.
        /// </summary>
        static string NextMonth => DateTime.Now.AddMonths(1).ToString("yyyyMM");

        /// <summary>
        /// Finds a non-public instance method by name whose single parameter matches e's runtime
        /// type, and invokes it. This raises OnDropDown on a combo without opening it. If no such
        /// method exists, GetMethod returns null and the Invoke throws.
        /// </summary>
        static void Call(Control control, string method, EventArgs e) =>
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

        /// <summary>
        /// Reads the private col field declared on C1FlexGrid. GetValue needs grid to be an
        /// instance of that type. Sa05 uses it to check that the cursor moved to the offending
        /// price column.
        /// </summary>
        static int CursorCol(EFGrid grid) => (int)typeof(C1.Win.C1FlexGrid.C1FlexGrid).GetField("col", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);

        // ---- IQSA01-03: code tables by serial_no, AREA_CODE, FNUC_CODE (query by the box, "" = all)

        public static readonly object[][] CodeTables =
        {
            new object[] { "IQSA01", "tiqsa01", "serial_no", "code_name" },
            new object[] { "IQSA02", "tiqsa02", "AREA_CODE", "area_name" },
            new object[] { "IQSA03", "tiqsa03", "FNUC_CODE", "fnuc_name" },
        };

        /// <summary>
        /// The add tests look up the empty-code message by screen, because each of the three
        /// screens words it differently.
        /// </summary>
        static readonly Dictionary<string, string> CodeRequired = new Dictionary<string, string>
            { { "IQSA01", "序号不能为空" }, { "IQSA02", "对应地区大类代码不能为空" }, { "IQSA03", "对应代码不能为空" } };

        /// <summary>
        /// Key and name column names are interpolated into the insert. The seeded keys A1, A2 and
        /// B1 are what the theories below query, duplicate and delete.
        /// </summary>
        static void SeedCodes(string table, string key, string other) =>
            Sql($"insert into {table} ({key}, {other}) values ('A1', '甲'), ('A2', '乙'), ('B1', '丙');");

        /// <summary>
        /// An empty box lists all keys. A2 narrows the grid to its name. Z9 matches nothing, so the
        /// grid has zero rows and shows the no-records status message.
        /// </summary>
        [Theory, MemberData(nameof(CodeTables))]
        public void CodeTableF2QueriesTheCodeTypedOrAll(string screen, string table, string key, string other) => Ui(() =>
        {
            SeedCodes(table, key, other);
            EFForm form = Open(screen);
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(new[] { "A1", "A2", "B1" }, Column(grid, key));
            Type(form, "efLabelText1", "A2");
            Press(form, "F2");
            Assert.Equal(new[] { "乙" }, Column(grid, other));
            Type(form, "efLabelText1", "Z9");
            Press(form, "F2");
            Assert.Equal("查询成功,没有查询到记录！", form.EFMsgInfo);
            Assert.Equal(0, grid.EFUserRows);
        });

        /// <summary>
        /// Sorting by the concatenated key and name (order by 1) makes the expected list
        /// independent of insert order.
        /// </summary>
        [Theory, MemberData(nameof(CodeTables))]
        public void CodeTableF3RefusesAnEmptyOrTakenCodeAndAdds(string screen, string table, string key, string other) => Ui(() =>
        {
            SeedCodes(table, key, other);
            EFForm form = Open(screen);
            EFGrid grid = Grid(form);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal(CodeRequired[screen], form.EFMsgInfo);
            Assert.True(Edit(grid, 1, key, "A1"));
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            grid[1, key] = "C1";
            grid[1, other] = "丁";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "A1 甲", "A2 乙", "B1 丙", "C1 丁" }, Sql($"select concat_ws(' ', {key}, {other}) from {table} order by 1"));
        });

        /// <summary>
        /// The key cell refuses edits, while the name cell takes them. Only the ticked row 2 is
        /// saved, so A2's name changes and the others keep theirs.
        /// </summary>
        [Theory, MemberData(nameof(CodeTables))]
        public void CodeTableF4LocksTheCodeAndModifiesTheTickedRow(string screen, string table, string key, string other) => Ui(() =>
        {
            SeedCodes(table, key, other);
            EFForm form = Open(screen);
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Press(form, "F4");
            Assert.False(Edit(grid, 2, key, "X"));
            Assert.True(Edit(grid, 2, other, "贰"));
            grid[2, "check_option"] = true;
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "甲", "贰", "丙" }, Sql($"select {other} from {table} order by {key}"));
        });

        /// <summary>
        /// Deleting ticked row 1 removes A1 from both the table and the grid.
        /// </summary>
        [Theory, MemberData(nameof(CodeTables))]
        public void CodeTableF5DeletesTheTickedRow(string screen, string table, string key, string other) => Ui(() =>
        {
            SeedCodes(table, key, other);
            EFForm form = Open(screen);
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Press(form, "F5");
            Assert.False(Edit(grid, 1, other, "X"));
            grid[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "A2", "B1" }, Sql($"select {key} from {table} order by 1"));
            Assert.Equal(new[] { "A2", "B1" }, Column(grid, key));
        });

        /// <summary>
        /// grid.EFUserRows is the last row, so each pass edits the row the F3 just appended. The
        /// second add must not lose or overwrite the first.
        /// </summary>
        [Fact]
        public void Sa02TwoAddsInARowAreBothStored() => Ui(() =>
        {
            EFForm form = Open("IQSA02");
            EFGrid grid = Grid(form);
            foreach (string code in new[] { "A01", "A02" })
            {
                Press(form, "F3");
                Assert.True(Edit(grid, grid.EFUserRows, "AREA_CODE", code));
                Press(form, "F3");
                Assert.Equal("新增成功！", form.EFMsgInfo);
            }
            Assert.Equal(new[] { "A01", "A02" }, Sql("select AREA_CODE from tiqsa02 order by 1"));
        });

        /// <summary>
        /// F4 locks the key column. After Cancel, a new F3 row must take a key again. EFUserRows
        /// points at the appended row 2.
        /// </summary>
        [Theory]
        [InlineData("IQSA02", "tiqsa02", "AREA_CODE")]
        [InlineData("IQSA03", "tiqsa03", "FNUC_CODE")]
        public void F3AfterF4OpensTheCodeColumnAgain(string screen, string table, string key) => Ui(() =>
        {
            // Only the key column is filled, which is enough for the queried row.
            Sql($"insert into {table} ({key}) values ('A1');");
            EFForm form = Open(screen);
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Press(form, "F4");
            Press(form, "Cancel");
            Press(form, "F3");
            Assert.True(Edit(grid, grid.EFUserRows, key, "C1"));
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "A1", "C1" }, Sql($"select {key} from {table} order by 1"));
        });

        // ---- IQSA04: notice numbers by date

        static void SeedSa04() => Sql("insert into tiqsa04 (stat_data, notify_no, cust_name) values "
            + $"('{Today}', 'N1', '甲'), ('{Today}', 'N2', '乙'), ('20250101', 'N3', '丙');");

        /// <summary>
        /// Notices are queried by an eight-digit date. The empty box gives the date-format hint.
        /// Today returns N1 and N2 but not N3.
        /// </summary>
        [Fact]
        public void Sa04F2QueriesTheDateTyped() => Ui(() =>
        {
            SeedSa04();
            EFForm form = Open("IQSA04");
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(new[] { "请输入查询条件!格式如 20060908" }, Boxes);
            Type(form, "efLabelText1", Today);
            Press(form, "F2");
            Assert.Equal(new[] { "N1", "N2" }, Column(grid, "notify_no"));
            Assert.Equal(Today, grid.GetDataDisplay(grid.Row, 2));
        });

        /// <summary>
        /// Bad date length is checked before uniqueness. With N1 and a seven-character date, the
        /// status shows the date message, and the duplicate message only appears once the date is
        /// Today.
        /// </summary>
        [Fact]
        public void Sa04F3AddsANoticeOfToday() => Ui(() =>
        {
            SeedSa04();
            EFForm form = Open("IQSA04");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            Assert.Equal(Today, grid[1, "stat_data"]);
            Press(form, "F3");
            Assert.Equal("通知单号不能为空", form.EFMsgInfo);
            Assert.True(Edit(grid, 1, "notify_no", "N1"));
            grid[1, "stat_data"] = "2026121";
            Press(form, "F3");
            Assert.Equal("统计日期应为八位！", form.EFMsgInfo);
            grid[1, "stat_data"] = Today;
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            grid[1, "notify_no"] = "N9";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "N1", "N2", "N9" }, Column(grid, "notify_no"));
        });

        /// <summary>
        /// Modifying a ticked row from a month other than the current one stops with a box. Cancel
        /// leaves modify mode before the re-query for Today.
        /// </summary>
        [Fact]
        public void Sa04F4ModifiesOnlyThisMonthsNotices() => Ui(() =>
        {
            SeedSa04();
            EFForm form = Query("IQSA04", "20250101");
            EFGrid grid = Grid(form);
            Press(form, "F4");
            grid[1, "check_option"] = true;
            Press(form, "F4");
            Assert.Equal(new[] { "只能修改当月数据！" }, Boxes);
            Press(form, "Cancel");

            Type(form, "efLabelText1", Today);
            Press(form, "F2");
            Press(form, "F4");
            // Within this month the notice number stays locked. Only the ticked cust_name change
            // reaches the table.
            Assert.False(Edit(grid, 2, "notify_no", "X"));
            Assert.True(Edit(grid, 2, "cust_name", "丁"));
            grid[2, "check_option"] = true;
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "甲", "丁", "丙" }, Sql("select cust_name from tiqsa04 order by notify_no"));
        });

        /// <summary>
        /// Ticking row 1 of Today's query deletes N1. N3, outside the query, stays in the table.
        /// </summary>
        [Fact]
        public void Sa04F5DeletesTheTickedNotice() => Ui(() =>
        {
            SeedSa04();
            EFForm form = Query("IQSA04", Today);
            EFGrid grid = Grid(form);
            Press(form, "F5");
            grid[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "N2" }, Column(grid, "notify_no"));
            Assert.Equal(new[] { "N2", "N3" }, Sql("select notify_no from tiqsa04 order by 1"));
        });

        // ---- IQSA05: monthly forecast prices, domestic (F3) and foreign (F9)

        const string Sa05Seed = "insert into tiqsa05 (stat_mon, mat_mark, sg_code, sg_sign, pricen1, pricen2) values "
            + "('202611', '国内', 'RB01', '热轧板卷', '4100', '4150'), ('202612', '国外', 'CB01', '冷轧板卷', '620', '630'), "
            + "('202701', '国内', 'XC01', '线材', '3900', '3950'), ('202702', '国内', 'ZB01', '中厚板', '4000', '4050');";

        /// <summary>
        /// Seeds and queries 202611 to 202701. That returns RB01, CB01 and XC01 and leaves 202702's
        /// ZB01 out, so both ends count. Tests rely on that row numbering.
        /// </summary>
        static EFForm QuerySa05()
        {
            Sql(Sa05Seed);
            EFForm form = Open("IQSA05");
            Type(form, "efLabelText1", "202611");
            Type(form, "efLabelText2", "202701");
            Press(form, "F2");
            return form;
        }

        /// <summary>
        /// Query types only the start month, so the end box is empty and the format box appears.
        /// With the end month typed, the range query runs. Selecting index 2 of the market combo
        /// leaves only the 国外 row.
        /// </summary>
        [Fact]
        public void Sa05F2QueriesBetweenTwoMonthsAndByMarket() => Ui(() =>
        {
            Sql(Sa05Seed);
            EFForm form = Query("IQSA05", "202611");
            EFGrid grid = Grid(form);
            Assert.Equal(new[] { "请输入查询条件!格式如 200609" }, Boxes);
            Type(form, "efLabelText2", "202701");
            Press(form, "F2");
            Assert.Equal(new[] { "RB01", "CB01", "XC01" }, Column(grid, "sg_code"));
            Find<EFComboBox>(form, "efComboBox1").SelectedIndex = 2;
            Press(form, "F2");
            // Grid rows are 1-based while Select's index starts at 0, hence i + 1.
            Assert.Equal(new[] { "202612 国外 冷轧板卷" }, Column(grid, "stat_mon").Select((m, i) => m + " " + grid[i + 1, "mat_mark"] + " " + grid[i + 1, "sg_sign"]));
        });

        /// <summary>
        /// F3 prefills 国内 and NextMonth. Saving checks the product name first, then rejects Chinese
        /// in a price with a box, and moves the cursor to that price column.
        /// </summary>
        [Fact]
        public void Sa05F3AddsADomesticPriceWithItsChecks() => Ui(() =>
        {
            EFForm form = Open("IQSA05");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            Assert.Equal("国内 " + NextMonth, grid[1, "mat_mark"] + " " + grid[1, "stat_mon"]);
            Press(form, "F3");
            Assert.Equal("产品名称不能为空", form.EFMsgInfo);
            Pick(2);
            ClickCellButton(grid, 1, "sg_code");
            Assert.Equal("RB01 热轧板卷", grid[1, "sg_code"] + " " + grid[1, "sg_sign"]);
            grid[1, "pricen3"] = "四千二";
            Press(form, "F3");
            Assert.Equal(new[] { "预测价格3勿填写中文!" }, Boxes);
            Assert.Equal(grid.Cols["pricen3"].Index, CursorCol(grid));
            grid[1, "pricen3"] = "4200";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { NextMonth + " 国内 RB01 热轧板卷 4200" }, Sql("select concat_ws(' ', stat_mon, mat_mark, sg_code, sg_sign, pricen3) from tiqsa05"));
            // After the save the grid shows only the NextMonth row just added.
            Assert.Equal(new[] { NextMonth }, Column(grid, "stat_mon"));

            Press(form, "F3");
            Pick(2);
            // The sg_sign button opens the same product picker. Choosing RB01 again duplicates the
            // saved row.
            ClickCellButton(grid, 2, "sg_sign");
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
        });

        /// <summary>
        /// F9 is the foreign add. It prefills 国外, and the first picker entry gives CB01, stored
        /// with NextMonth and the typed price.
        /// </summary>
        [Fact]
        public void Sa05F9AddsAForeignPrice() => Ui(() =>
        {
            EFForm form = Open("IQSA05");
            EFGrid grid = Grid(form);
            Press(form, "F9");
            Assert.Equal("国外", grid[1, "mat_mark"]);
            Pick(1);
            ClickCellButton(grid, 1, "sg_code");
            grid[1, "pricen1"] = "650";
            Press(form, "F9");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { NextMonth + " 国外 CB01 650" }, Sql("select concat_ws(' ', stat_mon, mat_mark, sg_code, pricen1) from tiqsa05"));
        });

        /// <summary>
        /// Row 3 of the queried range is XC01. Its code is locked, and only its pricen2 changes, so
        /// ordering by month gives 4150, 630, 3999 and 4050.
        /// </summary>
        [Fact]
        public void Sa05F4ModifiesThePricesOfTheTickedRow() => Ui(() =>
        {
            EFForm form = QuerySa05();
            EFGrid grid = Grid(form);
            Press(form, "F4");
            Assert.False(Edit(grid, 3, "sg_code", "X"));
            Assert.Equal("此列不允许修改!", form.EFMsgInfo);
            Assert.True(Edit(grid, 3, "pricen2", "3999"));
            grid[3, "check_option"] = true;
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "4150", "630", "3999", "4050" }, Sql("select pricen2 from tiqsa05 order by stat_mon"));
        });

        /// <summary>
        /// Only RB01 is deleted. ZB01 was never queried, so it stays in the table but not in the
        /// grid.
        /// </summary>
        [Fact]
        public void Sa05F5DeletesAndDropsTheTickedRows() => Ui(() =>
        {
            EFForm form = QuerySa05();
            EFGrid grid = Grid(form);
            Press(form, "F5");
            grid[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "CB01", "XC01" }, Column(grid, "sg_code"));
            Assert.Equal(new[] { "CB01", "XC01", "ZB01" }, Sql("select sg_code from tiqsa05 order by 1"));
        });

        /// <summary>
        /// Dropping tiqsa05 makes the delete fail. The grid must then keep the ticked CB01 row.
        /// </summary>
        [Fact]
        public void Sa05F5KeepsTheRowsWhenTheDeleteFails() => Ui(() =>
        {
            EFForm form = QuerySa05();
            EFGrid grid = Grid(form);
            Press(form, "F5");
            grid[2, "check_option"] = true;
            Sql("drop table tiqsa05;");
            Press(form, "F5");
            Assert.NotEqual("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "RB01", "CB01", "XC01" }, Column(grid, "sg_code"));
        });

        /// <summary>
        /// Both adds run on the same form, and each must drop its new row and leave nothing ticked.
        /// </summary>
        [Fact]
        public void Sa05CancellingAnAddDropsTheNewRow() => Ui(() =>
        {
            EFForm form = QuerySa05();
            EFGrid grid = Grid(form);
            foreach (string key in new[] { "F3", "F9" })
            {
                Press(form, key);
                Press(form, "Cancel");
                Assert.Equal(3, grid.EFUserRows);
                Assert.Equal(0, grid.EFChoiceCount);
            }
        });

        /// <summary>
        /// The product picker's lookup table is dropped after F3. One box must appear and the
        /// picker must stop, without adding the no-code-found box.
        /// </summary>
        [Fact]
        public void Sa05ProductPickerStopsAtAServerError() => Ui(() =>
        {
            EFForm form = Open("IQSA05");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            Sql("drop table tiqsa05_d;");
            ClickCellButton(grid, 1, "sg_code");
            Assert.Single(Boxes);
            Assert.DoesNotContain("没有找到代码信息!", Boxes);
        });

        /// <summary>
        /// Single requires exactly one FormIQSA05A after F7. Pressing F2 on that screen reads the
        /// seeded weight.
        /// </summary>
        [Fact]
        public void Sa05F7AndF8OpenTheWeightScreens() => Ui(() =>
        {
            Sql("insert into tiqsa05a (ccode, weight) values ('RB01', '0.6');");
            EFForm form = Open("IQSA05");
            Press(form, "F7");
            var weights = Application.OpenForms.OfType<FormIQSA05A>().Single();
            Press(weights, "F2");
            Assert.Equal(new[] { "0.6" }, Column(Grid(weights), "weight"));
            Press(form, "F8");
            Assert.Single(Application.OpenForms.OfType<FormIQSA05B>());
        });

        // ---- IQSA05A: domestic monthly weights

        [Fact]
        public void Sa05aF2ListsAllWeights() => Ui(() =>
        {
            // The grid starts empty until F2. Rows come back ordered by ccode, not by insert
            // order.
            Sql("insert into tiqsa05a (ccode, weight) values ('XC01', '0.3'), ('RB01', '0.5');");
            EFForm form = Open("IQSA05A");
            EFGrid grid = Grid(form);
            Assert.Equal(0, grid.EFUserRows);
            Press(form, "F2");
            Assert.Equal(new[] { "RB01", "XC01" }, Column(grid, "ccode"));
        });

        /// <summary>
        /// Cancel drops the new row. Saving checks for a code, then uniqueness. After the add, the
        /// grid shows both stored codes.
        /// </summary>
        [Fact]
        public void Sa05aF3AddsAWeightOrIsCancelled() => Ui(() =>
        {
            Sql("insert into tiqsa05a (ccode, weight) values ('RB01', '0.5');");
            EFForm form = Open("IQSA05A");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            Press(form, "Cancel");
            Assert.Equal(0, grid.EFUserRows);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("请填入代码信息!", form.EFMsgInfo);
            grid[1, "ccode"] = "RB01";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            grid[1, "ccode"] = "ZB01";
            grid[1, "weight"] = "0.2";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "RB01", "ZB01" }, Column(grid, "ccode"));
            Assert.Equal(new[] { "0.5", "0.2" }, Sql("select weight from tiqsa05a order by ccode"));
        });

        /// <summary>
        /// ccode is locked in modify mode. Only the ticked row's weight is saved.
        /// </summary>
        [Fact]
        public void Sa05aF4ModifiesTheTickedWeight() => Ui(() =>
        {
            Sql("insert into tiqsa05a (ccode, weight) values ('RB01', '0.5'), ('XC01', '0.3');");
            EFForm form = Open("IQSA05A");
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Press(form, "F4");
            Assert.False(Edit(grid, 2, "ccode", "X"));
            Assert.True(Edit(grid, 2, "weight", "0.4"));
            grid[2, "check_option"] = true;
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "0.5", "0.4" }, Sql("select weight from tiqsa05a order by ccode"));
        });

        /// <summary>
        /// Deleting ticked row 1 leaves only XC01 in the grid.
        /// </summary>
        [Fact]
        public void Sa05aF5DeletesTheTickedWeight() => Ui(() =>
        {
            Sql("insert into tiqsa05a (ccode, weight) values ('RB01', '0.5'), ('XC01', '0.3');");
            EFForm form = Open("IQSA05A");
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Press(form, "F5");
            grid[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "XC01" }, Column(grid, "ccode"));
        });

        // ---- IQSA05B: foreign weights, custom codes to grades

        const string Sa05bSeed = "insert into tiqsa05b (ccode, sg_code, sg_sign) values ('W01', 'Q235B', 'Q235B碳素结构钢'), "
            + "('W01', 'SPHC', 'SPHC热轧酸洗板'), ('W02', 'Q345B', 'Q345B低合金高强度钢');";

        /// <summary>
        /// Text typed into the combo filters by custom code. Empty text lists all three rows.
        /// </summary>
        [Fact]
        public void Sa05bF2QueriesTheCustomCodeOrAll() => Ui(() =>
        {
            Sql(Sa05bSeed);
            EFForm form = Open("IQSA05B");
            EFGrid grid = Grid(form);
            Find<EFComboBox>(form, "efComboBox1").Text = "W01";
            Press(form, "F2");
            Assert.Equal(new[] { "Q235B", "SPHC" }, Column(grid, "sg_code"));
            Find<EFComboBox>(form, "efComboBox1").Text = "";
            Press(form, "F2");
            Assert.Equal(new[] { "W01", "W01", "W02" }, Column(grid, "ccode"));
        });

        /// <summary>
        /// Saving asks for the code first, then the grade. W01 with SPHC is a duplicate, but W03
        /// with SPHC is accepted, so uniqueness rests on the code and grade pair.
        /// </summary>
        [Fact]
        public void Sa05bF3AddsAGradeWithItsChecksOrIsCancelled() => Ui(() =>
        {
            Sql(Sa05bSeed);
            EFForm form = Open("IQSA05B");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            Press(form, "Cancel");
            Assert.Equal(0, grid.EFUserRows);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("请填入代码信息!", form.EFMsgInfo);
            grid[1, "ccode"] = "W01";
            Press(form, "F3");
            Assert.Equal("请填入牌号信息!", form.EFMsgInfo);
            grid[1, "sg_code"] = "SPHC";
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            grid[1, "ccode"] = "W03";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "W01 Q235B", "W01 SPHC", "W02 Q345B", "W03 SPHC" }, Sql("select concat_ws(' ', ccode, sg_code) from tiqsa05b order by 1"));
        });

        /// <summary>
        /// Both ccode and sg_code are locked. Only sg_sign of the ticked row 3 is stored.
        /// </summary>
        [Fact]
        public void Sa05bF4LocksTheKeysAndModifiesTheTickedRow() => Ui(() =>
        {
            Sql(Sa05bSeed);
            EFForm form = Open("IQSA05B");
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Press(form, "F4");
            Assert.False(Edit(grid, 3, "ccode", "X"));
            Assert.Equal("此列不允许修改!", form.EFMsgInfo);
            Assert.False(Edit(grid, 3, "sg_code", "X"));
            Assert.True(Edit(grid, 3, "sg_sign", "Q345B低合金钢"));
            grid[3, "check_option"] = true;
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "Q345B低合金钢" }, Sql("select sg_sign from tiqsa05b where ccode = 'W02'"));
        });

        /// <summary>
        /// Ticking row 1 removes W01's Q235B and leaves SPHC and Q345B.
        /// </summary>
        [Fact]
        public void Sa05bF5DeletesTheTickedRow() => Ui(() =>
        {
            Sql(Sa05bSeed);
            EFForm form = Open("IQSA05B");
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Press(form, "F5");
            Assert.False(Edit(grid, 1, "sg_sign", "X"));
            grid[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "SPHC", "Q345B" }, Column(grid, "sg_code"));
        });

        /// <summary>
        /// Grade search needs at least two characters. An unmatched grade gives its own box, and
        /// the two boxes must appear in that order. The picker entries then fill code and name, the
        /// custom code, and the combo.
        /// </summary>
        [Fact]
        public void Sa05bPickersFillGradesAndCustomCodes() => Ui(() =>
        {
            EFForm form = Open("IQSA05B");
            EFGrid grid = Grid(form);
            var combo = Find<EFComboBox>(form, "efComboBox1");
            Press(form, "F3");
            grid[1, "sg_code"] = "Q";
            ClickCellButton(grid, 1, "sg_sign");
            grid[1, "sg_code"] = "XX";
            ClickCellButton(grid, 1, "sg_code");
            Assert.Equal(new[] { "请至少填入两位以便查询!", "没有该牌号代码!" }, Boxes);
            grid[1, "sg_code"] = "Q345B";
            Pick(1);
            ClickCellButton(grid, 1, "sg_sign");
            Assert.Equal("Q345B Q345B低合金高强度钢", grid[1, "sg_code"] + " " + grid[1, "sg_sign"]);
            Pick(2);
            ClickCellButton(grid, 1, "ccode");
            Assert.Equal("W02", grid[1, "ccode"]);
            Pick(3);
            // OnDropDown is raised through reflection, so the combo's picker runs and Pick(3) sets
            // its text.
            Call(combo, "OnDropDown", EventArgs.Empty);
            Assert.Equal("W03", combo.Text);
        });

        /// <summary>
        /// Listed is cleared first so that it holds only the list this click shows. With Q2 typed,
        /// that list is just Q235B, and choosing it also fills sg_sign before the save.
        /// </summary>
        [Fact]
        public void Sa05bGradeButtonListsTheGradesStartingWithTheTextTyped() => Ui(() =>
        {
            EFForm form = Open("IQSA05B");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            grid[1, "ccode"] = "W01";
            grid[1, "sg_code"] = "Q2";
            Listed = null;
            Pick(1);
            ClickCellButton(grid, 1, "sg_code");
            Assert.Equal(new[] { "Q235B" }, Listed);
            Assert.Equal("Q235B碳素结构钢", grid[1, "sg_sign"]);
            Press(form, "F3");
            Assert.Equal(new[] { "W01 Q235B" }, Sql("select concat_ws(' ', ccode, sg_code) from tiqsa05b"));
        });

        /// <summary>
        /// Both picker lookup tables are dropped. Each of the three pickers must show exactly one
        /// box, and none of the not-found messages that start with 没有.
        /// </summary>
        [Fact]
        public void Sa05bPickersStopAtAServerError() => Ui(() =>
        {
            EFForm form = Open("IQSA05B");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            Sql("drop table tiqsa05b_d; drop table tiqsa05b_e;");
            grid[1, "sg_code"] = "Q235B";
            ClickCellButton(grid, 1, "sg_code");
            ClickCellButton(grid, 1, "ccode");
            Call(Find<EFComboBox>(form, "efComboBox1"), "OnDropDown", EventArgs.Empty);
            Assert.Equal(3, Boxes.Count);
            Assert.DoesNotContain(Boxes, b => b.StartsWith("没有"));
        });

        // ---- IQSA06: monthly tonnage rates per contract and heat

        static string Sa06Seed => "insert into tiqsa06 (stat_mon, order_no, heat_no, ton_rate) values "
            + $"('{ThisMonth}', 'HT0001', 'L10001', '1.02'), ('{ThisMonth}', 'HT0001', 'L10002', '1.03'), ('202501', 'HT0002', 'L20001', '0.99');";

        /// <summary>
        /// The empty box gives the six-digit format hint. ThisMonth returns only its two heats.
        /// </summary>
        [Fact]
        public void Sa06F2QueriesTheMonthTyped() => Ui(() =>
        {
            Sql(Sa06Seed);
            EFForm form = Open("IQSA06");
            EFGrid grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(new[] { "请输入查询条件!格式如 200609" }, Boxes);
            Type(form, "efLabelText1", ThisMonth);
            Press(form, "F2");
            Assert.Equal(new[] { "L10001", "L10002" }, Column(grid, "heat_no"));
            Assert.Equal(ThisMonth, grid.GetDataDisplay(grid.Row, 2));
        });

        /// <summary>
        /// Checks run in order: contract, then month length, then uniqueness. HT0001 with L10001 is
        /// taken, but HT0002 with the same heat is accepted, so the contract is part of the key.
        /// </summary>
        [Fact]
        public void Sa06F3AddsARateOfThisMonth() => Ui(() =>
        {
            Sql(Sa06Seed);
            EFForm form = Open("IQSA06");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            Assert.Equal(ThisMonth, grid[1, "stat_mon"]);
            Press(form, "F3");
            Assert.Equal("合同号不能为空", form.EFMsgInfo);
            grid[1, "order_no"] = "HT0001";
            grid[1, "heat_no"] = "L10001";
            grid[1, "stat_mon"] = "20261";
            Press(form, "F3");
            Assert.Equal("统计月份应为六位！", form.EFMsgInfo);
            grid[1, "stat_mon"] = ThisMonth;
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            grid[1, "order_no"] = "HT0002";
            grid[1, "ton_rate"] = "1.01";
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "HT0001", "HT0001", "HT0002" }, Column(grid, "order_no"));
        });

        /// <summary>
        /// heat_no is locked. Only ticked row 2's rate changes, giving 1.02, 1.05 and 0.99 by
        /// contract and heat.
        /// </summary>
        [Fact]
        public void Sa06F4LocksTheKeysAndModifiesTheTickedRate() => Ui(() =>
        {
            Sql(Sa06Seed);
            EFForm form = Query("IQSA06", ThisMonth);
            EFGrid grid = Grid(form);
            Press(form, "F4");
            Assert.False(Edit(grid, 2, "heat_no", "X"));
            Assert.True(Edit(grid, 2, "ton_rate", "1.05"));
            grid[2, "check_option"] = true;
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "1.02", "1.05", "0.99" }, Sql("select ton_rate from tiqsa06 order by order_no, heat_no"));
        });

        /// <summary>
        /// Deleting ticked row 1 removes L10001 from the grid.
        /// </summary>
        [Fact]
        public void Sa06F5DeletesTheTickedRate() => Ui(() =>
        {
            Sql(Sa06Seed);
            EFForm form = Query("IQSA06", ThisMonth);
            EFGrid grid = Grid(form);
            Press(form, "F5");
            grid[1, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "L10002" }, Column(grid, "heat_no"));
        });

        /// <summary>
        /// The heat picker needs a contract in the cell and shows a box without one. The contract
        /// picker fills order_no.
        /// </summary>
        [Fact]
        public void Sa06PickersFillTheContractAndThenItsHeats() => Ui(() =>
        {
            EFForm form = Open("IQSA06");
            EFGrid grid = Grid(form);
            Press(form, "F3");
            ClickCellButton(grid, 1, "heat_no");
            Assert.Equal(new[] { "先填入合同号!" }, Boxes);
            Pick(2);
            ClickCellButton(grid, 1, "order_no");
            Assert.Equal("HT0002", grid[1, "order_no"]);
            grid[1, "order_no"] = "HT0001";
            // The heat list follows the contract now in the cell. With HT0001, the second heat is
            // L10002.
            Pick(2);
            ClickCellButton(grid, 1, "heat_no");
            Assert.Equal("L10002", grid[1, "heat_no"]);
        });

        // ---- Class1_sm: the ep02_inq code lookups and the sm_acdynsql helpers

        [Fact]
        public void Class1SmCodeLookupsReadTheCodeMaster() => Ui(() =>
        {
            // tep0002_Hashtable with UNIT maps the mat_mark cell's display text, so stored wt
            // shows as 万吨.
            EFForm form = Open("IQSA05");
            EFGrid grid = Grid(form);
            grid.Rows.Add();
            grid[1, "mat_mark"] = "wt";
            Class1_sm.tep0002_Hashtable("UNIT", grid, "mat_mark");
            Assert.Equal("万吨", grid.GetDataDisplay(1, "mat_mark"));

            var combo = Find<EFComboBox>(form, "efComboBox1");
            var name = Find<EFLabelText>(form, "efLabelText2");
            Pick(2);
            // 读取值集代码 opens a UNIT picker. The second entry sets the combo to the code and the
            // label to its name.
            Class1_sm.读取值集代码("UNIT", combo, name);
            Assert.Equal("wt 万吨", combo.Text + " " + name.EFEnterText);
        });

        /// <summary>
        /// acdynsql_Hashtable maps a grid column's display through a code-name query.
        /// acdynsql_SetCol writes names into the cells. 下拉列表1 fills combo items in query order.
        /// 初始默认值 sets the combo and box from one row. 下拉列表 picks a row into the combo and label.
        /// </summary>
        [Fact]
        public void Class1SmDynamicSqlFillsMapsCombosAndBoxes() => Ui(() =>
        {
            EFForm form = Open("IQSA05");
            EFGrid grid = Grid(form);
            var combo = Find<EFComboBox>(form, "efComboBox1");
            grid.Rows.Add();
            grid[1, "sg_code"] = "XC01";
            Class1_sm.acdynsql_Hashtable("select ccode, cname from tiqsa05_d", grid, "sg_code");
            Assert.Equal("线材", grid.GetDataDisplay(1, "sg_code"));

            var block = new EI.EIInfo();
            // Block rows 1 and 2 carry the same codes as grid rows 1 and 2.
            block.SetColVal(1, "sg_code", "XC01");
            block.SetColVal(2, "sg_code", "ZB01");
            grid.Rows.Add();
            grid[2, "sg_code"] = "ZB01";
            Class1_sm.acdynsql_SetCol("select ccode, cname from tiqsa05_d", grid, "sg_code", block);
            // The indexer returns object, so the expected names are compared as an object array;
            // the cells now hold names instead of codes.
            Assert.Equal(new object[] { "线材", "中厚板" }, new[] { grid[1, "sg_code"], grid[2, "sg_code"] });

            Class1_sm.下拉列表1("select ccode from tiqsa05_d order by ccode", combo);
            Assert.Equal(new[] { "CB01", "RB01", "XC01", "ZB01" }, combo.Items.Cast<string>());

            var box = new EFTextBox();
            Class1_sm.初始默认值("select ccode, cname from tiqsa05_d where ccode = 'ZB01'", combo, box);
            Assert.Equal("ZB01 中厚板", combo.Text + " " + box.Text);

            Pick(2);
            Class1_sm.下拉列表("select ccode as 代码, cname as 名称 from tiqsa05_d order by ccode", combo, Find<EFLabel>(form, "efLabel1"));
            Assert.Equal("RB01 热轧板卷", combo.Text + " " + Find<EFLabel>(form, "efLabel1").Text);
        });
    }
}
