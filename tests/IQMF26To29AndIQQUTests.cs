/*
 * Drives the IQMF26-29, IQQU01 and IQQU02 screens through their function keys, then checks grid
 * columns, the status message, message boxes and table rows after each step. Each test runs its
 * body through Ui, seeds tables with Sql inserts, opens a screen and presses keys in the order the
 * screen expects. F2 queries. F3, F4 and F5 are pressed once to enter add, modify or delete mode
 * and again to act on the new or ticked rows. Cancel leaves a mode. Items, Projects, Plants and
 * Objections are shared insert scripts. Plants and Objections mix a fixed month with ThisMonth so
 * that month queries can tell the rows apart.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EF;
using EI;
using Xunit;
using static IQ.Tests.Kit;

namespace IQ.Tests
{
    /// <summary>Screens IQMF26-29, IQQU01 and IQQU02 and the rules their jobs rest on.</summary>
    public class IQMF26To29AndIQQUTests
    {
        /// <summary>
        /// Seeds the IQQU02 code table with two objection items. IQQU01 tests prepend it to
        /// Objections so that the item pickers and F6 have codes to read. Qu01F3 runs it partway
        /// through, to go from the empty-code-table box to a working picker.
        /// </summary>
        const string Items = "insert into tiqqu02 (rma_no, project_name) values ('Q01', '交货期延误'), ('Q02', '表面裂纹');";

        // ---- IQMF26: the project list by serial number ----

        const string Projects = "insert into tiqmf26 (serial_no, project_name) values ('001', '办公楼'), ('002', '食堂'), ('003', '宿舍');";

        /// <summary>
        /// F2 with the box empty lists every serial in order. Typing a serial narrows the grid to
        /// that row. An unknown serial gives the no-records status message and zero user rows
        /// rather than a message box.
        /// </summary>
        [Fact]
        public void Mf26F2ListsAllOrTheSerialTyped() => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open("IQMF26");
            var grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(new[] { "001", "002", "003" }, Column(grid, "serial_no"));
            Type(form, "efLabelText1", "002");
            Press(form, "F2");
            Assert.Equal(new[] { "食堂" }, Column(grid, "project_name"));
            Type(form, "efLabelText1", "009");
            Press(form, "F2");
            Assert.Equal("查询成功,没有查询到记录！", form.EFMsgInfo);
            Assert.Equal(0, grid.EFUserRows);
        });

        /// <summary>
        /// The first F3 opens a blank row, and it is row 1 because nothing was queried yet. Each
        /// later F3 tries to save that row. The empty-serial check fires first, then uniqueness
        /// against tiqmf26. Only a new serial is stored, and afterwards the grid lists all four
        /// serials.
        /// </summary>
        [Fact]
        public void Mf26F3AddsARowButNoEmptyOrDuplicateSerial() => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open("IQMF26");
            var grid = Grid(form);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("序列号不能为空", form.EFMsgInfo);
            Assert.True(Edit(grid, 1, "serial_no", "001"));
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            Assert.True(Edit(grid, 1, "serial_no", "004"));
            Assert.True(Edit(grid, 1, "project_name", "车库"));
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "001", "002", "003", "004" }, Column(grid, "serial_no"));
            Assert.Equal(new[] { "车库" }, Sql("select project_name from tiqmf26 where serial_no = '004'"));
        });

        /// <summary>
        /// The serial cell refuses edits in modify mode. Row 3 is edited but left unticked, so the
        /// select shows its original name, which proves F4 saves only ticked rows.
        /// </summary>
        [Fact]
        public void Mf26F4ModifiesTheTickedRowsButNotTheSerial() => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open("IQMF26");
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F4");
            Assert.False(Edit(grid, 1, "serial_no", "009"));
            // Ticking is done by writing check_option straight into the cell rather than through
            // Edit.
            grid[2, "check_option"] = true;
            Assert.True(Edit(grid, 2, "project_name", "新食堂"));
            Assert.True(Edit(grid, 3, "project_name", "不改"));
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "办公楼", "新食堂", "宿舍" }, Sql("select project_name from tiqmf26 order by serial_no"));
        });

        /// <summary>
        /// Cancel in modify mode disables the grid and puts back the stored name. F3 re-enables the
        /// grid and appends the new row as row 4, below the three queried rows.
        /// </summary>
        [Fact]
        public void Mf26CancellingF4ClosesTheGridUntilF3AddsAgain() => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open("IQMF26");
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F4");
            Assert.True(Edit(grid, 1, "project_name", "改了又取消"));
            Press(form, "Cancel");
            Assert.False(grid.Enabled);
            Assert.Equal("办公楼", grid.GetDataDisplay(1, "project_name"));
            Press(form, "F3");
            Assert.True(Edit(grid, 4, "serial_no", "004"));
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "001", "002", "003", "004" }, Sql("select serial_no from tiqmf26 order by serial_no"));
        });

        /// <summary>
        /// In delete mode the name cell refuses edits. The expected cancel message starts with a
        /// space, and the comparison is exact.
        /// </summary>
        [Fact]
        public void Mf26F5DeletesTheTickedRowsOrIsCancelled() => Ui(() =>
        {
            Sql(Projects);
            EFForm form = Open("IQMF26");
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F5");
            Assert.False(Edit(grid, 1, "project_name", "x"));
            Press(form, "Cancel");
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);
            // The first F5 re-enters delete mode after the Cancel. The second acts with nothing
            // ticked, so the screen asks for a selection instead of deleting.
            Press(form, "F5");
            Press(form, "F5");
            Assert.Equal("操作前请先选择记录！", form.EFMsgInfo);
            // Ticking rows 1 and 3 deletes 001 and 003, leaving 002 as the only row.
            grid[1, "check_option"] = true;
            grid[3, "check_option"] = true;
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "002" }, Column(grid, "serial_no"));
        });

        /// <summary>
        /// Calls the iqmf26_inq service directly, with a single space in project_name, and still
        /// gets all three rows with flag 0. Skip(5).Take(2) pins serial_no and project_name to
        /// indices 5 and 6 of the returned column names.
        /// </summary>
        [Fact]
        public void TheProjectPickersFindSerialAndNameAtColumns5And6OfIqmf26() => Ui(() =>
        {
            Sql(Projects);
            var input = new EIInfo();
            input.SetColName(1, "project_name");
            input.SetColVal(1, 1, " ");
            EIInfo output = EITuxedo.CallService("iqmf26_inq", input);
            Assert.Equal(0, output.sys_info.flag);
            Assert.Equal(3, output.blk_info[0].Row);
            Assert.Equal(new[] { "serial_no", "project_name" }, output.blk_info[0].colname.Skip(5).Take(2));
            // Reads row 2 by the name found at index 6, so this checks both the column order and
            // that the second row by serial is 002's project.
            Assert.Equal("食堂", output.GetColVal(2, output.blk_info[0].colname[6]));
        });

        // ---- IQMF27: monthly power-plant records ----

        static string Plants => "insert into tiqmf27 (stat_mon, dc_name, power_generation) values ('202611', '一电厂', '10'), ('202611', '二电厂', '20'), ('"
            + ThisMonth + "', '一电厂', '30');";

        /// <summary>
        /// F2 with the month box empty shows the format-hint box instead of querying.
        /// GetDataDisplay(grid.Row, 2) checks that grid column 2 shows the queried month on the
        /// current row.
        /// </summary>
        [Fact]
        public void Mf27F2QueriesTheMonthTyped() => Ui(() =>
        {
            Sql(Plants);
            EFForm form = Open("IQMF27");
            var grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(new[] { "请输入查询条件!格式如 200609" }, Boxes);
            Type(form, "efLabelText1", "202611");
            Press(form, "F2");
            Assert.Equal(new[] { "10", "20" }, Column(grid, "power_generation"));
            Assert.Equal("202611", grid.GetDataDisplay(grid.Row, 2));
        });

        /// <summary>
        /// F3 prefills stat_mon with ThisMonth. 一电厂 already has a ThisMonth row in Plants, which is
        /// why it breaks uniqueness. After the save the grid holds only this month's two plants.
        /// </summary>
        [Fact]
        public void Mf27F3AddsAPlantOfThisMonthButNoEmptyOrDuplicateOne() => Ui(() =>
        {
            Sql(Plants);
            EFForm form = Open("IQMF27");
            var grid = Grid(form);
            Press(form, "F3");
            Assert.Equal(ThisMonth, grid[1, "stat_mon"]);
            Press(form, "F3");
            Assert.Equal("电厂名称不能为空!", form.EFMsgInfo);
            Assert.True(Edit(grid, 1, "dc_name", "一电厂"));
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            Assert.True(Edit(grid, 1, "dc_name", "三电厂"));
            Assert.True(Edit(grid, 1, "power_supplied", "5"));
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "一电厂", "三电厂" }, Column(grid, "dc_name"));
            Assert.Equal(new[] { "5" }, Sql("select power_supplied from tiqmf27 where dc_name = '三电厂'"));
        });

        /// <summary>
        /// Query opens the screen and queries 202611. Plant and month cells both refuse edits, and
        /// the plant cell also sets the not-modifiable message. Row 2's 99 is never ticked, so the
        /// ordered select gives 11 and 20 for 202611, then 30 for ThisMonth.
        /// </summary>
        [Fact]
        public void Mf27F4ModifiesTheTickedRowsButNotMonthOrPlant() => Ui(() =>
        {
            Sql(Plants);
            EFForm form = Query("IQMF27", "202611");
            var grid = Grid(form);
            Press(form, "F4");
            Assert.False(Edit(grid, 1, "dc_name", "四电厂"));
            Assert.Equal("此列不允许修改!", form.EFMsgInfo);
            Assert.False(Edit(grid, 1, "stat_mon", "202612"));
            grid[1, "check_option"] = true;
            Assert.True(Edit(grid, 1, "power_generation", "11"));
            Assert.True(Edit(grid, 2, "power_generation", "99"));
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "11", "20", "30" }, Sql("select power_generation from tiqmf27 order by stat_mon, power_generation"));
        });

        /// <summary>
        /// Row 2 is ticked through Edit on check_option with a space rather than by assignment.
        /// Deleting 二电厂 leaves 一电厂 in the grid, and two rows in the table: one 202611 row and the
        /// ThisMonth row.
        /// </summary>
        [Fact]
        public void Mf27F5DeletesTheTickedRowsOrIsCancelled() => Ui(() =>
        {
            Sql(Plants);
            EFForm form = Query("IQMF27", "202611");
            var grid = Grid(form);
            Press(form, "F5");
            Assert.False(Edit(grid, 1, "power_generation", "1"));
            Press(form, "Cancel");
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);
            Press(form, "F5");
            Assert.True(Edit(grid, 2, "check_option", " "));
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "一电厂" }, Column(grid, "dc_name"));
            // Sql returns its result as strings, so the count is parsed, and Single requires
            // exactly one row back.
            Assert.Equal(2, Sql("select count(*) from tiqmf27").Select(int.Parse).Single());
        });

        // ---- IQMF28 and IQMF29: the power-item and hot-charge-item code tables ----

        static void SeedCodes(string table, string name) =>
            Sql("insert into " + table + " (item_code, " + name + ") values ('01', '一号机'), ('02', '二号机');");

        /// <summary>
        /// IQMF28 and IQMF29 share one layout and run through the same steps. F2 with a code typed
        /// narrows the grid to that code's row.
        /// </summary>
        [Theory]
        [InlineData("IQMF28", "tiqmf28", "tc_item")]
        [InlineData("IQMF29", "tiqmf29", "iron_hot_charge_item")]
        public void CodeTableF2ListsAllOrTheCodeTyped(string screen, string table, string name) => Ui(() =>
        {
            SeedCodes(table, name);
            EFForm form = Open(screen);
            var grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(new[] { "一号机", "二号机" }, Column(grid, name));
            Type(form, "efLabelText1", "02");
            Press(form, "F2");
            Assert.Equal(new[] { "02" }, Column(grid, "item_code"));
        });

        /// <summary>
        /// Same checks as the IQMF26 add: empty code first, then the duplicate 01, then a new code.
        /// The grid shows all three codes after the save.
        /// </summary>
        [Theory]
        [InlineData("IQMF28", "tiqmf28", "tc_item")]
        [InlineData("IQMF29", "tiqmf29", "iron_hot_charge_item")]
        public void CodeTableF3AddsACodeButNoEmptyOrDuplicateOne(string screen, string table, string name) => Ui(() =>
        {
            SeedCodes(table, name);
            EFForm form = Open(screen);
            var grid = Grid(form);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("项目代码不能为空!", form.EFMsgInfo);
            Assert.True(Edit(grid, 1, "item_code", "01"));
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            Assert.True(Edit(grid, 1, "item_code", "03"));
            Assert.True(Edit(grid, 1, name, "三号机"));
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "01", "02", "03" }, Column(grid, "item_code"));
            // Opening one more new row and cancelling must drop it, leaving only the three stored
            // codes.
            Press(form, "F3");
            Press(form, "Cancel");
            Assert.Equal(3, grid.EFUserRows);
        });

        /// <summary>
        /// The code cell refuses edits with the not-modifiable message. Only the ticked row 2 name
        /// change reaches the table.
        /// </summary>
        [Theory]
        [InlineData("IQMF28", "tiqmf28", "tc_item")]
        [InlineData("IQMF29", "tiqmf29", "iron_hot_charge_item")]
        public void CodeTableF4ModifiesTheTickedNameButNotTheCode(string screen, string table, string name) => Ui(() =>
        {
            SeedCodes(table, name);
            EFForm form = Open(screen);
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F4");
            Assert.False(Edit(grid, 2, "item_code", "09"));
            Assert.Equal("此列不允许修改!", form.EFMsgInfo);
            grid[2, "check_option"] = true;
            Assert.True(Edit(grid, 2, name, "二号发电机"));
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "一号机", "二号发电机" }, Sql("select " + name + " from " + table + " order by item_code"));
        });

        /// <summary>
        /// Two F5 presses with nothing ticked give the select-first message. The name cell stays
        /// locked in delete mode. Ticking row 1 removes 01 and leaves 02.
        /// </summary>
        [Theory]
        [InlineData("IQMF28", "tiqmf28", "tc_item")]
        [InlineData("IQMF29", "tiqmf29", "iron_hot_charge_item")]
        public void CodeTableF5DeletesTheTickedCodes(string screen, string table, string name) => Ui(() =>
        {
            SeedCodes(table, name);
            EFForm form = Open(screen);
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F5");
            Press(form, "F5");
            Assert.Equal("操作前请先选择记录！", form.EFMsgInfo);
            Assert.False(Edit(grid, 1, name, "x"));
            Assert.True(Edit(grid, 1, "check_option", " "));
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "02" }, Sql("select item_code from " + table));
        });

        // ---- IQQU01: monthly quality-objection figures ----

        static string Objections => "insert into tiqqu01 (stat_mon, project_name, rma_no, objection_amount) values ('202611', '交货期延误', 'Q01', '3'), "
            + "('202611', '表面裂纹', 'Q02', '4'), ('" + ThisMonth + "', '交货期延误', 'Q01', '5');";

        /// <summary>
        /// Same month-query rules as IQMF27: the format box when empty, and only the typed month's
        /// rows when filled.
        /// </summary>
        [Fact]
        public void Qu01F2QueriesTheMonthTyped() => Ui(() =>
        {
            Sql(Items + Objections);
            EFForm form = Open("IQQU01");
            var grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(new[] { "请输入查询条件!格式如 200609" }, Boxes);
            Type(form, "efLabelText1", "202611");
            Press(form, "F2");
            Assert.Equal(new[] { "Q01", "Q02" }, Column(grid, "rma_no"));
            Assert.Equal("202611", grid.GetDataDisplay(grid.Row, 2));
        });

        /// <summary>
        /// Starts with tiqqu02 empty, so the rma_no cell button shows the empty-code-table box.
        /// Saving then stops at the missing item name, even though stat_mon was prefilled.
        /// </summary>
        [Fact]
        public void Qu01F3AddsAnItemPickedFromTheCodeTable() => Ui(() =>
        {
            EFForm form = Open("IQQU01");
            var grid = Grid(form);
            Press(form, "F3");
            ClickCellButton(grid, 1, "rma_no");
            Assert.Equal(new[] { "代码表中还没有数据!请转到代码维护画面!" }, Boxes);
            Assert.Equal(ThisMonth, grid[1, "stat_mon"]);
            Press(form, "F3");
            Assert.Equal("异议统计项目名称不能为空", form.EFMsgInfo);

            Sql(Items);
            // The choice is set before the click that opens the picker. The project_name button
            // then fills both the name and rma_no from the second item, Q02.
            Pick(2);
            ClickCellButton(grid, 1, "project_name");
            Assert.Equal("表面裂纹", grid[1, "project_name"]);
            Assert.Equal("Q02", grid[1, "rma_no"]);
            // Five characters, to hit the six-character month check before any insert.
            grid[1, "stat_mon"] = "20261";
            Press(form, "F3");
            Assert.Equal("统计日期应为6位！", form.EFMsgInfo);
            grid[1, "stat_mon"] = ThisMonth;
            Assert.True(Edit(grid, 1, "objection_amount", "2"));
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { ThisMonth + " 表面裂纹 Q02 2" }, Sql("select concat_ws(' ', stat_mon, project_name, rma_no, objection_amount) from tiqqu01"));

            // The saved row stays as row 1, so the new row is row 2. Picking Q02 again, this time
            // through the rma_no button, duplicates the saved row for this month.
            Press(form, "F3");
            Pick(2);
            ClickCellButton(grid, 2, "rma_no");
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
        });

        /// <summary>
        /// rma_no is locked in modify mode. Pick(1) would choose the first item, yet row 2 keeps
        /// 表面裂纹, so the project picker does not change the item while modifying. The ordered select
        /// gives 3 (202611 Q01), then 40 (202611 Q02), then 5 (ThisMonth Q01).
        /// </summary>
        [Fact]
        public void Qu01F4ModifiesTheTickedFiguresButNotMonthOrItem() => Ui(() =>
        {
            Sql(Items + Objections);
            EFForm form = Query("IQQU01", "202611");
            var grid = Grid(form);
            Press(form, "F4");
            Assert.False(Edit(grid, 2, "rma_no", "Q01"));
            Assert.Equal("此列不允许修改!", form.EFMsgInfo);
            Pick(1);
            ClickCellButton(grid, 2, "project_name");
            Assert.Equal("表面裂纹", grid[2, "project_name"]);
            grid[2, "check_option"] = true;
            Assert.True(Edit(grid, 2, "objection_amount", "40"));
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "3", "40", "5" }, Sql("select objection_amount from tiqqu01 order by stat_mon, rma_no"));
        });

        /// <summary>
        /// Cancel reports the cancelled delete. Ticking row 1 removes Q01 of 202611, leaving Q02 in
        /// the grid and two rows in the table.
        /// </summary>
        [Fact]
        public void Qu01F5DeletesTheTickedRowsOrIsCancelled() => Ui(() =>
        {
            Sql(Items + Objections);
            EFForm form = Query("IQQU01", "202611");
            var grid = Grid(form);
            Press(form, "F5");
            Press(form, "Cancel");
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);
            Press(form, "F5");
            Assert.True(Edit(grid, 1, "check_option", " "));
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "Q02" }, Column(grid, "rma_no"));
            Assert.Equal(2, Sql("select count(*) from tiqqu01").Select(int.Parse).Single());
        });

        /// <summary>
        /// F6 first fills one row per code-table item for ThisMonth, with every row ticked. A
        /// second F6 inserts them. With no items it shows a box instead.
        /// </summary>
        [Fact]
        public void Qu01F6AddsARowPerItemAndInsertsThemOrTakesThemBack() => Ui(() =>
        {
            EFForm form = Open("IQQU01");
            var grid = Grid(form);
            Press(form, "F6");
            Assert.Equal(new[] { "代码表中还没有数据!" }, Boxes);
            Press(form, "Cancel");

            // Stores Q01 for ThisMonth beforehand, so the batch insert of both items hits the
            // uniqueness check.
            Sql(Items + "insert into tiqqu01 (stat_mon, project_name, rma_no) values ('" + ThisMonth + "', '交货期延误', 'Q01');");
            Press(form, "F6");
            Assert.Equal(new[] { "Q01", "Q02" }, Column(grid, "rma_no"));
            Assert.Equal(new[] { ThisMonth, ThisMonth }, Column(grid, "stat_mon"));
            Assert.Equal(2, grid.EFChoiceCount);
            Press(form, "F6");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            // F2 is expected to stay disabled while an F6 batch is pending. After Cancel the batch
            // rows are gone from the grid.
            Assert.False(Enabled(form, "F2"));
            Press(form, "Cancel");
            Assert.Equal(0, grid.EFUserRows);

            Sql("delete from tiqqu01");
            Press(form, "F6");
            grid[2, "project_name"] = "";
            // Row 2's blank name fails the name check, and the table count stays 0, so row 1 is
            // not stored either when another row fails.
            Press(form, "F6");
            Assert.Equal("异议统计项目名称不能为空", form.EFMsgInfo);
            Assert.Equal(new[] { "0" }, Sql("select count(*) from tiqqu01"));
            grid[2, "project_name"] = "表面裂纹";
            Press(form, "F6");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "交货期延误", "表面裂纹" }, Sql("select project_name from tiqqu01 order by rma_no"));
            // After a successful batch the grid keeps both rows, in rma_no order.
            Assert.Equal(new[] { "Q01", "Q02" }, Column(grid, "rma_no"));
        });

        /// <summary>
        /// F8 must leave a visible FormIQQU02 among the application's open forms.
        /// </summary>
        [Fact]
        public void Qu01F8OpensTheItemCodeScreen() => Ui(() =>
        {
            EFForm form = Open("IQQU01");
            Press(form, "F8");
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "FormIQQU02" && f.Visible);
        });

        // ---- IQQU02: the objection item code table ----

        [Fact]
        public void Qu02F2ListsAllOrTheCodeTyped() => Ui(() =>
        {
            // The grid's code column is keyed RMA_NO while the SQL uses rma_no, so Column goes by
            // the grid's own key.
            Sql(Items);
            EFForm form = Open("IQQU02");
            var grid = Grid(form);
            Press(form, "F2");
            Assert.Equal(new[] { "Q01", "Q02" }, Column(grid, "RMA_NO"));
            Type(form, "efLabelText1", "Q02");
            Press(form, "F2");
            Assert.Equal(new[] { "表面裂纹" }, Column(grid, "project_name"));
        });

        /// <summary>
        /// Same add rules as the other code tables: empty code, then duplicate Q02, then the new
        /// Q03 stored with its name.
        /// </summary>
        [Fact]
        public void Qu02F3AddsACodeButNoEmptyOrDuplicateOne() => Ui(() =>
        {
            Sql(Items);
            EFForm form = Open("IQQU02");
            var grid = Grid(form);
            Press(form, "F3");
            Press(form, "F3");
            Assert.Equal("质量异议统计项目代码不能为空", form.EFMsgInfo);
            Assert.True(Edit(grid, 1, "RMA_NO", "Q02"));
            Press(form, "F3");
            Assert.Equal("新增失败！违反唯一性原则！", form.EFMsgInfo);
            Assert.True(Edit(grid, 1, "RMA_NO", "Q03"));
            Assert.True(Edit(grid, 1, "project_name", "尺寸超差"));
            Press(form, "F3");
            Assert.Equal("新增成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "尺寸超差" }, Sql("select project_name from tiqqu02 where rma_no = 'Q03'"));
        });

        /// <summary>
        /// The code cell is locked. Only the ticked row 1 name changes, so Q02 keeps its name.
        /// </summary>
        [Fact]
        public void Qu02F4ModifiesTheTickedNameButNotTheCode() => Ui(() =>
        {
            Sql(Items);
            EFForm form = Open("IQQU02");
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F4");
            Assert.False(Edit(grid, 1, "RMA_NO", "Q09"));
            Assert.Equal("此列不允许修改!", form.EFMsgInfo);
            grid[1, "check_option"] = true;
            Assert.True(Edit(grid, 1, "project_name", "交期延误"));
            Press(form, "F4");
            Assert.Equal("修改成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "交期延误", "表面裂纹" }, Sql("select project_name from tiqqu02 order by rma_no"));
        });

        /// <summary>
        /// Ticking row 2 through Edit deletes Q02 and leaves only Q01 in tiqqu02.
        /// </summary>
        [Fact]
        public void Qu02F5DeletesTheTickedCodesOrIsCancelled() => Ui(() =>
        {
            Sql(Items);
            EFForm form = Open("IQQU02");
            var grid = Grid(form);
            Press(form, "F2");
            Press(form, "F5");
            Press(form, "Cancel");
            Assert.Equal(" 你取消了删除！", form.EFMsgInfo);
            Press(form, "F5");
            Assert.True(Edit(grid, 2, "check_option", " "));
            Press(form, "F5");
            Assert.Equal("删除成功！", form.EFMsgInfo);
            Assert.Equal(new[] { "Q01" }, Sql("select rma_no from tiqqu02"));
        });
    }
}
