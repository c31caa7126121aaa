/*
 * Maintains two grids of expense records through remote services, one per tab: tab 1 keys rows by
 * a four-digit year in stat_mon, and tab 2 by a six-digit year-month. The function-key events
 * drive the work: F2 queries, F3 adds one row, F4 updates chosen rows, F5 deletes chosen rows, and
 * F6 bulk-loads department rows and inserts them. The PRE, DO and CANCEL handlers branch on the
 * selected tab and call EITuxedo.CallService with the grid's block. Most successful writes re-run
 * query to refresh the grid. BeforeEdit handlers use ef_args.buttonNow and the column UserData set
 * at construction to decide which cells may be edited.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using EI;
using EF;
using C1.Win.C1FlexGrid;

namespace IQ
{
	public class FormIQFI05 : EFForm
	{
		private EFGroupBox efGroupBox2;
		/// <summary>
		/// Holds the query criterion. Its trimmed text is sent as stat_mon by F2, and the
		/// constructor caps its length at 6, replacing the designer's 32767.
		/// </summary>
		private EFLabelText efLabelText1;
		private EFTabControl efTabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private EFGrid efGrid1;
		private System.Windows.Forms.TabPage tabPage2;
		private EFGrid efGrid2;
		private EFLabel efLabel1;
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

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQFI05));
			this.efGroupBox2 = new EF.EFGroupBox(this.components);
			this.efLabel1 = new EF.EFLabel();
			this.efLabelText1 = new EF.EFLabelText();
			this.efTabControl1 = new EF.EFTabControl(this.components);
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.efGrid1 = new EF.EFGrid(this.components);
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.efGrid2 = new EF.EFGrid(this.components);
			this.efGroupBox2.SuspendLayout();
			this.efTabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).BeginInit();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.efGrid2)).BeginInit();
			this.SuspendLayout();
			// 
			// efGroupBox2
			// 
			this.efGroupBox2.BackColor = System.Drawing.SystemColors.Control;
			this.efGroupBox2.Controls.Add(this.efLabel1);
			this.efGroupBox2.Controls.Add(this.efLabelText1);
			this.efGroupBox2.Location = new System.Drawing.Point(28, 56);
			this.efGroupBox2.Name = "efGroupBox2";
			this.efGroupBox2.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox2.Size = new System.Drawing.Size(964, 83);
			this.efGroupBox2.TabIndex = 9;
			this.efGroupBox2.Text = "查询条件区";
			// 
			// efLabel1
			// 
			this.efLabel1.AutoSize = true;
			this.efLabel1.BackColor = System.Drawing.Color.Transparent;
			this.efLabel1.Location = new System.Drawing.Point(407, 69);
			this.efLabel1.Name = "efLabel1";
			this.efLabel1.Size = new System.Drawing.Size(89, 12);
			this.efLabel1.TabIndex = 1;
			this.efLabel1.Text = "计量单位：万元";
			// 
			// efLabelText1
			// 
			this.efLabelText1.BackColor = System.Drawing.Color.Transparent;
			this.efLabelText1.EFArrange = EF.ArrangeMode.Vertical;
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
			// efTabControl1
			// 
			this.efTabControl1.Controls.Add(this.tabPage1);
			this.efTabControl1.Controls.Add(this.tabPage2);
			this.efTabControl1.Location = new System.Drawing.Point(27, 141);
			this.efTabControl1.Name = "efTabControl1";
			this.efTabControl1.SelectedIndex = 0;
			this.efTabControl1.Size = new System.Drawing.Size(954, 482);
			this.efTabControl1.TabIndex = 10;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(227)), ((System.Byte)(244)));
			this.tabPage1.Controls.Add(this.efGrid1);
			this.tabPage1.Location = new System.Drawing.Point(4, 25);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(946, 453);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "管理费用年度预算";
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
			this.efGrid1.Location = new System.Drawing.Point(0, 0);
			this.efGrid1.Name = "efGrid1";
			this.efGrid1.Rows.Count = 2;
			this.efGrid1.Rows.DefaultSize = 18;
			this.efGrid1.ShowCursor = true;
			this.efGrid1.Size = new System.Drawing.Size(940, 447);
			this.efGrid1.TabIndex = 0;
			this.efGrid1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_CellButtonClick);
			this.efGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_BeforeEdit);
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(227)), ((System.Byte)(244)));
			this.tabPage2.Controls.Add(this.efGrid2);
			this.tabPage2.Location = new System.Drawing.Point(4, 25);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(192, 71);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "管理费用月度实际发生";
			// 
			// efGrid2
			// 
			this.efGrid2.ColumnInfo = resources.GetString("efGrid2.ColumnInfo");
			this.efGrid2.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
			this.efGrid2.EFAllowMenu = true;
			this.efGrid2.EFAllowMenuChoice = true;
			this.efGrid2.EFAllowMenuChoiceAll = true;
			this.efGrid2.EFAllowMenuNew = true;
			this.efGrid2.EFAllowMenuSaveAs = true;
			this.efGrid2.EFChoiceCount = 0;
			this.efGrid2.EFCols = 9;
			this.efGrid2.EFRows = 2;
			this.efGrid2.EFUserCols = 8;
			this.efGrid2.EFUserRows = 1;
			this.efGrid2.Location = new System.Drawing.Point(0, 0);
			this.efGrid2.Name = "efGrid2";
			this.efGrid2.Rows.Count = 2;
			this.efGrid2.Rows.DefaultSize = 18;
			this.efGrid2.ShowCursor = true;
			this.efGrid2.Size = new System.Drawing.Size(940, 447);
			this.efGrid2.TabIndex = 0;
			this.efGrid2.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid2_CellButtonClick);
			this.efGrid2.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid2_BeforeEdit);
			// 
			// FormIQFI05
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efTabControl1);
			this.Controls.Add(this.efGroupBox2);
			this.Name = "FormIQFI05";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_PRE_DO_F5);
			this.EF_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_DO_F6);
			this.EF_CANCEL_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_CANCEL_DO_F6);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_CANCEL_DO_F3);
			this.EF_PRE_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_PRE_DO_F6);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_PRE_DO_F4);
			this.EF_DO_F8 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_DO_F8);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI05_EF_DO_F2);
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			this.Controls.SetChildIndex(this.efTabControl1, 0);
			this.efGroupBox2.ResumeLayout(false);
			this.efGroupBox2.PerformLayout();
			this.efTabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.tabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.efGrid2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Owns the designer-created components and is released in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

			/** 
			 * 构造函数
			 *  
			 */
		public FormIQFI05()
		{
			InitializeComponent();
			// Cuts each grid back to its header row, so the designer's one empty data row
			// (Rows.Count = 2) is not shown before the first query.
			this.efGrid1.Rows.Count=1;
			this.efGrid2.Rows.Count=1;
			this.efLabelText1.EFLen = 6;
			// Must run after InitializeComponent, because it looks columns up by name in the
			// column layout loaded from resources.
			Init_EFGrid1_UserData();
			// The "|..." ComboList gives these cells an ellipsis button, which raises
			// CellButtonClick and opens the department picker below.
			efGrid1.Cols["dept_l2_name"].ComboList="|...";
			efGrid1.Cols["dept_l2_code"].ComboList="|...";
			efGrid2.Cols["dept_l2_name"].ComboList="|...";
			efGrid2.Cols["dept_l2_code"].ComboList="|...";
		}

		/**
		 * 初始化 表格的数据
		 * 
		 * @param check_option 的 userdata 设为 1
		 * @param stat_mon 的 userdata 设为 2
		 * @param dept_l2_name 的 userdata 设为 2
		 * @param dept_l2_code 的 userdata 设为 2
		 * @param check_option 的 userdata 设为 1
		 * @param stat_mon 的 userdata 设为 2
		 * @param dept_l2_name 的 userdata 设为 2
		 * @param dept_l2_code 的 userdata 设为 2
		 * 
		 */
		private void Init_EFGrid1_UserData()
		{
			// UserData 1 marks the checkbox column, and 2 marks the month and department key
			// columns, which the BeforeEdit handlers refuse to edit while buttonNow is 3.
			this.efGrid1.Cols["check_option"].UserData = 1;
			this.efGrid1.Cols["stat_mon"].UserData = 2;
			this.efGrid1.Cols["dept_l2_name"].UserData = 2;
			this.efGrid1.Cols["dept_l2_code"].UserData = 2;

			this.efGrid2.Cols["check_option"].UserData = 1;
			this.efGrid2.Cols["stat_mon"].UserData = 2;
			this.efGrid2.Cols["dept_l2_name"].UserData = 2;
			this.efGrid2.Cols["dept_l2_code"].UserData = 2;
		}

			/**
			 *得到系统时间 格式：六位年月(200706)
			 *
			 *@param String date 
			 * 
			 */
		public string getTime()
		{
			// Pads a one-digit month with a leading zero, so month 3 gives "03" and the result is
			// always six characters: the four-digit year followed by "03".
			string month=System.DateTime.Now.Month.ToString();
			if (month.Length==1)
				month="0"+month;
			string date=System.DateTime.Now.Year.ToString()+month;
			return date;
		}

		/**
		 * 查询
		 * 
		 * @param  dyn_service 服务 
		 * @param efgrid 要操作的表格
		 * @param queryString 查询条件
		 */
		public void query(string dyn_service,EFGrid efgrid,string queryString)
		{
			// Builds a one-row, one-column input block holding only stat_mon. The caller picks the
			// service, so one method serves both tabs.
			EIInfo EI_INPUT = new EIInfo();
			EI_INPUT.SetColName(1,"stat_mon");
			EI_INPUT.SetColVal(1,1,queryString);
			EIInfo EI_OUTPUT = EITuxedo.CallService(dyn_service, EI_INPUT);
			// On a service error the server's message is shown and the grid is cut to its header
			// row, so rows from an earlier query don't stay visible.
			if (EI_OUTPUT.sys_info.sqlcode!=0)
			{
				base.EFMsgInfo = EI_OUTPUT.sys_info.msg;
				efgrid.Rows.Count=1;
			}
			else
			{
				// An empty result also clears the grid. Only a non-empty result is copied into it
				// with GetBlockVal.
				if (EI_OUTPUT.blk_info[0].Row==0)
				{
					base.EFMsgInfo = "查询成功,没有查询到记录！";
					efgrid.Rows.Count=1;
				}
				else
					EI_OUTPUT.GetBlockVal(efgrid);
			}	

		}

		/** 
		 * 执行 F2 查询事件
		 * @param stat_mon 统统计月份 
		 * @param dynamic_service
		 * @param queryString 查询条件
		 * 
		 */
		private void FormIQFI05_EF_DO_F2(object sender, EF.EF_Args e)
		{

			// Both tabs share the one criterion box. Tab 1 queries iqfi05_inq into efGrid1 and tab
			// 2 queries iqfi06_inq into efGrid2. An empty criterion shows a message box and makes
			// no call.
			if(this.efTabControl1.SelectedTab==this.tabPage1) //标签1
			{
				if (efLabelText1.EFEnterText.Trim().Length==0)
				{
					MessageBox.Show("请输入查询条件!格式如 200609","提示信息"); 
					return;
				}
				else
				{
					string dynamic_service="iqfi05_inq";
					query(dynamic_service,this.efGrid1,this.efLabelText1.EFEnterText.Trim());
				}					 
			}

			if(this.efTabControl1.SelectedTab==this.tabPage2) //标签2
			{
				if (efLabelText1.EFEnterText.Trim().Length==0)
				{
					MessageBox.Show("请输入查询条件!格式如 200609","提示信息"); 
					
				}
				else
				{
					string dynamic_service="iqfi06_inq";
					query(dynamic_service,this.efGrid2,this.efLabelText1.EFEnterText.Trim());
				}
			}

		}
		/** 
		 * 预执行 F3 新增事件
		 * 
		 */
		private void FormIQFI05_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{

			if(this.efTabControl1.SelectedTab==this.tabPage1) //标签1
			{
				// Writes its defaults into row EFUserRows, the row the following lines treat as
				// the one just appended.
				this.efGrid1.Rows.Add();  //增加一行
				this.efGrid1[efGrid1.EFUserRows,"check_option"] = true; //给每一行得check_option 字段默认设为True;
				//自动得到统计年份
				string date=getTime();
				// Tab 1 keeps only the first four characters, the year. Tab 2 keeps the full
				// six-character value. These match the 4- and 6-character checks in
				// FormIQFI05_EF_DO_F3.
				this.efGrid1[efGrid1.EFUserRows,"stat_mon"]=date.Substring(0,4);
				this.efGrid1.AllowEditing=true;
			}

			if(this.efTabControl1.SelectedTab==this.tabPage2) //标签2
			{
				this.efGrid2.Rows.Add(); //增加一行
				this.efGrid2[efGrid2.EFUserRows,"check_option"] = true;
				this.efGrid2[efGrid2.EFUserRows,"stat_mon"]=getTime();
				this.efGrid2.AllowEditing=true;
			}
		}




		/** 
		 * 撤销新增事件
		 * 
		 */
		private void FormIQFI05_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			if(this.efTabControl1.SelectedTab==this.tabPage1) //标签1
			{
				// Removes the last row, which is the one FormIQFI05_EF_PRE_DO_F3 appended, and
				// locks the grid again.
				this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count-1); //移除一行
				efGrid1.AllowEditing=false;
			}

			if(this.efTabControl1.SelectedTab==this.tabPage2) //标签2
			{
				this.efGrid2.Rows.Remove(this.efGrid2.Rows.Count-1);//移除一行
				efGrid2.AllowEditing=false;
			}
		}




		/** 
		 * 执行新增事件
		 * 
		 */
		private void FormIQFI05_EF_DO_F3(object sender, EF.EF_Args e)
		{

			EIInfo EI_INPUT=new EIInfo();
			EIInfo EI_OUTPUT;  //创建两个对象

			if(this.efTabControl1.SelectedTab==this.tabPage1)  //标签1
			{
				// Checks department name, then code, then stat_mon length. Every failure sets
				// ef_args.buttonStatusHold to true and returns before the success path resets it
				// to false and locks editing.
				if (this.efGrid1.GetDataDisplay(efGrid1.EFUserRows,"dept_l2_name").Trim().Length==0)
				{
					base.EFMsgInfo="部门名称不能为空";
					ef_args.buttonStatusHold = true;
					return;
				}
				else if (this.efGrid1.GetDataDisplay(efGrid1.EFUserRows,"dept_l2_code").Trim().Length==0)
				{
					base.EFMsgInfo="部门代码不能为空";
					ef_args.buttonStatusHold=true;
					return;
				}
				else
				{
					//将Grid1中的新增信息放置于对象中
					EI_INPUT.SetBlockVal(this.efGrid1);
				    // GetColVal(1, ...) reads the first row of the block copied from the grid. A
				    // stat_mon such as "2024" passes; a six-character value is rejected.
				    if (EI_INPUT.GetColVal(1,"stat_mon").ToString().Length !=4)
					{
						base.EFMsgInfo="统计年份应为4位！";
						ef_args.buttonStatusHold=true;
						return;
					}
					else	
					{
						//调用对应服务进行新增
						EI_OUTPUT = EITuxedo.CallService("iqfi05_ins", EI_INPUT);
						//根据系统数据返回值 返回 操作成功与否
						if ( EI_OUTPUT.sys_info.sqlcode == 0)  //ok
						{
							base.EFMsgInfo="新增成功！";
							// Refreshes using the display text at column index 2 of the current
							// grid row as the criterion, not the text in the criterion box.
							query("iqfi05_inq", efGrid1,this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));
						}
						else if (EI_OUTPUT.sys_info.sqlcode == -1)
						{
							base.EFMsgInfo="新增失败！违反唯一性原则！统计月份，部门代码为联合主键！";
							ef_args.buttonStatusHold=true;
							return ;
						}
						else
						{
							base.EFMsgInfo="新增失败！";
							ef_args.buttonStatusHold=true;
							return;						

						}
						ef_args.buttonStatusHold=false;
						this.efGrid1.AllowEditing=false;
					}

				}

			}

			if(this.efTabControl1.SelectedTab==this.tabPage2) //标签2
			{
				//将Grid2中的新增信息放置于对象中
				EI_INPUT.SetBlockVal(this.efGrid2);
				if (this.efGrid2.GetDataDisplay(efGrid2.EFUserRows,"dept_l2_name").Trim().Length==0)
				{
					base.EFMsgInfo="部门名称不能为空";
					ef_args.buttonStatusHold=true;
				}
				else if (this.efGrid2.GetDataDisplay(efGrid2.EFUserRows,"dept_l2_code").Trim().Length==0)
				{
					base.EFMsgInfo="部门代码不能为空";
					ef_args.buttonStatusHold=true;
				}
				else
				{
					if (EI_INPUT.GetColVal(1,"stat_mon").ToString().Length !=6)
					{
						base.EFMsgInfo="统计月份应为六位！";
						ef_args.buttonStatusHold=true;
					}
					else
					{

						//调用对应服务进行新增
						EI_OUTPUT = EITuxedo.CallService("iqfi06_ins", EI_INPUT);
						//根据系统数据返回值 返回 操作成功与否
						if ( EI_OUTPUT.sys_info.sqlcode == 0) //ok
						{
							base.EFMsgInfo="新增成功！";
							query("iqfi06_inq", efGrid2,this.efGrid2.GetDataDisplay(this.efGrid2.Row, 2));
						}
						else if (EI_OUTPUT.sys_info.sqlcode == -1)
						{
							base.EFMsgInfo="新增失败！违反唯一性原则！统计月份，部门名称为联合主键！";
							ef_args.buttonStatusHold=true;
							return ;
						}
						else
						{
							base.EFMsgInfo="新增失败！";
							ef_args.buttonStatusHold=true;
							return;						

						}
						ef_args.buttonStatusHold=false;
						this.efGrid2.AllowEditing=false;
					}

				}
			}
		}

		/** 
		 * 预执行修改
		 * 
		 */
		private void FormIQFI05_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{			
			if(this.efTabControl1.SelectedTab==this.tabPage1) //标签1
			{
				// Only unlocks the grid. Which cells can actually be changed is decided by
				// efGrid1_BeforeEdit and efGrid2_BeforeEdit.
				this.efGrid1.AllowEditing=true;
			}
			if(this.efTabControl1.SelectedTab==this.tabPage2) //标签2
			{
				this.efGrid2.AllowEditing=true;
			}

		}

		/** 
		 * 取消修改
		 * 
		 */
		private void FormIQFI05_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{			
			if(this.efTabControl1.SelectedTab==this.tabPage1) //标签1
			{
				base.EFMsgInfo="取消了修改!";
				// Reloads from the server, which discards any unsaved cell edits.
				query("iqfi05_inq",efGrid1,this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));
				this.efGrid1.AllowEditing=false;
			}
			if(this.efTabControl1.SelectedTab==this.tabPage2) //标签2
			{
				query("iqfi06_inq",efGrid2,this.efGrid2.GetDataDisplay(this.efGrid2.Row, 2));
				this.efGrid2.AllowEditing=false;
				base.EFMsgInfo="取消了修改!";
			}
		}

		/** 
		 * 执行修改
		 * 
		 */
		private void FormIQFI05_EF_DO_F4(object sender, EF.EF_Args e)
		{

			EIInfo EI_INPUT=new EIInfo();
			EIInfo EI_OUTPUT;  //创建两个对象
			base.EFMsgInfo="";

			if(this.efTabControl1.SelectedTab==this.tabPage1) //标签1
			{
				// At least one row must be chosen. The whole grid block is then sent to
				// iqfi05_upd.
				if (this.efGrid1.EFChoiceCount==0)              //查询是否选中  
				{
					base.EFMsgInfo="操作前请先选择记录！";
					ef_args.buttonStatusHold=true;
					return;
				}
				else
				{

					EI_INPUT.SetBlockVal(this.efGrid1);
					EI_OUTPUT= EITuxedo.CallService("iqfi05_upd",EI_INPUT);

					if ( EI_OUTPUT.sys_info.sqlcode == 0) //ok
					{
						base.EFMsgInfo="修改成功！";
						query("iqfi05_inq",efGrid1,this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));

					}
					else
					{ 
						base.EFMsgInfo="修改失败！";
						// This second assignment replaces the generic failure text, so the
						// server's message is the one the user sees.
						base.EFMsgInfo=EI_OUTPUT.sys_info.msg;
						ef_args.buttonStatusHold = true;
						return;
					} 

					this.efGrid1.AllowEditing=false;
				}
			}

			if(this.efTabControl1.SelectedTab==this.tabPage2) //标签2
			{
				if (this.efGrid2.EFChoiceCount==0)              //查询是否选中  
				{
					base.EFMsgInfo="操作前请先选择记录！";
					ef_args.buttonStatusHold=true;
				}
				else
				{
					EI_INPUT.SetBlockVal(this.efGrid2);
					EI_OUTPUT= EITuxedo.CallService("iqfi06_upd",EI_INPUT);

					if ( EI_OUTPUT.sys_info.sqlcode == 0) //ok
					{
						base.EFMsgInfo="修改成功！";
						query("iqfi06_inq",efGrid2,this.efGrid2.GetDataDisplay(this.efGrid2.Row, 2));

					}
					else
					{ 
						base.EFMsgInfo="修改失败！";
						base.EFMsgInfo=EI_OUTPUT.sys_info.msg;
						ef_args.buttonStatusHold = true;
						return;
					} 

					this.efGrid2.AllowEditing=false;
				}
			}
		}

		/** 
		 * 预执行删除
		 * 
		 */
		private void FormIQFI05_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{			
			if(this.efTabControl1.SelectedTab==this.tabPage1) //标签1
			{
				this.efGrid1.AllowEditing=true;
			}
			if(this.efTabControl1.SelectedTab==this.tabPage2) //标签2
			{
				this.efGrid2.AllowEditing=true;
			}
		}

		/** 
		 * 取消删除
		 * 
		 */
		private void FormIQFI05_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{			
			if(this.efTabControl1.SelectedTab==this.tabPage1)  //标签1
			{
				// Discards the pending delete by reloading the grid and locking it.
				query("iqfi05_inq",efGrid1,this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));
				this.efGrid1.AllowEditing=false;
				base.EFMsgInfo=" 你取消了删除！" ;
			}
			if(this.efTabControl1.SelectedTab==this.tabPage2) //标签2
			{
				query("iqfi06_inq",efGrid2,this.efGrid2.GetDataDisplay(this.efGrid2.Row, 2));
				this.efGrid2.AllowEditing=false;
				base.EFMsgInfo=" 你取消了删除！" ;
			}

		}

		/** 
		 * 执行删除
		 *  
		 */
		private void FormIQFI05_EF_DO_F5(object sender, EF.EF_Args e)
		{
			base.EFMsgInfo="";
			EIInfo EI_INPUT=new EIInfo();
			EIInfo EI_OUTPUT;  //创建两个对象

			if(this.efTabControl1.SelectedTab==this.tabPage1) //标签1
			{
				if (this.efGrid1.EFChoiceCount==0)              //查询是否选中  
				{
					base.EFMsgInfo="操作前请先选择记录！";
					ef_args.buttonStatusHold=true;
					return;
				}
				else									//对所选中进行删除
				{
					// Sends the whole grid block to iqfi05_del. On failure the server's message
					// replaces the generic text.
					EI_INPUT.SetBlockVal(this.efGrid1);
					EI_OUTPUT = EITuxedo.CallService("iqfi05_del", EI_INPUT);

					if (EI_OUTPUT.sys_info.sqlcode == 0)
					{
						base.EFMsgInfo="删除成功！";
						query("iqfi05_inq",efGrid1,this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));
					}
					else
					{
						base.EFMsgInfo="删除失败！";
						base.EFMsgInfo=EI_OUTPUT.sys_info.msg;
					}
				}
				// On tab 1 editing is locked after every path that gets past the selection check.
				// On tab 2 only the branch that called the service locks it.
				this.efGrid1.AllowEditing=false;
			}
			if(this.efTabControl1.SelectedTab==this.tabPage2) //标签2
			{

				if (this.efGrid2.EFChoiceCount==0)              //查询是否选中  
				{
					base.EFMsgInfo="操作前请先选择记录！";
					ef_args.buttonStatusHold=true;
				}
				else									//对所选中进行删除
				{
					EI_INPUT.SetBlockVal(this.efGrid2);
					EI_OUTPUT = EITuxedo.CallService("iqfi06_del", EI_INPUT);

					if (EI_OUTPUT.sys_info.sqlcode == 0)
					{
						base.EFMsgInfo="删除成功！";
						query("iqfi06_inq",efGrid2,this.efGrid2.GetDataDisplay(this.efGrid2.Row, 2));
					}
					else
					{
						base.EFMsgInfo="删除失败！";
						base.EFMsgInfo=EI_OUTPUT.sys_info.msg;

					}
					this.efGrid2.AllowEditing=false;
				}
			}
		}
		

		private void efGrid1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Runs only for the two department columns. The input sends a single space as
			// dept_l2_name to iqfi08_inq.
			if(efGrid1.Cols[e.Col].Name=="dept_l2_name" || efGrid1.Cols[e.Col].Name=="dept_l2_code")
			{		
				///创建并初始化一个新对象
				EIInfo EI_INPUT = new EIInfo();
				EI_INPUT.SetColName(1,"dept_l2_name");
				EI_INPUT.SetColVal(1,1," ");
				/// 调用新的服务查询 数据
				EIInfo EI_OUTPUT = EITuxedo.CallService("iqfi08_inq", EI_INPUT);
				/// 假如查询到的记录数是0,说明代码表中没有数据。给出提示
				if (EI_OUTPUT.blk_info[0].Row==0 && EI_OUTPUT.sys_info.sqlcode == 0)
				{
					MessageBox.Show("代码表中还没有数据!","提示信息");
				}
				else
				{
					///假如查询结果返回值为0，说明数据库能正常查询到值
					if (EI_OUTPUT.sys_info.sqlcode == 0)
					{
						///并 将 查询到的信息绑定下拉列表
						int current;
						// GetDropDownChoice returns the chosen result row, or -1 when nothing is
						// chosen. Copying both fields keeps name and code paired, whichever button
						// was clicked.
						current = EI_OUTPUT.GetDropDownChoice(EFFunction.EFGetRectangle(efGrid1,e.Row,e.Col),15,"dept_l2_name","dept_l2_code" );
						if(current != -1)
						{
							this.efGrid1[e.Row, "dept_l2_name"] = EI_OUTPUT.GetColVal(current,"dept_l2_name");
							this.efGrid1[e.Row, "dept_l2_code"] = EI_OUTPUT.GetColVal(current,"dept_l2_code");
						}

									
					} 
					else
					///假如查询结果返回值不为0，说明数据库不能正常查询到值，弹出提示信息框

						MessageBox.Show(EI_OUTPUT.sys_info.msg.ToString(),"查询出错!");
				}
			}
		}

		private void efGrid2_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if(efGrid2.Cols[e.Col].Name=="dept_l2_name" || efGrid2.Cols[e.Col].Name=="dept_l2_code")
			{
				///创建并初始化一个新对象
				EIInfo EI_INPUT = new EIInfo();
				EI_INPUT.SetColName(1,"dept_l2_name");
				EI_INPUT.SetColVal(1,1," ");
				/// 调用新的服务查询 数据
				EIInfo EI_OUTPUT = EITuxedo.CallService("iqfi08_inq", EI_INPUT);
				/// 假如查询到的记录数是0,说明代码表中没有数据。给出提示
				if (EI_OUTPUT.blk_info[0].Row==0 && EI_OUTPUT.sys_info.sqlcode == 0)
				{
					MessageBox.Show("代码表中还没有数据!","提示信息");
				}
				else
				{
					///假如查询结果返回值为0，说明数据库能正常查询到值
					if (EI_OUTPUT.sys_info.sqlcode == 0)
					{
						///并 将 查询到的信息绑定下拉列表
						int current;
						// Same picker as for efGrid1, writing into the clicked row of efGrid2.
						current = EI_OUTPUT.GetDropDownChoice(EFFunction.EFGetRectangle(efGrid2,e.Row,e.Col),15,"dept_l2_name","dept_l2_code" );
						if(current != -1)
						{
							this.efGrid2[e.Row, "dept_l2_name"] = EI_OUTPUT.GetColVal(current,"dept_l2_name");
							this.efGrid2[e.Row, "dept_l2_code"] = EI_OUTPUT.GetColVal(current,"dept_l2_code");
						}
					
					} 
					else
						///假如查询结果返回值不为0，说明数据库不能正常查询到值，弹出提示信息框

						MessageBox.Show(EI_OUTPUT.sys_info.msg.ToString(),"查询出错!");
				}
			}
		}

		private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// buttonNow 1 blocks every cell, 2 allows every cell, 3 allows only columns whose
			// UserData is not 2, and 4 allows only check_option. Any other value blocks editing.
			switch(ef_args.buttonNow)
			{
				case 1:
					e.Cancel = true;
					break;
				case 2:
					e.Cancel = false;
					break;
				case 3:
				{
					// Convert.ToInt32 turns a null UserData into 0. Columns given no UserData in
					// Init_EFGrid1_UserData are therefore editable in mode 3.
					if(Convert.ToInt32(this.efGrid1.Cols[e.Col].UserData)!=2)
						e.Cancel = false;
					else 
					{
						e.Cancel = true;
						base.EFMsgInfo = "此列不允许修改!" ;
					}

					break;
				}
				case 4:
				{
					if(efGrid1.Cols[e.Col].Name=="check_option")
						e.Cancel = false;
					else 
						e.Cancel = true;
					break;
				}

				default:
				{

					// A buttonNow below 0 or above 11 is reset to 1, the lock-everything mode,
					// before this edit is cancelled.
					if(ef_args.buttonNow< 0 ||ef_args.buttonNow> 11)
						ef_args.buttonNow=1;

					e.Cancel = true;
					break;
				}
			}
		}

		private void efGrid2_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Same rules as efGrid1_BeforeEdit, checked against efGrid2's columns.
			switch(ef_args.buttonNow)
			{
				case 1:
					e.Cancel = true;
					break;
				case 2:
					e.Cancel = false;
					break;
				case 3:
				{
					if(Convert.ToInt32(this.efGrid2.Cols[e.Col].UserData)!=2)
						e.Cancel = false;
					else 
					{
						e.Cancel = true;
						base.EFMsgInfo = "此列不允许修改!" ;
					}

					break;
				}
				case 4:
				{
					if(efGrid2.Cols[e.Col].Name=="check_option")
						e.Cancel = false;
					else 
						e.Cancel = true;
					break;
				}

				default:
				{

					if(ef_args.buttonNow< 0 ||ef_args.buttonNow> 11)
						ef_args.buttonNow=1;

					e.Cancel = true;
					break;
				}
			}

		}

		private void FormIQFI05_EF_DO_F8(object sender, EF.EF_Args e)
		{
			// Opens the form named IQFI08 through the base form.
			base.EFCallForm("IQFI08");

		}

		/** 
		 * 预执行 F6 增行事件
		 *  
		 */
		private void FormIQFI05_EF_PRE_DO_F6(object sender, EF.EF_Args e)
		{		

			// Tests SelectedIndex rather than SelectedTab. Index 0 is tabPage1 and index 1 is
			// tabPage2, in the order the designer added them.
			if(this.efTabControl1.SelectedIndex == 0) //标签1
			{
				// Loads every row of tiqfi08, with stat_mon filled in by the database clock:
				// 'yyyy' for tab 1 and 'yyyyMM' for tab 2, matching each tab's key width.
				string selectstring="select to_char(sysdate,'yyyy') stat_mon,dept_l2_code,dept_l2_name from tiqfi08";
				Class1_sm.getGrid(selectstring,this.efGrid1);
				// Marks every loaded data row as chosen. The loop starts at 1 because row 0 is the
				// header.
				for(int i=1;i<=this.efGrid1.EFUserRows;i++)
					this.efGrid1.SetData(i,"check_option",true);
			}
			if(this.efTabControl1.SelectedIndex == 1) //标签2
			{
				string selectstring="select to_char(sysdate,'yyyyMM') stat_mon,dept_l2_code,dept_l2_name from tiqfi08";
				Class1_sm.getGrid(selectstring,this.efGrid2);
				for(int i=1;i<=this.efGrid2.EFUserRows;i++)
					this.efGrid2.SetData(i,"check_option",true);
			}
		}


		/** 
		 * 执行 F6 增行完成 事件
		 * 将新增数据进行保存
		 *  
		 */
		private void FormIQFI05_EF_DO_F6(object sender, EF.EF_Args e)
		{

			EIInfo EI_INPUT=new EIInfo();
			EIInfo EI_OUTPUT=new EIInfo();  //创建两个对象

			if(this.efTabControl1.SelectedIndex == 0)  //标签1
			{
				EI_INPUT.SetBlockVal(this.efGrid1); //将Grid1中的新增信息放置于对象中
				// Sends the whole loaded grid to the tab's insert service in one call.
				EI_OUTPUT = EITuxedo.CallService("iqfi05_ins", EI_INPUT); //调用对应服务进行新增
			}


			if(this.efTabControl1.SelectedIndex == 1) //标签2
			{
				EI_INPUT.SetBlockVal(this.efGrid2); //将Grid2中的新增信息放置于对象中
				EI_OUTPUT = EITuxedo.CallService("iqfi06_ins", EI_INPUT); //调用对应服务进行新增
			}

			// Unlike F3, success here does not re-query. The grid keeps the rows as loaded and
			// only its editing is locked.
			if (EI_OUTPUT.sys_info.sqlcode == 0)
			{
				base.EFMsgInfo="新增成功！";

			}
			else if (EI_OUTPUT.sys_info.sqlcode == -1)      //唯一性校验
			{
				base.EFMsgInfo="新增失败！违反唯一性原则！";
				ef_args.buttonStatusHold=true;
				return ;
			}
			else
			{
				base.EFMsgInfo="新增失败！";
				ef_args.buttonStatusHold=true;
				return ;

			}

			ef_args.buttonStatusHold=false;
			// Picks the grid the same way as the branches above: index 0 means efGrid1, any other
			// index means efGrid2.
			EFGrid efgrid=this.efTabControl1.SelectedIndex == 0 ? this.efGrid1 : this.efGrid2;
			efgrid.Enabled=true;
			efgrid.AllowEditing=false;
		}

		/** 
		 * 执行 F6 增行取消 事件
		 *  
		 * 将新增数据取消行数减一
		 *  
		 */
		private void FormIQFI05_EF_CANCEL_DO_F6(object sender, EF.EF_Args e)
		{
			if(this.efTabControl1.SelectedIndex == 0) //标签1
			{
				// Setting EFUserRows to 0 drops the rows that FormIQFI05_EF_PRE_DO_F6 loaded.
				efGrid1.EFUserRows=0;
				this.efGrid1.Enabled=true;
				this.efGrid1.AllowEditing=false;
			}
			if(this.efTabControl1.SelectedIndex == 1) //标签2
			{
				efGrid2.EFUserRows=0;
				this.efGrid2.Enabled=true;
				this.efGrid2.AllowEditing=false;
			}	
		}

	}
}
