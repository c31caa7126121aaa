/*
 * Maintains FNUC_CODE records. The F-key handlers send the grid block to the iqsa03_inq,
 * iqsa03_ins, iqsa03_upd and iqsa03_del services and report results through EFMsgInfo. Editability
 * is set on each column rather than by a BeforeEdit handler: pre-add opens FNUC_CODE, modify locks
 * it while opening the rest, and delete opens only the column captioned 选择. Successful update and
 * delete reload the grid through query().
 */
using System;
using System.Windows.Forms;
using EI;
using EF;
using C1.Win.C1FlexGrid;

namespace IQ
{
	/// <summary>
	/// FormIQSA03 的摘要说明。
	/// </summary>
	public partial class FormIQSA03 : EFForm
	{

		#region "构件生成器生成的代码"

		public FormIQSA03()
		{
			//该调用是 Windows 窗体设计器所必需的。
			InitializeComponent();

			//在 InitializeComponent() 调用之后添加任何初始化
			efGrid1.Rows.Count = 1;
		}

		public void query()
		{
			//function : 执行查询操作
			//返回值typeValue : void

			EIInfo info = new EIInfo();
			// Filters by FNUC_CODE, with the typed text in row 1; an empty text is sent unchanged.
			info.SetColName(1, "FNUC_CODE");
			info.SetColVal(1, 1, efLabelText1.EFEnterText);
		
			EIInfo rtn_info = EITuxedo.CallService("iqsa03_inq", info);

			// A failed call shows the service message and an empty block 0 reports success with no
			// rows; both cut the grid back to its first row.
			if (rtn_info.sys_info.sqlcode != 0)
			{
				EFMsgInfo = rtn_info.sys_info.msg;
				this.efGrid1.Rows.Count = 1;
				return ;
			}
			if (rtn_info.blk_info[0].Row == 0)
			{
				EFMsgInfo = "查询成功,没有查询到记录！";
				this.efGrid1.Rows.Count = 1;
				return ;
			}
		
			
			//设置Grid的类型及值
			rtn_info.GetBlockVal(this.efGrid1);
			
			// Widens the columns to fit the loaded values; this is not reached on failure or an
			// empty result.
			this.efGrid1.AutoSizeCols();			
		}

		private void FormIQSA03_EF_DO_F2(object sender, EF_Args e)
		{
			//function : 执行查询操作
			//返回值typeValue : void

			query();
		
		}
		private void FormIQSA03_EF_PRE_DO_F3(object sender, EF_Args e)
		{
			//function : 预执行新增操作
			//return : void

			//新增一空记录
			efGrid1.Rows.Add();

			//设置checkbox为选中状态
			efGrid1[efGrid1.EFUserRows, "check_option"] = true;
			// Reopens FNUC_CODE, which modify mode leaves locked, so a new code can be typed.
			efGrid1.Cols["FNUC_CODE"].AllowEditing = true;
			
			//设置EFGrid可操作
			this.efGrid1.Enabled = true;
		}

		private void FormIQSA03_EF_CANCEL_DO_F3(object sender, EF_Args e)
		{
			//function : 取消所进行新增操作
			//返回值typeValue : void

			//remove记录
			efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
			
			//设置EFGrid可操作
			this.efGrid1.Enabled = true;
		}

		private void FormIQSA03_EF_DO_F3(object sender, EF_Args e)
		{
			//function : 执行新增操作
			//返回值typeValue : void
			EIInfo info = new EIInfo();

			info.SetBlockVal(this.efGrid1);

			// A blank or all-space FNUC_CODE in row EFUserRows is rejected before the service
			// call.
			if (efGrid1.GetDataDisplay(efGrid1.EFUserRows, "FNUC_CODE").Trim().Length == 0)
			{
				EFMsgInfo = "对应代码不能为空";
				ef_args.buttonStatusHold = true;
				return;
			}
			EIInfo rtn_info = EITuxedo.CallService("iqsa03_ins", info);
			// Unlike update and delete, a successful insert does not reload the grid. sqlcode -1
			// reports a uniqueness violation and other codes a plain failure, and both set
			// buttonStatusHold true.
			if (rtn_info.sys_info.sqlcode == 0)
			{
				EFMsgInfo = "新增成功！";
			}
			else
				if (rtn_info.sys_info.sqlcode == -1)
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
			//设置EFGrid可操作
			this.efGrid1.Enabled = true;

		}

