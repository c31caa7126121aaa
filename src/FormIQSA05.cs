/*
 * Runs a monthly product record screen around one grid, where each row holds a yyyyMM month in
 * stat_mon, a domestic or foreign mark in mat_mark, a product name and code, and six price
 * columns. F2 sends the from/to months and the combo text to the iqsa05_inq service and loads the
 * reply into the grid. F3 and F9 add pre-filled rows and insert them through iqsa05_ins, and F4
 * and F5 send the grid block to iqsa05_upd and iqsa05_del. efGrid1_BeforeEdit decides which cells
 * can be edited from ef_args.buttonNow and the column UserData codes set in Init_EFGrid1_UserData.
 * On a failed step, handlers set ef_args.buttonStatusHold to true so the current mode stays
 * active.
 */
using System;
using System.Windows.Forms;

namespace IQ
{
    /// <summary>
    /// FormIQSA05 的摘要说明。
    /// </summary>
    public class FormIQSA05 : EF.EFForm
    {
        private EF.EFGroupBox efGroupBox2;
        /// <summary>
        /// Start month of the query range; F2 and F4 cancel pass its trimmed text to query as the
        /// lower bound.
        /// </summary>
        private EF.EFLabelText efLabelText1;
        private EF.EFGroupBox efGroupBox1;
        /// <summary>
        /// Multi-record grid that every handler reads and writes; row 0 is skipped by the loops
        /// below, which start at 1.
        /// </summary>
        private EF.EFGrid efGrid1;
        private EF.EFLabel efLabel1;
        /// <summary>
        /// Supplies the mat_mark filter for query; its items are a blank entry, "国内" and "国外", and
        /// the text is sent as typed.
        /// </summary>
        private EF.EFComboBox efComboBox1;
        /// <summary>
        /// End month of the query range, passed to query as the upper bound.
        /// </summary>
        private EF.EFLabelText efLabelText2;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first: it builds efGrid1 from its ColumnInfo resource, and
        /// the next lines look up columns such as check_option by name.
        /// </summary>
        public FormIQSA05()
        {
            //
            // EF 支持 Windows 窗体设计器
            //
            InitializeComponent();
            // The designer sets two rows; cutting back to one leaves only row 0, so no user rows
            // show until a query or an add.
            efGrid1.Rows.Count = 1;//使最初打开页面时为空
            Init_EFGrid1_UserData();
            // Replaces the designer's 32767 with 6, the length of a yyyyMM month such as the ones
            // written into stat_mon.
            efLabelText1.EFLen=6;

        }

 #region 处理多记录区快速新增
        //快速新增三行国内信息
        void checkBox1Flag()
        {
            // Adds three checked domestic rows. Each pass parses time1 back, adds one month and
            // stores it again, so the rows get the months one, two and three months after today.
            efGrid1.AllowEditing = true;
            // Formatting to yyyy-MM-dd and parsing back drops the time of day. AddMonths clamps
            // the day to the end of a shorter month, so only the yyyyMM part is used.
            string time1 = System.DateTime.Now.ToString("yyyy-MM-dd");
            string time2="";
            for (int i=1;i<4;i++)
            {
                efGrid1.Rows.Add();
                efGrid1[efGrid1.EFUserRows, "check_option"] = true;
                efGrid1[efGrid1.EFUserRows, "mat_mark"] = "国内";
                DateTime time = System.DateTime.Parse(time1);
                time = time.AddMonths(1);
                time1 =time.ToString("yyyy-MM-dd");
                time2 = time.ToString("yyyyMM");
                efGrid1[i, "stat_mon"] = time2;
            }
            
        
        }
 //快速新增六行国外信息       
        void checkBox2Flag() 
        {
            efGrid1.AllowEditing = true;
            efGrid1.AllowEditing = true;
            string time1 = System.DateTime.Now.ToString("yyyy-MM-dd");
            string time2 = "";
            // Same as checkBox1Flag, but adds six rows marked "国外" with months one to six months
            // ahead.
            for (int i = 1; i < 7; i++)
            {
                efGrid1.Rows.Add();
                efGrid1[efGrid1.EFUserRows, "check_option"] = true;
                efGrid1[efGrid1.EFUserRows, "mat_mark"] = "国外";
                DateTime time = System.DateTime.Parse(time1);
                time = time.AddMonths(1);
                time1 = time.ToString("yyyy-MM-dd");
                time2 = time.ToString("yyyyMM");
                efGrid1[i, "stat_mon"] = time2;
            }
        }
        //获取当前月份方法
        string getTime()
        {
            // Builds a six-character yyyyMM for the current month; month 3 gives "3", which is
            // padded to "03".
            string month =System.DateTime.Now.Month.ToString();
            if (month.Length==1)
                month='0'+month;
            return System.DateTime.Now.Year.ToString()+month;
        }
 #endregion 
 
