/*
 * A Windows Forms screen that lists, adds, edits and deletes records for a six-digit year-month
 * (the month zero-padded) by sending grid data to EITuxedo services. F2 queries with the month
 * typed in efLabelText1. F3, F4 and F5 each have a pre-do handler that sets which grid columns can
 * be edited, a do handler that packs efGrid1 into an EIInfo block and calls a service, and a
 * cancel handler that resets the grid. After a successful service call, each do handler reloads
 * the grid through query, using the month shown in column 2 of the current row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EF;
using EI;

namespace IQ
{
	public class FormIQMF16:EFForm
	{
		private EFGrid efGrid1;
		private EFGroupBox efGroupBox1;
		private EFGroupBox efGroupBox2;
		private EFLabelText efLabelText1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormIQMF16()
		{
			InitializeComponent();
			//添加初始化在此之后的任何代码
			efGrid1.Rows.Count =1;
			// Replaces the designer's limit of 32767 so the month input holds at most six
			// characters.
			efLabelText1.EFLen = 6;
		}

		/// <summary>
		/// The month is zero-padded, so 9 becomes 09 and the result is the year followed by 09. F4
		/// compares checked rows against this value.
		/// </summary>
		public string getTime()
		{
			string str_m;
			string str_y = System.DateTime.Now.Year.ToString();
			str_m = System.DateTime.Now.Month.ToString();
			if(str_m.Length == 1)
				str_m = '0' +str_m;
			return str_y + str_m;
		}

		/// <summary>
		/// Sends queryString as STAT_MON in row 1, column 1. On a service error or an empty result
		/// it shows a message and trims the grid to its header row. Otherwise the returned block
		/// fills the grid.
		/// </summary>
		public void query(string queryString)
		{
			EIInfo	eiInfo	= new EIInfo();
			//组合发送报文
			eiInfo.SetColName(1, "STAT_MON");
			eiInfo.SetColVal(1, 1, queryString);

			//交易查询
			EIInfo	eiRet	= EITuxedo.CallService("iqmf16_inq",eiInfo);
			if (eiRet.sys_info.sqlcode != SysInfo.RET_OK)
			{
				EFMsgInfo = eiRet.sys_info.msg;
				efGrid1.Rows.Count = 1;
				return;
			}

			//记录个数
			if (eiRet.blk_info[0].Row == 0)
			{
				EFMsgInfo = "查询成功,没有查询到记录！";
				efGrid1.Rows.Count = 1;
				return;
			}
				
			//返回通讯区输出变量表值
			eiRet.GetBlockVal(efGrid1);
		}

		#region EFDo和EFCancel(参考用)
		private void FormIQMF16_EF_DO_F2(object sender, EF.EF_Args e)
		{
			// An empty or all-blank input shows a prompt and sends no query.
			if(efLabelText1.EFEnterText.Trim().Length == 0)
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
			else
				query(efLabelText1.EFEnterText.Trim());
		}

		private void FormIQMF16_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			// The new row is checked and its STAT_MON is set to the current month, built the same
			// way as in getTime.
			efGrid1.Rows.Add();
			efGrid1[efGrid1.EFUserRows ,"check_option"] = true;
			efGrid1.Enabled = true;
			string year_month,str_m,str_y;
			str_m = System.DateTime.Now.Month.ToString();//得到当前月份
			if(str_m.Length == 1)//一位数，在前面加0
				str_m = '0' + str_m;
			str_y = System.DateTime.Now.Year.ToString();//得到年份
			year_month = str_y + str_m;
			efGrid1[efGrid1.EFUserRows,"STAT_MON"] = year_month;

			// STAT_MON and DEP_NAME are editable here, while F4 locks them for existing rows.
			efGrid1.Cols["STAT_MON"].AllowEditing = true;
			efGrid1.Cols["DEP_NAME"].AllowEditing = true;

		}

		private void FormIQMF16_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Removes the last row, which is the one added by the F3 pre-do handler.
			efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
			efGrid1.Enabled = true;
		}

		private void FormIQMF16_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EIInfo		eiInfo			=	new EIInfo();	//输入
			eiInfo.SetBlockVal(efGrid1);
			// The check reads the grid row, but the month-length check below reads row 1 of the
			// packed block.
			if(efGrid1.GetDataDisplay(efGrid1.EFUserRows,"DEP_NAME").Trim().Length == 0)
			{
				EFMsgInfo = "部门名称不能为空";
				// Every failure path sets this to true; only a successful insert reaches the line
				// that sets it to false.
				ef_args.buttonStatusHold = true;
				return;
			}	 
			if(eiInfo.GetColVal(1,"STAT_MON").ToString().Length != 6)
			{
				EFMsgInfo = "统计月份应为6位！";
				ef_args.buttonStatusHold = true;
				return;
			}
			//录入是否重复
			EIInfo eiRet = EITuxedo.CallService("iqmf16_ins", eiInfo);
			if (eiRet.sys_info.sqlcode == SysInfo.RET_OK)
			{
				// Runs only on success, since both failure branches return.
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				EFMsgInfo = "新增成功！";
			}
				//返回码为-1表示数据库重复
			else if (eiRet.sys_info.sqlcode == -1)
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

		private void FormIQMF16_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = true;
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				// These two columns are locked; every other column becomes editable.
				if(efGrid1.Cols[i].Name == "STAT_MON" || efGrid1.Cols[i].Name == "DEP_NAME")
					efGrid1.Cols[i].AllowEditing = false;
				else
					efGrid1.Cols[i].AllowEditing = true;
			}
			efGrid1.Enabled = true;
		}

		private void FormIQMF16_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.Enabled = true;
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
		}

		private void FormIQMF16_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo		eiInfo	= new EIInfo();	//输入
			EFMsgInfo = "";

			EIInfo	eiRet;			//交易返回报文

			int i;				//循环变量
			// At least one row must be checked before anything is sent.
			if(efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
			eiInfo.SetBlockVal(efGrid1);

			// If any checked row belongs to a month other than the current one, the whole update
			// stops before the service is called.
			for(i=1;i<efGrid1.Rows.Count;i++)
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
			//交易更新
			eiRet = EITuxedo.CallService("iqmf16_upd",eiInfo);
			if (eiRet.sys_info.sqlcode == SysInfo.RET_OK)
			{
				EFMsgInfo = "修改成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			}
			else
			{
				EFMsgInfo = "修改失败！";
				// This overwrites the fixed text just above with the service's message.
				EFMsgInfo = eiRet.sys_info.msg;
				ef_args.buttonStatusHold = true;
			}
		}

		private void FormIQMF16_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = true;
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				//除选择列外，其余列都不能更改
				if(efGrid1.Cols[i].Caption == "选择")
					efGrid1.Cols[i].AllowEditing = true;
				else
					efGrid1.Cols[i].AllowEditing = false;
			}
		}

		private void FormIQMF16_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			for(int i=0;i < efGrid1.Cols.Count;i++)
			{
				// Makes every column editable again before the grid is reloaded.
				efGrid1.Cols[i].AllowEditing = true;
			}
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			EFMsgInfo = " 你取消了删除！";

		}

		private void FormIQMF16_EF_DO_F5(object sender, EF.EF_Args e)
		{
			EFMsgInfo = "";		
			//输入、输出区			
			EIInfo		eiInfo;			//输入
			EIInfo		eiRet;			//交易返回报文

			int i;

			if(efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
			eiInfo = new EIInfo();
			eiInfo.SetBlockVal(efGrid1);
	
			//交易删除
			eiRet = EITuxedo.CallService("iqmf16_del", eiInfo);
			if (eiRet.sys_info.sqlcode == SysInfo.RET_OK)
			{
				EFMsgInfo = "删除成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			}
			else
			{
				EFMsgInfo = "删除失败！";
				EFMsgInfo = eiRet.sys_info.msg;
			}
			// Columns are made editable again whether or not the delete succeeded.
			for(i = 0; i< efGrid1.Cols.Count;i++)
				efGrid1.Cols[i].AllowEditing = true;
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF16));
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
			this.efGroupBox1.Text = "多记录区　　　　　　　　　　　　　　　　　　　（单位：M3)";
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
			this.efLabelText1.EFType = EF.ValueType.String;
			this.efLabelText1.EFUpperCase = false;
			this.efLabelText1.Location = new System.Drawing.Point(18, 37);
			this.efLabelText1.Name = "efLabelText1";
			this.efLabelText1.Size = new System.Drawing.Size(169, 21);
			this.efLabelText1.TabIndex = 0;
			// 
			// FormIQMF16
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox2);
			this.Controls.Add(this.efGroupBox1);
			this.Name = "FormIQMF16";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF16_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF16_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF16_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF16_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF16_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF16_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF16_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF16_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF16_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF16_EF_DO_F2);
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
