/*
 * Runs a monthly electricity-usage screen with two tabs, each pairing a grid with its own remote
 * services: tabPage1 with efGrid1 and the iqmf10_* services, tabPage2 with efGrid2 and the
 * iqmf22_* services. The handlers branch on the selected tab, pack the grid or a month filter into
 * an EIInfo, call EITuxedo.CallService, and report sys_info back through EFMsgInfo. After a
 * successful change they reload the grid through query. The pre-handlers set column editing rights
 * before an action, and the save and cancel handlers reopen the columns afterwards, so the month
 * and name columns are editable when adding but read-only while modifying.
 */
using System;
using System.Windows.Forms;
using EF;
using C1.Win.C1FlexGrid;
using EI;

namespace IQ
{
    public partial class FormIQMF10 : EFForm
    {
        public FormIQMF10()
        {
            InitializeComponent();

            // The designer leaves two rows in each grid. Setting the count to 1 keeps only row 0,
            // so the form opens with no data rows.
            efGrid1.Rows.Count = 1;
            efGrid2.Rows.Count = 1;
            
            // Overrides the designer's length of 32767, so the month filter is limited to six
            // characters, matching the yyyyMM values that getTime produces and that save checks
            // for.
            efLabelText1.EFLen = 6;
            // A C1FlexGrid combo list starting with "|..." gives project_name cells an ellipsis
            // button. Clicking it raises CellButtonClick, which is handled by
            // efGrid2_CellButtonClick.
            efGrid2.Cols["project_name"].ComboList = "|...";
        }

        //自定义方法：当前日期
        public string getTime()
        {
            // Builds the current local month as yyyyMM. Month 3 is "3", gets a leading '0' to
            // become "03", and is appended to the four-digit year. The result is compared with
            // stat_mon when modifying and is pre-filled into new rows.
            string Mon = DateTime.Now.Month.ToString();
            if (Mon.Length == 1) Mon = '0' + Mon;
            return DateTime.Now.Year.ToString() + Mon;
        }
        //自定义方法：查询
        public void query(string dyn_service, EFGrid efgrid, string queryString)
        {
            // The request holds one column, stat_mon, with the filter text in row 1, column 1.
            // Every iqmf*_inq call in this form goes through here.
            EIInfo mf_eiinfo_inq = new EIInfo();
            mf_eiinfo_inq.SetColName(1, "stat_mon");
            mf_eiinfo_inq.SetColVal(1, 1, queryString);
            EIInfo mf_eiinfo_result = EITuxedo.CallService(dyn_service, mf_eiinfo_inq);
            if (mf_eiinfo_result.sys_info.sqlcode != 0)
            {
                EFMsgInfo = (mf_eiinfo_result.sys_info.msg);
                // On a service error, any rows from an earlier result are dropped so the grid does
                // not show stale data next to the error message.
                efgrid.Rows.Count = 1;
            }
            else
            {
                // An empty first result block clears the grid the same way, but it is reported as
                // a successful query with no matches.
                if (mf_eiinfo_result.blk_info[0].Row == 0)
                {
                    EFMsgInfo = "查询成功,没有查询到记录！";
                    efgrid.Rows.Count = 1;
                }
                else
                {
                    mf_eiinfo_result.GetBlockVal(efgrid);
                }
            }
        }

        //点击查询后响应的事件
        private void FormIQMF10_EF_DO_F2(object sender, EF_Args e)
        {
            // Whitespace-only input counts as empty. The trimmed text is also what gets sent as
            // stat_mon.
            if (efLabelText1.EFEnterText.Trim().Length == 0)
            {
                MessageBox.Show("请输入查询条件!格式如 200609", "提示信息");
                
                return;
            }
            else
            {
                // The two checks are independent, but only one tab can be selected, so at most one
                // query runs.
                if(efTabControl1.SelectedTab == tabPage1)
                {
                    query("iqmf10_inq", efGrid1, efLabelText1.EFEnterText.Trim());
                }

                if (efTabControl1.SelectedTab == tabPage2)
                {
                    query("iqmf22_inq", efGrid2, efLabelText1.EFEnterText.Trim());

                }
            }
        }

