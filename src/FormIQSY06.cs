/*
 * Maintains monthly records keyed by a six-character month and a first-level department, driven by
 * function-key events from the EF base form: F2 queries, F3 adds one row, F4 modifies, F5 deletes
 * and F6 adds one row per department. For each key, the PRE handler prepares the grid, the DO
 * handler validates and sends the whole grid through EIInfo.SetBlockVal to an iqsy06 Tuxedo
 * service, and the CANCEL handler undoes the preparation. After a successful write, query reloads
 * the grid, using column 2 of the current row as the month. On failure, ef_args.buttonStatusHold
 * is set to true. rowsBeforeF6 carries the row count from F6 preparation to F6 cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using EF;
using EI;
namespace IQ
{
	public class FormIQSY06 : EF.EFForm
	{
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGrid efGrid1;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Saved before the department service is called, so it is set even when that call fails.
		/// </summary>
		private int rowsBeforeF6;  //F6 增加的行之前的行数，取消时删到这里
		public FormIQSY06()
		{
			InitializeComponent();
			// Cuts the grid to one row, dropping the second row the designer creates, so the form
			// opens without records.
			this.efGrid1.Rows.Count=1;   
			// Overrides the designer's EFLen of 32767, limiting the month entry to six characters,
			// as in the 200609 hint.
			this.efLabelText1.EFLen=6;   
			
		}
		/// <summary>
		/// Pads single-digit months, so month 3 becomes "03" and the result is the year followed by
		/// 03.
		/// </summary>
		public string getTime()
		{
			string month=DateTime.Now.Month.ToString();
			if(month.Length==1)month='0'+month;
			return System.DateTime.Now.Year.ToString()+month;	
		}

		/// <summary>
		/// The month goes into row 1, column 1 as stat_mon; an error or an empty result cuts the
		/// grid back to one row, otherwise GetBlockVal fills it.
		/// </summary>
		public void query(string queryString)
		{ 
			EI.EIInfo info=new EI.EIInfo();
			info.SetColName(1,"stat_mon");
			info.SetColVal(1,1,queryString);
			EI.EIInfo outInfo=EI.EITuxedo.CallService("iqsy06_inq",info);

			if(outInfo.sys_info.sqlcode!=0)
			{
				this.EFMsgInfo=outInfo.sys_info.msg;
				this.efGrid1.Rows.Count=1;
			}
			else
			{
				if(outInfo.blk_info[0].Row==0)
				{
					this.EFMsgInfo="查询成功,没有查询到记录！";
					this.efGrid1.Rows.Count=1;
				}
				else
					outInfo.GetBlockVal(this.efGrid1);
			}
		}

		private void FormIQSY06_EF_DO_F2(object sender, EF.EF_Args e)
		{
			// Blank or whitespace-only input only shows a prompt; no service is called.
			if(this.efLabelText1.EFEnterText.Trim().Length==0)
			{
				System.Windows.Forms.MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
			}
			else
				query(this.efLabelText1.EFEnterText.Trim());
		}

		private void FormIQSY06_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			this.efGrid1.Rows.Add();
			// After Rows.Add, EFUserRows indexes the new last row, which is ticked and given the
			// current month.
			this.efGrid1[this.efGrid1.EFUserRows,"check_option"]=true;
			this.efGrid1.Enabled=true;
			string month=DateTime.Now.Month.ToString();
			if(month.Length==1)month='0'+month;
			string tempTime=System.DateTime.Now.Year.ToString()+month; 
			this.efGrid1[this.efGrid1.EFUserRows,"stat_mon"]=tempTime;
			// Reopens the month and department-name columns that F4 preparation locks.
			this.efGrid1.Cols["stat_mon"].AllowEditing=true;
			this.efGrid1.Cols["dept_l1_name"].AllowEditing=true;
		}

		private void FormIQSY06_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Removes the last row, the one F3 preparation appended.
			this.efGrid1.Rows.Remove( this.efGrid1.Rows.Count-1);
			this.efGrid1.Enabled=true;
		}

		private void FormIQSY06_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EI.EIInfo info=new EI.EIInfo();
			info.SetBlockVal(this.efGrid1);
			// The code check uses the last user row, while the month check reads row 1 of the
			// packed block.
			if(this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows,"dept_l1_code").Trim().Length==0)
			{
				this.EFMsgInfo="分厂代码不能为空";
				this.ef_args.buttonStatusHold=true;
				return;
			}
			// Only the length is checked, not the characters.
			if(info.GetColVal(1,"stat_mon").ToString().Length!=6)
			{
				this.EFMsgInfo="统计月份应为六位！";
				this.ef_args.buttonStatusHold=true;
				return;
			}
			EI.EIInfo outInfo=EI.EITuxedo.CallService("iqsy06_ins",info);

			// 0 reloads the grid; -1 is reported as a uniqueness violation; any other code is a
			// generic failure. Both failure branches return before the hold flag is cleared.
			if(outInfo.sys_info.sqlcode==0)
			{
				this.query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
				this.EFMsgInfo="新增成功！";
			}
			else
				if(outInfo.sys_info.sqlcode==-1)
			{
				this.EFMsgInfo="新增失败！违反唯一性原则！";
				this.ef_args.buttonStatusHold=true;
				return;
			}
				else
			{
				this.EFMsgInfo="新增失败！";
				this.ef_args.buttonStatusHold=true;
				return;
			}

			this.ef_args.buttonStatusHold=false;
			this.efGrid1.Enabled=true;
		}

		private void FormIQSY06_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing=true;
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
			{
				// Month, department code and name are locked during modify; every other column
				// becomes editable.
				if(this.efGrid1.Cols[i].Name=="stat_mon"||this.efGrid1.Cols[i].Name=="dept_l1_code"||this.efGrid1.Cols[i].Name=="dept_l1_name")
					this.efGrid1.Cols[i].AllowEditing=false;
				else
					this.efGrid1.Cols[i].AllowEditing=true;
			}
			this.efGrid1.Enabled=true;		
		}
		private void FormIQSY06_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.Enabled = true;                  //grid活动
			// Discards unsaved edits by reloading the month shown in column 2 of the current row.
			this.query(this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));

		}

		private void FormIQSY06_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EI.EIInfo info=new EI.EIInfo();
			this.EFMsgInfo="";
			// Zero ticked rows means nothing is sent to the update service.
			if(this.efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo="操作前请先选择记录！";
				this.ef_args.buttonStatusHold=true;
			}
			else
			{
				
				info.SetBlockVal(this.efGrid1);

				EI.EIInfo outInfo=EI.EITuxedo.CallService("iqsy06_upd",info);
				if(outInfo.sys_info.sqlcode==0)
				{
					this.EFMsgInfo="修改成功！";
					this.query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
				}
				else
				{

					this.EFMsgInfo="修改失败！";
                   this.EFMsgInfo=outInfo.sys_info.msg;
                   this.ef_args.buttonStatusHold = true;
				}

			}
		}

		private void FormIQSY06_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			
			this.efGrid1.AllowEditing=true;
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
			{
				// Only the selection column stays editable, so the user can tick rows but not
				// change their values.
				if(this.efGrid1.Cols[i].Caption=="选择")this.efGrid1.Cols[i].AllowEditing=true;
				else this.efGrid1.Cols[i].AllowEditing=false;
			}
		}

		private void FormIQSY06_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			// Restores editing on every column that F5 preparation locked, then reloads.
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
			{
				this.efGrid1.Cols[i].AllowEditing=true;
			}	
			this.query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			this.EFMsgInfo=" 你取消了删除！";
		}

		private void FormIQSY06_EF_DO_F5(object sender, EF.EF_Args e)
		{
			this.EFMsgInfo="";
			if(this.efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo="操作前请先选择记录！";
				this.ef_args.buttonStatusHold=true;
				return ;
			}
			
			EI.EIInfo info=new EI.EIInfo();
			info.SetBlockVal(this.efGrid1);//set EIInfo from EFGrid
			EI.EIInfo outInfo=EI.EITuxedo.CallService("iqsy06_del",info);
			if(outInfo.sys_info.sqlcode==0)
			{
				this.EFMsgInfo="删除成功！";
				this.query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			}
			else
			{
				this.EFMsgInfo="删除失败！";
				this.EFMsgInfo=outInfo.sys_info.msg;			
			}
			// Runs after both success and failure, so the columns locked by F5 preparation are
			// always unlocked.
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
			{
				this.efGrid1.Cols[i].AllowEditing=true;
			}	

		}

		private void efGrid1_CellButtonClick(object sender, RowColEventArgs e)
		{
			
		    // Only the department-name column opens a picker; a single-space name is sent to
		    // acaami_inq.
		    if(this.efGrid1.Cols[e.Col].Name=="dept_l1_name")
			{
				EI.EIInfo info=new EI.EIInfo();
				info.SetColName(1,"dept_l1_name");
				info.SetColVal(1,1," ");
				EI.EIInfo outInfo=EI.EITuxedo.CallService("acaami_inq",info);
				if(outInfo.sys_info.flag<0)
				{
					System.Windows.Forms.MessageBox.Show(outInfo.sys_info.msg.ToString(),"查询出错!");
					return;
				}
				int index=outInfo.GetDropDownChoice(EF.EFFunction.EFGetRectangle(this.efGrid1,e.Row,e.Col),15,"dept_l1_name","dept_l1_code");
				// -1 means nothing was picked; otherwise both name and code are copied, filling
				// the code column, which the user never types into.
				if(index!=-1)
				{
					this.efGrid1[e.Row,"dept_l1_name"]=outInfo.GetColVal(index,"dept_l1_name");
					this.efGrid1[e.Row,"dept_l1_code"]=outInfo.GetColVal(index,"dept_l1_code");
				}
			}
		}
		/*一次增加分厂*/
		private void FormIQSY06_EF_PRE_DO_F6(object sender, EF.EF_Args e)
		{
			this.rowsBeforeF6=this.efGrid1.EFUserRows;
			EI.EIInfo info=new EI.EIInfo();	
			EI.EIInfo outInfo=EI.EITuxedo.CallService("acaami_inq",info);
			if(outInfo.sys_info.sqlcode!=0)
			{
				this.EFMsgInfo=outInfo.sys_info.msg;
				this.ef_args.buttonStatusHold=true;
				return;
			}
			// Adds one ticked row per returned department, numbered 1 to Row, each stamped with
			// getTime's month.
			for(int i=1;i<outInfo.blk_info[0].Row+1;i++)
			{
				this.efGrid1.Rows.Add();
				this.efGrid1[this.efGrid1.EFUserRows,"check_option"]=true;
				this.efGrid1[this.efGrid1.EFUserRows,"stat_mon"]=this.getTime();
				this.efGrid1[this.efGrid1.EFUserRows,"dept_l1_name"]=outInfo.GetColVal(i,"dept_l1_name");
				this.efGrid1[this.efGrid1.EFUserRows,"dept_l1_code"]=outInfo.GetColVal(i,"dept_l1_code");


			}
			this.efGrid1.Enabled=true;
			this.efGrid1.Cols["stat_mon"].AllowEditing=true;
			this.efGrid1.Cols["dept_l1_name"].AllowEditing=true;

		}

		private void FormIQSY06_EF_DO_F6(object sender, EF.EF_Args e)
		{
			EI.EIInfo info=new EI.EIInfo();
			info.SetBlockVal(this.efGrid1);
			EI.EIInfo outInfo;
			// Checks only the last N grid rows, where N is the packed block's row count; with 10
			// user rows and N = 4, rows 7 to 10 are checked.
			int i=this.efGrid1.EFUserRows-info.blk_info[0].Row+1;
			while(i<=this.efGrid1.EFUserRows)
			{
				if(this.efGrid1.GetDataDisplay(i,"dept_l1_name").Trim().Length==0)
				{
					this.EFMsgInfo="一级部门名称不能为空";
					this.ef_args.buttonStatusHold=true;
					return;
				}
				if(this.efGrid1.GetDataDisplay(i,"stat_mon").Trim().Length!= 6)
				{
					this.EFMsgInfo="统计月份应为六位！";
					this.ef_args.buttonStatusHold=true;
					return;
				}
				i++;
			}
			outInfo=EI.EITuxedo.CallService("iqsy06_ins",info);

			if(outInfo.sys_info.sqlcode==0)
			{
				this.query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
				this.EFMsgInfo="新增成功！";
			}
			else
				if(outInfo.sys_info.sqlcode==-1)
			{
				this.EFMsgInfo="新增失败！违反唯一性原则！";
				this.ef_args.buttonStatusHold=true;
				return;
			}
				else
			{
				this.EFMsgInfo="新增失败！";
				this.ef_args.buttonStatusHold=true;
				return;
			}

			this.ef_args.buttonStatusHold=false;
			this.efGrid1.Enabled=true;
		}

		private void FormIQSY06_EF_CANCEL_DO_F6(object sender, EF.EF_Args e)
		{
			// Resets the user-row count to the value saved when F6 preparation began.
			this.efGrid1.EFUserRows = this.rowsBeforeF6;
			this.efGrid1.Enabled=true;
		}


		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only on explicit disposal, not during finalization.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(FormIQSY06));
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
			this.efGroupBox1.Location = new System.Drawing.Point(29, 150);
			this.efGroupBox1.Name = "efGroupBox1";
			this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
			this.efGroupBox1.TabIndex = 10;
			this.efGroupBox1.Text = "多记录区";
			// 
			// efGrid1
			// 
			this.efGrid1.ColumnInfo=resources.GetString("efGrid1.ColumnInfo");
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
			this.efGrid1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_CellButtonClick);
			// 
			// FormIQSY06
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox1);
			this.Controls.Add(this.efGroupBox2);
			this.Name = "FormIQSY06";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_PRE_DO_F5);
			this.EF_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_DO_F6);
			this.EF_CANCEL_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_CANCEL_DO_F6);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_CANCEL_DO_F3);
			this.EF_PRE_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_PRE_DO_F6);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY06_EF_DO_F2);
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			this.Controls.SetChildIndex(this.efGroupBox1, 0);
			this.efGroupBox2.ResumeLayout(false);
			this.efGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
