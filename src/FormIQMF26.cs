/*
 * A Windows Forms screen for looking up, adding, editing and deleting records keyed by serial
 * number, through named remote services. query sends the serial-number filter to "iqmf26_inq" and
 * loads the returned block into efGrid1. On an error or an empty result it cuts the grid back to
 * one row instead. The F3, F4 and F5 buttons each have pre, do and cancel handlers: pre sets which
 * grid columns can be edited, and do sends the grid block to the ins, upd or del service,
 * re-querying on success. Cancel undoes the grid changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EF;
using EI;
using C1.Win.C1FlexGrid;

namespace IQ
{
	public class FormIQMF26 : EFForm
	{
		public FormIQMF26()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Keeps only the first grid row, dropping the designer's second row until a query
			// fills the grid.
			efGrid1.Rows.Count =1;
			// Caps the filter input at 6 characters, overriding the designer's 32767.
			efLabelText1.EFLen=6;			
		}

		public void query()
		{
			//初始化
			EIInfo inInfo=new EIInfo();
			inInfo.SetColName(1,"serial_no");
			inInfo.SetColVal(1,1,efLabelText1.EFEnterText);
			// The filter text goes in as row 1 of the serial_no column, unchecked, so an empty
			// entry is sent as is.
			EIInfo outInfo=EITuxedo.CallService("iqmf26_inq",inInfo);

			//显示出错信息
			if(outInfo.sys_info.sqlcode != 0)
			{			
				this.EFMsgInfo = outInfo.sys_info.msg;	
				// Cutting to one row clears an earlier result so old data is not left showing
				// after a failed query.
				efGrid1.Rows.Count=1;
				return;
			}
			else
			{
			//输出数据
			if(outInfo.blk_info[0].Row == 0)
			{
				this.EFMsgInfo = "查询成功,没有查询到记录！";
				efGrid1.Rows.Count = 1;
				return;
			}

			outInfo.GetBlockVal(efGrid1);

			}
		}

		private void FormIQMF26_EF_DO_F2(object sender, EF.EF_Args e)
		{
			this.query(); 
		}

		private void FormIQMF26_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{
			efGrid1.Rows.Add();		
			//将新加行默认为选择
			efGrid1[efGrid1.EFUserRows, "check_option"]=true;
			efGrid1.Enabled = true;
			// Unlocks serial_no so the key can be typed for the new record.
			efGrid1.Cols["serial_no"].AllowEditing = true;
		}

		private void FormIQMF26_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			//取消新增,删除新加行
			efGrid1.Rows.Remove(efGrid1.Rows.Count-1);
			efGrid1.Enabled = true;			
		}

		private void FormIQMF26_EF_DO_F3(object sender, EF.EF_Args e)
		{
			
			//将界面信息入库
			EIInfo outInfo;
			EIInfo inInfo = new EIInfo();
			//判断表中是否存在序列号
			if(efGrid1.GetDataDisplay(efGrid1.EFUserRows ,"serial_no").Trim().Length == 0)
			{
				this.EFMsgInfo="序列号不能为空";
				ef_args.buttonStatusHold = true;	
				return;
			}

			inInfo.SetBlockVal(efGrid1);
			outInfo = EITuxedo.CallService("iqmf26_ins",inInfo);
			//报错
			if(outInfo.sys_info.sqlcode != 0)
			{
				// A sqlcode of -1 is reported as a duplicate key; any other nonzero code gets the
				// generic failure text.
				if(outInfo.sys_info.sqlcode == -1)
				{
					this.EFMsgInfo="新增失败！违反唯一性原则！";				
				}
				else
				{
					this.EFMsgInfo="新增失败！";					
				}
				ef_args.buttonStatusHold = true;				
			}
			else
			{
				// Querying first lets the success text replace whatever message query set.
				query();
				this.EFMsgInfo="新增成功！";
				ef_args.buttonStatusHold = false;
				efGrid1.Enabled = true;
			}
			
		}

		private void FormIQMF26_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			//设定所有行可以编辑
			efGrid1.AllowEditing=true;

			//设定除列编号外的所有列为可编辑
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				// In edit mode only serial_no stays locked; every other column becomes editable.
				if(efGrid1.Cols[i].Name=="serial_no")
					efGrid1.Cols[i].AllowEditing = false;
				else
					efGrid1.Cols[i].AllowEditing = true;
			}
			
			efGrid1.Enabled=true;			
		}

		private void FormIQMF26_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			//设定不可编辑
			efGrid1.Enabled = false;
			query();
		}

		private void FormIQMF26_EF_DO_F4(object sender, EF.EF_Args e)
		{
			//修改
			//消息框初始化
			EIInfo inInfo=new EIInfo();
			this.EFMsgInfo="";
			if(efGrid1.EFChoiceCount == 0)
			{
				this.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
			inInfo.SetBlockVal(efGrid1);

			EIInfo outInfo = EITuxedo.CallService("iqmf26_upd",inInfo);

			if(outInfo.sys_info.sqlcode != 0)
			{
				this.EFMsgInfo = "修改失败！";
				// This overwrites the line above at once, so only the service's own message is
				// shown.
				this.EFMsgInfo = outInfo.sys_info.msg;				
				ef_args.buttonStatusHold = true;
			}
			else
			{
				this.EFMsgInfo="修改成功！";
				// Here the message is set before query, so an empty result replaces it with
				// query's message.
				query();
			}

			//解冻所有列
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				// Runs whether or not the update succeeded, re-opening serial_no as well.
				efGrid1.Cols[i].AllowEditing = true;		
			}
		}

		private void FormIQMF26_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			//设定可编辑列
			efGrid1.Enabled=true;
			efGrid1.AllowEditing=true;

			//设置除选择列外所有列不可编辑
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				// Matched by caption rather than name, so only the column titled 选择 stays editable
				// and rows can only be ticked.
				if(efGrid1.Cols[i].Caption=="选择")
					efGrid1.Cols[i].AllowEditing = true;
				else
					efGrid1.Cols[i].AllowEditing = false;		
			}

		
		}

		private void FormIQMF26_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				// Undoes the column lock set by the pre-F5 handler.
				efGrid1.Cols[i].AllowEditing = true;
			}
			this.EFMsgInfo=" 你取消了删除！";						
		}

		private void FormIQMF26_EF_DO_F5(object sender, EF.EF_Args e)
		{
			this.EFMsgInfo = "";
			if(efGrid1.EFChoiceCount == 0)
			{
				this.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
		
			EIInfo inInfo;
			EIInfo outInfo;
			inInfo = new EIInfo();
			inInfo.SetBlockVal(efGrid1);

			outInfo = EITuxedo.CallService("iqmf26_del",inInfo);
	
			if(outInfo.sys_info.sqlcode != 0)
			{
			
				this.EFMsgInfo = "删除失败！";		
				this.EFMsgInfo = outInfo.sys_info.msg;
			}
			else 
			{
				this.EFMsgInfo = "删除成功！";				
				query();
			}

			//解冻所有列
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				// Runs after both success and failure, undoing the pre-F5 lock.
				efGrid1.Cols[i].AllowEditing = true;		
			}

		}
		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// 设计器支持所需的方法
		/// 不要使用代码编辑器修改
		///</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF26));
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
			this.efLabelText1.EFArrange = EF.ArrangeMode.Vertical;
			this.efLabelText1.EFCname = "序列号";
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
			this.efGroupBox1.Location = new System.Drawing.Point(27, 144);
			this.efGroupBox1.Name = "efGroupBox1";
			this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
			this.efGroupBox1.TabIndex = 10;
			this.efGroupBox1.Text = "多记录区";
			// 
			// efGrid1
			// 
			this.efGrid1.ColumnInfo = ((string)(resources.GetObject("efGrid1.ColumnInfo")));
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
			// FormIQMF26
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox1);
			this.Controls.Add(this.efGroupBox2);
			this.Name = "FormIQMF26";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF26_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF26_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF26_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF26_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF26_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF26_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF26_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF26_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF26_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF26_EF_DO_F2);
			this.Controls.SetChildIndex(this.efGroupBox2, 0);
			this.Controls.SetChildIndex(this.efGroupBox1, 0);
			this.efGroupBox2.ResumeLayout(false);
			this.efGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGrid efGrid1;
		private System.ComponentModel.IContainer components = null;
	}
}
