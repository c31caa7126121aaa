/*
 * Maintains three tables of statistics records, one grid per tab, by packing grid rows into EIInfo
 * blocks for remote services and reloading the results into the grid. F2 queries, F3 adds a row,
 * F4 updates ticked rows, F5 deletes ticked rows, and F6 fills efGrid1 with one row per code-table
 * entry for a batch insert. F3 to F6 each have a PRE_DO step that opens the grid, a DO step that
 * validates and calls the service, and a CANCEL_DO step that backs out. Every F2 to F5 handler
 * picks its grid and service prefix (iqmf03, iqmf20 or iqmf21) from the selected tab, and the
 * BeforeEdit handlers read ef_args.buttonNow to allow or block typing.
 */
using System;
using System.ComponentModel;
using System.Drawing; 
using System.Windows.Forms;
using System.Data;

using EF;
using EI;

namespace IQ
{	
    /// <summary>
    /// FormIQMF03 의 요약 설명입니다.
    /// </summary>
    public class FormIQMF03 : EF.EFForm
    {
        private EFGroupBox efGroupBox2;//統計日期輸入區
        /// <summary>
        /// Date input shared by all three tabs; the constructor caps it at 8 characters, and F2
        /// passes its trimmed text to query as the stat_data condition.
        /// </summary>
        private EFLabelText efLabelText1;
        /// <summary>
        /// Its SelectedTab decides which grid and which service set each F2 to F5 handler works on;
        /// the three tab checks are separate ifs, but only one tab can be selected, so only one
        /// branch runs.
        /// </summary>
        private EFTabControl efTabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        /// <summary>
        /// Grid of the first tab, backed by the iqmf03 services; it is also the only grid that F6
        /// fills and writes.
        /// </summary>
        private EFGrid efGrid1;
        /// <summary>
        /// Grid of the second tab, backed by the iqmf20 services.
        /// </summary>
        private EFGrid efGrid2;
        /// <summary>
        /// Grid of the third tab, backed by the iqmf21 services.
        /// </summary>
        private EFGrid efGrid3;
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Written only by PRE_DO_F6 and read only by CANCEL_DO_F6, and it refers to efGrid1 alone,
        /// because F6 never touches the other grids.
        /// </summary>
        private int rowsBeforeF6;//F6 增加的行之前的行数，取消时删到这里

        public FormIQMF03()
        {
            InitializeComponent(); 
            // The designer leaves two rows in each grid; cutting to one keeps only row 0, the same
            // state query leaves behind on an empty or failed result. Data rows start at index 1,
            // as every loop in this class assumes.
            this.efGrid1.Rows.Count = 1;
            this.efGrid2.Rows.Count = 1;
            this.efGrid3.Rows.Count = 1;
            // Overrides the designer value of 32767 so the input holds at most eight characters,
            // the length the add handlers require of stat_data.
            efLabelText1.EFLen = 8;
            // Must run after InitializeComponent, because it looks the columns up by name in the
            // grids that the designer code creates.
            Init_EFGrid1_UserData();
        }
        /// <summary>
        /// 設定各欄位的編輯屬性
        /// </summary>
        private void Init_EFGrid1_UserData()
        {         
             this.efGrid1.Cols["check_option"].UserData = 1;                  
             this.efGrid1.Cols["stat_data"].UserData = 2;
             this.efGrid1.Cols["inv_name"].UserData = 2;
             this.efGrid1.Cols["inv_name_code"].UserData = 2;
             this.efGrid2.Cols["check_option"].UserData = 1;                  
             this.efGrid2.Cols["stat_data"].UserData = 2;
             this.efGrid2.Cols["power_price_item"].UserData = 2;
             this.efGrid2.Cols["power_price_item_code"].UserData = 2;
            this.efGrid3.Cols["check_option"].UserData = 1;                  
             this.efGrid3.Cols["stat_data"].UserData = 2;
             this.efGrid3.Cols["trans_item_name"].UserData = 2;
             this.efGrid3.Cols["trans_item_code"].UserData = 2;
        }  
        /// <summary>
        /// Builds an eight-character date from the current clock as year, month, day, padding
        /// one-digit parts with a leading zero. For example, month 3 and day 5 become 03 and 05, so
        /// a four-digit year is followed by 0305. F3 and F6 use it to stamp stat_data on new rows,
        /// and F4 compares its first six characters with each ticked row.
        /// </summary>
        public string getTime()
        {
            string month=System.DateTime.Now.Month.ToString();
            string day=System.DateTime.Now.Day.ToString();
            if(month.Length==1)
                month='0'+month;
            if(day.Length==1)
                day='0'+day;
            return System.DateTime.Now.Year.ToString()+month+day;
        }
        /// <summary>
        /// Loads a grid from an inquiry service, using queryString as the single stat_data
        /// condition in row 1 of the request block. Each handler calls it after a write to refresh
        /// the grid, so it also serves as the reload step.
        /// </summary>
        public void query(string service,EFGrid efgrid,string queryString)
        {
            EIInfo info = new EIInfo();
            info.SetColName(1, "stat_data");
            info.SetColVal(1, 1, queryString);
            EIInfo output = EI.EITuxedo.CallService(service, info);
            // A non-zero sqlcode puts the server message in the status line and empties the grid
            // down to row 0, so stale rows never remain after a failed query.
            if (output.sys_info.sqlcode != 0)
            {
                this.EFMsgInfo=output.sys_info.msg;
                efgrid.Rows.Count=1;
                return;
            }
            else
            {
                // Zero rows is a success with nothing to show; the grid is emptied the same way
                // and a no-records message replaces the server message.
                if (output.blk_info[0].Row == 0)
                {
                    this.EFMsgInfo="查询成功,没有查询到记录！";
                    efgrid.Rows.Count = 1; 
                    return;
                }
            }
            // Only reached with at least one row; GetBlockVal writes the returned block into the
            // grid.
            output.GetBlockVal(efgrid);
            return;    
        }