        //点击新增前响应的事件
        private void FormIQMF10_EF_PRE_DO_F3(object sender, EF_Args e)
        {
            if (efTabControl1.SelectedTab == tabPage1)
            {
                efGrid1.Enabled = true;
                // Rows.Add appends at the end. The cancel handler depends on this, because it
                // removes the last row.
                efGrid1.Rows.Add();
                // Marks the row at index EFUserRows as chosen and pre-fills its month, so the
                // month passes the six-character check on save unless the user edits it.
                efGrid1[efGrid1.EFUserRows, "check_option"] = true;
                efGrid1[efGrid1.EFUserRows, "stat_mon"] = getTime();
                // Reopens the month and department columns, which PRE_DO_F4 locks, so a new record
                // can set them.
                efGrid1.Cols["stat_mon"].AllowEditing = true;
                efGrid1.Cols["depart_name"].AllowEditing = true;
            }

            if (efTabControl1.SelectedTab == tabPage2)
            {
                efGrid2.Rows.Add();
                efGrid2[efGrid2.EFUserRows, "check_option"] = true;
                efGrid2.Enabled = true;
                efGrid2[efGrid2.EFUserRows, "stat_mon"] = getTime();
                efGrid2.Cols["stat_mon"].AllowEditing = true;
                efGrid2.Cols["project_name"].AllowEditing = true;
            }
        }

        //点击新增后未点击保存，又点击取消响应的事件
        private void FormIQMF10_EF_CANCEL_DO_F3(object sender, EF_Args e)
        {
            if (efTabControl1.SelectedTab == tabPage1)
            {
                // Removes the row that PRE_DO_F3 appended at the end. Rows entered earlier are
                // left in place.
                efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
                efGrid1.Enabled = true;
            }
            if (efTabControl1.SelectedTab == tabPage2)
            {
                efGrid2.Rows.Remove(efGrid2.Rows.Count - 1);
                efGrid2.Enabled = true;
            }
        }

