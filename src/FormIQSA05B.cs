/*
 * A maintenance screen for rows keyed by ccode and sg_code, driven by the inherited button-bar
 * events: F2 queries, F3 adds, F4 modifies and F5 deletes. Each action packs the grid into an
 * EIInfo, calls an iqsa05b_* Tuxedo service, and branches on sys_info.sqlcode and on the row count
 * of blk_info[0]. The PRE handlers switch grid editing on, and the CANCEL handlers switch it off
 * and reload. Between them, efGrid1_BeforeEdit reads the inherited ef_args.buttonNow and column
 * UserData to choose which cells may be edited. Cell buttons and the combo dropdown fetch lookup
 * lists and copy the picked values back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using EF;
using EI;

namespace IQ
{
	public class FormIQSA05B : EFForm
	{		
		/// <summary>
		/// Holds both query results and rows being entered; row 0 is the header, so Rows.Count = 1
		/// means the grid shows no data.
		/// </summary>
		private EFGrid efGrid1;
		private EFGroupBox efGroupBox2;
		private EFLabel efLabel1;
		/// <summary>
		/// Its trimmed text is the only query filter, and the ccode lookup dropdown can fill it.
		/// </summary>
		private EFComboBox efComboBox1;
		/// <summary>
		/// 必要的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormIQSA05B()
		{
			InitializeComponent();
            // Must follow InitializeComponent, because the named columns exist only once
            // ColumnInfo has been loaded there.
            Init_EFGrid1_UserData();
        }
        /// <summary>
        /// Tags columns for efGrid1_BeforeEdit: in modify mode, columns tagged 2 (ccode, sg_code)
        /// are refused. An untagged column converts to 0 and stays editable.
        /// </summary>
        private void Init_EFGrid1_UserData()
        {
            this.efGrid1.Cols["check_option"].UserData = 1;
            this.efGrid1.Cols["ccode"].UserData = 2;
            this.efGrid1.Cols["sg_code"].UserData = 2;
        }
        /// <summary>
        /// Sends the trimmed combo text as ccode, even when it is empty, and either fills the grid
        /// from the reply or clears it to the header row with a message.
        /// </summary>
        public void query()
        {
            //  按 自定义代码 条件查询
            EIInfo ei_info = new EIInfo();

            ei_info.SetColName(1, "ccode");
            ei_info.SetColVal(1, "ccode", this.efComboBox1.Text.Trim());

            EIInfo ei_infoR = EITuxedo.CallService("iqsa05b_inq", ei_info);

            if (ei_infoR.sys_info.sqlcode != 0)
            {
                this.EFMsgInfo = ei_infoR.sys_info.msg;

                // Cuts the grid back to the header row, so that rows from an earlier query don't
                // linger after a failed call.
                this.efGrid1.Rows.Count = 1;
            }
            else 
            {
                // Row of the first returned block is its record count; zero is a successful call
                // that found nothing.
                if (ei_infoR.blk_info[0].Row == 0)
                {
                    this.EFMsgInfo = "查询成功,没有查询到记录！";

                    this.efGrid1.Rows.Count = 1;
                }
                else
                {
                    ei_infoR.GetBlockVal(this.efGrid1);
                }
            }
        }

        /// <summary>
        /// 执行查询
        /// </summary>
        private void FormIQSA05B_EF_DO_F2(object sender, EF_Args e)
        {
            query();
        }
        /// <summary>
        /// 新建前检查
        /// </summary>
        private void FormIQSA05B_EF_PRE_DO_F3(object sender, EF_Args e)
        {
            // Editing is enabled here and switched off again by the F3 cancel or by a successful
            // insert.
            this.efGrid1.AllowEditing = true;

            this.efGrid1.Rows.Add();
            // Ticks check_option on row index EFUserRows, the same index the insert check treats
            // as the last row.
            this.efGrid1[this.efGrid1.EFUserRows, "check_option"] = true;
        }

        private void FormIQSA05B_EF_CANCEL_DO_F3(object sender, EF_Args e)
        {
            // Removes the last grid row, which is the row the F3 PRE handler appended.
            this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count - 1);
            this.efGrid1.AllowEditing = false;
        }
        /// <summary>
        ///  执行新插入
        /// </summary>
        private void FormIQSA05B_EF_DO_F3(object sender, EF_Args e)
        {            
            // The inherited ef_args field is set, not the e parameter. buttonStatusHold is true on
            // every failure path below and false only after a successful insert.
            EIInfo ei_info = new EIInfo();

            //  填充块
            ei_info.SetBlockVal(this.efGrid1);

            //  判断是否必要数据是否为空
            for (int rowNo = this.efGrid1.EFUserRows - ei_info.blk_info[0].Row + 1; rowNo <= this.efGrid1.EFUserRows; rowNo++)
            {
                // The loop checks the last blk_info[0].Row rows ending at EFUserRows. For example,
                // with EFUserRows 5 and a one-row block, only row 5 is checked for blank ccode or
                // sg_code.
                if (this.efGrid1.GetDataDisplay(rowNo, "ccode").Trim().Length == 0)
                {
                    this.EFMsgInfo = "请填入代码信息!";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                if (this.efGrid1.GetDataDisplay(rowNo, "sg_code").Trim().Length == 0)
                {
                    this.EFMsgInfo = "请填入牌号信息!";
                    ef_args.buttonStatusHold = true;
                    return;
                }
            }

            //  调用通讯
            EIInfo ei_infoR = EITuxedo.CallService("iqsa05b_ins", ei_info);

            //  判断插入是否成功     
            if (ei_infoR.sys_info.sqlcode == 0)
            {
                // query runs before the success text is set, so this message replaces any text
                // query left, such as the no-records notice.
                query();

                this.EFMsgInfo = "新增成功！";
            }
            else if (ei_infoR.sys_info.sqlcode == -1)
            {
                // A sqlcode of -1 is read as a unique-key clash; any other nonzero code gets the
                // general failure text.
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

            // Reached only after a successful insert.
            ef_args.buttonStatusHold = false;

            this.efGrid1.AllowEditing = false;
        }
        /// <summary>
        /// 修改按钮的检查
        /// </summary>
        private void FormIQSA05B_EF_PRE_DO_F4(object sender, EF_Args e)
        {
            // Cells still pass through efGrid1_BeforeEdit, which blocks the UserData 2 columns in
            // this mode.
            this.efGrid1.AllowEditing = true;
        }
        /// <summary>
        /// 取消修改按钮的操作
        /// </summary>
        private void FormIQSA05B_EF_CANCEL_DO_F4(object sender, EF_Args e)
        {
            this.efGrid1.AllowEditing = false;

            // Clears every ticked check_option cell, skipping the header row and column 0. query
            // then reloads the rows, discarding unsaved edits.
            for (int nRow = 1; nRow < this.efGrid1.Rows.Count; nRow++)
            {
                for (int nCol = 1; nCol < this.efGrid1.Cols.Count; nCol++)
                {
                    if (this.efGrid1.Cols[nCol].Name == "check_option")
                        if (this.efGrid1[nRow, nCol].Equals(true))
                            this.efGrid1[nRow, nCol] = false;
                }
            }

            query();
            // Set after query so that it wins over any message query wrote.
            this.EFMsgInfo = "取消了修改!";
        }
        /// <summary>
        /// 修改
        /// </summary>
        private void FormIQSA05B_EF_DO_F4(object sender, EF_Args e)
        {
            EIInfo ei_info = new EIInfo();

            this.EFMsgInfo = "";
            // With no rows chosen, the handler returns before any service call and keeps the
            // button state held.
            if (this.efGrid1.EFChoiceCount == 0)
            {
                this.EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
                return;
            }

            ei_info.SetBlockVal(this.efGrid1);

            EIInfo ei_infoR = EITuxedo.CallService("iqsa05b_upd", ei_info);

            if (ei_infoR.sys_info.sqlcode == 0)
            {
                this.EFMsgInfo = "修改成功！";
            }
            else
            {
                this.EFMsgInfo = "修改失败！";
                // This overwrites the line above, so the user sees the service's own message.
                this.EFMsgInfo = ei_infoR.sys_info.msg;
                ef_args.buttonStatusHold = true;
                return;
            }

            // On success, editing is turned off but the grid is not re-queried, unlike after a
            // delete.
            this.efGrid1.AllowEditing = false;
        }
        /// <summary>
        /// 删除前检查
        /// </summary>
        private void FormIQSA05B_EF_PRE_DO_F5(object sender, EF_Args e)
        {
            // In this mode efGrid1_BeforeEdit lets only check_option change, so the user can only
            // pick rows.
            this.efGrid1.AllowEditing = true;
        }
        /// <summary>
        /// 取消删除
        /// </summary>
        private void FormIQSA05B_EF_CANCEL_DO_F5(object sender, EF_Args e)
        {
            this.efGrid1.AllowEditing = false;

            // The same untick-and-reload as the F4 cancel.
            for (int nRow = 1; nRow < this.efGrid1.Rows.Count; nRow++)
            {
                for (int nCol = 1; nCol < this.efGrid1.Cols.Count; nCol++)
                {
                    if (this.efGrid1.Cols[nCol].Name == "check_option")
                        if (this.efGrid1[nRow, nCol].Equals(true))
                            this.efGrid1[nRow, nCol] = false;
                }
            }

            query();
            // Set after query so that it wins over any message query wrote.
            this.EFMsgInfo = " 你取消了删除！";
        }

        /// <summary>
        /// 删除按钮的操作
        /// </summary>
        private void FormIQSA05B_EF_DO_F5(object sender, EF_Args e)
        {
            this.EFMsgInfo = "";

            // With no rows chosen, nothing is sent to the service.
            if (this.efGrid1.EFChoiceCount == 0)
            {
                this.EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
                return;
            }
            EIInfo ei_info = new EIInfo();
            ei_info.SetBlockVal(this.efGrid1);

            EIInfo ei_infoR = EITuxedo.CallService("iqsa05b_del", ei_info);

            if (ei_infoR.sys_info.sqlcode == 0)
            {
                this.EFMsgInfo = "删除成功！";
            }
            else
            {
                this.EFMsgInfo = "删除失败！";
                // This overwrites the generic failure text with the service's message.
                this.EFMsgInfo = ei_infoR.sys_info.msg;
            }
            // Runs after both success and failure, so the grid shows the server's rows either way.
            query();

            this.efGrid1.AllowEditing = false;
        }
        
        /// <summary>
        ///修改 修改时 选择只能修改相应的格子
        ///  
        /// </summary>
        private void efGrid1_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Sets e.Cancel from the current button mode: adding allows every cell, closing blocks
            // every cell, and modify and delete limit the columns.
            switch (ef_args.buttonNow)
            {
                case (int)EF.OP
                        .DO_CANCEL_ON: //  关闭按钮
                    {
                        e.Cancel = true;
                        break;
                    }
                case (int)EF.OP
                        .DO_ZENGJIA_ON: //  增加按钮
                    {
                        e.Cancel = false;
                        break;
                    }
                case (int)EF.OP
                        .DO_MODIFY_ON: //  修改按钮
                    {
                        // With a column's UserData set to 2, as on ccode, the edit is cancelled
                        // with a message. check_option (1) or an untagged column (0) is allowed.
                        if (Convert.ToInt32(this.efGrid1.Cols[e.Col].UserData) == 2)
                        {
                            e.Cancel = true;
                            this.EFMsgInfo = "此列不允许修改!";
                        }
                        else
                        {
                            e.Cancel = false;
                        }
                        break;
                    }
                case (int)EF.OP
                        .DO_REMOVE_ON: //  删除按钮
                    {
                        // Only the check_option column is editable, so rows can be marked for
                        // deletion but not changed.
                        if (this.efGrid1.Cols[e.Col].Name == "check_option")
                        {
                            e.Cancel = false;
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                        break;
                    }
                case (int)EF.OP
                        .DO_INPUT_ON: //  输入键盘
                    {
                        e.Cancel = false;
                        break;
                    }
                default:
                    {
                        // A mode below 0 or above 11 is reset to the cancel mode; any other
                        // unlisted mode simply blocks the edit.
                        if (ef_args.buttonNow < 0 || ef_args.buttonNow > 11)
                            ef_args.buttonNow = (int)EF.OP.DO_CANCEL_ON;

                        e.Cancel = true;
                        break;
                    }
            }
        }


        /// <summary>
        /// 点击弹出 代码下拉框 牌号代码下拉框
        /// 
        /// </summary>
        private void efGrid1_CellButtonClick(object sender, RowColEventArgs e)
        {
            // A button on either sg_sign or sg_code searches by the row's sg_code text and fills
            // both cells.
            if (this.efGrid1.Cols[e.Col].Name == "sg_sign" ||
                this.efGrid1.Cols[e.Col].Name == "sg_code")
            {
                EIInfo ei_info = new EIInfo();

                ei_info.SetColName(1, "sg_code");
                ei_info.SetColVal(1, 1, this.efGrid1.GetDataDisplay(e.Row, "sg_code"));
                // Fewer than two non-space characters stops the lookup before the call. For
                // example, "A" is refused and "AB" is sent.
                if (this.efGrid1.GetDataDisplay(e.Row, "sg_code").Trim().Length < 2)
                {
                    MessageBox.Show("请至少填入两位以便查询!", "提示信息");
                    return;
                }
                EIInfo ei_infoR1 = EITuxedo.CallService("iqsa05b_e_inq", ei_info);

                if (ei_infoR1.sys_info.sqlcode != 0)
                {
                    MessageBox.Show(ei_infoR1.sys_info.msg.ToString(), "提示信息!");
                    return;
                }
                if (ei_infoR1.blk_info[0].Row == 0)
                {
                    MessageBox.Show("没有该牌号代码!", "提示信息");
                    return;
                }
                else
                {
                    // Shows the reply as a list at the cell's rectangle with sg_code and sg_sign
                    // columns. A result of -1 leaves the row unchanged.
                    int subRow = ei_infoR1.GetDropDownChoice(EFFunction.EFGetRectangle(this.efGrid1, e.Row, e.Col), 15,
                                                            "sg_code", "sg_sign");


                    if (subRow != -1)
                    {
                        this.efGrid1[e.Row, "sg_code"] = ei_infoR1.GetColVal(subRow, "sg_code");
                        this.efGrid1[e.Row, "sg_sign"] = ei_infoR1.GetColVal(subRow, "sg_sign");
                    }
                }
            }
            // This is a separate if, not an else, but the column names differ, so at most one
            // lookup runs per click.
            if (this.efGrid1.Cols[e.Col].Name == "ccode")
            {
                EIInfo ei_info = new EIInfo();

                ei_info.SetColName(1, "ccode");
                // Unlike the sg_code lookup, no minimum length is enforced, so empty text is sent
                // as is.
                ei_info.SetColVal(1, 1,this.efGrid1.GetDataDisplay(e.Row,"ccode"));
                EIInfo ei_infoR1 = EITuxedo.CallService("iqsa05b_d_inq", ei_info);
                if (ei_infoR1.sys_info.sqlcode != 0)
                {
                    MessageBox.Show(ei_infoR1.sys_info.msg.ToString(), "提示信息!");
                    return;
                }
                if (ei_infoR1.blk_info[0].Row == 0)
                {
                    MessageBox.Show("没有找到自定义代码!", "提示信息");
                    return;
                }
                else
                {
                    int subRow = ei_infoR1.GetDropDownChoice(EFFunction.EFGetRectangle(this.efGrid1, e.Row, e.Col), 15,
                                                            "ccode", "cname");


                    if (subRow != -1)
                    {
                        // Only ccode is copied back; cname appears only in the pick list.
                        this.efGrid1[e.Row, "ccode"] = ei_infoR1.GetColVal(subRow, "ccode");
                    }
                }  
                
            }
        }

        /// <summary>
        /// 查询自定义代码点击弹出下拉框
        /// 
        /// </summary>
        private void efComboBox1_EFDropDownEvent(object sender, EventArgs e)
        {

            // Uses the same iqsa05b_d_inq lookup as the grid's ccode button, filtered by the
            // combo's trimmed text.
            EIInfo ei_info = new EIInfo();

            ei_info.SetColName(1, "ccode");
            ei_info.SetColVal(1, 1, this.efComboBox1.Text.Trim());
            EIInfo ei_infoR1 = EITuxedo.CallService("iqsa05b_d_inq", ei_info);

            if (ei_infoR1.sys_info.sqlcode != 0)
            {
                MessageBox.Show(ei_infoR1.sys_info.msg.ToString(), "提示信息!");
                return;
            }
            if (ei_infoR1.blk_info[0].Row == 0)
            {
                MessageBox.Show("没有找到自定义代码!", "提示信息");
                return;
            }
            else
            {
                int subRow = ei_infoR1.GetDropDownChoice(EFFunction.EFGetRectangle(this.efComboBox1), 15,
                                                        "ccode", "cname");


                if (subRow != -1)
                {
                    // The chosen code goes into the combo text, which the next query sends as its
                    // filter.
                    this.efComboBox1.Text = ei_infoR1.GetColVal(subRow, "ccode");
                }
            }  
                
        }

        /// <summary>
        /// Subscribed in InitializeComponent but does nothing.
        /// </summary>
        private void FormIQSA05B_EF_START_FORM_BY_EF(object sender, EF.EF_Args i_args)
        {
        }

        protected override void Dispose( bool disposing )
		{
			// Releases the designer container only on explicit disposal, then lets the base form
			// release the rest.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQSA05B));
            this.efGrid1 = new EF.EFGrid(this.components);
            this.efGroupBox2 = new EF.EFGroupBox(this.components);
            this.efLabel1 = new EF.EFLabel();
            this.efComboBox1 = new EF.EFComboBox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).BeginInit();
            this.efGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // efGrid1
            // 
            this.efGrid1.ColumnInfo = resources.GetString("efGrid1.ColumnInfo");
            this.efGrid1.EFAllowMenu = true;
            this.efGrid1.EFAllowMenuChoice = true;
            this.efGrid1.EFAllowMenuChoiceAll = true;
            this.efGrid1.EFAllowMenuNew = true;
            this.efGrid1.EFAllowMenuSaveAs = true;
            this.efGrid1.EFChoiceCount = 0;
            this.efGrid1.EFCols = 5;
            this.efGrid1.EFRows = 1;
            this.efGrid1.EFUserCols = 4;
            this.efGrid1.EFUserRows = 0;
            this.efGrid1.Location = new System.Drawing.Point(12, 149);
            this.efGrid1.Name = "efGrid1";
            this.efGrid1.Rows.Count = 1;
            this.efGrid1.Rows.DefaultSize = 18;
            this.efGrid1.ShowCursor = true;
            this.efGrid1.Size = new System.Drawing.Size(998, 483);
            this.efGrid1.TabIndex = 6;
            this.efGrid1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_CellButtonClick);
            this.efGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_BeforeEdit);
            // 
            // efGroupBox2
            // 
            this.efGroupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.efGroupBox2.Controls.Add(this.efLabel1);
            this.efGroupBox2.Controls.Add(this.efComboBox1);
            this.efGroupBox2.Location = new System.Drawing.Point(12, 60);
            this.efGroupBox2.Name = "efGroupBox2";
            this.efGroupBox2.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
            this.efGroupBox2.Size = new System.Drawing.Size(964, 83);
            this.efGroupBox2.TabIndex = 10;
            this.efGroupBox2.Text = "查询条件区";
            // 
            // efLabel1
            // 
            this.efLabel1.AutoSize = true;
            this.efLabel1.BackColor = System.Drawing.Color.Transparent;
            this.efLabel1.Location = new System.Drawing.Point(14, 43);
            this.efLabel1.Name = "efLabel1";
            this.efLabel1.Size = new System.Drawing.Size(65, 12);
            this.efLabel1.TabIndex = 2;
            this.efLabel1.Text = "自定义代码";
            // 
            // efComboBox1
            // 
            this.efComboBox1.EFCname = "";
            this.efComboBox1.EFDropDown = true;
            this.efComboBox1.FormattingEnabled = true;
            this.efComboBox1.Location = new System.Drawing.Point(85, 40);
            this.efComboBox1.Name = "efComboBox1";
            this.efComboBox1.Size = new System.Drawing.Size(88, 20);
            this.efComboBox1.TabIndex = 1;
            this.efComboBox1.EFDropDownEvent += new EF.EFDropDownEventHandler(this.efComboBox1_EFDropDownEvent);
            // 
            // FormIQSA05B
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.efGroupBox2);
            this.Controls.Add(this.efGrid1);
            this.Name = "FormIQSA05B";
            this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05B_EF_DO_F5);
            this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05B_EF_DO_F3);
            this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05B_EF_PRE_DO_F5);
            this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05B_EF_PRE_DO_F3);
            this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05B_EF_CANCEL_DO_F5);
            this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05B_EF_CANCEL_DO_F3);
            this.EF_START_FORM_BY_EF += new EF.EFForm.EFFormEvent(this.FormIQSA05B_EF_START_FORM_BY_EF);
            this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05B_EF_DO_F4);
            this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05B_EF_PRE_DO_F4);
            this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05B_EF_CANCEL_DO_F4);
            this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05B_EF_DO_F2);
            this.Controls.SetChildIndex(this.efGrid1, 0);
            this.Controls.SetChildIndex(this.efGroupBox2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
            this.efGroupBox2.ResumeLayout(false);
            this.efGroupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
	}
}
