/*
 * A Windows Forms maintenance screen that lists, adds, edits and deletes records through remote
 * services, filtered by an indicator code and a factory code. query() sends the two search fields
 * as one row to "iqmf25_inq" and loads the returned block into the grid, or cuts the grid back to
 * its header row. Button-bar events run in phases: PRE_DO prepares the grid's editable columns, DO
 * sends the grid block to the insert, update or delete service and re-queries on success, and
 * CANCEL_DO restores the grid. The grid and its column-editing flags are the state these phases
 * share.
 */
namespace IQ
{
    using C1.Win.C1FlexGrid;
    using EF;
    using EI;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormIQMF25 : EFForm
    {
        private EFGrid efGrid1;
        private EFGroupBox efGroupBox1;
        private EFGroupBox efGroupBox2;
        private EFLabelText efLabelText1;
        private EFLabelText efLabelText2;
        private System.ComponentModel.IContainer components = null;

        public FormIQMF25()
        {
            this.InitializeComponent();
            // Drops the designer's blank data row, leaving only row 0, so the grid starts empty
            // until a query runs.
            this.efGrid1.Rows.Count = 1;
        }

        /// <summary>
        /// Called by F2 and after every successful insert, update or delete, so the grid always
        /// shows the server's current data after a change.
        /// </summary>
        public void query()
        {
            EIInfo info = new EIInfo();
            info.SetColName(1, "ECONOMIC_INDI");
            info.SetColVal(1, 1, this.efLabelText1.EFEnterText);
            info.SetColName(2, "factory_code");
            info.SetColVal(1, 2, this.efLabelText2.EFEnterText);
            EIInfo outInfo = EITuxedo.CallService("iqmf25_inq", info);
            // A nonzero sqlcode is a failure: the service's message is shown and the data rows are
            // cleared.
            if (outInfo.sys_info.sqlcode != 0)
            {
                base.EFMsgInfo = outInfo.sys_info.msg;
                this.efGrid1.Rows.Count = 1;
            }
            else if (outInfo.blk_info[0].Row == 0)
            {
                // A successful call with zero rows in the first block clears the grid the same
                // way.
                base.EFMsgInfo = "查询成功,没有查询到记录！";
                this.efGrid1.Rows.Count = 1;
            }
            else
            {
                // Fills the grid from the returned block.
                outInfo.GetBlockVal(this.efGrid1);
            }
        }

        private void FormIQMF25_EF_CANCEL_DO_F3(object sender, EF_Args e)
        {
            // Cancelling an insert removes the last row, which is the one PRE_DO_F3 appended.
            this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count - 1);
            this.efGrid1.Enabled = true;
        }

        private void FormIQMF25_EF_CANCEL_DO_F4(object sender, EF_Args e)
        {
            this.efGrid1.Enabled = true;
            // Cancelling an edit re-queries so unsaved cell changes are replaced by server data.
            this.query();
        }

        private void FormIQMF25_EF_CANCEL_DO_F5(object sender, EF_Args e)
        {
            // Undoes PRE_DO_F5, which had locked every column except the selection column.
            for (int i = 0; i < this.efGrid1.Cols.Count; i++)
            {
                this.efGrid1.Cols[i].AllowEditing = true;
            }
            base.EFMsgInfo = " 你取消了删除！";
        }

        private void FormIQMF25_EF_DO_F2(object sender, EF_Args e)
        {
            this.query();
        }

        private void FormIQMF25_EF_DO_F3(object sender, EF_Args e)
        {
            EIInfo info = new EIInfo();
            info.SetBlockVal(this.efGrid1);
            // Checks the indicator code in row EFUserRows, the same row index PRE_DO_F3 marks as
            // checked; a blank or whitespace code stops the insert before any service call.
            if (this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows, "ECONOMIC_INDI").Trim().Length == 0)
            {
                base.EFMsgInfo = "技术经济指标代码不能为空";
                ef_args.buttonStatusHold = true;
            }
            else
            {
                EIInfo outInfo = EITuxedo.CallService("iqmf25_ins", info);
                if (outInfo.sys_info.sqlcode == 0)
                {
                    this.query();
                    base.EFMsgInfo = "新增成功！";
                }
                else if (outInfo.sys_info.sqlcode == -1)
                {
                    // A sqlcode of -1 is reported as a uniqueness violation; other nonzero codes
                    // get a generic failure message.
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
                // Reached only on success, since both failure branches return early.
                ef_args.buttonStatusHold = false;
                this.efGrid1.Enabled = true;
            }
        }

