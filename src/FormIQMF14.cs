/*
 * A two-tab screen that lets the user query, add, edit and delete monthly records through remote
 * service calls, with one grid per tab. Each function-key handler first checks which tab is
 * selected and then works only on that tab's grid, using the iqmf14_* services for the first tab
 * and the iqmf23_* services for the second. The PRE handlers prepare the grid by adding a row or
 * changing which columns can be edited. The DO handlers check the grid, send it with SetBlockVal
 * to an insert, update or delete service, and reload it through query. The CANCEL handlers undo
 * the PRE step or reload the grid, and the six-character statistics month is the key shared by the
 * month field, getTime and the checks.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EF;
using EI;
using C1.Win.C1FlexGrid;

namespace IQ
{
	public class FormIQMF14 : EFForm
	{
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		private EF.EFTabControl efTabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private EF.EFGrid efGrid1;
		private System.Windows.Forms.TabPage tabPage2;
		private EF.EFGrid efGrid2;
		private EF.EFLabel efLabel1;
		private System.ComponentModel.IContainer components = null;

		public FormIQMF14()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Setting Rows.Count to 1 leaves only row 0, so both grids start with no data rows;
			// the loops in the edit handler also start at row 1.
			efGrid1.Rows.Count = 1;
			efGrid2.Rows.Count = 1;
			// This runs after InitializeComponent, so it replaces the designer's 32767 and limits
			// the month field to six characters, which matches the length checks on insert.
			efLabelText1.EFLen = 6;
			//初始化事项为下拉列表的grid
			efGrid2.Cols["project_name"].ComboList = "|...";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a query group holding the month field and a unit label, and a tab control whose
		/// two pages each hold one grid whose column layout is read from the resources. It also
		/// attaches efGrid2's cell-button handler and every function-key handler in this class.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF14));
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
			this.efLabel1.Location = new System.Drawing.Point(413, 69);
			this.efLabel1.Name = "efLabel1";
			this.efLabel1.Size = new System.Drawing.Size(125, 12);
			this.efLabel1.TabIndex = 2;
			this.efLabel1.Text = "（电量单位：千瓦时）";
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
			// efTabControl1
			//
			this.efTabControl1.Controls.Add(this.tabPage1);
			this.efTabControl1.Controls.Add(this.tabPage2);
			this.efTabControl1.Location = new System.Drawing.Point(27, 141);
			this.efTabControl1.Name = "efTabControl1";
			this.efTabControl1.SelectedIndex = 0;
			this.efTabControl1.Size = new System.Drawing.Size(954, 447);
			this.efTabControl1.TabIndex = 10;
			//
			// tabPage1
			//
			this.tabPage1.BackColor = System.Drawing.Color.FromArgb(212, 227, 244);
			this.tabPage1.Controls.Add(this.efGrid1);
			this.tabPage1.Location = new System.Drawing.Point(4, 25);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(946, 418);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "北岸站（１）";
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
			this.efGrid1.Location = new System.Drawing.Point(0, 0);
			this.efGrid1.Name = "efGrid1";
			this.efGrid1.Rows.Count = 2;
			this.efGrid1.Rows.DefaultSize = 18;
			this.efGrid1.ShowCursor = true;
			this.efGrid1.Size = new System.Drawing.Size(954, 447);
			this.efGrid1.TabIndex = 0;
			//
			// tabPage2
			//
			this.tabPage2.BackColor = System.Drawing.Color.FromArgb(212, 227, 244);
			this.tabPage2.Controls.Add(this.efGrid2);
			this.tabPage2.Location = new System.Drawing.Point(4, 25);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(192, 71);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "北岸站（２）";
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
			this.efGrid2.EFCols = 5;
			this.efGrid2.EFRows = 2;
			this.efGrid2.EFUserCols = 4;
			this.efGrid2.EFUserRows = 1;
			this.efGrid2.Location = new System.Drawing.Point(0, 0);
			this.efGrid2.Name = "efGrid2";
			this.efGrid2.Rows.Count = 2;
			this.efGrid2.Rows.DefaultSize = 18;
			this.efGrid2.ShowCursor = true;
			this.efGrid2.Size = new System.Drawing.Size(957, 447);
			this.efGrid2.TabIndex = 0;
			this.efGrid2.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid2_CellButtonClick);
			//
			// FormIQMF14
			//
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efTabControl1);
			this.Controls.Add(this.efGroupBox2);
			this.Name = "FormIQMF14";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF14_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF14_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF14_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF14_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF14_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF14_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF14_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF14_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF14_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF14_EF_DO_F2);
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
		
		//获取查询时间
		public string getTime()
		{
			//如果月份是个位，则在其前添加'0'
			string strMonth = System.DateTime.Now.Month.ToString();
			// A month of 3 gives "3", which becomes "03" and is appended to the four-digit year,
			// so the result always has six characters.
			if(strMonth.Length == 1)
				strMonth = '0' + strMonth;
			
			// The edit handlers compare this string by exact equality with STAT_MON, so a grid
			// value only counts as the current month when it is written in exactly this form.
			return System.DateTime.Now.Year.ToString() + strMonth;
		}
		
		//点击查询刷新ｇｒｉｄ控件
		public void query(string service,EFGrid grid,string queryString)
		{
			// Builds a request with a single column, STAT_MON, and a single row that carries the
			// month text.
			EIInfo info = new EIInfo();
			info.SetColName(1,"STAT_MON");
			info.SetColVal(1,1,queryString);
			
			EIInfo outInfo = EITuxedo.CallService(service, info);
			// When the service reports a nonzero sqlcode, its message is shown and the grid is cut
			// back to row 0, so rows from an earlier query are not left on screen.
			if( outInfo.sys_info.sqlcode != 0 )
			{
				EFMsgInfo = outInfo.sys_info.msg;
				grid.Rows.Count = 1;
			}
			else if( outInfo.blk_info[0].Row == 0 )
			{
				EFMsgInfo = "查询成功,没有查询到记录！";
				grid.Rows.Count = 1;
			}
			else
				outInfo.GetBlockVal(grid);
		}


		//查询
		private void FormIQMF14_EF_DO_F2(object sender, EF_Args e)
		{
			// The text is trimmed before the check, so a month field holding only spaces is
			// treated as empty and no service is called.
			if(efLabelText1.EFEnterText.Trim().Length == 0)
			{
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
				return;
			}
			else
			{
				string dyn_service;
				
				// The two checks are separate ifs, but only one tab can be selected at a time, so
				// at most one service runs.
				if(efTabControl1.SelectedTab == tabPage1)
				{
					dyn_service = "iqmf14_inq";
					query(dyn_service,efGrid1,efLabelText1.EFEnterText.Trim());
					
				}	
				
				if(efTabControl1.SelectedTab == tabPage2)
				{
					dyn_service = "iqmf23_inq";
					query(dyn_service,efGrid2,efLabelText1.EFEnterText.Trim());
					
				}	
			}
		}

		/// <summary>
		/// Appends a row, ticks its check_option, fills STAT_MON with the current month and lets
		/// the user edit the key columns so a new record can be entered.
		/// </summary>
		private void FormIQMF14_EF_PRE_DO_F3(object sender, EF_Args e)
		{
			if(efTabControl1.SelectedTab == tabPage1)
			{
				efGrid1.Enabled = true;
				efGrid1.Rows.Add();
				
				efGrid1[efGrid1.EFUserRows,"check_option"]=true;
				efGrid1[efGrid1.EFUserRows, "STAT_MON"] = getTime();
				efGrid1.Cols["STAT_MON"].AllowEditing = true;
				efGrid1.Cols["DEP_NAME"].AllowEditing = true;
			}		
			if(efTabControl1.SelectedTab == tabPage2)
			{
				efGrid2.Rows.Add();
				efGrid2[efGrid2.EFUserRows,"check_option"]=true;
				efGrid2.Enabled=true;
				
				efGrid2[efGrid2.EFUserRows, "STAT_MON"] = getTime();
				efGrid2.Cols["STAT_MON"].AllowEditing = true;
				efGrid2.Cols["project_name"].AllowEditing = true;
			}
			
		}

		/// <summary>
		/// Removes the last row, which is the row the PRE handler appended.
		/// </summary>
		private void FormIQMF14_EF_CANCEL_DO_F3(object sender, EF_Args e)
		{
			if(efTabControl1.SelectedTab == tabPage1)
			{
				efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
				efGrid1.Enabled = true;
			}
			if(efTabControl1.SelectedTab == tabPage2)
			{
				efGrid2.Rows.Remove(efGrid2.Rows.Count - 1);
				efGrid2.Enabled = true;
			}
		}

		/// <summary>
		/// Every failed check sets buttonStatusHold to true and returns before the insert service
		/// is called.
		/// </summary>
		private void FormIQMF14_EF_DO_F3(object sender, EF_Args e)
		{
			EIInfo info = new EIInfo();
			EIInfo outInfo;
			if(efTabControl1.SelectedTab == tabPage1)
			{
				info.SetBlockVal(efGrid1);
				if(efGrid1.GetDataDisplay(efGrid1.EFUserRows,"DEP_NAME").Trim().Length == 0)
				{
					EFMsgInfo = "部门名称不能为空";
					ef_args.buttonStatusHold = true;
					return;
				}
				
				info.SetBlockVal(efGrid1);
				// A STAT_MON value such as "20246", which has five characters, is rejected here.
				if(info.GetColVal(1,"STAT_MON").ToString().Length != 6)
				{
					EFMsgInfo = "统计月份应为6位！";
					ef_args.buttonStatusHold = true;
					return;
				}
				// A sqlcode of 0 reloads the grid, -1 reports a duplicate-key failure, and any
				// other code reports a general failure.
				outInfo = EITuxedo.CallService("iqmf14_ins",info);
				if (outInfo.sys_info.sqlcode == 0)
				{
					// The reload takes its month from column 2 of the grid's current row.
					query("iqmf14_inq",efGrid1,efGrid1.GetDataDisplay(efGrid1.Row,2));
					EFMsgInfo = "新增成功！";
				}
				else if (outInfo.sys_info.sqlcode == -1)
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
			}
			if(efTabControl1.SelectedTab == tabPage2)
			{
				info.SetBlockVal(efGrid2);
				if(efGrid2.GetDataDisplay(efGrid2.EFUserRows,"project_name").Trim().Length == 0)
				{
					EFMsgInfo = "项目名称不能为空";
					ef_args.buttonStatusHold = true;
					return;
				}
				
				if(info.GetColVal(1,"STAT_MON").ToString().Length != 6)
				{
					EFMsgInfo = "统计月份应为6位！";
					ef_args.buttonStatusHold = true;
					return;
				}
				outInfo = EITuxedo.CallService("iqmf23_ins",info);
				if (outInfo.sys_info.sqlcode == 0)
				{
					EFMsgInfo = "新增成功！";
					query("iqmf23_inq",efGrid2,efGrid2.GetDataDisplay(efGrid2.Row,2));
				}
				else if (outInfo.sys_info.sqlcode == -1)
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
			}
			// This line runs whichever tab is selected, unless one of the branches returned early.
			efGrid1.Enabled=true;
		}

		//edit
		private void FormIQMF14_EF_PRE_DO_F4(object sender, EF_Args e)
		{
			// Locks STAT_MON and DEP_NAME and opens every other column, so an edit can change only
			// the non-key values.
			if(efTabControl1.SelectedTab == tabPage1)
			{
				for(int i = 0; i < efGrid1.Cols.Count; i++)
				{
					if(efGrid1.Cols[i].Name == "STAT_MON" || efGrid1.Cols[i].Name == "DEP_NAME") 
						efGrid1.Cols[i].AllowEditing=false;
					else
						efGrid1.Cols[i].AllowEditing=true;
				}
		
				efGrid1.Enabled=true;
			}
			if(efTabControl1.SelectedTab == tabPage2)
			{
				for(int i = 0; i < efGrid2.Cols.Count; i++)
				{
					if(efGrid2.Cols[i].Name == "STAT_MON" || efGrid2.Cols[i].Name == "project_name") 
						efGrid2.Cols[i].AllowEditing=false;
					else
						efGrid2.Cols[i].AllowEditing=true;
				}
				efGrid2.Enabled=true;
			}
		}

		private void FormIQMF14_EF_CANCEL_DO_F4(object sender, EF_Args e)
		{
			if(efTabControl1.SelectedTab == tabPage1)
			{
				efGrid1.Enabled = true;
				query("iqmf14_inq",efGrid1,efGrid1.GetDataDisplay(efGrid1.Row,2));
			}
			if(efTabControl1.SelectedTab == tabPage2)
			{
				efGrid2.Enabled = true;
				query("iqmf23_inq",efGrid2,efGrid2.GetDataDisplay(efGrid2.Row,2));
			}
		}

		private void FormIQMF14_EF_DO_F4(object sender, EF_Args e)
		{
			EIInfo info = new EIInfo();
			EIInfo outInfo;
			
			//如果没选中，提示
			EFMsgInfo = "";
			
			if(efTabControl1.SelectedTab == tabPage1)
			{
				if(efGrid1.EFChoiceCount == 0)
				{
					EFMsgInfo = "操作前请先选择记录！";
					ef_args.buttonStatusHold = true;
					return;
				}
				else
				{
					info.SetBlockVal(efGrid1);
					//检查修改的信息一定是当月
					for(int i=1; i < efGrid1.Rows.Count; i++)
					{
						// Only ticked rows are checked, and one ticked row from another month
						// stops the whole update before any service call.
						if(efGrid1[i,"check_option"].Equals(true))
						{
							if(!efGrid1[i,"STAT_MON"].ToString().Equals(getTime()))
							{
								MessageBox.Show("只能修改当月数据！");
								ef_args.buttonStatusHold = true;
								return;
							}
						}
					}
				}
				
				outInfo = EITuxedo.CallService("iqmf14_upd",info);
				EFMsgInfo = outInfo.sys_info.msg;
				query("iqmf14_inq",efGrid1,efGrid1.GetDataDisplay(efGrid1.Row,2));
				// Makes every column editable again, undoing the locks set by the PRE handler.
				for(int i = 0; i < efGrid1.Cols.Count; i++)
				{
					efGrid1.Cols[i].AllowEditing=true;
				}
				
			}
			
			if(efTabControl1.SelectedTab == tabPage2)
			{
				// On this tab there is no return here, but the else branch is skipped, so nothing
				// is sent to the service.
				if(efGrid2.EFChoiceCount == 0)
				{
					EFMsgInfo = "操作前请先选择记录！";
					ef_args.buttonStatusHold = true;
				}
				else
				{
					info.SetBlockVal(efGrid2);
					
					//检查修改的信息一定是当月
					for(int i=1; i < efGrid2.Rows.Count; i++)
					{
						if(efGrid2[i,"check_option"].Equals(true))
						{
							if(!efGrid2[i,"STAT_MON"].ToString().Equals(getTime()))
							{
								MessageBox.Show("只能修改当月数据！");
								ef_args.buttonStatusHold = true;
								return;
							}
						}
					}
					
					outInfo = EITuxedo.CallService("iqmf23_upd",info);
					EFMsgInfo = outInfo.sys_info.msg;
					query("iqmf23_inq",efGrid2,efGrid2.GetDataDisplay(efGrid2.Row,2));
					for(int i = 0; i < efGrid2.Cols.Count; i++)
					{
						efGrid2.Cols[i].AllowEditing=true;
					}
				}
			}
		}

		//删除
		private void FormIQMF14_EF_PRE_DO_F5(object sender, EF_Args e)
		{
			if(efTabControl1.SelectedTab == tabPage1)
			{
				efGrid1.Enabled = true;
				efGrid1.AllowEditing = true;
			
			}
			if(efTabControl1.SelectedTab == tabPage2)
			{
				efGrid2.Enabled = true;
				efGrid2.AllowEditing = true;
			
			}
		}

		private void FormIQMF14_EF_CANCEL_DO_F5(object sender, EF_Args e)
		{
			int i;
			if(efTabControl1.SelectedTab == tabPage1)
			{
				for(i = 0; i < efGrid1.Cols.Count; i++)
				{
					efGrid1.Cols[i].AllowEditing=true;
				}
				
				// Reloading discards any unsaved changes on this tab's grid.
				query("iqmf14_inq",efGrid1,efGrid1.GetDataDisplay(efGrid1.Row,2));
				EFMsgInfo = " 你取消了删除！";
			}
			
			if(efTabControl1.SelectedTab == tabPage2)
			{
				for(i = 0; i < efGrid2.Cols.Count; i++)
				{
					efGrid2.Cols[i].AllowEditing=true;
				}
				
				query("iqmf23_inq",efGrid2,efGrid2.GetDataDisplay(efGrid2.Row,2));
				EFMsgInfo = " 你取消了删除！";
			}
		}

		private void FormIQMF14_EF_DO_F5(object sender, EF_Args e)
		{
			EFMsgInfo = "";
			int i;
			EIInfo info = new EIInfo();
			EIInfo outInfo;
			
			if(efTabControl1.SelectedTab == tabPage1)
			{
				if(efGrid1.EFChoiceCount == 0)
				{
					EFMsgInfo = "操作前请先选择记录！";
					ef_args.buttonStatusHold = true;
					return;
				}
				info.SetBlockVal(efGrid1);
				
				// Sends the whole grid block; the handler itself does not pick out the ticked rows
				// and checks only EFChoiceCount.
				outInfo = EITuxedo.CallService("iqmf14_del",info);
				EFMsgInfo = outInfo.sys_info.msg;
				
				query("iqmf14_inq",efGrid1,efGrid1.GetDataDisplay(efGrid1.Row,2));
			
				
			}
			
			if(efTabControl1.SelectedTab == tabPage2)
			{
				if(efGrid2.EFChoiceCount == 0)
				{
					EFMsgInfo = "操作前请先选择记录！";
					ef_args.buttonStatusHold = true;
					return;
				}
				info.SetBlockVal(efGrid2);
				
				outInfo = EITuxedo.CallService("iqmf23_del",info);
				EFMsgInfo = outInfo.sys_info.msg;
				query("iqmf23_inq",efGrid2,efGrid2.GetDataDisplay(efGrid2.Row,2));
				
			}
			
			// Runs only when neither branch returned early, and makes every column of the selected
			// tab's grid editable again.
			EFGrid grid = (efTabControl1.SelectedTab == tabPage2) ? efGrid2 : efGrid1;
			for(i = 0; i < grid.Cols.Count; i++)
			{
				grid.Cols[i].AllowEditing=true;
			}
			
		}

		/// <summary>
		/// Opens a drop-down list for the project_name column, fills it from iqmf26_inq and writes
		/// the chosen value into the clicked cell.
		/// </summary>
		private void efGrid2_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if(efGrid2.Cols[e.Col].Name == "project_name")
			{
				EIInfo info = new EIInfo();
		
				info.SetColName(1,"project_name");
				info.SetColVal(1,1," ");
		
				
				EIInfo outInfo = EITuxedo.CallService("iqmf26_inq",info);
				
				// A negative flag shows the service's message and leaves the cell unchanged.
				if(outInfo.sys_info.flag < 0)
				{
					MessageBox.Show(outInfo.sys_info.msg.ToString(), "查询出错!");
					return;
				}
				else
				{
					int rc;
				
					// The list is shown at the clicked cell's rectangle using result columns 5 and
					// 6; a return of -1 leaves the cell as it is, and any other value is used as
					// the row index for reading column 6.
					rc=outInfo.GetDropDownChoice(EF.EFFunction.EFGetRectangle(efGrid2,e.Row,e.Col),
						30,
						outInfo.blk_info[0].colname[5],
						outInfo.blk_info[0].colname[6]);
					if( rc != -1 )
					{
						efGrid2[e.Row, "project_name"] = outInfo.GetColVal(rc,outInfo.blk_info[0].colname[6]);
					}
									
				}
			}
		}

	}
}
