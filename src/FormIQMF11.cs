/*
 * Maintains monthly records through a Windows form: a month text box and a grid with query, insert
 * (F3), modify (F4) and delete (F5) actions. Each action packs grid rows into an EIInfo with
 * SetBlockVal and calls an iqmf11_* service through EITuxedo.CallService. A nonzero sqlcode counts
 * as failure. After a successful write, the grid is reloaded through query. The pre-handlers
 * decide which grid columns may be edited, and the cancel and do handlers reload the grid or
 * reopen the columns afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using EF;
using EI;

namespace IQ
{
	public class FormIQMF11 : EFForm
	{
		private EFGrid efGrid1;
		private EFGroupBox efGroupBox1;
		private EFGroupBox efGroupBox2;
		private EFLabelText efLabelText1;


		private System.ComponentModel.IContainer components = null;

		#region 构造函数

		public FormIQMF11()
		{
			InitializeComponent();			
			
			// The designer creates two rows; cutting the count to 1 leaves only the header row
			// until a query fills the grid.
			efGrid1.Rows.Count = 1;
			// Overrides the designer's 32767 with 6, which matches the six-character month the
			// insert check requires.
			efLabelText1.EFLen = 6;
		}

		#endregion

		#region 窗体释放
		protected override void Dispose( bool disposing )
		{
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

		#region 产生当月年月
		/// <summary>
		/// Builds a six-character year-month string from the clock, padding single-digit months:
		/// month 7 becomes "07", appended to the four-digit year. The F4 handler compares checked
		/// rows against this value.
		/// </summary>
		public string getTime()
		{
			string Month;
			string Year = System.DateTime.Now.Year.ToString();
			Month = System.DateTime.Now.Month.ToString();
			
			if (Month.Length==1)
				Month='0' + Month;
				return Year + Month;
			
		}
		#endregion

		#region 定义查询函数
		/// <summary>
		/// Sends the month as column STAT_MON of row 1 to iqmf11_inq. On a service error or an
		/// empty result, the grid is cut back to its header row so stale data is not shown;
		/// otherwise the result block fills the grid.
		/// </summary>
		public void query(string queryString)
		{
			EIInfo inInfo = new EIInfo();

			inInfo.SetColName
				(1,"STAT_MON");
			inInfo.SetColVal
				(1,1,queryString);

			EIInfo outInfo = EITuxedo.CallService("iqmf11_inq",inInfo);
			
			if(outInfo.sys_info.sqlcode !=0)
			{
				this.EFMsgInfo = outInfo.sys_info.msg;
				efGrid1.Rows.Count = 1;
				return;
			}

			if(outInfo.blk_info[0].Row==0)
			{
				this.EFMsgInfo = "查询成功,没有查询到记录！";
				efGrid1.Rows.Count = 1;
				return;
			}

			outInfo.GetBlockVal(efGrid1);
		}
		#endregion

		#region 内部函数

		#region 查询按钮事件响应函数
		private void FormIQMF11_EF_DO_F2(object sender, EF_Args e)
		{
			// The month is trimmed, so input that is only blanks counts as empty and no service
			// call is made.
			if(efLabelText1.EFEnterText.Trim().Length==0)
			{
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");	
				return;
			}
			
			query(efLabelText1.EFEnterText.Trim());


		}
		#endregion

		#region 新增按钮响应事件

		#region 插入空行，设置相关按钮的输入权限
		private void FormIQMF11_EF_PRE_DO_F3(object sender, EF_Args e)
		{
			efGrid1.Rows.Add();

			// EFUserRows is used as the index of the newly added row, which is marked as chosen
			// and prefilled below.
			efGrid1[efGrid1.EFUserRows,"check_option"] = true;

			efGrid1.Enabled = true;
			//默认时间

			string Month = System.DateTime.Now.Month.ToString();

			if(Month.Length==1)
				Month ='0' + Month;

			
			efGrid1[efGrid1.EFUserRows , "STAT_MON"]= System.DateTime.Now.Year.ToString() + Month;


			// The key columns are opened here only for entry of a new row; the F4 pre-handler
			// locks them again.
			efGrid1.Cols["STAT_MON"].AllowEditing =true;

			efGrid1.Cols["DEP_NAME"].AllowEditing =true;


		}
		#endregion

		#region 取消新增
		private void FormIQMF11_EF_CANCEL_DO_F3(object sender, EF_Args e)
		{

			
			efGrid1.Rows.Remove(efGrid1.Rows.Count-1);

			efGrid1.Enabled = true;

		}
		#endregion

		#region 执行操作
		private void FormIQMF11_EF_DO_F3(object sender, EF_Args e)
		{
			
			EIInfo inInfo = new EIInfo ();


			if(efGrid1.GetDataDisplay(efGrid1.EFUserRows,"DEP_NAME").Trim().Length==0)
			{
				this.EFMsgInfo = "部门名称不能为空";
				ef_args.buttonStatusHold =true;
				return;
			}
			inInfo.SetBlockVal(efGrid1);

			// Only row 1 of the packed block is checked for a six-character month.
			if(inInfo.GetColVal(1,"STAT_MON").ToString().Length !=6)
			{
				this.EFMsgInfo = "统计月份应为6位！";
				ef_args.buttonStatusHold =true;
				return;
			}

			EIInfo outInfo =EITuxedo.CallService("iqmf11_ins",inInfo);

			if(outInfo.sys_info.sqlcode !=0 )
			{
				// A sqlcode of -1 is reported as a uniqueness violation; any other nonzero code
				// gets the general failure text.
				if(outInfo.sys_info.sqlcode == -1)
				{
					this.EFMsgInfo = "新增失败！违反唯一性原则！";
					ef_args.buttonStatusHold = true;
				}
				else
				{
					this.EFMsgInfo = "新增失败！";
					ef_args.buttonStatusHold = true;
				}
				return;
			}
			// Reloads using the display text in column 2 of the current grid row.
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			this.EFMsgInfo = "新增成功！";
			ef_args.buttonStatusHold = false;
			efGrid1.Enabled = true;
		}
		#endregion

		#endregion

		#region 修改按钮事件响应函数

		#region 可修改非主键列
		private void FormIQMF11_EF_PRE_DO_F4(object sender, EF_Args e)
		{
			efGrid1.AllowEditing =true;
			for(int i = 0; i < efGrid1.Cols.Count; i++)
			{
				// The two key columns are locked so that an update cannot change which record a
				// row identifies.
				if(efGrid1.Cols[i].Name == "STAT_MON" || efGrid1.Cols[i].Name == "DEP_NAME")
					efGrid1.Cols[i].AllowEditing =false;
				else
					efGrid1.Cols[i].AllowEditing =true;
			}
			efGrid1.Enabled = true;
		}
		#endregion

		#region 取消修改并刷新

		private void FormIQMF11_EF_CANCEL_DO_F4(object sender, EF_Args e)
		{
			
			efGrid1.Enabled = true;
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
		}
		#endregion

		#region 执行修改操作
		private void FormIQMF11_EF_DO_F4(object sender, EF_Args e)
		{
			EIInfo inInfo = new EIInfo ();
			
			this.EFMsgInfo = "";
			if(efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold =true;
				return;
			}

			inInfo.SetBlockVal(efGrid1);

			// Starts at 1 to skip the header row. A single checked row outside the current month
			// cancels the whole update before the service is called.
			for(int i=1;i<efGrid1.Rows.Count;i++)
			{
				if(efGrid1[i,"check_option"].Equals(true))
				{
					if(!efGrid1[i,"STAT_MON"].ToString().Equals(getTime()))
					{
						MessageBox.Show("只能修改当月数据！");
						ef_args.buttonStatusHold =true;
						return;
					}
				}
			
			}

			EIInfo outInfo= EITuxedo.CallService("iqmf11_upd",inInfo);

			if(outInfo.sys_info.sqlcode==0)
			{
				this.EFMsgInfo = "修改成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				
			}
			else
			{
				this.EFMsgInfo = "修改失败！";
				// This overwrites the failure text set just above, so the server's message is what
				// is shown.
				this.EFMsgInfo = outInfo.sys_info.msg;
				ef_args.buttonStatusHold = true;
				
			}
		}
		#endregion

		#endregion

		#region 删除按钮事件响应函数

		#region 选择要删除的行设置组件为可编辑
		private void FormIQMF11_EF_PRE_DO_F5(object sender, EF_Args e)
		{
			efGrid1.AllowEditing =true;

			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				// Columns are matched by caption, not by name, so only the selection column stays
				// editable while rows are chosen for deletion.
				if(efGrid1.Cols[i].Caption == "选择")
					efGrid1.Cols[i].AllowEditing = true;
				else
					efGrid1.Cols[i].AllowEditing = false;
			}
		}
		#endregion

		#region 取消删除，并刷新一遍
		private void FormIQMF11_EF_CANCEL_DO_F5(object sender, EF_Args e)
		{
			for(int i=0 ; i < efGrid1.Cols.Count;i++)
			{
				efGrid1.Cols[i].AllowEditing =true;
			}
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			this.EFMsgInfo  = " 你取消了删除！";
		}
		#endregion

		#region 执行删除操作
		private void FormIQMF11_EF_DO_F5(object sender, EF_Args e)
		{
			this.EFMsgInfo = "";

			if(efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold =true;
				return;
			}
			EIInfo inInfo =new EIInfo ();

			inInfo.SetBlockVal(efGrid1);

			EIInfo outInfo = EITuxedo.CallService("iqmf11_del",inInfo);

			if(outInfo.sys_info.sqlcode == 0)
			{
				this.EFMsgInfo = "删除成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			}
			else
			{
				this.EFMsgInfo = "删除失败！";
				this.EFMsgInfo = outInfo.sys_info.msg;
			}
			
			// Runs whether or not the delete succeeded, undoing the lock set by the F5
			// pre-handler.
			for(int i=0; i < efGrid1.Cols.Count;i++)
			{
				efGrid1.Cols[i].AllowEditing=true;
			}
		}
		#endregion
		#endregion

		#endregion

		#region 代码
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF11));
			this.efGrid1 = new EF.EFGrid(this.components);
			this.efGroupBox1 = new EF.EFGroupBox(this.components);
			this.efGroupBox2 = new EF.EFGroupBox(this.components);
			this.efLabelText1 = new EF.EFLabelText();
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).BeginInit();
			this.efGroupBox1.SuspendLayout();
			this.efGroupBox2.SuspendLayout();
			this.SuspendLayout();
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
			this.efGrid1.EFCols = 7;
			this.efGrid1.EFRows = 2;
			this.efGrid1.EFUserCols = 6;
			this.efGrid1.EFUserRows = 1;
			this.efGrid1.Location = new System.Drawing.Point(0, 25);
			this.efGrid1.Name = "efGrid1";
			this.efGrid1.Rows.Count = 2;
			this.efGrid1.Rows.DefaultSize = 18;
			this.efGrid1.ShowCursor = true;
			this.efGrid1.Size = new System.Drawing.Size(959, 443);
			this.efGrid1.TabIndex = 6;
			// 
			// efGroupBox1
			// 
			this.efGroupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.efGroupBox1.Controls.Add(this.efGrid1);
			this.efGroupBox1.Location = new System.Drawing.Point(28, 145);
			this.efGroupBox1.Name = "efGroupBox1";
			this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
			this.efGroupBox1.TabIndex = 7;
			this.efGroupBox1.Text = "多记录区　　　　　　　　　　　　　　　（计量单位：吨）";
			// 
			// efGroupBox2
			// 
			this.efGroupBox2.BackColor = System.Drawing.SystemColors.Control;
			this.efGroupBox2.Controls.Add(this.efLabelText1);
			this.efGroupBox2.Location = new System.Drawing.Point(28, 56);
			this.efGroupBox2.Name = "efGroupBox2";
			this.efGroupBox2.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox2.Size = new System.Drawing.Size(964, 83);
			this.efGroupBox2.TabIndex = 8;
			this.efGroupBox2.Text = "查询条件区";
			// 
			// efLabelText1
			// 
			this.efLabelText1.BackColor = System.Drawing.Color.Transparent;
			this.efLabelText1.EFArrange = EF.ArrangeMode.Vertical;
			this.efLabelText1.EFCname = "统计月份";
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
			// FormIQMF11
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox2);
			this.Controls.Add(this.efGroupBox1);
			this.Name = "FormIQMF11";
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF11_EF_CANCEL_DO_F3);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF11_EF_CANCEL_DO_F4);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF11_EF_CANCEL_DO_F5);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF11_EF_DO_F2);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF11_EF_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF11_EF_DO_F4);
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF11_EF_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF11_EF_PRE_DO_F3);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF11_EF_PRE_DO_F4);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF11_EF_PRE_DO_F5);
			this.Controls.SetChildIndex(this.efGroupBox1, 0);
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.efGroupBox1.ResumeLayout(false);
			this.efGroupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#endregion
	}
}
