/*
 * A Windows Forms screen that reads, adds, edits and deletes monthly records shown in one grid,
 * filtered by a month typed into the query field. F2 runs query; F3, F4 and F5 each have a prepare
 * handler that readies the grid, a do handler that packs grid rows into an EIInfo and calls an
 * iqsy01 service, and a cancel handler that undoes the preparation. Every service reply is judged
 * by sys_info.sqlcode, where 0 means success. After a successful change, or a cancelled edit or
 * delete, the grid is reloaded with the value in column 2 of the current row as the month.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EF;
using C1.Win.C1FlexGrid;
using System.Data;
using System.Data.OleDb;
using EI;
namespace IQ
{
    public class FormIQSY01 : EF.EFForm
    {
        private EF.EFGroupBox efGroupBox2;
        private EF.EFLabelText efLabelText1;
        private EF.EFGroupBox efGroupBox1;
        private EF.EFGrid efGrid1;
        private System.ComponentModel.IContainer components = null;
        public FormIQSY01()
        {
            InitializeComponent();
            // Leaves only the header row, so the grid starts empty.
            efGrid1.Rows.Count=1;
            // Overrides the designer length of 32767 so the month field takes six characters.
            efLabelText1.EFLen=6;
        }
        /// <summary>
        /// Builds the current year and zero-padded month, for example month 3 gives the four-digit
        /// year followed by 03.
        /// </summary>
        public string getTime()
        {
            string month=DateTime.Now.Month.ToString();
            if(month.Length==1)
                    month='0'+month;
            return DateTime.Now.Year.ToString()+month;
        }
        /// <summary>
        /// Sends the month as column 1 (stat_mon) of row 1 to the inquiry service and fills the
        /// grid from the reply's block values.
        /// </summary>
        public void query(string queryString)
        {
            EIInfo pubInfo = new EIInfo();

            pubInfo.SetColName(1,"stat_mon");
            pubInfo.SetColVal(1,1,queryString);       

            EIInfo rtInfo=EITuxedo.CallService("iqsy01_inq", pubInfo); 
         
         
            // On a service error, the server message is shown and the grid is cut back to its
            // header row.
            if (rtInfo.sys_info.sqlcode != 0)
            {
                base.EFMsgInfo=rtInfo.sys_info.msg;
                efGrid1.Rows.Count=1;
		
            }
            else
            {  
             
                // A successful reply with no rows in block 0 also clears the grid, showing a
                // no-records message instead of an error.
                if (rtInfo.blk_info[0].Row == 0)
                {
                    base.EFMsgInfo="查询成功,没有查询到记录！";
                    efGrid1.Rows.Count=1;                 
                }
                else 
                         rtInfo.GetBlockVal(efGrid1);	
                  
               
            }
     
        
        }
        private void FormIQSY01_EF_DO_F2(object sender, EF.EF_Args e)
        {
            // A blank month opens a message box and skips the service call.
            if (efLabelText1.EFEnterText.Trim().Length==0)
            {
                MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
                return;
            }
       
            query(efLabelText1.EFEnterText.Trim());
        }
   
        /// <summary>
        /// Appends a row, ticks it, prefills the current month and unlocks the two key columns so a
        /// new record can be entered.
        /// </summary>
        private void FormIQSY01_EF_PRE_DO_F3(object sender, EF.EF_Args e)
        {
            efGrid1.Rows.Add();
            efGrid1[efGrid1.EFUserRows,"check_option"]=true;
            efGrid1.Enabled=true;          
            efGrid1[efGrid1.EFUserRows,"stat_mon"]=getTime() ;
        
            efGrid1.Cols["stat_mon"].AllowEditing=true;
	    efGrid1.Cols["mat_kind"].AllowEditing=true;
           
        }

        
        private void FormIQSY01_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
        {  
            // Removes the last row, which is the one the prepare step appended.
            efGrid1.Rows.Remove(efGrid1.Rows.Count-1);
            efGrid1.Enabled=true;
        }
        
        private void FormIQSY01_EF_DO_F3(object sender, EF.EF_Args e)
        {  EIInfo pubInfo ;
           EIInfo rtInfo;
           
                // Goods kind is required; the handler returns with buttonStatusHold set before
                // anything is sent.
                if(efGrid1.GetDataDisplay(efGrid1.EFUserRows,"mat_kind").Trim().Length==0)
           	{
              	    base.EFMsgInfo="货种不能为空";
              	    ef_args.buttonStatusHold=true;
              	    return;
              	}	   
           
            
                   
            pubInfo=new EIInfo();	
            pubInfo.SetBlockVal(efGrid1);
              
            // The first row's stat_mon must be exactly six characters, matching the length set on
            // the query field.
            if(pubInfo.GetColVal(1,"stat_mon").ToString().Length!=6)
            {
                 base.EFMsgInfo="统计月份应为六位！";
                ef_args.buttonStatusHold=true;
                return;
            }
              
            rtInfo=EITuxedo.CallService("iqsy01_ins",pubInfo);          

            if (rtInfo.sys_info.sqlcode==0)
            {
                	   query(efGrid1.GetDataDisplay(efGrid1.Row,2));
                   base.EFMsgInfo = "新增成功！";                    
            }
            else
            {
                // A sqlcode of -1 gets its own uniqueness message; any other nonzero code gets a
                // general failure message.
                if (rtInfo.sys_info.sqlcode==-1)
                {
                    base.EFMsgInfo = "新增失败！违反唯一性原则！";
                           ef_args.buttonStatusHold = true;
                              return;   
                }
                base.EFMsgInfo = "新增失败！";                    
                 ef_args.buttonStatusHold = true;
                return;
            }
            ef_args.buttonStatusHold=false;               
            efGrid1.Enabled=true;
          
        }

        /// <summary>
        /// Locks stat_mon and mat_kind and unlocks every other column, so updates can change values
        /// but not the key columns.
        /// </summary>
        private void FormIQSY01_EF_PRE_DO_F4(object sender, EF.EF_Args e)
        {
            for (int i=0;i<efGrid1.Cols.Count;i++)
            {
                if (efGrid1.Cols[i].Name=="stat_mon" ||efGrid1.Cols[i].Name=="mat_kind")
                    efGrid1.Cols[i].AllowEditing=false;
                else
                    efGrid1.Cols[i].AllowEditing=true;
            }
            efGrid1.Enabled=true;
          
        }

        private void FormIQSY01_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
        {
            
            efGrid1.Enabled=true;
            // Reloads from the server so edits that were typed but not saved are discarded.
            query(efGrid1.GetDataDisplay(efGrid1.Row,2));
        }
        /// <summary>
        /// 根据是否选择记录 判断。
        /// </summary>
        private void FormIQSY01_EF_DO_F4(object sender, EF.EF_Args e)
        {         
            EIInfo pubInfo =new EIInfo();        
            EIInfo rtInfo;           
            base.EFMsgInfo="";
            // Refuses to run unless at least one row is chosen.
            if (efGrid1.EFChoiceCount==0)                
            {
                base.EFMsgInfo="操作前请先选择记录！";
                ef_args.buttonStatusHold=true;
                return;
            }   
            pubInfo.SetBlockVal(efGrid1);
         	
            // All grid rows go into the request; the update service receives them as one block.
            rtInfo=EITuxedo.CallService("iqsy01_upd",pubInfo);    
           
            if (rtInfo.sys_info.sqlcode != 0)
            {
                base.EFMsgInfo="修改失败！"; 
                base.EFMsgInfo=rtInfo.sys_info.msg;
                ef_args.buttonStatusHold = true;
                return;
                               
            }
            else
            {
                base.EFMsgInfo="修改成功！";	
                query(efGrid1.GetDataDisplay(efGrid1.Row,2));           
            }
            
        }

    
        private void FormIQSY01_EF_PRE_DO_F5(object sender, EF.EF_Args e)
        {  
            efGrid1.Enabled=true;
            for (int i=0;i<efGrid1.Cols.Count;i++)
            {
                // Only the column captioned as the selection column stays editable, so rows can be
                // ticked but their values not altered.
                if (efGrid1.Cols[i].Caption=="选择")
                    efGrid1.Cols[i].AllowEditing=true;
                else
                    efGrid1.Cols[i].AllowEditing=false;
            }              
        }

        private void FormIQSY01_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
        {         
            // Unlocks all columns again and reloads before showing the cancel message.
            for (int i=0;i<efGrid1.Cols.Count;i++)
            {                
                    efGrid1.Cols[i].AllowEditing=true; 
            }   
            query(efGrid1.GetDataDisplay(efGrid1.Row,2));
            base.EFMsgInfo=" 你取消了删除！";
            
        }
        /// <summary>
        /// 根据是否选择 判断。
        /// </summary>
        private void FormIQSY01_EF_DO_F5(object sender, EF.EF_Args e)
        {           
            EIInfo pubInfo =new EIInfo();  
            EIInfo rtInfo;
           
            base.EFMsgInfo="";
           
            // Like the update, deletion needs at least one chosen row.
            if (efGrid1.EFChoiceCount==0)
            {
                base.EFMsgInfo="操作前请先选择记录！";
                ef_args.buttonStatusHold=true;
                return;
            }
                
            pubInfo.SetBlockVal(efGrid1);
            rtInfo=EITuxedo.CallService("iqsy01_del",pubInfo);
           
            if (rtInfo.sys_info.sqlcode==0)
            {
                base.EFMsgInfo="删除成功！";
                query(efGrid1.GetDataDisplay(efGrid1.Row,2));
            }
            else
            {
                base.EFMsgInfo="删除失败！"; 
                base.EFMsgInfo=rtInfo.sys_info.msg;	
            }
                    
            // Columns are unlocked whether deletion succeeded or failed, undoing the lock set by
            // the prepare step.
            for (int i=0;i<efGrid1.Cols.Count;i++)
            {                
                    efGrid1.Cols[i].AllowEditing=true; 
            }
          
        }
		#region Dispose
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the designer container; base disposal runs in both
			// cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 --不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQSY01));
            this.efGroupBox2 = new EF.EFGroupBox(this.components);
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
            this.efGroupBox2.Controls.Add(this.efLabelText1);
            this.efGroupBox2.Location = new System.Drawing.Point(28, 66);
            this.efGroupBox2.Name = "efGroupBox2";
            this.efGroupBox2.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
            this.efGroupBox2.Size = new System.Drawing.Size(964, 83);
            this.efGroupBox2.TabIndex = 9;
            this.efGroupBox2.Text = "查询条件区";
            // 
            // efLabelText1
            // 
            this.efLabelText1.BackColor = System.Drawing.Color.Transparent;
            this.efLabelText1.EFArrange = EF.ArrangeMode.Horizontal;
            this.efLabelText1.EFCname = "统计月份";
            this.efLabelText1.EFEname = null;
            this.efLabelText1.EFEnterText = "";
            this.efLabelText1.EFLeaveExpression = ".*";
            this.efLabelText1.EFLen = 32767;
            this.efLabelText1.EFType = EF.ValueType.Char;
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
            this.efGroupBox1.Location = new System.Drawing.Point(30, 150);
            this.efGroupBox1.Name = "efGroupBox1";
            this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
            this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
            this.efGroupBox1.TabIndex = 10;
            this.efGroupBox1.Text = "多记录区　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　（计量单位：万吨）";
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
            this.efGrid1.EFCols = 11;
            this.efGrid1.EFRows = 2;
            this.efGrid1.EFUserCols = 10;
            this.efGrid1.EFUserRows = 1;
            this.efGrid1.Location = new System.Drawing.Point(0, 25);
            this.efGrid1.Name = "efGrid1";
            this.efGrid1.Rows.Count = 2;
            this.efGrid1.Rows.DefaultSize = 18;
            this.efGrid1.ShowCursor = true;
            this.efGrid1.Size = new System.Drawing.Size(959, 443);
            this.efGrid1.TabIndex = 6;
            // 
            // FormIQSY01
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.efGroupBox1);
            this.Controls.Add(this.efGroupBox2);
            this.Name = "FormIQSY01";
            this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY01_EF_PRE_DO_F3);
            this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY01_EF_DO_F3);
            this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY01_EF_CANCEL_DO_F3);
            this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY01_EF_PRE_DO_F4);
            this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY01_EF_DO_F4);
            this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY01_EF_CANCEL_DO_F4);
            this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY01_EF_PRE_DO_F5);
            this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY01_EF_DO_F5);
            this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY01_EF_CANCEL_DO_F5);
            this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY01_EF_DO_F2);
            this.Controls.SetChildIndex(this.efGroupBox2, 0);
            this.Controls.SetChildIndex(this.efGroupBox1, 0);
            this.efGroupBox2.ResumeLayout(false);
            this.efGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
    }
  
}
