/*
 * Maintains a grid of records keyed by item_code through four services: iqmf24_inq (query),
 * iqmf24_ins (insert), iqmf24_upd (update) and iqmf24_del (delete), each fed by the grid or the
 * filter box via EIInfo. The button bar calls a PRE handler to prepare the grid, then either the
 * DO handler to send data or the CANCEL handler to undo that preparation. Each successful write
 * calls query() again, so the grid always shows server data afterwards. Column edit flags are
 * shared state: the F4 and F5 preparations change them, and the F5 cancel and F5 do handlers set
 * every column editable again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using EF;
using EI;

namespace IQ
{
    public partial class FormIQMF24 : EFForm
    {
        public FormIQMF24()
        {
            InitializeComponent();
            // Keeps only the first row, which drops the blank data row the designer layout
            // creates, so the grid starts with no data rows.
            efGrid1.Rows.Count = 1;
        }

        public void query()
        {
            EIInfo outputInfo;

            EIInfo inputInfo = new EIInfo();

            inputInfo.SetColName(1, "item_code");
            // The filter text goes in as row 1 of the single item_code column, and the service
            // uses it as the query condition.
            inputInfo.SetColVal(1, 1, efLabelText1.EFEnterText);

            outputInfo = EITuxedo.CallService("iqmf24_inq", inputInfo);

            if (outputInfo.sys_info.sqlcode != 0)
            {
                EFMsgInfo = outputInfo.sys_info.msg;
                // Any failure or empty result truncates the grid to its first row, so rows from an
                // earlier query never stay on screen.
                efGrid1.Rows.Count = 1;
                return;
            }
            else
            {
                if (outputInfo.blk_info[0].Row == 0)
                {
                    EFMsgInfo = "查询成功,没有查询到记录！";
                    efGrid1.Rows.Count = 1;
                    return;
                }
                // Only reached when the first block has at least one row, and it fills the grid
                // from that block.
                outputInfo.GetBlockVal(efGrid1);
            }
        }


        private void FormIQMF24_EF_DO_F2(object sender, EF_Args e)
        {
            query();
        }

        private void FormIQMF24_EF_PRE_DO_F3(object sender, EF_Args e)
        {
            // This appended row is the one that CANCEL_DO_F3 removes again, as long as no other
            // row is added in between.
            efGrid1.Rows.Add();
            efGrid1[efGrid1.EFUserRows, "check_option"] = true;
            efGrid1.Enabled = true;
            // New rows need a key, so item_code is opened for editing here, while F4 locks it.
            efGrid1.Cols["item_code"].AllowEditing = true;
            return;
        }

        private void FormIQMF24_EF_CANCEL_DO_F3(object sender, EF_Args e)
        {
            efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
            efGrid1.Enabled = true;
            return;
        }

        private void FormIQMF24_EF_DO_F3(object sender, EF_Args e)
        {
            EIInfo outputInfo;

            EIInfo inputInfo = new EIInfo();

            inputInfo.SetBlockVal(efGrid1);

            // The key is read at row index EFUserRows, which is 1 with this designer layout, and a
            // blank or whitespace-only value stops the call before any service is reached.
            if (efGrid1.GetDataDisplay(efGrid1.EFUserRows, "item_code").Trim().Length == 0)
            {
                EFMsgInfo = "能源介质项目代码不能为空";
                // Holding the button status keeps the form in insert mode so the user can correct
                // the row, and every failure path below does the same.
                ef_args.buttonStatusHold = true;
                return;
            }
            outputInfo = EITuxedo.CallService("iqmf24_ins", inputInfo);

            if (outputInfo.sys_info.sqlcode != 0)
            {
                // A sqlcode of -1 gets its own duplicate-key message, and any other nonzero code
                // gets a generic failure message.
                if (outputInfo.sys_info.sqlcode == -1)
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
            }
            else
            {
                query();
                EFMsgInfo = "新增成功！";
            }
            ef_args.buttonStatusHold = false;
            efGrid1.Enabled = true;
            return;

        }

        private void FormIQMF24_EF_PRE_DO_F4(object sender, EF_Args e)
        {
            efGrid1.AllowEditing = true;
            for (int i = 0; i < efGrid1.Cols.Count; i++)
            {
                // item_code is the key sent to iqmf24_upd, so it stays read-only while every other
                // column can be edited.
                if (efGrid1.Cols[i].Name == "item_code")
                    efGrid1.Cols[i].AllowEditing = false;
                else
                    efGrid1.Cols[i].AllowEditing = true;
            }
            efGrid1.Enabled = true;
        }

        private void FormIQMF24_EF_CANCEL_DO_F4(object sender, EF_Args e)
        {
            efGrid1.Enabled = true;
            // Re-querying throws away unsaved cell edits made after PRE_DO_F4.
            query();
            return;
        }

        private void FormIQMF24_EF_DO_F4(object sender, EF_Args e)
        {
            EIInfo inputInfo = new EIInfo();
            EIInfo outputInfo;
            EFMsgInfo = "";

            if (efGrid1.EFChoiceCount == 0)
            {
                EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
                return;
            }
            inputInfo.SetBlockVal(efGrid1);

            outputInfo = EITuxedo.CallService("iqmf24_upd", inputInfo);

            if (outputInfo.sys_info.sqlcode == 0)
            {
                EFMsgInfo = "修改成功！";
                query();
                return;
            }
            else
            {
                EFMsgInfo = "修改失败！";
                // This overwrites the line above, so the user sees the server's message and not
                // the generic one.
                EFMsgInfo = outputInfo.sys_info.msg;
                ef_args.buttonStatusHold = true;
                return;
            }
        }

        private void FormIQMF24_EF_PRE_DO_F5(object sender, EF_Args e)
        {
            efGrid1.AllowEditing = true;
            for (int i = 0; i < efGrid1.Cols.Count; i++)
            {
                // The column is matched by its caption and not its name, so rows can only be
                // ticked, not edited, before a delete.
                if (efGrid1.Cols[i].Caption == "选择")
                    efGrid1.Cols[i].AllowEditing = true;
                else
                    efGrid1.Cols[i].AllowEditing = false;
            }
        }

        private void FormIQMF24_EF_CANCEL_DO_F5(object sender, EF_Args e)
        {
            for (int i = 0; i < efGrid1.Cols.Count; i++)
            {
                efGrid1.Cols[i].AllowEditing = true;
            }
            EFMsgInfo = " 你取消了删除！";
        }

        private void FormIQMF24_EF_DO_F5(object sender, EF_Args e)
        {
            EIInfo outputInfo;
            EFMsgInfo = "";
            if (efGrid1.EFChoiceCount == 0)
            {
                EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
                return;
            }
            EIInfo inputInfo = new EIInfo();
            inputInfo.SetBlockVal(efGrid1);
            outputInfo = EITuxedo.CallService("iqmf24_del", inputInfo);
            if (outputInfo.sys_info.sqlcode == 0)
            {
                EFMsgInfo = "删除成功！";
                query();
            }
            else
            {
                EFMsgInfo = "删除失败！";
                EFMsgInfo = outputInfo.sys_info.msg;
            }

            // The delete result has no effect here: edit rights on every column are restored
            // whether the delete worked or failed.
            for (int i = 0; i < efGrid1.Cols.Count; i++)
            {
                efGrid1.Cols[i].AllowEditing = true;
            }
        }
    }
}
