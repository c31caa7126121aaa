/*
 * A single form that queries, adds, edits and deletes grid rows through remote service calls made
 * with EITuxedo.CallService. query() sends the text box value as item_code and either fills the
 * grid from the first result block or cuts it back to one row. For F3, F4 and F5, the PRE handler
 * turns grid editing on. The DO handler packs the grid into an EIInfo and calls the service. The
 * CANCEL handler turns editing off and re-queries. efGrid1_BeforeEdit uses ef_args.buttonNow and
 * the column UserData markers to decide which cells can be edited.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IQ
{
	public class FormIQMF28 : EF.EFForm
	{
		private EF.EFGroupBox efGroupBox2;
		private EF.EFLabelText efLabelText1;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGrid efGrid1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormIQMF28()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The columns exist only after InitializeComponent runs. BeforeEdit reads UserData
			// value 2 during an add to block editing of item_code.
			Init_EFGrid1_UserData();			
			// Leaves just the first row, which drops the second row the designer created.
			efGrid1.Rows.Count = 1;
		}
		//初始化 EFGrid 此处不能处理 需要更新日期 时间的列
		private void Init_EFGrid1_UserData()
		{
			//是否允许输入的标志
			efGrid1.Cols["check_option"].UserData=(1);
			//不允许输入的列的 值 2
			efGrid1.Cols["item_code"].UserData=(2);	
		}
		//公共查询方法
		public void query()
		{   			
			//调用交易服务
			EI.EIInfo ei_info =new EI.EIInfo();
			// Column 1 of the request is named item_code and takes the text box value as typed,
			// empty included.
			ei_info.SetColName(1,"item_code");//输入变量
			ei_info.SetColVal(1,1,efLabelText1.EFEnterText);
			EI.EIInfo Rtn_Info=EI.EITuxedo.CallService("iqmf28_inq",ei_info); 
			if (Rtn_Info.sys_info.sqlcode!=0)//交易服务报错
			{
				this.EFMsgInfo=Rtn_Info.sys_info.msg;
				efGrid1.Rows.Count = 1;
			}
			else
			{
				// Block 0 holds the result set.
				if (Rtn_Info.blk_info[0].Row==0)//交易服务执行成功后查询结果集的行数为0
				{
					this.EFMsgInfo ="查询成功,没有查询到记录！";
					efGrid1.Rows.Count = 1;
				}
				else
				{	
					//从查询结果集中返回到EFGrid中
					Rtn_Info.GetBlockVal(efGrid1);  	
				}
			}  
		}
 
		/****EF_EVENT******************************************/
		//查询/刷新 按钮(F2)按下<执行按钮功能操作>
		private void FormIQMF28_EF_DO_F2(object sender, EF.EF_Args e)
		{		
			query();
		}
		//增加 按钮(F3)按下前<指标校验及预处理>
		private void FormIQMF28_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{			
			efGrid1.Rows.Add();
			// Sets check_option at row EFUserRows, the same row that DO_F3 later checks for an
			// item code.
			efGrid1[efGrid1.EFUserRows,"check_option"] = true;
			efGrid1.AllowEditing =true;			
		}
		//增加(F3)取消按钮按下(如需恢复等)<指标校验及预处理>
		private void FormIQMF28_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Removes the last row, which should be the one PRE_DO_F3 appended.
			efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);	//删除增加的行
			efGrid1.AllowEditing =false;
			query();//刷新EFGrid			
		}
		//增加(F3)按钮按下<执行按钮功能操作>
		private void FormIQMF28_EF_DO_F3(object sender, EF.EF_Args e)
		{
			//插入输入行  
			EI.EIInfo Input_Info=new  EI.EIInfo();	
			// The whole grid is packed before the item code is checked, so an empty code still
			// skips the service call.
			Input_Info.SetBlockVal(efGrid1);
				
			EI.EIInfo  Rtn_Info;//检查是否已存在该项目的代码
			//由此可见，EFGrid UserData只能输入用户输入数据的控件，不能放日期等，显示出来的值不一定是用户所输入的值，所以用GetDataDisplay取显示的值
			if (efGrid1.GetDataDisplay(efGrid1.EFUserRows,"item_code").Trim().Length==0)
			{
				this.EFMsgInfo ="项目代码不能为空!";	
				ef_args.buttonStatusHold=true;	//程序保持原样状态
			}
			else
			{
				Rtn_Info=EI.EITuxedo.CallService("iqmf28_ins",Input_Info);
				if (Rtn_Info.sys_info.sqlcode==0)//交易服务执行成功
				{
					query();
					this.EFMsgInfo = "新增成功！";
				}
				else
				{   
					// A sqlcode of -1 is reported as a uniqueness violation. Any other non-zero
					// code gets the general failure message.
					if (Rtn_Info.sys_info.sqlcode==-1)
					{
						this.EFMsgInfo = "新增失败！违反唯一性原则！";
						ef_args.buttonStatusHold=true;	//程序保持原样状态
						return;
					}
					else 
					{
						this.EFMsgInfo = "新增失败！";
						ef_args.buttonStatusHold=true;	//程序保持原样状态
						return;
					}
				}
				// Reached only after a successful insert, because both failure branches return
				// first.
				ef_args.buttonStatusHold=false;		//设置buttonStatusHold属性，程序恢复原样状态	
				efGrid1.AllowEditing =false;
			}
		} 
		//修改(F4)按钮按下前<指标校验及预处理>
		private void FormIQMF28_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing =true;			
		}
		//修改(F4)取消按钮按下(如需恢复等)<指标校验及预处理>
		private void FormIQMF28_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{ 	
			efGrid1.AllowEditing =false;
			query();			
		}
		//修改(F4)按钮按下<执行按钮功能操作>
		private void FormIQMF28_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EI.EIInfo Input_Info=new  EI.EIInfo();
			this.EFMsgInfo = "";
			// At least one row must be chosen before anything is sent to the service.
			if (efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold=true;	//程序保持原样状态
				return;
			}
			Input_Info.SetBlockVal(efGrid1);
			EI.EIInfo Rtn_Info=EI.EITuxedo.CallService("iqmf28_upd",Input_Info); 				
			if (Rtn_Info.sys_info.sqlcode==0)//交易服务执行成功
			{				
				this.EFMsgInfo ="修改成功！";
				query();				
			}
			else	
			{
				this.EFMsgInfo = "修改失败！";
				// Replaces the message set on the line before, so the service's own text is what
				// gets shown.
				this.EFMsgInfo =Rtn_Info.sys_info.msg;
				ef_args.buttonStatusHold = true;
				return;
			}
			efGrid1.AllowEditing =false;
		}
		//单独(或编辑)删除(F5)按钮按下前<指标校验及预处理>
		private void FormIQMF28_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing =true;			
		}
		//单独(或编辑)删除(F5)取消按钮按下(如需恢复等)<指标校验及预处理>
		private void FormIQMF28_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing =false;
			query();
			this.EFMsgInfo = " 你取消了删除！";
		}
		//单独(或编辑)删除(F5)按钮按下<执行按钮功能操作>
		private void FormIQMF28_EF_DO_F5(object sender, EF.EF_Args e)
		{
			this.EFMsgInfo = "";
			if (efGrid1.EFChoiceCount==0)
			{
				this.EFMsgInfo = "操作前请先选择记录！";
				ef_args.buttonStatusHold=true;	//程序保持原样状态
				return;
			}
			EI.EIInfo Input_Info=new  EI.EIInfo();
			Input_Info.SetBlockVal(efGrid1);					
			EI.EIInfo Rtn_Info=EI.EITuxedo.CallService("iqmf28_del",Input_Info); 				
			if (Rtn_Info.sys_info.sqlcode==0)//交易服务执行成功
			{
				this.EFMsgInfo ="删除成功！";
				query();
			}
			else
			{   
				this.EFMsgInfo ="删除失败！";
				this.EFMsgInfo =Rtn_Info.sys_info.msg;
			}
			// Unlike F4, editing is turned off here even when the delete fails.
			efGrid1.AllowEditing =false;				
		}
		
		private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			switch(ef_args.buttonNow)//根据不同的按钮来设置相应相应的可选择的列
			{
				case 1://查询
					e.Cancel = true;
					return;
				case 2://刷新
					e.Cancel = false;
					break;
				case 3://增加
					// Example: item_code has UserData 2, so its edit is cancelled. check_option
					// has UserData 1, so it is allowed. A column with no UserData converts to 0
					// and is also allowed.
					if(Convert.ToInt32(efGrid1.Cols[e.Col].UserData)==2)
					{
						e.Cancel = true;
						this.EFMsgInfo="此列不允许修改!";
					}
					else
						e.Cancel = false;
					break;
				case 4://修改
				// In modify mode only the check_option column can be edited.
				if (efGrid1.Cols[e.Col].Name=="check_option")
					e.Cancel = false;
				else 
					e.Cancel = true;
					break;
					
				default://不受控制的按钮
				// Only this reset depends on the range check. Every unlisted button value still
				// cancels the edit on the next line.
				if ((ef_args.buttonNow<0)||(ef_args.buttonNow>11))
					ef_args.buttonNow=1;
					e.Cancel = true;
					break;
			}		
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF28));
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
            this.efGroupBox2.Location = new System.Drawing.Point(28, 66);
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
            this.efLabelText1.EFCname = "发电项目代码";
            this.efLabelText1.EFEname = null;
            this.efLabelText1.EFEnterText = "";
            this.efLabelText1.EFLeaveExpression = ".*";
            this.efLabelText1.EFLen = 32767;
            this.efLabelText1.EFType = EF.ValueType.Char;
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
            this.efGroupBox1.Location = new System.Drawing.Point(27, 150);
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
            this.efGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_BeforeEdit);
            // 
            // FormIQMF28
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.efGroupBox1);
            this.Controls.Add(this.efGroupBox2);
            this.Name = "FormIQMF28";
            this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF28_EF_DO_F5);
            this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF28_EF_DO_F3);
            this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF28_EF_PRE_DO_F5);
            this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF28_EF_PRE_DO_F3);
            this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF28_EF_CANCEL_DO_F5);
            this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF28_EF_CANCEL_DO_F3);
            this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF28_EF_DO_F4);
            this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF28_EF_PRE_DO_F4);
            this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF28_EF_CANCEL_DO_F4);
            this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF28_EF_DO_F2);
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