        private void FormIQMF25_EF_DO_F4(object sender, EF_Args e)
        {
            EIInfo info = new EIInfo();
            base.EFMsgInfo = "";
            // EFChoiceCount of zero means no row is checked, so nothing is sent.
            if (this.efGrid1.EFChoiceCount == 0)
            {
                base.EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
            }
            else
            {
                info.SetBlockVal(this.efGrid1);
                EIInfo outInfo = EITuxedo.CallService("iqmf25_upd", info);
                if (outInfo.sys_info.sqlcode == 0)
                {
                    base.EFMsgInfo = "修改成功！";
                    this.query();
                }
                else
                {
                    base.EFMsgInfo = "修改失败！";
                    base.EFMsgInfo = outInfo.sys_info.msg;
                    ef_args.buttonStatusHold = true;
                }
            }
        }

        private void FormIQMF25_EF_DO_F5(object sender, EF_Args e)
        {
            base.EFMsgInfo = "";
            if (this.efGrid1.EFChoiceCount == 0)
            {
                base.EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
            }
            else
            {
                EIInfo info = new EIInfo();
                info.SetBlockVal(this.efGrid1);
                EIInfo outInfo = EITuxedo.CallService("iqmf25_del", info);
                if (outInfo.sys_info.sqlcode == 0)
                {
                    base.EFMsgInfo = "删除成功！";
                    this.query();
                }
                else
                {
                    base.EFMsgInfo = "删除失败！";
                    base.EFMsgInfo = outInfo.sys_info.msg;
                }
                // Columns are made editable again whether the delete succeeded or failed.
                for (int i = 0; i < this.efGrid1.Cols.Count; i++)
                {
                    this.efGrid1.Cols[i].AllowEditing = true;
                }
            }
        }

        private void FormIQMF25_EF_PRE_DO_F3(object sender, EF_Args e)
        {
            // Appends a blank row for the new record and checks it in the check_option column.
            this.efGrid1.Rows.Add();
            this.efGrid1[this.efGrid1.EFUserRows, "check_option"] = true;
            this.efGrid1.Enabled = true;
            // The indicator code column is opened for input here; PRE_DO_F4 locks it so existing
            // codes cannot be changed during an edit.
            this.efGrid1.Cols["ECONOMIC_INDI"].AllowEditing = true;
        }

        private void FormIQMF25_EF_PRE_DO_F4(object sender, EF_Args e)
        {
            this.efGrid1.AllowEditing = true;
            for (int i = 0; i < this.efGrid1.Cols.Count; i++)
            {
                if (this.efGrid1.Cols[i].Name == "ECONOMIC_INDI")
                {
                    this.efGrid1.Cols[i].AllowEditing = false;
                }
                else
                {
                    this.efGrid1.Cols[i].AllowEditing = true;
                }
            }
            this.efGrid1.Enabled = true;
        }

