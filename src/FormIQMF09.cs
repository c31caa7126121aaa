/*
 * Provides a grid screen for querying, adding, editing and deleting rows keyed by a six-character
 * statistics month, through the remote services iqmf09_inq, iqmf09_ins, iqmf09_upd and iqmf09_del.
 * F2 reads the month from the text box and calls query, which fills the grid or clears it to the
 * header row. F3, F4 and F5 each run as pre, do and cancel handlers: pre prepares the grid, do
 * packs the grid into an EIInfo and calls the service, and cancel undoes the preparation. After a
 * successful do step, the grid is reloaded through query, using column 2 of the current row as the
 * month.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using EF;
using EI;
using C1.Win.C1FlexGrid;
using System.Data;
namespace IQ
{
	/// <summary>
	/// FormIQMF09类。
	/// </summary>
	public class FormIQMF09 : EF.EFForm
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private EF.EFLabelText efLabelText1;
		private EF.EFGroupBox efGroupBox2;
		private EF.EFGroupBox efGroupBox1;
		private EF.EFGrid efGrid1;

		public FormIQMF09()
		{			
			InitializeComponent();
			//初始化页面
			efGrid1.Rows.Count = 1;
			// Runs after InitializeComponent, so it replaces the designer's 32767 and limits input
			// to six characters, such as 200609.
			efLabelText1.EFLen = 6;
		}
		
		/*
		 * 查询信息处理
		 */ 			
		public void query(string queryString)
		{
			// The month goes into row 1 of a single column named stat_mon, which is the only
			// filter sent to the service.
			EIInfo eiInfo = new EIInfo();
			eiInfo.SetColName(1,"stat_mon");
			eiInfo.SetColVal(1,1,queryString);			
			EIInfo outInfo = EITuxedo.CallService("iqmf09_inq",eiInfo);
			//如果出错
			if ( outInfo.sys_info.sqlcode != 0 )
			{		
				EFMsgInfo = outInfo.sys_info.msg;			
				// On an error, the grid is cut back to its header row so rows from an earlier
				// query are not left showing.
				efGrid1.Rows.Count = 1;
				return;
			}
			//若未取到记录
			if( outInfo.blk_info[0].Row == 0 )
			{
				EFMsgInfo = "查询成功,没有查询到记录！";
				efGrid1.Rows.Count = 1;				
				return;
			}
			//将数据放入grid组件
			outInfo.GetBlockVal( efGrid1 );
		}
		
		////////////////////////////////////////////////
		//查询方法,综合查询条件得到相对应的组合查询语句
		private void FormIQMF09_EF_DO_F2(object sender, EF.EF_Args e)
		{
			//若无查询条件
			if(efLabelText1.EFEnterText.Trim().Length==0)
			{
				// Blank or whitespace-only input stops here, before any service call.
				MessageBox.Show("请输入查询条件!格式如 200609","提示信息");
				return;
			}

			//执行查询
			query(efLabelText1.EFEnterText.Trim());
		}
		
		//新增数据
		private void FormIQMF09_EF_PRE_DO_F3(object sender, EF.EF_Args e)
		{		
			//新增一行并选中
			efGrid1.Rows.Add();
			// EFUserRows is used as the index of the row just added, which is marked as chosen.
			efGrid1[efGrid1.EFUserRows,"check_option"]=true;
			string tempstr = DateTime.Now.Month.ToString(); 
			// Pads one-digit months, so month 3 becomes 03 and the default is six characters long,
			// as the F3 do handler requires.
			if(tempstr.Length==1)
			{
				tempstr ='0' + tempstr; 
			}
			efGrid1[efGrid1.EFUserRows,"stat_mon"]=DateTime.Now.Year.ToString()+tempstr;
			//管理当前grid中控件的可用性
			efGrid1.Enabled=true;
			efGrid1.Cols["stat_mon"].AllowEditing = true;
			efGrid1.Cols["dep_name"].AllowEditing = true;
		}

		private void FormIQMF09_EF_CANCEL_DO_F3(object sender, EF.EF_Args e)
		{
			// Removes the last row, which is the one the F3 pre handler appended.
			efGrid1.Rows.Remove( efGrid1.Rows.Count - 1);
			efGrid1.Enabled=true;
		}

		private void FormIQMF09_EF_DO_F3(object sender, EF.EF_Args e)
		{
			EIInfo eiInfo=new EIInfo();
			
			//若没有填写部门名称
			if(efGrid1.GetDataDisplay(efGrid1.EFUserRows,"dep_name").Trim().Length==0)
			{
				// Returns before any service call and sets buttonStatusHold.
				EFMsgInfo ="部门名称不能为空";
				ef_args.buttonStatusHold = true;
				return;
			}
			//得到grid组合中值
			eiInfo.SetBlockVal(efGrid1);
			
			//若输入的月份不是6位
			if(eiInfo.GetColVal(1,"stat_mon").ToString().Length!=6)
			{
				// Reads stat_mon from row 1 of the packed block, so the length check applies to
				// the first packed row.
				EFMsgInfo ="统计月份应为六位！";
				ef_args.buttonStatusHold = true;
				return;				
			}

			//调用tuxedo服务
			EIInfo outInfo = EITuxedo.CallService("iqmf09_ins",eiInfo);
			// A result of 0 reloads the grid, and -1 is reported as a uniqueness violation. Any
			// other code gets a generic failure message.
			switch(outInfo.sys_info.sqlcode)
			{
				case	0 :	//成功插入
					query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
					EFMsgInfo = "新增成功！";
					break;
				case   -1:	//插入失败
					EFMsgInfo = "新增失败！违反唯一性原则！";
					ef_args.buttonStatusHold = true;
					return;
				default:
					EFMsgInfo = "新增失败！";
					ef_args.buttonStatusHold = true;
					return;
			}

			// Reached only on the success branch, because both failure cases return.
			ef_args.buttonStatusHold = false;
			//管理当前grid中控件的可用性
			efGrid1.Enabled=true;
		}
		
		//修改数据
		private void FormIQMF09_EF_PRE_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.AllowEditing = true;
			// Locks stat_mon and dep_name and leaves every other column editable.
			for(int i=0;i<efGrid1.Cols.Count ;i++)
			{
				if(efGrid1.Cols[i].Name=="stat_mon" ||efGrid1.Cols[i].Name=="dep_name" )
				{
					efGrid1.Cols[i].AllowEditing = false;
				}
				else
				{
					efGrid1.Cols[i].AllowEditing = true;
				}
			}
			efGrid1.Enabled=true;
		}

		private void FormIQMF09_EF_CANCEL_DO_F4(object sender, EF.EF_Args e)
		{
			efGrid1.Enabled=true;
			// Reloading throws away any unsaved cell edits.
			query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
		}
		

		private void FormIQMF09_EF_DO_F4(object sender, EF.EF_Args e)
		{
			EIInfo eiInfo=new EIInfo();
			EFMsgInfo ="";
			//如果没有选中记录
			if(efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo ="操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}
			//得到grid组合中值
			eiInfo.SetBlockVal(efGrid1);
			//调用tuxedo服务
			EIInfo outInfo=EITuxedo.CallService("iqmf09_upd",eiInfo);
			
			if(outInfo.sys_info.sqlcode !=0)
			{
				EFMsgInfo ="修改失败！";
				// This overwrites the line above, so the service's own message is the one that
				// shows.
				EFMsgInfo =outInfo.sys_info.msg;
				ef_args.buttonStatusHold = true;
			}
			else
			{
				EFMsgInfo ="修改成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
			}
			// Runs after both success and failure, making every column editable again.
			for(int i=0;i<efGrid1.Cols.Count;i++)
				efGrid1.Cols[i].AllowEditing = true;
		}

		//删除数据

		private void FormIQMF09_EF_PRE_DO_F5(object sender, EF.EF_Args e)
		{
			efGrid1.Enabled=true;
			efGrid1.AllowEditing=true;
			
			for(int i=0;i<efGrid1.Cols.Count;i++)
			{
				// Only the column captioned 选择 stays editable, so the user can change row
				// selection but not values.
				if(efGrid1.Cols[i].Caption == "选择")
					efGrid1.Cols[i].AllowEditing = true;
				else
				efGrid1.Cols[i].AllowEditing = false;
			}
		}

		private void FormIQMF09_EF_CANCEL_DO_F5(object sender, EF.EF_Args e)
		{
			for(int i=0;i<efGrid1.Cols.Count;i++)
				efGrid1.Cols[i].AllowEditing = true;
			query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
			EFMsgInfo =" 你取消了删除！";
		}
		private void FormIQMF09_EF_DO_F5(object sender, EF.EF_Args e)
		{
			EFMsgInfo ="";
			//如果没有选中记录
			if(efGrid1.EFChoiceCount == 0)
			{
				EFMsgInfo ="操作前请先选择记录！";
				ef_args.buttonStatusHold = true;
				return;
			}

			//将数据表信息放入eiinfo
			EIInfo eiinfo = new EIInfo();
			//得到grid组合中值
			eiinfo.SetBlockVal(efGrid1);
			//调用tuxedo服务
			EIInfo outInfo = EITuxedo.CallService("iqmf09_del",eiinfo);
			//若删除成功
			if(outInfo.sys_info.sqlcode==0)
			{
				EFMsgInfo ="删除成功！";
				query(efGrid1.GetDataDisplay(efGrid1.Row, 2));
			}
			else
			{
				EFMsgInfo="删除失败！";
				// As in the F4 handler, the service message replaces the generic failure text.
				EFMsgInfo = outInfo.sys_info.msg;
			}
			for(int i=0;i<efGrid1.Cols.Count;i++)
				efGrid1.Cols[i].AllowEditing = true;
		}		
		
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQMF09));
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
			this.efLabelText1.EFCname = "统计月份";
			this.efLabelText1.EFEname = null;
			this.efLabelText1.EFEnterText = "";
			this.efLabelText1.EFLeaveExpression = ".*";
			this.efLabelText1.EFLen = 32767;
			this.efLabelText1.EFType = EF.ValueType.Char;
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
			this.efGroupBox1.Location = new System.Drawing.Point(27, 143);
			this.efGroupBox1.Name = "efGroupBox1";
			this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
			this.efGroupBox1.TabIndex = 11;
			this.efGroupBox1.Text = "多记录区\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000（单位：气体(m3)；水（吨）；电力（kw.h" +
				"））";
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
			// FormIQMF09
			// 
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.efGroupBox1);
			this.Controls.Add(this.efGroupBox2);
			this.Name = "FormIQMF09";
			this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF09_EF_DO_F5);
			this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF09_EF_DO_F3);
			this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF09_EF_PRE_DO_F5);
			this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF09_EF_PRE_DO_F3);
			this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF09_EF_CANCEL_DO_F5);
			this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF09_EF_CANCEL_DO_F3);
			this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF09_EF_DO_F4);
			this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF09_EF_PRE_DO_F4);
			this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF09_EF_CANCEL_DO_F4);
			this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF09_EF_DO_F2);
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
