/*
 * Maintains records keyed by item code through a remote service. F2 queries, and F3, F4 and F5 run
 * insert, update and delete in three stages: a PRE handler unlocks the grid, a DO handler calls
 * the service, and a CANCEL handler relocks the grid and re-queries. Requests and replies travel
 * as EIInfo blocks copied to or from efGrid1, and a nonzero sqlcode marks failure. Each successful
 * write and each cancel ends in query().
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using EF;
using EI;

namespace IQ
{
	public class FormIQMF29 : EF.EFForm
	{
		private System.ComponentModel.IContainer components = null;

		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGrid efGrid1;

		public FormIQMF29()
		{
			InitializeComponent();
			Init_EFGrid1_UserData();
			// Drops the row the designer created, so the form opens with no data rows.
			efGrid1.Rows.Count = 1;
		}

		private void Init_EFGrid1_UserData()
		{
			// These tags are read by efGrid1_BeforeEdit, where a value of 2 locks item_code in
			// button state 3.
			efGrid1.Cols["check_option"].UserData = 1;
			efGrid1.Cols["item_code"].UserData = 2;
		}

		public void query()
		{
			EIInfo eiInfo_in = new EIInfo();
			eiInfo_in.SetColName(1, "item_code");
			// The only filter is the entered text, sent as row 1 of column item_code.
			eiInfo_in.SetColVal(1, 1, efLabelText1.EFEnterText);

			EIInfo eiInfo_out = EITuxedo.CallService("iqmf29_inq", eiInfo_in);

			if (eiInfo_out.sys_info.sqlcode != 0)
			{
				this.EFMsgInfo=eiInfo_out.sys_info.msg;
				// On error the grid is cut back to one row, so stale results never sit beside the
				// error message.
				efGrid1.Rows.Count=1;
			}
			else
			{
				if(eiInfo_out.blk_info[0].Row == 0)
				{
			          this.EFMsgInfo="查询成功,没有查询到记录！"; 
				    efGrid1.Rows.Count=1;
				}
				else
					eiInfo_out.GetBlockVal(efGrid1);
			}
		}


		private void FormIQMF29_EF_DO_F2(object sender, EF.EF_Args e)
		{
		        query();
		}

		private void FormIQMF29_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
                          // Appends a blank row and ticks it; the row is addressed through
                          // EFUserRows, the same index that FormIQMF29_EF_DO_F3 validates.
                          efGrid1.Rows.Add();
			    efGrid1[efGrid1.EFUserRows,"check_option"]=true;
			efGrid1.AllowEditing = true;
		}

		private void FormIQMF29_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
                          // Removes the last row, which is the one PRE_DO_F3 appended, then
                          // re-queries.
                          efGrid1.Rows.Remove(efGrid1.Rows.Count-1);
			    efGrid1.AllowEditing = false;
                          query();
		}

		private void FormIQMF29_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EIInfo eiInfo_in = new EIInfo();
			eiInfo_in.SetBlockVal(efGrid1);
 
 		      // An empty or whitespace-only item_code stops the insert before any service call.
 		      if (efGrid1.GetDataDisplay(efGrid1.EFUserRows,"item_code").Trim().Length==0)
			{
			   this.EFMsgInfo = "项目代码不能为空!";
			   ef_args.buttonStatusHold = true;
			}
			else
			{
			EIInfo eiInfo_out = EITuxedo.CallService("iqmf29_ins",eiInfo_in);
                            if (eiInfo_out.sys_info.sqlcode == 0)
                            {
                               // query runs first, so the success text replaces any message query
                               // set, such as the no-records text.
                               query();
                               this.EFMsgInfo = "新增成功！";
                            }
                            else 
                            {
                               if (eiInfo_out.sys_info.sqlcode == -1)
                               {
                                  this.EFMsgInfo = "新增失败！违反唯一性原则！";
                                  ef_args.buttonStatusHold = true;
                               }
                               else
                               {
                                  this.EFMsgInfo = "新增失败！";
                                  ef_args.buttonStatusHold = true;
                               } 
                               // The grid stays editable after a failure; the hold flag and
                               // AllowEditing are reset only after a successful insert.
                               return;							                               
                            }
		         ef_args.buttonStatusHold = false;
			   efGrid1.AllowEditing = false;
			}	
		}


		private void FormIQMF29_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = true;
		}

		private void FormIQMF29_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = false;
			query();
		}

		private void FormIQMF29_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo eiInfo_in = new EIInfo();
			EIInfo eiInfo_out;
			this.EFMsgInfo="";

    
			// At least one chosen row is needed; with none, no service call is made.
			if (efGrid1.EFChoiceCount==0)
			{
			  this.EFMsgInfo="操作前请先选择记录！"; 
			  ef_args.buttonStatusHold = true;						
			}	
			else
			{
                          eiInfo_in.SetBlockVal(efGrid1);
	                    eiInfo_out = EITuxedo.CallService("iqmf29_upd",eiInfo_in);
                            if (eiInfo_out.sys_info.sqlcode == 0)
                            {
				     this.EFMsgInfo="修改成功！"; 
                               query();
                            }
                            else
                            {
				     this.EFMsgInfo="修改失败！"; 
					this.EFMsgInfo = eiInfo_out.sys_info.msg;
					ef_args.buttonStatusHold = true;
					return;
                            }
		                efGrid1.AllowEditing = false;
			}//else
		}


		private void FormIQMF29_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = true;
 		}


		private void FormIQMF29_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = false;
			query();
                  // Set after query, so this text replaces whatever message query left.
                  this.EFMsgInfo=" 你取消了删除！";
		}

		private void FormIQMF29_EF_DO_F5(object sender, EF.EF_Args e)
		{

			EIInfo eiInfo_in,eiInfo_out;
 			this.EFMsgInfo="";
			if (efGrid1.EFChoiceCount==0)
			{
			  this.EFMsgInfo="操作前请先选择记录！"; 
			  ef_args.buttonStatusHold = true;						
			}	
			else
			{
			eiInfo_in = new EIInfo();
			eiInfo_in.SetBlockVal(efGrid1);
			eiInfo_out = EITuxedo.CallService("iqmf29_del",eiInfo_in);
			if (eiInfo_out.sys_info.sqlcode == 0)
			{
				     this.EFMsgInfo="删除成功！"; 
                               query();
			}
			else
			{
				     this.EFMsgInfo="删除失败！"; 
					this.EFMsgInfo = eiInfo_out.sys_info.msg;
			}		
			 efGrid1.AllowEditing = false;     
			}//else
		}

		private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Rules by state: 1 blocks all cells, 2 allows all, 3 allows every column except the
			// one tagged 2, and 4 allows only check_option.
			switch(ef_args.buttonNow)
			{
				case 1:
					e.Cancel = true; 
					break;
				case 2:
					e.Cancel = false; 
					break;
				case 3:
					// A column without UserData converts to 0 and stays editable here, while
					// item_code, tagged 2, is refused with a message.
					if(System.Convert.ToInt32(efGrid1.Cols[e.Col].UserData) !=2 )
   					{
						e.Cancel = false; 
					}
					else
					{
						e.Cancel = true; 
						this.EFMsgInfo="此列不允许修改!";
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
					// A state below 0 or above 11 is reset to 1; any other unlisted state only
					// cancels the edit.
					if ( ef_args.buttonNow < 0 || ef_args.buttonNow > 11) 
					 ef_args.buttonNow = 1;
					e.Cancel = true; 
					break;
			}
		}
		/// <summary>
		/// 资源清理
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF29));
		this.efGroupBox2 = new EF.EFGroupBox(this.components);
		this.efLabelText1 = new EF.EFLabelText();
		this.efGroupBox1 = new EF.EFGroupBox(this.components);
		this.efGrid1 = new EF.EFGrid(this.components);
		this.efGroupBox2.SuspendLayout();
		this.efGroupBox1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize) (this.efGrid1)).BeginInit();
		this.SuspendLayout();
		// 
		// efGroupBox2
		// 
		this.efGroupBox2.BackColor = System.Drawing.SystemColors.Control;
		this.efGroupBox2.Controls.Add(this.efLabelText1);
		this.efGroupBox2.Location = new System.Drawing.Point(28, 66);
		this.efGroupBox2.Name = "efGroupBox2";
		this.efGroupBox2.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
		this.efGroupBox2.Size = new System.Drawing.Size(964, 83);
		this.efGroupBox2.TabIndex = 11;
		this.efGroupBox2.Text = "查询条件区";
		// 
		// efLabelText1
		// 
		this.efLabelText1.BackColor = System.Drawing.Color.Transparent;
		this.efLabelText1.EFArrange = EF.ArrangeMode.Vertical;
		this.efLabelText1.EFCname = "铁水热装项目代码";
		this.efLabelText1.EFEname = null;
		this.efLabelText1.EFEnterText = "";
		this.efLabelText1.EFLeaveExpression = ".*";
		this.efLabelText1.EFLen = 32767;
		this.efLabelText1.EFType = EF.ValueType.String;
		this.efLabelText1.EFUpperCase = false;
		this.efLabelText1.Location = new System.Drawing.Point(18, 37);
		this.efLabelText1.Name = "efLabelText1";
		this.efLabelText1.Size = new System.Drawing.Size(219, 21);
		this.efLabelText1.TabIndex = 0;
		// 
		// efGroupBox1
		// 
		this.efGroupBox1.BackColor = System.Drawing.SystemColors.Control;
		this.efGroupBox1.Controls.Add(this.efGrid1);
		this.efGroupBox1.Location = new System.Drawing.Point(28, 150);
		this.efGroupBox1.Name = "efGroupBox1";
		this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
		this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
		this.efGroupBox1.TabIndex = 12;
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
		this.efGrid1.EFCols = 4;
		this.efGrid1.EFRows = 2;
		this.efGrid1.EFUserCols = 3;
		this.efGrid1.EFUserRows = 1;
		this.efGrid1.Location = new System.Drawing.Point(0, 25);
		this.efGrid1.Name = "efGrid1";
		this.efGrid1.Rows.Count = 2;
		this.efGrid1.Rows.DefaultSize = 18;
		this.efGrid1.ShowCursor = true;
		this.efGrid1.Size = new System.Drawing.Size(959, 443);
		this.efGrid1.TabIndex = 6;
		this.efGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_BeforeEdit);
		// 
		// FormIQMF29
		// 
		this.ClientSize = new System.Drawing.Size(1024, 768);
		this.Controls.Add(this.efGroupBox1);
		this.Controls.Add(this.efGroupBox2);
		this.Name = "FormIQMF29";
		this.Controls.SetChildIndex(this.efGroupBox2, 0);
		this.Controls.SetChildIndex(this.efGroupBox1, 0);
		this.efGroupBox2.ResumeLayout(false);
		this.efGroupBox1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize) (this.efGrid1)).EndInit();
		this.ResumeLayout(false);
		this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF29_EF_DO_F5);
		this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF29_EF_DO_F3);
		this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF29_EF_PRE_DO_F5);
		this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF29_EF_PRE_DO_F3);
		this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF29_EF_CANCEL_DO_F5);
		this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF29_EF_CANCEL_DO_F3);
		this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF29_EF_DO_F4);
		this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF29_EF_PRE_DO_F4);
		this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF29_EF_CANCEL_DO_F4);
		this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF29_EF_DO_F2);
	}
	#endregion
	}
}
