/*
 * Screen for querying, adding, editing and deleting records of a statistics month, project name
 * and rma_no, held in efGrid1 and sent to remote services through EITuxedo.CallService. Button-bar
 * events come in groups: each PRE_DO handler opens the grid for editing or adds rows, each DO
 * handler validates, calls a service and re-queries on success, and each CANCEL handler undoes the
 * PRE step. efGrid1_BeforeEdit decides which cells can be edited from ef_args.buttonNow and the
 * column UserData set in Init_EFGrid1_UserData. PRE_DO_F6 adds one row per code-table entry and
 * saves the earlier row count in rowsBeforeF6, so that CANCEL_DO_F6 can cut the grid back to it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EF;
using C1.Win.C1FlexGrid;
using EI;


namespace IQ
{
	/// <summary>
	/// Summary description for FormIQQU01.
	/// </summary>
	public partial class FormIQQU01 : EF.EFForm
	{
		private int rowsBeforeF6;  //F6 增加的行之前的行数，取消时删到这里
		public FormIQQU01()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Init_EFGrid1_UserData();  //每个column的userdata值，1表示为key值，2表示不可改
			// A count of 1 leaves only the header row, so the grid opens with no data rows.
			this.efGrid1.Rows.Count=1;
			// Limits the month input to six characters, matching the yyyyMM form the F2 prompt
			// asks for.
			efLabelText1.EFLen=6;
		}

        /// <summary>
        /// Returns the current year followed by the month padded to two digits, so month 9 becomes
        /// "09" and the result is always six characters long.
        /// </summary>
        public string getTime()
        {
            string month;
            string year=DateTime.Now.Year.ToString();
            month = DateTime.Now.Month.ToString();
            if (month.Length==1)
                month = '0' + month;
            return year+month;
        }
        #region//InitializeComponentUserData

        /// <summary>
        /// BeforeEdit refuses columns whose UserData is 2 in mode 3, which keeps stat_mon,
        /// project_name and rma_no read-only while check_option stays editable.
        /// </summary>
        private void Init_EFGrid1_UserData()
		{
			efGrid1.Cols["check_option"].UserData = 1;
			efGrid1.Cols["stat_mon"].UserData = 2;
			efGrid1.Cols["project_name"].UserData = 2;
			efGrid1.Cols["rma_no"].UserData = 2;
		}

		#endregion
 
		#region query
		/// <summary>
		/// Sends a one-row request whose only column is STAT_MON. A service error or an empty
		/// result clears the grid back to its header row; otherwise GetBlockVal fills the grid from
		/// the reply.
		/// </summary>
		public void query(string queryString)
		{
			EIInfo args =new EIInfo();
			args.SetColName(1, "STAT_MON");
			args.SetColVal(1, 1, queryString);
			EIInfo funcRes = EITuxedo.CallService("iqqu01_inq",args);

			if(funcRes.sys_info.sqlcode != 0)
			{
				EFMsgInfo =funcRes.sys_info.msg;				
				efGrid1.Rows.Count=1;
			} 
			else
			{
				if(funcRes.blk_info[0].Row == 0)
				{
					EFMsgInfo = "查询成功,没有查询到记录！";
					efGrid1.Rows.Count=1;
				}
				else
				{
					funcRes.GetBlockVal(efGrid1);					
				}
			}
		}
		
		#endregion

        private void FormIQQU01_EF_DO_F2(object sender, EF_Args e)
        {
			// A blank or whitespace-only month shows a prompt and skips the query.
			if(this.efLabelText1.EFEnterText.Trim().Length==0)
			{
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
				return;
			}
			this.query(efLabelText1.EFEnterText.Trim());		
        }

        private void FormIQQU01_EF_PRE_DO_F3(object sender, EF_Args e)
        {

			// After Add, EFUserRows points at the new last row, so the lines below fill that row:
			// it is ticked and its month defaults to the current year and month.
			efGrid1.Rows.Add();
			efGrid1[efGrid1.EFUserRows,"check_option"]=true;
			string month = DateTime.Now.Month.ToString();
			if(month.Length==1) month='0' + month;
			string date= DateTime.Now.Year.ToString() + month ;
			efGrid1[efGrid1.EFUserRows,"stat_mon"]=date;
			efGrid1.AllowEditing=true;
        }

        private void FormIQQU01_EF_CANCEL_DO_F3(object sender, EF_Args e)
        {
			// Removes the last row, undoing the single Add made in PRE_DO_F3.
			efGrid1.Rows.Remove(efGrid1.Rows.Count-1);
		    efGrid1.AllowEditing=false;
        }

        /// <summary>
        /// Validates only the project name of the last user row and the STAT_MON of the request's
        /// first block row before calling iqqu01_ins. buttonStatusHold is set on every failure path
        /// and cleared only after a successful insert.
        /// </summary>
        private void FormIQQU01_EF_DO_F3(object sender, EF_Args e)
        {
			EIInfo ins_args = new EIInfo();	
			ins_args.SetBlockVal(efGrid1);
			EIInfo funcRes;

			//**************必须进行的检查************************//
			if(this.efGrid1.GetDataDisplay(efGrid1.EFUserRows,"project_name").Trim().Length==0)
			{
				EFMsgInfo = "异议统计项目名称不能为空";
				
				ef_args.buttonStatusHold=true;
				return;
			}
			if(ins_args.GetColVal(1,"STAT_MON").ToString().Length !=6)
			{
				EFMsgInfo= "统计日期应为6位！";
				ef_args.buttonStatusHold=true;
				return;
			}	
            funcRes = EITuxedo.CallService("iqqu01_ins",ins_args );
			
			if(funcRes.sys_info.sqlcode == 0)
			{
				// Re-queries using the display text of column 2 of the current row as the month
				// filter.
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				EFMsgInfo = "新增成功！";
			}
			else
			{				
				// A sqlcode of -1 is reported as a uniqueness violation, and any other nonzero
				// code as a plain failure.
				if(funcRes.sys_info.sqlcode == -1)
				{
					EFMsgInfo = "新增失败！违反唯一性原则！";
					ef_args.buttonStatusHold=true;
					return;
				}
				EFMsgInfo = "新增失败！";				
				ef_args.buttonStatusHold=true;
				return;			
			}

			ef_args.buttonStatusHold=false;
			efGrid1.AllowEditing=false;
		}

		private void FormIQQU01_EF_PRE_DO_F4(object sender, EF_Args e)
		{
			efGrid1.AllowEditing=true;		
		}

		private void FormIQQU01_EF_CANCEL_DO_F4(object sender, EF_Args e)
		{
			efGrid1.AllowEditing=false;
			// Re-querying throws away any unsaved edits in the grid.
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			
		}

		private void FormIQQU01_EF_DO_F4(object sender, EF_Args e)
		{
			EIInfo upd_args =new EIInfo();

			EFMsgInfo = "";
			// Stops when no rows are chosen, so the service is never called with an empty
			// selection.
			if(efGrid1.EFChoiceCount ==0) 
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
				return;
			}	

			upd_args.SetBlockVal(efGrid1);

			EIInfo funcRes = EITuxedo.CallService("iqqu01_upd",upd_args);
            if(funcRes.sys_info.sqlcode == 0)
			{
				EFMsgInfo = "修改成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			}
			else
			{
				EFMsgInfo = "修改失败！";
				// Replaces the generic failure text with the service's own message.
				EFMsgInfo =funcRes.sys_info.msg;
				ef_args.buttonStatusHold = true;
				return;
				
			}
			efGrid1.AllowEditing=false;
		}

		private void FormIQQU01_EF_PRE_DO_F5(object sender, EF_Args e)
		{			
				efGrid1.AllowEditing=true;		
		}

		private void FormIQQU01_EF_CANCEL_DO_F5(object sender, EF_Args e)
		{
					efGrid1.AllowEditing=false;
					query(efGrid1.GetDataDisplay(efGrid1.Row,2));
					EFMsgInfo = " 你取消了删除！";
		}

		private void FormIQQU01_EF_DO_F5(object sender, EF_Args e)
		{
			EFMsgInfo = "";

			if(efGrid1.EFChoiceCount ==0) 
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
				return;
			}
			EIInfo del_args = new EIInfo();		

			del_args.SetBlockVal(efGrid1);

			EIInfo funcRes = EITuxedo.CallService("iqqu01_del",del_args);

			if (funcRes.sys_info.sqlcode == 0)
			{
				EFMsgInfo = "删除成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			}
			else
			{
				EFMsgInfo = "删除失败！";
				EFMsgInfo =funcRes.sys_info.msg;
			}
			// This runs on both success and failure, unlike F4, which leaves editing on after a
			// failed update.
			efGrid1.AllowEditing=false;
		}

		private void efGrid1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Both lookup columns open the same code-table list, and the chosen entry fills both
			// cells of the row.
			if(efGrid1.Cols[e.Col].Name=="project_name"||efGrid1.Cols[e.Col].Name=="rma_no")
			{
				EIInfo args = new EIInfo();
				args.SetColName(1,"project_name");
				args.SetColVal (1,1," ");
				EIInfo funcRes = EITuxedo.CallService("iqqu02_inq",args);
				if (funcRes.sys_info.sqlcode != 0)
				{
					MessageBox.Show ( funcRes.sys_info.msg.ToString(),"提示信息!");
				}
				else
				{
					if(funcRes.blk_info[0].Row==0)
					{							
						MessageBox.Show("代码表中还没有数据!请转到代码维护画面!","提示信息");
						return;
					}
					int select=funcRes.GetDropDownChoice (
						EFFunction.EFGetRectangle (efGrid1, e.Row, e.Col),15,
						"rma_no","project_name");				
				
					// GetDropDownChoice returns -1 when nothing is picked, and the row is then
					// left unchanged.
					if (select!=-1)
					{
						efGrid1[e.Row, "project_name"]=funcRes.GetColVal(select, "project_name");
						efGrid1[e.Row, "rma_no"]=funcRes.GetColVal(select, "rma_no");
					}
				}
			}
		}

		private void FormIQQU01_EF_DO_F8(object sender, EF_Args e)
		{
			EFCallForm("IQQU02");
		}

		/// <summary>
		/// Modes 2 and 5 allow every cell, mode 3 blocks UserData-2 columns, mode 4 allows only
		/// check_option, and mode 1 and all other modes block editing. A buttonNow below 0 or above
		/// 11 is also reset to 1.
		/// </summary>
		private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			switch(ef_args.buttonNow)
			{
				case 1:
					e.Cancel=true;
					break;
				case 2:
					e.Cancel=false;
					break;
				case 3:
					// Convert.ToInt32 turns a null UserData into 0, so columns with no UserData
					// stay editable.
					if (Convert.ToInt32(efGrid1.Cols[e.Col].UserData)!=2)
						e.Cancel=false;
					else
					{
						e.Cancel=true;
						EFMsgInfo="此列不允许修改!";
					}
					break;
				case 4:
					if(efGrid1.Cols[e.Col].Name=="check_option")
					{
						e.Cancel=false;
					}
					else
					{
						e.Cancel=true;
					}
					break;
				case 5:
					e.Cancel=false;
					break;
				default:
					if(ef_args.buttonNow <0||ef_args.buttonNow>11) ef_args.buttonNow=1;
					e.Cancel=true;
					break;

			}
		}

		private void FormIQQU01_EF_PRE_DO_F6(object sender, EF_Args e)
		{
			// Saved before any rows are added, so CANCEL_DO_F6 can restore the grid to this count.
			rowsBeforeF6 = efGrid1.EFUserRows;
			EIInfo args = new EIInfo();
			EIInfo funcRes = EITuxedo.CallService("iqqu02_inq",args);			
			if(funcRes.sys_info.sqlcode != 0)
			{
				EFMsgInfo = funcRes.sys_info.msg;
				ef_args.buttonStatusHold=true;
				return;
			}
			if(funcRes.blk_info[0].Row==0)
			{	
				MessageBox.Show("代码表中还没有数据!","提示信息");
				ef_args.buttonStatusHold=true;
				return;
			}
			// k runs from 1 to the reply's row count inclusive, so a code table of 3 entries
			// appends 3 rows, each ticked and stamped with getTime().
			for( int k =1; k<funcRes.blk_info[0].Row+1;k++)
			{
				efGrid1.Rows.Add();
				efGrid1[efGrid1.EFUserRows,"check_option"]=true;
				efGrid1[efGrid1.EFUserRows,"stat_mon"]= this.getTime();	
				efGrid1[efGrid1.EFUserRows,"project_name"]=funcRes.GetColVal(k,"project_name");
				efGrid1[efGrid1.EFUserRows,"rma_no"]=funcRes.GetColVal(k,"rma_no");

			}
			efGrid1.Enabled =true;
			efGrid1.Cols["stat_mon"].AllowEditing=true;
			efGrid1.Cols["project_name"].AllowEditing=true;
			efGrid1.AllowEditing=true;
		}

		private void FormIQQU01_EF_DO_F6(object sender, EF_Args e)
		{
			EIInfo ins_args = new EIInfo();		
			ins_args.SetBlockVal(efGrid1);

			EIInfo funcRes;
			// Checks the last N grid rows, where N is the row count of the request block; with 8
			// user rows and a 3-row block, rows 6 to 8 are checked.
			for (int i =efGrid1.EFUserRows-ins_args.blk_info[0].Row+1;i<=efGrid1.EFUserRows;i++)
			{

				//**************必须进行的检查************************//
				if(this.efGrid1.GetDataDisplay(i,"project_name").Trim().Length==0)
				{
					EFMsgInfo = "异议统计项目名称不能为空";
					
					ef_args.buttonStatusHold=true;
					return;
				}
				if(this.efGrid1.GetDataDisplay(i,"stat_mon").Trim().Length !=6)
				{
					EFMsgInfo= "统计月份应为六位！";
					ef_args.buttonStatusHold=true;
					return;
				}	
			}
            funcRes = EITuxedo.CallService("iqqu01_ins",ins_args );
			
			if(funcRes.sys_info.sqlcode == 0)
			{
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				EFMsgInfo = "新增成功！";
			}
			else
			{				
				if(funcRes.sys_info.sqlcode == -1)
				{
					EFMsgInfo = "新增失败！违反唯一性原则！";
					ef_args.buttonStatusHold=true;
					return;
				}
				EFMsgInfo = "新增失败！";				
				ef_args.buttonStatusHold=true;
				return;			
			}

			ef_args.buttonStatusHold=false;
			efGrid1.Enabled =true;
			efGrid1.AllowEditing=false;
		}

		private void FormIQQU01_EF_CANCEL_DO_F6(object sender, EF_Args e)
		{
			// The grid is trimmed by resetting EFUserRows rather than by removing the added rows
			// one by one.
			efGrid1.EFUserRows = rowsBeforeF6;
			efGrid1.Enabled =true;
			efGrid1.AllowEditing=false;
		}
	}
}
