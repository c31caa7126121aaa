/*
 * Checks that a modify the database rejects leaves the screen showing the database's own error
 * text and still in modify mode. Each case seeds one row and types the query boxes before
 * querying. It opens modify, ticks the row and only then adds a trigger that fails every update on
 * the table before pressing the modify key again. The optional parameters name a second grid with
 * its own query and modify keys, as in the tiqmf19 case.
 */
using EF;
using Xunit;
using static IQ.Tests.Kit;

namespace IQ.Tests
{
    /// <summary>A modify the server refuses, on every screen that modifies.</summary>
    public class RefusedModifyTests
    {
        /// <summary>The server refuses the modify with an error other than a duplicate key: the screen shows the
        /// server's message and keeps the modify open, grid editable, for the user to mend or cancel.
        /// The row is seeded with {0} = this month and {1} = today; "|" parts the query boxes.</summary>
        [Theory]
        [InlineData("IQSA01", "tiqsa01", "serial_no", "'001'", "")]
        [InlineData("IQSA02", "tiqsa02", "area_code", "'A1'", "")]
        [InlineData("IQSA03", "tiqsa03", "fnuc_code", "'F1'", "")]
        [InlineData("IQSA04", "tiqsa04", "stat_data, notify_no", "'{1}', 'N1'", "{1}")]
        [InlineData("IQSA05", "tiqsa05", "stat_mon, mat_mark, sg_code", "'{0}', '国内', 'XC01'", "{0}|{0}")]
        [InlineData("IQSA05A", "tiqsa05a", "ccode", "'RB01'", null)]
        [InlineData("IQSA05B", "tiqsa05b", "ccode, sg_code", "'W01', 'Q235B'", null)]
        [InlineData("IQSA06", "tiqsa06", "stat_mon, order_no, heat_no", "'{0}', 'HT0001', 'L10001'", "{0}")]
        [InlineData("IQQU01", "tiqqu01", "stat_mon, rma_no", "'{0}', 'Q01'", "{0}")]
        [InlineData("IQQU02", "tiqqu02", "rma_no", "'Q01'", "")]
        [InlineData("IQMF01", "tiqmf01", "stat_data, tc_item", "'{1}', '余热发电'", "{1}")]
        [InlineData("IQMF01", "tiqmf19", "stat_data, iron_hot_charge_item", "'{1}', '一号铁水'", "{1}", "efGrid2", "F8", "FA")]
        [InlineData("IQMF02", "tiqmf02", "stat_date, eco_indi_name", "'{1}', '利用系数'", "{1}")]
        [InlineData("IQMF04", "tiqmf04", "inv_name_code", "'K1'", "")]
        [InlineData("IQMF05", "tiqmf05", "power_price_item_code", "'P1'", "")]
        [InlineData("IQMF06", "tiqmf06", "trans_item_code", "'T1'", "")]
        [InlineData("IQMF07", "tiqmf07", "stat_data, project_name, item_code", "'{1}', '焦炉煤气', 'E01'", null)]
        [InlineData("IQMF08", "tiqmf08", "stat_mon, dep_name", "'{0}', '炼铁厂'", "{0}")]
        [InlineData("IQMF09", "tiqmf09", "stat_mon, dep_name", "'{0}', '炼铁厂'", "{0}")]
        [InlineData("IQMF11", "tiqmf11", "stat_mon, dep_name", "'{0}', '炼铁厂'", "{0}")]
        [InlineData("IQMF12", "tiqmf12", "stat_mon, dep_name", "'{0}', '化验室'", "{0}")]
        [InlineData("IQMF15", "tiqmf15", "stat_mon, dep_name", "'{0}', '1号高炉'", "{0}")]
        [InlineData("IQMF16", "tiqmf16", "stat_mon, dep_name", "'{0}', '1号高炉'", "{0}")]
        [InlineData("IQMF17", "tiqmf17", "stat_mon, dep_name", "'{0}', '1号高炉'", "{0}")]
        [InlineData("IQMF18", "tiqmf18", "stat_mon, stock_yard_code", "'{0}', 'Y1'", "{0}")]
        [InlineData("IQMF24", "tiqmf24", "item_code", "'E01'", "")]
        [InlineData("IQMF25", "tiqmf25", "economic_indi", "'I01'", "")]
        [InlineData("IQMF26", "tiqmf26", "serial_no", "'001'", "")]
        [InlineData("IQMF27", "tiqmf27", "stat_mon, dc_name", "'{0}', '一电厂'", "{0}")]
        [InlineData("IQMF28", "tiqmf28", "item_code", "'01'", "")]
        [InlineData("IQMF29", "tiqmf29", "item_code", "'01'", "")]
        [InlineData("IQFI01", "tiqfi01", "stat_mon, project_name", "'{0}', '烧结矿'", "{0}")]
        [InlineData("IQFI02", "tiqfi02", "item_code", "'XM01'", "")]
        [InlineData("IQFI04", "tiqfi04", "item_code", "'XM01'", "")]
        [InlineData("IQFI08", "tiqfi09", "dept_l2_code", "'0101'", "")]
        [InlineData("IQSY01", "tiqsy01", "stat_mon, mat_kind", "'{0}', '铁矿石'", "{0}")]
        [InlineData("IQSY02", "tiqsy02", "stat_mon", "'{0}'", "{0}")]
        [InlineData("IQSY07", "tiqsy07", "stat_data, secu_item", "'{1}', '防火'", "{1}")]
        [InlineData("IQSY08", "tiqsy08", "stat_mon, project_name", "'{0}', '产量'", "{0}")]
        [InlineData("IQSY09", "tiqsy09", "stat_data, contract_code", "'{1}', 'HT01'", "{1}")]
        public void ARefusedModifyShowsTheServersMessageAndStaysOpen(string screen, string table, string columns, string values, string query,
            string gridName = "efGrid1", string queryKey = "F2", string key = "F4") => Ui(() =>
        {
            EF_Args.formENameNow = null; // IQFI08 keeps tiqfi09 unless IQFI05 opened it
            // Interpolation copies the {0} and {1} in values through as literal text, and
            // string.Format then fills them with this month and today. IQSY05's values, for
            // instance, become this month, '国内' and 'XC01'.
            Sql(string.Format($"insert into {table} ({columns}) values ({values});", ThisMonth, Today));
            EFForm form = Open(screen);
            // A null query types nothing. "" splits into one empty entry, so the first box is left
            // empty. "{0}|{0}" fills efLabelText1 and efLabelText2 with this month.
            string[] boxes = query?.Split('|') ?? new string[0];
            for (int i = 0; i < boxes.Length; i++) Type(form, "efLabelText" + (i + 1), string.Format(boxes[i], ThisMonth, Today));
            // The query key is F2 except in the tiqmf19 case, which queries with F8 and modifies
            // with FA.
            Press(form, queryKey);
            EFGrid grid = Grid(form, gridName);
            Press(form, key);
            // Row 1 is the only seeded row.
            grid[1, "check_option"] = true;
            // SIGNAL SQLSTATE '45000' makes each update fail with this message text, an error that
            // is not a duplicate key; ResetDatabase drops the table in the next test, and the
            // trigger goes with it.
            Sql($"create trigger refuse before update on {table} for each row signal sqlstate '45000' set message_text = '服务失败'");
            Press(form, key);
            Assert.Equal("服务失败", form.EFMsgInfo);
            Assert.True(Enabled(form, "OK"));
            // The modify stays open: OK is still enabled and the grid still takes edits.
            Assert.True(grid.AllowEditing);
        });
    }
}
