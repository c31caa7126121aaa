/*
 * A Windows Forms screen that lists, adds, edits and deletes monthly statistic rows (month,
 * project name, item code and account-set flag) through the remote services iqfi03_inq,
 * iqfi03_ins, iqfi03_upd and iqfi03_del. Toolbar keys arrive as PRE, DO and CANCEL events. PRE
 * opens editing or appends rows, DO validates the grid and sends it to a service, and CANCEL
 * closes editing. After a successful write, DO calls query with the value in column index 2 of the
 * current row, so the grid is refilled from the server. efGrid1_BeforeEdit decides which cells can
 * be edited from ef_args.buttonNow and the column UserData set in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace IQ
{
    public class FormIQFI03 : EF.EFForm
    {
        private EF.EFGroupBox efGroupBox2;
        private EF.EFLabelText efLabelText1;
        private EF.EFGroupBox efGroupBox1;
        private EF.EFGrid efGrid1;
        private EF.EFLabel efLabel1;
        private EF.EFComboBox efc_company_code_flag;
        private System.ComponentModel.IContainer components = null;
        private int rowsBeforeF6;  //F6 增加的行之前的行数，取消时删到这里

        /// <summary>
        /// The order matters here: HashList and the UserData setup use grid columns that only exist
        /// once InitializeComponent has loaded ColumnInfo. Rows.Count = 1 leaves just the header
        /// row. EFLen = 6 overrides the designer's 32767 to match the six-character month.
        /// </summary>
        public FormIQFI03()
        {
            InitializeComponent();
            this.HashList();
            this.efGrid1.Rows.Count = 1;
            this.efLabelText1.EFLen = 6;
            this.Init_EFGrid1_UserData();
            // In C1FlexGrid a ComboList of "|..." gives the cell an ellipsis button, which raises
            // efGrid1_CellButtonClick.
            this.efGrid1.Cols["project_name"].ComboList = "|...";

        }
        /// <summary>
        /// Builds the year plus a two-digit month from the clock. For example, month 7 becomes
        /// "07", giving the four-digit year followed by "07". PRE_DO_F6 stamps this on every row it
        /// adds.
        /// </summary>
        public string getTime()
        {
            string month;
            string y = System.DateTime.Now.Year.ToString();
            month = System.DateTime.Now.Month.ToString();
            if (month.Length ==1)
                month = "0" + month;
            return y + month;

        }
        /// <summary>
        /// A DataMap lets the grid show a display name while the cell keeps the two-letter code, so
        /// services read and write codes. Hashtable.Add throws if a key is added twice.
        /// </summary>
        public void HashList()
        {
            //初始化列表
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            ht.Add("SW", "示例钢铁");
            ht.Add("WS", "示例钢铁分厂");
            ht.Add("SM", "特材");
            ht.Add("SS", "特钢");
            ht.Add("ST", "示例物流");
            ht.Add("00", "合并帐套");
            this.efGrid1.Cols["company_code_flag"].DataMap = ht;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// The grid's columns come from the efGrid1.ColumnInfo resource, so every column name used
        /// in this form must exist there. The toolbar, grid and combo handlers are attached near
        /// the end of this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQFI03));
            this.efGroupBox2 = new EF.EFGroupBox(this.components);
            this.efLabelText1 = new EF.EFLabelText();
            this.efGroupBox1 = new EF.EFGroupBox(this.components);
            this.efGrid1 = new EF.EFGrid(this.components);
            this.efc_company_code_flag = new EF.EFComboBox(this.components);
            this.efLabel1 = new EF.EFLabel();
            this.efGroupBox2.SuspendLayout();
            this.efGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // efGroupBox2
            // 
            this.efGroupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.efGroupBox2.Controls.Add(this.efLabel1);
            this.efGroupBox2.Controls.Add(this.efc_company_code_flag);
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
            this.efGroupBox1.Location = new System.Drawing.Point(26, 141);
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
            // efc_company_code_flag
            // 
            this.efc_company_code_flag.EFCname = "";
            this.efc_company_code_flag.EFDropDown = true;
            this.efc_company_code_flag.FormattingEnabled = true;
            this.efc_company_code_flag.Location = new System.Drawing.Point(327, 37);
            this.efc_company_code_flag.Name = "efc_company_code_flag";
            this.efc_company_code_flag.Size = new System.Drawing.Size(121, 20);
            this.efc_company_code_flag.TabIndex = 1;
            this.efc_company_code_flag.EFDropDownEvent += new EF.EFDropDownEventHandler(this.efc_company_code_flag_EFDropDownEvent);
            // 
            // efLabel1
            // 
            this.efLabel1.AutoSize = true;
            this.efLabel1.BackColor = System.Drawing.Color.Transparent;
            this.efLabel1.Location = new System.Drawing.Point(268, 40);
            this.efLabel1.Name = "efLabel1";
            this.efLabel1.Size = new System.Drawing.Size(53, 12);
            this.efLabel1.TabIndex = 2;
            this.efLabel1.Text = "帐套标识";
            // 
            // FormIQFI03
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.efGroupBox1);
            this.Controls.Add(this.efGroupBox2);
            this.Name = "FormIQFI03";
            this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_DO_F5);
            this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_DO_F3);
            this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_PRE_DO_F5);
            this.EF_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_DO_F6);
            this.EF_CANCEL_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_CANCEL_DO_F6);
            this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_PRE_DO_F3);
            this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_CANCEL_DO_F5);
            this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_CANCEL_DO_F3);
            this.EF_PRE_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_PRE_DO_F6);
            this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_DO_F4);
            this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_PRE_DO_F4);
            this.EF_DO_F8 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_DO_F8);
            this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_CANCEL_DO_F4);
            this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI03_EF_DO_F2);
            this.Controls.SetChildIndex(this.efGroupBox2, 0);
            this.Controls.SetChildIndex(this.efGroupBox1, 0);
            this.efGroupBox2.ResumeLayout(false);
            this.efGroupBox2.PerformLayout();
            this.efGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region 初始化多记录区UserData
        /// <summary>
        /// 初始化多记录区UserData
        /// </summary>
        /// CELL[fixcol][fixrow] 1 锁住; 2 插入修改; 3 插入不修改; 4 修改
        /// 其它   1   0         0    2
        private void Init_EFGrid1_UserData()
        {
            // When buttonNow is 3, BeforeEdit refuses columns marked 2. In that mode stat_mon,
            // project_name and item_code are locked, while check_option (1) stays editable.
            // Unmarked columns convert from null to 0 and stay editable too.
            this.efGrid1.Cols["check_option"].UserData = 1;
            this.efGrid1.Cols["stat_mon"].UserData = 2;
            this.efGrid1.Cols["project_name"].UserData = 2;
            this.efGrid1.Cols["item_code"].UserData = 2;
        }
        #endregion
        #region 查询按钮事件
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        public void query(string queryString)
        {
            EI.EIInfo myEI = new EI.EIInfo();

            myEI.SetColName(1, "stat_mon");
            myEI.SetColVal(1, 1, queryString);

            // Sends a one-row block holding only the month. The reply's first block decides
            // whether the grid is cleared or filled.
            EI.EIInfo ei_output = EI.EITuxedo.CallService("iqfi03_inq", myEI);
            if (ei_output.sys_info.sqlcode != 0)
            {
                EFMsgInfo = ei_output.sys_info.msg;
                // Cutting the grid back to the header row removes results from an earlier query,
                // so they aren't mistaken for this one.
                this.efGrid1.Rows.Count = 1;
            }
            else
            {
                if (ei_output.blk_info[0].Row == 0)
                {
                    EFMsgInfo = "查询成功,没有查询到记录！";
                    this.efGrid1.Rows.Count = 1;
                }
                else
                    ei_output.GetBlockVal(efGrid1);
            }
        }
        #endregion
        private void FormIQFI03_EF_DO_F2(object sender, EF.EF_Args e)
        {
            // Only emptiness is checked here. The month's length is capped by EFLen but isn't
            // verified before the query.
            if (this.efLabelText1.EFEnterText.Trim().Length == 0)
            {
                MessageBox.Show("请输入查询条件!格式如 200609", "提示信息");
            }
            else
                query(this.efLabelText1.EFEnterText.Trim());
        }
        #region 新增的方法
        /// <summary>
        /// 新增的方法
        /// </summary>
        private void FormIQFI03_EF_PRE_DO_F3(object sender, EF.EF_Args e)
        {
            this.efGrid1.Rows.Add();
            // After Rows.Add, EFUserRows is used as the index of the new last row. The row is
            // pre-ticked so SetBlockVal includes it on save.
            this.efGrid1[efGrid1.EFUserRows, "check_option"] = true;
            string month;
            month = System.DateTime.Now.Month.ToString();
            if (month.Length == 1)
            {
                month = '0' + month;
            }
            string statMon= System.DateTime.Now.Year.ToString() + month;
            this.efGrid1[efGrid1.EFUserRows, "stat_mon"]=statMon;
            this.efGrid1.AllowEditing = true;
        }

        private void FormIQFI03_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
        {
            // Removes the last row, which is the one PRE_DO_F3 appended.
            this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count - 1);
            this.efGrid1.AllowEditing = false;
        }

        private void FormIQFI03_EF_DO_F3(object sender, EF.EF_Args e)
        {
            EI.EIInfo myEI = new EI.EIInfo();
            myEI.SetBlockVal(this.efGrid1);

            // The name check reads the grid's last row, while the month check below reads row 1 of
            // the packed block.
            if (this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows,"project_name").Trim().Length == 0)
            {
                EFMsgInfo = "项目名称不能为空";
                // Each failure path in the DO handlers sets buttonStatusHold and returns before
                // AllowEditing is turned off.
                ef_args.buttonStatusHold = true; return;
            }
            if (myEI.GetColVal(1, "stat_mon").ToString().Length != 6)
            {
                EFMsgInfo = "统计月份应为六位！";
                ef_args.buttonStatusHold = true; return;
            }

            EI.EIInfo ei_output = EI.EITuxedo.CallService("iqfi03_ins", myEI);
            // sqlcode 0 means success. -1 is reported as a clash on the month-plus-project-name
            // key, and any other value gets a generic failure message.
            if (ei_output.sys_info.sqlcode == 0)
            {
                // Re-queries using the value in column index 2 of the current row, then sets the
                // success message.
                query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
                EFMsgInfo = "新增成功！";
            }
            else if (ei_output.sys_info.sqlcode == -1)
            {
                EFMsgInfo = "新增失败！违反唯一性原则！统计月份，项目名称为联合主键！";
                ef_args.buttonStatusHold = true; return;
            }
            else
            {
                EFMsgInfo = "新增失败！";
                ef_args.buttonStatusHold = true; return;
            }
            ef_args.buttonStatusHold = false;
            this.efGrid1.AllowEditing = false;
        }
        #endregion

        private void FormIQFI03_EF_PRE_DO_F4(object sender, EF.EF_Args e)
        {
            this.efGrid1.AllowEditing = true;
        }

        private void FormIQFI03_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
        {
            this.efGrid1.AllowEditing = false;
            query(this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));
        }

        private void FormIQFI03_EF_DO_F4(object sender, EF.EF_Args e)
        {
            EI.EIInfo myEI = new EI.EIInfo();
            EFMsgInfo = "";

            // EFChoiceCount 0 means no row is ticked, so nothing is packed or sent.
            if (this.efGrid1.EFChoiceCount == 0)
            {
                EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true; return;
            }

            myEI.SetBlockVal(this.efGrid1);

            EI.EIInfo ei_output = EI.EITuxedo.CallService("iqfi03_upd", myEI);

            if (ei_output.sys_info.sqlcode == 0)
            {
                EFMsgInfo = "修改成功！";
                query(this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));
            }
            else
            {
                EFMsgInfo = "修改失败！";
                // Replaces the generic text with the service's own message.
                EFMsgInfo = ei_output.sys_info.msg;
                ef_args.buttonStatusHold = true;
                return;
            }
            this.efGrid1.AllowEditing = false;
        }

        private void FormIQFI03_EF_PRE_DO_F5(object sender, EF.EF_Args e)
        {
            this.efGrid1.AllowEditing = true;
        }

        private void FormIQFI03_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
        {
            this.efGrid1.AllowEditing = false;
            // Reloading discards any unsaved edits before the cancel message is shown.
            query(this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));
            EFMsgInfo = " 你取消了删除！";
        }

        private void FormIQFI03_EF_DO_F5(object sender, EF.EF_Args e)
        {
            EFMsgInfo = "";

            if (this.efGrid1.EFChoiceCount == 0)
            {
                EFMsgInfo = "操作前请先选择记录！";
                ef_args.buttonStatusHold = true; return;
            }
            EI.EIInfo myEI = new EI.EIInfo();

            myEI.SetBlockVal(this.efGrid1);

            EI.EIInfo ei_output = EI.EITuxedo.CallService("iqfi03_del", myEI);

            if (ei_output.sys_info.sqlcode == 0)
            {
                EFMsgInfo = "删除成功！";
                query(this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));
            }
            else
            {
                EFMsgInfo = "删除失败！";
                EFMsgInfo = ei_output.sys_info.msg;
            }
            // Unlike the F4 failure path, this line runs after a failed delete as well, so editing
            // is always closed.
            this.efGrid1.AllowEditing = false;
        }

        private void efGrid1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Both columns share one picker. Choosing either one fills project_name and item_code
            // together on the clicked row.
            if (this.efGrid1.Cols[e.Col].Name == "project_name" || this.efGrid1.Cols[e.Col].Name == "item_code")
            {
                EI.EIInfo ei_input = new EI.EIInfo();
                ei_input.SetColName(1, "project_name");
                ei_input.SetColVal(1, 1, " ");
                // A single space is sent as the project name filter.
                EI.EIInfo ei_output = EI.EITuxedo.CallService("iqfi04_inq", ei_input);
                if (ei_output.sys_info.sqlcode != 0)
                {
                    MessageBox.Show(ei_output.sys_info.msg.ToString(), "提示信息!");
                }
                else
                {
                    if (ei_output.blk_info[0].Row == 0)
                    {
                        MessageBox.Show("代码表中还没有数据!请转到代码维护画面!", "提示信息");
                    }
                    else
                    {
                        object[] strColNameList = new object[]{"project_name", "item_code"
                        };
                        // The list opens at the clicked cell's rectangle and shows both columns. A
                        // return of -1 means nothing was chosen, and the row is left unchanged.
                        int ChoiceRow = ei_output.GetDropDownChoice(EF.EFFunction.EFGetRectangle(efGrid1, e.Row, e.Col), 15, strColNameList);
                        if (ChoiceRow != -1)
                        {
                            this.efGrid1[e.Row, "project_name"] = ei_output.GetColVal(ChoiceRow, "project_name");
                            this.efGrid1[e.Row, "item_code"] = ei_output.GetColVal(ChoiceRow, "item_code");
                        }
                    }
                }
            }
        }

        private void FormIQFI03_EF_DO_F8(object sender, EF.EF_Args e)
        {
            // F8 opens the IQFI04 screen.
            this.EFCallForm("IQFI04");
        }

        private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Edit permission depends on the current mode. Modes 1 and 4 are closed, except
            // check_option in mode 4. Modes 2 and 5 are open. Mode 3 follows the column UserData.
            // For any other value, editing is refused; if the value is outside 0 to 11, for
            // example 12, it is also reset to 1, while 7 is left as is.
            switch (ef_args.buttonNow)
            {
                case 1:
                    e.Cancel = true;
                    break;
                case 2:
                    e.Cancel = false;
                    break;
                case 3:
                    if (Convert.ToInt32(this.efGrid1.Cols[e.Col].UserData) != 2)
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                        EFMsgInfo = "此列不允许修改!";
                    }
                    break;
                case 4:
                    if (this.efGrid1.Cols[e.Col].Name == "check_option")
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                    break;
                case 5:
                    e.Cancel = false;
                    break;
                default:
                    if ((ef_args.buttonNow < 0) || (ef_args.buttonNow > 11))
                        ef_args.buttonNow = 1;

                    e.Cancel = true;
                    break;
            }
        }

        private void FormIQFI03_EF_PRE_DO_F6(object sender, EF.EF_Args e)
        {
            // The row count is saved before anything is appended, so CANCEL_DO_F6 can return to
            // it.
            rowsBeforeF6 = this.efGrid1.EFUserRows;
            EI.EIInfo data = new EI.EIInfo();
            // An empty request to iqfi04_inq.
            EI.EIInfo ei_output = EI.EITuxedo.CallService("iqfi04_inq", data);
            if (ei_output.sys_info.sqlcode != 0)
            {
                EFMsgInfo = ei_output.sys_info.msg;
                ef_args.buttonStatusHold = true;
                return;
            }
            if (ei_output.blk_info[0].Row == 0)
            {
                MessageBox.Show("代码表中还没有数据!", "提示信息");
                ef_args.buttonStatusHold = true;
                return;
            }
            // Code-table rows are numbered from 1, so a reply with 3 rows runs i = 1, 2, 3 and
            // appends three grid rows.
            for (int i = 1; i < ei_output.blk_info[0].Row + 1; i++)
            {
                this.efGrid1.Rows.Add();
                this.efGrid1[efGrid1.EFUserRows, "check_option"] = true;
                this.efGrid1[efGrid1.EFUserRows, "stat_mon"] = getTime();
                this.efGrid1[efGrid1.EFUserRows, "project_name"] = ei_output.GetColVal(i, "project_name");
                this.efGrid1[efGrid1.EFUserRows, "item_code"] = ei_output.GetColVal(i, "item_code");
                // Every added row takes the combo's current trimmed text, which may be empty if
                // nothing was picked.
                this.efGrid1[efGrid1.EFUserRows, "company_code_flag"] = this.efc_company_code_flag.Text.Trim();
                               
            }
            this.efGrid1.Enabled = true;
            this.efGrid1.Cols["stat_mon"].AllowEditing = true;
            this.efGrid1.Cols["project_name"].AllowEditing = true;
            this.efGrid1.AllowEditing = true;
        }

        private void FormIQFI03_EF_DO_F6(object sender, EF.EF_Args e)
        {
            EI.EIInfo myEI = new EI.EIInfo();
            myEI.SetBlockVal(this.efGrid1);

            // Checks the last N grid rows, where N is the packed block's row count. For example,
            // with EFUserRows 10 and 4 block rows, it checks rows 7 to 10.
            for (int i = (this.efGrid1.EFUserRows - myEI.blk_info[0].Row + 1); i <= this.efGrid1.EFUserRows; i++)
            {
                if (this.efGrid1.GetDataDisplay(i, "project_name").Trim().Length == 0)
                {
                    EFMsgInfo = "一级部门名称不能为空";
                    ef_args.buttonStatusHold = true; return;
                }

                if (this.efGrid1.GetDataDisplay(i, "stat_mon").Trim().Length != 6)
                {
                    EFMsgInfo = "统计月份应为六位！";
                    ef_args.buttonStatusHold = true; return;
                }

            }


            EI.EIInfo ei_output = EI.EITuxedo.CallService("iqfi03_ins", myEI);

            if (ei_output.sys_info.sqlcode == 0)
            {
                // Reloads after a successful insert, like F3. Every row is checked before anything
                // is sent, so one bad row stops the whole batch.
                query(this.efGrid1.GetDataDisplay(this.efGrid1.Row, 2));
                EFMsgInfo = "新增成功！";
            }
            else if (ei_output.sys_info.sqlcode == -1)
            {
                EFMsgInfo = "新增失败！违反唯一性原则！";
                ef_args.buttonStatusHold = true; return;
            }
            else
            {
                EFMsgInfo = "新增失败！";
                ef_args.buttonStatusHold = true; return;
            }

            ef_args.buttonStatusHold = false;
            this.efGrid1.Enabled = true;
            this.efGrid1.AllowEditing = false;

        }

        private void FormIQFI03_EF_CANCEL_DO_F6(object sender, EF.EF_Args e)
        {
            // Only EFUserRows is reset here. Unlike CANCEL_DO_F3, Rows.Remove isn't called.
            this.efGrid1.EFUserRows = rowsBeforeF6;

            this.efGrid1.Enabled = true;
            this.efGrid1.AllowEditing = false;
        }

        private void efc_company_code_flag_EFDropDownEvent(object sender, EventArgs e)
        {
            // Returns account-set codes and their names, sorted by code, for the combo. The
            // combo's text is later copied into each row that F6 adds.
            string sql = "select company_code as 帐套, company_cname as 中文名称 from tacaam1 order by company_code";
            Class1_sm.下拉列表(sql, this.efc_company_code_flag);
        }
    }
}
