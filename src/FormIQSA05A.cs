/*
 * Maintains a single-grid code table through four remote services: F2 loads rows with iqsa05a_inq,
 * F3 appends a row and sends it to iqsa05a_ins, F4 sends the grid to iqsa05a_upd, and F5 sends it
 * to iqsa05a_del. Each edit key runs as PRE, DO and CANCEL handlers, all wired in
 * InitializeComponent. The PRE handler unlocks the grid, the DO handler calls the service, and the
 * CANCEL handler rolls the grid back. efGrid1_BeforeEdit allows or cancels each cell edit based on
 * the inherited ef_args.buttonNow, using the column UserData tags set by the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EF;
using EI ;

namespace IQ
{
	/// <summary>
	/// FormIQSA05A的摘要说明。
	/// </summary>
	public class  FormIQSA05A : EF.EFForm
	{
		private EF.EFGrid efGrid1;
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormIQSA05A));
			this.efGrid1 = new EF.EFGrid(this.components);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// efGrid1
			// 
			this.efGrid1.ColumnInfo = ((string)(resources.GetObject("efGrid1.ColumnInfo")));
			this.efGrid1.EFAllowMenu = true;
			this.efGrid1.EFAllowMenuChoice = true;
			this.efGrid1.EFAllowMenuChoiceAll = true;
			this.efGrid1.EFAllowMenuNew = true;
			this.efGrid1.EFAllowMenuSaveAs = true;
			this.efGrid1.EFChoiceCount = 0;
			this.efGrid1.EFCols = 4;
			this.efGrid1.EFRows = 1;
			this.efGrid1.EFUserCols = 3;
			this.efGrid1.EFUserRows = 0;
			this.efGrid1.Location = new System.Drawing.Point(12, 66);
			this.efGrid1.Name = "efGrid1";
			this.efGrid1.Rows.Count = 1;
			this.efGrid1.Rows.DefaultSize = 18;
			this.efGrid1.ShowCursor = true;
			this.efGrid1.Size = new System.Drawing.Size(998, 567);
			this.efGrid1.TabIndex = 6;
			this.efGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_BeforeEdit);
			// 
			// FormIQSA05A
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGrid1);
			this.Name = "FormIQSA05A";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05A_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05A_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05A_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05A_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05A_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05A_EF_CANCEL_DO_F3);
			this.EF_START_FORM_BY_EF += new EF.EFForm.EFFormEvent(this.FormIQSA05A_EF_START_FORM_BY_EF);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05A_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05A_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05A_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQSA05A_EF_DO_F2);
			this.Controls.SetChildIndex(this.efGrid1, 0);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		public FormIQSA05A()
		{
			// Windows Form 设计器支持所必需的
			
			InitializeComponent();
			

			// The tags must be set after InitializeComponent has built the columns. BeforeEdit
			// reads tag 2 to keep ccode read-only while modifying.
			Init_EFGrid1_UserData();

		}

		private void Init_EFGrid1_UserData()
		{
			(this.efGrid1.Cols["check_option"]).UserData =1;
			(this.efGrid1.Cols["ccode"]).UserData =2;
		
		}
		
		public void query()
		
		{
			
			EIInfo inInfo = new EIInfo();			
			
			EIInfo outInfo ;
			// The request carries no conditions. On a nonzero sqlcode, the server message is shown
			// and the grid is cut back to one row.
			outInfo = EI.EITuxedo.CallService("iqsa05a_inq",inInfo);
			
			if(outInfo.sys_info.sqlcode != 0)
			{
				EFMsgInfo = outInfo.sys_info.msg;
				this.efGrid1.Rows.Count = 1;
			}
			
			else
			{
				// An empty first block counts as a successful query with no rows, not as an error.
				if (outInfo.blk_info[0].Row == 0)
				{
					EFMsgInfo = "查询成功,没有查询到记录！";
					this.efGrid1.Rows.Count = 1;
					
				}			
				else
				{
					outInfo.GetBlockVal(this.efGrid1);
				}
			}
		}

		



		private void FormIQSA05A_EF_DO_F2(object sender, EF.EF_Args e)
		{
			query();
		}

		private void FormIQSA05A_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = true;
			// The F3 cancel handler undoes this by removing the last row.
			this.efGrid1.Rows.Add();
			
			this.efGrid1[this.efGrid1.EFUserRows,"check_option"]=true;
		

		
		}

		private void FormIQSA05A_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count - 1);
			this.efGrid1.AllowEditing = false;
		
		}

		private void FormIQSA05A_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EIInfo inInfo = new EIInfo();
			// The block is built before validation so that its row count can bound the check
			// below.
			inInfo.SetBlockVal(efGrid1);


			
			
			// Checks the last blk_info[0].Row rows, ending at EFUserRows. With EFUserRows 5 and a
			// 2-row block, rows 4 and 5 are checked, and any blank ccode stops before the service
			// is called.
			for(int i= efGrid1.EFUserRows-inInfo.blk_info[0].Row+1; i<= efGrid1.EFUserRows; i++)
			{
				if (this.efGrid1.GetDataDisplay(i,"ccode").Trim().Length==0)
				{
					EFMsgInfo = "请填入代码信息!";
					ef_args.buttonStatusHold = true;
					return;
				}
			
				
			}
			
			EIInfo outInfo = EI.EITuxedo.CallService("iqsa05a_ins",inInfo);

			if (outInfo.sys_info.sqlcode == 0)
			{	
				query();
				EFMsgInfo = "新增成功！";
				
			}
			else if (outInfo.sys_info.sqlcode == -1)
			{
				// sqlcode -1 is reported as a uniqueness violation. Every failure path sets
				// buttonStatusHold and returns, so AllowEditing stays true.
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
			
			     
			// Reached only after a successful insert and reload.
			ef_args.buttonStatusHold = false;
		
			this.efGrid1.AllowEditing = false;
		
	
		}

		private void FormIQSA05A_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = true;
		}

		private void FormIQSA05A_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = false;
			// Starts at row 1 and column 1, so row 0 and column 0 are skipped. Only check_option
			// cells holding true are reset before query replaces the rows.
			for(int i =1;i<this.efGrid1.Rows.Count;i++)
			{
			for(int j =1;j<this.efGrid1.Cols.Count;j++)
			{
				if(this.efGrid1.Cols[j].Name == "check_option" 
					&& (this.efGrid1[i,j]).Equals(true))
				this.efGrid1[i,j]=false;
			}
			}
			query();
			EFMsgInfo = "取消了修改!";
		
		
		}

		private void FormIQSA05A_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo inInfo = new EIInfo();
			
			EFMsgInfo = "" ;
			if (this.efGrid1.EFChoiceCount ==0) 
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
		
			inInfo.SetBlockVal(this.efGrid1);
			EIInfo outInfo = EI.EITuxedo.CallService("iqsa05a_upd",inInfo);
			if(outInfo.sys_info.sqlcode==0)
			{
				EFMsgInfo = "修改成功！";
				
			}
			else
			{
				EFMsgInfo = "修改失败！";
				// Overwrites the generic failure text, so only the server's message is shown.
				EFMsgInfo =outInfo.sys_info.msg;
				ef_args.buttonStatusHold = true;
				return;
			}
	
			// Success leaves the grid unreloaded, and the early return on failure leaves editing
			// on.
			this.efGrid1.AllowEditing = false;
		
		}

		private void FormIQSA05A_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = true;
		}

		private void FormIQSA05A_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = false;
			for(int i =1;i<this.efGrid1.Rows.Count;i++)
			{
			for(int j =1;j<this.efGrid1.Cols.Count;j++)
			{
				if(this.efGrid1.Cols[j].Name == "check_option" 
					&& (this.efGrid1[i,j]).Equals(true))
					this.efGrid1[i,j]=false;
				
			}
			}
			query();
		
			EFMsgInfo = " 你取消了删除！";
		}

		private void FormIQSA05A_EF_DO_F5(object sender, EF.EF_Args e)
		{
			EFMsgInfo = "" ;
			if (this.efGrid1.EFChoiceCount ==0) 
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
		
			EIInfo inInfo = new EIInfo();

			inInfo.SetBlockVal(this.efGrid1);
			EIInfo outInfo = EI.EITuxedo.CallService("iqsa05a_del",inInfo);

			
			if(outInfo.sys_info.sqlcode == 0)
			{		
				EFMsgInfo = "删除成功！";
			
			}
			else
			{
				EFMsgInfo = "删除失败！";
				EFMsgInfo =outInfo.sys_info.msg;
			
			}
		
			// Unlike insert and update, the grid is reloaded whether or not the delete succeeded.
			query();
			
			this.efGrid1.AllowEditing = false;
		}

		private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			
			// Reads the form's inherited ef_args, not the event's e argument.
			switch (ef_args.buttonNow)
			{
				case   1:     //查询
					e.Cancel =true;
					break;
				
				case   2:   //增加
					e.Cancel =false;
					break;
				
				case   3:   //修改
					if (Convert.ToInt32(this.efGrid1.Cols[e.Col].UserData) == 2)
						{
						e.Cancel =true;
						EFMsgInfo = "此列不允许修改!";
						}
					else
						e.Cancel =false;
					break;
				
				case   4:   //删除
					// In this mode, only check_option can change, so rows can be ticked but not
					// edited.
					if(this.efGrid1.Cols[e.Col].Name == "check_option" )
						e.Cancel =false;
					else
						e.Cancel =true;
					break;
				case 8:
					e.Cancel =false;
					break;
				default:
					// A value outside 0 to 11 is reset to 1. Every unlisted value, in range or
					// not, cancels the edit.
					if ( !( ef_args.buttonNow>=0 && ef_args.buttonNow<=11 ) )
						ef_args.buttonNow = 1;
					e.Cancel =true;
					break;
			}
		}

		private void FormIQSA05A_EF_START_FORM_BY_EF(object sender, EF.EF_Args i_args)
		{
			
		}

	
	}
}
