/*
 * A Windows form for querying, adding, editing and deleting monthly records, keyed by a yyyyMM
 * statistics month, through the remote services iqmf15_inq, iqmf15_ins, iqmf15_upd and iqmf15_del.
 * The framework's button bar raises pre, do and cancel events per key: F2 queries, F3 inserts, F4
 * edits and F5 deletes. Pre handlers prepare efGrid1, either by adding a row or by setting which
 * columns are editable. Do handlers validate, send the whole grid as a block and, on success, call
 * query with the text in column 2 of the current row. All handlers share efGrid1's rows, check
 * marks and column editability.
 */
namespace IQ
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Text;
	using EF;
	using EI;
	using C1.Win.C1FlexGrid;

	/// <summary>
	/// FormIQMF15 的摘要说明。
	/// </summary>
	public class FormIQMF15 : EF.EFForm
	{
		private EF.EFGrid efGrid1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;

				
		private System.ComponentModel.IContainer components = null;

		public FormIQMF15()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			// Keeps only the header row, so the grid opens empty. The input is limited to 6
			// characters to fit a yyyyMM month.
			efGrid1.Rows.Count=1;
			efLabelText1.EFLen=6;
		}

		/// <summary>
		/// Builds the current month as yyyyMM, zero-padding single-digit months. For example, March
		/// 2006 gives "2006" + "03" = "200603". The F4 save compares checked rows against this
		/// value.
		/// </summary>
		public String getTime()
		{
			string month;
			string res=System.DateTime.Now.Year.ToString();
			month=System.DateTime.Now.Month.ToString();   	
			if(month.Length==1)
				month='0'+month;
			res+=month;
			return res;
		}

		public void query(string queryString)
		{
			// Passes the month as STAT_MON in row 1 of the request. A nonzero sqlcode, or a reply
			// with zero rows, shows a message and shrinks the grid back to its header row;
			// otherwise the reply block fills the grid.
			EIInfo In=new EIInfo();
			//给多记录区域传参数	(char *)用SetColName和SetColVal
			In.SetColName(1,"STAT_MON");
			In.SetColVal(1,1,queryString);
			EIInfo Out=EITuxedo.CallService("iqmf15_inq",In);
			//判断调用服务是否成功 成功SQLCODE==0
			if(Out.sys_info.sqlcode!=0)
			{
				this.EFMsgInfo=Out.sys_info.msg;
				efGrid1.Rows.Count=1;
			}
			else
			{
				if(Out.blk_info[0].Row==0)
				{
					this.EFMsgInfo="查询成功,没有查询到记录！";
					efGrid1.Rows.Count=1;
				}
				else
					Out.GetBlockVal(efGrid1);
			}
		}

		#region【查询】
		private void FormIQMF15_EF_DO_F2(object sender, EF.EF_Args e)
		{
			// Blank or whitespace-only input stops here with a prompt, so no service call is made.
			if(efLabelText1.EFEnterText.Trim().Length==0)
			{
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
				return;
			}
			else
				query(efLabelText1.EFEnterText.Trim());	
		}
		#endregion

		#region【新增-3】
		private void FormIQMF15_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			//默认插入空行
			efGrid1.Rows.Add();

			//[choice]设置默认选中新插入行：
			efGrid1[efGrid1.EFUserRows,"check_option"]=true;
			efGrid1.Enabled=true;
			
			string month=System.DateTime.Now.Month.ToString();
			if(month.Length==1)
				month='0'+month;
			string time=System.DateTime.Now.Year.ToString()+month;	//当前年月

			efGrid1[efGrid1.EFUserRows,"STAT_MON"]=time;	//主键字段统计月份默认显示当前年月
			// Both key columns are editable here for the new row, while the F4 pre handler locks
			// them.
			efGrid1.Cols["STAT_MON"].AllowEditing=true;
			efGrid1.Cols["DEP_NAME"].AllowEditing=true;
		}
		#endregion

		#region【取消-3】
		private void FormIQMF15_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			//删除默认插入的新行
			efGrid1.Rows.Remove(efGrid1.Rows.Count-1);
			efGrid1.Enabled=true;	//保证可过滤（否则没有按钮）
		}
		#endregion

		#region【保存-3】
		private void FormIQMF15_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EIInfo In=new EIInfo();
			//等值字段做数据合法性判断
			if(efGrid1.GetDataDisplay(efGrid1.EFUserRows,"DEP_NAME").Trim().Length==0)     
			{
				this.EFMsgInfo="部门名称不能为空";
				ef_args.buttonStatusHold=true;
				return;					
			}
			//多记录区
			In.SetBlockVal(efGrid1);
			//string数据合法性判断
			//数据库是Char(6) 要手工控制字符串长度
			if(In.GetColVal(1,"STAT_MON").ToString().Length!=6)                     
			{
				this.EFMsgInfo="统计月份应为6位！";
				ef_args.buttonStatusHold=true;
				return;					
			}
			EIInfo Out=EITuxedo.CallService("iqmf15_ins",In);
			if(Out.sys_info.sqlcode==0)
			{
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));	
				this.EFMsgInfo="新增成功！";				
			}
			else if(Out.sys_info.sqlcode==-1)
			{
				this.EFMsgInfo="新增失败！"+"违反唯一性原则！";//违反唯一性原则
				ef_args.buttonStatusHold=true;
				return;
			}
			else
			{
				this.EFMsgInfo="新增失败！";//数据库交互失败
				ef_args.buttonStatusHold=true;
				return;
			}
			ef_args.buttonStatusHold=false;
				
			//解除冻结
			efGrid1.Enabled=true;
		}
		#endregion
		

		#region【修改-4】
		private void FormIQMF15_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			// The key columns STAT_MON and DEP_NAME are locked, and every other column is
			// editable.
			efGrid1.AllowEditing=true;		//保证可编辑
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				if(efGrid1.Cols[i].Name=="STAT_MON" || efGrid1.Cols[i].Name=="DEP_NAME")
					efGrid1.Cols[i].AllowEditing=false;
				else
					efGrid1.Cols[i].AllowEditing=true;
			}			
			
			//解除冻结
			efGrid1.Enabled=true;
		}
		#endregion

		#region【取消-4】
		private void FormIQMF15_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			//解除冻结
			efGrid1.Enabled=true;
			//恢复刷新
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
		}
		#endregion

		#region【保存-4】
		private void FormIQMF15_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo In=new EIInfo();
			this.EFMsgInfo="";//清空显示
			if(efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo="操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
				return;
			}
			//多记录区
			In.SetBlockVal(efGrid1);
			//添加操作人员对当月数据才有修改权限
			for(int i=1;i<efGrid1.Rows.Count;i++)
			{
				//如果被选中
				if(efGrid1[i,"check_option"].Equals(true)) 
				{
					//判断要修改的统计月份是不是当月
					if((efGrid1[i,"STAT_MON"]).ToString().Equals(getTime())==false)
					{
						MessageBox.Show("只能修改当月数据！");
						ef_args.buttonStatusHold=true;
						return;
					}
						
				}
			}
			EIInfo Out=EITuxedo.CallService("iqmf15_upd",In);
			if(Out.sys_info.sqlcode==0)
			{				
				this.EFMsgInfo="修改成功！";	
				//刷新：查询共享函数
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			}
			else
			{
				this.EFMsgInfo="修改失败！";
				// Overwrites the previous line, so the service's own message is what gets shown.
				this.EFMsgInfo=Out.sys_info.msg;
				ef_args.buttonStatusHold = true;
			}
		}
		#endregion

		#region【删除-5】
		private void FormIQMF15_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing=true;		//保证可编辑
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				// Finds the check column by its caption, so only check marks can change in delete
				// mode.
				if(efGrid1.Cols[i].Caption=="选择")         //设置管理员只能删除选择框列
					efGrid1.Cols[i].AllowEditing=true;
				else
					efGrid1.Cols[i].AllowEditing=false;
			}			
		}
		#endregion

		#region【取消-5】
		private void FormIQMF15_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			for(int i=0;i<efGrid1.Cols.Count;i++)						//恢复全部可编辑
			efGrid1.Cols[i].AllowEditing=true;
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));				//恢复刷新
			this.EFMsgInfo=" 你取消了删除！";
		}
		#endregion

		#region【保存-5】
		private void FormIQMF15_EF_DO_F5(object sender, EF.EF_Args e)
		{
			this.EFMsgInfo="";
			//判断是否已选择
			if(efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo="操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
				return;
			}
			EIInfo In=new EIInfo();
			//多记录区
			In.SetBlockVal(efGrid1);

			EIInfo Out=EITuxedo.CallService("iqmf15_del",In);
			if(Out.sys_info.sqlcode==0)
			{				
				this.EFMsgInfo="删除成功！";	
				//刷新：查询共享函数
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			}
			else
			{
				this.EFMsgInfo="删除失败！";
				this.EFMsgInfo=Out.sys_info.msg;
			}		
			//解除冻结
			for(int i=0;i<efGrid1.Cols.Count;i++)
				efGrid1.Cols[i].AllowEditing=true;				
		}
		#endregion

		#region 资源清理
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF15));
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
			this.efGrid1.EFCols = 9;
			this.efGrid1.EFRows = 2;
			this.efGrid1.EFUserCols = 8;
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
			this.efGroupBox1.Text = "多记录区　　　　　　　　　　　　　　　　　　　　　　　　　（计量单位：吨）";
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
			this.efLabelText1.EFArrange = EF.ArrangeMode.None;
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
			// FormIQMF15
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox2);
			this.Controls.Add(this.efGroupBox1);
			this.Name = "FormIQMF15";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF15_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF15_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF15_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF15_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF15_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF15_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF15_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF15_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF15_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF15_EF_DO_F2);
			this.Controls.SetChildIndex(this.efGroupBox1, 0);
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.efGroupBox1.ResumeLayout(false);
			this.efGroupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
