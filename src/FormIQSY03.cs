/*
 * Queries records for a statistics date and adds, updates or deletes them in a grid, sending each
 * action to a remote service named iqsy03_inq, iqsy03_ins, iqsy03_upd or iqsy03_del through
 * EITuxedo.CallService. The F2 handler runs query. F3, F4 and F5 each have a PRE handler that
 * prepares the grid, a DO handler that sends the grid block, and a CANCEL handler that undoes the
 * preparation. After a successful write, query reloads the grid using the display text of column 2
 * in the current row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EF;
using EI;

namespace IQ
{
    public partial class FormIQSY03 : EFForm
    {
        public FormIQSY03()
        {
            InitializeComponent();
            // Shrinks the grid to row 0 only, dropping the designer's data row; data rows start at
            // index 1, as the loop in the update handler shows.
            efGrid1.Rows.Count = 1;
            // Overrides the designer's length of 32767 so the date input takes at most 8
            // characters, matching the eight-digit format the prompt asks for.
            efLabelText1.EFLen = 8;
        }

        /// <summary>
        /// Returns the four-digit year followed by a two-digit month; the update handler uses it as
        /// the prefix every checked stat_data must have.
        /// </summary>
        public string getTime()
        {
            string month;
            string year = DateTime.Now.Year.ToString();
            month = DateTime.Now.Month.ToString();
            // Pads single-digit months, so month 7 becomes "07" and the result stays six
            // characters.
            if (month.Length == 1)
                month = '0' + month;
            string dateTime = year + month;
            return dateTime;

        }
        /// <summary>
        /// Has three outcomes: a nonzero sqlcode shows the server message, an empty first block
        /// shows a no-record message, and otherwise the grid is filled from the result.
        /// </summary>
        public void query(string queryString)
        {

            EIInfo info = new EIInfo();
            info.SetColName(1, "stat_data");
            info.SetColVal(1, 1, queryString);
           
            EIInfo outInfo = EITuxedo.CallService("iqsy03_inq", info);
            if (outInfo.sys_info.sqlcode != 0)
            {
                EFMsgInfo = outInfo.sys_info.msg;
                // Clears the data rows so results from an earlier query are not left on screen.
                efGrid1.Rows.Count = 1;
            }
            else if (outInfo.blk_info[0].Row == 0)
            {
                EFMsgInfo = "查询成功,没有查询到记录！";
                efGrid1.Rows.Count = 1;
            }
            else
            {
                outInfo.GetBlockVal(efGrid1);
                efGrid1.AutoSizeCols();
            }
        }

      

        //顶端工具栏的「执行查询」按钮事件
        private void FormIQSY03_EF_DO_F2(object sender, EF.EF_Args e)
        {
          
            //用户输入查询条件
            if (efLabelText1.EFEnterText.Trim().Length == 0)
            {
                // Only blank or whitespace input is rejected here; the text is not otherwise
                // checked before it is sent.
                MessageBox.Show("请输入查询条件!格式如 20060908", "提示信息");
                return;
            }
            else this.query(efLabelText1.EFEnterText.Trim());
        }

        //顶端工具栏的「新增记录」按钮事件之DO_PRE
        private void FormIQSY03_EF_PRE_DO_F3(object sender, EF.EF_Args e)
        {
            // Writes check_option and stat_data into row EFUserRows and unlocks the three key
            // columns that PRE_DO_F4 locks.
            efGrid1.Rows.Add();//增加一行.
            efGrid1[efGrid1.EFUserRows, "check_option"] = true;
            efGrid1.Enabled = true;
            string time;
            // Pads month and day to two digits so the date is eight characters, which passes the
            // length check in DO_F3.
            string month = DateTime.Now.Month.ToString(), day = DateTime.Now.Day.ToString();
            if (month.Length == 1) month = '0' + month;
            if (day.Length == 1) day = '0' + day;
            time = DateTime.Now.Year.ToString() + month + day;
            efGrid1[efGrid1.EFUserRows, "stat_data"] = time;
            efGrid1.Cols["stat_data"].AllowEditing = true;
            efGrid1.Cols["inspect_date"].AllowEditing = true;
            efGrid1.Cols["disobey_name"].AllowEditing = true;
        }

        //顶端工具栏的「新增记录」按钮事件之CANCEL_DO
        private void FormIQSY03_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
        {
            // Removes the last row, which is the row PRE_DO_F3 appended if no other row was added
            // after it.
            efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
            efGrid1.Enabled = true;
        }

        //顶端工具栏的「新增记录」按钮事件之DO_FN
        private void FormIQSY03_EF_DO_F3(object sender, EF.EF_Args e)
        {
            EIInfo info = new EIInfo();//定义一个信息区,其中包含基本信息区//column...//block.....
            // Copies the grid into the block first, because the stat_data length check reads from
            // info and not from the grid.
            info.SetBlockVal(efGrid1);
            // Blank disobey_name or inspect_date is checked before the stat_data length; either
            // failure sets buttonStatusHold and sends nothing.
            if (efGrid1.GetDataDisplay(efGrid1.EFUserRows, "disobey_name").Trim().Length == 0 || efGrid1.GetDataDisplay(efGrid1.EFUserRows, "inspect_date").Trim().Length == 0)
            {
                EFMsgInfo = "检查日期和违纪姓名不能为空";
                ef_args.buttonStatusHold = true;
            }
            else if (info.GetColVal(1, "stat_data").ToString().Length != 8)
            {
                EFMsgInfo = "统计日期应为八位！";
                ef_args.buttonStatusHold = true;
            }
            else
            {
                //远程调用服务器上的相关模块(方法)：
                EIInfo outInfo = EITuxedo.CallService("iqsy03_ins", info);
                // Code 0 reloads the grid, -1 reports a uniqueness conflict, and any other code
                // gives a generic failure; only code 0 reaches the lines that clear
                // buttonStatusHold.
                if (outInfo.sys_info.sqlcode == 0)
                {
                    query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
                    EFMsgInfo = "新增成功！";
                }
                else if (outInfo.sys_info.sqlcode == -1)
                {
                    EFMsgInfo = "新增失败！违反唯一性原则！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                else
                {
                    EFMsgInfo = "新增失败！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                ef_args.buttonStatusHold = false;
                efGrid1.Enabled = true;
            }
        }

        //顶端工具栏的「修改记录」按钮事件之DO_PRE
        private void FormIQSY03_EF_PRE_DO_F4(object sender, EF.EF_Args e)
        {

            // Locks stat_data, disobey_name and inspect_date and unlocks every other column, so an
            // update cannot change those three fields.
            efGrid1.AllowEditing = true;
            for (int i = 0; i < efGrid1.Cols.Count; i++)
            {
                if (efGrid1.Cols[i].Name == "stat_data" || efGrid1.Cols[i].Name == "disobey_name" || efGrid1.Cols[i].Name == "inspect_date")
                    efGrid1.Cols[i].AllowEditing = false;
                else
                    efGrid1.Cols[i].AllowEditing = true;
            }
            efGrid1.Enabled = true;
        }

        //顶端工具栏的「修改记录」按钮事件之CANCEL_DO
        private void FormIQSY03_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
        {
            efGrid1.Enabled = true;
            query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
        }

        //顶端工具栏的「修改记录」按钮事件之DO_FN
        private void FormIQSY03_EF_DO_F4(object sender, EF.EF_Args e)
        {
            EIInfo ei = new EIInfo();
            EFMsgInfo = "";
            // Stops before anything is sent when no row is checked.
            if (efGrid1.EFChoiceCount == 0)
            {
                EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
            }
            else
            {
                ei.SetBlockVal(efGrid1);//传参数.
                // Every checked row must have a stat_data that starts with getTime's year and
                // month; the first mismatch aborts the whole update and nothing is sent.
                for (int i = 1; i < efGrid1.Rows.Count; i++)
                {
                    if (efGrid1[i, "check_option"].Equals(true))
                        if (!efGrid1[i, "stat_data"].ToString().StartsWith(getTime()))
                        {
                            MessageBox.Show("只能修改当月数据！");
                            ef_args.buttonStatusHold = true;
                            return;
                        }
                }
                EIInfo einfo = EITuxedo.CallService("iqsy03_upd", ei);
                if (einfo.sys_info.sqlcode == 0)
                {
                    EFMsgInfo = "修改成功！";
                    query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
                }
                else
                {
                    EFMsgInfo = "修改失败！";
                    // Overwrites the previous line, so the server's message is what stays shown.
                    EFMsgInfo = einfo.sys_info.msg;
                    ef_args.buttonStatusHold = true;
                }
            }

        }

        //顶端工具栏的「删除记录」按钮事件之DO_PRE
        private void FormIQSY03_EF_PRE_DO_F5(object sender, EF.EF_Args e)
        {
            // Leaves only the column captioned "选择" editable, so in delete mode the user can only
            // tick rows.
            efGrid1.Enabled = true;
            efGrid1.AllowEditing = true;
            for (int i = 0; i < efGrid1.Cols.Count; i++)
            {
                if (efGrid1.Cols[i].Caption == "选择")
                    efGrid1.Cols[i].AllowEditing = true;
                else
                    efGrid1.Cols[i].AllowEditing = false;
            }
        }

        //顶端工具栏的「删除记录」按钮事件之CANCEL_DO
        private void FormIQSY03_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
        {
            // Makes every column editable again before reloading, undoing PRE_DO_F5.
            for (int i = 0; i < efGrid1.Cols.Count; i++)
            {
                efGrid1.Cols[i].AllowEditing = true;
            }
            query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
            EFMsgInfo = " 你取消了删除！";//在信息区显示操作信息
        }

        //顶端工具栏的「删除记录」按钮事件之DO_FN
        private void FormIQSY03_EF_DO_F5(object sender, EF.EF_Args e)
        {
            EFMsgInfo = "";
            if (efGrid1.EFChoiceCount == 0)
            {
                EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
            }
            else
            {
                EIInfo ei = new EIInfo();
                ei.SetBlockVal(efGrid1);//传参数.
                EIInfo einfo = EITuxedo.CallService("iqsy03_del", ei);
                if (einfo.sys_info.sqlcode == 0)
                {
                    EFMsgInfo = "删除成功！";
                    query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
                }
                else
                {
                    EFMsgInfo = "删除失败！";
                    EFMsgInfo = einfo.sys_info.msg;
                }
                // Runs after both success and failure, making every column editable again.
                for (int j = 0; j < efGrid1.Cols.Count; j++)
                {
                    efGrid1.Cols[j].AllowEditing = true;
                }
            }
        }
    }
}
