/*
 * Maintains daily statistics records for energy-medium items, keyed by the date picked in
 * efLabelText1 and shown in efGrid1. Button-bar events drive the screen: F2 queries, F3 adds one
 * row, F6 adds one row per code-table item, F4 updates checked rows, F5 deletes them, and F8 opens
 * another form. Each of F3–F6 has a PRE handler that prepares the grid before the action and a
 * CANCEL handler that undoes that preparation. Writes send the grid block to a named service
 * through EITuxedo.CallService. On failure they set ef_args.buttonStatusHold, and update, delete
 * and batch insert re-query on success. Column UserData set in the constructor is read by
 * efGrid1_BeforeEdit to decide which cells may be edited under the current button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using EF;
using EI;

namespace IQ
{
    /// <summary>
    /// Form whose designer setup, button handlers and grid events share efGrid1 and the picked date
    /// as their only state.
    /// </summary>
    public class FormIQMF07 : EFForm
    {
        private EFGroupBox efGroupBox2;
        private EFGroupBox efGroupBox1;
        private EFGrid efGrid1;
        /// <summary>
        /// Date picker whose value, formatted yyyyMMdd, is the key sent by every query and the date
        /// written into new rows.
        /// </summary>
        private EFDateTimePicker efLabelText1;
        private EFLabel efLabel16;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two group boxes, the picker and the grid, loads the grid's columns from the
        /// form resources, and subscribes the button-bar and grid handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IQ.FormIQMF07));
            this.efGroupBox2 = new EF.EFGroupBox(this.components);
            this.efLabel16 = new EF.EFLabel();
            this.efLabelText1 = new EF.EFDateTimePicker();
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
            this.efGroupBox2.Controls.Add(this.efLabel16);
            this.efGroupBox2.Controls.Add(this.efLabelText1);
            this.efGroupBox2.Location = new System.Drawing.Point(28, 56);
            this.efGroupBox2.Name = "efGroupBox2";
            this.efGroupBox2.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
            this.efGroupBox2.Size = new System.Drawing.Size(964, 83);
            this.efGroupBox2.TabIndex = 12;
            this.efGroupBox2.Text = "查询条件区";
            // 
            // efLabel16
            // 
            this.efLabel16.BackColor = System.Drawing.Color.Transparent;
            this.efLabel16.Location = new System.Drawing.Point(23, 37);
            this.efLabel16.Name = "efLabel16";
            this.efLabel16.Size = new System.Drawing.Size(65, 23);
            this.efLabel16.TabIndex = 125;
            this.efLabel16.Text = "统计日期";
            // 
            // efLabelText1
            // 
            this.efLabelText1.Location = new System.Drawing.Point(94, 37);
            this.efLabelText1.Name = "efLabelText1";
            this.efLabelText1.ShowCheckBox = true;
            this.efLabelText1.Size = new System.Drawing.Size(131, 21);
            this.efLabelText1.TabIndex = 124;
            // 
            // efGroupBox1
            // 
            this.efGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.efGroupBox1.Controls.Add(this.efGrid1);
            this.efGroupBox1.Location = new System.Drawing.Point(28, 140);
            this.efGroupBox1.Name = "efGroupBox1";
            this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
            this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
            this.efGroupBox1.TabIndex = 13;
            this.efGroupBox1.Text = "多记录区　　　　　　　　　　　　　　　　　　　　　　（单位：气体(万m3)；水、液氧、蒸汽（吨）；电力（万kw.h））";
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
            this.efGrid1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_CellButtonClick);
            this.efGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_BeforeEdit);
            // 
            // FormIQMF07
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.efGroupBox1);
            this.Controls.Add(this.efGroupBox2);
            this.Name = "FormIQMF07";
            this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_DO_F5);
            this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_DO_F3);
            this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_PRE_DO_F5);
            this.EF_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_DO_F6);
            this.EF_CANCEL_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_CANCEL_DO_F6);
            this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_PRE_DO_F3);
            this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_CANCEL_DO_F5);
            this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_CANCEL_DO_F3);
            this.EF_PRE_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_PRE_DO_F6);
            this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_DO_F4);
            this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_PRE_DO_F4);
            this.EF_DO_F8 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_DO_F8);
            this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_CANCEL_DO_F4);
            this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF07_EF_DO_F2);
            this.Controls.SetChildIndex(this.efGroupBox2, 0);
            this.Controls.SetChildIndex(this.efGroupBox1, 0);
            this.efGroupBox2.ResumeLayout(false);
            this.efGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
        public FormIQMF07()
        {
            InitializeComponent();
            // Drops the designer's second row so the form opens with only the first row, which
            // every data-row loop here starts past.
            this.efGrid1.Rows.Count = 1;
            Init_EFGrid1_UserData();
        }
        /// <summary>
        /// BeforeEdit reads these values when buttonNow is 3: columns marked 2 are locked, while
        /// columns with no UserData convert to 0 and stay editable.
        /// </summary>
        private void Init_EFGrid1_UserData()
        {
            this.efGrid1.Cols["check_option"].UserData = 1;
            this.efGrid1.Cols["stat_data"].UserData = 2;
            this.efGrid1.Cols["project_name"].UserData = 2;
            this.efGrid1.Cols["item_code"].UserData = 2;
        }
        /// <summary>
        /// Eight-digit yyyyMMdd string; DO_F4 takes its first six characters (yyyyMM) as the
        /// allowed month prefix.
        /// </summary>
        public string getTime()
        {
            return this.efLabelText1.Value.ToString("yyyyMMdd");
        }
        /// <summary>
        /// Sends the date as the only value in row 1 of the column stat_data, then shows the
        /// service message and clears the grid on error. When the first returned block has no rows,
        /// it clears the grid with a notice; otherwise GetBlockVal fills the grid.
        /// </summary>
        public void query(string queryString)
        {
            EIInfo inInfo = new EIInfo();
            inInfo.SetColName(1, "stat_data");
            inInfo.SetColVal(1, 1, queryString);

            EIInfo outInfo = EITuxedo.CallService("iqmf07_inq", inInfo);
            if (outInfo.sys_info.sqlcode != 0)
            {
                base.EFMsgInfo = outInfo.sys_info.msg;
                efGrid1.Rows.Count = 1;
            }
            else
            {

                if (outInfo.blk_info[0].Row == 0)
                {
                    base.EFMsgInfo = "查询成功,没有查询到记录！";
                    efGrid1.Rows.Count = 1;
                }
                else
                   outInfo.GetBlockVal(this.efGrid1);


            }
        }
        private void FormIQMF07_EF_DO_F2(object sender, EF.EF_Args e)
        {
            query(this.efLabelText1.Value.ToString("yyyyMMdd"));
        }

        /// <summary>
        /// Reloads the grid with the stored rows whose STAT_DATA equals the picked date. If any
        /// exist, it asks before continuing. Answering No returns before a row is appended.
        /// </summary>
        private void FormIQMF07_EF_PRE_DO_F3(object sender, EF.EF_Args e)
        {
            //新增记录前需要查看是否本月已经有记录
            DialogResult answer = DialogResult.Yes;
            string sqlstr = "select STAT_DATA,PROJECT_NAME,DAY_VOL,ITEM_CODE,REMARK from tiqmf07 where STAT_DATA = '"
                + this.efLabelText1.Value.ToString("yyyyMMdd") + "'";
            Class1_sm.getGrid(sqlstr, efGrid1);
            if (efGrid1.EFUserRows >= 1)
            {
                answer = MessageBox.Show("当月记录已经存在,是否还要新增本月记录?", "提示", System.Windows.Forms.MessageBoxButtons.YesNo);
                if (answer == DialogResult.No)
                {
                    return;
                }
            }
            // The new row becomes index EFUserRows, so the following writes mark it checked and
            // stamp it with the picked date.
            efGrid1.Rows.Add();
            efGrid1[efGrid1.EFUserRows, "check_option"] = true;
            efGrid1[efGrid1.EFUserRows, "stat_data"] = this.efLabelText1.Value.ToString("yyyyMMdd");
            efGrid1.AllowEditing = true;
        }

        /// <summary>
        /// Removes the last row only when a data row exists, so the first row is never removed.
        /// </summary>
        private void FormIQMF07_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
        { 
            if(efGrid1.EFUserRows<1)
                return;
            efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
            efGrid1.AllowEditing = false;
        }

        /// <summary>
        /// Validates only the last row's project_name, which PRE_DO_F3 appended, then sends the
        /// grid block for insertion. Service code -1 gets its own message, and any failure keeps
        /// the button state.
        /// </summary>
        private void FormIQMF07_EF_DO_F3(object sender, EF.EF_Args e)
        { EIInfo inInfo = new EIInfo();
          if (efGrid1.GetDataDisplay(efGrid1.EFUserRows, "project_name").Trim().Length == 0)	//做判断
            {
                base.EFMsgInfo = "能源介质项目名称不能为空";
                ef_args.buttonStatusHold = true;
            }
            else
            { 
                //向Blank中传值
                inInfo.SetBlockVal(this.efGrid1);
                //调corba
                EIInfo outInfo = EITuxedo.CallService("iqmf07_ins", inInfo);
                //提示信息
                if (outInfo.sys_info.sqlcode == 0)
                {
                    base.EFMsgInfo = "新增成功！";
             
                }
                else if (outInfo.sys_info.sqlcode == -1)
                {
                    base.EFMsgInfo = "当日数据已经存在！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                else
                {
                    base.EFMsgInfo = "新增失败！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                // Reached only on success; releases the button state and locks the grid, without
                // re-querying.
                ef_args.buttonStatusHold = false;
                efGrid1.AllowEditing = false;
            }
        }

        /// <summary>
        /// Opens grid editing; BeforeEdit still decides, cell by cell, what may change.
        /// </summary>
        private void FormIQMF07_EF_PRE_DO_F4(object sender, EF.EF_Args e)
        {
            efGrid1.AllowEditing = true;
        }

        /// <summary>
        /// Turns editing off and re-queries so that unsaved edits are replaced by stored values.
        /// </summary>
        private void FormIQMF07_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
        {
            //取消
            efGrid1.AllowEditing = false;
            query( this.efLabelText1.Value.ToString("yyyyMMdd"));
        }

        /// <summary>
        /// Requires at least one checked row, then builds the block from the grid, checks every
        /// checked row's date, and calls the update service.
        /// </summary>
        private void FormIQMF07_EF_DO_F4(object sender, EF.EF_Args e)
        {
            EIInfo inInfo = new EIInfo();
            base.EFMsgInfo = "";
            if (this.efGrid1.EFChoiceCount == 0)
            {
                base.EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
            }
            else
            {
                inInfo.SetBlockVal(this.efGrid1);
                // Replaces each null cell of the block with a single space, so no null value is
                // sent to the service.
                for (int i = 0; i < inInfo.blk_info[0].Row; i++)
                {
                    for (int j = 0; j < inInfo.blk_info[0].Col; j++)
                        if (inInfo[i, j] == null)
                            inInfo[i, j] = " ";
                }

                // Any checked row whose stat_data lacks the picked date's yyyyMM prefix aborts
                // before the service call. For example, a row dated in an earlier month fails
                // because its first six digits differ from those of the picked date.
                for (int i = 1; i < efGrid1.Rows.Count; i++)
                {
                    if (efGrid1[i, "check_option"].Equals(true))
                    {
                        //修改限制只能修改本月数据
                        if (!(efGrid1[i, "stat_data"].ToString().StartsWith(getTime().Substring(0, 6))))
                        {
                            MessageBox.Show("只能修改当月数据！");
                            ef_args.buttonStatusHold = true;
                            return;
                        }

                    }

                }

                // Re-queries on success; on failure the service message is shown and the button
                // state is held.
                EIInfo outInfo = EITuxedo.CallService("iqmf07_upd", inInfo);

                if (outInfo.sys_info.sqlcode == 0)
                {
                    base.EFMsgInfo = "修改成功！";
                    query(this.efLabelText1.Value.ToString("yyyyMMdd"));
                }
                else
                {
                    base.EFMsgInfo = "修改失败！"; 
                    base.EFMsgInfo = outInfo.sys_info.msg;
                    ef_args.buttonStatusHold = true;
                    return;
                }
                efGrid1.AllowEditing = false;
            }
        }

        /// <summary>
        /// Enables editing so the check column can be toggled to choose rows for deletion.
        /// </summary>
        private void FormIQMF07_EF_PRE_DO_F5(object sender, EF.EF_Args e)
        {
            efGrid1.AllowEditing = true;
        }

        /// <summary>
        /// Turns editing off, reloads the stored rows, and then writes the cancel notice so the
        /// query's messages do not replace it.
        /// </summary>
        private void FormIQMF07_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
        {
            //取消
            efGrid1.AllowEditing = false;
            query(this.efLabelText1.Value.ToString("yyyyMMdd"));
            base.EFMsgInfo = " 你取消了删除！";
        }

        /// <summary>
        /// Requires a checked row, pads null cells with spaces as DO_F4 does, then calls the delete
        /// service and re-queries on success. Exceptions raised here are shown in a message box
        /// instead of propagating.
        /// </summary>
        private void FormIQMF07_EF_DO_F5(object sender, EF.EF_Args e)
        {
            try
            { 
                //删除
                base.EFMsgInfo = "";
                if (this.efGrid1.EFChoiceCount == 0)
                {
                    base.EFMsgInfo = "操作前请先选择记录！";
                    ef_args.buttonStatusHold = true; return;
                }
                //调Corba
                EIInfo inInfo = new EIInfo();
                //向Blank中传值
                inInfo.SetBlockVal(this.efGrid1);
                //设为空值
                for (int i = 0; i < inInfo.blk_info[0].Row; i++)
                {
                    for (int j = 0; j < inInfo.blk_info[0].Col; j++)
                        if (inInfo[i, j] == null)
                            inInfo[i, j] = " ";
                }
                EIInfo outInfo = EITuxedo.CallService("iqmf07_del", inInfo);
                if (outInfo.sys_info.sqlcode == 0)
                {
                    base.EFMsgInfo = "删除成功！";
                    this.query(this.efLabelText1.Value.ToString("yyyyMMdd"));
                }
                else
                {
                    base.EFMsgInfo = "删除失败！";
                    base.EFMsgInfo = outInfo.sys_info.msg;
                }
                efGrid1.AllowEditing = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The cell buttons of project_name and item_code both fetch the code table, using a single
        /// blank project_name as the query value.
        /// </summary>
        private void efGrid1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (efGrid1.Cols[e.Col].Name == "project_name" || efGrid1.Cols[e.Col].Name == "item_code")
            {
                EIInfo inInfo = new EIInfo();
                inInfo.SetColName(1, "project_name");
                inInfo.SetColVal(1, 1, " ");
                EIInfo outInfo = EITuxedo.CallService("iqmf24_inq", inInfo);
                if (outInfo.sys_info.sqlcode != 0)
                {
                    MessageBox.Show(outInfo.sys_info.msg.ToString(), "提示信息!");
                    return;
                }
                if (outInfo.blk_info[0].Row == 0)
                {
                    MessageBox.Show("代码表中还没有数据!请转到代码维护画面!", "提示信息");
                    return;
                }
                // Shows a drop-down over the clicked cell listing project_name and item_code. A
                // return of -1 means nothing was picked.
                int choiceX = outInfo.GetDropDownChoice(EFFunction.EFGetRectangle(efGrid1, e.Row, e.Col),
                    15, new object[] { "project_name", "item_code" });

                if (choiceX != -1)
                {
                    // Both cells are set together, so a row's name and code always come from the
                    // same code-table row.
                    efGrid1[e.Row, "project_name"] = outInfo.GetColVal(choiceX, "project_name");
                    efGrid1[e.Row, "item_code"] =outInfo.GetColVal(choiceX, "item_code"); 
                       

                }

            }
        }

        /// <summary>
        /// Opens form IQMF24 through EFCallForm.
        /// </summary>
        private void FormIQMF07_EF_DO_F8(object sender, EF.EF_Args e)
        {
            EFCallForm("IQMF24");
        }

        /// <summary>
        /// Chooses editability from ef_args.buttonNow: 1 blocks every cell, 2 and 5 allow every
        /// cell, 3 blocks columns whose UserData is 2, and 4 allows only check_option.
        /// </summary>
        private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            switch (ef_args.buttonNow)
            {
                case 1:
                    e.Cancel = true;
                    break;
                case 2:
                    e.Cancel = false;
                    break;
                case 3:
                    if (Convert.ToInt32(efGrid1.Cols[e.Col].UserData) != 2)
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true; base.EFMsgInfo = "此列不允许修改";
                    }
                    break;
                case 4:
                    if (efGrid1.Cols[e.Col].Name == "check_option")
                        e.Cancel = false;
                    else
                        e.Cancel = true;
                    break;
                case 5:
                    e.Cancel = false;
                    break;
                default:
                    // Resets buttonNow to 1 when it is below 0 or above 11, and cancels the edit
                    // for every other value.
                    if (ef_args.buttonNow < 0 || ef_args.buttonNow > 11) ef_args.buttonNow = 1; e.Cancel = true; break;
            }
        }

        /// <summary>
        /// Runs the same existing-date check as PRE_DO_F3, then appends one checked row for each
        /// code-table entry, with the picked date and the entry's name and code.
        /// </summary>
        private void FormIQMF07_EF_PRE_DO_F6(object sender, EF.EF_Args e)
        {
            //新增记录前需要查看是否本月已经有记录
            DialogResult answer = DialogResult.Yes;
            string sqlstr = "select STAT_DATA,PROJECT_NAME,DAY_VOL,ITEM_CODE,REMARK from tiqmf07 where STAT_DATA = '"
                + this.efLabelText1.Value.ToString("yyyyMMdd") + "'";
            Class1_sm.getGrid(sqlstr, efGrid1);
            if (efGrid1.EFUserRows >= 1)
            {
                answer = MessageBox.Show("当月记录已经存在,是否还要新增本月记录?", "提示", System.Windows.Forms.MessageBoxButtons.YesNo);
                if (answer == DialogResult.No)
                {
                    return;
                }
            }
            //查询代码表，列出所有能源介质项目名称
            EIInfo inInfo = new EIInfo();
            EIInfo outInfo = EITuxedo.CallService("iqmf24_inq", inInfo);
            if (outInfo.sys_info.sqlcode != 0)
            {
                base.EFMsgInfo = outInfo.sys_info.msg;
                ef_args.buttonStatusHold = true;
                return;
            }
            if (outInfo.blk_info[0].Row == 0)
            {
                MessageBox.Show("代码表中还没有数据!", "提示信息");
                ef_args.buttonStatusHold = true;
                return;
            }

            // Code-table rows are read from index 1. For example, three entries give i = 1, 2 and
            // 3, and three rows are appended.
            for (int i = 1; i < outInfo.blk_info[0].Row + 1; i++)
            {
                efGrid1.Rows.Add();
                efGrid1[efGrid1.EFUserRows, "check_option"] = true;
                efGrid1[efGrid1.EFUserRows, "stat_data"] = getTime();
                efGrid1[efGrid1.EFUserRows, "project_name"] = outInfo.GetColVal(i, "project_name");
                efGrid1[efGrid1.EFUserRows, "item_code"] = outInfo.GetColVal(i, "item_code");
            }

            // Unlocks stat_data and project_name as columns, so the dates and names of the
            // appended rows can be corrected before saving.
            efGrid1.Enabled = true;
            efGrid1.Cols["stat_data"].AllowEditing = true;
            efGrid1.Cols["project_name"].AllowEditing = true;
            efGrid1.AllowEditing = true;
        }

        private void FormIQMF07_EF_DO_F6(object sender, EF.EF_Args e)
        {
            EIInfo inInfo = new EIInfo();
            //向Blank中传值
            inInfo.SetBlockVal(this.efGrid1);

            // Starts the check that many rows from the end. For example, with EFUserRows 5 and a
            // 3-row block, count starts at 3 and rows 3 to 5 are checked. Each checked row needs a
            // name and an eight-character date.
            int count = this.efGrid1.EFUserRows - inInfo.blk_info[0].Row + 1;
            for (; count <= efGrid1.EFUserRows; count++)
            {
                //项目名称不能为空
                if (efGrid1.GetDataDisplay(count, "project_name").Trim().Length == 0)
                {
                    base.EFMsgInfo = "项目名称不能为空";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                //统计日期是否是8位
                if (efGrid1.GetDataDisplay(count, "stat_data").Trim().Length != 8)
                {
                    base.EFMsgInfo = "统计日期应为八位！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
            }

            //调corba
            EIInfo outInfo = EITuxedo.CallService("iqmf07_ins", inInfo);
            //提示信息
            if (outInfo.sys_info.sqlcode == 0)
            {
                // Re-queries on success. Code -1 gets a uniqueness message, and any failure keeps
                // the button state.
                query(this.efLabelText1.Value.ToString("yyyyMMdd"));
                base.EFMsgInfo = "新增成功！";
            }
            else if (outInfo.sys_info.sqlcode == -1)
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
            ef_args.buttonStatusHold = false; efGrid1.Enabled = true; efGrid1.AllowEditing = false;
        }

        /// <summary>
        /// Sets EFUserRows to 0, keeps the grid enabled and turns editing off.
        /// </summary>
        private void FormIQMF07_EF_CANCEL_DO_F6(object sender, EF.EF_Args e)
        {

            efGrid1.EFUserRows = 0; efGrid1.Enabled = true; efGrid1.AllowEditing = false;
        }
    }
}
