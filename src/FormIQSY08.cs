/*
 * A statistics-month query screen that loads rows into a grid through the "iqsy08_inq" service and
 * adds, edits and deletes rows through the "iqsy08_ins", "iqsy08_upd" and "iqsy08_del" services.
 * F2 runs the query. F3, F4 and F5 each have a pre, do and cancel handler: the pre handler opens a
 * new row or sets which columns can be edited, the do handler packs the grid into an EIInfo and
 * calls the service, and the cancel handler undoes the pre step. After a successful add, edit or
 * delete, the grid is queried again, taking the month from column 2 of the current grid row.
 */
using System;
using EI;
using EF;
using System.Windows.Forms;
namespace IQ
{
	/// <summary>
	/// FormIQSY08 功能描述:年度物流状况统计
	/// </summary>
	public class FormIQSY08 : EFForm
	{
		private System.ComponentModel.IContainer components = null;
		private EFGrid efGrid1;
		private EFGroupBox efGroupBox1;
		private EFGroupBox efGroupBox2;
		private EFLabelText efLabelText1;

		public FormIQSY08()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// These override the designer values: the grid starts with a single row, and month
			// input is capped at 6 characters instead of the 32767 set in InitializeComponent.
			this.efGrid1.Rows.Count = 1;
			this.efLabelText1.EFLen = 6;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQSY08));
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
			this.efGrid1.ColumnInfo = ((string)(resources.GetObject("efGrid1.ColumnInfo")));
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
			this.efGroupBox1.Text = "多记录区\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000（计量单位：吨）";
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
			// FormIQSY08
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox2);
			this.Controls.Add(this.efGroupBox1);
			this.Name = "FormIQSY08";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY08_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY08_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY08_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY08_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY08_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY08_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY08_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY08_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY08_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSY08_EF_DO_F2);
			this.Controls.SetChildIndex(this.efGroupBox1, 0);
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.efGroupBox1.ResumeLayout(false);
			this.efGroupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sends the month as column STAT_MON, row 1. A nonzero sqlcode shows the service message
		/// and an empty result shows a notice; both shrink the grid to one row. Otherwise the first
		/// returned block fills the grid.
		/// </summary>
		public void query(string queryString)
		{
			EIInfo info = new EIInfo();
			info.SetColName(1,"STAT_MON") ;

			info.SetColVal(1,1,queryString);

			EIInfo outInfo = EITuxedo.CallService("iqsy08_inq",info);
		
			if(outInfo.sys_info.sqlcode != 0)
			{
				EFMsgInfo = outInfo.sys_info.msg ;
				this.efGrid1.Rows.Count = 1;
			}
			else
			{
				if(outInfo.blk_info[0].Row == 0)
				{
					EFMsgInfo = "查询成功,没有查询到记录！";
					this.efGrid1.Rows.Count = 1;
				}
				else
				{   
					outInfo.GetBlockVal(this.efGrid1);
				}
			}
		}

		private void FormIQSY08_EF_DO_F2(object sender, EF.EF_Args e)
		{
			// The month text is trimmed before the empty check and before it is passed to query.
			if (this.efLabelText1.EFEnterText.Trim().Length == 0)
			{
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
				return;
			}
			query(this.efLabelText1.EFEnterText.Trim() );
		}

		private void FormIQSY08_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
				this.efGrid1.Rows.Add();

				this.efGrid1[this.efGrid1.EFUserRows, "check_option"] = true;
				this.efGrid1.Enabled = true;
				// Zero-pads the month, so month 3 becomes "03" and year plus month is six
				// characters. That matches the six-character STAT_MON check in the F3 do handler.
				string month = System.DateTime.Now.Month.ToString();
				if (month.Length == 1)
					month='0'+month ;
				string systime = System.DateTime.Now.Year.ToString()+month;
				this.efGrid1[this.efGrid1.EFUserRows, "stat_mon"]  = systime;
				this.efGrid1.Cols["stat_mon"].AllowEditing = true;
				this.efGrid1.Cols["PROJECT_NAME"].AllowEditing = true;

		}

		private void FormIQSY08_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count-1);
			this.efGrid1.Enabled = true;
		}

		private void FormIQSY08_EF_DO_F3(object sender, EF.EF_Args e)
		{

			EIInfo info = new EIInfo();

			info.SetBlockVal(this.efGrid1);

			// Checks run in this order: project name not blank, seq_no at most 3 characters,
			// STAT_MON exactly 6 characters. Each failure sets buttonStatusHold and no service is
			// called.
			if (this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows,"PROJECT_NAME").Trim().Length == 0)
			{
				EFMsgInfo = "项目名称不能为空" ;
				ef_args.buttonStatusHold = true ;
				return ;
			}

			if (this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows,"seq_no").Trim().Length > 3)
			{
				EFMsgInfo = "序列号不能超过3位!" ;
				ef_args.buttonStatusHold = true ;
				return ;

			}

			if (info.GetColVal(1,"STAT_MON").ToString().Length != 6)
			{
				EFMsgInfo = "统计日期应为6位！" ;
				ef_args.buttonStatusHold = true ;
			}
			else
			{

				EIInfo outInfo = EITuxedo.CallService("iqsy08_ins",info);
			
				if(outInfo.sys_info.sqlcode == 0)
				{
					query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
					EFMsgInfo = "新增成功！";
				}
				else
				{
					// An sqlcode of -1 from the insert service gets its own uniqueness message;
					// any other nonzero code gets a general failure message.
					if(outInfo.sys_info.sqlcode == -1)
					{

						EFMsgInfo = "新增失败！违反唯一性原则！" ;
						ef_args.buttonStatusHold = true ;
						return ;
					}
					else
					{
						EFMsgInfo = "新增失败！";
						ef_args.buttonStatusHold = true ;
						return ;
					}
				}
				ef_args.buttonStatusHold = false;
				this.efGrid1.Enabled=true;
			}
		}

		private void FormIQSY08_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = true;
			// For editing, every column except STAT_MON and PROJECT_NAME is editable.
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
				if (this.efGrid1.Cols[i].Name == "STAT_MON" || this.efGrid1.Cols[i].Name == "PROJECT_NAME" )
					this.efGrid1.Cols[i].AllowEditing=false;
				else
					this.efGrid1.Cols[i].AllowEditing=true;
		}

		private void FormIQSY08_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.Enabled = true;
			query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
		}

		private void FormIQSY08_EF_DO_F4(object sender, EF.EF_Args e)
		{

			EIInfo info = new EIInfo();
			this.EFMsgInfo = "";
			// Both update and delete refuse to call the service when the grid's selection count is
			// zero.
			if (this.efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}

			info.SetBlockVal(this.efGrid1);
			 
			EIInfo outInfo = EITuxedo.CallService("iqsy08_upd",info);
							
			if(outInfo.sys_info.sqlcode == 0)
			{
				EFMsgInfo = "修改成功！";
				query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			}
			else
			{
				EFMsgInfo = "修改失败！" ;
				// The service message replaces the generic failure text set just before.
				EFMsgInfo = outInfo.sys_info.msg;
				ef_args.buttonStatusHold = true;
				return ;
			}
		}

		private void FormIQSY08_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = true;
			// Only the column captioned "选择" stays editable, so during delete the user can only
			// tick rows.
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
				if (this.efGrid1.Cols[i].Caption == "选择")
					this.efGrid1.Cols[i].AllowEditing=true;
				else
					this.efGrid1.Cols[i].AllowEditing=false;
		}

		private void FormIQSY08_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			// Undoes the F5 pre step by making every column editable again, then reloads the grid.
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
				this.efGrid1.Cols[i].AllowEditing=true;
			query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			EFMsgInfo = " 你取消了删除！";

		}

		private void FormIQSY08_EF_DO_F5(object sender, EF.EF_Args e)
		{
			this.EFMsgInfo = "";
			if (this.efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
			EIInfo info = new EIInfo();
			info.SetBlockVal(this.efGrid1);
			EIInfo outInfo = EITuxedo.CallService("iqsy08_del",info);
			
			if(outInfo.sys_info.sqlcode == 0)
			{
				EFMsgInfo = "删除成功！";
				query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			}
			else
			{
				EFMsgInfo = "删除失败！";
				EFMsgInfo = outInfo.sys_info.msg;
			}
			// Column editing is restored whether the delete succeeded or failed.
			for(int i=0;i<this.efGrid1.Cols.Count;i++)
			{
				this.efGrid1.Cols[i].AllowEditing = true; 
			}

		}
	}
}
