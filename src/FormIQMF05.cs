/*
 * A maintenance screen that lists, adds, edits and deletes items by code through remote EI
 * services. query() sends the code typed in the condition field to "iqmf05_inq" and fills efGrid1
 * from the returned block. The F3, F4 and F5 actions each have three handlers: PRE_DO prepares the
 * grid, DO sends the grid block to "iqmf05_ins", "iqmf05_upd" or "iqmf05_del", and CANCEL_DO
 * restores the grid. After a successful write, query() reloads the grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EF;

namespace IQ
{
	/// <summary>
	/// 电价统计项目维护
	/// </summary>
	public class FormIQMF05 : EF.EFForm
	{
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGrid efGrid1;
		private System.ComponentModel.IContainer components = null;

		public FormIQMF05()
		{
			InitializeComponent();
			
			// The designer sets two rows, so this trims the grid back to its first row only.
			efGrid1.Rows.Count = 1;
			// This runs after InitializeComponent, so it replaces the designer's length of 32767.
			efLabelText1.EFLen = 6;
		}

		public void query()
		{
			EI.EIInfo ei_info = new EI.EIInfo();
			ei_info.SetColName(1,"power_price_item_code");
			ei_info.SetColVal(1,1,efLabelText1.EFEnterText);

			EI.EIInfo eo_info = EI.EITuxedo.CallService("iqmf05_inq",ei_info);

			// A nonzero sqlcode means the call failed: the service's message is shown and the grid
			// is cleared.
			if(eo_info.sys_info.sqlcode != 0)
			{
				EFMsgInfo = eo_info.sys_info.msg;
				efGrid1.Rows.Count = 1;
				return;
			}

			// blk_info[0].Row is the number of records returned, so zero clears the grid and shows
			// a no-records message.
			if(eo_info.blk_info[0].Row == 0)
			{
				EFMsgInfo = "查询成功,没有查询到记录！";
				efGrid1.Rows.Count = 1;
				return;
			}

			eo_info.GetBlockVal(efGrid1);
		}

		private void FormIQMF05_EF_DO_F2(object sender, EF.EF_Args e)
		{
			query();
		}

		private void FormIQMF05_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			efGrid1.Rows.Add();
			efGrid1[efGrid1.EFUserRows,"check_option"] = true;
			efGrid1.Enabled = true;
			// The code column is editable only for a new row; the F4 preparation locks it again.
			efGrid1.Cols["power_price_item_code"].AllowEditing = true;
		}

		private void FormIQMF05_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// This drops the last row, which is the one PRE_DO_F3 appended.
			efGrid1.Rows.Remove(efGrid1.Rows.Count-1);
			efGrid1.Enabled = true;
		}

		private void FormIQMF05_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EI.EIInfo ei_info = new EI.EIInfo();

			// A code that is blank once trimmed is rejected before any service call.
			if(efGrid1.GetDataDisplay(efGrid1.EFUserRows,"power_price_item_code").Trim().Length == 0)
			{
				EFMsgInfo = "电价统计项目代码不能为空";
				ef_args.buttonStatusHold = true;
				return;
			}

			ei_info.SetBlockVal(efGrid1);

			EI.EIInfo eo_info = EI.EITuxedo.CallService("iqmf05_ins",ei_info);
			if(eo_info.sys_info.sqlcode == 0)
			{	
				// The success message is set after query(), so it replaces any message query()
				// set.
				query();
				EFMsgInfo = "新增成功！";
			}
			else
			{
				// A sqlcode of -1 is reported as a duplicate code.
				if(eo_info.sys_info.sqlcode == -1)
				{
					EFMsgInfo = "新增失败！违反唯一性原则！";
					ef_args.buttonStatusHold = true;
					return;
				}

				EFMsgInfo = "新增失败！";
				ef_args.buttonStatusHold = true;
				return;
			}

			ef_args.buttonStatusHold = false;			
			efGrid1.Enabled = true;
		}

		private void FormIQMF05_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = true;
			// While editing, every column except the code column is editable, so existing keys
			// cannot change.
			for(int i = 0;i < efGrid1.Cols.Count;i++)
			{
				if(efGrid1.Cols[i].Name == "power_price_item_code")
					efGrid1.Cols[i].AllowEditing = false;
				else
					efGrid1.Cols[i].AllowEditing = true;
			}
			efGrid1.Enabled = true;
		}

		private void FormIQMF05_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.Enabled = true;
			// Reloading discards any unsaved edits.
			query();
		}

		private void FormIQMF05_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EI.EIInfo ei_info = new EI.EIInfo();

			EFMsgInfo = "";
			if(efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
				return;
			}

			ei_info.SetBlockVal(efGrid1);
			EI.EIInfo eo_info = EI.EITuxedo.CallService("iqmf05_upd",ei_info);
			if(eo_info.sys_info.sqlcode == 0)
			{	
				// Here the message is set before query(), so an error or empty result from the
				// reload replaces it.
				EFMsgInfo = "修改成功！";
				query();
			}
			else
			{
				EFMsgInfo = "修改失败！";
				// This overwrites the line above, so the service's message is what is shown.
				EFMsgInfo = eo_info.sys_info.msg;
				ef_args.buttonStatusHold = true;
				return;
			}

			for(int i = 0;i < efGrid1.Cols.Count;i++)
			{
				efGrid1.Cols[i].AllowEditing = true;
			}
		}

		private void FormIQMF05_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			efGrid1.Enabled = true;
			efGrid1.AllowEditing = true;
			// During delete, only the column captioned "选择" stays editable, so rows can be chosen
			// but not changed.
			for(int i = 0;i < efGrid1.Cols.Count;i++)
			{
				if(efGrid1.Cols[i].Caption == "选择")
					efGrid1.Cols[i].AllowEditing = true;
				else
					efGrid1.Cols[i].AllowEditing = false;
			}
		}

		private void FormIQMF05_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			for(int i = 0;i < efGrid1.Cols.Count;i++)
			{
				efGrid1.Cols[i].AllowEditing = true;
			}
			EFMsgInfo = " 你取消了删除！";
		}

		private void FormIQMF05_EF_DO_F5(object sender, EF.EF_Args e)
		{
			EFMsgInfo = "";
			
			if(efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold=true;
				return;
			}

			EI.EIInfo ei_info = new EI.EIInfo();

			ei_info.SetBlockVal(efGrid1);
			EI.EIInfo eo_info = EI.EITuxedo.CallService("iqmf05_del",ei_info);
			if(eo_info.sys_info.sqlcode == 0)
			{	
				EFMsgInfo = "删除成功！";
				query();
			}
			else
			{
				// Unlike update, a failed delete does not set buttonStatusHold.
				EFMsgInfo = "删除失败！";
				EFMsgInfo = eo_info.sys_info.msg;
			}

			// Columns become editable again whether the delete succeeded or not.
			for(int i = 0;i < efGrid1.Cols.Count;i++)
			{
				efGrid1.Cols[i].AllowEditing = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF05));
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
			this.efGroupBox2.TabIndex = 10;
			this.efGroupBox2.Text = "查询条件区";
			// 
			// efLabelText1
			// 
			this.efLabelText1.BackColor = System.Drawing.Color.Transparent;
			this.efLabelText1.EFArrange = EF.ArrangeMode.Horizontal;
			this.efLabelText1.EFCname = "电价统计项目代码";
			this.efLabelText1.EFEname = null;
			this.efLabelText1.EFEnterText = "";
			this.efLabelText1.EFLeaveExpression = ".*";
			this.efLabelText1.EFLen = 32767;
			this.efLabelText1.EFType = EF.ValueType.String;
			this.efLabelText1.EFUpperCase = false;
			this.efLabelText1.Location = new System.Drawing.Point(18, 37);
			this.efLabelText1.Name = "efLabelText1";
			this.efLabelText1.Size = new System.Drawing.Size(187, 21);
			this.efLabelText1.TabIndex = 0;
			// 
			// efGroupBox1
			// 
			this.efGroupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.efGroupBox1.Controls.Add(this.efGrid1);
			this.efGroupBox1.Location = new System.Drawing.Point(28, 141);
			this.efGroupBox1.Name = "efGroupBox1";
			this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
			this.efGroupBox1.TabIndex = 11;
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
			// FormIQMF05
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox1);
			this.Controls.Add(this.efGroupBox2);
			this.Name = "FormIQMF05";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF05_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF05_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF05_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF05_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF05_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF05_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF05_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF05_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF05_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF05_EF_DO_F2);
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