        //初始化Grid中UserData的值
        private void Init_EFGrid1_UserData()
        {
            // UserData codes drive efGrid1_BeforeEdit in modify mode: only columns coded 2 are
            // blocked there. A column with no UserData converts to 0 through Convert.ToInt32 and
            // stays editable.
            efGrid1.Cols["check_option"].UserData = 1;

            //以下为普通列,不可修改
            efGrid1.Cols["stat_mon"].UserData = 2;
            efGrid1.Cols["sg_sign"].UserData = 2;//产品名称
            efGrid1.Cols["sg_code"].UserData = 2;//产品代码
            efGrid1.Cols["mat_mark"].UserData = 2;
        }

        #region 自定义方法
        /// <summary>
        /// Rebuilds the grid from iqsa05_inq for the months from queryString1 to queryString2 and
        /// the combo's mat_mark. A failed call or an empty result cuts the grid back to row 0.
        /// </summary>
        public void query(string queryString1, string queryString2)
        {
            // The three condition values go into row 1 of the request. mat_mark is addressed by
            // its column index 4, which must match the SetColName call above it.
            EI.EIInfo iIn = new EI.EIInfo();
            //查询条件
            iIn.SetColName(9, "from_stat_mon");
            iIn.SetColName(8, "to_stat_mon");
            iIn.SetColName(4, "mat_mark");
            iIn.SetColVal(1, "from_stat_mon", queryString1);
            iIn.SetColVal(1, 4, efComboBox1.Text);
            iIn.SetColVal(1, "to_stat_mon", queryString2);
            EI.EIInfo iOut = EI.EITuxedo.CallService("iqsa05_inq", iIn);
            if (iOut.sys_info.sqlcode != 0)
            {
                this.EFMsgInfo = iOut.sys_info.msg;
                // Clearing on error keeps rows from an earlier query from looking like this
                // query's result.
                efGrid1.Rows.Count = 1;
            }
            else
            {
                // blk_info[0].Row is the number of rows the service returned; 0 counts as success
                // with nothing to show.
                if (iOut.blk_info[0].Row == 0)
                {
                    this.EFMsgInfo = "查询成功,没有查询到记录！";
                    efGrid1.Rows.Count = 1;
                }
                else
                {
                    // GetBlockVal fills efGrid1 from the reply, and AutoSizeCols then fits the
                    // columns to the new values.
                    iOut.GetBlockVal(efGrid1);
                    efGrid1.AutoSizeCols();
                }
            }
        }
        #endregion
        #region F2-查询
        private void FormIQSA05_EF_DO_F2(object sender, EF.EF_Args e)
        {
            // Both bounds must be non-blank after Trim; the combo filter is optional, and a blank
            // value is sent as it is.
            if (!(efLabelText1.EFEnterText.Trim().Length == 0 || efLabelText2.EFEnterText.Trim().Length == 0))
            {
                this.query(efLabelText1.EFEnterText.Trim(), efLabelText2.EFEnterText.Trim());
            }
            else
            {
                MessageBox.Show("请输入查询条件!格式如 200609", "提示信息");
            }
        }
        #endregion

