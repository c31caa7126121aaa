/*
 * Lets a user query, add, modify and delete monthly department rows through the EITuxedo services
 * iqmf12_inq, iqmf12_ins, iqmf12_upd and iqmf12_del. For each key, the PRE handler prepares the
 * grid by adding a row or setting which columns are editable. The DO handler then validates the
 * input and calls the service, and the CANCEL handler undoes the preparation. Every reload after a
 * write or cancel calls query with the value in column 2 of the current grid row. Validation
 * failures set ef_args.buttonStatusHold to true.
 */
using System;
using System.Windows.Forms;

using EF;
using EI;

namespace IQ
{
	public partial class FormIQMF12 : EF.EFForm
	{
		public FormIQMF12()
		{
			InitializeComponent();
			// Starts with one row, the same count query restores when a call fails or finds
			// nothing.
			efGrid1.Rows.Count = 1;
			// Six characters fits the yyyymm month format that the F3 handler checks.
			this.efLabelText1.EFLen = 6;
		}

		/// <summary>
		/// Pads a one-digit month with a leading zero, so month 3 gives "03" and the result always
		/// has six characters.
		/// </summary>
		public string getTime()
		{
			string mm;
			string yyyy=DateTime.Now.Year.ToString();
			mm=DateTime.Now.Month.ToString();
			if(mm.Length==1)mm='0'+mm;
			return yyyy+mm;		
		}

		public void query(string queryString)
		{
			EIInfo inInfo = new EIInfo();
			inInfo.SetColName(1,"STAT_MON");
			inInfo.SetColVal(1,1,queryString);

			// The month goes in as column STAT_MON of row 1; any nonzero sqlcode shows the service
			// message and clears the grid back to one row.
			EIInfo ret = EITuxedo.CallService("iqmf12_inq",inInfo);
			if(ret.sys_info.sqlcode != 0)
			{
				this.EFMsgInfo = ret.sys_info.msg;
				efGrid1.Rows.Count = 1;
			}
			else
			{
				// Zero rows in the first returned block means nothing matched; otherwise
				// GetBlockVal fills the grid.
				if(ret.blk_info[0].Row == 0)
				{
					this.EFMsgInfo = "查询成功,没有查询到记录！";
					efGrid1.Rows.Count = 1;
				}
				else
					ret.GetBlockVal(efGrid1);
			}
		}

		private void FormIQMF12_EF_DO_F2(object sender, EF.EF_Args e)
		{
			// A blank or all-space month is rejected before any service call, and the trimmed text
			// is what gets sent.
			if (efLabelText1.EFEnterText.Trim().Length==0)
			{
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
			}
			else 
			{
				query(efLabelText1.EFEnterText.Trim());
			}	
		}

		private void FormIQMF12_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			// Appends a row, then at row index EFUserRows ticks check_option and writes the
			// current yyyymm, leaving month and department name editable and COUNT_TOTAL locked.
			efGrid1.Rows.Add();
			efGrid1[efGrid1.EFUserRows,"check_option"] = true;

			efGrid1.Enabled = true;
			string mm = DateTime.Now.Month.ToString();
			if(mm.Length == 1)
				mm = "0" + mm;
			efGrid1[efGrid1.EFUserRows,"STAT_MON"] = DateTime.Now.Year.ToString()+ mm;
			efGrid1.Cols["STAT_MON"].AllowEditing = true;
			efGrid1.Cols["COUNT_TOTAL"].AllowEditing = false;
			efGrid1.Cols["DEP_NAME"].AllowEditing = true;
			
		}

