/*
 * Maintains records keyed by RMA_NO. The F-key handlers call the iqqu02_inq, iqqu02_ins,
 * iqqu02_upd and iqqu02_del services with the grid contents. Each PRE handler turns grid editing
 * on and each CANCEL handler turns it off. The DO handlers send data, report through EFMsgInfo
 * and, on success, re-run query() so the grid matches the stored rows. efGrid1_BeforeEdit decides
 * for each cell whether an edit may start, using ef_args.buttonNow and the UserData tags set in
 * the constructor.
 */
using System;
using System.Windows.Forms;
using EI;
using EF;
using C1.Win.C1FlexGrid;

namespace IQ
{
	/// <summary>
	/// FormIQQU02 的摘要说明。
	/// </summary>
	public partial class FormIQQU02 : EFForm
	{

		#region "构件生成器生成的代码"

		public FormIQQU02()
		{
			//该调用是 Windows 窗体设计器所必需的。
			InitializeComponent();

			//在 InitializeComponent() 调用之后添加任何初始化
			efGrid1.Rows.Count = 1;

			//初始化实例的属性
			this.Init_EFGrid1_UserData();
		}

		#region EFGrid1的属性初始化
		/// <summary>
		/// efGrid1_BeforeEdit reads these tags: in modify mode a column tagged 2 (RMA_NO) refuses
		/// edits, while check_option (tag 1) stays editable.
		/// </summary>
		private void Init_EFGrid1_UserData()
		{
			// checkbox_option
			efGrid1.Cols["check_option"].UserData = 1;
			// RMA_NO
			efGrid1.Cols["RMA_NO"].UserData = 2;
		}
		#endregion

		public void query()
		{
			//function : 执行查询操作
			//返回值typeValue : void

			EIInfo info = new EIInfo();
			// The query sends one column, RMA_NO, with row 1 holding the text typed in
			// efLabelText1; an empty text is sent unchanged.
			info.SetColName(1, "RMA_NO");

			info.SetColVal(1, 1, efLabelText1.EFEnterText);
			
			EIInfo rtn_info = EITuxedo.CallService("iqqu02_inq", info);

			// A nonzero sqlcode shows the service's message and cuts the grid back to its first
			// row, so earlier results disappear.
			if (rtn_info.sys_info.sqlcode != 0)
			{
				EFMsgInfo = rtn_info.sys_info.msg;
				this.efGrid1.Rows.Count = 1;
				return ;
			}
			// Block 0 carries the result rows; zero rows clears the grid the same way but reports
			// a successful search with nothing found.
			if (rtn_info.blk_info[0].Row == 0)
			{
				EFMsgInfo = "查询成功,没有查询到记录！";
				this.efGrid1.Rows.Count = 1;
				return ;
			}
		
			
			//设置Grid的类型及值
			rtn_info.GetBlockVal(this.efGrid1);		
		}

		private void FormIQQU02_EF_DO_F2(object sender, EF_Args e)
		{
			//function : 执行查询操作
			//返回值typeValue : void

			query();
		
		}
		/// <summary>
		/// Appends an empty row and marks the row at index EFUserRows as chosen; cancelling removes
		/// the last row again.
		/// </summary>
		private void FormIQQU02_EF_PRE_DO_F3(object sender, EF_Args e)
		{
			//function : 预执行新增操作
			//return : void

			//新增一空记录
			efGrid1.Rows.Add();
			
			//设置checkbox为选中状态
			efGrid1[efGrid1.EFUserRows, "check_option"] = true;
						
			//设置EFGrid可操作
			this.efGrid1.AllowEditing= true;
		}

		private void FormIQQU02_EF_CANCEL_DO_F3(object sender, EF_Args e)
		{
			//function : 取消所进行新增操作
			//返回值typeValue : void

			//remove记录
			efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
			
			//设置EFGrid不可操作
			this.efGrid1.AllowEditing = false;
		}
		
