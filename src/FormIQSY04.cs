/*
 * Shows and maintains records keyed by a six-character statistics month in one grid, calling the
 * remote services iqsy04_inq, iqsy04_ins, iqsy04_upd and iqsy04_del through EITuxedo. The form's
 * F2–F5 events drive it: F2 queries, and F3, F4 and F5 each have a PRE handler that sets up
 * editable columns, a DO handler that validates and calls the service, and a CANCEL handler that
 * undoes the setup. After a successful change, the DO handler passes column 2 of the grid's
 * current row back to query to refresh the grid.
 */
namespace IQ
{
	using System;
	using System.Windows.Forms;
	using EF;
	using EI;

	/// <summary>
	/// FormIQSY04 的摘要说明。
	/// </summary>
	public class FormIQSY04:EFForm
	{
		EFGroupBox efGroupBox2;
		/// <summary>
		/// Month filter read by F2; the constructor limits its input to six characters.
		/// </summary>
		EFLabelText efLabelText1;
		EFGroupBox efGroupBox1;
		EFGrid efGrid1;
		/// <summary>
		/// 设计器变量
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Runs designer setup first, then cuts the grid from the designer's two rows down to one.
		/// </summary>
		public FormIQSY04()
		{

			// FormIQSY04 画面构建函数

			InitializeComponent();

			// 缺省到时采用此行FORM初始行数
			efGrid1.Rows.Count=1;
			//使统计月份输入框长度控制为6
			efLabelText1.EFLen=6;
		}

		/// <summary>
		/// Sends the month as column stat_mon, row 1, to iqsy04_inq. A nonzero sqlcode shows the
		/// server message, and an empty first block shows a no-records message; both reset the grid
		/// to one row. Otherwise the returned block fills the grid and the columns are resized.
		/// </summary>
		public void query(string queryString)
		{
			EIInfo inInfo=new EIInfo();
			inInfo.SetColName(1,"stat_mon");
			inInfo.SetColVal(1,1,queryString);
			EIInfo outInfo=EITuxedo.CallService("iqsy04_inq",inInfo);
			if(outInfo.sys_info.sqlcode!=0)
			{
				this.EFMsgInfo = outInfo.sys_info.msg;
				efGrid1.Rows.Count=1;
			}
			else
			{
				if(outInfo.blk_info[0].Row==0)
				{
					this.EFMsgInfo="查询成功,没有查询到记录！";
					efGrid1.Rows.Count=1;
				}
				else
				{
					outInfo.GetBlockVal(efGrid1);
					efGrid1.AutoSizeCols();
				}
			}
		}

		private void FormIQSY04_EF_DO_F2(object sender, EF.EF_Args e)
		{
			// Blank or whitespace-only input only shows a message box; no service call is made.
			if(efLabelText1.EFEnterText.Trim().Length==0)
			{
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
			}
			else
			//查询统计月的方法
				query(efLabelText1.EFEnterText.Trim());
		}

		/// <summary>
		/// Adds a row and marks its check_option. Then it pre-fills stat_mon with the current year
		/// and month and unlocks the key columns stat_mon and seq_id for entry.
		/// </summary>
		private void FormIQSY04_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			efGrid1.Rows.Add();
			efGrid1[efGrid1.EFUserRows,"check_option"]=true;
			efGrid1.Enabled=true;
			string month=System.DateTime.Now.Month.ToString();
			// Pads a one-digit month so the value has six characters, e.g. 2006 and "3" give
			// "200603", which passes F3's length check.
			if(month.Length==1)
			{
				month='0'+month;
			}
			//初始默认值为当前年月
			string value=System.DateTime.Now.Year.ToString()+month;

			efGrid1[efGrid1.EFUserRows,"stat_mon"]=value;

			// 新增时选择可编辑状态
			efGrid1.Cols["stat_mon"].AllowEditing=true;
			efGrid1.Cols["seq_id"].AllowEditing=true;
		}

