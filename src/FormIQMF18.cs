/*
 * Maintains monthly records keyed by statistics month and stock yard code in a grid, calling the
 * backend services iqmf18_inq, iqmf18_ins, iqmf18_upd and iqmf18_del through EITuxedo. The button
 * bar drives insert, update and delete in up to three steps: a PRE handler prepares the grid, a DO
 * handler validates input and calls the service, and a CANCEL handler undoes the preparation. F2
 * queries, F3 inserts, F4 updates and F5 deletes, and each successful change re-runs query so the
 * grid shows what the service returns. A cell button opens a popup whose picks come back through
 * static EF_Args parameters.
 */
namespace IQ
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using C1.Win.C1FlexGrid;
	using EF;
	using EI;

	public class FormIQMF18 : EF.EFForm
	{
		private EF.EFGrid efGrid1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		private System.ComponentModel.IContainer components = null;

		public FormIQMF18()
		{

			InitializeComponent();

			// Runs after InitializeComponent, so it overrides the designer values: the grid keeps
			// only its first row and the month input is limited to 6 characters instead of 32767.
			this.efGrid1.Rows.Count = 1;
			this.efLabelText1.EFLen = 6;
		}
	
		/// <summary>
		/// Created once with the form and reused for every cell-button click.
		/// </summary>
		public FormIQMF18_pop pop=new FormIQMF18_pop();
 
 

		 /// <summary>
		 /// Sends the month as column stat_mon of row 1. A nonzero sqlcode shows the service
		 /// message and clears the grid, an empty first block shows a no-record message, and
		 /// otherwise the returned block fills the grid.
		 /// </summary>
		 public void query(string queryString)
		{
			EIInfo ei = new EIInfo();
			ei.SetColName(1,"stat_mon");
			ei.SetColVal(1,1, queryString);

			EIInfo ei_out_vals = EITuxedo.CallService("iqmf18_inq", ei);

			if (ei_out_vals.sys_info.sqlcode != 0)
			{
				EFMsgInfo = ei_out_vals.sys_info.msg;

				efGrid1.Rows.Count=1;
			}
			else
			{
				if (ei_out_vals.blk_info[0].Row == 0)
				{
					EFMsgInfo = "查询成功,没有查询到记录！";

					efGrid1.Rows.Count=1;
				}
				else
					ei_out_vals.GetBlockVal(this.efGrid1);
			}

		}
 
 
 

		/// <summary>
		/// The month text is trimmed both for the empty check and for the query itself.
		/// </summary>
		private void FormIQMF18_EF_DO_F2(object sender, EF.EF_Args e)
		{
			if(this.efLabelText1.EFEnterText.Trim().Length==0)
			{
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
			}
			else
			query(this.efLabelText1.EFEnterText.Trim());
		}

 
 
 
		/// <summary>
		/// Appends a row at EFUserRows, ticks its check_option, and unlocks the two key columns
		/// that the F4 PRE handler locks.
		/// </summary>
		private void FormIQMF18_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{

			this.efGrid1.Rows.Add();

			this.efGrid1[this.efGrid1.EFUserRows,"check_option"]=true;
			this.efGrid1.Enabled=true;


			// A single-digit month such as 7 is padded to 07, so year plus month comes to six
			// characters and passes the length check in the F3 DO handler.
			string month=System.DateTime.Now.Month.ToString();
			if(month.Length==1)
				month='0'+month;
			string sysDate=System.DateTime.Now.Year.ToString()+month;

			this.efGrid1[this.efGrid1.EFUserRows,"stat_mon"] = sysDate;


			this.efGrid1.Cols["stat_mon"].AllowEditing=true;
			this.efGrid1.Cols["stock_yard_code"].AllowEditing=true;
		}

		private void FormIQMF18_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Drops the last row, which is the one the PRE handler appended.
			this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count-1);//取消刚添加的记录

			this.efGrid1.Enabled=true; 
		}

		/// <summary>
		/// Each failed check sets buttonStatusHold so the form stays in insert mode for correction;
		/// sqlcode -1 is reported as a uniqueness violation.
		/// </summary>
		private void FormIQMF18_EF_DO_F3(object sender, EF.EF_Args e)
		{

			EIInfo ei = new EIInfo();
			ei.SetBlockVal(this.efGrid1);

			if(this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows,"stock_yard_code").Trim().Length==0)
			{
				EFMsgInfo="仓库编号不能为空";
				e.buttonStatusHold=true;//不允许退出前一状态
				return;
			}


			if(ei.GetColVal(1,"stat_mon").ToString().Length!=6)
			{
				EFMsgInfo="统计月份应为6位！";
				e.buttonStatusHold=true;//不允许退出前一状态
				return;
			}


			//执行新增操作
			EIInfo ei_out_vals = EITuxedo.CallService("iqmf18_ins", ei);
				
			if(ei_out_vals.sys_info.sqlcode == 0)
			{
					
				// Re-queries using the display text of column index 2 in the current row as the
				// month.
				query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
					
				EFMsgInfo = "新增成功！";
			}
			else if(ei_out_vals.sys_info.sqlcode ==-1)
			{
				EFMsgInfo = "新增失败！违反唯一性原则！";
				e.buttonStatusHold=true;//不允许退出前一状态
				return;
			}

			else		
			{
				EFMsgInfo = "新增失败！";
				e.buttonStatusHold=true;//不允许退出前一状态
				return;
			}
	
			//恢复状态
			e.buttonStatusHold=false;
			this.efGrid1.Enabled=true; 
		}

 
 
 

		

		/// <summary>
		/// The key columns stat_mon and stock_yard_code stay locked; all other columns become
		/// editable.
		/// </summary>
		private void FormIQMF18_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing =true;

			//在修改时点修改按钮，不允许修改主键
			for (int i = 0; i < efGrid1.Cols.Count; i++)
			{
				if(this.efGrid1.Cols[i].Name=="stat_mon"||this.efGrid1.Cols[i].Name=="stock_yard_code")
					this.efGrid1.Cols[i].AllowEditing = false;
				else
					this.efGrid1.Cols[i].AllowEditing = true;
			}

			this.efGrid1.Enabled=true;
		}

		private void FormIQMF18_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{		
			this.efGrid1.Enabled=true;

			// Re-querying replaces any unsaved edits made in the grid.
			query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));

		}

		/// <summary>
		/// Requires at least one chosen row before the grid block is sent to the update service.
		/// </summary>
		private void FormIQMF18_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo ei = new EIInfo();

			EFMsgInfo = "";

			if(this.efGrid1.EFChoiceCount==0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				e.buttonStatusHold=true;
				return;
			}

			
				
			ei.SetBlockVal(this.efGrid1);
	
			//修改操作
			EIInfo ei_out_val = EITuxedo.CallService("iqmf18_upd", ei);
			if(ei_out_val.sys_info.sqlcode == 0)
			{
				EFMsgInfo = "修改成功！";

				//重新查询，读出数据库的最新数据
				query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			}
			else
			{
				EFMsgInfo = "修改失败！";
				EFMsgInfo = ei_out_val.sys_info.msg;
				e.buttonStatusHold = true;
			}
		}
 
 
 
		/// <summary>
		/// Only the column captioned 选择 stays editable, so rows can be picked but their values
		/// cannot be changed.
		/// </summary>
		private void FormIQMF18_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			//删除操作
			this.efGrid1.AllowEditing = true;
			for (int i = 0; i < this.efGrid1.Cols.Count; i++)
			{
				if (this.efGrid1.Cols[i].Caption == "选择")
					this.efGrid1.Cols[i].AllowEditing = true;
				else
					this.efGrid1.Cols[i].AllowEditing = false;
			}
		}

		private void FormIQMF18_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			for (int i = 0; i < this.efGrid1.Cols.Count; i++)
			{
				this.efGrid1.Cols[i].AllowEditing = true;
			}

			query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));

			EFMsgInfo = " 你取消了删除！";
		}

		/// <summary>
		/// On failure the service message is shown, but unlike F3 and F4 the button state is not
		/// held; in either outcome every column is made editable again.
		/// </summary>
		private void FormIQMF18_EF_DO_F5(object sender, EF.EF_Args e)
		{
			EFMsgInfo = "";

			if(this.efGrid1.EFChoiceCount==0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				e.buttonStatusHold=true;
				return;
			}

			EIInfo ei = new EIInfo();
			ei.SetBlockVal(this.efGrid1);

			//执行删除操作
			EIInfo ei_out_val = EITuxedo.CallService("iqmf18_del", ei);
			if(ei_out_val.sys_info.sqlcode == 0)
			{
				EFMsgInfo = "删除成功！";
				query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			}
			else
			{
				EFMsgInfo = "删除失败！";
				EFMsgInfo = ei_out_val.sys_info.msg;
			}

			//恢复状态
			for (int i = 0; i < this.efGrid1.Cols.Count; i++)
			{
				this.efGrid1.Cols[i].AllowEditing = true;
			}
	
		}
 
		/// <summary>
		/// Copies the six values the popup leaves in common_parameter_1 to 6 into the clicked row,
		/// then clears them so the next click starts empty.
		/// </summary>
		private void efGrid1_CellButtonClick(object sender, RowColEventArgs e)
		{
			pop.ShowDialog(this);//不加this;pop会缩小到最左角.

			efGrid1[e.Row,"stock_no"]=EF_Args.common_parameter_1;
			efGrid1[e.Row,"heat_no"]=EF_Args.common_parameter_2;
			efGrid1[e.Row,"sg_sign"]=EF_Args.common_parameter_3;
			efGrid1[e.Row,"sg_std"]=EF_Args.common_parameter_4;
			efGrid1[e.Row,"mat_thick"]=EF_Args.common_parameter_5;
			efGrid1[e.Row,"mat_width"]=EF_Args.common_parameter_6;

			EF_Args.common_parameter_1="";
			EF_Args.common_parameter_2="";
			EF_Args.common_parameter_3="";
			EF_Args.common_parameter_4="";
			EF_Args.common_parameter_5="";
			EF_Args.common_parameter_6="";
		}
	



		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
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


		/// <summary>
		/// The column layout of efGrid1 is loaded from the resource file, and the button-bar events
		/// are wired to their handlers at the end.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF18));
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
			this.efGrid1.EFCols = 12;
			this.efGrid1.EFRows = 2;
			this.efGrid1.EFUserCols = 11;
			this.efGrid1.EFUserRows = 1;
			this.efGrid1.Location = new System.Drawing.Point(0, 25);
			this.efGrid1.Name = "efGrid1";
			this.efGrid1.Rows.Count = 2;
			this.efGrid1.Rows.DefaultSize = 18;
			this.efGrid1.ShowCursor = true;
			this.efGrid1.Size = new System.Drawing.Size(959, 443);
			this.efGrid1.TabIndex = 6;

			this.efGrid1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_CellButtonClick);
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
			this.efGroupBox1.Text = "多记录区";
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
			// FormIQMF18
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox2);
			this.Controls.Add(this.efGroupBox1);
			this.Name = "FormIQMF18";

			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF18_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF18_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF18_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF18_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF18_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF18_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF18_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF18_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF18_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF18_EF_DO_F2);

			this.Controls.SetChildIndex(this.efGroupBox1, 0);
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.efGroupBox1.ResumeLayout(false);
			this.efGroupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
} 
