/*
 * Queries and maintains records keyed by a statistics month through back-end services named
 * iqmf17_inq, _ins, _upd and _del, with efGrid1 as the shared working state. F2 queries by the
 * month typed into efLabelText1. F3, F4 and F5 each have a pre handler that prepares the grid
 * (adds a row or changes which columns are editable), a cancel handler that undoes or refreshes,
 * and a do handler that sends the grid block to a service. A successful do handler calls query
 * again, which refills the grid from the service reply.
 */
using System;
using System.Windows.Forms;
using EI;
using C1.Win.C1FlexGrid;

namespace IQ
{
	/// <summary>
	/// FormIQMF17 的摘要说明。
	/// </summary>
	public partial class FormIQMF17 : EF.EFForm
	{


		public FormIQMF17()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Cuts the grid back to one row so it opens with no data rows, the same state query
			// leaves after an error or an empty result.
			efGrid1.Rows.Count = 1;
			// Limits month input to 6 characters, the yyyyMM length that the F3 handler also
			// checks.
			efLabelText1.EFLen = 6;

		}

		/// <summary>
		/// 获得当前年月
		/// </summary>
		/// <returns></returns>
		public string getTime()
		{
			string montemp;
			string yeartemp = System.DateTime.Now.Year.ToString();
			montemp = System.DateTime.Now.Month.ToString();
			// Pads single-digit months, so month 3 becomes "03" and the result is the four-digit
			// year followed by "03".
			if (montemp.Length == 1)
				montemp = '0' + montemp;
			return yeartemp + montemp;
		}

		/// <summary>
		/// 对界面数据进行查询的分装方法
		/// </summary>
		/// <param name="queryString">查询条件</param>
		public void query(string queryString)
		{

			EIInfo inInfo = new EIInfo();
			inInfo.SetColName(1, "STAT_MON");
			inInfo.SetColVal(1, 1, queryString);

			EIInfo outInfo = EITuxedo.CallService("iqmf17_inq", inInfo);
			// A nonzero sqlcode shows the service's own message and empties the grid instead of
			// loading partial data.
			if (outInfo.sys_info.sqlcode != 0)
			{
				EFMsgInfo = outInfo.sys_info.msg;
				efGrid1.Rows.Count = 1;
				return;
			}
			else
			{
				// Only the row count of the first returned block decides whether anything was
				// found.
				if (outInfo.blk_info[0].Row == 0)
				{
					EFMsgInfo = "查询成功,没有查询到记录！";
					efGrid1.Rows.Count = 1;
					return;
				}
				else
				{
					outInfo.GetBlockVal(efGrid1);
				}
			
			}
		}



		#region 查询
		private void FormIQMF17_EF_DO_F2(object sender, EF.EF_Args e)
		{
			// Blank input stops here, before any service call.
			if (efLabelText1.EFEnterText.Trim().Length == 0)
			{
				System.Windows.Forms.MessageBox.Show("请输入查询条件!格式如 200609", "提示信息");
				return;
			}
			query(efLabelText1.EFEnterText.Trim());
		}
		#endregion

		#region 新增

