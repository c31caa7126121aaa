using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using EF;
using EI;


namespace IQ
{
	/// <summary>
	/// Maintenance form for indicator records keyed by statistics date. Each F-key has a pre
	/// handler that prepares the grid, a do handler that calls the service, and a cancel handler
	/// that undoes the preparation.
	/// </summary>
	public class FormIQMF02 : EFForm
	{
		private  System.ComponentModel.IContainer components = null;
    private EFGrid efGrid1;
    private EF.EFGroupBox efGroupBox1;
    private EF.EFGroupBox efGroupBox2;
    private EFLabelText efLabelText1;
    private EF.EFComboBox efc_unit_code;
    private EFLabel efLabel1;
    private int rowsBeforeF6;  //F6 增加的行之前的行数，取消时删到这里

	  /// <summary>
	  /// Disposing the designer container also disposes the grid, group boxes and combo box created
	  /// with it.
	  /// </summary>
	  protected override void Dispose( bool disposing )
		{
      if( disposing && components != null )
      {
			 components.Dispose();
			 
      }
      base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IQ.FormIQMF02));
      this.efGrid1 = new EF.EFGrid(this.components);
      this.efGroupBox1 = new EF.EFGroupBox(this.components);
      this.efGroupBox2 = new EF.EFGroupBox(this.components);
      this.efLabelText1 = new EF.EFLabelText();
      this.efLabel1 = new EF.EFLabel();
      this.efc_unit_code = new EF.EFComboBox(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).BeginInit();
      this.efGroupBox1.SuspendLayout();
      this.efGroupBox2.SuspendLayout();
      this.SuspendLayout();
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
      this.efGrid1.EFCols = 10;
      this.efGrid1.EFRows = 2;
      this.efGrid1.EFUserCols = 9;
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
      // efGroupBox1
      // 
      this.efGroupBox1.BackColor = System.Drawing.SystemColors.Control;
      this.efGroupBox1.Controls.Add(this.efGrid1);
      this.efGroupBox1.Location = new System.Drawing.Point(28, 145);
      this.efGroupBox1.Name = "efGroupBox1";
      this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
      this.efGroupBox1.Size = new System.Drawing.Size(964, 468);
      this.efGroupBox1.TabIndex = 7;
      this.efGroupBox1.Text = "多记录区";
      // 
      // efGroupBox2
      // 
      this.efGroupBox2.BackColor = System.Drawing.SystemColors.Control;
      this.efGroupBox2.Controls.Add(this.efc_unit_code);
      this.efGroupBox2.Controls.Add(this.efLabel1);
      this.efGroupBox2.Controls.Add(this.efLabelText1);
      this.efGroupBox2.Location = new System.Drawing.Point(28, 56);
      this.efGroupBox2.Name = "efGroupBox2";
      this.efGroupBox2.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
      this.efGroupBox2.Size = new System.Drawing.Size(964, 83);
      this.efGroupBox2.TabIndex = 8;
      this.efGroupBox2.Text = "查询条件区";
      // 
      // efLabelText1
      // 
      this.efLabelText1.BackColor = System.Drawing.Color.Transparent;
      this.efLabelText1.EFArrange = EF.ArrangeMode.Vertical;
      this.efLabelText1.EFCname = "统计日期";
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
      // efLabel1
      // 
      this.efLabel1.AutoSize = true;
      this.efLabel1.BackColor = System.Drawing.Color.Transparent;
      this.efLabel1.Location = new System.Drawing.Point(272, 40);
      this.efLabel1.Name = "efLabel1";
      this.efLabel1.Size = new System.Drawing.Size(53, 12);
      this.efLabel1.TabIndex = 1;
      this.efLabel1.Text = "分厂代码";
      // 
      // efc_unit_code
      // 
      this.efc_unit_code.EFCname = "";
      this.efc_unit_code.EFDropDown = true;
      this.efc_unit_code.FormattingEnabled = true;
      this.efc_unit_code.Location = new System.Drawing.Point(331, 37);
      this.efc_unit_code.Name = "efc_unit_code";
      this.efc_unit_code.Size = new System.Drawing.Size(121, 20);
      this.efc_unit_code.TabIndex = 2;
      this.efc_unit_code.EFDropDownEvent += new EF.EFDropDownEventHandler(this.efc_unit_code_EFDropDownEvent);
      // 
      // FormIQMF02
      // 
      this.ClientSize = new System.Drawing.Size(1024, 768);
      this.Controls.Add(this.efGroupBox2);
      this.Controls.Add(this.efGroupBox1);
      this.Name = "FormIQMF02";
      this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_DO_F5);
      this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_DO_F3);
      this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_PRE_DO_F5);
      this.EF_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_DO_F6);
      this.EF_CANCEL_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_CANCEL_DO_F6);
      this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_PRE_DO_F3);
      this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_CANCEL_DO_F5);
      this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_CANCEL_DO_F3);
      this.EF_PRE_DO_F6 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_PRE_DO_F6);
      this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_DO_F4);
      this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_PRE_DO_F4);
      this.EF_DO_F8 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_DO_F8);
      this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_CANCEL_DO_F4);
      this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQMF02_EF_DO_F2);
      this.Controls.SetChildIndex(this.efGroupBox1, 0);
      this.Controls.SetChildIndex(this.efGroupBox2, 0);
      ((System.ComponentModel.ISupportInitialize)(this.efGrid1)).EndInit();
      this.efGroupBox1.ResumeLayout(false);
      this.efGroupBox2.ResumeLayout(false);
      this.efGroupBox2.PerformLayout();
      this.ResumeLayout(false);
    }
    #region 自动生成的代码

    public FormIQMF02()
      : base()
    {
      //
      // Windows 窗体设计器支持所必需的
      //
      this.InitializeComponent();
      // The designer leaves two rows. Keeping one leaves only the header row, so data rows start
      // at index 1 everywhere below.
      this.efGrid1.Rows.Count = 1;
      // Must run after InitializeComponent, because the column names come from the designer column
      // info.
      this.Init_EFGrid1_UserData();
      // Overrides the designer length of 32767, so the date condition holds at most the 8
      // characters of yyyyMMdd.
      this.efLabelText1.EFLen=8;
      // The ComboList value gives these cells a button, and that button raises
      // efGrid1_CellButtonClick for the code-table lookup.
      this.efGrid1.Cols["eco_indi_name"].ComboList = "|...";
      this.efGrid1.Cols["economic_indi"].ComboList = "|...";
      this.efGrid1.Cols["eco_indi_unit"].ComboList = "|...";
    }

		/// <summary>
		/// 设置窗体各列的读写规则
		/// </summary>
		private void Init_EFGrid1_UserData()
		{
      // UserData 2 locks a column in mode 3 of efGrid1_BeforeEdit. Columns with 1, or with no
      // UserData, stay editable there.
      this.efGrid1.Cols["check_option"].UserData = 1;
      this.efGrid1.Cols["stat_date"].UserData=2;
      this.efGrid1.Cols["eco_indi_name"].UserData=2;
      this.efGrid1.Cols["economic_indi"].UserData=2;
      this.efGrid1.Cols["eco_indi_unit"].UserData=2;
		}

    /// <summary>
    /// 获得当前系统年月日
    /// </summary>
    /// <returns>string</returns>
    public string getTime()
    {
      // Builds today's date as yyyyMMdd, with month and day padded to two digits. For example, 8
      // September 2006 gives "20060908".
      string month;
      string year = System.DateTime.Now.Year.ToString();
      month = System.DateTime.Now.Month.ToString();
      string day = System.DateTime.Now.Day.ToString();
      if(month.Length==1)
        month='0'+month;
      if(day.Length==1)
        day='0'+day;
      return year+month+day;

    }
    
    /// <summary>
    /// 自动查询显示
    /// </summary>
    /// <param name="queryString"></param>
    public void query(string queryString)
    {
      // The date string is the only condition sent. It goes into row 1 of column stat_date.
      EIInfo eiInfo1 = new EIInfo();
      eiInfo1.SetColName(1,"stat_date");
      eiInfo1.SetColVal(1,1,queryString);

      EIInfo eiInfo2 = EITuxedo.CallService("iqmf02_inq",eiInfo1);
      // On a service error or an empty result, the grid is cut back to its header row, so rows
      // from a previous query do not stay on screen.
      if(eiInfo2.sys_info.sqlcode!=0)
      {
        EFMsgInfo=eiInfo2.sys_info.msg;
        this.efGrid1.Rows.Count=1;
      }
      else if(eiInfo2.blk_info[0].Row==0)
      {
        EFMsgInfo="查询成功,没有查询到记录！";
        this.efGrid1.Rows.Count=1;
      }
      else 
        eiInfo2.GetBlockVal(this.efGrid1);  
    }

    #region FormIQMF02 事件处理

    /// <summary>
    /// F2 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_DO_F2(object sender, EF_Args e)
    {
      // A blank date is refused before any service call.
      if (this.efLabelText1.EFEnterText.Trim().Length == 0)
      {
        MessageBox.Show("请输入查询条件!格式如 20060908","提示信息");
        return;
      }
      query(this.efLabelText1.EFEnterText.Trim());
    }
    
    /// <summary>
    /// 前判断  F3 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_PRE_DO_F3(object sender, EF_Args e)
    {
      // The added row becomes the last user row, so EFUserRows is used as its index. The row is
      // marked chosen and dated today in the same form as getTime.
      this.efGrid1.Rows.Add();
      this.efGrid1[this.efGrid1.EFUserRows,"check_option"]=true;
      string month= System.DateTime.Now.Month.ToString();
      string day= System.DateTime.Now.Day.ToString();
      if(month.Length==1)month='0'+month;
      if(day.Length==1)day='0'+day;
      string year_time=System.DateTime.Now.Year.ToString()+month+day;
      this.efGrid1[this.efGrid1.EFUserRows,"stat_date"]=year_time; 
      this.efGrid1.AllowEditing=true;
    }
    
    /// <summary>
    /// F3 取消新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_CANCEL_DO_F3(object sender, EF_Args e)
    {
      // Removes the last row, which is the one PRE_DO_F3 added.
      this.efGrid1.Rows.Remove(this.efGrid1.Rows.Count-1);
      // Any open cell editor is closed and its text discarded before editing is switched off.
      if(this.efGrid1.Editor!=null)this.efGrid1.FinishEditing(true);
      ef_args.buttonStatusHold = false;
      this.efGrid1.AllowEditing=false;
    }

    /// <summary>
    /// F3 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_DO_F3(object sender, EF_Args e)
    {
      EIInfo eiInfo1 = new EIInfo();
      // The name is checked on the last user row, which is the one added by PRE_DO_F3.
      if(this.efGrid1.GetDataDisplay(this.efGrid1.EFUserRows,"eco_indi_name").Trim().Length==0)
      {
        EFMsgInfo="技术经济指标名称不能为空";
        ef_args.buttonStatusHold = true;
        return;
      }
      // The date is read from row 1 of the block built from the grid, and must be exactly 8
      // characters.
      eiInfo1.SetBlockVal(this.efGrid1);
      if(eiInfo1.GetColVal(1,"stat_date").ToString().Length!=8)
      {
        EFMsgInfo="统计日期应为8位！";
        ef_args.buttonStatusHold = true;
        return;
      }
      else
      {	
        EIInfo eiInfo2 =EITuxedo.CallService("iqmf02_ins",eiInfo1);
        // sqlcode -1 is reported as a uniqueness violation, and any other nonzero code as a plain
        // failure. Both keep buttonStatusHold set and return.
        if(eiInfo2.sys_info.sqlcode==0)
        {
          EFMsgInfo="新增成功！";
          // Reloads the grid, using the text in column 2 of the current row as the date condition.
          query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));	
        }
        else if(eiInfo2.sys_info.sqlcode==-1)
        {
          EFMsgInfo="新增失败！违反唯一性原则！";
          ef_args.buttonStatusHold = true;
          return;				
        }
        else
        {
          EFMsgInfo="新增失败！";
          ef_args.buttonStatusHold = true;
          return;
        }
        // Reached only on success, since both failure branches return.
        ef_args.buttonStatusHold = false;
        query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
        this.efGrid1.AllowEditing = false;
      }
    
    }
    /// <summary>
    ///  前置判断  F4 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_PRE_DO_F4(object sender, EF_Args e)
    {
      
      // Editing is switched on for the whole grid. efGrid1_BeforeEdit then decides cell by cell.
      this.efGrid1.AllowEditing=true;
    }

    /// <summary>
    /// 取消修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_CANCEL_DO_F4(object sender, EF_Args e)
    {
      if(this.efGrid1.Editor!=null)this.efGrid1.FinishEditing(true);
      // Reloading from the service throws away any unsaved changes in the grid.
      this.query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
      this.efGrid1.AllowEditing=false;
      ef_args.buttonStatusHold = false;
    }

    /// <summary>
    /// F4 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_DO_F4(object sender, EF_Args e)
    {
      
      EIInfo eiInfo1 = new EIInfo();
      EFMsgInfo="";
      if(this.efGrid1.EFChoiceCount==0)
      {
        EFMsgInfo="操作前请先选择记录！";
        ef_args.buttonStatusHold = true;
        return;
      }
      eiInfo1.SetBlockVal(this.efGrid1);
      // Every checked row must belong to the current month, so its stat_date must start with the
      // yyyyMM part of getTime. For example, on 20060908 the prefix is "200609". The first failing
      // row stops the update, and nothing is sent.
      for(int chk_row=1;chk_row<this.efGrid1.Rows.Count;chk_row++)
      {
        if(this.efGrid1[chk_row,"check_option"].Equals(true))
        {
          if(!this.efGrid1[chk_row,"stat_date"].ToString().StartsWith(getTime().Substring(0,6)))
          {
            MessageBox.Show("只能修改当月数据！");
            ef_args.buttonStatusHold = true;
            return;
          }
        }
      }
 
      EIInfo eiInfo2 =EITuxedo.CallService("iqmf02_upd",eiInfo1);
      if(eiInfo2.sys_info.sqlcode==0)
      {
        EFMsgInfo="修改成功！";
        query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
      }
      else
      {
        EFMsgInfo="修改失败！";
        // The service message replaces the generic failure text.
        EFMsgInfo=eiInfo2.sys_info.msg;
        ef_args.buttonStatusHold = true;
        return;
      }
      this.efGrid1.AllowEditing = false;
   }

    /// <summary>
    /// 前置判断 F5 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_PRE_DO_F5(object sender, EF_Args e)
    {
     this.efGrid1.AllowEditing=true;
    }

    /// <summary>
    /// F5 取消删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_CANCEL_DO_F5(object sender, EF_Args e)
    {
      if(this.efGrid1.Editor!=null)this.efGrid1.FinishEditing(true);
      ef_args.buttonStatusHold = false;
      this.efGrid1.AllowEditing=false;
     // The reload runs after editing is switched off, so checks made for the delete are discarded.
     this.query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
      EFMsgInfo=" 你取消了删除！";
    }

    /// <summary>
    /// F5 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_DO_F5(object sender, EF_Args e)
    {
      EFMsgInfo="";
      if(this.efGrid1.EFChoiceCount==0)
      {
        EFMsgInfo="操作前请先选择记录！";
        ef_args.buttonStatusHold = true;
        return;
      }
      else 
      {
        EIInfo eiInfo1 = new EIInfo();
        eiInfo1.SetBlockVal(this.efGrid1);
        EIInfo eiInfo2 =EITuxedo.CallService("iqmf02_del",eiInfo1);
        if(eiInfo2.sys_info.sqlcode==0)
        {
          EFMsgInfo="删除成功！";
          query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
        }
        else
        {
          // On failure the service message replaces the generic text. No hold is set, and editing
          // is switched off in either case.
          EFMsgInfo="删除失败！";
          EFMsgInfo=eiInfo2.sys_info.msg;
        }
        this.efGrid1.AllowEditing = false;
      }
    }

    /// <summary>
    /// 名称 统计指标 单位 下拉菜单
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void efGrid1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
    {
      // Any of the three lookup columns opens the same list and fills all three cells of the row
      // together.
      if(this.efGrid1.Cols[e.Col].Name == "eco_indi_name"||this.efGrid1.Cols[e.Col].Name == "economic_indi"||this.efGrid1.Cols[e.Col].Name == "eco_indi_unit")
      {
        EIInfo eiInfo1 = new EIInfo();
        eiInfo1.SetColName(1, "eco_indi_name");
        // A single space is sent as the name condition.
        eiInfo1.SetColVal(1,1," ");
        EIInfo eiInfo2 = EITuxedo.CallService("iqmf25_inq",eiInfo1);
        if(eiInfo2.sys_info.sqlcode!=0)
        {
          MessageBox.Show(eiInfo2.sys_info.msg.ToString(),"提示信息!");
          return;
        }
        else if(eiInfo2.blk_info[0].Row==0)
        {
          MessageBox.Show("代码表中还没有数据!请转到代码维护画面!","提示信息");
          return;
        }
        // The list shows result columns 5, 6 and 7. The name is then copied from column 6 by
        // index, while the other two values are read by column name.
        int choice = eiInfo2.GetDropDownChoice(EF.EFFunction.EFGetRectangle(efGrid1,e.Row,e.Col),
          15,eiInfo2.blk_info[0].colname[5],eiInfo2.blk_info[0].colname[6],eiInfo2.blk_info[0].colname[7]);
        // The row changes only when a choice index other than -1 comes back.
        if(choice!=-1)
        {
          this.efGrid1[e.Row,"eco_indi_name"]	  = eiInfo2.GetColVal(choice,eiInfo2.blk_info[0].colname[6]);
          this.efGrid1[e.Row,"economic_indi"]	  = eiInfo2.GetColVal(choice,"economic_indi");
          this.efGrid1[e.Row,"eco_indi_unit"]	  = eiInfo2.GetColVal(choice,"eco_indi_unit");
        }
      }
    }

    /// <summary>
    /// F8 代码维护
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_DO_F8(object sender, EF_Args e)
    {
      // Opens IQMF25, where the code table used by the lookups is maintained.
      EFCallForm("IQMF25");
      
    }

    #endregion





    /// <summary>
    /// 允许修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
    {
      // Decides per cell whether editing may start, based on the current mode in
      // ef_args.buttonNow.
      switch(ef_args.buttonNow)
			{
				case 1://查询
					e.Cancel = true;
					break;
				case 2://新增
					e.Cancel=false;
					break;
				case 3://第三个F键
					// Columns with UserData 2 are refused with a message. An unset UserData
					// converts to 0, so such a column stays editable.
					if(Convert.ToInt32(this.efGrid1.Cols[e.Col].UserData)!=2)
					{
						e.Cancel=false;
					}
					else
					{
						e.Cancel=true;
						EFMsgInfo="此列不允许修改";
					}
					break;
        case 4:   //删除
          if(this.efGrid1.Cols[e.Col].Name=="check_option")  
            e.Cancel=false;
          else 
            e.Cancel=true;
          break;
				case 5:
					e.Cancel=false;
					break;
        default:
          // A mode outside 0..11 is reset to 1. Every mode that reaches default leaves the cell
          // read-only.
          if (!(ef_args.buttonNow >= 0 && ef_args.buttonNow <= 11))
            ef_args.buttonNow = 1;
          e.Cancel = true;
          break;


			}
    }

    /// <summary>
    /// 前置判断 F6 生产
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_PRE_DO_F6(object sender, EF_Args e)
    {
      // Saved so that CANCEL_DO_F6 can restore the user row count.
      rowsBeforeF6=this.efGrid1.EFUserRows;
      EIInfo eiInfo1 = new EIInfo();
      eiInfo1.SetColName(1, "factory_code");
      // The code table is filtered by the factory code shown in the combo box.
      eiInfo1.SetColVal(1,"factory_code",this.efc_unit_code.Text.Trim());
      EIInfo eiInfo2=EITuxedo.CallService("iqmf25_inq",eiInfo1);
      if(eiInfo2.sys_info.sqlcode!=0)
      {
        EFMsgInfo=eiInfo2.sys_info.msg;
        ef_args.buttonStatusHold=true;
        return;
      }
      if(eiInfo2.blk_info[0].Row==0)
      {
        MessageBox.Show("代码表中还没有数据!","提示信息");
        ef_args.buttonStatusHold=true;
        return;
      }
      // Result rows are numbered from 1, so i runs from 1 to Row inclusive. One grid row is added
      // per code-table row.
      for(int i=1;i<eiInfo2.blk_info[0].Row+1;i++)
      {
        this.efGrid1.Rows.Add();
        this.efGrid1[this.efGrid1.EFUserRows,"check_option"]=true;
        // The date comes from the condition box, or is today's date when the box is blank.
        this.efGrid1[this.efGrid1.EFUserRows,"stat_date"]=this.efLabelText1.EFEnterText.Trim().Length==0?getTime():this.efLabelText1.EFEnterText.Trim();
        // Factory name and indicator name are joined with no separator.
        this.efGrid1[this.efGrid1.EFUserRows,"eco_indi_name"]=eiInfo2.GetColVal(i,"factory_name")+eiInfo2.GetColVal(i,"eco_indi_name");
        this.efGrid1[this.efGrid1.EFUserRows,"economic_indi"]=eiInfo2.GetColVal(i,"economic_indi");
        this.efGrid1[this.efGrid1.EFUserRows,"eco_indi_unit"]=eiInfo2.GetColVal(i,"eco_indi_unit");
   
      }
      this.efGrid1.Enabled=true;
      this.efGrid1.Cols["stat_date"].AllowEditing=true;
      this.efGrid1.Cols["eco_indi_name"].AllowEditing=true;

      this.efGrid1.AllowEditing=true;
    }

    /// <summary>
    /// F6 生产
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormIQMF02_EF_DO_F6(object sender, EF_Args e)
    {
      EIInfo eiInfo1 = new EIInfo();
      eiInfo1.SetBlockVal(this.efGrid1);
      // Only the last N user rows are checked, where N is the block row count. For example, 5
      // block rows with EFUserRows 12 checks rows 8 to 12.
      for(int i=this.efGrid1.EFUserRows-eiInfo1.blk_info[0].Row+1;i<=this.efGrid1.EFUserRows;i++)
      {
        if(this.efGrid1.GetDataDisplay(i,"eco_indi_name").Trim().Length==0)
        {
          EFMsgInfo="名称不能为空";
          ef_args.buttonStatusHold = true;
          return;
        }
        if(this.efGrid1.GetDataDisplay(i,"stat_date").Trim().Length!=8)
        {
          EFMsgInfo="统计日期应为八位！";
          ef_args.buttonStatusHold = true;
          return;
        }
      }
      EIInfo eiInfo2 =EITuxedo.CallService("iqmf02_ins",eiInfo1);
      if(eiInfo2.sys_info.sqlcode==0)
      {
        query(this.efGrid1.GetDataDisplay(this.efGrid1.Row,2));
        EFMsgInfo="新增成功！";	
      }
      else if(eiInfo2.sys_info.sqlcode==-1)
      {
        EFMsgInfo="新增失败！违反唯一性原则！";
        ef_args.buttonStatusHold = true;
        return;				
      }
      else
      {
        EFMsgInfo="新增失败！";
        ef_args.buttonStatusHold = true;
        return;
      }
      ef_args.buttonStatusHold = false;
      this.efGrid1.Enabled =true;
      this.efGrid1.AllowEditing = false;
    }

    private void FormIQMF02_EF_CANCEL_DO_F6(object sender, EF_Args e)
    {
      // Restores the count saved in PRE_DO_F6.
      this.efGrid1.EFUserRows = rowsBeforeF6;
      this.efGrid1.Enabled=true;
      this.efGrid1.AllowEditing=false;
    }



    private void efc_unit_code_EFDropDownEvent(object sender, System.EventArgs e)
    {
      // Each factory code appears once in the list, in code order.
      string sqlstr = "select distinct factory_code as 分厂代码, factory_name as 分厂名称 from tiqmf25 order by factory_code";
      Class1_sm.下拉列表(sqlstr,efc_unit_code);
      
    }
    


		#endregion
	}
}