        #region F3-新增
        //准备新增一行
        private void FormIQSA05_EF_PRE_DO_F3(object sender, EF.EF_Args e)
        {
            // Starts add mode with one checked domestic row whose stat_mon is next month; in
            // December this gives January of the following year.
            efGrid1.AllowEditing = true;
            efGrid1.Rows.Add();
            efGrid1[efGrid1.EFUserRows, "check_option"] = true;
            efGrid1[efGrid1.EFUserRows, "mat_mark"] = "国内";
            string time1 = System.DateTime.Now.ToString("yyyy-MM-dd");
            string time2 = "";
            DateTime time = System.DateTime.Parse(time1);
            time = time.AddMonths(1);
            time1 = time.ToString("yyyy-MM-dd");
            time2 = time.ToString("yyyyMM");
            efGrid1[efGrid1.EFUserRows, "stat_mon"] = time2;
        }
        //取消新增一行,回到查询状态
        private void FormIQSA05_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
        {
            // Removes the grid's last row, which is the row added by FormIQSA05_EF_PRE_DO_F3, and
            // turns editing off.
            efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
            efGrid1.AllowEditing = false;
        }
        //确认新增
        private void FormIQSA05_EF_DO_F3(object sender, EF.EF_Args e)
        {
            // Matches any single character from 一 through 龥; any match in a price cell rejects the
            // whole insert.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[一-龥]");
            System.Text.RegularExpressions.Match ma;
            EI.EIInfo iIn = new EI.EIInfo();
            // SetBlockVal copies the grid into the request. Its block row count sets how many
            // trailing user rows the loop checks: with EFUserRows 5 and a block of 2 rows, rows 4
            // and 5 are checked.
            iIn.SetBlockVal(efGrid1);
            EI.EIInfo iOut;
            //判断数据是否遍历完毕
            for (int i = efGrid1.EFUserRows - iIn.blk_info[0].Row + 1; i <= efGrid1.EFUserRows; i++)
            {
                // Checks run in a fixed order, mat_mark, sg_sign, sg_code, then pricen1 to
                // pricen6, and stop at the first failing cell of the first failing row.
                if (efGrid1.GetDataDisplay(i, "mat_mark").Trim().Length == 0)
                {
                    this.EFMsgInfo = "请填入产品类别!";
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if (efGrid1.GetDataDisplay(i, "sg_sign").Trim().Length == 0)
                {
                    this.EFMsgInfo = "产品名称不能为空";
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if (efGrid1.GetDataDisplay(i, "sg_code").Trim().Length == 0)
                {
                    this.EFMsgInfo = "产品代码不能为空";
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen1"))).Success == true)
                {
                    MessageBox.Show("预测价格1勿填写中文!", "提示信息");
                    // Selects the rejected price cell so the user lands on the value to correct.
                    efGrid1.Select(i, efGrid1.Cols["pricen1"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen2"))).Success == true)
                {
                    MessageBox.Show("预测价格2勿填写中文!", "提示信息");
                    efGrid1.Select(i, efGrid1.Cols["pricen2"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen3"))).Success == true)
                {
                    MessageBox.Show("预测价格3勿填写中文!", "提示信息");
                    efGrid1.Select(i, efGrid1.Cols["pricen3"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen4"))).Success == true)
                {
                    MessageBox.Show("预测价格4勿填写中文!", "提示信息");
                    efGrid1.Select(i, efGrid1.Cols["pricen4"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen5"))).Success == true)
                {
                    MessageBox.Show("预测价格5勿填写中文!", "提示信息");
                    efGrid1.Select(i, efGrid1.Cols["pricen5"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen6"))).Success == true)
                {
                    MessageBox.Show("预测价格6勿填写中文!", "提示信息");
                    efGrid1.Select(i, efGrid1.Cols["pricen6"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
            }
            // Sent only after every checked row passes; iIn already holds the block built before
            // the loop.
            iOut = EI.EITuxedo.CallService("iqsa05_ins", iIn);
            //显示状态
            if (iOut.sys_info.sqlcode == 0)
            {
                // Queries again with column 6 of the last user row as both the lower and the upper
                // bound, so the grid shows only that one value's records.
                query(efGrid1.GetDataDisplay(efGrid1.EFUserRows, 6), efGrid1.GetDataDisplay(efGrid1.EFUserRows, 6));
                this.EFMsgInfo = "新增成功！";
            }
            else if (iOut.sys_info.sqlcode == -1)
            {
                this.EFMsgInfo = "新增失败！违反唯一性原则！";
                ef_args.buttonStatusHold = true;
                return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
            }
            else
            {
                this.EFMsgInfo = "新增失败！";
                ef_args.buttonStatusHold = true;
                return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
            }
            // Reached only on success; clearing the hold lets the framework leave add mode, and
            // editing is turned off.
            ef_args.buttonStatusHold = false;
            efGrid1.AllowEditing = false;

        }
        #endregion

        #region F4-修改
        //准备修改
        private void FormIQSA05_EF_PRE_DO_F4(object sender, EF.EF_Args e)
        {
            // Editing is turned on here; which cells can actually change is decided in
            // efGrid1_BeforeEdit through the column UserData codes.
            efGrid1.AllowEditing = true;
        }
        //取消修改
        private void FormIQSA05_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
        {
            efGrid1.AllowEditing = false;
            // Clears every checked check_option cell, then queries again to replace edited values
            // with stored ones. Unlike F2, there is no blank check: the trimmed month fields go to
            // query as they are.
            for (int row = 1; row < efGrid1.Rows.Count; row++)
            {
                for (int col = 1; col < efGrid1.Cols.Count; col++)
                {
                    if (efGrid1.Cols[col].Name == "check_option" && efGrid1[row, col].Equals(true))
                        efGrid1[row, col] = false;
                }
            }
            this.query(efLabelText1.EFEnterText.Trim(), efLabelText2.EFEnterText.Trim());
            this.EFMsgInfo = "取消了修改!";
        }
        //确认修改
        private void FormIQSA05_EF_DO_F4(object sender, EF.EF_Args e)
        {
            EI.EIInfo iIn = new EI.EIInfo();
            this.EFMsgInfo = "";
            // EFChoiceCount counts the selected rows; with none selected, the hold keeps modify
            // mode open and no service is called.
            if (efGrid1.EFChoiceCount == 0)
            {
                this.EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
            }
            else
            {
                iIn.SetBlockVal(efGrid1);
                EI.EIInfo iOut = EI.EITuxedo.CallService("iqsa05_upd", iIn);
                if (iOut.sys_info.sqlcode == 0)
                {
                    this.EFMsgInfo = "修改成功！";
                }
                else
                {
                    this.EFMsgInfo = "修改失败！";
                    // The service message replaces the generic failure text set on the line above,
                    // so the user sees the server's reason.
                    this.EFMsgInfo = iOut.sys_info.msg;
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // Only reached on success, because the failure branch returns before this with the
                // hold set.
                efGrid1.AllowEditing = false;
            }
        }
        #endregion

        #region F5-删除
        //准备删除
        private void FormIQSA05_EF_PRE_DO_F5(object sender, EF.EF_Args e)
        {
            efGrid1.AllowEditing = true;
        }
        //取消删除
        private void FormIQSA05_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
        {
            efGrid1.AllowEditing = false;
            // Unchecks every row but does not query again, since delete mode leaves the other
            // cells unchanged.
            for (int row = 1; row < efGrid1.Rows.Count; row++)
            {
                for (int col = 1; col < efGrid1.Cols.Count; col++)
                {
                    if (efGrid1.Cols[col].Name == "check_option" && efGrid1[row, col].Equals(true))
                        efGrid1[row, col] = false;
                }
            }
            this.EFMsgInfo = " 你取消了删除！";
        }


        //确认删除
        private void FormIQSA05_EF_DO_F5(object sender, EF.EF_Args e)
        {
            this.EFMsgInfo = "";
            if (efGrid1.EFChoiceCount == 0)
            {
                this.EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
            }
            else
            {
                EI.EIInfo iIn = new EI.EIInfo();

                iIn.SetBlockVal(efGrid1);
                EI.EIInfo iOut = EI.EITuxedo.CallService("iqsa05_del", iIn);
                if (iOut.sys_info.sqlcode == 0)
                {
                    this.EFMsgInfo = "删除成功！";
                    // Runs from the bottom up, so removing a row never shifts a row that has not
                    // been visited. With rows 2 and 3 checked, row 3 goes first and row 2 stays at
                    // index 2.
                    for (int row = efGrid1.EFUserRows; row >= 1; row --)
                    {
                        // Compares the displayed text of the check cell with "True", which is how
                        // a checked box displays.
                        if (efGrid1.GetDataDisplay(row, "check_option") == "True")
                            efGrid1.Rows.Remove(row);
                    }
                }
                else
                {
                    this.EFMsgInfo = "删除失败！";
                    // Failure shows the service message and keeps every row; editing is turned off
                    // in both branches, and no hold is set here.
                    this.EFMsgInfo = iOut.sys_info.msg;
                }
                efGrid1.AllowEditing = false;

            }
        }
        #endregion


        //初始化Grid之[Cols.Fixed]属性，[行可选]
        private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // buttonNow is the framework's current mode. Mode 1 blocks all edits, 2 and 8 allow
            // all, 3 blocks UserData-2 columns, and 4 allows only check_option.
            switch (ef_args.buttonNow)
            {
                case 1://检索前，即除控制按娟外的所有键被按下
                    e.Cancel = true;
                    break;
                case 2://检索后，检索出数据，未按其它控制按键（如删除、修改修改）
                    e.Cancel = false;
                    break;
                case 3:  //修改后 
                    if (Convert.ToInt32(efGrid1.Cols[e.Col].UserData) != 2)
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                        this.EFMsgInfo = "此列不允许修改!";
                    }
                    break;
                case 4: //删除前 
                    if (efGrid1.Cols[e.Col].Name == "check_option")
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                    break;
                case 8:
                    e.Cancel = false;//修改后
                    break;
                default:
                    // Any value outside 0 to 11 is reset to 1, the mode that blocks all edits.
                    // Unlisted values inside that range also end up blocked.
                    if (ef_args.buttonNow < 0 || ef_args.buttonNow > 11) ef_args.buttonNow = 1;	//异常处理
                    e.Cancel = true;
                    break;
            }
        }
        
        
        //下面下拉列表按钮的处理事件
        private void FormIQSA05_EF_PRE_DO_F9(object sender, EF.EF_Args e)
        {
            // F9 version of the F3 prepare step: it adds one checked row marked "国外" with next
            // month's yyyyMM.
            efGrid1.AllowEditing = true;
            efGrid1.Rows.Add();
            efGrid1[efGrid1.EFUserRows, "check_option"] = true;
            efGrid1[efGrid1.EFUserRows, "mat_mark"] = "国外";
            string time1 = System.DateTime.Now.ToString("yyyy-MM-dd");
            string time2="";
            DateTime time = System.DateTime.Parse(time1);
            time = time.AddMonths(1);
            time1=time.ToString("yyyy-MM-dd");
            time2 = time.ToString("yyyyMM");
            efGrid1[efGrid1.EFUserRows, "stat_mon"] = time2;
        }

        private void FormIQSA05_EF_CANCEL_DO_F9(object sender, EF.EF_Args e)
        {
            // Removes the last grid row, which is the row added by FormIQSA05_EF_PRE_DO_F9.
            efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
            efGrid1.AllowEditing = false;            
        }

        private void FormIQSA05_EF_DO_F9(object sender, EF.EF_Args e)
        {
            // Same checks, insert service and follow-up query as FormIQSA05_EF_DO_F3, so a change
            // to one handler is likely needed in both.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[一-龥]");
            System.Text.RegularExpressions.Match ma;
            EI.EIInfo iIn = new EI.EIInfo();
            iIn.SetBlockVal(efGrid1);
            EI.EIInfo iOut;
            //判断数据是否遍历完毕
            for (int i = efGrid1.EFUserRows - iIn.blk_info[0].Row + 1; i <= efGrid1.EFUserRows; i++)
            {
                if (efGrid1.GetDataDisplay(i, "mat_mark").Trim().Length == 0)
                {
                    this.EFMsgInfo = "请填入产品类别!";
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if (efGrid1.GetDataDisplay(i, "sg_sign").Trim().Length == 0)
                {
                    this.EFMsgInfo = "产品名称不能为空";
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if (efGrid1.GetDataDisplay(i, "sg_code").Trim().Length == 0)
                {
                    this.EFMsgInfo = "产品代码不能为空";
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen1"))).Success == true)
                {
                    MessageBox.Show("预测价格1勿填写中文!", "提示信息");
                    efGrid1.Select(i, efGrid1.Cols["pricen1"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen2"))).Success == true)
                {
                    MessageBox.Show("预测价格2勿填写中文!", "提示信息");
                    efGrid1.Select(i, efGrid1.Cols["pricen2"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen3"))).Success == true)
                {
                    MessageBox.Show("预测价格3勿填写中文!", "提示信息");
                    efGrid1.Select(i, efGrid1.Cols["pricen3"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen4"))).Success == true)
                {
                    MessageBox.Show("预测价格4勿填写中文!", "提示信息");
                    efGrid1.Select(i, efGrid1.Cols["pricen4"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen5"))).Success == true)
                {
                    MessageBox.Show("预测价格5勿填写中文!", "提示信息");
                    efGrid1.Select(i, efGrid1.Cols["pricen5"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
                else if ((ma = regex.Match(efGrid1.GetDataDisplay(i, "pricen6"))).Success == true)
                {
                    MessageBox.Show("预测价格6勿填写中文!", "提示信息");
                    efGrid1.Select(i, efGrid1.Cols["pricen6"].Index, true);
                    ef_args.buttonStatusHold = true;
                    return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
                }
            }
            iOut = EI.EITuxedo.CallService("iqsa05_ins", iIn);
            //显示状态
            if (iOut.sys_info.sqlcode == 0)
            {
                query(efGrid1.GetDataDisplay(efGrid1.EFUserRows, 6), efGrid1.GetDataDisplay(efGrid1.EFUserRows, 6));
                this.EFMsgInfo = "新增成功！";
            }
            else if (iOut.sys_info.sqlcode == -1)
            {
                this.EFMsgInfo = "新增失败！违反唯一性原则！";
                ef_args.buttonStatusHold = true;
                return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
            }
            else
            {
                this.EFMsgInfo = "新增失败！";
                ef_args.buttonStatusHold = true;
                return;//执行return表示按销后不回复到查询状态仍然停留在新增状态
            }
            ef_args.buttonStatusHold = false;
            efGrid1.AllowEditing = false;
        }




        //新品代码链接代码
        private void efGrid1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Only the name and code columns look up codes; buttons in other columns do nothing.
            // The current sg_code is sent as ccode, even when the button was clicked on sg_sign.
            if (efGrid1.Cols[e.Col].Name == "sg_sign" || efGrid1.Cols[e.Col].Name == "sg_code")
            {
                EI.EIInfo iIn = new EI.EIInfo();
                iIn.SetColName(1, "ccode");
                iIn.SetColVal(1, 1, efGrid1.GetDataDisplay(e.Row, "sg_code"));
                EI.EIInfo iOut = EI.EITuxedo.CallService("iqsa05_d_inq", iIn);
                if (iOut.sys_info.sqlcode != 0)
                    {
                        MessageBox.Show(iOut.sys_info.msg.ToString(), "提示信息!");
                        return;
                    }
                if (iOut.blk_info[0].Row == 0)
                {
                    MessageBox.Show("没有找到代码信息!","提示信息");
                }
                else
                {
                    // GetDropDownChoice opens a list of the returned ccode and cname values at the
                    // cell's rectangle and returns the chosen row, or -1 if the user makes no
                    // choice.
                    int rtn = iOut.GetDropDownChoice(EF.EFFunction.EFGetRectangle(efGrid1, e.Row, e.Col), 15, "ccode", "cname");        //15 指定列表框的大小
                    if (rtn != -1)
                    {
                        // Code and name come from the same chosen row, so sg_code and sg_sign stay
                        // matched.
                        efGrid1[e.Row, "sg_code"] = iOut.GetColVal(rtn, "ccode");
                        efGrid1[e.Row, "sg_sign"] = iOut.GetColVal(rtn, "cname");
                    }
                }
            }
        }
        #region F7-国内月度权重
        //点击F7键显示国内月度权重
        private void FormIQSA05_EF_DO_F7(object sender, EF.EF_Args e)
        {
            // Opens the form named IQSA05A through the framework; nothing from this grid is passed
            // along.
            this.EFCallForm("IQSA05A");
        }
        #endregion

        #region F8-国外月度权重
         private void FormIQSA05_EF_DO_F8(object sender, EF.EF_Args e)
        {
            // Opens the form named IQSA05B in the same way, without passing grid data.
            this.EFCallForm("IQSA05B");
        }
        #endregion
   


        #region 组件设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit dispose; the base class then
            // releases its own resources in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQSA05));
            this.efGroupBox2 = new EF.EFGroupBox(this.components);
            this.efLabelText2 = new EF.EFLabelText();
            this.efLabel1 = new EF.EFLabel();
            this.efComboBox1 = new EF.EFComboBox(this.components);
            this.efLabelText1 = new EF.EFLabelText();
            this.efGroupBox1 = new EF.EFGroupBox(this.components);
            this.efGrid1 = new EF.EFGrid(this.components);
            this.efGroupBox2.SuspendLayout();
            this.efGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // efGroupBox2
            // 
            this.efGroupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.efGroupBox2.Controls.Add(this.efLabelText2);
            this.efGroupBox2.Controls.Add(this.efLabel1);
            this.efGroupBox2.Controls.Add(this.efComboBox1);
            this.efGroupBox2.Controls.Add(this.efLabelText1);
            this.efGroupBox2.Location = new System.Drawing.Point(28, 56);
            this.efGroupBox2.Name = "efGroupBox2";
            this.efGroupBox2.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
            this.efGroupBox2.Size = new System.Drawing.Size(964, 83);
            this.efGroupBox2.TabIndex = 9;
            this.efGroupBox2.Text = "查询条件区";
            // 
            // efLabelText2
            // 
            this.efLabelText2.BackColor = System.Drawing.Color.Transparent;
            this.efLabelText2.EFArrange = EF.ArrangeMode.Horizontal;
            this.efLabelText2.EFCname = "到";
            this.efLabelText2.EFEname = "";
            this.efLabelText2.EFEnterText = "";
            this.efLabelText2.EFLeaveExpression = ".*";
            this.efLabelText2.EFLen = 32767;
            this.efLabelText2.EFType = EF.ValueType.String;
            this.efLabelText2.EFUpperCase = false;
            this.efLabelText2.Location = new System.Drawing.Point(193, 37);
            this.efLabelText2.Name = "efLabelText2";
            this.efLabelText2.Size = new System.Drawing.Size(144, 21);
            this.efLabelText2.TabIndex = 3;
            // 
            // efLabel1
            // 
            this.efLabel1.AutoSize = true;
            this.efLabel1.BackColor = System.Drawing.Color.Transparent;
            this.efLabel1.Location = new System.Drawing.Point(387, 41);
            this.efLabel1.Name = "efLabel1";
            this.efLabel1.Size = new System.Drawing.Size(59, 12);
            this.efLabel1.TabIndex = 2;
            this.efLabel1.Text = "国内/国外";
            // 
            // efComboBox1
            // 
            this.efComboBox1.EFCname = "";
            this.efComboBox1.EFDropDown = false;
            this.efComboBox1.FormattingEnabled = true;
            this.efComboBox1.Items.AddRange(new object[] {
            "   ",
            "国内",
            "国外"});
            this.efComboBox1.Location = new System.Drawing.Point(452, 38);
            this.efComboBox1.Name = "efComboBox1";
            this.efComboBox1.Size = new System.Drawing.Size(88, 20);
            this.efComboBox1.TabIndex = 1;
            // 
            // efLabelText1
            // 
            this.efLabelText1.BackColor = System.Drawing.Color.Transparent;
            this.efLabelText1.EFArrange = EF.ArrangeMode.Horizontal;
            this.efLabelText1.EFCname = "统计月份 从";
            this.efLabelText1.EFEname = null;
            this.efLabelText1.EFEnterText = "";
            this.efLabelText1.EFLeaveExpression = ".*";
            this.efLabelText1.EFLen = 32767;
            this.efLabelText1.EFType = EF.ValueType.String;
            this.efLabelText1.EFUpperCase = false;
            this.efLabelText1.Location = new System.Drawing.Point(18, 37);
            this.efLabelText1.Name = "efLabelText1";
            this.efLabelText1.Size = new System.Drawing.Size(169, 21);
            this.efLabelText1.TabIndex = 0;
            // 
            // efGroupBox1
            // 
            this.efGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.efGroupBox1.Controls.Add(this.efGrid1);
            this.efGroupBox1.Location = new System.Drawing.Point(28, 141);
            this.efGroupBox1.Name = "efGroupBox1";
            this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
            this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
            this.efGroupBox1.TabIndex = 10;
            this.efGroupBox1.Text = "多记录区";
            // 
            // efGrid1
            // 
            this.efGrid1.ColumnInfo = resources.GetString("efGrid1.ColumnInfo");
            this.efGrid1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.efGrid1.EFAllowMenu = true;
            this.efGrid1.EFAllowMenuChoice = true;
            this.efGrid1.EFAllowMenuChoiceAll = true;
            this.efGrid1.EFAllowMenuNew = true;
            this.efGrid1.EFAllowMenuSaveAs = true;
            this.efGrid1.EFChoiceCount = 0;
            this.efGrid1.EFCols = 12;
            this.efGrid1.EFRows = 2;
            this.efGrid1.EFUserCols = 11;
            this.efGrid1.EFUserRows = 1;
            this.efGrid1.Location = new System.Drawing.Point(0, 25);
            this.efGrid1.Name = "efGrid1";
            this.efGrid1.Rows.Count = 2;
            this.efGrid1.Rows.DefaultSize = 18;
            this.efGrid1.ShowCursor = true;
            this.efGrid1.Size = new System.Drawing.Size(959, 443);
            this.efGrid1.TabIndex = 6;
            this.efGrid1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_CellButtonClick);
            this.efGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_BeforeEdit);

            // 
            // FormIQSA05
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.efGroupBox1);
            this.Controls.Add(this.efGroupBox2);
            this.Name = "FormIQSA05";
            this.EF_DO_F7 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_DO_F7);
            this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_DO_F5);
            this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_DO_F3);
            this.EF_DO_F9 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_DO_F9);
            this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_PRE_DO_F5);
            this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_PRE_DO_F3);
            this.EF_CANCEL_DO_F9 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_CANCEL_DO_F9);
            this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_CANCEL_DO_F5);
            this.EF_PRE_DO_F9 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_PRE_DO_F9);
            this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_CANCEL_DO_F3);
            this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_DO_F4);
            this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_PRE_DO_F4);
            this.EF_DO_F8 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_DO_F8);
            this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_CANCEL_DO_F4);
            this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05_EF_DO_F2);
            this.Controls.SetChildIndex(this.efGroupBox2, 0);
            this.Controls.SetChildIndex(this.efGroupBox1, 0);
            this.efGroupBox2.ResumeLayout(false);
            this.efGroupBox2.PerformLayout();
            this.efGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
