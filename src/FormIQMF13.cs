/*
 * Runs one screen that lists, adds, edits and deletes records keyed by a six-digit year-month,
 * going through the services iqmf13_inq, iqmf13_ins, iqmf13_upd and iqmf13_del. F2 queries, and
 * F3, F4 and F5 each have a PRE handler that prepares the grid, a DO handler that calls the
 * service, and a CANCEL handler that restores the grid. The grid efGrid1 is the shared state: its
 * column editing flags are set in PRE and reset in CANCEL or after DO. After a successful insert,
 * update or delete, query reloads the grid using column 2 of the current row as the month.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using EF;
using C1.Win.C1FlexGrid;
using EI;
namespace IQ
{
	public class FormIQMF13 : EF.EFForm
	{
		private EF.EFGrid efGrid1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		/// <summary>
		/// 设计器必需的变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormIQMF13()
		{
			// 该调用是 Windows 窗体设计器所必需的。
			InitializeComponent();

			// Cuts the grid to its first row so the form opens with no data rows; query cuts back
			// to this count when nothing is found.
			this.efGrid1.Rows.Count=1;
			// Replaces the designer length of 32767 so the month box takes six characters.
			this.efLabelText1.EFLen=6;
		}

		/// <summary>
		/// Builds yyyyMM from the local clock, padding one-digit months, e.g. 2006 and month 9 give
		/// "200609".
		/// </summary>
		public string getTime()
		{
			string year,month;
			year=System.DateTime.Now.Year.ToString();
			month=System.DateTime.Now.Month.ToString();
			if(month.Length==1)
				month='0'+month;
			return year+month;
		}

		/// <summary>
		/// Any non-zero sqlcode or an empty first block clears the grid to one row; otherwise
		/// GetBlockVal fills the grid from the reply.
		/// </summary>
		public void query(string queryString)
		{
			EIInfo inTemp= new EIInfo();
			inTemp.SetColName(1,"STAT_MON");
			inTemp.SetColVal(1,1,queryString);
			EIInfo outTemp=EI.EITuxedo.CallService("iqmf13_inq",inTemp);
			if(outTemp.sys_info.sqlcode!=0)
			{
				this.EFMsgInfo=outTemp.sys_info.msg;
				this.efGrid1.Rows.Count=1;
				return;
			}
			if(outTemp.blk_info[0].Row==0)
			{
				this.EFMsgInfo="查询成功,没有查询到记录！";
				this.efGrid1.Rows.Count=1;
				return;
			}
			else
			{
				outTemp.GetBlockVal(this.efGrid1);
			}

		}

		private void FormIQMF13_EF_DO_F2(object sender, EF.EF_Args e)
		{
			// Only emptiness is checked here; the month format is left to the service.
			if(this.efLabelText1.EFEnterText.Trim().Length==0)
			{
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
				return;
			}
			else
				query(this.efLabelText1.EFEnterText.Trim());
		}

		private void FormIQMF13_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			this.efGrid1.Rows.Add();
			// Marks and pre-fills the row at index EFUserRows, giving it the current month built
			// the same way as getTime.
			this.efGrid1[this.efGrid1.EFUserRows,"check_option"]=true;
			this.efGrid1.Enabled=true;
			string month;
			month=System.DateTime.Now.Month.ToString();
			if(month.Length==1)
				month='0'+month;
			this.efGrid1[this.efGrid1.EFUserRows,"STAT_MON"]=System.DateTime.Now.Year.ToString()+month;
			this.efGrid1.Cols["STAT_MON"].AllowEditing=true;
			this.efGrid1.Cols["sum_amt"].AllowEditing=false;
			this.efGrid1.Cols["UNIT_NAME"].AllowEditing=true;

		}

		private void FormIQMF13_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Removes the last row, undoing the row added in the F3 PRE handler.
			this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count-1);
			this.efGrid1.Enabled=true;		
		}

		private void FormIQMF13_EF_DO_F3(object sender, EF.EF_Args e)
		{
  			EIInfo inTemp= new EIInfo();
			inTemp.SetBlockVal(this.efGrid1);
			// Unit name is checked before month length, and either failure returns before any
			// service call.
			if(this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows,"UNIT_NAME").Trim().Length==0)				
			{
				this.EFMsgInfo="单位名称不能为空";
				ef_args.buttonStatusHold=true;
				return;
			}
			// Checks length only, so "2006" is rejected but any six characters pass.
			if(inTemp.GetColVal(1,"STAT_MON").ToString().Length!=6)
			{
				this.EFMsgInfo="统计月份应为6位！";
				ef_args.buttonStatusHold=true;
				return;
			}
			EIInfo outTemp=EI.EITuxedo.CallService("iqmf13_ins",inTemp);
			if(outTemp.sys_info.sqlcode==0)
			{
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				this.EFMsgInfo="新增成功！";
			}
			else if(outTemp.sys_info.sqlcode==-1)
			{
				// An sqlcode of -1 is reported as a duplicate key.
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
			
			
			// Reached only after a successful insert.
			ef_args.buttonStatusHold=false;
			this.efGrid1.Enabled=true;
		}

		private void FormIQMF13_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing=true;
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
			{
				// Key columns are locked for editing; sum_amt is then locked separately after the
				// loop.
				if(this.efGrid1.Cols[i].Name=="STAT_MON"||(this.efGrid1.Cols[i].Name=="UNIT_NAME"))
					this.efGrid1.Cols[i].AllowEditing=false;
				else
					this.efGrid1.Cols[i].AllowEditing=true;
			}
			this.efGrid1.Enabled=true;
			this.efGrid1.Cols["sum_amt"].AllowEditing=false;
		}

		private void FormIQMF13_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.Enabled=true;
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));				
		}

		private void FormIQMF13_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo inTemp= new EIInfo();
			this.EFMsgInfo="";
			//判断记录区是否有选中的值
			if(this.efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo="操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
				return;
			}
			//判断时间是否为当月时间
			inTemp.SetBlockVal(this.efGrid1);
			// Row 0 is skipped; any single checked row whose month differs from getTime, e.g.
			// 200608 while the clock is in 200609, stops the whole update.
			for(int row=1;row<this.efGrid1.Rows.Count;row++)
			{
				if(this.efGrid1[row,"check_option"].Equals(true))
				{
					if(!this.efGrid1[row,"STAT_MON"].ToString().Equals(this.getTime()))
					{
						MessageBox.Show("只能修改当月数据！");
				    	ef_args.buttonStatusHold=true;
					    return;
					}
				}
			}
			//取得操作结果
			EIInfo outTemp=EI.EITuxedo.CallService("iqmf13_upd",inTemp);
			if(outTemp.sys_info.sqlcode==0)
			{
				this.EFMsgInfo="修改成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));		
			}
			else
			{
				this.EFMsgInfo="修改失败！";
				// The server message replaces the generic failure text.
				this.EFMsgInfo=outTemp.sys_info.msg;
				ef_args.buttonStatusHold = true;
			}
			
		}

		private void FormIQMF13_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing=true;
			// Leaves only the column captioned "选择" editable, so before a delete only the
			// selection can change.
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
				if(this.efGrid1.Cols[i].Caption=="选择")
					this.efGrid1.Cols[i].AllowEditing=true;
				else
					this.efGrid1.Cols[i].AllowEditing=false;
		}

		private void FormIQMF13_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
				this.efGrid1.Cols[i].AllowEditing=true;
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			this.EFMsgInfo=" 你取消了删除！";

		}

		private void FormIQMF13_EF_DO_F5(object sender, EF.EF_Args e)
		{
			this.EFMsgInfo="";
			//判断记录区是否有选中的值
			if(this.efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo="操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
				return;
			}
			EIInfo inTemp= new EIInfo();
			inTemp.SetBlockVal(this.efGrid1);
			EIInfo outTemp=EI.EITuxedo.CallService("iqmf13_del",inTemp);
			if(outTemp.sys_info.sqlcode==0)
			{
				this.EFMsgInfo="删除成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));		
			}
			else
			{
				this.EFMsgInfo="删除失败！";
				this.EFMsgInfo=outTemp.sys_info.msg;

			}
			// The failure branch does not return, so columns are re-enabled after both success and
			// failure.
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
				this.efGrid1.Cols[i].AllowEditing=true;
		}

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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF13));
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
			this.efGrid1.EFCols = 11;
			this.efGrid1.EFRows = 2;
			this.efGrid1.EFUserCols = 10;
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
			// FormIQMF13
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox2);
			this.Controls.Add(this.efGroupBox1);
			this.Name = "FormIQMF13";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF13_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF13_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF13_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF13_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF13_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF13_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF13_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF13_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF13_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF13_EF_DO_F2);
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