		private void FormIQMF12_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Drops the last grid row, the one the F3 PRE handler appended.
			efGrid1.Rows.Remove(efGrid1.Rows.Count-1);
			efGrid1.Enabled = true;
		}

		private void FormIQMF12_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EIInfo inInfo = new EIInfo();
			// Checks the department name first, then the STAT_MON value of row 1 of the packed
			// block, which must be exactly six characters.
			if(efGrid1.GetDataDisplay(efGrid1.EFUserRows,"DEP_NAME").Trim().Length ==0)
			{
				this.EFMsgInfo = "部门名称不能为空";
				ef_args.buttonStatusHold = true;	
			}
			else
			{
				inInfo.SetBlockVal(efGrid1);			
				if(inInfo.GetColVal(1,"STAT_MON").ToString().Length!=6)
				{
					this.EFMsgInfo = "统计月份应为6位！";
					ef_args.buttonStatusHold = true;	
				}

				else
				{
					EIInfo ret = EITuxedo.CallService("iqmf12_ins",inInfo);
					// An sqlcode of -1 is reported as a uniqueness violation; both failure
					// branches return early, so the lines after them run only on success.
					if(ret.sys_info.sqlcode == 0)
					{
						query(efGrid1.GetDataDisplay(efGrid1.Row,2));
						this.EFMsgInfo = "新增成功！";
					}
					else if(ret.sys_info.sqlcode == -1)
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
					efGrid1.Enabled = true;
				}
			}
		}

		private void FormIQMF12_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = true;
			// Month and department name are locked so existing keys cannot change; COUNT_TOTAL is
			// locked again after the loop.
			for (int i = 0 ; i<efGrid1.Cols.Count;i++)
			{
				if(efGrid1.Cols[i].Name=="STAT_MON" || efGrid1.Cols[i].Name == "DEP_NAME")
					efGrid1.Cols[i].AllowEditing = false;
				else
					efGrid1.Cols[i].AllowEditing = true;
			}
			efGrid1.Enabled = true;
			efGrid1.Cols["COUNT_TOTAL"].AllowEditing = false;
		}

		private void FormIQMF12_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.Enabled = true;
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
		}

		private void FormIQMF12_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo inInfo = new EIInfo();
            this.EFMsgInfo = "";
			if(efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo="操作前请先选择记录！";
				ef_args.buttonStatusHold = true;		
			}
			else
			{
				inInfo.SetBlockVal(efGrid1);

				// Starts at row 1; any ticked row whose month is not the current getTime value
				// aborts before the update service is called.
				for (int i = 1; i < efGrid1.Rows.Count ; i++)
				{
					if(efGrid1[i,"check_option"].Equals(true))
					{
						if(!efGrid1[i,"STAT_MON"].ToString().Equals(this.getTime()))
						{
							MessageBox.Show("只能修改当月数据！");
							ef_args.buttonStatusHold = true;
							return;
						}
					}
				}
						
				EIInfo ret = EITuxedo.CallService("iqmf12_upd",inInfo);
				if(ret.sys_info.sqlcode == 0)
				{
					this.EFMsgInfo = "修改成功！";
					query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				}
				else
				{
					this.EFMsgInfo = "修改失败！";
					this.EFMsgInfo=ret.sys_info.msg;
					ef_args.buttonStatusHold = true;
				}
			}
		}

		private void FormIQMF12_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			// Only the column captioned 选择 stays editable, so the user can tick rows but not
			// change data.
			efGrid1.AllowEditing = true;
			for (int i = 0 ; i<efGrid1.Cols.Count;i++)
			{
				if(efGrid1.Cols[i].Caption == "选择")
					efGrid1.Cols[i].AllowEditing = true;
				else                             
					efGrid1.Cols[i].AllowEditing = false;
			}
		}

		private void FormIQMF12_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			for(int i = 0;i<efGrid1.Cols.Count;i++)
			{
				efGrid1.Cols[i].AllowEditing = true;
			}
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			this.EFMsgInfo = " 你取消了删除！";
		}

		private void FormIQMF12_EF_DO_F5(object sender, EF.EF_Args e)
		{
			this.EFMsgInfo = "";
			if(efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo="操作前请先选择记录！";
				ef_args.buttonStatusHold = true;		
			}
			else
			{

				EIInfo inInfo =new EIInfo();
				inInfo.SetBlockVal(efGrid1);
				EIInfo ret = EITuxedo.CallService("iqmf12_del",inInfo);

				if(ret.sys_info.sqlcode == 0)
				{
					this.EFMsgInfo = "删除成功！";
					query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				}
				else
				{
					this.EFMsgInfo = "删除失败！";
					this.EFMsgInfo = ret.sys_info.msg;
				}

				// Restores editing on every column whether or not the delete succeeded.
				for(int i = 0;i<efGrid1.Cols.Count;i++)
				{
					efGrid1.Cols[i].AllowEditing = true;
				}
			}
		}
	}
}
