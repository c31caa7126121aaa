/*
 * Maintains area-code records through a grid and a remote service, picking each operation by
 * function key: F2 queries by the code typed in the condition box, F3 inserts, F4 updates and F5
 * deletes. F3, F4 and F5 each run a PRE handler that readies the grid, then either a DO handler
 * that packs the grid and calls the service or a CANCEL handler that undoes the PRE changes.
 * query() is the shared refresh, run after a successful update or delete and when an update is
 * cancelled. DO handlers set ef_args.buttonStatusHold to true on every validation or service
 * failure.
 */
using System;
using EF;

namespace IQ
{
	public partial class FormIQSA02 : EFForm
    {
        public FormIQSA02()
        {
            InitializeComponent();
            // Cuts the grid from the designer's two rows to one, the same reset query() applies
            // when a query fails or finds nothing.
            this.efGrid1.Rows.Count = 1;
        }
        /// <summary>
        /// Sends the entered area code as column 1, row 1 of the input; a nonzero sqlcode shows the
        /// service message, and zero rows in block 0 shows a no-records message; both reset the
        /// grid, otherwise block 0 fills it.
        /// </summary>
        public void query()
        {
            EI.EIInfo ei_in = new EI.EIInfo();
            ei_in.SetColName(1, "AREA_CODE");
            ei_in.SetColVal(1, 1 , efLabelText1.EFEnterText);
            EI.EIInfo ei_out = EI.EITuxedo.CallService("iqsa02_inq", ei_in);
            if (ei_out.sys_info.sqlcode != 0)
            {
                this.EFMsgInfo = ei_out.sys_info.msg;
                this.efGrid1.Rows.Count = 1;
                return;
            }
            if (ei_out.blk_info[0].Row == 0)
            {
                this.EFMsgInfo = "查询成功,没有查询到记录！";
                this.efGrid1.Rows.Count = 1;
                return;
            }
            ei_out.GetBlockVal(efGrid1);
            this.efGrid1.AutoSizeCols();
        }

        private void FormIQSA02_EF_DO_F2(object sender, EF.EF_Args e)
        {
            this.query();
        }

        private void FormIQSA02_EF_PRE_DO_F3(object sender, EF.EF_Args e)
        {
            // The check_option tick goes to row index EFUserRows (1 in the designer), not to the
            // index of the row just added.
            this.efGrid1.Rows.Add();
            this.efGrid1[this.efGrid1.EFUserRows, "check_option"] = true;
            this.efGrid1.Cols["AREA_CODE"].AllowEditing = true;
            this.efGrid1.Enabled = true;
        }

        private void FormIQSA02_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
        {
            // Removes the last row, which is the one the PRE handler appended.
            this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count - 1);
            this.efGrid1.Enabled = true;
        }

        private void FormIQSA02_EF_DO_F3(object sender, EF.EF_Args e)
        {
            EI.EIInfo ei_in = new EI.EIInfo();
            ei_in.SetBlockVal(efGrid1);
            // Runs after SetBlockVal has packed the grid, so an empty AREA_CODE in row EFUserRows
            // stops the insert before the service call.
            if (this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows, "AREA_CODE").Trim().Length == 0)
            {
                this.EFMsgInfo = "对应地区大类代码不能为空";
                this.ef_args.buttonStatusHold = true;
                return;
            }
            EI.EIInfo ei_out = EI.EITuxedo.CallService("iqsa02_ins", ei_in);
            if (ei_out.sys_info.sqlcode == 0)
                this.EFMsgInfo = "新增成功！";
            else if (ei_out.sys_info.sqlcode == -1)
            {
                this.EFMsgInfo = "新增失败！违反唯一性原则！";
                this.ef_args.buttonStatusHold = true;
                return;
            }
            else
            {
                this.EFMsgInfo = "新增失败！";
                this.ef_args.buttonStatusHold = true;
                return;
            }

            this.ef_args.buttonStatusHold = false;
            this.efGrid1.Enabled = true;
        }

        private void FormIQSA02_EF_PRE_DO_F4(object sender, EF.EF_Args e)
        {
            this.efGrid1.AllowEditing = true;
            // Locks only AREA_CODE and opens every other column, so an update can change row
            // values but not the code.
            for (int i = 0; i < this.efGrid1.Cols.Count; i++)
            {
                if (this.efGrid1.Cols[i].Name == "AREA_CODE")
                    this.efGrid1.Cols[i].AllowEditing = false;
                else
                    this.efGrid1.Cols[i].AllowEditing = true;
            }
            this.efGrid1.Enabled = true;
        }

        private void FormIQSA02_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
        {
            this.efGrid1.Enabled = true;
            // Reloads from the service, dropping any unsaved edits made in the grid.
            this.query();
        }

        private void FormIQSA02_EF_DO_F4(object sender, EF.EF_Args e)
        {
            EI.EIInfo ei_in = new EI.EIInfo();
            this.EFMsgInfo = "";
            // EFChoiceCount of 0 means no row is ticked, so nothing is sent.
            if (efGrid1.EFChoiceCount == 0)
            {
                this.EFMsgInfo = "操作前请先选择记录！";
                this.ef_args.buttonStatusHold = true;
                return;
            }
            ei_in.SetBlockVal(efGrid1);
            EI.EIInfo ei_out = EI.EITuxedo.CallService("iqsa02_upd", ei_in);

            if (ei_out.sys_info.sqlcode == 0)
            {
                this.EFMsgInfo = "修改成功！";
                this.query();
            }
            else
            {
                this.EFMsgInfo = "修改失败！";
                this.EFMsgInfo = ei_out.sys_info.msg;
                this.ef_args.buttonStatusHold = true;
            }
        }

        private void FormIQSA02_EF_PRE_DO_F5(object sender, EF.EF_Args e)
        {
            this.efGrid1.AllowEditing = true;
            for (int i = 0; i < this.efGrid1.Cols.Count; i++)
            {
                // Leaves only the column captioned 选择 editable, so during delete the user can only
                // tick rows.
                if (this.efGrid1.Cols[i].Caption == "选择")
                    this.efGrid1.Cols[i].AllowEditing = true;
                else
                    this.efGrid1.Cols[i].AllowEditing = false;
            }
        }

        private void FormIQSA02_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
        {
            // Reopens every column that the F5 PRE handler locked.
            for (int i = 0; i < this.efGrid1.Cols.Count; i++)
            {
                this.efGrid1.Cols[i].AllowEditing = true;
            }
            this.EFMsgInfo = " 你取消了删除！";
        }

        private void FormIQSA02_EF_DO_F5(object sender, EF.EF_Args e)
        {
            this.EFMsgInfo = "";
            if (efGrid1.EFChoiceCount == 0)
            {
                this.EFMsgInfo = "操作前请先选择记录！";
                this.ef_args.buttonStatusHold = true;
                return;
            }
            EI.EIInfo ei_in = new EI.EIInfo();
            ei_in.SetBlockVal(efGrid1);

            EI.EIInfo ei_out = EI.EITuxedo.CallService("iqsa02_del", ei_in);
            if (ei_out.sys_info.sqlcode == 0)
            {
                this.EFMsgInfo = "删除成功！";
                this.query();
            }
            else
            {
                this.EFMsgInfo = "删除失败！";
                this.EFMsgInfo = ei_out.sys_info.msg;
            }
            // Runs after both success and failure, undoing the column lock from the F5 PRE
            // handler.
            for (int i = 0; i < this.efGrid1.Cols.Count; i++)
            {
                this.efGrid1.Cols[i].AllowEditing = true;
            }
        }
    }
}