        private void FormIQMF25_EF_PRE_DO_F5(object sender, EF_Args e)
        {
            this.efGrid1.AllowEditing = true;
            for (int i = 0; i < this.efGrid1.Cols.Count; i++)
            {
                // Columns are matched by caption, not name; only the selection column stays
                // editable, so before a delete the user can only tick rows.
                if (this.efGrid1.Cols[i].Caption == "选择")
                {
                    this.efGrid1.Cols[i].AllowEditing = true;
                }
                else
                {
                    this.efGrid1.Cols[i].AllowEditing = false;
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

        /// <summary>
        /// Designer setup: builds the grid, search fields and group boxes, loads grid columns from
        /// resources, and wires each F-key phase to its handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FormIQMF25));
            this.efGrid1 = new EFGrid(this.components);
            this.efGroupBox1 = new EFGroupBox(this.components);
            this.efGroupBox2 = new EFGroupBox(this.components);
            this.efLabelText1 = new EFLabelText();
            this.efLabelText2 = new EFLabelText();
            ((System.ComponentModel.ISupportInitialize)this.efGrid1).BeginInit();
            this.efGroupBox1.SuspendLayout();
            this.efGroupBox2.SuspendLayout();
            base.SuspendLayout();
            this.efGrid1.ColumnInfo = manager.GetString("efGrid1.ColumnInfo");
            this.efGrid1.DrawMode = DrawModeEnum.OwnerDraw;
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
            this.efGrid1.Location = new Point(0, 25);
            this.efGrid1.Name = "efGrid1";
            this.efGrid1.Rows.Count = 2;
            this.efGrid1.Rows.DefaultSize = 18;
            this.efGrid1.ShowCursor = true;
            this.efGrid1.Size = new Size(959, 443);
            this.efGrid1.TabIndex = 6;
            this.efGroupBox1.BackColor = SystemColors.Control;
            this.efGroupBox1.Controls.Add(this.efGrid1);
            this.efGroupBox1.Location = new Point(28, 145);
            this.efGroupBox1.Name = "efGroupBox1";
            this.efGroupBox1.Padding = new Padding(2, 22, 2, 2);
            this.efGroupBox1.Size = new Size(964, 468);
            this.efGroupBox1.TabIndex = 7;
            this.efGroupBox1.Text = "多记录区";
            this.efGroupBox2.BackColor = SystemColors.Control;
            this.efGroupBox2.Controls.Add(this.efLabelText2);
            this.efGroupBox2.Controls.Add(this.efLabelText1);
            this.efGroupBox2.Location = new Point(28, 56);
            this.efGroupBox2.Name = "efGroupBox2";
            this.efGroupBox2.Padding = new Padding(2, 22, 2, 2);
            this.efGroupBox2.Size = new Size(964, 83);
            this.efGroupBox2.TabIndex = 8;
            this.efGroupBox2.Text = "查询条件区";
            this.efLabelText1.BackColor = Color.Transparent;
            this.efLabelText1.EFArrange = ArrangeMode.Horizontal;
            this.efLabelText1.EFCname = "技术经济指标代码";
            this.efLabelText1.EFEname = null;
            this.efLabelText1.EFEnterText = "";
            this.efLabelText1.EFLeaveExpression = ".*";
            this.efLabelText1.EFLen = 32767;
            this.efLabelText1.EFType = EF.ValueType.Char;
            this.efLabelText1.EFUpperCase = false;
            this.efLabelText1.Location = new Point(18, 37);
            this.efLabelText1.Name = "efLabelText1";
            this.efLabelText1.Size = new Size(169, 21);
            this.efLabelText1.TabIndex = 0;
            this.efLabelText2.BackColor = Color.Transparent;
            this.efLabelText2.EFArrange = ArrangeMode.Horizontal;
            this.efLabelText2.EFCname = "分厂代码";
            this.efLabelText2.EFEname = null;
            this.efLabelText2.EFEnterText = "";
            this.efLabelText2.EFLeaveExpression = ".*";
            this.efLabelText2.EFLen = 32767;
            this.efLabelText2.EFType = EF.ValueType.Char;
            this.efLabelText2.EFUpperCase = false;
            this.efLabelText2.Location = new Point(243, 37);
            this.efLabelText2.Name = "efLabelText2";
            this.efLabelText2.Size = new Size(184, 21);
            this.efLabelText2.TabIndex = 1;
            base.ClientSize = new Size(1024, 768);
            base.Controls.Add(this.efGroupBox2);
            base.Controls.Add(this.efGroupBox1);
            base.Name = "FormIQMF25";
            base.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF25_EF_DO_F5);
            base.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF25_EF_DO_F3);
            base.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF25_EF_PRE_DO_F5);
            base.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF25_EF_PRE_DO_F3);
            base.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF25_EF_CANCEL_DO_F5);
            base.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF25_EF_CANCEL_DO_F3);
            base.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF25_EF_DO_F4);
            base.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF25_EF_PRE_DO_F4);
            base.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF25_EF_CANCEL_DO_F4);
            base.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF25_EF_DO_F2);
            base.Controls.SetChildIndex(this.efGroupBox1, 0);
            base.Controls.SetChildIndex(this.efGroupBox2, 0);
            ((System.ComponentModel.ISupportInitialize)this.efGrid1).EndInit();
            this.efGroupBox1.ResumeLayout(false);
            this.efGroupBox2.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