		private void FormIQSY04_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Removes the last row, which is the row PRE_DO_F3 appended.
			efGrid1.Rows.Remove(efGrid1.Rows.Count-1);
			efGrid1.Enabled=true;
		}

		private void FormIQSY04_EF_DO_F3(object sender, EF.EF_Args e)
		{
			// 插入记录
			EIInfo inInfo=new EIInfo();
			// The whole grid is copied into inInfo before the checks, so the month check reads
			// block row 1.
			inInfo.SetBlockVal(efGrid1);

			if(efGrid1.GetDataDisplay(efGrid1.EFUserRows,"seq_id").Trim().Length==0)
			{
				this.EFMsgInfo="序号不能为空";
				ef_args.buttonStatusHold=true;
				return ;
			}

			//客户端时简单检测统计月是否为六位，年月信息存放时要求六位，如2006年正确的应为200601
			if(inInfo.GetColVal(1,"stat_mon").ToString().Length!=6)
			{
				// Reached when stat_mon is not six characters, e.g. "20061"; the insert service is
				// not called.
				this.EFMsgInfo="统计月份应为六位！";
				ef_args.buttonStatusHold=true;
				return;
			}

			// 调用通讯接口	
			EIInfo outInfo=EITuxedo.CallService("iqsy04_ins",inInfo);
			if(outInfo.sys_info.sqlcode==0)
			{
				//重新查询
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				this.EFMsgInfo = "新增成功！";
			}
			else
			{
			//数据保存到数据库已有主健值
				if(outInfo.sys_info.sqlcode==-1)
				{
					// An sqlcode of -1 from the insert is reported as a duplicate-key failure; any
					// other nonzero code gives the generic failure below.
					this.EFMsgInfo="新增失败！违反唯一性原则！";
					ef_args.buttonStatusHold=true;
					return;
				}
				else
				{
					this.EFMsgInfo="新增失败！";
					ef_args.buttonStatusHold=true;
					return;
				}
			}

			// Reached only after a successful insert, because every failure branch returns first.
			ef_args.buttonStatusHold=false;

			efGrid1.Enabled=true;

		}

		/// <summary>
		/// Locks the key columns stat_mon and seq_id and unlocks all others, so an update cannot
		/// change the key.
		/// </summary>
		private void FormIQSY04_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			// 部分属性不可编辑
			efGrid1.AllowEditing = true;
			for (int i = 0;i < efGrid1.Cols.Count;i ++)
			{
				if (efGrid1.Cols[i].Name == "stat_mon" || efGrid1.Cols[i].Name == "seq_id")
					efGrid1.Cols[i].AllowEditing = false;
				else
					efGrid1.Cols[i].AllowEditing = true;
			}
			efGrid1.Enabled=true;
		}

		private void FormIQSY04_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.Enabled=true;
			//重新查询
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
		}

		private void FormIQSY04_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo inInfo=new EIInfo();
			EIInfo outInfo;
			this.EFMsgInfo="";
			// With no rows chosen, the service is not called.
			if(efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo="操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
			}
			else
			{
				// 数据修改 
				inInfo.SetBlockVal(efGrid1);
				// 调用通讯接口		
				outInfo = EITuxedo.CallService("iqsy04_upd",inInfo);
				if (outInfo.sys_info.sqlcode ==0)
				{
					this.EFMsgInfo="修改成功！";
					//重新查询
					query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				}
				else
				{
					this.EFMsgInfo="修改失败！";
					// 打印错误信息
					this.EFMsgInfo=outInfo.sys_info.msg;	
					ef_args.buttonStatusHold = true;
				}
			}
		}

		private void FormIQSY04_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			// 删除时要求不可编辑
			efGrid1.Enabled=true;
			efGrid1.AllowEditing = true;
			// Leaves only the column captioned 选择 editable, so rows can be chosen but not changed.
			for (int i = 0;i < efGrid1.Cols.Count;i ++)
			{	
				if (efGrid1.Cols[i].Caption == "选择")
					efGrid1.Cols[i].AllowEditing = true;
				else
					efGrid1.Cols[i].AllowEditing = false;
			}
		}

		private void FormIQSY04_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			// Unlocks every column again before refreshing the grid.
			for (int i = 0;i < efGrid1.Cols.Count;i ++)
			{
				efGrid1.Cols[i].AllowEditing=true;
			}
			//重新查询
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			this.EFMsgInfo=" 你取消了删除！";
		}

		private void FormIQSY04_EF_DO_F5(object sender, EF.EF_Args e)
		{
			this.EFMsgInfo="";
			if(efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo="操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
			}
			else
			{
				EIInfo inInfo=new EIInfo();
				// 数据删除
				inInfo.SetBlockVal(efGrid1);
				EIInfo outInfo=EITuxedo.CallService("iqsy04_del",inInfo);
				if(outInfo.sys_info.sqlcode==0)
				{
					this.EFMsgInfo="删除成功！";
					//重新查询
					query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				}
				else
				{
					this.EFMsgInfo="删除失败！";
					//打印错误信息
					this.EFMsgInfo=outInfo.sys_info.msg;	
				}
				// Unlocks every column after the delete call, whether it succeeded or failed.
				for(int i=0;i<efGrid1.Cols.Count;i++)
				{
					efGrid1.Cols[i].AllowEditing=true;
				}
			}
		}	
		/// <summary>
		/// Disposes the designer's component container only on an explicit dispose, then hands off
		/// to the base form.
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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQSY04));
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
			this.efLabelText1.EFType = EF.ValueType.String;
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
			this.efGroupBox1.Text = "多记录区";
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
			this.efGrid1.EFCols = 10;
			this.efGrid1.EFRows = 2;
			this.efGrid1.EFUserCols = 9;
			this.efGrid1.EFUserRows = 1;
			this.efGrid1.Location = new System.Drawing.Point(0, 25);
			this.efGrid1.Name = "efGrid1";
			this.efGrid1.Rows.Count = 2;
			this.efGrid1.Rows.DefaultSize = 18;
			this.efGrid1.ShowCursor = true;
			this.efGrid1.Size = new System.Drawing.Size(959, 443);
			this.efGrid1.TabIndex = 6;
			// 
			// FormIQSY04
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox1);
			this.Controls.Add(this.efGroupBox2);
			this.Name = "FormIQSY04";
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			this.Controls.SetChildIndex(this.efGroupBox1, 0);
			this.efGroupBox2.ResumeLayout(false);
			this.efGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.ResumeLayout(false);
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY04_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY04_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY04_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY04_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY04_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY04_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY04_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY04_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY04_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY04_EF_DO_F2);

		}
		#endregion
	}
}
