/*
 * Maintains statistic-date records in one grid by sending its rows to remote services and reading
 * results back. Each toolbar key runs in phases: a PRE handler prepares the grid for insert (F3),
 * update (F4) or delete (F5), a DO handler validates and calls the matching iqsy09 service, and a
 * CANCEL handler undoes the preparation. query fills efGrid1 from the inquiry service. Successful
 * writes, and cancels of F4 and F5, call query again with column 2 of the current grid row as the
 * filter.
 */
using System;
using EF;
using EI;
using System.Windows.Forms ;

namespace IQ
{
	/// <summary>
	/// 统计日期资料维护窗体。
	/// </summary>
	public class FormIQSY09 : EF.EFForm
	{
		private EF.EFGrid efGrid1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormIQSY09()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			// A row count of 1 clears every data row; the update check loops from row 1, so row 0
			// holds no data. query empties the grid the same way.
			efGrid1.Rows.Count=1;
			// Replaces the designer's length of 32767, limiting the filter to eight characters
			// such as 20060908.
			this.efLabelText1.EFLen =8;
		}
		/// <summary>
		/// 获取系统当前年月
		/// </summary>
		/// <returns></returns>
		public string getTime()
		{
			string month;
			string year=System.DateTime.Now.Year.ToString();
			month =System.DateTime.Now.Month.ToString();
			// A one-digit month gets a leading zero, so year 2006 month 3 gives 200603; DO_F4
			// tests stat_data against this as a prefix.
			if(month.Length==1) month='0'+month;
			
			string result=year+month;
			return result;
		}

		public void query(string queryString)
		{
			
			
			
			EIInfo ei = new EIInfo();

			// Column 1 carries the filter to iqsy09_inq, and the returned block is copied straight
			// into efGrid1.
			ei.SetColName(1,"STAT_DATA");
			ei.SetColVal(1,1,queryString);

			EIInfo result = EI.EITuxedo.CallService("iqsy09_inq", ei);
			// A nonzero sqlcode shows the service message and empties the grid rather than leaving
			// earlier rows on screen.
			if(result.sys_info.sqlcode != 0)
			{
				this.EFMsgInfo = result.sys_info.msg;
				efGrid1.Rows.Count=1;
			}
			else
			{
				// A first block with zero rows is reported as a successful query with no records.
				if(result.blk_info[0].Row == 0)
				{
					this.EFMsgInfo = "查询成功,没有查询到记录！";
					efGrid1.Rows.Count=1;
				}
				else
				{
					result.GetBlockVal(efGrid1);
					efGrid1.AutoSizeCols();
					efGrid1.Enabled = true;
				}
			}
		}

		#region 查询功能按钮
		//查询
		private void FormIQSY09_EF_DO_F2(object sender, EF.EF_Args e)
		{

			// An empty or blank filter is refused before any service call.
			if(this.efLabelText1.EFEnterText.Trim().Length==0)
			{
				MessageBox.Show("请输入查询条件!格式如 20060908","提示信息");
			}
			else
			{
				this.query(this.efLabelText1.EFEnterText.Trim());
			}

		}
		#endregion
		#region 新增

		/// <summary>
		/// 当按[新增]钮时：
		///    新增一行，并将统计日期栏预设为今日日期，统计日期与合同编号栏可输入(改变)之。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormIQSY09_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			efGrid1.Rows.Add();
			// The row at index EFUserRows is ticked and prefilled, and DO_F3 reads CONTRACT_CODE
			// from that same index.
			efGrid1[efGrid1.EFUserRows,"check_option"]=true;
			efGrid1.Enabled = true;
			string month;
			string day;
			month=System.DateTime.Now.Month.ToString();
			day=System.DateTime.Now.Day.ToString();
			if(month.Length==1) month='0'+month;
			if(day.Length==1) day='0'+day;
			// A one-digit month or day gets a leading zero, so a four-digit year gives eight
			// characters and passes the length check in DO_F3.
			string dateString=System.DateTime.Now.Year.ToString()+month+day; 