        //点击保存后需响应的动作
        private void FormIQMF10_EF_DO_F3(object sender, EF_Args e)
        {
            EIInfo mf_info_ins = new EIInfo();
            EIInfo mf_info_result;
            if (efTabControl1.SelectedTab == tabPage1)
            {
                // The department name is checked on the row at index EFUserRows before the grid is
                // packed. The month check below instead reads row 1 of the packed block.
                if (efGrid1.GetDataDisplay(efGrid1.EFUserRows, "depart_name").Trim().Length == 0)
                {
                    EFMsgInfo = ("部门名称不能为空");
                    ef_args.buttonStatusHold = true;
                    return;
                }
                mf_info_ins.SetBlockVal(efGrid1);
                if (mf_info_ins.GetColVal(1, "stat_mon").ToString().Length != 6)
                {
                    EFMsgInfo = ("统计月份应为六位！");
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // The whole grid block is sent to the insert service. The sqlcode then picks the
                // message: 0 means success, -1 is reported as a uniqueness violation, and any
                // other value is a generic failure.
                mf_info_result = EITuxedo.CallService("iqmf10_ins", mf_info_ins);
                if (mf_info_result.sys_info.sqlcode == 0)
                {
                    EFMsgInfo = ("新增成功！");
                    // The reload filter is the display text of column index 2 in the grid's cursor
                    // row, not the value typed into efLabelText1. The same filter is used after
                    // modify, delete and cancel-delete.
                    query("iqmf10_inq", efGrid1, efGrid1.GetDataDisplay(efGrid1.Row, 2));
                }
                else
                {
                    if (mf_info_result.sys_info.sqlcode == -1)
                    {
                        EFMsgInfo = ("新增失败！违反唯一性原则！");
                        // Every failure path sets buttonStatusHold to true before returning, and
                        // the success path clears it.
                        ef_args.buttonStatusHold = true;
                        return;
                    }
                    else
                    {
                        EFMsgInfo = ("新增失败！");
                        ef_args.buttonStatusHold = true;
                        return;
                    }
                }
                ef_args.buttonStatusHold = false;
            }

            if (efTabControl1.SelectedTab == tabPage2)
            {
                // On this tab the block is packed before the project name is checked. Either order
                // gives the same result, because a failed check returns before anything is sent.
                mf_info_ins.SetBlockVal(efGrid2);
                if (efGrid2.GetDataDisplay(efGrid2.EFUserRows, "project_name").Trim().Length == 0)
                {
                    EFMsgInfo = ("项目名称不能为空");
                    ef_args.buttonStatusHold = true;
                    return;
                }
                if (mf_info_ins.GetColVal(1, "stat_mon").ToString().Length != 6)
                {
                    EFMsgInfo = ("统计月份应为六位！");
                    ef_args.buttonStatusHold = true;
                    return;
                }
                mf_info_result = EITuxedo.CallService("iqmf22_ins", mf_info_ins);
                if (mf_info_result.sys_info.sqlcode == 0)
                {
                    EFMsgInfo = ("新增成功！");
                    query("iqmf22_inq", efGrid2, efGrid2.GetDataDisplay(efGrid2.Row, 2));
                }
                else
                {
                    if (mf_info_result.sys_info.sqlcode == -1)
                    {
                        EFMsgInfo = ("新增失败！违反唯一性原则！");
                        ef_args.buttonStatusHold = true;
                        return;
                    }
                    else
                    {
                        EFMsgInfo = ("新增失败！");
                        ef_args.buttonStatusHold = true;
                        return;
                    }
                }
                ef_args.buttonStatusHold = false;
            }
            // Reached only after the selected tab's insert succeeds, or when neither tab is
            // selected, because every failure returns early. It affects only efGrid1.
            efGrid1.Enabled = true;
        }

        //点击修改前响应的事件
        private void FormIQMF10_EF_PRE_DO_F4(object sender, EF_Args e)
        {
            if (efTabControl1.SelectedTab == tabPage1)
            {
                for (int i = 0; i < efGrid1.Cols.Count; i++)
                {
                    // While modifying, the month and name columns stay read-only, so existing rows
                    // keep those values, and all other columns become editable. DO_F4 and
                    // CANCEL_DO_F5 reopen every column afterwards.
                    if ((efGrid1.Cols[i].Name == "stat_mon") || (efGrid1.Cols[i].Name == "depart_name"))
                        efGrid1.Cols[i].AllowEditing = false;
                    else
                        efGrid1.Cols[i].AllowEditing = true;
                }

                efGrid1.Enabled = true;
            }

            if (efTabControl1.SelectedTab == tabPage2)
            {
                for (int i = 0; i < efGrid2.Cols.Count; i++)
                {
                    if ((efGrid2.Cols[i].Name == "stat_mon") || (efGrid2.Cols[i].Name == "project_name"))
                        efGrid2.Cols[i].AllowEditing = false;
                    else
                        efGrid2.Cols[i].AllowEditing = true;
                }

                efGrid2.Enabled = true;
            }
        }

        //点击修改后又点击取消响应的事件
        private void FormIQMF10_EF_CANCEL_DO_F4(object sender, EF_Args e)
        {
        }

        //点击保存后需响应的事件
        private void FormIQMF10_EF_DO_F4(object sender, EF_Args e)
        {
            EIInfo mf_eiinfo_upd = new EIInfo();
            EIInfo mf_eiinfo_result;
            EFMsgInfo = "";
            int i;
            //在部门用电量操作
            if (efTabControl1.SelectedTab == tabPage1)
            {
                // Modifying needs at least one chosen row. Otherwise the handler stops here and
                // nothing is sent.
                if (efGrid1.EFChoiceCount == 0)
                {
                    EFMsgInfo = ("操作前请先选择记录！");
                    ef_args.buttonStatusHold = true;
                    return;
                }
                mf_eiinfo_upd.SetBlockVal(efGrid1);
                // Starts at 1 to skip the header row. Every chosen row must carry the current
                // month. A single chosen row from any other month aborts the whole update before
                // the service call, even though the block was already packed.
                for (i = 1; i < efGrid1.Rows.Count; i++)
                {
                    if (efGrid1[i, "check_option"].Equals(true))
                    {
                        if (!(efGrid1[i, "stat_mon"].ToString().Equals(getTime())))
                        {
                            MessageBox.Show("只能修改当月数据！");
                            ef_args.buttonStatusHold = true;
                            return;
                        }
                    }
                }

                mf_eiinfo_result = EITuxedo.CallService("iqmf10_upd", mf_eiinfo_upd);
                // The server's message is shown whether or not the update succeeded, and the
                // reload below runs in both cases.
                EFMsgInfo = (mf_eiinfo_result.sys_info.msg);
                query("iqmf10_inq", efGrid1, efGrid1.GetDataDisplay(efGrid1.Row, 2));

                // Reopens every column, undoing the locks that PRE_DO_F4 set on the month and name
                // columns.
                for (i = 0; i < efGrid1.Cols.Count; i++)
                {
                    efGrid1.Cols[i].AllowEditing = true;
                }
            }

            //在其他电量操作
            if (efTabControl1.SelectedTab == tabPage2)
            {
                if (efGrid2.EFChoiceCount == 0)
                {
                    EFMsgInfo = ("操作前请先选择记录！");
                    ef_args.buttonStatusHold = true;
                    return;
                }
                mf_eiinfo_upd.SetBlockVal(efGrid2);
                for (i = 1; i < efGrid2.Rows.Count; i++)
                {
                    if (efGrid2[i, "check_option"].Equals(true))
                    {
                        if (!(efGrid2[i, "stat_mon"].ToString().Equals(getTime())))
                        {
                            MessageBox.Show("只能修改当月数据！");
                            ef_args.buttonStatusHold = true;
                            return;
                        }
                    }
                }

                mf_eiinfo_result = EITuxedo.CallService("iqmf22_upd", mf_eiinfo_upd);
                EFMsgInfo = (mf_eiinfo_result.sys_info.msg);
                query("iqmf22_inq", efGrid2, efGrid2.GetDataDisplay(efGrid2.Row, 2));
                for (i = 0; i < efGrid2.Cols.Count; i++)
                {
                    efGrid2.Cols[i].AllowEditing = true;
                }
            }
        }

        //点击删除后响应的事件
        private void FormIQMF10_EF_PRE_DO_F5(object sender, EF_Args e)
        {
            
            if (efTabControl1.SelectedTab == tabPage1)
            {
                // Before a delete, the grid and grid-wide editing are switched on for the selected
                // tab only.
                efGrid1.Enabled = true;
                efGrid1.AllowEditing = true;
            }
            if (efTabControl1.SelectedTab == tabPage2)
            {
                efGrid2.Enabled = true;
                efGrid2.AllowEditing = true;
            }

        }
        //点击删除前取消响应的动作
        private void FormIQMF10_EF_CANCEL_DO_F5(object sender, EF_Args e)
        {
            int i;
            if (efTabControl1.SelectedTab == tabPage1)
            {
                // Cancelling a delete reopens every column and reloads from the server, discarding
                // any checkbox or cell changes made since the last query.
                for (i = 0; i < efGrid1.Cols.Count; i++)
                {
                    efGrid1.Cols[i].AllowEditing = true;
                }
                 query("iqmf10_inq", efGrid1, efGrid1.GetDataDisplay(efGrid1.Row, 2));
                EFMsgInfo = " 你取消了删除！";
            }

            if (efTabControl1.SelectedTab == tabPage2)
            {
                for (i = 0; i < efGrid2.Cols.Count; i++)
                {
                    efGrid2.Cols[i].AllowEditing = true;
                }
                query("iqmf22_inq", efGrid2, efGrid2.GetDataDisplay(efGrid2.Row, 2));
                EFMsgInfo = " 你取消了删除！";
            }
        }

        //点击删除后响应的事件
        private void FormIQMF10_EF_DO_F5(object sender, EF_Args e)
        {
            EFMsgInfo = ("");
            int i;
         
            EIInfo mf_eiinfo_del = new EIInfo();
            EIInfo mf_eiinfo_result;
           
            if (efTabControl1.SelectedTab == tabPage1)
            {
                if (efGrid1.EFChoiceCount == 0)
                {
                    EFMsgInfo = ("操作前请先选择记录！");
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // The whole grid is packed, chosen and unchosen rows alike, and sent to the delete
                // service. The server's message is shown whichever way the call went.
                mf_eiinfo_del.SetBlockVal(efGrid1);
                mf_eiinfo_result = EITuxedo.CallService("iqmf10_del", mf_eiinfo_del);
                EFMsgInfo = (mf_eiinfo_result.sys_info.msg);
                query("iqmf10_inq", efGrid1, efGrid1.GetDataDisplay(efGrid1.Row, 2));
            }

            if (efTabControl1.SelectedTab == tabPage2)
            {
                if (efGrid2.EFChoiceCount == 0)
                {
                    EFMsgInfo = ("操作前请先选择记录！");
                    ef_args.buttonStatusHold = true;
                    return;
                }
                else
                {
                    mf_eiinfo_del.SetBlockVal(efGrid2);
                    mf_eiinfo_result = EITuxedo.CallService("iqmf22_del", mf_eiinfo_del);
                    query("iqmf22_inq", efGrid2, efGrid2.GetDataDisplay(efGrid2.Row, 2));
                    // The success text is replaced straight away by the server's message on the
                    // next line, so the server's message is what stays shown.
                    EFMsgInfo = ("删除成功！");
                    EFMsgInfo = (mf_eiinfo_result.sys_info.msg);
                }
            }
            // Runs for either tab, but only efGrid1's columns are reopened.
            for (i = 0; i < efGrid1.Cols.Count; i++)
            {
                efGrid1.Cols[i].AllowEditing = true;
            }
        }

        //下拉框响应事件
        private void efGrid2_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
           // Clicks on other columns' buttons are ignored. Only project_name opens the lookup.
           if (efGrid2.Cols[e.Col].Name == "project_name")
            {
                EIInfo InfoDropDown = new EIInfo();
                InfoDropDown.SetColName(1, "project_name");
                // A single space is sent as the project_name criterion for the iqmf26_inq lookup.
                InfoDropDown.SetColVal(1, 1, " ");
                EIInfo OutputInfo = EITuxedo.CallService("iqmf26_inq", InfoDropDown);
                // A negative flag shows the server message in a dialog, and the cell is left
                // unchanged.
                if (OutputInfo.sys_info.flag < 0)
                {
                    MessageBox.Show(OutputInfo.sys_info.msg.ToString(), "查询出错!");
                    return;
                }
                else
                {
                    // Shows a pick list at the clicked cell's rectangle, built from the result
                    // columns at positions 5 and 6 of block 0. It returns the chosen row index, or
                    // -1 when nothing is picked.
                    int index = OutputInfo.GetDropDownChoice(
                        EFFunction.EFGetRectangle(efGrid2, e.Row, e.Col), 30,
                        OutputInfo.blk_info[0].colname[5],
                        OutputInfo.blk_info[0].colname[6]);
                    if (index != -1)
                    {
                        // Writes the result's column at position 6 from the picked row into the
                        // clicked cell. When nothing is picked (-1), the cell keeps its current
                        // value.
                        efGrid2[e.Row, "project_name"] = OutputInfo.GetColVal(index, OutputInfo.blk_info[0].colname[6]);
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }

    }
}