		private void FormIQMF17_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			// Appends a row, marks it chosen and prefills STAT_MON with the current month, built
			// the same way as getTime.
			efGrid1.Rows.Add();
			efGrid1[efGrid1.EFUserRows, "check_option"] = true;
			efGrid1.Enabled = true;
			string montemp;
			montemp = System.DateTime.Now.Month.ToString();
			if (montemp.Length == 1)
				montemp = '0' + montemp;
			string timetemp = System.DateTime.Now.Year.ToString() + montemp;
			efGrid1[efGrid1.EFUserRows, "STAT_MON"] = timetemp;
			efGrid1.Cols["STAT_MON"].AllowEditing = true;
			efGrid1.Cols["DEP_NAME"].AllowEditing = true;

		}

		private void FormIQMF17_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Removes the last row, which is the one the pre handler appended.
			efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
			efGrid1.Enabled = true;

		}

		private void FormIQMF17_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EIInfo inInfo = new EIInfo();
			inInfo.SetBlockVal(efGrid1);
			EIInfo outInfo;
			// Checks run in order: department name, then month length, and only then the insert
			// call.
			if (efGrid1.GetDataDisplay(efGrid1.EFUserRows, "DEP_NAME").Trim().Length == 0)
			{
				EFMsgInfo = "部门名称不能为空";
				ef_args.buttonStatusHold = true;
			}
			else if (inInfo.GetColVal(1, "STAT_MON").ToString().Length != 6)
			{
				EFMsgInfo = "统计月份应为6位！";
				ef_args.buttonStatusHold = true;
			}
			else
			{
				// sqlcode -1 is reported as a uniqueness violation; any other nonzero code gets a
				// generic failure message.
				outInfo = EITuxedo.CallService("iqmf17_ins", inInfo);
				if (outInfo.sys_info.sqlcode == 0)
				{
					// Refreshes by querying with the display text of column 2 of the current row.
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

		#endregion

		#region 修改

		private void FormIQMF17_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = true;
			// Update mode locks STAT_MON and DEP_NAME and leaves every other column editable.
			for (int i = 0; i < efGrid1.Cols.Count; i++)
			{
				if (efGrid1.Cols[i].Name == "STAT_MON" || efGrid1.Cols[i].Name == "DEP_NAME")
					efGrid1.Cols[i].AllowEditing = false;
				else
					efGrid1.Cols[i].AllowEditing = true;

			}
			efGrid1.Enabled = true;
		}


		private void FormIQMF17_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.Enabled = true;
			query(efGrid1.GetDataDisplay(efGrid1.Row, 2));

		}

		private void FormIQMF17_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo inInfo = new EIInfo();
			EFMsgInfo = "";
			if (efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}


			inInfo.SetBlockVal(efGrid1);
			// Every chosen row must carry the current month; the first mismatch aborts the whole
			// update before the service is called.
			for (int i = 1; i < efGrid1.Rows.Count; i++)
			{
				if (efGrid1[i, "check_option"].Equals(true))
				{
					if (!efGrid1[i, "STAT_MON"].ToString().Equals(getTime()))
					{
						System.Windows.Forms.MessageBox.Show("只能修改当月数据！");
						ef_args.buttonStatusHold = true;
						return;

					}
				}
			}
			EIInfo outInfo = EITuxedo.CallService("iqmf17_upd", inInfo);
			if (outInfo.sys_info.sqlcode == 0)
			{
				EFMsgInfo = "修改成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
			}
			else
			{
				EFMsgInfo = "修改失败！";
				EFMsgInfo = outInfo.sys_info.msg;
				ef_args.buttonStatusHold = true;
			}
		}

		#endregion

		#region 删除
		private void FormIQMF17_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = true;
			for (int i = 0; i < efGrid1.Cols.Count; i++)
			{
				// Delete mode leaves only the selection column editable.
				if (efGrid1.Cols[i].Caption == "选择")
					efGrid1.Cols[i].AllowEditing = true;
				else
					efGrid1.Cols[i].AllowEditing = false;
			}

		}

		private void FormIQMF17_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			for (int i = 0; i < efGrid1.Cols.Count; i++)
			{
				efGrid1.Cols[i].AllowEditing = true;

			}
			query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
			EFMsgInfo = " 你取消了删除！";
		}

		private void FormIQMF17_EF_DO_F5(object sender, EF.EF_Args e)
		{
			EFMsgInfo = "";
			if (efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
			EIInfo inInfo = new EIInfo();
			inInfo.SetBlockVal(efGrid1);
			EIInfo outInfo = EITuxedo.CallService("iqmf17_del", inInfo);
			if (outInfo.sys_info.sqlcode == 0)
			{
				EFMsgInfo = "删除成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
			}
			else
			{
				EFMsgInfo = "删除失败！";
				EFMsgInfo = outInfo.sys_info.msg;
			}
			// Re-enables editing on every column whether the delete succeeded or failed.
			for (int i = 0; i < efGrid1.Cols.Count; i++)
			{
				efGrid1.Cols[i].AllowEditing = true;
			}

		}
		#endregion
	}
}
