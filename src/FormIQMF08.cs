/*
 * Lets a user query, add, modify and delete rows keyed by a six-character statistic month
 * (stat_mon) in efGrid1, through the EITuxedo services iqmf08_inq, iqmf08_ins, iqmf08_upd and
 * iqmf08_del. F2 reads the month from efLabelText1 and calls query, which fills the grid or clears
 * it to its header row. F3, F4 and F5 each have a PRE_DO handler that sets which columns are
 * editable, a DO handler that sends the grid block to the service, and a CANCEL handler that
 * undoes that state. After a successful write, query reloads the grid using column 2 of the
 * current row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using EI;
using EF;


namespace IQ
{	
	/// <summary>
	/// 能耗统计
	/// </summary>
	public class FormIQMF08 : EFForm
	{
		private EFGroupBox efGroupBox2;
		private EFLabelText efLabelText1;
        private EFGroupBox efGroupBox1;
        private EFGrid efGrid1;
		private System.ComponentModel.IContainer components = null;
		
		public FormIQMF08()
		{
			InitializeComponent();
			// A count of 1 keeps only the header row, so the grid starts empty; query clears it
			// the same way.
			efGrid1.Rows.Count =1;
			// Overrides the 32767 set in InitializeComponent, limiting entry to six characters
			// such as 200609.
			efLabelText1.EFLen = 6;
		}

		/// <summary>
		/// Sends queryString as stat_mon in row 1 of the request. A nonzero sqlcode shows the
		/// service message and clears the grid, zero result rows shows a notice and clears it, and
		/// otherwise GetBlockVal loads the result block into the grid.
		/// </summary>
		public void query(string queryString)
        {
			
			EIInfo in_EIInfo = new EIInfo();
			in_EIInfo.SetColName(1,"stat_mon");
			in_EIInfo.SetColVal(1,1,queryString);

            EIInfo out_EIInfo = EITuxedo.CallService("iqmf08_inq", in_EIInfo);
			
            if (out_EIInfo.sys_info.sqlcode != 0)
            {
				EFMsgInfo =out_EIInfo.sys_info.msg;
				efGrid1.Rows.Count = 1; 
			}
			else
			{
				if(out_EIInfo.blk_info[0].Row == 0)
				{
				EFMsgInfo = "查询成功,没有查询到记录！";
					efGrid1.Rows.Count =1; 
				}
				else
					out_EIInfo.GetBlockVal(efGrid1);

			}
		}

		private void FormIQMF08_EF_DO_F2(object sender, EF_Args e)
		{
			// Blank or whitespace-only input only shows a prompt, and no service call is made.
			if (efLabelText1.EFEnterText.Trim().Length == 0)
				MessageBox.Show("请输入查询条件!格式如 200609", "提示信息");
			else
				query(efLabelText1.EFEnterText.Trim());
		}

		// add
		private void FormIQMF08_EF_PRE_DO_F3(object sender, EF_Args e)
		{
			efGrid1.Rows.Add();
			efGrid1[efGrid1.EFUserRows, "check_option"] = true;

			//获取统计月份系统值
			string month = System.DateTime.Now.Month.ToString();
			// Pads a one-digit month, so month 9 of 2006 becomes "200609", the six characters the
			// F3 save check requires.
			if(month.Length ==1) month = '0'+ month;
			efGrid1[efGrid1.EFUserRows, "stat_mon"] =System.DateTime.Now.Year.ToString() +month;
			
			efGrid1.Enabled = true;
			efGrid1.Cols["stat_mon"].AllowEditing =true;
			efGrid1.Cols["dep_name"].AllowEditing =true;
			
		}

		private void FormIQMF08_EF_CANCEL_DO_F3(object sender, EF_Args e)
		{
			// Removes the last row, which is the one PRE_DO_F3 appended.
			efGrid1.Rows.Remove(efGrid1.Rows.Count-1);
			efGrid1.Enabled = true;
		}

		private void FormIQMF08_EF_DO_F3(object sender, EF_Args e)
		{
			EIInfo in_EIInfo = new EIInfo();
			// Checks dep_name on the row at EFUserRows and stops before any service call if it is
			// blank.
			if(efGrid1.GetDataDisplay(efGrid1.EFUserRows,"dep_name").Trim().Length == 0)
			{
				EFMsgInfo = "部门名称不能为空";	
				ef_args.buttonStatusHold = true ;
                return ;
			}
			
			in_EIInfo.SetBlockVal(efGrid1);

			// Checks stat_mon in the first row of the block built from the grid.
			if(in_EIInfo.GetColVal(1,"stat_mon").ToString().Length !=6)
			{   
                EFMsgInfo = "统计月份应为六位！";	
				ef_args.buttonStatusHold = true ;
				return ;
			}

            EIInfo out_EIInfo = EITuxedo.CallService("iqmf08_ins", in_EIInfo);
            if (out_EIInfo.sys_info.sqlcode == 0)
            {
                query(efGrid1.GetDataDisplay(efGrid1.Row, 2));

                EFMsgInfo = "新增成功！";
            }
            else
            {
                // sqlcode -1 is reported as a uniqueness violation, and any other nonzero code
                // gets the generic failure message.
                if (out_EIInfo.sys_info.sqlcode == -1)
                {
                    EFMsgInfo = "新增失败！违反唯一性原则！";
                    ef_args.buttonStatusHold = true;
                    return;
                }
                EFMsgInfo = "新增失败！";
                ef_args.buttonStatusHold = true;
                return;
            }

            ef_args.buttonStatusHold = false ;
            efGrid1.Enabled = true;
		}

		//modify
		private void FormIQMF08_EF_PRE_DO_F4(object sender, EF_Args e)
		{
			efGrid1.AllowEditing = true ;
			// Locks stat_mon and dep_name and leaves every other column editable, so a modify
			// cannot change those two values.
			for(int i=0; i<efGrid1.Cols.Count; i++)
			{
				if(efGrid1.Cols[i].Name =="stat_mon" ||  efGrid1.Cols[i].Name =="dep_name")
					efGrid1.Cols[i].AllowEditing = false;
				else
					efGrid1.Cols[i].AllowEditing = true;	
			}

			efGrid1.Enabled = true;

		}
		
		private void FormIQMF08_EF_CANCEL_DO_F4(object sender, EF_Args e)
		{
			efGrid1.Enabled =true ;
			query(efGrid1.GetDataDisplay(efGrid1.Row,2));


		}

		private void FormIQMF08_EF_DO_F4(object sender, EF_Args e)
		{
			
			EIInfo in_EIInfo = new EIInfo();
			EFMsgInfo ="";
		    // With no rows chosen, nothing is sent to the service.
		    if(efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
			}
			else
			{
				in_EIInfo.SetBlockVal(efGrid1);

                EIInfo out_EIInfo = EITuxedo.CallService("iqmf08_upd", in_EIInfo);
                if (out_EIInfo.sys_info.sqlcode == 0)
                {
					EFMsgInfo = "修改成功！";
					query(efGrid1.GetDataDisplay(efGrid1.Row,2));
				}
				else
				{
					EFMsgInfo = "修改失败！";
					    EFMsgInfo =out_EIInfo.sys_info.msg;
					ef_args.buttonStatusHold = true;
					return;
				}
				// Reached only on success; the failure branch returns earlier and leaves
				// PRE_DO_F4's column locks in place.
				for(int i = 0;i<efGrid1.Cols.Count;i++)
					efGrid1.Cols[i].AllowEditing =true;
			}
		}

		//delete

		private void FormIQMF08_EF_PRE_DO_F5(object sender, EF_Args e)
		{
			efGrid1.Enabled = true;	
			efGrid1.AllowEditing = true ;
			// Only the column captioned 选择 stays editable, so during a delete the user can change
			// only the row choice.
			for(int i=0; i<efGrid1.Cols.Count; i++)
			{
				if(efGrid1.Cols[i].Caption =="选择")
					efGrid1.Cols[i].AllowEditing = true;
				else
					efGrid1.Cols[i].AllowEditing = false;	
			}

		}

		private void FormIQMF08_EF_CANCEL_DO_F5(object sender, EF_Args e)
		{
			for(int i = 0;i<efGrid1.Cols.Count;i++)
				efGrid1.Cols[i].AllowEditing =true;

			query(efGrid1.GetDataDisplay(efGrid1.Row,2));
			EFMsgInfo = " 你取消了删除！";
		}

		private void FormIQMF08_EF_DO_F5(object sender, EF_Args e)
		{
			EFMsgInfo ="";
			if(efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
			}
			else
			{
				EIInfo in_EIInfo = new EIInfo();
				in_EIInfo.SetBlockVal(efGrid1);

                EIInfo out_EIInfo = EITuxedo.CallService("iqmf08_del", in_EIInfo);
                if (out_EIInfo.sys_info.sqlcode == 0)
                {
                    EFMsgInfo = "删除成功！";
					  
					    query(efGrid1.GetDataDisplay(efGrid1.Row,2));
                }
                else
                {
					EFMsgInfo = "删除失败！";
					EFMsgInfo = out_EIInfo.sys_info.msg;
				}

				
				// Unlike F4, this runs after both success and failure, so editing is always
				// restored.
				for(int i = 0;i<efGrid1.Cols.Count;i++)
					efGrid1.Cols[i].AllowEditing =true;

			}

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls, takes efGrid1's column layout from the resource string, and
		/// subscribes the ten F-key handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF08));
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
			this.efGroupBox1.Location = new System.Drawing.Point(28, 140);
			this.efGroupBox1.Name = "efGroupBox1";
			this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
			this.efGroupBox1.TabIndex = 10;
			this.efGroupBox1.Text = "多记录区　　　　　　　　　　　　　　　　　　　　　（单位：气体(m3)；水（吨）；电力（kw.h））";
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
			this.efGrid1.EFCols = 15;
			this.efGrid1.EFRows = 2;
			this.efGrid1.EFUserCols = 14;
			this.efGrid1.EFUserRows = 1;
			this.efGrid1.Location = new System.Drawing.Point(0, 25);
			this.efGrid1.Name = "efGrid1";
			this.efGrid1.Rows.Count = 2;
			this.efGrid1.Rows.DefaultSize = 18;
			this.efGrid1.ShowCursor = true;
			this.efGrid1.Size = new System.Drawing.Size(959, 443);
			this.efGrid1.TabIndex = 6;
			// 
			// FormIQMF08
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox1);
			this.Controls.Add(this.efGroupBox2);
			this.Name = "FormIQMF08";
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF08_EF_CANCEL_DO_F3);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF08_EF_CANCEL_DO_F4);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF08_EF_CANCEL_DO_F5);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF08_EF_DO_F2);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF08_EF_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF08_EF_DO_F4);
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF08_EF_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF08_EF_PRE_DO_F3);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF08_EF_PRE_DO_F4);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF08_EF_PRE_DO_F5);
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			this.Controls.SetChildIndex(this.efGroupBox1, 0);
			this.efGroupBox2.ResumeLayout(false);
			this.efGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
