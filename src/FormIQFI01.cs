/*
 * A WinForms maintenance screen for monthly records keyed by statistic month and project name,
 * driven by the EF function-key bar: F2 queries one month, F3 adds a row, F4 updates, F5 deletes,
 * F6 bulk-adds one row per code-table entry and F8 opens form IQFI02. Most keys have a PRE handler
 * that prepares the grid, a DO handler that packs the grid into an EIInfo and calls a Tuxedo
 * service, and a CANCEL handler that undoes the preparation. After a successful write, query is
 * called with column 2 of the current row as the month, so the grid reloads that month.
 * efGrid1_BeforeEdit decides which cells may be edited, using the current button number and the
 * column UserData markers.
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
	public class FormIQFI01 : EF.EFForm
	{
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGrid efGrid1;
		private System.ComponentModel.IContainer components = null;
		private int rowsBeforeF6;  //F6 增加的行之前的行数，取消时删到这里

		public FormIQFI01()
		{
			InitializeComponent();
			Init_EFGrid1_UserData();
			// Setting Rows.Count to 1 keeps only row 0 and drops the data rows that the designer's
			// Rows.Count of 2 created.
			this.efGrid1.Rows.Count = 1;
			// Overrides the designer's EFLen of 32767, so the month field holds at most six
			// characters.
			this.efLabelText1.EFLen = 6;
			// The "|..." ComboList gives these cells a button that raises CellButtonClick, which
			// opens the code-table picker in efGrid1_CellButtonClick.
			this.efGrid1.Cols["project_name"].ComboList = "|...";
			this.efGrid1.Cols["item_code"].ComboList = "|...";
		}

		#region 权限构件设置
		/// <summary>
		/// The markers are read only by case 3 of efGrid1_BeforeEdit, which blocks editing of
		/// columns marked 2.
		/// </summary>
		private void Init_EFGrid1_UserData()
		{
			//1 : 允许维护列 2 : 不允许维护的列
			this.efGrid1.Cols["check_option"].UserData = 1;
			this.efGrid1.Cols["stat_mon"].UserData = 2;
			this.efGrid1.Cols["project_name"].UserData = 2;
			this.efGrid1.Cols["item_code"].UserData = 2;
		}

		#endregion

		/// <summary>
		/// Pads a one-digit month with '0', so month 9 gives "09" and a four-digit year gives a
		/// six-character result that passes the F6 length check.
		/// </summary>
		public string getTime()
		{
			string m;
			string y = System.DateTime.Now.Year.ToString();
			m = System.DateTime.Now.Month.ToString();
			if(m.Length == 1)
				m = '0' + m;
			string queryString = y + m;
			return queryString;
		}

		/// <summary>
		/// Sends the month as column stat_mon, row 1, to iqfi01_inq. A service error or an empty
		/// result clears the grid, and any other result replaces the grid contents through
		/// GetBlockVal.
		/// </summary>
		public void query(string queryString)
		{
			EIInfo si,so;
			si = new EIInfo();
			si.SetColName(1,"stat_mon");
			si.SetColVal(1,1,queryString);
			
			so = EITuxedo.CallService("iqfi01_inq",si);

			if (so.sys_info.sqlcode != 0)
			{
				this.EFMsgInfo = so.sys_info.msg;
				this.efGrid1.Rows.Count = 1;
				return;
			}
			
			if(so.blk_info[0].Row == 0)
			{
				this.EFMsgInfo = "查询成功,没有查询到记录！";
				this.efGrid1.Rows.Count = 1;
			}else{
				so.GetBlockVal(this.efGrid1);
			}
					
		}
		#region 查询
		private void FormIQFI01_EF_DO_F2(object sender, EF.EF_Args e)
		{
			// Only empty input is rejected here. EFLen limits the length, but the format is not
			// checked.
			if(this.efLabelText1.EFEnterText.Trim().Length == 0 )
			{
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
				return;
			}
			query(this.efLabelText1.EFEnterText.Trim());
		
			
		}
		#endregion

		#region 新增
		private void FormIQFI01_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			// After Add the code treats EFUserRows as the index of the new last row, and all the
			// following writes target that row.
			this.efGrid1.Rows.Add();
			this.efGrid1[this.efGrid1.EFUserRows,"check_option"] = true;
			//统计月份默认为当前月份，以后可以修改
			string month = System.DateTime.Now.Month.ToString();
			if(month.Length == 1)
				month = '0' +month;
			string queryString = System.DateTime.Now.Year.ToString() + month;
			this.efGrid1[this.efGrid1.EFUserRows,"stat_mon"] = queryString;
			this.efGrid1.AllowEditing = true;
		}

		private void FormIQFI01_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Removes the last grid row, which is the row that PRE_DO_F3 appended.
			this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count-1);
			this.efGrid1.AllowEditing = false;
		}

		/// <summary>
		/// The whole grid is packed into si. The project name is checked on the last grid row, but
		/// the month is checked on block row 1 of si.
		/// </summary>
		private void FormIQFI01_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EIInfo si,so;

			si = new EIInfo();
			si.SetBlockVal(this.efGrid1);

			if(this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows,"project_name").Trim().Length == 0)
			{
				this.EFMsgInfo = "项目名称不能为空";
				ef_args.buttonStatusHold = true;
				return;
			}
			if(si.GetColVal(1,"stat_mon").ToString().Length != 6)
			{
				this.EFMsgInfo = "统计月份应为六位！";
				ef_args.buttonStatusHold = true;
				return;
			}
			so = EITuxedo.CallService("iqfi01_ins",si);

			if (so.sys_info.sqlcode == 0)
			{
				this.EFMsgInfo = "新增成功！";
				query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			}
			else if (so.sys_info.sqlcode == -1)
			{
				this.EFMsgInfo = "新增失败！违反唯一性原则！统计月份，项目名称为联合主键！";
				ef_args.buttonStatusHold = true;
				return;
			}
			else
			{
				this.EFMsgInfo = "新增失败！";
				ef_args.buttonStatusHold = true;
				return;
			}

			// This is reached only on success, because both failure branches return first.
			ef_args.buttonStatusHold = false;
			this.efGrid1.AllowEditing = false;

		}
		
		#endregion

		#region 修改
		private void FormIQFI01_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = true;
		}

		/// <summary>
		/// Reloading the month throws away any unsaved edits made during F4.
		/// </summary>
		private void FormIQFI01_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = false;
			query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
		}
		private void FormIQFI01_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo si,so;
			
			EFMsgInfo = "";
			
			// EFChoiceCount of 0 means no row is checked, so the service is never called.
			if(this.efGrid1.EFChoiceCount == 0)
			{
				this.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
			si = new EIInfo();
			
			si.SetBlockVal(this.efGrid1);

			so = EITuxedo.CallService("iqfi01_upd",si);

			if (so.sys_info.sqlcode == 0)
			{
				this.EFMsgInfo = "修改成功！";
				query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			}
			else
			{
				this.EFMsgInfo = "修改失败！";
				// This overwrites the generic text, so the service's own message is what shows.
				this.EFMsgInfo = so.sys_info.msg;
				ef_args.buttonStatusHold = true;
				return;
			}

			this.efGrid1.AllowEditing = false;
		}
		#endregion

		#region 删除
		private void FormIQFI01_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = true;
			
		}

		private void FormIQFI01_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = false;
			query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			this.EFMsgInfo = " 你取消了删除！";
		}

		/// <summary>
		/// Unlike F4, a failed delete does not set buttonStatusHold, and editing is turned off in
		/// both outcomes.
		/// </summary>
		private void FormIQFI01_EF_DO_F5(object sender, EF.EF_Args e)
		{
			EIInfo si,so;
			EFMsgInfo = "";
			if(this.efGrid1.EFChoiceCount == 0)
			{
				this.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
			si = new EIInfo();
			
			si.SetBlockVal(this.efGrid1);

			so = EITuxedo.CallService("iqfi01_del",si);

			if (so.sys_info.sqlcode == 0)
			{
				this.EFMsgInfo = "删除成功！";
				query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			}
			else
			{
				this.EFMsgInfo = "删除失败！";
				this.EFMsgInfo = so.sys_info.msg;
			}
			
			this.efGrid1.AllowEditing = false;
		}
		#endregion

		#region 弹出框维护
		private void efGrid1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (this.efGrid1.Cols[e.Col].Name == "project_name" || this.efGrid1.Cols[e.Col].Name == "item_code")
			{
				// 发送选择列表服務 
				EIInfo si, so;
				si = new EIInfo();
				
				// A single space is sent as the project_name filter value.
				si.SetColName(1,"project_name");
				si.SetColVal(1,1," ");

				so = EITuxedo.CallService("iqfi02_inq",si);
	
				if (so.sys_info.sqlcode != 0)
				{
					MessageBox.Show(so.sys_info.msg.ToString(),"提示信息!");
					return;
				}
	
				if (so.blk_info[0].Row == 0)
				{
					MessageBox.Show("代码表中还没有数据!请转到代码维护画面!","提示信息");
					return;
				}
	
				int ChoiceRow;

				// 取得座標,使選擇視窗顯示於該座標下 			
				ChoiceRow=so.GetDropDownChoice(EFFunction.EFGetRectangle(this.efGrid1,e.Row,e.Col),
								15,
								new object[] {"project_name","item_code"}
								);
	
	
				// -1 means the user picked nothing, so both cells stay unchanged. Otherwise
				// project_name and item_code are copied from the chosen row together.
				if(ChoiceRow  != -1)
				{
					this.efGrid1[e.Row,"project_name"]=so.GetColVal(ChoiceRow,"project_name");
					this.efGrid1[e.Row,"item_code"]=so.GetColVal(ChoiceRow,"item_code");
				}
	
				return;		
			}
		}
		#endregion

		#region 代码维护
		private void FormIQFI01_EF_DO_F8(object sender, EF.EF_Args e)
		{
			EFCallForm("IQFI02");
		}
		#endregion

		#region 权限及相关处理
		private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
		
			// Button 1 blocks all edits, 2 and 5 allow all, 3 blocks columns marked 2, and 4
			// allows only check_option. Any other value blocks editing, and a value outside 0 to
			// 11 also resets buttonNow to 1.
			switch (this.ef_args.buttonNow  )
			{
				case 1  :
					e.Cancel = true;
					break;

				case 2  :
					e.Cancel = false;
					break;

				case 3  :
					if (Convert.ToInt32(this.efGrid1.Cols[e.Col].UserData)== 2)
					{ 
						e.Cancel = true;
						this.EFMsgInfo = "此列不允许修改!";
					}
					else
					{
						e.Cancel = false ;
					}
					break;

				case 4  :
					if (this.efGrid1.Cols[e.Col].Name== "check_option")
					{
						e.Cancel=false;
					}
					else
					{
						e.Cancel=true;
					}
					break;

				case 5  :
					e.Cancel = false;
					break;

				default :
					if(ef_args.buttonNow <0 || ef_args.buttonNow>11)
						ef_args.buttonNow = 1;
					e.Cancel = true;
					break;

			}
		}
		#endregion

		#region 一级部门的指标任务数
		/// <summary>
		/// Saves the row count first, so that CANCEL_DO_F6 can cut the grid back to it. The
		/// code-table service is called with an empty EIInfo.
		/// </summary>
		private void FormIQFI01_EF_PRE_DO_F6(object sender, EF.EF_Args e)
		{
			EIInfo si,so;
			int i;

			rowsBeforeF6 = this.efGrid1.EFUserRows;
			si = new EIInfo();

			so = EITuxedo.CallService("iqfi02_inq",si);

			if (so.sys_info.sqlcode != 0)
			{
				this.EFMsgInfo = so.sys_info.msg;
				ef_args.buttonStatusHold = true;
				return;
			}

			if (so.blk_info[0].Row == 0)
			{
				MessageBox.Show("代码表中还没有数据!","提示信息");
				ef_args.buttonStatusHold = true;
				return;
			}

			// The returned rows are 1-based, so Row = 3 runs i = 1, 2, 3 and appends three rows,
			// each with the current month from getTime.
			for(i=1;i<so.blk_info[0].Row+1;i++)
			{
				this.efGrid1.Rows.Add();
				this.efGrid1[this.efGrid1.EFUserRows,"check_option"] = true;
				this.efGrid1[this.efGrid1.EFUserRows,"stat_mon"] = getTime();
				this.efGrid1[this.efGrid1.EFUserRows,"project_name"] = so.GetColVal(i,"project_name");
				this.efGrid1[this.efGrid1.EFUserRows,"item_code"] = so.GetColVal(i,"item_code");
			}
			
			this.efGrid1.Enabled = true;
			this.efGrid1.Cols["stat_mon"].AllowEditing = true;
			this.efGrid1.Cols["project_name"].AllowEditing = true;
			this.efGrid1.AllowEditing = true;
		}

		private void FormIQFI01_EF_DO_F6(object sender, EF.EF_Args e)
		{
			EIInfo si,so;
			int i;
			si = new EIInfo();
			si.SetBlockVal(this.efGrid1);

			// Checks only the last N grid rows, where N is the row count packed into si. For
			// example, EFUserRows 5 and N 3 check rows 3 to 5.
			for(i=this.efGrid1.EFUserRows - si.blk_info[0].Row+1;i<=this.efGrid1.EFUserRows; i++)
			{
				if(this.efGrid1.GetDataDisplay(i,"project_name").Trim().Length == 0)
				{
					this.EFMsgInfo = "一级部门名称不能为空";
					ef_args.buttonStatusHold = true;
					return;
				}
				if(this.efGrid1.GetDataDisplay(i,"stat_mon").Trim().Length != 6)
				{
					this.EFMsgInfo = "统计月份应为六位！";
					ef_args.buttonStatusHold = true;
					return;
				}
			}
			
			so = EITuxedo.CallService("iqfi01_ins",si);

			if (so.sys_info.sqlcode == 0)
			{
				// Unlike F3, the query runs before the success message is set.
				query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
				this.EFMsgInfo = "新增成功！";
				
			}
			else if (so.sys_info.sqlcode == -1)
			{
				this.EFMsgInfo = "新增失败！违反唯一性原则！";
				ef_args.buttonStatusHold = true;
				return;
			}
			else
			{
				this.EFMsgInfo = "新增失败！";
				ef_args.buttonStatusHold = true;
				return;
			}

			ef_args.buttonStatusHold = false;
			this.efGrid1.Enabled = true;
			this.efGrid1.AllowEditing = false;
		}

		private void FormIQFI01_EF_CANCEL_DO_F6(object sender, EF.EF_Args e)
		{
			// Shrinking EFUserRows back to the saved count removes the rows that PRE_DO_F6
			// appended.
			this.efGrid1.EFUserRows = rowsBeforeF6;
			this.efGrid1.Enabled = true;
			this.efGrid1.AllowEditing = false;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The ColumnInfo loaded from resources defines the grid columns, such as check_option,
		/// stat_mon, project_name and item_code. The handlers are wired at the end, so a new key
		/// handler must also be added to that list.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQFI01));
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
			this.efGroupBox1.Location = new System.Drawing.Point(28, 141);
			this.efGroupBox1.Name = "efGroupBox1";
			this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
			this.efGroupBox1.TabIndex = 10;
			this.efGroupBox1.Text = "多记录区                                                     (计量单位：吨，万元)";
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
			this.efGrid1.EFCols = 8;
			this.efGrid1.EFRows = 2;
			this.efGrid1.EFUserCols = 7;
			this.efGrid1.EFUserRows = 1;
			this.efGrid1.Location = new System.Drawing.Point(0, 25);
			this.efGrid1.Name = "efGrid1";
			this.efGrid1.Rows.Count = 2;
			this.efGrid1.Rows.DefaultSize = 18;
			this.efGrid1.ShowCursor = true;
			this.efGrid1.Size = new System.Drawing.Size(959, 443);
			this.efGrid1.TabIndex = 6;
			this.efGrid1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_CellButtonClick);
			this.efGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_BeforeEdit);
			// 
			// FormIQFI01
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox1);
			this.Controls.Add(this.efGroupBox2);
			this.Name = "FormIQFI01";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_PRE_DO_F5);
			this.EF_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_DO_F6);
			this.EF_CANCEL_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_CANCEL_DO_F6);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_CANCEL_DO_F3);
			this.EF_PRE_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_PRE_DO_F6);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_PRE_DO_F4);
			this.EF_DO_F8 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_DO_F8);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI01_EF_DO_F2);
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			this.Controls.SetChildIndex(this.efGroupBox1, 0);
			this.efGroupBox2.ResumeLayout(false);
			this.efGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