		private void FormIQSA03_EF_PRE_DO_F4(object sender, EF_Args e)
		{
			//function : 预执行修改操作
			//返回值typeValue : void
			//设置EFGrid可操作
			this.efGrid1.AllowEditing = true;

			//设置GRID的单元格修改性
			for (int i = 0; i < efGrid1.Cols.Count; i++)
			{
				// FNUC_CODE is locked during modify, so an update keeps the existing code; every
				// other column is opened.
				if (efGrid1.Cols[i].Name == "FNUC_CODE")
					efGrid1.Cols[i].AllowEditing = false;
				else
					efGrid1.Cols[i].AllowEditing = true;
			}
			this.efGrid1.Enabled = true;

		}

		private void FormIQSA03_EF_CANCEL_DO_F4(object sender, EF_Args e)
		{
			//function : 预执行取消修改操作
			//返回值typeValue : void
			//设置EFGrid可操作
			this.efGrid1.Enabled = true;
			//重新显示修改记录
			query();
		}

		private void FormIQSA03_EF_DO_F4(object sender, EF_Args e)
		{
			//function : 执行修改操作
			//返回值typeValue : void

			EIInfo info = new EIInfo();
			EFMsgInfo = "";

			// At least one chosen row is needed; otherwise nothing is sent.
			if (efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}

			info.SetBlockVal(efGrid1);

			EIInfo rtn_info = EITuxedo.CallService("iqsa03_upd", info);

			// Success reloads the grid from the service; failure shows the service message and
			// sets buttonStatusHold true.
			if (rtn_info.sys_info.sqlcode == 0)
			{
				EFMsgInfo = "修改成功！";				
				query();				
			}
			else
			{
				EFMsgInfo = "修改失败！";
				EFMsgInfo = rtn_info.sys_info.msg;
				ef_args.buttonStatusHold = true;
			}
		}

		/// <summary>
		/// Only the column captioned 选择 becomes editable, matched by caption rather than by name,
		/// so during delete the user can only tick rows.
		/// </summary>
		private void FormIQSA03_EF_PRE_DO_F5(object sender, EF_Args e)
		{
			//function : 预执行删除操作
			//返回值typeValue : void

			//设置EFGrid可操作
			this.efGrid1.AllowEditing = true;

			//设置选择列可编辑,其他列不可编辑			
			for (int i = 0; i < efGrid1.Cols.Count; i++)
				if (efGrid1.Cols[i].Caption == "选择")
					efGrid1.Cols[i].AllowEditing = true;
				else
					efGrid1.Cols[i].AllowEditing = false;
			
		}

		/// <summary>
		/// Reopens every column, FNUC_CODE included, after delete mode locked them; the grid is not
		/// reloaded.
		/// </summary>
		private void FormIQSA03_EF_CANCEL_DO_F5(object sender, EF_Args e)
		{
			//function : 取消删除操作
			//返回值typeValue : void

			//取消选择列不可编辑,其他列可编辑
			for (int i = 0; i < efGrid1.Cols.Count; i++)
				efGrid1.Cols[i].AllowEditing = true;
				
			EFMsgInfo = " 你取消了删除！";
			
		}

		private void FormIQSA03_EF_DO_F5(object sender, EF_Args e)
		{
			/**
			 *function： 按选中的数据进行删除
			 *return ： void
			 *throws ： none
			 */

			//清空错误信息
			EFMsgInfo = "";

			if (efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}

			EIInfo info = new EIInfo();
			//设置查询时传入的block项的值
			info.SetBlockVal(efGrid1);			
			EIInfo rtn_info = EITuxedo.CallService("iqsa03_del", info);

			// Both outcomes end by reopening every column; only success reloads the grid.
			if (rtn_info.sys_info.sqlcode == 0)
			{
				EFMsgInfo = "删除成功！";
				query();				
			}
			else
			{
				EFMsgInfo = "删除失败！";
				EFMsgInfo = rtn_info.sys_info.msg;				
			}
			
			//取消选择列不可编辑，其他列可编辑
			for (int i = 0; i < efGrid1.Cols.Count; i++)
				efGrid1.Cols[i].AllowEditing = true;					
		}

		#endregion
	}
}
