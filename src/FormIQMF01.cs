/*
 * A WinForms screen that keeps two grids of records: efGrid1 for power generation output (services
 * iqmf01_*) and efGrid2 for hot-metal charging (services iqmf19_*). The base form's function-key
 * events drive the work, mostly as PRE, DO and CANCEL triples. PRE prepares the grid by adding a
 * row or enabling editing. DO validates, packs the grid into an EIInfo block and calls
 * EITuxedo.CallService. CANCEL undoes what PRE did. After a successful change, query1 or query2
 * reloads the grid using the text in column 2 of the current row. Cell buttons in either grid
 * fetch a code list and fill the item name and item_code from the drop-down choice.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EF;
using EI;
using System.Data;
//
namespace IQ
{
	/// <summary>
	///		FormIQMF01 的摘要说明。
	/// </summary>
	public class FormIQMF01 : EF.EFForm
	{
		/// <summary>
		/// efGroupBox2 holds the date input efLabelText1, which is shared by F2 and F8. efGroupBox1
		/// wraps efGrid1 and efGroupBox3 wraps efGrid2.
		/// </summary>
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGrid efGrid1;
		private EF.EFGroupBox efGroupBox3;
		private EF.EFGrid efGrid2;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormIQMF01()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Cuts both grids back to the header row only, although the designer sets two rows, so
			// the screen opens with no data rows.
			this.efGrid1.Rows.Count=1;
			this.efGrid2.Rows.Count=1;
			// Overrides the designer's EFLen of 32767 with 8, matching the eight-character date
			// format such as 20060908 that the prompts ask for.
			this.efLabelText1.EFLen=8;
		}
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF01));
			this.efGroupBox2 = new EF.EFGroupBox(this.components);
			this.efLabelText1 = new EF.EFLabelText();
			this.efGroupBox1 = new EF.EFGroupBox(this.components);
			this.efGrid1 = new EF.EFGrid(this.components);
			this.efGroupBox3 = new EF.EFGroupBox(this.components);
			this.efGrid2 = new EF.EFGrid(this.components);
			this.efGroupBox2.SuspendLayout();
			this.efGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).BeginInit();
			this.efGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.efGrid2)).BeginInit();
			this.SuspendLayout();
			// 
			// efGroupBox2
			// 
			this.efGroupBox2.BackColor = System.Drawing.SystemColors.Control;
			this.efGroupBox2.Controls.Add(this.efLabelText1);
			this.efGroupBox2.Location = new System.Drawing.Point(28, 57);
			this.efGroupBox2.Name = "efGroupBox2";
			this.efGroupBox2.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox2.Size = new System.Drawing.Size(964, 83);
			this.efGroupBox2.TabIndex = 10;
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
			this.efGroupBox1.Location = new System.Drawing.Point(28, 146);
			this.efGroupBox1.Name = "efGroupBox1";
			this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox1.Size = new System.Drawing.Size(964, 262);
			this.efGroupBox1.TabIndex = 11;
			this.efGroupBox1.Text = "多记录区(发电产量)";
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
			this.efGrid1.EFCols = 9;
			this.efGrid1.EFRows = 2;
			this.efGrid1.EFUserCols = 8;
			this.efGrid1.EFUserRows = 1;
			this.efGrid1.Location = new System.Drawing.Point(0, 25);
			this.efGrid1.Name = "efGrid1";
			this.efGrid1.Rows.Count = 2;
			this.efGrid1.Rows.DefaultSize = 18;
			this.efGrid1.ShowCursor = true;
			this.efGrid1.Size = new System.Drawing.Size(959, 232);
			this.efGrid1.TabIndex = 6;
			this.efGrid1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_CellButtonClick);
			// 
			// efGroupBox3
			// 
			this.efGroupBox3.BackColor = System.Drawing.SystemColors.Control;
			this.efGroupBox3.Controls.Add(this.efGrid2);
			this.efGroupBox3.Location = new System.Drawing.Point(27, 411);
			this.efGroupBox3.Name = "efGroupBox3";
			this.efGroupBox3.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox3.Size = new System.Drawing.Size(964, 222);
			this.efGroupBox3.TabIndex = 12;
			this.efGroupBox3.Text = "多记录区(铁水热装)";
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
			this.efGrid2.EFCols = 6;
			this.efGrid2.EFRows = 2;
			this.efGrid2.EFUserCols = 5;
			this.efGrid2.EFUserRows = 1;
			this.efGrid2.Location = new System.Drawing.Point(0, 25);
			this.efGrid2.Name = "efGrid2";
			this.efGrid2.Rows.Count = 2;
			this.efGrid2.Rows.DefaultSize = 18;
			this.efGrid2.ShowCursor = true;
			this.efGrid2.Size = new System.Drawing.Size(959, 192);
			this.efGrid2.TabIndex = 6;
			this.efGrid2.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid2_CellButtonClick);
			// 
			// FormIQMF01
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox3);
			this.Controls.Add(this.efGroupBox1);
			this.Controls.Add(this.efGroupBox2);
			this.Name = "FormIQMF01";
			this.EF_CANCEL_DO_FB += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_CANCEL_DO_FB);
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_DO_F3);
			this.EF_DO_FB += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_DO_FB);
			this.EF_DO_F9 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_DO_F9);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_PRE_DO_F5);
			this.EF_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_DO_F6);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F9 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_CANCEL_DO_F9);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_CANCEL_DO_F5);
			this.EF_PRE_DO_F9 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_PRE_DO_F9);
			this.EF_CANCEL_DO_FA += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_CANCEL_DO_FA);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_CANCEL_DO_F3);
			this.EF_PRE_DO_FA += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_PRE_DO_FA);
			this.EF_DO_FC += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_DO_FC);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_PRE_DO_F4);
			this.EF_DO_FA += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_DO_FA);
			this.EF_PRE_DO_FB += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_PRE_DO_FB);
			this.EF_DO_F8 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_DO_F8);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF01_EF_DO_F2);
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			this.Controls.SetChildIndex(this.efGroupBox1, 0);
			this.Controls.SetChildIndex(this.efGroupBox3, 0);
			this.efGroupBox2.ResumeLayout(false);
			this.efGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.efGroupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.efGrid2)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		/**********************************************************************************
		 **********以下为适应二期新平台的回调方法******************************************
		 *********************************************************************************/

		/// <summary>
		/// 取得当前年月（yyyyMM）
		/// </summary>
		public string getTime()
		{
            // Builds the current year and month as yyyyMM, zero-padding a one-digit month. For
            // example, September 2006 gives "2006" + "09" = "200609". F4 and FA use it as a prefix
            // test on stat_data.
            string sYear = System.DateTime.Now.Year.ToString();
            string sMonth = System.DateTime.Now.Month.ToString();
            if (sMonth.Length == 1) sMonth = '0' + sMonth;
            return sYear + sMonth;
		}

		/// <summary>
		/// 查询某月发电产量
		/// </summary>
		public void query1(string queryString)
		{
            // Sends a single-row block whose only column, stat_data, carries the query text to
            // iqmf01_inq.
            EIInfo eiInfoOut = new EIInfo();
            eiInfoOut.SetColName(1, "stat_data");
            eiInfoOut.SetColVal(1, 1, queryString);
            EIInfo eiInfoIn = EITuxedo.CallService("iqmf01_inq", eiInfoOut);
            // A nonzero sqlcode shows the server's message and leaves efGrid1 with only its
            // header, so stale rows are not shown next to an error.
            if (eiInfoIn.sys_info.sqlcode != 0)
            {
                base.EFMsgInfo = eiInfoIn.sys_info.msg;
                this.efGrid1.Rows.Count = 1;
                return;
            }
            // A successful call that returns zero rows in the first block is reported and also
            // clears the grid.
            if (eiInfoIn.blk_info[0].Row == 0)
            {
                base.EFMsgInfo = "查询成功,没有查询到记录！";
                this.efGrid1.Rows.Count = 1;
                return;
            }

            // Fills efGrid1 from the returned block, replacing its rows.
            eiInfoIn.GetBlockVal(efGrid1);
        }

        /// <summary>
        /// 查询某月铁水热装
        /// </summary>
        public void query2(string queryString)
        {
            // Same flow as query1, but it calls iqmf19_inq and fills or clears efGrid2.
            EIInfo eiInfoOut = new EIInfo();
            eiInfoOut.SetColName(1, "stat_data");
            eiInfoOut.SetColVal(1, 1, queryString);

            EIInfo eiInfoIn = EITuxedo.CallService("iqmf19_inq", eiInfoOut);
            if (eiInfoIn.sys_info.sqlcode != 0)
            {
                base.EFMsgInfo = eiInfoIn.sys_info.msg;
                this.efGrid2.Rows.Count = 1;
                return;
            }
            if (eiInfoIn.blk_info[0].Row == 0)
            {
                base.EFMsgInfo = "查询成功,没有查询到记录！";
                this.efGrid2.Rows.Count = 1;
                return;
            }

            eiInfoIn.GetBlockVal(efGrid2);
        }


		/*****************************************************************************
		 ***********以下为查询条件区的按钮功能程序***********************************
		 ******************************************************************************/

		#region 查询功能（F2）
		private void FormIQMF01_EF_DO_F2(object sender, EF.EF_Args e)
		{
			// Blank or whitespace-only input is rejected with a prompt. Otherwise the trimmed text
			// goes to query1 unchecked, so its length and format are not tested here.
			if(this.efLabelText1.EFEnterText.Trim().Length==0)
			{
				MessageBox.Show("请输入查询条件!格式如 20060908","提示信息");
				return;
			}
			else this.query1(this.efLabelText1.EFEnterText.Trim());			
		}
		#endregion

		#region 新增功能（F3）
		private void FormIQMF01_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
            // Appends a row but writes check_option and stat_data at row index EFUserRows. That
            // index is the appended row only when the grid held just its header before the add,
            // for example right after construction or an empty query.
            this.efGrid1.Rows.Add();
            this.efGrid1[this.efGrid1.EFUserRows, "check_option"] = true;
            this.efGrid1.AllowEditing = true;

            // Builds today's date as yyyyMMdd with zero-padded month and day. For example, 8
            // September 2006 gives "2006" + "09" + "08" = "20060908", which passes the
            // eight-character check in F3's DO handler.
            string sMonth = System.DateTime.Now.Month.ToString();
            string sDay = System.DateTime.Now.Day.ToString();
            if (sMonth.Length == 1) sMonth = '0' + sMonth;
            if (sDay.Length == 1) sDay = '0' + sDay;
            string sDate = System.DateTime.Now.Year.ToString() + sMonth + sDay;
            this.efGrid1[this.efGrid1.EFUserRows, "stat_data"] = sDate;
		}

		private void FormIQMF01_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Removes the last row, which is the one the PRE handler appended, and locks the grid
			// again.
			this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count-1);
			this.efGrid1.AllowEditing=false;
		}

		private void FormIQMF01_EF_DO_F3(object sender, EF.EF_Args e)
		{
            // The grid is packed into eiInfoOut before validation, so the stat_data check below
            // reads row 1 of the packed block, not the grid directly.
            EIInfo eiInfoOut = new EIInfo();
            eiInfoOut.SetBlockVal(efGrid1);

            // The generation item at row EFUserRows must be non-blank. On failure
            // ef_args.buttonStatusHold is set and no service call is made.
            if (this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows, "tc_item").Trim().Length == 0)
            {
                base.EFMsgInfo = "发电项目不能为空";
                ef_args.buttonStatusHold = true;
                return;
            }
            // stat_data must be exactly eight characters. "20060908" passes; "200609" fails.
            if (eiInfoOut.GetColVal(1, "stat_data").ToString().Length !=8)
            {
                base.EFMsgInfo = "统计日期应为八位！";
                ef_args.buttonStatusHold = true;
                return;
            }
            // sqlcode 0 reloads via query1 with column 2 of the current row and then reports
            // success. -1 is reported as a uniqueness violation, and any other code as a plain
            // failure. Both failure branches return before editing is switched off.
            EIInfo eiInfoIn = EITuxedo.CallService("iqmf01_ins", eiInfoOut);
            if (eiInfoIn.sys_info.sqlcode == 0)
            {
                query1(this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));
                base.EFMsgInfo = "新增成功！";
            }
            else if (eiInfoIn.sys_info.sqlcode == -1)
            {
                base.EFMsgInfo = "新增失败！违反唯一性原则！";
                ef_args.buttonStatusHold = true;
                return;
            }
            else
            {
                base.EFMsgInfo = "新增失败！";
                ef_args.buttonStatusHold = true;
                return;
            }

            // Only the success path reaches this line; it clears the hold flag and locks the grid.
            ef_args.buttonStatusHold = false;
            this.efGrid1.AllowEditing = false; 
		}

		#endregion

		#region 修改功能（F4）
		private void FormIQMF01_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			// Unlocks the whole grid so rows can be ticked and edited before F4's DO handler runs.
			this.efGrid1.AllowEditing=true;

		}

		private void FormIQMF01_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			// Discards unsaved edits by locking the grid and reloading from the server with column
			// 2 of the current row.
			this.efGrid1.AllowEditing=false;
			base.EFMsgInfo="取消了修改";
			query1(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
		}

		private void FormIQMF01_EF_DO_F4(object sender, EF.EF_Args e)
		{
            EIInfo eiInfoOut = new EIInfo();
            base.EFMsgInfo = "";
            // EFChoiceCount of zero means no row is ticked, so nothing is sent.
            if (efGrid1.EFChoiceCount == 0)
            {
                base.EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
                return;
            }
            else
            {
                eiInfoOut.SetBlockVal(efGrid1);
                // Every ticked row's stat_data must start with the current yyyyMM. In September
                // 2006, "20060908" passes and "20060831" fails. The first failing row aborts the
                // whole update before any service call.
                for (int i = 1; i < this.efGrid1.Rows.Count; i++)                      //只能修改当月的数据
                {
                    if (this.efGrid1[i, "check_option"].Equals(true))
                    {
                        if (!this.efGrid1[i, "stat_data"].ToString().StartsWith(getTime()))
                        {
                            MessageBox.Show("只能修改当月数据！");
                            ef_args.buttonStatusHold = true;
                            return;
                        }
                    }
                }
                // On success the grid is reloaded. On failure the server's msg is what remains
                // displayed, because it is assigned last, and the grid stays editable.
                EIInfo eiInfoIn = EITuxedo.CallService("iqmf01_upd", eiInfoOut);
                if (eiInfoIn.sys_info.sqlcode == 0)
                {
                    base.EFMsgInfo = "修改成功！";
                    query1(this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));
                }
                else
                {
                    base.EFMsgInfo = "修改失败！";
                    base.EFMsgInfo = eiInfoIn.sys_info.msg;
                    ef_args.buttonStatusHold = true;
                    return;
                }
                this.efGrid1.AllowEditing = false;
            }
		}

		#endregion

		#region 删除功能（F5）
		/// <summary>
		/// Unlocks efGrid1 so rows can be ticked for deletion.
		/// </summary>
		private void FormIQMF01_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing=true;
		}
		/// <summary>
		/// Locks the grid and reloads it, dropping any ticks or edits made since F5 was pressed.
		/// </summary>
		private void FormIQMF01_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing=false;
			query1(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
			base.EFMsgInfo=" 你取消了删除！";
		}
		private void FormIQMF01_EF_DO_F5(object sender, EF.EF_Args e)
		{
			base.EFMsgInfo="";
			// Deletion requires at least one ticked row. Unlike F4, no current-month check is made
			// before the whole grid block goes to iqmf01_del.
			if(this.efGrid1.EFChoiceCount==0)
			{
				base.EFMsgInfo="操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
				return;
			}
			else
			{
				EIInfo eiInfoOut=new EIInfo();
				eiInfoOut.SetBlockVal(this.efGrid1);
				EIInfo eiInfoIn=EITuxedo.CallService("iqmf01_del",eiInfoOut);
				if(eiInfoIn.sys_info.sqlcode==0)
				{
					base.EFMsgInfo="删除成功！";
					query1(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
				}
				else
				{
					base.EFMsgInfo="删除失败！";
					base.EFMsgInfo=eiInfoIn.sys_info.msg;
				}
				// The grid is locked whether the delete succeeded or failed, and no hold flag is
				// set on failure here.
				this.efGrid1.AllowEditing=false;
			}
		}
		#endregion

		#region 新增功能(铁水热装0)

        /// <summary>
        /// Same as F3's PRE handler but for efGrid2. It also explicitly enables the stat_data and
        /// iron_hot_charge_item columns so the new row's key fields can be typed.
        /// </summary>
        private void FormIQMF01_EF_PRE_DO_F9(object sender, EF.EF_Args e)
        {
            this.efGrid2.Rows.Add();
            this.efGrid2[this.efGrid2.EFUserRows, "check_option"] = true;
            this.efGrid2.AllowEditing = true;
            string sMonth = System.DateTime.Now.Month.ToString();
            string sDay = System.DateTime.Now.Day.ToString();
            if (sMonth.Length == 1) sMonth = '0' + sMonth;
            if (sDay.Length == 1) sDay = '0' + sDay;
            string sDate = System.DateTime.Now.Year.ToString() + sMonth + sDay;
            this.efGrid2[this.efGrid2.EFUserRows, "stat_data"] = sDate;
            this.efGrid2.Cols["stat_data"].AllowEditing = true;
            this.efGrid2.Cols["iron_hot_charge_item"].AllowEditing = true;
        }

        /// <summary>
        /// Removes the row added by F9's PRE handler and locks efGrid2.
        /// </summary>
        private void FormIQMF01_EF_CANCEL_DO_F9(object sender, EF.EF_Args e)
        {
            this.efGrid2.Rows.Remove(this.efGrid2.Rows.Count - 1);
            this.efGrid2.AllowEditing = false;
        }

        /// <summary>
        /// Same validation and result handling as F3's DO handler, applied to efGrid2 with
        /// iron_hot_charge_item required. The -1 message names stat date plus hot-metal item as the
        /// unique key.
        /// </summary>
        private void FormIQMF01_EF_DO_F9(object sender, EF.EF_Args e)
        {
            EIInfo eiInfoOut = new EIInfo();
            eiInfoOut.SetBlockVal(efGrid2);

            if (this.efGrid2.GetDataDisplay(this.efGrid2.EFUserRows, "iron_hot_charge_item").Trim().Length == 0)
            {
                base.EFMsgInfo = "铁水热装项目不能为空";
                ef_args.buttonStatusHold = true;
                return;
            }
            if (eiInfoOut.GetColVal(1, "stat_data").ToString().Length != 8)
            {
                base.EFMsgInfo = "统计日期应为八位！";
                ef_args.buttonStatusHold = true;
                return;
            }

            EIInfo eiInfoIn = EITuxedo.CallService("iqmf19_ins", eiInfoOut);
            if (eiInfoIn.sys_info.sqlcode == 0)
            {
                query2(this.efGrid2.GetDataDisplay(this.efGrid2.Row, 2));
                base.EFMsgInfo = "新增成功！";
            }
            else if (eiInfoIn.sys_info.sqlcode == -1)
            {
                base.EFMsgInfo = "新增失败！违反唯一性原则！统计日期，铁水热装项目为联合主键！";
                ef_args.buttonStatusHold = true;
                return;
            }
            else
            {
                base.EFMsgInfo = "新增失败！";
                ef_args.buttonStatusHold = true;
                return;
            }

            ef_args.buttonStatusHold = false;
            this.efGrid2.AllowEditing = false; 
        }
		#endregion

		#region 修改功能(铁水热装A)
        /// <summary>
        /// Unlocks efGrid2 for editing before FA's DO handler runs.
        /// </summary>
        private void FormIQMF01_EF_PRE_DO_FA(object sender, EF.EF_Args e)
        {
            this.efGrid2.AllowEditing = true;
        }

        /// <summary>
        /// Drops unsaved efGrid2 edits by locking and reloading it through query2.
        /// </summary>
        private void FormIQMF01_EF_CANCEL_DO_FA(object sender, EF.EF_Args e)
        {
            this.efGrid2.AllowEditing = false;
            query2(this.efGrid2.GetDataDisplay(this.efGrid2.Row, 2));
            base.EFMsgInfo = "取消了修改";
        }

        /// <summary>
        /// Mirrors F4's DO handler for efGrid2. It requires a ticked row, requires every ticked row
        /// to fall in the current month, then calls iqmf19_upd and reloads on success.
        /// </summary>
        private void FormIQMF01_EF_DO_FA(object sender, EF.EF_Args e)
        {
            EIInfo eiInfoOut = new EIInfo();
            base.EFMsgInfo = "";
            if (efGrid2.EFChoiceCount == 0)
            {
                base.EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
                return;
            }
            else
            {
                eiInfoOut.SetBlockVal(efGrid2);
                for (int i = 1; i < this.efGrid2.Rows.Count; i++)     //只能修改当月的数据
                {
                    if (this.efGrid2[i, "check_option"].Equals(true))
                    {
                        if (!this.efGrid2[i, "stat_data"].ToString().StartsWith(getTime()))
                        {
                            MessageBox.Show("只能修改当月数据！");
                            ef_args.buttonStatusHold = true;
                            return;
                        }
                    }
                }

                EIInfo eiInfoIn = EITuxedo.CallService("iqmf19_upd", eiInfoOut);
                if (eiInfoIn.sys_info.sqlcode == 0)
                {
                    base.EFMsgInfo = "修改成功！";
                    query2(this.efGrid2.GetDataDisplay(this.efGrid2.Row, 2));
                }
                else
                {
                    base.EFMsgInfo = "修改失败！";
                    base.EFMsgInfo = eiInfoIn.sys_info.msg;
                    ef_args.buttonStatusHold = true;
                    return;
                }
                this.efGrid2.AllowEditing = false;
            }
        }

		#endregion

		#region 删除功能(铁水热装B)
        /// <summary>
        /// Unlocks efGrid2 so rows can be ticked for deletion.
        /// </summary>
        private void FormIQMF01_EF_PRE_DO_FB(object sender, EF.EF_Args e)
        {
            this.efGrid2.AllowEditing = true;
        }
        /// <summary>
        /// Locks efGrid2 and reloads it, discarding ticks made for the cancelled delete.
        /// </summary>
        private void FormIQMF01_EF_CANCEL_DO_FB(object sender, EF.EF_Args e)
        {
            this.efGrid2.AllowEditing = false;
            query2(this.efGrid2.GetDataDisplay(this.efGrid2.Row, 2));
            base.EFMsgInfo = " 你取消了删除！";

        }
        /// <summary>
        /// Mirrors F5's DO handler for efGrid2 via iqmf19_del, with no month check and the grid
        /// locked on both outcomes.
        /// </summary>
        private void FormIQMF01_EF_DO_FB(object sender, EF.EF_Args e)
        {
            base.EFMsgInfo = "";
            if (efGrid2.EFChoiceCount == 0)
            {
                base.EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
                return;
            }
            else
            {
                EIInfo eiInfoOut = new EIInfo();
                eiInfoOut.SetBlockVal(efGrid2);
                EIInfo eiInfoIn = EITuxedo.CallService("iqmf19_del", eiInfoOut);
                if (eiInfoIn.sys_info.sqlcode == 0)
                {
                    base.EFMsgInfo = "删除成功！";
                    query2(this.efGrid2.GetDataDisplay(this.efGrid2.Row, 2));
                }
                else
                {
                    base.EFMsgInfo = "删除失败！";
                    base.EFMsgInfo = eiInfoIn.sys_info.msg;
                }
                this.efGrid2.AllowEditing = false;
            }
        }
		#endregion

		#region 网格里面按钮的响应函数（发电项目）
		private void efGrid1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Only cell buttons in the tc_item or item_code columns react; clicks in other columns
			// do nothing.
			if (this.efGrid1.Cols[e.Col].Name=="tc_item" || this.efGrid1.Cols[e.Col].Name=="item_code")
			{
				EIInfo eiInfoOut=new EIInfo();
				// The lookup sends tc_item as a single space to iqmf28_inq.
				eiInfoOut.SetColName(1,"tc_item");
				eiInfoOut.SetColVal(1,1," ");

				EIInfo eiInfoIn=EITuxedo.CallService("iqmf28_inq",eiInfoOut);
				if(eiInfoIn.sys_info.sqlcode != 0)
				{
					MessageBox.Show(eiInfoIn.sys_info.msg.ToString(),"提示信息!");
				}
				else
				{
					if (eiInfoIn.blk_info[0].Row==0)
					{
						MessageBox.Show("代码表中还没有数据!请转到代码维护画面!","提示信息");
					}
					else
					{
						// Shows the returned rows as a drop-down anchored on the clicked cell's
						// rectangle. Any result other than -1 is used as a row index to copy
						// tc_item and item_code into the clicked row; -1 leaves the row untouched.
						int iSelectRow = eiInfoIn.GetDropDownChoice(EF.EFFunction.EFGetRectangle(this.efGrid1,e.Row,e.Col),15,new string[2]{"tc_item","item_code"});
						if(iSelectRow != -1)
						{
							this.efGrid1[e.Row,"tc_item"] = eiInfoIn.GetColVal(iSelectRow,"tc_item");
							this.efGrid1[e.Row,"item_code"] = eiInfoIn.GetColVal(iSelectRow,"item_code");
						}
					}
				}
			}
		}

		/// <summary>
		/// 添加网格里面按钮的响应函数(铁水热装)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void efGrid2_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Same lookup as efGrid1's button, but for iron_hot_charge_item or item_code columns,
			// using iqmf29_inq and copying iron_hot_charge_item and item_code.
			if (this.efGrid2.Cols[e.Col].Name=="iron_hot_charge_item" || this.efGrid2.Cols[e.Col].Name=="item_code")
			{
				EIInfo eiInfoOut=new EIInfo();
				eiInfoOut.SetColName(1,"iron_hot_charge_item");
				eiInfoOut.SetColVal(1,1," ");

				EIInfo eiInfoIn=EITuxedo.CallService("iqmf29_inq",eiInfoOut);
				if(eiInfoIn.sys_info.sqlcode != 0)
				{
					MessageBox.Show(eiInfoIn.sys_info.msg.ToString(),"提示信息!");
				}
				else
				{
					if (eiInfoIn.blk_info[0].Row==0)
					{
						MessageBox.Show("代码表中还没有数据!请转到代码维护画面!","提示信息");
					}
					else
					{
						int iSelectRow = eiInfoIn.GetDropDownChoice(EF.EFFunction.EFGetRectangle(this.efGrid2,e.Row,e.Col),15,new string[2]{"iron_hot_charge_item","item_code"});
						if(iSelectRow != -1)
						{
							this.efGrid2[e.Row,"iron_hot_charge_item"] = eiInfoIn.GetColVal(iSelectRow,"iron_hot_charge_item");
							this.efGrid2[e.Row,"item_code"] = eiInfoIn.GetColVal(iSelectRow,"item_code");
						}
					}
				}
			}
		}
		#endregion

		#region 代码维护
		private void FormIQMF01_EF_DO_F6(object sender, EF.EF_Args e)
		{	
            // Opens form IQMF28 through the base form's EFCallForm.
            this.EFCallForm("IQMF28");
		}
		#endregion

        private void FormIQMF01_EF_DO_FC(object sender, EF.EF_Args e)
        {
            // Opens form IQMF29 through EFCallForm.
            this.EFCallForm("IQMF29");
        }

		private void FormIQMF01_EF_DO_F8(object sender, EF.EF_Args e)
		{
			// Same input check as F2, but it loads efGrid2 through query2, so the one date box
			// serves both grids.
			if(this.efLabelText1.EFEnterText.Trim().Length==0)
			{
				MessageBox.Show("请输入查询条件!格式如 20060908","提示信息");
				return;
			}
			else this.query2(this.efLabelText1.EFEnterText.Trim());	
		}
	}
}
