/*
 * A WinForms screen for records keyed by a statistics date and a notice number, with query, add,
 * modify and delete going through EITuxedo services named iqsa04_inq, iqsa04_ins, iqsa04_upd and
 * iqsa04_del. The F2 to F5 button events of the EF base form are wired in InitializeComponent. The
 * PRE and CANCEL handlers set up or undo grid editing around each DO handler. Each successful
 * write calls query again, passing the displayed value in column 2 of the current grid row, so the
 * grid reloads from the server.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using EF;
using EI;

namespace IQ
{
	public class FormIQSA04 : EF.EFForm
	{
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGrid efGrid1;
		private System.ComponentModel.IContainer components = null;
		public FormIQSA04()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Keeps only the header row, so the grid starts empty.
			efGrid1.Rows.Count=1;
			// Overrides the designer's 32767, limiting the date field to 8 characters.
			efLabelText1.EFLen = 8;
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{	
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQSA04));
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
			this.efGroupBox2.Location = new System.Drawing.Point(28, 56);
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
			// efGroupBox1
			// 
			this.efGroupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.efGroupBox1.Controls.Add(this.efGrid1);
			this.efGroupBox1.Location = new System.Drawing.Point(28, 139);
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
			// FormIQSA04
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox1);
			this.Controls.Add(this.efGroupBox2);
			this.Name = "FormIQSA04";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA04_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA04_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA04_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA04_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA04_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA04_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA04_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA04_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA04_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA04_EF_DO_F2);
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			this.Controls.SetChildIndex(this.efGroupBox1, 0);
			this.efGroupBox2.ResumeLayout(false);
			this.efGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Returns the current year and two-digit month, for example month 7 gives "07", so the
		/// result is yyyyMM, six characters.
		/// </summary>
		public string getTime()
		{
			string month;
			string year;
			year=System.DateTime.Now.Year.ToString();
			month=System.DateTime.Now.Month.ToString();
                           if(month.Length==1)
			month='0'+month;
			return year+month;
		}


		/// <summary>
		/// Sends the text as stat_data in row 1, column 1 of a one-row request.
		/// </summary>
		public void query(string  queryString)
		{
			EIInfo in_EIInfo = new EIInfo();
			in_EIInfo.SetColName(1,"stat_data");
			in_EIInfo.SetColVal(1,1,queryString);
			EIInfo out_EIInfo =  EITuxedo.CallService("iqsa04_inq",in_EIInfo);

			// On any nonzero sqlcode, or on zero rows, the grid is cut back to its header row and
			// a message is shown, so stale rows never stay visible.
			if(out_EIInfo.sys_info.sqlcode != 0)
			{
				base.EFMsgInfo = out_EIInfo.sys_info.msg;
				efGrid1.Rows.Count=1;
				return;
			}	
			if(out_EIInfo.blk_info[0].Row==0)
			{
				base.EFMsgInfo = "查询成功,没有查询到记录！";
				efGrid1.Rows.Count=1;
				return;
			}	
			out_EIInfo.GetBlockVal(efGrid1);
		

		}
		

	
		private void FormIQSA04_EF_DO_F2(object sender, EF.EF_Args e)
		{	
			// Only checks that the trimmed text is non-empty. The 8-character limit comes from
			// EFLen.
			if (efLabelText1.EFEnterText.Trim().Length==0)
			{
				System.Windows.Forms.MessageBox.Show("请输入查询条件!格式如 20060908", "提示信息");
				return ;
			}

			query(efLabelText1.EFEnterText.Trim());
		
		}

		private void FormIQSA04_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			// The new row's check_option, stat_data and editable columns are set at index
			// EFUserRows. Today's date is padded to yyyyMMdd, so it has the eight digits DO_F3
			// requires.
			efGrid1.Rows.Add();
			efGrid1[efGrid1.EFUserRows, "check_option"] = true;
			efGrid1.Enabled = true;
			string month;
			string day;
			string time;
			month=System.DateTime.Now.Month.ToString();
			day=System.DateTime.Now.Day.ToString();

			if (month.Length==1)
				month='0'+month;
			if(day.Length==1)
				day='0'+day;

			time=System.DateTime.Now.Year.ToString() +month+day;
			efGrid1[efGrid1.EFUserRows,"stat_data"]=time;
			efGrid1.Cols["stat_data"].AllowEditing = true;
			efGrid1.Cols["notify_no"].AllowEditing = true;
		}

		private void FormIQSA04_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Drops the last row, the one PRE_DO_F3 appended.
			efGrid1.Rows.Remove(efGrid1.Rows.Count-1);
			efGrid1.Enabled = true;
		}
		private void FormIQSA04_EF_DO_F3(object sender, EF.EF_Args e)
		{		
			EIInfo in_EIInfo = new EIInfo();
			in_EIInfo.SetBlockVal(efGrid1);
			EIInfo out_EIInfo;
			// Both checks set buttonStatusHold and return before the service call, so nothing is
			// sent while notify_no is blank or stat_data is not exactly 8 characters.
			if (efGrid1.GetDataDisplay(efGrid1.EFUserRows,"notify_no").Trim().Length==0)
			{
				base.EFMsgInfo ="通知单号不能为空";
				ef_args.buttonStatusHold = true;
				return;
			}
			if (in_EIInfo.GetColVal(1,"stat_data").ToString().Length!=8)
			{
				base.EFMsgInfo ="统计日期应为八位！";
				ef_args.buttonStatusHold = true;
				return;
			}
			out_EIInfo = EITuxedo.CallService("iqsa04_ins",in_EIInfo);

			if(out_EIInfo.sys_info.sqlcode == 0)
			{
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				base.EFMsgInfo ="新增成功！";
			}
			else if(out_EIInfo.sys_info.sqlcode == -1)
			{
				base.EFMsgInfo ="新增失败！违反唯一性原则！";
				ef_args.buttonStatusHold = true;
				return;
			}
			else
			{
				base.EFMsgInfo ="新增失败！";
				ef_args.buttonStatusHold = true;
				return;
			}

			ef_args.buttonStatusHold = false;
			efGrid1.Enabled = true;
		}

		private void FormIQSA04_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = true;

			for(int i = 0; i < efGrid1.Cols.Count; i++) 
			{
				// stat_data and notify_no are locked during modify, while every other column is
				// editable.
				if (efGrid1.Cols[i].Name == "stat_data" || efGrid1.Cols[i].Name == "notify_no" )
					efGrid1.Cols[i].AllowEditing = false;
				else
					efGrid1.Cols[i].AllowEditing = true;
			}
			efGrid1.Enabled = true;	
		}

		private void FormIQSA04_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.Enabled = true;
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
		}

		private void FormIQSA04_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo in_EIInfo = new EIInfo();
			base.EFMsgInfo = "";
			if(efGrid1.EFChoiceCount==0)
			{
				base.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}	
			in_EIInfo.SetBlockVal(efGrid1);
			for(int i=1;i<efGrid1.Rows.Count;i++)
			{
				// Every checked row's stat_data must start with the current yyyyMM. One row from
				// another month aborts the whole update before any service call.
				if(efGrid1[i,"check_option"].Equals(true) && !efGrid1[i,"stat_data"].ToString().StartsWith(getTime()))
				{
					System.Windows.Forms.MessageBox.Show("只能修改当月数据！");
    					ef_args.buttonStatusHold = true;	
					return;
				}
			}
			EIInfo out_EIInfo = EITuxedo.CallService("iqsa04_upd",in_EIInfo);

			if(out_EIInfo.sys_info.sqlcode == 0)
			{
				base.EFMsgInfo = "修改成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			}
			else
			{
				// This message is overwritten at once by the service's own message.
				base.EFMsgInfo = "修改失败！";
				base.EFMsgInfo = out_EIInfo.sys_info.msg;
				ef_args.buttonStatusHold = true;
			}
		}

		private void FormIQSA04_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
		
			efGrid1.AllowEditing = true;

			for(int i = 0; i < efGrid1.Cols.Count; i++) 
			{
				// Only the column captioned 选择 stays editable, so rows can be selected for
				// deletion but not changed.
				if (efGrid1.Cols[i].Caption == "选择")
					efGrid1.Cols[i].AllowEditing = true;
				else
					efGrid1.Cols[i].AllowEditing = false;
			}



		}

		private void FormIQSA04_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			
			// Restores editing on every column that PRE_DO_F5 locked.
			for(int i = 0; i < efGrid1.Cols.Count; i++) 
				efGrid1.Cols[i].AllowEditing = true;

			
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
                           base.EFMsgInfo= " 你取消了删除！";

		}

		private void FormIQSA04_EF_DO_F5(object sender, EF.EF_Args e)
		{
			base.EFMsgInfo = "";
			if(efGrid1.EFChoiceCount==0)
			{
				base.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
			EIInfo in_EIInfo = new EIInfo();
			in_EIInfo.SetBlockVal(efGrid1);
			EIInfo out_EIInfo = EITuxedo.CallService("iqsa04_del",in_EIInfo);
			if(out_EIInfo.sys_info.sqlcode == 0)
			{
				base.EFMsgInfo = "删除成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			}
			else
			{
				base.EFMsgInfo = "删除失败！";
				base.EFMsgInfo = out_EIInfo.sys_info.msg;
			}

			// Editing is restored whether or not the delete succeeded.
			for(int i=0; i < efGrid1.Cols.Count; i++) 
				efGrid1.Cols[i].AllowEditing = true;
		}
	}
}