			efGrid1[efGrid1.EFUserRows,"stat_data"]=dateString;
			// Opens both key columns for input; the F4 preparation keeps them locked.
			this.efGrid1.Cols["stat_data"].AllowEditing = true;
			this.efGrid1.Cols["CONTRACT_CODE"].AllowEditing = true;
		}
		//取消
		private void FormIQSY09_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Drops the last row, which is the one PRE_DO_F3 added.
			efGrid1.Rows.Remove(efGrid1.Rows.Count-1);
			efGrid1.Enabled = true;
		}
		/// <summary>
		/// 将新增之资料送交易处理，成功后重查资料并产生"新增成功"信息。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormIQSY09_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EIInfo ei = new EIInfo();
			// The grid is copied into ei first. The date check reads row 1 of that copy, while the
			// contract check reads the grid itself.
			ei.SetBlockVal(efGrid1);
			if(efGrid1.GetDataDisplay(efGrid1.EFUserRows,"CONTRACT_CODE").Trim().Length==0)
			{
				this.EFMsgInfo="合同编号不能为空";
				ef_args.buttonStatusHold = true;
				return;
			}
			if(ei.GetColVal(1,"STAT_DATA").ToString().Length!=8)
			{
				this.EFMsgInfo="统计日期应为8位！";
				ef_args.buttonStatusHold = true;
				return;
			}
			EIInfo result = EI.EITuxedo.CallService("iqsy09_ins", ei);
			if(result.sys_info.sqlcode == 0)
			{
				// Column 2 of the current grid row becomes the filter for the re-query.
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				this.EFMsgInfo = "新增成功！";
			}
			else if(result.sys_info.sqlcode==-1)
			{
				// A sqlcode of -1 is reported as a uniqueness violation. Any other nonzero code
				// gets the generic failure text.
				this.EFMsgInfo="新增失败！违反唯一性原则！";
				ef_args.buttonStatusHold =true;
				return ;
			}
			else
			{
				this.EFMsgInfo="新增失败！";
				ef_args.buttonStatusHold = true;
				return;
			}
			ef_args.buttonStatusHold = false;
			efGrid1.Enabled = true;
		
		}
		#endregion
		#region 修改
		//修改[执行或提示]键->准备
		private void FormIQSY09_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = true;
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				// The two key columns are locked so that an update cannot change them. Every other
				// column stays editable.
				if(efGrid1.Cols[i].Name=="STAT_DATA" ||
					efGrid1.Cols[i].Name=="CONTRACT_CODE" )
					this.efGrid1.Cols[i].AllowEditing = false;
				else
					this.efGrid1.Cols[i].AllowEditing = true;

			}
		}
		//修改[执行或提示]键->取消
		private void FormIQSY09_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			//还原显示
			efGrid1.AllowEditing=true;
			//重查资料
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
		}
		/// <summary>
		/// 选择欲修改之记录并执行修改，成功后产生"修改成功"信息并重查资料。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormIQSY09_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo ei = new EIInfo();
			this.EFMsgInfo = "";

			if(efGrid1.EFChoiceCount == 0)
			{
				//必须选取一笔资料
				this.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;			
				return;
			}
			ei.SetBlockVal(efGrid1);
			//只能修改当前月资料
			
			for(int i=1;i<efGrid1.Rows.Count;i++)
			{
				// Each ticked row's stat_data must start with getTime(), so only current-month
				// rows reach iqsy09_upd; one mismatch stops the whole update.
				if(efGrid1[i,"check_option"].Equals(true))
				{
					if(!efGrid1[i,"stat_data"].ToString().StartsWith(this.getTime()))
					{
						System.Windows.Forms.MessageBox.Show("只能修改当月数据！");	
						ef_args.buttonStatusHold = true;	
						return;	
					}
				}
			}
			EIInfo result = EI.EITuxedo.CallService("iqsy09_upd", ei);
			if(result.sys_info.sqlcode == 0 )
			{
				this.EFMsgInfo = "修改成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			}				
			else
			{
				this.EFMsgInfo = "修改失败！";	
				// The service message overwrites the generic failure text.
				this.EFMsgInfo = result.sys_info.msg; 
				ef_args.buttonStatusHold = true;
			}
		}
		#endregion

		#region 删除
		//删除[执行或提示]键->准备
		private void FormIQSY09_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			//只允许编辑选择栏
			this.efGrid1.AllowEditing = true;
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
			{
				// Unlocks the column captioned 选择, so rows can be ticked but no other cell can be
				// edited.
				if(efGrid1.Cols[i].Caption=="选择")
					this.efGrid1.Cols[i].AllowEditing = true;
				else
					this.efGrid1.Cols[i].AllowEditing = false;

			}

		}
		/// <summary>
		/// 删除[取消]键->取消
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormIQSY09_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			// Reopens every column before re-querying.
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				this.efGrid1.Cols[i].AllowEditing = true;
			}
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			this.EFMsgInfo = " 你取消了删除！";
		}
		/// <summary>
		/// 删除[执行或提示]键->执行
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormIQSY09_EF_DO_F5(object sender, EF.EF_Args e)
		{
			this.EFMsgInfo="";
			if(efGrid1.EFChoiceCount == 0)
			{
				//必须选取一笔资料
				this.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;			
				return;
			}
			EIInfo ei = new EIInfo();
			ei.SetBlockVal(efGrid1);

			EIInfo result = EI.EITuxedo.CallService("iqsy09_del", ei);

			if(result.sys_info.sqlcode == 0)
			{
				this.EFMsgInfo = "删除成功！";	
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			}
			else
			{
				this.EFMsgInfo = "删除失败！";	
				this.EFMsgInfo = result.sys_info.msg; 
			}

			// All columns are reopened whether the delete succeeded or failed.
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				this.efGrid1.Cols[i].AllowEditing = true;
			}
		}
		#endregion 

		#region Windows窗体设计器生成的代码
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

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQSY09));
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
			this.efGrid1.EFAllowMenuChoiceAll = true ;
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
			this.efLabelText1.EFCname = "统计日期";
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
			// FormIQSY09
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox2);
			this.Controls.Add(this.efGroupBox1);
			this.Name = "FormIQSY09";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY09_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY09_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY09_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY09_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY09_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY09_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY09_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY09_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY09_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY09_EF_DO_F2);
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
