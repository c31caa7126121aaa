/*
 * Maintains a date-keyed list of security items in a grid, where F2 queries, F3 adds, F4 modifies
 * and F5 deletes. Each of F3 to F5 runs in phases: a PRE handler prepares the grid, a DO handler
 * validates and sends the grid block to an "iqsy07" service, and a CANCEL handler restores the
 * grid. After a successful change, the grid is reloaded by querying with column 2 of the current
 * row. Failed checks set buttonStatusHold to true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace IQ
{
	/// <summary>
	/// FormIQSY07 的摘要说明。
	/// </summary>
	public class FormIQSY07 : EF.EFForm
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private EF.EFGrid efGrid1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;

		public FormIQSY07()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Drops the designer's second row, so the grid opens with no data rows.
			this.efGrid1.Rows.Count=1;
			// Overrides the designer's 32767, limiting the date entry to eight characters.
			this.efLabelText1.EFLen=8;
		}

		/// <summary>
		/// Current year plus zero-padded month; month 9 becomes "09", so the result is six
		/// characters for four-digit years.
		/// </summary>
		public string getTime()
		{
			string year=System.DateTime.Now.Year.ToString();   //2003
			string month= System.DateTime.Now.Month.ToString();
			if (month.Length==1)
				month='0'+ month;                         //09
			string yearmonth=year+month;		          // 200309
			return yearmonth;
		}

		/// <summary>
		/// Sends one request row with STAT_DATA set to the argument. A nonzero sqlcode shows the
		/// service message and empties the grid. A first block with zero rows shows the no-record
		/// message. Otherwise the block fills the grid.
		/// </summary>
		public void query(string queryString)
		{
			EI.EIInfo inInfo=new EI.EIInfo();
			inInfo.SetColName(1,"STAT_DATA");                   //自己表中字段
			inInfo.SetColVal(1,1,queryString);
			EI.EIInfo outInfo=EI.EITuxedo.CallService("iqsy07_inq",inInfo);
			if(outInfo.sys_info.sqlcode!=0)
			{
				this.EFMsgInfo=outInfo.sys_info.msg;
				this.efGrid1.Rows.Count=1;
				return ;
			}
			if(outInfo.blk_info[0].Row==0)
			{
				this.EFMsgInfo="查询成功,没有查询到记录！";
				this.efGrid1.Rows.Count=1;
				return;
			}
			outInfo.GetBlockVal(this.efGrid1);
			this.efGrid1.AutoSizeCols();
		}

		private void FormIQSY07_EF_DO_F2(object sender, EF.EF_Args e)
		{
			// Only blankness is checked; any other text is trimmed and queried as typed.
			if (efLabelText1.EFEnterText.Trim().Length==0)//检查输入合法性
			{
				MessageBox.Show("请输入查询条件!格式如 20060908","提示信息");
			}
			else
			  query(efLabelText1.EFEnterText.Trim());
		}

		private void FormIQSY07_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			// Appends an empty row, then marks row EFUserRows as chosen and stamps it with today's
			// date.
			this.efGrid1.Rows.Add();
			this.efGrid1[this.efGrid1.EFUserRows,"check_option"]=true;
			this.efGrid1.Enabled=true;

			string month=System.DateTime.Now.Month.ToString();
			string day=System.DateTime.Now.Day.ToString();
			string date; 
			if (month.Length==1)
				month='0'+month;
			if (day.Length==1)
				day='0'+day;
			// Padding month 3 and day 5 to "03" and "05" keeps the date at eight characters, the
			// length DO_F3 demands.
			date=System.DateTime.Now.Year.ToString()+month+day;      //20060901
			this.efGrid1[this.efGrid1.EFUserRows,"stat_data"]= date; //stat_data是EFGrid调用的你数据库的字段
			// The user types the security item here; DO_F3 refuses a blank one.
			this.efGrid1.Cols["SECU_ITEM"].AllowEditing=true;
		}

		private void FormIQSY07_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Removes the last row, which is the one PRE_DO_F3 appended.
			this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count-1);
			this.efGrid1.Enabled=true;
		}

		private void FormIQSY07_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EI.EIInfo inInfo=new EI.EIInfo();
			// The date check below reads STAT_DATA from this copied request, not from the grid.
			inInfo.SetBlockVal(this.efGrid1);
			
			if (this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows,"SECU_ITEM").Trim().Length==0)
			{
				this.EFMsgInfo="安全事项不能为空";
				ef_args.buttonStatusHold=true;
				return;
			}
			if (inInfo.GetColVal(1,"STAT_DATA").ToString().Length!=8)
			{
				this.EFMsgInfo="统计日期应为8位！";
				ef_args.buttonStatusHold=true;
				return;
			}
			// A sqlcode of 0 reloads the grid; -1 is reported as a uniqueness violation; any other
			// code gives the generic failure.
			EI.EIInfo outInfo=EI.EITuxedo.CallService("iqsy07_ins",inInfo);
			if(outInfo.sys_info.sqlcode == 0)//insert成功后系统给sql码赋值0
			{
				query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
				this.EFMsgInfo="新增成功！";
			}
			else if(outInfo.sys_info.sqlcode==-1)//重复插入新纪录，数据库报错
			{
				this.EFMsgInfo="新增失败！违反唯一性原则！";
				ef_args.buttonStatusHold=true;
				return;
			}
			else//如果非法操作
			{
				this.EFMsgInfo="新增失败！";
				ef_args.buttonStatusHold=true;
				return;
			}	
	
			// Reached only after a successful insert.
			ef_args.buttonStatusHold=false;
			this.efGrid1.Enabled=true;
		}

		private void FormIQSY07_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing=true;
			// Every column except the date and security item becomes editable.
			for (int j=0;j<this.efGrid1.Cols.Count;j++)
			{
				if (this.efGrid1.Cols[j].Name=="STAT_DATA"||this.efGrid1.Cols[j].Name=="SECU_ITEM")//统计日期和安全事项不可修改
			        this.efGrid1.Cols[j].AllowEditing=false;
				else this.efGrid1.Cols[j].AllowEditing=true;
			}
		}

		private void FormIQSY07_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.Enabled=true;
			// Re-querying discards edits not yet saved.
			query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
		}

		private void FormIQSY07_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EI.EIInfo inInfo=new EI.EIInfo();
			this.EFMsgInfo="";
			if (this.efGrid1.EFChoiceCount==0)//检查选择记录数不为0
			{
				this.EFMsgInfo="操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
				return;
			}

			inInfo.SetBlockVal(this.efGrid1);
			// Row 0 is the header. If any checked row's stat_data lacks the current yyyyMM prefix
			// from getTime, the whole update stops before the service call.
			for (int row=1;row<this.efGrid1.Rows.Count;row++)
			{
				if (this.efGrid1[row,"check_option"].Equals(true))
				{
					if (!this.efGrid1[row,"stat_data"].ToString().StartsWith(this.getTime()))//如果统计日期不是当前时间
					{
						MessageBox.Show("只能修改当月数据！");
						ef_args.buttonStatusHold=true;
						return;
					}
				}
			}

			EI.EIInfo outInfo=EI.EITuxedo.CallService("iqsy07_upd",inInfo);
			if(outInfo.sys_info.sqlcode == 0)
			{
				this.EFMsgInfo="修改成功！";
				query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			}
			else
			{
				this.EFMsgInfo="修改失败！";
				this.EFMsgInfo=outInfo.sys_info.msg;
				ef_args.buttonStatusHold = true;
			}				
		}

		private void FormIQSY07_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing=true;
			for (int j=0;j<this.efGrid1.Cols.Count;j++)
			{
				// Matches by caption rather than name, leaving only the selection column editable.
				if (this.efGrid1.Cols[j].Caption=="选择")
					this.efGrid1.Cols[j].AllowEditing=true;
				else this.efGrid1.Cols[j].AllowEditing=false;//只允许修改选择字段
			}
		}

		private void FormIQSY07_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			// Undoes PRE_DO_F5's lock before reloading.
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
			{
				this.efGrid1.Cols[i].AllowEditing=true;
			}
			query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			this.EFMsgInfo=" 你取消了删除！";
		}

		private void FormIQSY07_EF_DO_F5(object sender, EF.EF_Args e)
		{
			this.EFMsgInfo="";
			if (this.efGrid1.EFChoiceCount==0)//检查输入合法性
			{
				this.EFMsgInfo="操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
				return;
			}
			else
			{
				// The whole grid block is sent; the checked rows mark what to delete.
				EI.EIInfo inInfo=new EI.EIInfo();
				inInfo.SetBlockVal(this.efGrid1);
				EI.EIInfo outInfo=EI.EITuxedo.CallService("iqsy07_del",inInfo);			
				if(outInfo.sys_info.sqlcode == 0)
				{
					this.EFMsgInfo="删除成功！";
					query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
				}
				else
				{
					this.EFMsgInfo="删除失败！";
					this.EFMsgInfo=outInfo.sys_info.msg;
				}					
				// Editing is restored whether the delete succeeded or failed.
				for(int i=0;i<this.efGrid1.Cols.Count;i++)
				{
					this.efGrid1.Cols[i].AllowEditing=true;
				}			
			}
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
		/// Builds the grid, date box and two group boxes and subscribes the ten F2–F5 handlers; the
		/// grid columns come from a resource string.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQSY07));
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
			this.efGrid1.DrawMode = DrawModeEnum.OwnerDraw;
			this.efGrid1.EFAllowMenu = true;
			this.efGrid1.EFAllowMenuChoice = true;
			this.efGrid1.EFAllowMenuChoiceAll = true;
			this.efGrid1.EFAllowMenuNew = true;
			this.efGrid1.EFAllowMenuSaveAs = true;
			this.efGrid1.EFChoiceCount = 0;
			this.efGrid1.EFCols = 6;
			this.efGrid1.EFRows = 2;
			this.efGrid1.EFUserCols = 5;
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
			// FormIQSY07
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox2);
			this.Controls.Add(this.efGroupBox1);
			this.Name = "FormIQSY07";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY07_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY07_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY07_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY07_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY07_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY07_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY07_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY07_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY07_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY07_EF_DO_F2);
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
