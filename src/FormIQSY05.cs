/*
 * A Windows Forms screen, built on the EF form framework, that maintains monthly rows keyed by
 * statistics month and department in the grid `result`. Button-bar function keys drive it in three
 * steps. PRE_DO handlers prepare the grid, DO handlers check it and send its whole block to the
 * iqsy05 Tuxedo services, and CANCEL_DO handlers undo the preparation. After each successful
 * write, `query` reloads the grid for the month read from column 2 of the current row. A cell
 * button on the department columns fills in a department name and code picked from the iqfi08_inq
 * result.
 */
namespace IQ
{
    using C1.Win.C1FlexGrid;
    using EF;
    using EI;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class FormIQSY05 : EFForm
    {
        private EFGroupBox groupBox_inq;
        private IContainer components = null;
        private EFGroupBox resultbox;
        /// <summary>
        /// Month criterion for F2 queries; the constructor cuts its length to six characters.
        /// </summary>
        private EFLabelText statmonth;
        /// <summary>
        /// The single grid that every handler reads, edits and sends as the service block.
        /// </summary>
        private EFGrid result;

        public FormIQSY05()
        {
            this.InitializeComponent();
            // Keeps only the header row, so the grid opens empty even though the designer sets two
            // rows.
            this.result.Rows.Count = 1;
            // Overrides the designer's 32767, limiting input to a yyyyMM value such as 200609.
            this.statmonth.EFLen = 6;
        }

        /// <summary>
        /// Runs for button clicks in every column but acts only on the two department columns.
        /// </summary>
        private void efGrid1_CellButtonClick(object sender, RowColEventArgs e)
        {
            if ((this.result.Cols[e.Col].Name == "dept_l2_name") || (this.result.Cols[e.Col].Name == "dept_l2_code"))
            {
                EIInfo info = new EIInfo();
                info.SetColName(1, "dept_l2_name");
                // Sends a blank department name as the only criterion.
                info.SetColVal(1, 1, " ");
                EIInfo iBufInfo = EITuxedo.CallService("iqfi08_inq", info);
                // Zero rows with sqlcode 0 is reported as an empty department table; a nonzero
                // sqlcode shows the service message; only the remaining case opens the drop-down
                // at the cell.
                if (iBufInfo.blk_info[0].Row == 0 && iBufInfo.sys_info.sqlcode == 0)
                {
                    MessageBox.Show("部门代码表中还没有数据", "提示信息");
                }
                else if (iBufInfo.sys_info.sqlcode != 0)
                {
                    MessageBox.Show(iBufInfo.sys_info.msg.ToString(), "查询出错!");
                }
                else
                {
                    Rectangle rect = EFFunction.EFGetRectangle(this.result, e.Row, e.Col);
                    int width = 15;
                    object[] args = new object[] { "dept_l2_name", "dept_l2_code" };
                    // Returns -1 when nothing is picked; otherwise the same index supplies both
                    // name and code, so the pair always comes from one service row.
                    int index = iBufInfo.GetDropDownChoice(rect, width, args);
                    if (index != -1)
                    {
                        this.result[e.Row, "dept_l2_name"] = iBufInfo.GetColVal(index, "dept_l2_name");
                        this.result[e.Row, "dept_l2_code"] = iBufInfo.GetColVal(index, "dept_l2_code");
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormIQSY05_EF_CANCEL_DO_F3(object sender, EF_Args e)
        {
            // Removes the last grid row, which is the row PRE_DO_F3 appended.
            this.result.Rows.Remove(this.result.Rows.Count - 1);
            this.result.Enabled = true;
        }

        private void FormIQSY05_EF_CANCEL_DO_F4(object sender, EF_Args e)
        {
            this.result.Enabled = true;
            // Like every reload after a write, this takes the month from column index 2 of the
            // current row, so it depends on the designer's column order.
            this.query(this.result.GetDataDisplay(this.result.Row, 2));
        }

        private void FormIQSY05_EF_CANCEL_DO_F5(object sender, EF_Args e)
        {
            for (int i = 0; i < this.result.Cols.Count; i++)
            {
                // Re-enables editing on every column that PRE_DO_F5 locked.
                this.result.Cols[i].AllowEditing = true;
            }
            this.query(this.result.GetDataDisplay(this.result.Row, 2));
            base.EFMsgInfo = " 你取消了删除！";
        }

        private void FormIQSY05_EF_CANCEL_DO_F9(object sender, EF_Args e)
        {
            // Drops the user row count to 0 and makes the grid read-only again after PRE_DO_F9
            // loaded every department.
            this.result.EFUserRows = 0;
            this.result.Enabled = true;
            this.result.AllowEditing = false;
        }

        private void FormIQSY05_EF_DO_F2(object sender, EF_Args e)
        {
            // A blank or whitespace-only month is rejected; the length is not checked here.
            if (this.statmonth.EFEnterText.Trim().Length == 0)
            {
                MessageBox.Show("请输入查询条件!格式如 200609", "提示信息");
            }
            else
            {
                this.query(this.statmonth.EFEnterText.Trim());
            }
        }

        private void FormIQSY05_EF_DO_F3(object sender, EF_Args e)
        {
            EIInfo info = new EIInfo();
            info.SetBlockVal(this.result);
            // Only the last user row, which is the row PRE_DO_F3 added, is checked for a
            // department name, and only block row 1 is checked for the month. The month check
            // tests length alone, so "200609" passes and "2006-9", also six characters, passes
            // too.
            if (this.result.GetDataDisplay(this.result.EFUserRows, "dept_l2_name").Trim().Length == 0)
            {
                base.EFMsgInfo = "一级部门名称不能为空";
                base.ef_args.buttonStatusHold = true;
            }
            else if (info.GetColVal(1, "stat_mon").ToString().Length != 6)
            {
                base.EFMsgInfo = "统计月份应为六位！";
                base.ef_args.buttonStatusHold = true;
            }
            else
            {
                // On a uniqueness error (sqlcode -1) or any other failure, buttonStatusHold keeps
                // the bar in its current mode so the row can be corrected, and return skips the
                // reset below.
                EIInfo iBufInfo = EITuxedo.CallService("iqsy05_ins", info);
                if (iBufInfo.sys_info.sqlcode == 0)
                {
                    this.query(this.result.GetDataDisplay(this.result.Row, 2));
                    base.EFMsgInfo = "新增成功！";
                }
                else if (iBufInfo.sys_info.sqlcode == -1)
                {
                    base.EFMsgInfo = "新增失败！违反唯一性原则！";
                    base.ef_args.buttonStatusHold = true;
                    return;
                }
                else
                {
                    base.EFMsgInfo = "新增失败！";
                    base.ef_args.buttonStatusHold = true;
                    return;
                }
                // Reached only after a successful insert.
                base.ef_args.buttonStatusHold = false;
                this.result.Enabled = true;
            }
        }

        private void FormIQSY05_EF_DO_F4(object sender, EF_Args e)
        {
            EIInfo info = new EIInfo();
            base.EFMsgInfo = "";
            // EFChoiceCount is the number of ticked rows; with none ticked, the service is not
            // called.
            if (this.result.EFChoiceCount == 0)
            {
                base.EFMsgInfo = "操作前请先选择记录！";
                base.ef_args.buttonStatusHold = true;
            }
            else
            {
                info.SetBlockVal(this.result);
                EIInfo iBufInfo = EITuxedo.CallService("iqsy05_upd", info);
                if (iBufInfo.sys_info.sqlcode == 0)
                {
                    base.EFMsgInfo = "修改成功！";
                    this.query(this.result.GetDataDisplay(this.result.Row, 2));
                }
                else
                {
                    base.EFMsgInfo = "修改失败！";
                    // This overwrites the line above, so the status shows the service's own
                    // message.
                    base.EFMsgInfo = iBufInfo.sys_info.msg;
                    base.ef_args.buttonStatusHold = true;
                }
            }
        }

        private void FormIQSY05_EF_DO_F5(object sender, EF_Args e)
        {
            int i;
            base.EFMsgInfo = "";
            if (this.result.EFChoiceCount == 0)
            {
                base.EFMsgInfo = "操作前请先选择记录！";
                base.ef_args.buttonStatusHold = true;
            }
            else
            {
                EIInfo info = new EIInfo();
                info.SetBlockVal(this.result);
                EIInfo iBufInfo = EITuxedo.CallService("iqsy05_del", info);
                if (iBufInfo.sys_info.sqlcode == 0)
                {
                    base.EFMsgInfo = "删除成功！";
                    this.query(this.result.GetDataDisplay(this.result.Row, 2));
                }
                else
                {
                    base.EFMsgInfo = "删除失败！";
                    base.EFMsgInfo = iBufInfo.sys_info.msg;
                }
                // Runs whether the delete succeeded or failed, undoing the column lock from
                // PRE_DO_F5.
                for (i = 0; i < this.result.Cols.Count; i++)
                {
                    this.result.Cols[i].AllowEditing = true;
                }
            }
        }

        private void FormIQSY05_EF_DO_F8(object sender, EF_Args e)
        {
            // Opens form IQFI08.
            base.EFCallForm("IQFI08");
        }

        private void FormIQSY05_EF_DO_F9(object sender, EF_Args e)
        {
            EIInfo info = new EIInfo();
            info.SetBlockVal(this.result);
            // The batch form of F3. The name check still looks only at the last user row, but the
            // month check runs over block rows 1 to Row. With months 200609, 20069 and 200610, Any
            // stops at row 2 and the whole insert is refused.
            if (this.result.GetDataDisplay(this.result.EFUserRows, "dept_l2_name").Trim().Length == 0)
            {
                base.EFMsgInfo = "一级部门名称不能为空";
                base.ef_args.buttonStatusHold = true;
            }
            else if (Enumerable.Range(1, info.blk_info[0].Row).Any(row => info.GetColVal(row, "stat_mon").Length != 6))
            {
                base.EFMsgInfo = "统计月份应为六位！";
                base.ef_args.buttonStatusHold = true;
            }
            else
            {
                EIInfo iBufInfo = EITuxedo.CallService("iqsy05_ins", info);
                if (iBufInfo.sys_info.sqlcode == 0)
                {
                    this.query(this.result.GetDataDisplay(this.result.Row, 2));
                    base.EFMsgInfo = "新增成功！";
                }
                else if (iBufInfo.sys_info.sqlcode == -1)
                {
                    base.EFMsgInfo = "新增失败！违反唯一性原则！";
                    base.ef_args.buttonStatusHold = true;
                    return;
                }
                else
                {
                    base.EFMsgInfo = "新增失败！";
                    base.ef_args.buttonStatusHold = true;
                    return;
                }
                base.ef_args.buttonStatusHold = false;
                this.result.Enabled = true;
            }
        }

        /// <summary>
        /// Appends a row and uses EFUserRows as its index, then ticks it and pre-fills the current
        /// month from getTime.
        /// </summary>
        private void FormIQSY05_EF_PRE_DO_F3(object sender, EF_Args e)
        {
            this.result.Rows.Add();
            this.result[this.result.EFUserRows, "check_option"] = true;
            this.result.Enabled = true;
            this.result.AllowEditing = true;
            this.result[this.result.EFUserRows, "stat_mon"] = this.getTime();
            this.result.Cols["stat_mon"].AllowEditing = true;
            this.result.Cols["dept_l2_name"].AllowEditing = true;
        }

        private void FormIQSY05_EF_PRE_DO_F4(object sender, EF_Args e)
        {
            this.result.AllowEditing = true;
            for (int i = 0; i < this.result.Cols.Count; i++)
            {
                // The key columns, stat_mon and the department pair, are locked for update; every
                // other column is editable.
                if ((this.result.Cols[i].Name == "stat_mon") || ((this.result.Cols[i].Name == "dept_l2_name") || (this.result.Cols[i].Name == "dept_l2_code")))
                {
                    this.result.Cols[i].AllowEditing = false;
                }
                else
                {
                    this.result.Cols[i].AllowEditing = true;
                }
            }
            this.result.Enabled = true;
        }

        private void FormIQSY05_EF_PRE_DO_F5(object sender, EF_Args e)
        {
            this.result.Enabled = true;
            this.result.AllowEditing = true;
            for (int i = 0; i < this.result.Cols.Count; i++)
            {
                // Only the column captioned 选择 stays editable, so rows can be ticked but no values
                // changed.
                if (this.result.Cols[i].Caption == "选择")
                {
                    this.result.Cols[i].AllowEditing = true;
                }
                else
                {
                    this.result.Cols[i].AllowEditing = false;
                }
            }
        }

        private void FormIQSY05_EF_PRE_DO_F9(object sender, EF_Args e)
        {
            // Loads every department row from tiqfi09 with the database's current month formatted
            // yyyyMM, as candidate rows for the F9 insert.
            string strCmd = "select to_char(sysdate,'yyyyMM') stat_mon,dept_l2_code,dept_l2_name from tiqfi09";
            Class1_sm.getGrid(strCmd, this.result);
            this.result.AllowEditing = true;
            // Ticks check_option on rows 1 to EFUserRows so every loaded row starts selected.
            for (int j = 1; j <= this.result.EFUserRows; j++)
            {
                this.result.SetData(j, "check_option", true);
            }
        }

        /// <summary>
        /// Builds yyyyMM from the local clock, zero-padding a one-digit month: June 2006 gives "6",
        /// then "06", then "200606".
        /// </summary>
        public string getTime()
        {
            string month = DateTime.Now.Month.ToString();
            if (month.Length == 1)
            {
                month = "0" + month;
            }
            string time = DateTime.Now.Year.ToString() + month;
            return time;
        }

        /// <summary>
        /// Lays out the query box and the grid, and wires the cell-button event and every
        /// function-key handler to the form's events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FormIQSY05));
            this.groupBox_inq = new EFGroupBox(this.components);
            this.statmonth = new EFLabelText();
            this.resultbox = new EFGroupBox(this.components);
            this.result = new EFGrid(this.components);
            this.groupBox_inq.SuspendLayout();
            this.resultbox.SuspendLayout();
            this.result.BeginInit();
            base.SuspendLayout();
            this.groupBox_inq.BackColor = SystemColors.Control;
            this.groupBox_inq.Controls.Add(this.statmonth);
            this.groupBox_inq.Location = new Point(28, 66);
            this.groupBox_inq.Name = "efGroupBox2";
            this.groupBox_inq.Padding = new Padding(2, 22, 2, 2);
            this.groupBox_inq.Size = new Size(964, 83);
            this.groupBox_inq.TabIndex = 9;
            this.groupBox_inq.Text = "查询条件区";
            this.statmonth.BackColor = Color.Transparent;
            this.statmonth.EFArrange = ArrangeMode.Horizontal;
            this.statmonth.EFCname = "统计月份";
            this.statmonth.EFEname = null;
            this.statmonth.EFEnterText = "";
            this.statmonth.EFLeaveExpression = ".*";
            this.statmonth.EFLen = 32767;
            this.statmonth.EFType = global::EF.ValueType.String;
            this.statmonth.EFUpperCase = false;
            this.statmonth.Location = new Point(18, 37);
            this.statmonth.Name = "efLabelText1";
            this.statmonth.Size = new Size(169, 21);
            this.statmonth.TabIndex = 0;
            this.resultbox.BackColor = SystemColors.Control;
            this.resultbox.Controls.Add(this.result);
            this.resultbox.Location = new Point(30, 150);
            this.resultbox.Name = "efGroupBox1";
            this.resultbox.Padding = new Padding(2, 22, 2, 2);
            this.resultbox.Size = new Size(964, 468);
            this.resultbox.TabIndex = 10;
            this.resultbox.Text = "多记录区";
            this.result.ColumnInfo = manager.GetString("efGrid1.ColumnInfo");
            this.result.DrawMode = DrawModeEnum.OwnerDraw;
            this.result.EFAllowMenu = true;
            this.result.EFAllowMenuChoice = true;
            this.result.EFAllowMenuChoiceAll = true;
            this.result.EFAllowMenuNew = true;
            this.result.EFAllowMenuSaveAs = true;
            this.result.EFChoiceCount = 0;
            this.result.EFCols = 7;
            this.result.EFRows = 2;
            this.result.EFUserCols = 6;
            this.result.EFUserRows = 1;
            this.result.Location = new Point(0, 25);
            this.result.Name = "efGrid1";
            this.result.Rows.Count = 2;
            this.result.Rows.DefaultSize = 18;
            this.result.ShowCursor = true;
            this.result.Size = new Size(959, 443);
            this.result.TabIndex = 6;
            this.result.CellButtonClick += new RowColEventHandler(this.efGrid1_CellButtonClick);
            base.ClientSize = new Size(1024, 768);
            base.Controls.Add(this.resultbox);
            base.Controls.Add(this.groupBox_inq);
            base.Name = "FormIQSY05";
            base.EF_DO_F5 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_DO_F5);
            base.EF_DO_F3 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_DO_F3);
            base.EF_DO_F9 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_DO_F9);
            base.EF_PRE_DO_F5 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_PRE_DO_F5);
            base.EF_PRE_DO_F3 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_PRE_DO_F3);
            base.EF_CANCEL_DO_F9 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_CANCEL_DO_F9);
            base.EF_CANCEL_DO_F5 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_CANCEL_DO_F5);
            base.EF_PRE_DO_F9 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_PRE_DO_F9);
            base.EF_CANCEL_DO_F3 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_CANCEL_DO_F3);
            base.EF_DO_F4 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_DO_F4);
            base.EF_PRE_DO_F4 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_PRE_DO_F4);
            base.EF_DO_F8 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_DO_F8);
            base.EF_CANCEL_DO_F4 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_CANCEL_DO_F4);
            base.EF_DO_F2 += new EFButtonBar.EFDoFnEventHandler(this.FormIQSY05_EF_DO_F2);
            base.Controls.SetChildIndex(this.groupBox_inq, 0);
            base.Controls.SetChildIndex(this.resultbox, 0);
            this.groupBox_inq.ResumeLayout(false);
            this.resultbox.ResumeLayout(false);
            this.result.EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Sends the month as the single stat_mon criterion to iqsy05_inq. An error shows the
        /// service message, and an empty result shows a notice. Either case resets the grid to its
        /// header row. Otherwise GetBlockVal fills the grid from the returned block.
        /// </summary>
        public void query(string queryString)
        {
            EIInfo info = new EIInfo();
            info.SetColName(1, "stat_mon");
            info.SetColVal(1, 1, queryString);
            EIInfo iBufInfo = EITuxedo.CallService("iqsy05_inq", info);
            if (iBufInfo.sys_info.sqlcode == 0)
            {
                if (iBufInfo.blk_info[0].Row == 0)
                {
                    base.EFMsgInfo = "查询成功,没有查询到记录！";
                    this.result.Rows.Count = 1;
                }
                else
                {
                    iBufInfo.GetBlockVal(this.result);
                }
            }
            else
            {
                base.EFMsgInfo = iBufInfo.sys_info.msg;
                this.result.Rows.Count = 1;
            }
        }
    }
}
