/*
 * A screen for looking up, adding, changing and deleting records keyed by trans_item_code, through
 * the remote services iqmf06_inq, iqmf06_ins, iqmf06_upd and iqmf06_del. The base form's button
 * bar raises PRE_DO, DO and CANCEL_DO events for F3 to F5. PRE handlers set which grid columns can
 * be edited, DO handlers send the grid block to a service, and CANCEL handlers undo the
 * preparation. Each successful write reruns query() so the grid shows the stored rows.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

using EF;
using EI;
using C1.Win.C1FlexGrid;
#endregion

namespace IQ
{
	public class FormIQMF06 : EFForm
	{
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		private System.ComponentModel.IContainer components = null;
		private EFGroupBox efGroupBox1;
		private EFGrid efGrid1;
		public FormIQMF06()
		{
			InitializeComponent();
			
			// Cuts the designer's two rows down to one, the same empty state that query()
			// restores.
			this.efGrid1.Rows.Count = 1;
            // Replaces the designer's length of 32767, so the search code accepts at most 6
            // characters.
            this.efLabelText1.EFLen = 6;
		}

		/// <summary>
		/// Sends the entered code as column 1, row 1 of the request. On a nonzero sqlcode or zero
		/// returned rows the grid goes back to one row, so old results are cleared. Otherwise
		/// GetBlockVal fills the grid.
		/// </summary>
		public void query()
		{
			EIInfo inInfo = new  EIInfo();
			inInfo.SetColName(1, "trans_item_code");
			inInfo.SetColVal(1,1, this.efLabelText1.EFEnterText);

			EIInfo outInfo = EITuxedo.CallService("iqmf06_inq", inInfo);
			if (outInfo.sys_info.sqlcode != 0)
			{
				base.EFMsgInfo = outInfo.sys_info.msg;
				this.efGrid1.Rows.Count = 1;
				return;

			}
			if (outInfo.blk_info[0].Row == 0)
			{
				base.EFMsgInfo = "查询成功,没有查询到记录！";
				this.efGrid1.Rows.Count = 1;
				return;	
			}
			outInfo.GetBlockVal(this.efGrid1);
			
		}

		private void FormIQMF06_EF_DO_F2(object sender, EF.EF_Args e)
		{
			query();
		}

		private void FormIQMF06_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			this.efGrid1.Rows.Add();
			// Ticks check_option on the row at EFUserRows, the row that F3's DO handler then
			// checks for a blank code.
			this.efGrid1[this.efGrid1.EFUserRows, "check_option"] = true;
			this.efGrid1.Enabled = true;
			// The key column is editable only while adding; F4's prepare step locks it again.
			this.efGrid1.Cols["trans_item_code"].AllowEditing = true;
			

		}

		private void FormIQMF06_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Removes the last row, which is the one F3's prepare step appended.
			this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count - 1);
			this.efGrid1.Enabled = true;

		}

		private void FormIQMF06_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EIInfo inInfo = new EIInfo();
			// A code that is blank after trimming stops the insert before any service call.
			if(this.efGrid1.GetDataDisplay(efGrid1.EFUserRows,"trans_item_code").Trim().Length==0)
				{
					base.EFMsgInfo = "物流统计项目代码不能为空";
					base.ef_args.buttonStatusHold=true;
					return;
				}


			inInfo.SetBlockVal(efGrid1);
			EIInfo outInfo = EITuxedo.CallService("iqmf06_ins", inInfo);
			
			if (outInfo.sys_info.sqlcode == 0)
			{
				query();
				base.EFMsgInfo = "新增成功！";
			}
			else if(outInfo.sys_info.sqlcode==-1)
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
			this.efGrid1.Enabled =true;

		}

		private void FormIQMF06_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.AllowEditing = true;
			for(int i=0; i<this.efGrid1.Cols.Count; i++)
			{
				// trans_item_code stays read-only during update, while every other column becomes
				// editable.
				if(this.efGrid1.Cols[i].Name=="trans_item_code")
					this.efGrid1.Cols[i].AllowEditing = false;
				else
					this.efGrid1.Cols[i].AllowEditing = true;
			}
			this.efGrid1.Enabled=true;


		}

		private void FormIQMF06_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			this.efGrid1.Enabled=true;
			query();

		}

		private void FormIQMF06_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo inInfo = new EIInfo();
			base.EFMsgInfo = "";
			
			// An EFChoiceCount of 0 means no rows are ticked, so nothing is sent.
			if (this.efGrid1.EFChoiceCount == 0)
			{
				base.EFMsgInfo = "操作前请先选择记录！";
				base.ef_args.buttonStatusHold = true;
				return;		
			}
			else 
			{
				inInfo.SetBlockVal(efGrid1);
						
				EIInfo outInfo = EITuxedo.CallService("iqmf06_upd", inInfo);
				
				if (outInfo.sys_info.sqlcode == 0)
				{					
					base.EFMsgInfo = "修改成功！";
					query();
				}
				else
				{
					base.EFMsgInfo = "修改失败！";
					// The service's message replaces the general text set on the line above.
					base.EFMsgInfo = outInfo.sys_info.msg;
					base.ef_args.buttonStatusHold = true;
					return;
				}		
			
				// Reached only after a successful update, because the failure path returns. It
				// reopens trans_item_code for editing.
				for(int i=0; i<this.efGrid1.Cols.Count; i++)
				{
					this.efGrid1.Cols[i].AllowEditing = true;
				}
			}
		}

		private void FormIQMF06_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			this.efGrid1.Enabled =true;
			this.efGrid1.AllowEditing = true;
			for(int i=0; i<this.efGrid1.Cols.Count; i++)
			{
				// Only the column captioned 选择 stays editable, so during delete the user can only
				// tick rows.
				if(this.efGrid1.Cols[i].Caption=="选择")
					this.efGrid1.Cols[i].AllowEditing = true;
				else
					this.efGrid1.Cols[i].AllowEditing = false;
			}
		}

		private void FormIQMF06_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			for(int i=0; i<this.efGrid1.Cols.Count; i++)
			{
				this.efGrid1.Cols[i].AllowEditing = true;
			}
			base.EFMsgInfo = " 你取消了删除！";

			

		}

		private void FormIQMF06_EF_DO_F5(object sender, EF.EF_Args e)
		{
			base.EFMsgInfo = "";
			if (this.efGrid1.EFChoiceCount == 0)
			{
				base.EFMsgInfo = "操作前请先选择记录！";
				base.ef_args.buttonStatusHold = true;
				return;		
			}
			else
			{
				EIInfo inInfo = new EIInfo();
				inInfo.SetBlockVal(this.efGrid1);
				EIInfo outInfo = EITuxedo.CallService("iqmf06_del", inInfo);
				if (outInfo.sys_info.sqlcode == 0)
				{					
					base.EFMsgInfo = "删除成功！";
					query();
				}
				else
				{
					base.EFMsgInfo = "删除失败！";
					// A failed delete does not set buttonStatusHold and still goes on to reopen
					// every column.
					base.EFMsgInfo = outInfo.sys_info.msg;
				}		
			
				for(int i=0; i<this.efGrid1.Cols.Count; i++)
				{
					this.efGrid1.Cols[i].AllowEditing = true;
				}
			}
		}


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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF06));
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
            this.efGroupBox2.TabIndex = 11;
            this.efGroupBox2.Text = "查询条件区";
            // 
            // efLabelText1
            // 
            this.efLabelText1.BackColor = System.Drawing.Color.Transparent;
            this.efLabelText1.EFArrange = EF.ArrangeMode.Horizontal;
            this.efLabelText1.EFCname = "坯材物流统计项目代码";
            this.efLabelText1.EFEname = null;
            this.efLabelText1.EFEnterText = "";
            this.efLabelText1.EFLeaveExpression = ".*";
            this.efLabelText1.EFLen = 32767;
            this.efLabelText1.EFType = EF.ValueType.String;
            this.efLabelText1.EFUpperCase = false;
            this.efLabelText1.Location = new System.Drawing.Point(18, 37);
            this.efLabelText1.Name = "efLabelText1";
            this.efLabelText1.Size = new System.Drawing.Size(239, 21);
            this.efLabelText1.TabIndex = 0;
            // 
            // efGroupBox1
            // 
            this.efGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.efGroupBox1.Controls.Add(this.efGrid1);
            this.efGroupBox1.Location = new System.Drawing.Point(28, 143);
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
            // 
            // FormIQMF06
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.efGroupBox1);
            this.Controls.Add(this.efGroupBox2);
            this.Name = "FormIQMF06";
            this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF06_EF_CANCEL_DO_F3);
            this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF06_EF_CANCEL_DO_F4);
            this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF06_EF_CANCEL_DO_F5);
            this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF06_EF_DO_F2);
            this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF06_EF_DO_F3);
            this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF06_EF_DO_F4);
            this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF06_EF_DO_F5);
            this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF06_EF_PRE_DO_F3);
            this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF06_EF_PRE_DO_F4);
            this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF06_EF_PRE_DO_F5);
            this.Controls.SetChildIndex(this.efGroupBox2, 0);
            this.Controls.SetChildIndex(this.efGroupBox1, 0);
            this.efGroupBox2.ResumeLayout(false);
            this.efGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
