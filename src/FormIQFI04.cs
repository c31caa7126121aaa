/*
 * Maintains a grid of item records through a remote service: F2 queries by the code typed in
 * efLabelText1, F3 inserts a row, F4 updates ticked rows and F5 deletes ticked rows. F3, F4 and F5
 * each have a PRE handler that unlocks the grid (F3 also appends a row), a DO handler that sends
 * the grid block with EITuxedo.CallService and calls query() on success, and a CANCEL handler that
 * relocks the grid. efGrid1_BeforeEdit uses ef_args.buttonNow and the column UserData tags set in
 * the constructor to decide which cells may be edited.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using EI;
using EF;

namespace IQ
{
    /// <summary>
    /// Maintain  Item Proj.
    /// </summary>
    public partial class FormIQFI04 : EFForm
    {
        public FormIQFI04()
        {
            InitializeComponent();
            // Keeps only the header row, so the grid opens empty even though the designer set two
            // rows.
            this.efGrid1.Rows.Count = 1;
            this.Init_EFGrid1_UserData();
        }

        /// <summary>
        /// Column tags read by BeforeEdit: 1 marks the check column and 2 marks item_code, which
        /// mode 3 refuses to edit.
        /// </summary>
        private void Init_EFGrid1_UserData()
        {
            this.efGrid1.Cols["check_option"].UserData = 1; //备选标志

            //基本数据列
            this.efGrid1.Cols["item_code"].UserData = 2; //项目名称代码
        }

        /// <summary>
        /// Builds a one-column request whose row 1 holds the entered code, so an empty code is
        /// still sent.
        /// </summary>
        public void query()
        {
            EIInfo outInfo = new EIInfo();
            outInfo.SetColName(1, "item_code");
            outInfo.SetColVal(1, 1, this.efLabelText1.EFEnterText);

            //发送、接收交易数据 
            EIInfo inInfo = EITuxedo.CallService(
                    "iqfi04_inq",   // service name
                    outInfo);       // send data

            // A nonzero sqlcode shows the service's message and cuts the grid back to its header
            // row.
            if (inInfo.sys_info.sqlcode != 0)
            {
                EFMsgInfo = inInfo.sys_info.msg;
                this.efGrid1.Rows.Count = 1;
            }
            else
            {
                // An empty first block clears the grid and returns before GetBlockVal is reached.
                if (inInfo.blk_info[0].Row == 0)
                {
                    EFMsgInfo = "查询成功,没有查询到记录！";
                    this.efGrid1.Rows.Count = 1;
                    return;
                }

                inInfo.GetBlockVal(this.efGrid1);          
            }
        }

        private void FormIQFI04_EF_DO_F2(object sender, EF_Args e)
        {
            query();  
        }

        private void FormIQFI04_EF_PRE_DO_F3(object sender, EF_Args e)
        {
            this.efGrid1.Rows.Add();
            this.efGrid1[efGrid1.EFUserRows, "check_option"] = true;
            this.efGrid1.AllowEditing = true;  
        }

        private void FormIQFI04_EF_CANCEL_DO_F3(object sender, EF_Args e)
        {
            // Removes the last row, which is the one PRE_DO_F3 appended.
            this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count - 1);
            this.efGrid1.AllowEditing = false;  
        }

        private void FormIQFI04_EF_DO_F3(object sender, EF_Args e)
        {
            //输出数据
            EIInfo outInfo = new EIInfo();
            // The whole grid block is packed before validation, so a failed check simply discards
            // it.
            outInfo.SetBlockVal(efGrid1);

            // A name of only spaces trims to length 0, so "   " is rejected without calling the
            // insert service.
            if(this.efGrid1.GetDataDisplay(efGrid1.EFUserRows,"project_name").Trim().Length ==0)
            {
                EFMsgInfo="项目名称不能为空";
                ef_args.buttonStatusHold = true;
                return;
            }

            //发送、接收交易数据 
            EIInfo inInfo = EITuxedo.CallService(
                    "iqfi04_ins",   // service name
                    outInfo);       // send data

            // Only sqlcode 0 reaches the lines that clear buttonStatusHold and lock the grid; -1
            // and every other code return early with the hold set.
            if (inInfo.sys_info.sqlcode == 0)
            {
                query();
                // Set after query() so this message replaces any message query() wrote.
                EFMsgInfo = "新增成功！";
            }
            else if (inInfo.sys_info.sqlcode == -1)
            {
                EFMsgInfo = "新增失败！违反唯一性原则！已存在相同的项目代码！";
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
            this.efGrid1.AllowEditing = false;    
 
        }

        private void FormIQFI04_EF_PRE_DO_F4(object sender, EF_Args e)
        {
            this.efGrid1.AllowEditing = true;   
        }

        private void FormIQFI04_EF_CANCEL_DO_F4(object sender, EF_Args e)
        {
            this.efGrid1.AllowEditing = false;  
            query();
        }

        private void FormIQFI04_EF_DO_F4(object sender, EF_Args e)
        {
            EIInfo outInfo = new EIInfo();
            EFMsgInfo = "";
            // EFChoiceCount of 0 means no row is ticked, so nothing is sent.
            if (this.efGrid1.EFChoiceCount == 0)
            {
                EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
            }
            else
            {
                outInfo.SetBlockVal(efGrid1);

                //发送、接收交易数据
                EIInfo inInfo = EITuxedo.CallService(
                        "iqfi04_upd",   // service name
                        outInfo);       // send data

                if (inInfo.sys_info.sqlcode == 0)
                {
                    // Here the message is set before query(), which can replace it on an error or
                    // empty result.
                    EFMsgInfo = "修改成功！";
                    query();
                }
                else
                {
                    EFMsgInfo = "修改失败！";
                    // The service's message overwrites the generic text on the line above.
                    EFMsgInfo = inInfo.sys_info.msg;
                    ef_args.buttonStatusHold = true;
                    return;
                }

                this.efGrid1.AllowEditing = false;  
            }
        }

        private void FormIQFI04_EF_PRE_DO_F5(object sender, EF_Args e)
        {
            this.efGrid1.AllowEditing = true;   
        }

        private void FormIQFI04_EF_CANCEL_DO_F5(object sender, EF_Args e)
        {
            this.efGrid1.AllowEditing = false;
            query();
            // Set after query() so this text is what stays shown.
            EFMsgInfo = " 你取消了删除！";
        }
        
        private void FormIQFI04_EF_DO_F5(object sender, EF_Args e)
        {
            EFMsgInfo = "";           
            if (this.efGrid1.EFChoiceCount == 0)
            {
                EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
            }
            else
            {
                //输出数据
                EIInfo outInfo = new EIInfo();
                outInfo.SetBlockVal(efGrid1);

                //发送、接收交易数据 
                EIInfo inInfo = EITuxedo.CallService(
                        "iqfi04_del",   // service name
                        outInfo);       // send data

                if (inInfo.sys_info.sqlcode == 0)
                {
                    EFMsgInfo = "删除成功！";
                    query();
                }
                else
                {
                    EFMsgInfo = "删除失败！";
                    // On failure the grid is not re-queried, but it is still locked below.
                    EFMsgInfo = inInfo.sys_info.msg;
                }

                this.efGrid1.AllowEditing = false;  
            }
        }

        /// <summary>
        /// buttonNow selects the rule: 1 blocks all edits, 2 allows any cell, 3 allows any cell not
        /// tagged 2, and 4 allows only check_option.
        /// </summary>
        private void efGrid1_BeforeEdit(object sender, RowColEventArgs e)
        {
            switch (ef_args.buttonNow)
            {
                case 1:
                    e.Cancel = true;         
                    break;

                case 2:
                    e.Cancel = false;            
                    break;
                    
                case 3:
                    // A column with no UserData converts null to 0, so untagged columns stay
                    // editable in this mode.
                    bool ret = Convert.ToInt32(this.efGrid1.Cols[e.Col].UserData) == 2;
                    if (!ret)
                    {
                        e.Cancel = false;        
                    }
                    else
                    {
                        e.Cancel = true;
                        EFMsgInfo = "此列不允许修改!";
                    }
                  break;

                case 4:
                   if (this.efGrid1.Cols[e.Col].Name == "check_option")
                   { e.Cancel = false; }
                   else
                   { e.Cancel = true; }  
                    break;

                default:
                     // Out-of-range modes are reset: 12 becomes 1, while 7 is left as it is; both
                     // cancel the edit.
                     if ((ef_args.buttonNow < 0) || (ef_args.buttonNow > 11)) 
                             ef_args.buttonNow = 1;                                       
                     e.Cancel = true;                       
                    break;
            }
        }
    }
}