		private void FormIQQU02_EF_DO_F3(object sender, EF_Args e)
		{
			//function : 执行新增操作
			//返回值typeValue : void

			EIInfo info = new EIInfo();
			info.SetBlockVal(this.efGrid1);
			// The check reads the RMA_NO display text of row EFUserRows; a blank or all-space code
			// returns before the service call with buttonStatusHold true.
			if (efGrid1.GetDataDisplay(efGrid1.EFUserRows,"RMA_NO").Trim().Length==0)
			{
				EFMsgInfo = "质量异议统计项目代码不能为空";
				ef_args.buttonStatusHold = true;
				return;
			}
			EIInfo rtn_info = EITuxedo.CallService("iqqu02_ins", info);
			// sqlcode -1 is reported as a uniqueness violation and any other nonzero code as a
			// plain failure; both return with buttonStatusHold true and editing still on.
			if (rtn_info.sys_info.sqlcode == 0)
			{
				//必须进行查询，不然再次保存时会把原来的保存项重新插入一遍
				query();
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
			//设置EFGrid不可操作
			this.efGrid1.AllowEditing = false;
		}

		private void FormIQQU02_EF_PRE_DO_F4(object sender, EF_Args e)
		{
			//function : 预执行修改操作
			//返回值typeValue : void

			//设置EFGrid可操作
			this.efGrid1.AllowEditing = true;
		}

		private void FormIQQU02_EF_CANCEL_DO_F4(object sender, EF_Args e)
		{
			//function : 预执行取消修改操作
			//返回值typeValue : void
			//设置EFGrid不可操作
			this.efGrid1.AllowEditing = false;
			//重新显示修改记录
			query();
		}

		private void FormIQQU02_EF_DO_F4(object sender, EF_Args e)
		{
			//function : 执行修改操作
			//返回值typeValue : void

			EIInfo info = new EIInfo();
			EFMsgInfo = "";

			// Update needs at least one chosen row; with EFChoiceCount 0 the service is not
			// called.
			if (efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}

			info.SetBlockVal(efGrid1);

			EIInfo rtn_info = EITuxedo.CallService("iqqu02_upd", info);

			// Success reloads the grid from the service; on failure the service message replaces
			// the generic text and editing stays on.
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
				return;
			}
						
			//设置EFGrid不可以操作
			this.efGrid1.AllowEditing = false;
		}

		private void FormIQQU02_EF_PRE_DO_F5(object sender, EF_Args e)
		{
			//function : 预执行删除操作
			//返回值typeValue : void

			//设置EFGrid可操作
			this.efGrid1.AllowEditing = true;
		}

		private void FormIQQU02_EF_CANCEL_DO_F5(object sender, EF_Args e)
		{
			//function : 取消删除操作
			//返回值typeValue : void

			//设置EFGrid不可操作
			this.efGrid1.AllowEditing = false;

			// Reloads the stored rows, then sets the cancel notice, which replaces any message
			// query() set for an error or empty result.
			query();
			EFMsgInfo = " 你取消了删除！";
			
		}

		private void FormIQQU02_EF_DO_F5(object sender, EF_Args e)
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
			EIInfo rtn_info = EITuxedo.CallService("iqqu02_del", info);

			// Editing is turned off whatever the outcome; only success reloads the grid.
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
			
			//设置EFGrid不可操作
			this.efGrid1.AllowEditing = false;
		}

		#endregion

		/// <summary>
		/// Runs before each cell edit, and e.Cancel true blocks it. Mode 1 (query) blocks every
		/// cell, 2 (add) allows every cell, 3 (modify) blocks columns whose UserData is 2, and 4
		/// (delete) allows only check_option.
		/// </summary>
		private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			/*****************************************************
			ef_args.buttonNow :
			F2-查询 -- 1
			F3-预增 -- 2
			F4-预修 -- 3
			F5-预删 -- 4
			 ******************************************************/
			switch(ef_args.buttonNow)
			{
					// F2-查询
				case 1:
					e.Cancel = true;//所有列都不可编辑
					break;
					
					//F3-预增
				case 2:
					e.Cancel = false;//所有列都可编辑
					break;
				
                    //F4-预修
				case 3:
					// 处理用户无权修改的字段
					if (Convert.ToInt32(efGrid1.Cols[e.Col].UserData) != 2)
					{
						e.Cancel = false;
					}
					else
					{
						e.Cancel = true;
						EFMsgInfo = "此列不允许修改!";
					}
					break;

					//F5-预删
				case 4:
					if (efGrid1.Cols[e.Col].Name=="check_option")
					{
						e.Cancel = false;
					}
					else
					{
						e.Cancel = true;
					}
					break;

				// Any other mode blocks the edit; a buttonNow outside 0 to 11 is first reset to 1,
				// the query mode.
				default:
					// 按正常方式执行
					if(!(ef_args.buttonNow >= 0 && ef_args.buttonNow <= 11))
						ef_args.buttonNow = 1;

					e.Cancel = true;
					break;
			}
		}
		
		
	}
}
