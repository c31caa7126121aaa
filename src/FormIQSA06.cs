using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using EF;
using C1.Win.C1FlexGrid;
using EI;

namespace IQ
{
    //	系统名称:计量系统
    //	模 块 名:统吨率录入
    public class FormIQSA06 : EFForm	
	{
        private EFGroupBox efGroupBox2;
		private EFGroupBox efGroupBox1;
		private EFGrid efGrid1;
		private EFLabelText efLabelText1;
		/// <summary>
		/// Created by InitializeComponent and released in Dispose only when disposing is true,
		/// together with the components registered on it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        protected override  void Dispose(bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing );
		}

		#region 系统自动生成代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQSA06));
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
            this.efLabelText1.Location = new System.Drawing.Point(24, 36);
            this.efLabelText1.Name = "efLabelText1";
            this.efLabelText1.Size = new System.Drawing.Size(171, 21);
            this.efLabelText1.TabIndex = 2;
            // 
            // efGroupBox1
            // 
            this.efGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.efGroupBox1.Controls.Add(this.efGrid1);
            this.efGroupBox1.Location = new System.Drawing.Point(28, 140);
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
            // FormIQSA06
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.efGroupBox1);
            this.Controls.Add(this.efGroupBox2);
            this.Name = "FormIQSA06";
            this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA06_EF_DO_F5);
            this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA06_EF_DO_F3);
            this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA06_EF_PRE_DO_F5);
            this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA06_EF_PRE_DO_F3);
            this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA06_EF_CANCEL_DO_F5);
            this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA06_EF_CANCEL_DO_F3);
            this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA06_EF_DO_F4);
            this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA06_EF_PRE_DO_F4);
            this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA06_EF_CANCEL_DO_F4);
            this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA06_EF_DO_F2);
            this.Controls.SetChildIndex(this.efGroupBox2, 0);
            this.Controls.SetChildIndex(this.efGroupBox1, 0);
            this.efGroupBox2.ResumeLayout(false);
            this.efGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

		public FormIQSA06()
		{
			InitializeComponent();
            // The designer leaves two rows. Cutting back to one leaves the grid without data rows
            // until a query or F3 adds them, which is the same empty state query uses.
            efGrid1.Rows.Count = 1;
            // This replaces the designer's length of 32767, so the month field accepts at most six
            // characters, the length that the F3 check demands.
            efLabelText1.EFLen = 6;
            Init_EFGrid1_UserData();

		}

        //多记录列数量
        private void Init_EFGrid1_UserData()
        {
            // The UserData tags are read by efGrid1_BeforeEdit in mode 3. Columns tagged 2 refuse
            // edits there. check_option, tagged 1, and any untagged column stay editable.
            efGrid1.Cols["check_option"].UserData=1; //选择框
            efGrid1.Cols["stat_mon"].UserData = 2; //统计月份
            efGrid1.Cols["order_no"].UserData = 2; //合同号
            efGrid1.Cols["heat_no"].UserData = 2; //炉号
        }
        //单笔查询
        public void query(string queryString)
        {
            EIInfo info = new EIInfo();
            // The request carries one column, stat_mon, with the month text as its only value.
            info.SetColName(1, 6, "stat_mon");
            info.SetColVal(1, 1, "stat_mon", queryString);
            EIInfo outInfo = EITuxedo.CallService("iqsa06_inq", info);
            // A non-zero sqlcode shows the service message and trims the grid to one row, so rows
            // from an earlier query are not left on screen.
            if (outInfo.sys_info.sqlcode != 0)
            {
                EFMsgInfo = outInfo.sys_info.msg;
                efGrid1.Rows.Count = 1;
                return;
            }
            // An empty result also clears the grid. Otherwise GetBlockVal fills it from the
            // returned block.
            if (outInfo.blk_info[0].Row == 0)
            {
                EFMsgInfo = "查询成功,没有查询到记录！";
                efGrid1.Rows.Count = 1;
                return;
            }
            else
            {
                outInfo.GetBlockVal(efGrid1);
                return;
            }
        }
        //F2操作
        private void FormIQSA06_EF_DO_F2(object sender, EF_Args e)
        {
            // Blank or all-space input stops here with a format hint. Any other trimmed text goes
            // to query, with no check on its length or digits.
            if (efLabelText1.EFEnterText.Trim().Length==0)
            {
                MessageBox.Show("请输入查询条件!格式如 200609", "提示信息");
                return;
            }
            else
                query(efLabelText1.EFEnterText.Trim());
        }

        //F3操作
        private void FormIQSA06_EF_PRE_DO_F3(object sender, EF_Args e)
        {
            //增加一行
            efGrid1.Rows.Add();
            // Rows.Add appends at the end, but the defaults are written to row EFUserRows.
            efGrid1[efGrid1.EFUserRows, "check_option"] = true; //选择框
            efGrid1.AllowEditing = true;
            string month=DateTime.Now.Month.ToString();
            // A single-digit month is zero-padded. For example, month 7 becomes "07", so a
            // four-digit year plus "07" gives the six characters that FormIQSA06_EF_DO_F3
            // requires.
            if (month.Length==1)
                month='0'+month;
            string statMon=DateTime.Now.Year.ToString()+month;
            efGrid1[efGrid1.EFUserRows, "stat_mon"] =statMon;          
        }

        /// <summary>
        /// Removes the last row, where pre-F3 appended its row, and locks the grid again.
        /// </summary>
        private void FormIQSA06_EF_CANCEL_DO_F3(object sender, EF_Args e)
        {
            //删除多记录区中最后一行
            efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
            efGrid1.AllowEditing = false;
        }

        private void FormIQSA06_EF_DO_F3(object sender, EF_Args e)
        {
            EIInfo info = new EIInfo();
            // The grid block is copied into info before validation, so the month check below reads
            // the values as entered.
            info.SetBlockVal(efGrid1);
            if (efGrid1.GetDataDisplay(efGrid1.EFUserRows, "order_no").Trim().Length == 0)
            {
                EFMsgInfo = "合同号不能为空";
                // Each failure path sets buttonStatusHold to true. Only the success path, at the
                // end of this method, sets it back to false.
                ef_args.buttonStatusHold= true;
            }
            else
                   
            if (info.GetColVal(1, "stat_mon").ToString().Length != 6)
            {
                EFMsgInfo = "统计月份应为六位！";
                ef_args.buttonStatusHold= true; 
            }
                
            else
            {
                EIInfo outInfo = EITuxedo.CallService("iqsa06_ins", info);
                if (outInfo.sys_info.sqlcode == 0)
                {
                    // Column 2 of the current row is passed to query as the month. Because the
                    // refresh runs before the message is set, "新增成功！" replaces any message that
                    // query set.
                    query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
                    EFMsgInfo = "新增成功！";
                }
                else if (outInfo.sys_info.sqlcode == -1)
                {
                    EFMsgInfo = "新增失败！违反唯一性原则！";
                    ef_args.buttonStatusHold= true; 
                        return;
                }

                else
                {
                    EFMsgInfo = "新增失败！";
                    ef_args.buttonStatusHold= true; 
                        return;
                }
            ef_args.buttonStatusHold= false; 
            efGrid1.AllowEditing = false;
           }

        }

        //F4
        private void FormIQSA06_EF_PRE_DO_F4(object sender, EF_Args e)
        {
            // Editing is switched on for the whole grid. efGrid1_BeforeEdit then limits it cell by
            // cell according to ef_args.buttonNow.
            efGrid1.AllowEditing = true;
        }

        private void FormIQSA06_EF_CANCEL_DO_F4(object sender, EF_Args e)
        {
            efGrid1.AllowEditing = false;
            // Re-querying reloads the rows from the service, which drops unsaved edits.
            query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
        }

        private void FormIQSA06_EF_DO_F4(object sender, EF_Args e)
        {
           EIInfo info = new EIInfo();
                EFMsgInfo = "";
                // EFChoiceCount of zero means no row is ticked, so nothing is sent.
                if (efGrid1.EFChoiceCount == 0)
                {
                    EFMsgInfo = "操作前请先选择记录！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                info.SetBlockVal(efGrid1);
                EIInfo outInfo = EITuxedo.CallService("iqsa06_upd", info);
                if (outInfo.sys_info.sqlcode == 0)
                {
                    EFMsgInfo = "修改成功！";
                    // The message is set before the refresh, so query's own message, for an error
                    // or an empty result, can replace it.
                    query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
                }
                else
                {
                    EFMsgInfo = "修改失败！";
                    // This second assignment overwrites the first, so the service's message is the
                    // one shown.
                    EFMsgInfo = outInfo.sys_info.msg;
                    ef_args.buttonStatusHold = true;
                    return;
                }
                efGrid1.AllowEditing = false;
        }

        //F5
        private void FormIQSA06_EF_PRE_DO_F5(object sender, EF_Args e)
        {
            efGrid1.AllowEditing = true;
        }

        private void FormIQSA06_EF_CANCEL_DO_F5(object sender, EF_Args e)
        {
            efGrid1.AllowEditing = false;
            query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
            // Set after the refresh, so this message replaces whatever query displayed.
            EFMsgInfo = " 你取消了删除！";
        }

        private void FormIQSA06_EF_DO_F5(object sender, EF_Args e)
        {
            EFMsgInfo = "";
            if (efGrid1.EFChoiceCount == 0)
            {
                EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true;
                return;
            }
            else
            {
                EIInfo info = new EIInfo();
                info.SetBlockVal(efGrid1);
               
                // A failed delete does not return and does not set buttonStatusHold, so editing is
                // locked on both outcomes.
                EIInfo outInfo = EITuxedo.CallService("iqsa06_del", info);
                if (outInfo.sys_info.sqlcode == 0)
                {
                    EFMsgInfo = "删除成功！";
                    query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
                }
                else
                {
                    EFMsgInfo = "删除失败！";
                    EFMsgInfo = outInfo.sys_info.msg;
                }
                efGrid1.AllowEditing = false;
            }
        }

        #region 代码弹出窗口查询
        private void efGrid1_CellButtonClick(object sender, RowColEventArgs e)
        {
            if (efGrid1.Cols[e.Col].Name == "order_no")
            {
                EIInfo eo_in = new EIInfo();
                eo_in.SetColName(1, "order_no");
                // The order lookup is sent a single space as its value, with no filter taken from
                // the grid.
                eo_in.SetColVal(1, 1, " ");
                EIInfo eo_out = EITuxedo.CallService("iqsa06_d_inq", eo_in);
                if (eo_out.sys_info.flag < 0)
                {
                    MessageBox.Show(eo_out.sys_info.msg.ToString(), "查询出错!");
                    return;
                }

                // GetDropDownChoice returns -1 when nothing is picked, and the cell is then left
                // unchanged.
                int subRow = eo_out.GetDropDownChoice(EFFunction.EFGetRectangle(efGrid1, e.Row, e.Col), 15, "order_no");
                if (subRow != -1)
                {
                    efGrid1[e.Row, "order_no"] = eo_out.GetColVal(subRow, "order_no");
                }
            }
            if (efGrid1.Cols[e.Col].Name == "heat_no")
            {
                // The heat lookup is filtered by the row's order_no, so a blank order number stops
                // it before any service call.
                if (efGrid1.GetDataDisplay(e.Row, "order_no").Trim().Length == 0)
                {
                    MessageBox.Show("先填入合同号!", "提示信息");
                    return;
                }

                EIInfo eo_in = new EIInfo();
                eo_in.SetColName(1, "order_no");
                eo_in.SetColVal(1, 1, efGrid1.GetDataDisplay(e.Row, "order_no"));
                EIInfo eo_out = EITuxedo.CallService("iqsa06_e_inq", eo_in);
                if (eo_out.sys_info.flag < 0)
                {
                    MessageBox.Show(eo_out.sys_info.msg.ToString(), "查询出错!");
                    return;
                }

                int subRow = eo_out.GetDropDownChoice(EFFunction.EFGetRectangle(efGrid1, e.Row, e.Col), 30, "heat_no");
                if (subRow != -1)
                {
                    efGrid1[e.Row, "heat_no"] = eo_out.GetColVal(subRow, "heat_no");
                }
            }
        }
        #endregion

        private void efGrid1_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Modes 1 and 2 lock or free every cell. Mode 3 locks the columns tagged 2. Mode 4
            // allows only check_option.
            switch (ef_args.buttonNow)
            {
                case 1:
                    e.Cancel = true;
                    break;
                case 2:
                    e.Cancel = false;
                    break;
                case 3:
                    // Convert.ToInt32 turns a null UserData into 0, so a column without a tag
                    // counts as editable in mode 3.
                    if (Convert.ToInt32(efGrid1.Cols[e.Col].UserData) == 2)
                    {
                        e.Cancel = true;
                        this.EFMsgInfo = "此列不允许修改!";
                    }
                    else
                    {
                        e.Cancel = false;
                    }
                    break;
                case 4:
                    if (efGrid1.Cols[e.Col].Name == "check_option")
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                    break;
                default:
                    // Values outside 0 to 11 are reset to 1. Every mode not listed above refuses
                    // the edit.
                    if (ef_args.buttonNow < 0 || ef_args.buttonNow > 11) ef_args.buttonNow = 1;
                    e.Cancel = true;
                    break;
            }
        }											  

    }
}