        /// <summary>
        /// F2：查詢按鈕事件函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_DO_F2(object sender, EF_Args e)
        {
             // Each branch checks the date input separately before calling query. Non-empty text
             // goes through after trimming, with no length or format check at this stage.
             string service="";
            if(this.efTabControl1.SelectedTab==this.tabPage1)
            {
                // With an empty condition the handler shows a dialog and sends nothing, so the
                // grid keeps its current contents.
                if (efLabelText1.EFEnterText.Trim().Length == 0)
                {
                    MessageBox.Show("请输入查询条件!格式如 20060908", "提示信息");
                    return;
                }
                service="iqmf03_inq";
                this.query(service,efGrid1,efLabelText1.EFEnterText.Trim());
            }
            if(this.efTabControl1.SelectedTab==this.tabPage2)
            {
                if (efLabelText1.EFEnterText.Trim().Length == 0)
                {
                    MessageBox.Show("请输入查询条件!格式如 20060908", "提示信息");
                    return;
                }
                service="iqmf20_inq";
                this.query(service,efGrid2,efLabelText1.EFEnterText.Trim());
            }
            if(this.efTabControl1.SelectedTab==this.tabPage3)
            {
                if (efLabelText1.EFEnterText.Trim().Length == 0)
                {
                    MessageBox.Show("请输入查询条件!格式如 20060908", "提示信息");
                    return;
                }
                service="iqmf21_inq";
                this.query(service,efGrid3,efLabelText1.EFEnterText.Trim());
            }
        }                               
        /// <summary>
        /// F3：新增按鈕事件前置函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_PRE_DO_F3(object sender, EF_Args e)
        {
            // Appends a row, ticks its check_option and stamps stat_data with getTime(). The code
            // treats EFUserRows as the index of the row just added, so these writes land on the
            // new row. The name and code are left for the cell-button drop-down, because
            // BeforeEdit blocks typing in those columns in F3 mode.
            if(this.efTabControl1.SelectedTab==this.tabPage1)
            {
                this.efGrid1.AllowEditing = true;           
                this.efGrid1.Rows.Add();
                this.efGrid1[this.efGrid1.EFUserRows,"check_option"]=true;
                this.efGrid1[this.efGrid1.EFUserRows,"stat_data"]=this.getTime();
            }
            if(this.efTabControl1.SelectedTab==this.tabPage2)
            {
                this.efGrid2.Rows.Add();  
                this.efGrid2.AllowEditing = true;           
                this.efGrid2[this.efGrid2.EFUserRows,"check_option"]=true;
                this.efGrid2[this.efGrid2.EFUserRows,"stat_data"]=this.getTime();
            }
            if(this.efTabControl1.SelectedTab==this.tabPage3)
            {
                this.efGrid3.Rows.Add();  
                this.efGrid3[this.efGrid3.EFUserRows,"check_option"]=true;
                this.efGrid3.AllowEditing = true;           
                this.efGrid3[this.efGrid3.EFUserRows,"stat_data"]=this.getTime();
            }                                        
        }                           
        /// <summary>
        /// F3：新增取消按鈕事件函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_CANCEL_DO_F3(object sender, EF_Args e)
        {
            // Removes the last row, which is the row PRE_DO_F3 appended, as long as nothing else
            // has added rows since. Editing is closed again so the grid returns to read-only.
            if(this.efTabControl1.SelectedTab==this.tabPage1)
            {
                this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count - 1); 
                this.efGrid1.AllowEditing = false;
            }
            if(this.efTabControl1.SelectedTab==this.tabPage2)
            {
                this.efGrid2.Rows.Remove(this.efGrid2.Rows.Count - 1); 
                this.efGrid2.AllowEditing = false;
            }
            if(this.efTabControl1.SelectedTab==this.tabPage3)
            {
                this.efGrid3.Rows.Remove(this.efGrid3.Rows.Count - 1); 
                this.efGrid3.AllowEditing = false;
            }                                        
        }
        /// <summary>
        /// F3：新增動作事件函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_DO_F3(object sender, EF_Args e)
        {    
            // Packs the whole grid into one block and validates it before sending. The name check
            // reads the grid row at EFUserRows, while the date check reads row 1 of the packed
            // block.
            EIInfo info = new EIInfo();
            if(this.efTabControl1.SelectedTab==this.tabPage1)
            {  
                info.SetBlockVal(this.efGrid1);
                if (this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows,"inv_name").Trim().Length == 0)
                {
                    // On a failed check the handler sets buttonStatusHold to true and returns
                    // before any service call, leaving the grid and the new row as they are.
                    this.EFMsgInfo = "库存统计项名称不能为空";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // Only the length is tested: a seven- or nine-character stat_data is rejected, but
                // any eight characters pass.
                if (info.GetColVal(1,"stat_data").ToString().Length != 8)
                {
                    this.EFMsgInfo = "统计日期应为八位！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // The insert result has three outcomes: sqlcode 0 reloads the grid, -1 reports a
                // uniqueness conflict, and any other value reports a general failure. Both failure
                // paths set buttonStatusHold to true.
                EIInfo output = EITuxedo.CallService("iqmf03_ins", info);
                if (output.sys_info.sqlcode == 0)
                {
                    // The reload takes its date from whatever the cursor row shows in column 2,
                    // and query sends that value as stat_data.
                    query("iqmf03_inq",efGrid1,this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
                    this.EFMsgInfo = "新增成功！";
                }
                else if (output.sys_info.sqlcode == -1)
                {
                    this.EFMsgInfo = "新增失败！违反唯一性原则！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                else
                {
                    this.EFMsgInfo = "新增失败！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // Reached only after a successful insert: the hold flag is cleared and the grid is
                // closed for editing.
                ef_args.buttonStatusHold = false;
                this.efGrid1.AllowEditing = false;     
            }
            if(this.efTabControl1.SelectedTab==this.tabPage2)
            {
                info.SetBlockVal(this.efGrid2);
                // Same flow as the first tab, but the required name column is power_price_item and
                // the service is iqmf20_ins.
                if (this.efGrid2.GetDataDisplay(this.efGrid2.EFUserRows,"power_price_item").Trim().Length == 0)
                {
                    this.EFMsgInfo = "电价统计项目名称不能为空";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                if (info.GetColVal(1,"stat_data").ToString().Length != 8)
                {
                    this.EFMsgInfo = "统计日期应为八位！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                EIInfo output = EITuxedo.CallService("iqmf20_ins", info);
                if (output.sys_info.sqlcode == 0)
                {
                    query("iqmf20_inq",efGrid2,this.efGrid2.GetDataDisplay(this.efGrid2.Row,2));
                    this.EFMsgInfo = "新增成功！";
                }
                else if (output.sys_info.sqlcode == -1)
                {
                    this.EFMsgInfo = "新增失败！违反唯一性原则！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                else
                {
                    this.EFMsgInfo = "新增失败！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                ef_args.buttonStatusHold = false;
                this.efGrid2.AllowEditing = false;           
            }
            if(this.efTabControl1.SelectedTab==this.tabPage3)
            {
                info.SetBlockVal(this.efGrid3);
                // Same flow as the first tab, but the required name column is trans_item_name and
                // the service is iqmf21_ins.
                if (this.efGrid3.GetDataDisplay(this.efGrid3.EFUserRows,"trans_item_name").Trim().Length == 0)
                {
                    this.EFMsgInfo = "物流统计项目名称不能为空";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                if (info.GetColVal(1,"stat_data").ToString().Length != 8)
                {
                    this.EFMsgInfo = "统计日期应为八位！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                EIInfo output = EITuxedo.CallService("iqmf21_ins", info);
                if (output.sys_info.sqlcode == 0)
                {
                    query("iqmf21_inq",efGrid3,this.efGrid3.GetDataDisplay(this.efGrid3.Row,2));
                    this.EFMsgInfo = "新增成功！";
                }
                else if (output.sys_info.sqlcode == -1)
                {
                    this.EFMsgInfo = "新增失败！违反唯一性原则！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                else
                {
                    this.EFMsgInfo = "新增失败！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                ef_args.buttonStatusHold = false;
                this.efGrid3.AllowEditing = false;           
            }
        }
        /// <summary>
        /// F4：修改按鈕事件前置函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_PRE_DO_F4(object sender, EF_Args e)
        {
            // Only opens the grid; in F4 mode the BeforeEdit handlers limit typing to
            // check_option, so the user can tick rows but not change their values.
            if(this.efTabControl1.SelectedTab==this.tabPage1)
            {
                this.efGrid1.AllowEditing = true;
            }
            if(this.efTabControl1.SelectedTab==this.tabPage2)
            {
                this.efGrid2.AllowEditing = true;
            }
            if(this.efTabControl1.SelectedTab==this.tabPage3)
            {
                this.efGrid3.AllowEditing = true;
            }
        }                                  
        /// <summary>
        /// F4：修改取消按鈕事件函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_CANCEL_DO_F4(object sender, EF_Args e)
        {     
            // Closes the grid and reloads it from the server, which throws away any ticks or edits
            // made since PRE_DO_F4.
            if(this.efTabControl1.SelectedTab==this.tabPage1)
            {

                this.efGrid1.AllowEditing = false;
                query("iqmf03_inq",efGrid1,this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
                this.EFMsgInfo = " 你取消了修改！";
            }
            if(this.efTabControl1.SelectedTab==this.tabPage2)
            {

                this.efGrid2.AllowEditing = false;
                query("iqmf20_inq",efGrid2,this.efGrid2.GetDataDisplay(this.efGrid2.Row,2));
                this.EFMsgInfo = " 你取消了修改！";
            }
            if(this.efTabControl1.SelectedTab==this.tabPage3)
            {
                this.efGrid3.AllowEditing = false;
                query("iqmf21_inq",efGrid3,this.efGrid3.GetDataDisplay(this.efGrid3.Row,2));
                this.EFMsgInfo = " 你取消了修改！";
            }

        }      
        /// <summary>
        /// F4：修改動作事件函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_DO_F4(object sender, EF_Args e)
        {           
            // Clears the status line first, so any message shown afterwards comes from this run.
            EIInfo info = new EIInfo();
            this.EFMsgInfo="";    
            if(this.efTabControl1.SelectedTab==this.tabPage1)
            {
                // With no ticked rows, nothing is sent and the hold flag is set.
                if (this.efGrid1.EFChoiceCount == 0)
                {
                    this.EFMsgInfo = "操作前请先选择记录！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // The block is packed before the month check, but it is sent only if every ticked
                // row passes.
                info.SetBlockVal(this.efGrid1);
                for(int i=1;i<this.efGrid1.Rows.Count;i++)
                { 
                     // Equals(true) matches only a cell that holds the boolean true, so unticked
                     // or empty cells are skipped. A ticked row passes when its stat_data starts
                     // with the current year and month, the first six characters of getTime(); a
                     // row dated in any other month stops the whole update with a dialog.
                     if (this.efGrid1[i, "check_option"].Equals(true))//判断时间是否为当月
                     {
                         if(!this.efGrid1[i, "stat_data"].ToString().StartsWith(this.getTime().Substring(0,6)))
                         { MessageBox.Show("只能修改当月数据！");
                             this.ef_args.buttonStatusHold=true;
                             return;
                         }
                     }
                }
                // There is no sqlcode branch here: the server message is shown and the grid is
                // reloaded and closed whatever the update returns.
                EIInfo output = EITuxedo.CallService("iqmf03_upd", info);
                this.EFMsgInfo = output.sys_info.msg;  
                query("iqmf03_inq",efGrid1,this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
                this.efGrid1.AllowEditing = false;     

            }
            if(this.efTabControl1.SelectedTab==this.tabPage2)
            {
                if (this.efGrid2.EFChoiceCount == 0)
                {
                    this.EFMsgInfo = "操作前请先选择记录！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // Same selection and month checks as the first tab, sent to iqmf20_upd.
                info.SetBlockVal(this.efGrid2);
                for(int i=1;i<this.efGrid2.Rows.Count;i++)
                { 
                     if (this.efGrid2[i, "check_option"].Equals(true))//判断时间是否为当月
                     {
                         if(!this.efGrid2[i, "stat_data"].ToString().StartsWith(this.getTime().Substring(0,6)))
                         {MessageBox.Show("只能修改当月数据！");
                             this.ef_args.buttonStatusHold=true;
                             return;
                         }}}
                EIInfo output = EITuxedo.CallService("iqmf20_upd", info);
                this.EFMsgInfo = output.sys_info.msg;  
                query("iqmf20_inq",efGrid2,this.efGrid2.GetDataDisplay(this.efGrid2.Row,2));
                this.efGrid2.AllowEditing = false;     

            }
            if(this.efTabControl1.SelectedTab==this.tabPage3)
            {
                if (this.efGrid3.EFChoiceCount == 0)
                {
                    this.EFMsgInfo = "操作前请先选择记录！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // Same selection and month checks as the first tab, sent to iqmf21_upd.
                info.SetBlockVal(this.efGrid3);
                for(int i=1;i<this.efGrid3.Rows.Count;i++)
                { 
                     if (this.efGrid3[i, "check_option"].Equals(true))//判断时间是否为当月
                     {
                         if(!this.efGrid3[i, "stat_data"].ToString().StartsWith(this.getTime().Substring(0,6)))
                         {  MessageBox.Show("只能修改当月数据！");
                             this.ef_args.buttonStatusHold=true;
                             return;
                         }}}
                EIInfo output = EITuxedo.CallService("iqmf21_upd", info);
                this.EFMsgInfo = output.sys_info.msg;  
                query("iqmf21_inq",efGrid3,this.efGrid3.GetDataDisplay(this.efGrid3.Row,2));
                this.efGrid3.AllowEditing = false;     

            }
        }                        
        /// <summary>
        /// F5：刪除按鈕事件前置函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_PRE_DO_F5(object sender, EF_Args e)
        {
            // Opens the grid so rows can be ticked for deletion; BeforeEdit allows every column in
            // F5 mode for efGrid1 only, while the other two grids fall to their default branch.
            if(this.efTabControl1.SelectedTab==this.tabPage1)
            {
                this.efGrid1.AllowEditing = true;
            }
            if(this.efTabControl1.SelectedTab==this.tabPage2)
            {
                this.efGrid2.AllowEditing = true;
            }
            if(this.efTabControl1.SelectedTab==this.tabPage3)
            {
                this.efGrid3.AllowEditing = true;
            }

        }
        /// <summary>
        /// F5：刪除取消按鈕事件函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_CANCEL_DO_F5(object sender, EF_Args e)
        {
            // Reloads from the server, so any ticks set for deletion are discarded along with
            // other local changes.
            if(this.efTabControl1.SelectedTab==this.tabPage1)
            {
                this.efGrid1.AllowEditing = false; 		
                query("iqmf03_inq",efGrid1,this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
                this.EFMsgInfo = " 你取消了删除！";
            }
            if(this.efTabControl1.SelectedTab==this.tabPage2)
            {
                this.efGrid2.AllowEditing = false; 		
                query("iqmf20_inq",efGrid2,this.efGrid2.GetDataDisplay(this.efGrid2.Row,2));
                this.EFMsgInfo = " 你取消了删除！";
            }
            if(this.efTabControl1.SelectedTab==this.tabPage3)
            {
                this.efGrid3.AllowEditing = false; 		
                query("iqmf21_inq",efGrid3,this.efGrid3.GetDataDisplay(this.efGrid3.Row,2));
                this.EFMsgInfo = " 你取消了删除！";
            }

        }
        /// <summary>
        /// F5：刪除動作事件函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_DO_F5(object sender, EF_Args e)
        {
            // Clears the status line first, so any message shown afterwards comes from this
            // delete.
            this.EFMsgInfo = "";
            EIInfo info = new EIInfo();
            if(this.efTabControl1.SelectedTab==this.tabPage1)
            {
                // Sends nothing unless at least one row is ticked; EFChoiceCount is the grid's
                // count of chosen rows.
                if (this.efGrid1.EFChoiceCount == 0)
                {
                    this.EFMsgInfo = "操作前请先选择记录！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                info.SetBlockVal(this.efGrid1);
                // On success the grid is reloaded and a success message is shown. On failure the
                // server's msg is what remains in the status line, because it is assigned after
                // the generic text. Either way the grid is closed and buttonStatusHold is not set.
                EIInfo output = EITuxedo.CallService("iqmf03_del", info);
                if (output.sys_info.sqlcode == 0)
                {
                    query("iqmf03_inq",efGrid1,this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
                    this.EFMsgInfo = "删除成功！";
                }
                else
                {
                    this.EFMsgInfo = "删除失败！";
                    this.EFMsgInfo = output.sys_info.msg;
                }
                this.efGrid1.AllowEditing = false;
            }
            if(this.efTabControl1.SelectedTab==this.tabPage2)
            {
                if (this.efGrid2.EFChoiceCount == 0)
                {
                    this.EFMsgInfo = "操作前请先选择记录！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // Same flow as the first tab against iqmf20_del.
                info.SetBlockVal(this.efGrid2);
                EIInfo output = EITuxedo.CallService("iqmf20_del", info);
                if (output.sys_info.sqlcode == 0)
                {
                    query("iqmf20_inq",efGrid2,this.efGrid2.GetDataDisplay(this.efGrid2.Row,2));
                    this.EFMsgInfo = "删除成功！";
                }
                else
                {
                    this.EFMsgInfo = "删除失败！";
                    this.EFMsgInfo = output.sys_info.msg;
                }
                this.efGrid2.AllowEditing = false;
            }
            if(this.efTabControl1.SelectedTab==this.tabPage3)
            {
                if (this.efGrid3.EFChoiceCount == 0)
                {
                    this.EFMsgInfo = "操作前请先选择记录！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // Same flow as the first tab against iqmf21_del.
                info.SetBlockVal(this.efGrid3);
                EIInfo output = EITuxedo.CallService("iqmf21_del", info);
                if (output.sys_info.sqlcode == 0)
                {
                    query("iqmf21_inq",efGrid3,this.efGrid3.GetDataDisplay(this.efGrid3.Row,2));
                    this.EFMsgInfo = "删除成功！";
                }
                else
                {
                    this.EFMsgInfo = "删除失败！";
                    this.EFMsgInfo = output.sys_info.msg;
                }
                this.efGrid3.AllowEditing = false;
            }
        } 
        /// <summary>
        /// 库存统计项 ButtonClick事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void efGrid1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Only the name and code columns open the picker; clicks on other columns do nothing.
            if (this.efGrid1.Cols[e.Col].Name == "inv_name" || this.efGrid1.Cols[e.Col].Name == "inv_name_code")
            {
                EIInfo info = new EIInfo();
                info.SetColName(1, "inv_name");
                // The code table is fetched through iqmf04_inq with a single space as the inv_name
                // condition.
                info.SetColVal(1, 1, " ");             
                EIInfo output = EITuxedo.CallService("iqmf04_inq", info);//引用投資名稱（iqmf04）

                // A failed call or an empty code table produces a dialog, and the row is left
                // unchanged.
                if (output.sys_info.sqlcode != 0)
                {
                    MessageBox.Show(output.sys_info.msg.ToString(), "提示信息!");
                }
                else
                {
                    if (output.blk_info[0].Row == 0)
                    {
                        MessageBox.Show("代码表中还没有数据!请转到代码维护画面!", "提示信息");
                    }
                    else
                    {
                        // The drop-down is placed over the clicked cell, shows the two listed
                        // columns with a maximum length of 15, and returns the chosen row of
                        // output, or -1 when nothing is picked.
                        Rectangle rec1 = EFFunction.EFGetRectangle(this.efGrid1, e.Row, e.Col);
                        int max_length1 = 15;
                        string[] cols1 = new string[2] { "inv_name","inv_name_code"};
                        int result1 = output.GetDropDownChoice(rec1, max_length1, cols1);

                        if (result1 != -1)
                        {
                            // Name and code are copied together from the same output row, so they
                            // always come from one code-table entry.
                            this.efGrid1[e.Row, "inv_name"] = output.GetColVal(result1, "inv_name");
                            this.efGrid1[e.Row, "inv_name_code"] = output.GetColVal(result1, "inv_name_code");
                            
                        }
                    }
                }
            }
        }     
        /// <summary>
        /// Picker for the second grid: the same flow as efGrid1's, fed by iqmf05_inq and filling
        /// power_price_item and power_price_item_code.
        /// </summary>
        private void efGrid2_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (this.efGrid2.Cols[e.Col].Name == "power_price_item" || this.efGrid2.Cols[e.Col].Name == "power_price_item_code")
            {
                EIInfo info = new EIInfo();
                info.SetColName(1, "power_price_item");
                info.SetColVal(1, 1, " ");             
                EIInfo output = EITuxedo.CallService("iqmf05_inq", info);//引用電價控制統計項目（iqmf05）

                if (output.sys_info.sqlcode != 0)
                {
                    MessageBox.Show(output.sys_info.msg.ToString(), "提示信息!");
                }
                else
                {
                    if (output.blk_info[0].Row == 0)
                    {
                        MessageBox.Show("代码表中还没有数据!请转到代码维护画面!", "提示信息");
                    }
                    else
                    {
                        Rectangle rec1 = EFFunction.EFGetRectangle(this.efGrid2, e.Row, e.Col);
                        int max_length1 = 15;
                        string[] cols1 = new string[2] { "power_price_item","power_price_item_code"};
                        int result1 = output.GetDropDownChoice(rec1, max_length1, cols1);

                        if (result1 != -1)
                        {
                            this.efGrid2[e.Row, "power_price_item"] = output.GetColVal(result1, "power_price_item");
                            this.efGrid2[e.Row, "power_price_item_code"] = output.GetColVal(result1, "power_price_item_code");
                            
                        }
                    }
                }
            }
        }   
        /// <summary>
        /// Picker for the third grid: the same flow as efGrid1's, fed by iqmf06_inq and filling
        /// trans_item_name and trans_item_code.
        /// </summary>
        private void efGrid3_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (this.efGrid3.Cols[e.Col].Name == "trans_item_name" || this.efGrid3.Cols[e.Col].Name == "trans_item_code")
            {
                EIInfo info = new EIInfo();
                info.SetColName(1, "trans_item_name");
                info.SetColVal(1, 1, " ");             
                EIInfo output = EITuxedo.CallService("iqmf06_inq", info);//引用物流項目代碼（iqmf06）

                if (output.sys_info.sqlcode != 0)
                {
                    MessageBox.Show(output.sys_info.msg.ToString(), "提示信息!");
                }
                else
                {
                    if (output.blk_info[0].Row == 0)
                    {
                        MessageBox.Show("代码表中还没有数据!请转到代码维护画面!", "提示信息");
                    }
                    else
                    {
                        Rectangle rec1 = EFFunction.EFGetRectangle(this.efGrid3, e.Row, e.Col);
                        int max_length1 = 15;
                        string[] cols1 = new string[2] { "trans_item_name","trans_item_code"};
                        int result1 = output.GetDropDownChoice(rec1, max_length1, cols1);

                        if (result1 != -1)
                        {
                            this.efGrid3[e.Row, "trans_item_name"] = output.GetColVal(result1, "trans_item_name");
                            this.efGrid3[e.Row, "trans_item_code"] = output.GetColVal(result1, "trans_item_code");
                            
                        }
                    }
                }
            }
        }   
        /// <summary>
        /// Decides from the active function key whether a cell of efGrid1 may be typed into;
        /// setting e.Cancel to true blocks the edit.
        /// </summary>
        private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            switch (ef_args.buttonNow)
            {
                case 1://按F1
                    e.Cancel = true;
                    break;
                case 2://按F2
                    e.Cancel = false;
                    break;
                case 3://按F3
                    // In add mode a column is editable unless its UserData is 2, as set in
                    // Init_EFGrid1_UserData; a column with no UserData converts to 0 and is
                    // allowed.
                    if (Convert.ToInt32(this.efGrid1.Cols[e.Col].UserData) != 2)
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                        this.EFMsgInfo = "此列不允许修改";
                    }
                    break;
                case 4://按F4
                    // In update mode only the tick column can change, so the values sent to the
                    // update service are the ones already loaded.
                    if (this.efGrid1.Cols[e.Col].Name == "check_option")
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                    break;
                case 5://按F5
                    e.Cancel = false;
                    break;
                default:
                    // Values outside 0 to 11 are reset to 1 before cancelling. For example, 12
                    // becomes 1, while 6 (F6) stays 6 and the edit is cancelled, so cells of
                    // efGrid1 cannot be typed into while F6 is active.
                    if (!(ef_args.buttonNow >= 0 && ef_args.buttonNow <= 11)) ef_args.buttonNow = 1;
                    e.Cancel = true;
                    break;
            }
        }
        /// <summary>
        /// Same rules as efGrid1_BeforeEdit, except there is no case 5, so in F5 mode the default
        /// branch cancels every edit in this grid.
        /// </summary>
        private void efGrid2_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            
            switch (ef_args.buttonNow)
            {
                case 1://按F1
                    e.Cancel = true;
                    break;
                case 2://按F2
                    e.Cancel = false;
                    break;
                case 3://按F3
                    if (Convert.ToInt32(this.efGrid2.Cols[e.Col].UserData) != 2)
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                        this.EFMsgInfo = "此列不允许修改";
                    }
                    break;
                case 4://按F4
                    if (this.efGrid2.Cols[e.Col].Name == "check_option")
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                    break;
                default:
                    if (!(ef_args.buttonNow >= 0 && ef_args.buttonNow <= 11)) ef_args.buttonNow = 1;
                    e.Cancel = true;
                    break;
            }
        }
        /// <summary>
        /// Same rules as efGrid2_BeforeEdit, with no case 5 either.
        /// </summary>
        private void efGrid3_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            
            switch (ef_args.buttonNow)
            {
                case 1://按F1
                    e.Cancel = true;
                    break;
                case 2://按F2
                    e.Cancel = false;
                    break;
                case 3://按F3
                    if (Convert.ToInt32(this.efGrid3.Cols[e.Col].UserData) != 2)
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                        this.EFMsgInfo = "此列不允许修改";
                    }
                    break;
                case 4://按F4
                    if (this.efGrid3.Cols[e.Col].Name == "check_option")
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                    break;
                default:
                    if (!(ef_args.buttonNow >= 0 && ef_args.buttonNow <= 11)) ef_args.buttonNow = 1;
                    e.Cancel = true;
                    break;
            }
        }
        /// <summary>
        /// Always works on efGrid1, whatever tab is selected. The row count is saved first so
        /// CANCEL_DO_F6 can return to it even if the service call fails.
        /// </summary>
        private void FormIQMF03_EF_PRE_DO_F6(object sender, EF_Args e)
        {
            rowsBeforeF6 = this.efGrid1.EFUserRows;
            EIInfo info = new EIInfo();
            // Unlike the cell-button picker, the request carries no condition column.
            EIInfo output = EITuxedo.CallService("iqmf04_inq", info);
            if (output.sys_info.sqlcode != 0)
            {
                this.EFMsgInfo = output.sys_info.msg;
                ef_args.buttonStatusHold = true;
                return;
            }
            // An empty code table stops F6 with the hold flag set, and the grid stays unchanged.
            if (output.blk_info[0].Row == 0)
            {
                MessageBox.Show("代码表中还没有数据!", "提示信息");
                ef_args.buttonStatusHold = true;
                return;
            }

            // Output rows run from 1 to blk_info[0].Row. Each code-table entry becomes one ticked
            // row dated today; for example, with 3 entries and EFUserRows at 5, rows 6, 7 and 8
            // are appended and rowsBeforeF6 is 5.
            for (int i = 1; i < output.blk_info[0].Row + 1; i++)
            { 
                this.efGrid1.Rows.Add();
                this.efGrid1[this.efGrid1.EFUserRows,"check_option"]=true;
                this.efGrid1[this.efGrid1.EFUserRows, "stat_data"] = this.getTime();
                this.efGrid1[this.efGrid1.EFUserRows, "inv_name"] = output.GetColVal(i, "inv_name");
                this.efGrid1[this.efGrid1.EFUserRows, "inv_name_code"] = output.GetColVal(i, "inv_name_code"); 
            }
             this.efGrid1.AllowEditing = true;      
        }
        /// <summary>
        /// F6：準入按鈕動作事件函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_DO_F6(object sender, EF_Args e)
        {
            // Checks the last N grid rows, where N is the number of rows in the packed block. For
            // example, with EFUserRows 8 and a 3-row block, the loop covers rows 6 to 8. It reads
            // the displayed text rather than the block values.
            EIInfo info = new EIInfo();
            info.SetBlockVal(this.efGrid1); 
            for (int i = this.efGrid1.EFUserRows - info.blk_info[0].Row + 1; i <= this.efGrid1.EFUserRows; i++)
            {
                if (this.efGrid1.GetDataDisplay(i, "inv_name").Trim().Length == 0)
                {
                     this.EFMsgInfo = "名称不能为空";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // As in F3, only the length is tested: the trimmed date must be exactly eight
                // characters.
                if (this.efGrid1.GetDataDisplay(i, "stat_data").Trim().Length != 8)
                {
                    this.EFMsgInfo = "统计日期应为八位！";
                    ef_args.buttonStatusHold = true;
                    return;
                }               
            }
            // The whole packed block goes to iqmf03_ins in one call, and the results are handled
            // with the same three-way sqlcode split as F3.
            EIInfo output = EITuxedo.CallService("iqmf03_ins", info);
            if (output.sys_info.sqlcode == 0)
            {
                query("iqmf03_inq",efGrid1,this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
                this.EFMsgInfo = "新增成功！";
            }
            else if (output.sys_info.sqlcode == -1)
            {
                this.EFMsgInfo = "新增失败！违反唯一性原则！";
                ef_args.buttonStatusHold = true;
                return;
            }
            else
            {
                this.EFMsgInfo = "新增失败！";
                ef_args.buttonStatusHold = true;
                return;
            }
            ef_args.buttonStatusHold = false;
            // After a successful batch insert the grid is re-enabled and closed for typing.
            this.efGrid1.Enabled = true;            
            this.efGrid1.AllowEditing = false;           
        }     
        /// <summary>
        /// F6：準入取消按鈕事件函數
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormIQMF03_EF_CANCEL_DO_F6(object sender, EF_Args e)
        {
            // Assigns the count saved by PRE_DO_F6 back to EFUserRows, instead of calling
            // Rows.Remove as F3's cancel does.
            this.efGrid1.EFUserRows = rowsBeforeF6;
            this.efGrid1.Enabled = true;            
            this.efGrid1.AllowEditing = false;           
        }

		#region Dispose
		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds the container-owned controls created in InitializeComponent; they
			// are released only on an explicit Dispose call, not from the finalizer path, where
			// disposing is false.
			if (disposing && ( components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. Code Editor의 코드로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF03));
            this.efGroupBox2 = new EF.EFGroupBox(this.components);
            this.efLabelText1 = new EF.EFLabelText();
            this.efTabControl1 = new EF.EFTabControl(this.components);
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.efGrid1 = new EF.EFGrid(this.components);
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.efGrid2 = new EF.EFGrid(this.components);
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.efGrid3 = new EF.EFGrid(this.components);
            this.efGroupBox2.SuspendLayout();
            this.efTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.efGrid2)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.efGrid3)).BeginInit();
            this.SuspendLayout();
            // 
            // efGroupBox2
            // 
            this.efGroupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.efGroupBox2.Controls.Add(this.efLabelText1);
            this.efGroupBox2.Location = new System.Drawing.Point(28, 56);
            this.efGroupBox2.Name = "efGroupBox2";
            this.efGroupBox2.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
            this.efGroupBox2.Size = new System.Drawing.Size(964, 83);
            this.efGroupBox2.TabIndex = 10;
            this.efGroupBox2.Text = "查询条件区";
            // 
            // efLabelText1
            // 
            this.efLabelText1.BackColor = System.Drawing.Color.Transparent;
            this.efLabelText1.EFArrange = EF.ArrangeMode.None;
            this.efLabelText1.EFCname = "统计日期";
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
            // efTabControl1
            // 
            this.efTabControl1.Controls.Add(this.tabPage1);
            this.efTabControl1.Controls.Add(this.tabPage2);
            this.efTabControl1.Controls.Add(this.tabPage3);
            this.efTabControl1.Location = new System.Drawing.Point(28, 143);
            this.efTabControl1.Name = "efTabControl1";
            this.efTabControl1.SelectedIndex = 0;
            this.efTabControl1.Size = new System.Drawing.Size(964, 450);
            this.efTabControl1.TabIndex = 14;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(227)))), ((int)(((byte)(244)))));
            this.tabPage1.Controls.Add(this.efGrid1);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(956, 421);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "大宗物料、成品、半成品库存数据(t)";
            // 
            // efGrid1
            // 
            this.efGrid1.ColumnInfo = resources.GetString("efGrid1.ColumnInfo");
            this.efGrid1.Cursor = System.Windows.Forms.Cursors.Default;
            this.efGrid1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.efGrid1.EFAllowMenu = true;
            this.efGrid1.EFAllowMenuChoice = true;
            this.efGrid1.EFAllowMenuChoiceAll = true;
            this.efGrid1.EFAllowMenuNew = true;
            this.efGrid1.EFAllowMenuSaveAs = true;
            this.efGrid1.EFChoiceCount = 0;
            this.efGrid1.EFCols = 6;
            this.efGrid1.EFRows = 2;
            this.efGrid1.EFUserCols = 5;
            this.efGrid1.EFUserRows = 1;
            this.efGrid1.Location = new System.Drawing.Point(0, 2);
            this.efGrid1.Name = "efGrid1";
            this.efGrid1.Rows.Count = 2;
            this.efGrid1.Rows.DefaultSize = 18;
            this.efGrid1.ShowCursor = true;
            this.efGrid1.Size = new System.Drawing.Size(953, 416);
            this.efGrid1.TabIndex = 2;
            this.efGrid1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_CellButtonClick);
            this.efGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_BeforeEdit);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(227)))), ((int)(((byte)(244)))));
            this.tabPage2.Controls.Add(this.efGrid2);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(956, 421);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "炼钢电价控制情况";
            // 
            // efGrid2
            // 
            this.efGrid2.ColumnInfo = resources.GetString("efGrid2.ColumnInfo");
            this.efGrid2.Cursor = System.Windows.Forms.Cursors.Default;
            this.efGrid2.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.efGrid2.EFAllowMenu = true;
            this.efGrid2.EFAllowMenuChoice = true;
            this.efGrid2.EFAllowMenuChoiceAll = true;
            this.efGrid2.EFAllowMenuNew = true;
            this.efGrid2.EFAllowMenuSaveAs = true;
            this.efGrid2.EFChoiceCount = 0;
            this.efGrid2.EFCols = 6;
            this.efGrid2.EFRows = 2;
            this.efGrid2.EFUserCols = 5;
            this.efGrid2.EFUserRows = 1;
            this.efGrid2.Location = new System.Drawing.Point(0, 2);
            this.efGrid2.Name = "efGrid2";
            this.efGrid2.Rows.Count = 2;
            this.efGrid2.Rows.DefaultSize = 18;
            this.efGrid2.ShowCursor = true;
            this.efGrid2.Size = new System.Drawing.Size(963, 419);
            this.efGrid2.TabIndex = 1;
            this.efGrid2.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid2_CellButtonClick);
            this.efGrid2.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid2_BeforeEdit);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(227)))), ((int)(((byte)(244)))));
            this.tabPage3.Controls.Add(this.efGrid3);
            this.tabPage3.Location = new System.Drawing.Point(4, 25);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(956, 421);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "主要物流数据(t)";
            // 
            // efGrid3
            // 
            this.efGrid3.ColumnInfo = resources.GetString("efGrid3.ColumnInfo");
            this.efGrid3.Cursor = System.Windows.Forms.Cursors.Default;
            this.efGrid3.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.efGrid3.EFAllowMenu = true;
            this.efGrid3.EFAllowMenuChoice = true;
            this.efGrid3.EFAllowMenuChoiceAll = true;
            this.efGrid3.EFAllowMenuNew = true;
            this.efGrid3.EFAllowMenuSaveAs = true;
            this.efGrid3.EFChoiceCount = 0;
            this.efGrid3.EFCols = 6;
            this.efGrid3.EFRows = 2;
            this.efGrid3.EFUserCols = 5;
            this.efGrid3.EFUserRows = 1;
            this.efGrid3.Location = new System.Drawing.Point(0, 2);
            this.efGrid3.Name = "efGrid3";
            this.efGrid3.Rows.Count = 2;
            this.efGrid3.Rows.DefaultSize = 18;
            this.efGrid3.ShowCursor = true;
            this.efGrid3.Size = new System.Drawing.Size(963, 419);
            this.efGrid3.TabIndex = 1;
            this.efGrid3.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid3_CellButtonClick);
            this.efGrid3.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid3_BeforeEdit);
            // 
            // FormIQMF03
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.efTabControl1);
            this.Controls.Add(this.efGroupBox2);
            this.Name = "FormIQMF03";
            this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_DO_F5);
            this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_DO_F3);
            this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_PRE_DO_F5);
            this.EF_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_DO_F6);
            this.EF_CANCEL_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_CANCEL_DO_F6);
            this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_PRE_DO_F3);
            this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_CANCEL_DO_F5);
            this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_CANCEL_DO_F3);
            this.EF_PRE_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_PRE_DO_F6);
            this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_DO_F4);
            this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_PRE_DO_F4);
            this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_CANCEL_DO_F4);
            this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF03_EF_DO_F2);
            this.Controls.SetChildIndex(this.efGroupBox2, 0);
            this.Controls.SetChildIndex(this.efTabControl1, 0);
            this.efGroupBox2.ResumeLayout(false);
            this.efTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.efGrid2)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.efGrid3)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion
	}
}
