/*
 * Windows Forms screen on the EF framework that lists, adds, edits and deletes department records,
 * each with a dept_l2_code and a dept_l2_name, held in one grid. The EF button bar raises a DO
 * event for F2 and PRE, DO and CANCEL events for F3 to F5. PRE handlers unlock grid editing. DO
 * handlers copy the grid into an EIInfo, call a Tuxedo service, and on success rerun query() to
 * reload the grid from the server. BeforeEdit decides cell by cell what may be typed, based on
 * ef_args.buttonNow and the column UserData tags set in the constructor. form_name, captured once
 * at construction, picks the iqfi08_* or iqfi09_* service family for every query, insert, update
 * and delete.
 */
namespace IQ
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.ComponentModel;

  using EF;
  using EI;

  /// <summary>
  ///  變動文件置入畫面。
  /// </summary>
  public class FormIQFI08 : EFForm
  {
    //---------------------------------------------------
    //   定義變數

    private IContainer components = null;

    //---------------------------------------------------
    //   server端服務名稱
    //---------------------------------------------------
    private string service_name = "";
    /// <summary>
    /// Filled once in the constructor. "IQFI05" routes every call to the iqfi08_* services, and any
    /// other value, including empty, routes to iqfi09_*.
    /// </summary>
    private string form_name = "";

    //============================================
    //   constructor
    //============================================
    /// <summary>
    /// FormIQFI08
    /// </summary>
    public FormIQFI08()
    {
      // Must run first, because it creates efGrid1 and efLabelText1, which the following lines
      // dereference.
      InitializeComponent();
      //---------------------------------------------------
      //   EFGrid 必須在 CONSTUCTOR 初始化之 :UserData
      //---------------------------------------------------
      Init_EFGrid1_UserData();
      // Cuts the designer's two rows down to one, the same state query() uses for "no records", so
      // the screen opens with no data rows.
      efGrid1.Rows.Count = 1;
      // Overrides the designer's EFLen of 32767, limiting the department code query input to 6
      // characters.
      efLabelText1.EFLen = 6;
      // Read only here, so the service family stays fixed for the form's lifetime even if EF_Args
      // later points at another form.
      form_name = EF_Args.formENameNow;
    }

    //============================================
    //   method define
    //============================================
    /// <summary>
    /// Init_EFGrid1_UserData
    /// </summary>
    private void Init_EFGrid1_UserData()
    {
      //   表格之第一個欄位為CheckBox欄位

      efGrid1.Cols["check_option"].UserData = 1;
      
      //   假設第二個欄位為業務相關帳號欄位
      
      efGrid1.Cols["dept_l2_code"].UserData = 2;

    }

    /// <summary>
    /// 按下 F5 查詢時，根據畫面上的資訊，作後台 SERVICE 的呼叫。
    /// </summary>
    public void query()
    {
      //===================================================
      //   依各公司自訂之 SERVICE 之 INPUT Message 格式，作 EICOLLECTION 之資料
      //===================================================
      EIInfo inInfo = new EIInfo();

      // The query message has a single column, dept_l2_code, in row 1, taken from the text box as
      // typed. An empty box is sent unchanged.
      inInfo.SetColName(1, "dept_l2_code");
      inInfo.SetColVal(1, 1, this.efLabelText1.EFEnterText);

      EIInfo outInfo;

      // Same routing as in the insert, update and delete handlers: "IQFI05" gives iqfi08_inq,
      // anything else gives iqfi09_inq.
      if (form_name == "IQFI05")
        outInfo = EITuxedo.CallService("iqfi08_inq", inInfo);
      else
        outInfo = EITuxedo.CallService("iqfi09_inq", inInfo);


      //===================================================
      //   依各公司自訂之 SERVICE 之 OUTPUT Message 格式，作程式控制
      //   通常有三種情形 (1)程式中斷 (2)有錯誤訊息 (3)查詢完成
      //===================================================

      if (outInfo.sys_info.sqlcode != 0)
      {
        // A nonzero sqlcode shows the server's message and empties the grid, so stale rows are not
        // left beside an error.
        this.EFMsgInfo = outInfo.sys_info.msg;
        efGrid1.Rows.Count = 1;
      }
      else if (outInfo.blk_info[0].Row == 0)
      {
        // Row == 0 on the first returned block means the call succeeded but matched nothing. The
        // grid is still cleared.
        this.EFMsgInfo = "查詢成功,没有查询到记录！";
        efGrid1.Rows.Count = 1;
      }
      else
        //---------------------------------------------------
        //   將傳回之 EICollection 的記錄經過處理將資料放入表格中
        //---------------------------------------------------
        outInfo.GetBlockVal(efGrid1);
        
    }

    //---------------------------------------------------
    //   主選單 執行 "Query" 。
    //       引數
    //           "sender" 為觸發此專案 FUNCTION 的物件。
    //           "ef_args" 為 EF 架構套裝程式的內定引數。
    //---------------------------------------------------
    private void FormIQFI08_EF_DO_F2(object sender, EF_Args e)
    {
      // F2 does nothing beyond query(), so editing state is left as it was.
      query();
    }

    //---------------------------------------------------
    //   主選單 執行 F3 Add 之 前置事件 。
    //       引數
    //           "sender" 為觸發此專案 FUNCTION 的物件。
    //           "ef_args" 為 EF 架構套裝程式的內定引數。
    //---------------------------------------------------
    private void FormIQFI08_EF_PRE_DO_F3(object sender, EF_Args e)
    {
      //--------------------------------
      //--   打開新增一筆的功能
      //--------------------------------
      efGrid1.Rows.Add();
      // Ticks check_option on the row indexed by EFUserRows. DO_F3 validates dept_l2_name at that
      // same index, so both treat EFUserRows as the appended row.
      efGrid1[efGrid1.EFUserRows, "check_option"] = true;
      // With buttonNow at 2 (add), BeforeEdit allows every cell, including the key column.
      efGrid1.AllowEditing = true; //開放edit

    }

    //---------------------------------------------------
    //   主選單 執行 F3 Add 之 取消事件 。
    //       引數
    //           "sender" 為觸發此專案 FUNCTION 的物件。
    //           "ef_args" 為 EF 架構套裝程式的內定引數。
    //---------------------------------------------------
    private void FormIQFI08_EF_CANCEL_DO_F3(object sender, EF_Args e)
    {
      //--------------------------------
      //--   移掉新增的紀錄
      //--------------------------------
      efGrid1.Rows.Remove(efGrid1.Rows.Count - 1);
      // Removes the last row, Rows.Count - 1, which is the row PRE_DO_F3 appended, then locks the
      // grid again.
      efGrid1.AllowEditing = false; //不開放edit
    }

    //---------------------------------------------------
    //   主選單 執行 F3 Add 的功能。
    //       引數
    //           "sender" 為觸發此專案 FUNCTION 的物件。
    //           "ef_args" 為 EF 架構套裝程式的內定引數。
    //---------------------------------------------------
    private void FormIQFI08_EF_DO_F3(object sender, EF_Args e)
    {
      // The grid is copied into inInfo before the name check. A failed check returns before any
      // service call, so the copy is discarded.
      EIInfo inInfo = new EIInfo();

      //===================================================
      //   依各公司自訂之 SERVICE 之 INPUT Message 格式，作 EICOLLECTION 之資料
      //===================================================
      inInfo.SetBlockVal(efGrid1);

      EIInfo outInfo;
          
      // Trim() means a name of only spaces counts as empty, e.g. "  " has length 0 after trimming.
      if (efGrid1.GetDataDisplay(efGrid1.EFUserRows, "dept_l2_name").Trim().Length == 0)
      {
        this.EFMsgInfo = "部门名称不能为空";
        // buttonStatusHold marks the add as interrupted, so the grid stays editable for
        // correction.
        ef_args.buttonStatusHold = true;
        return;
      }

      // Insert goes to iqfi08_ins or iqfi09_ins under the same form_name rule.
      if (form_name == "IQFI05")
        outInfo = EITuxedo.CallService("iqfi08_ins", inInfo);
      else
        outInfo = EITuxedo.CallService("iqfi09_ins", inInfo);

      //===================================================
      //   依 SERVICE 傳回之 SQLCODE 值設定 EFMsgInfo 之資料
      //===================================================

      if (outInfo.sys_info.sqlcode == 0)
      {
        // query() runs before the success text because query() may itself write EFMsgInfo. Setting
        // the message afterwards guarantees the user sees the success text.
        query();
        this.EFMsgInfo = "新增成功！";
      }
      else if (outInfo.sys_info.sqlcode == -1)
      {
        // sqlcode -1 alone is reported as a duplicate department code. Other nonzero codes fall to
        // the generic failure branch.
        this.EFMsgInfo = "新增失败！违反唯一性原则！已存在相同的部门名称代码！";
        ef_args.buttonStatusHold = true;
        return;
      }
      else
      {
        this.EFMsgInfo = "新增失败！";
        ef_args.buttonStatusHold = true;
        return;
      }

      //===================================================
      //   依需求設定是否需將 buttonStatusHold 設定為 FALSE,讓查詢功能可以正常執行。(原系統參數值內定為 TRUE)
      //===================================================
      ef_args.buttonStatusHold = false;
      // Editing is locked only on the success path. Each failure branch returned earlier with the
      // hold set.
      efGrid1.AllowEditing = false;

    }

    //---------------------------------------------------
    //   主選單 執行 F4 Edit 之 前置事件 。
    //       引數
    //           "sender" 為觸發此專案 FUNCTION 的物件。
    //           "ef_args" 為 EF 架構套裝程式的內定引數。
    //---------------------------------------------------
    private void FormIQFI08_EF_PRE_DO_F4(object sender, EF_Args e)
    {
      // In edit mode (buttonNow 3), BeforeEdit still blocks the column tagged UserData 2,
      // dept_l2_code.
      efGrid1.AllowEditing = true;
    }

    //---------------------------------------------------
    //   主選單 執行 F4 Edit 之 取消事件 。
    //       引數
    //           "sender" 為觸發此專案 FUNCTION 的物件。
    //           "ef_args" 為 EF 架構套裝程式的內定引數。
    //---------------------------------------------------
    private void FormIQFI08_EF_CANCEL_DO_F4(object sender, EF_Args e)
    {
      efGrid1.AllowEditing = false;
      // Reloading from the server discards any unsaved cell changes left in the grid.
      query();  //重選刷新畫面
    }

    //---------------------------------------------------
    //   主選單 執行 F4 Edit 的功能。
    //       引數
    //           "sender" 為觸發此專案 FUNCTION 的物件。
    //           "ef_args" 為 EF 架構套裝程式的內定引數。
    //---------------------------------------------------
    private void FormIQFI08_EF_DO_F4(object sender, EF_Args e)
    {
      // Built before the check-box test, but only filled and sent if at least one row is ticked.
      EIInfo inInfo = new EIInfo();

      //===================================================
      //   依需求設定 this.EFMsgInfo 為某些狀態下之提示訊息。
      //===================================================

      this.EFMsgInfo = "";


      //--------------------------------
      //--   檢查 FLAG 欄位是否沒有勾選
      //--------------------------------
      if (efGrid1.EFChoiceCount == 0)
      {
        //===================================================
        //   依需求設定 this.EFMsgInfo 為某些狀態下之提示訊息。
        //===================================================

        this.EFMsgInfo = "操作前请先选择记录！";

        //===================================================
        //   依需求設定是否需將 buttonStatusHold 設定為 TRUE,讓查詢功能可以正常執行。(原系統參數值內定為 FALSE)
        //   表示 EDIT 動作中斷
        //===================================================
        ef_args.buttonStatusHold = true;
        // No service call is made when EFChoiceCount is 0.
        return;
      }

      //===================================================
      //   依各公司自訂之 SERVICE 之 INPUT Message 格式，作 EICOLLECTION 之資料
      //===================================================
      inInfo.SetBlockVal(efGrid1);

      EIInfo outInfo;

      // Update goes to iqfi08_upd or iqfi09_upd.
      if (form_name == "IQFI05")
        outInfo = EITuxedo.CallService("iqfi08_upd", inInfo);
      else
        outInfo = EITuxedo.CallService("iqfi09_upd", inInfo);

      //===================================================
      //   依 SERVICE 傳回之 SQLCODE 值設定 EFMsgInfo 之資料
      //===================================================

      if (outInfo.sys_info.sqlcode == 0)
      {
        // The message is set before query(), so an error or empty result from the reload replaces
        // "修改成功！".
        this.EFMsgInfo = "修改成功！";
        query();   //因為PK有改變，所以重新查詢
      }

      else
      {
        this.EFMsgInfo = "修改失败！";
        this.EFMsgInfo = outInfo.sys_info.msg;
        // The hold keeps the edit open after a failed update, and editing stays enabled because
        // the return skips the lock below.
        ef_args.buttonStatusHold = true;
        return;
      }

      // Reached only after a successful update.
      efGrid1.AllowEditing = false;

    }

    //---------------------------------------------------
    //   主選單 執行 F5 Delete 之 前置事件 。
    //       引數
    //           "sender" 為觸發此專案 FUNCTION 的物件。
    //           "ef_args" 為 EF 架構套裝程式的內定引數。
    //---------------------------------------------------
    private void FormIQFI08_EF_PRE_DO_F5(object sender, EF_Args e)
    {
      //--------------------------------
      //--   開放勾選要刪除的紀錄
      //--------------------------------
      efGrid1.AllowEditing = true;
    }

    //---------------------------------------------------
    //   主選單 執行 F5 Delete 之 取消事件 。
    //       引數
    //           "sender" 為觸發此專案 FUNCTION 的物件。
    //           "ef_args" 為 EF 架構套裝程式的內定引數。
    //---------------------------------------------------
    private void FormIQFI08_EF_CANCEL_DO_F5(object sender, EF_Args e)
    {
      //--------------------------------
      //--   不刪除
      //--------------------------------
      efGrid1.AllowEditing = false;

      // query() runs before the cancel text so its own messages cannot replace it.
      query();  //重新刷新畫面
      this.EFMsgInfo = " 你取消了删除！";

    }

    //---------------------------------------------------
    //   主選單 執行 F5 Delete 的功能。
    //       引數
    //           "sender" 為觸發此專案 FUNCTION 的物件。
    //           "ef_args" 為 EF 架構套裝程式的內定引數。
    //---------------------------------------------------
    private void FormIQFI08_EF_DO_F5(object sender, EF_Args e)
    {
      //===================================================
      //   依需求設定 this.EFMsgInfo 為某些狀態下之提示訊息。
      //===================================================
      this.EFMsgInfo = "";

      //--------------------------------
      //--   檢查 FLAG 欄位是否沒有勾選
      //--------------------------------
      if (efGrid1.EFChoiceCount == 0)
      {
        // Deletion needs at least one ticked row. Otherwise it stops before building any message.
        this.EFMsgInfo = "操作前请先选择记录！";

        //===================================================
        //   依需求設定是否需將 buttonStatusHold 設定為 TRUE,讓查詢功能可以正常執行。(原系統參數值內定為 FALSE)
        //   表示 DELETE 動作中斷
        //===================================================
        ef_args.buttonStatusHold = true;
        // Returning here leaves the grid editable so the user can tick rows and retry.
        return;
      }

      EIInfo inInfo;

      //===================================================
      //   依各公司自訂之 SERVICE 之 INPUT Message 格式，作 EICOLLECTION 之資料
      //===================================================
      inInfo = new EIInfo();
      // The whole grid block is sent, not just the ticked rows. The check above only ensures some
      // row is ticked.
      inInfo.SetBlockVal(efGrid1);

      EIInfo outInfo;

      // Delete goes to iqfi08_del or iqfi09_del.
      if (form_name == "IQFI05")
        outInfo = EITuxedo.CallService("iqfi08_del", inInfo);
      else
        outInfo = EITuxedo.CallService("iqfi09_del", inInfo);

      //===================================================
      //   依 SERVICE 傳回之 SQLCODE 值設定 EFMsgInfo 之資料
      //===================================================
      if (outInfo.sys_info.sqlcode == 0)
      {
        this.EFMsgInfo = "删除成功！";
        // If the last record was deleted, query() finds no rows and its "no records" message
        // replaces "删除成功！".
        query();   //因為PK有改變，所以重新查詢

      }
      else
      {
        this.EFMsgInfo = "删除失败！";
        this.EFMsgInfo = outInfo.sys_info.msg;
      }

      // Runs on both success and failure, so the grid is read-only after every delete attempt.
      efGrid1.AllowEditing = false;
    }


    //---------------------------------------------------
    //   主選單 Grid 之 BeforeEdit 事件。
    //       引數
    //           "sender" 為觸發此專案 FUNCTION 的物件。
    //           "ef_args" 為 EF 架構套裝程式的內定引數。
    //---------------------------------------------------
    private void efGrid1_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
    {
      // buttonNow identifies the active mode: 1 query, 2 add, 3 edit, 4 delete. Any other value is
      // handled by the default branch.
      switch (ef_args.buttonNow)
      {
        //---------------------------------------------------
        //--   若為查詢狀態功能
        //---------------------------------------------------
        case 1: //Inquery
          // In query mode every cell is read-only, check boxes included.
          e.Cancel = true;    //不可更動資料
          break;

        //---------------------------------------------------
        //--   若為增加狀態功能
        //---------------------------------------------------
        case 2: //DO F3 ADD
          e.Cancel = false;
          break;


        //---------------------------------------------------
        //--   若為修改狀態功能
        //---------------------------------------------------
        case 3: //DO F4 EDIT
          
          //若為PK則不允許修改
          if (System.Convert.ToInt32(efGrid1.Cols[e.Col].UserData) == 2)
          {
            // UserData 2 is set only on dept_l2_code in the constructor. Untagged columns have
            // null UserData, which Convert.ToInt32 turns into 0, so those columns stay editable.
            e.Cancel = true;    //不可更動資料
            this.EFMsgInfo = "此列不允许修改!";
          }
          else
            e.Cancel = false;

          break;

        //---------------------------------------------------
        //--   若為刪除狀態功能
        //---------------------------------------------------  
        case 4: //DO F5 DELETE
          
          //若為CHECKBOX則可去點選
          if (efGrid1.Cols[e.Col].Name == "check_option")
            e.Cancel = false;
          else
            e.Cancel = true;

          // In delete mode only the check box can change. All data cells are frozen.
          break;

        default:
          // Values below 0 or above 11 are reset to 1. Values 0 and 5 to 11 are left unchanged,
          // but the cell is still locked below.
          if (ef_args.buttonNow < 0 || ef_args.buttonNow > 11)
            ef_args.buttonNow = 1;
          e.Cancel = true;    //不可更動資料
          break;
      }
    }

    /// <summary>
    /// 按部門欄位按鈕時的邏輯
    /// </summary>
    /// <param name="sender">執行 方法 的物件</param>
    /// <param name="e">按鈕的參數</param>
    private void efGrid1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
    {
      // Either the name or the code cell's button opens the same lookup, and both cells are filled
      // from the chosen row.
      if (efGrid1.Cols[e.Col].Name == "dept_l2_name" || efGrid1.Cols[e.Col].Name == "dept_l2_code")
      {
        EIInfo inInfo;
        inInfo = new EIInfo();

        //===================================================
        //   依各公司自訂之 SERVICE 之 INPUT Message 格式，作 EICOLLECTION 之資料
        //===================================================
        inInfo.SetColName(1, "dept_l2_name");
        // The filter value is a single space rather than the cell's text, so the lookup list does
        // not depend on what was typed.
        inInfo.SetColVal(1, 1, " ");
        EIInfo outInfo = EITuxedo.CallService("acaami_inq", inInfo);
        // A negative flag means the lookup failed. The message box shows the server text and the
        // grid is left unchanged.
        if (outInfo.sys_info.flag < 0)
        {
          //   顯示 ERRORS 或 MESSAGE
          MessageBox.Show(outInfo.sys_info.msg.ToString(), "查询出错!");
        }
        else
        {
          // Opens a drop-down list of the returned rows, positioned over the clicked cell's
          // rectangle, and returns the chosen row index or -1 when nothing is picked.
          int ChoiceRow = outInfo.GetDropDownChoice(EFFunction.EFGetRectangle(efGrid1, e.Row,
      e.Col), 15, "dept_l2_name", "dept_l2_code"); // 呼叫 ArgSelForm 畫面
          // 若回傳結果不為 -1 表示有選擇功能
          if (ChoiceRow != -1)
          {
            // Name and code are written together from the same returned row so the pair stays
            // consistent.
            efGrid1[e.Row, "dept_l2_name"] = outInfo.GetColVal(ChoiceRow, "dept_l2_name");
            efGrid1[e.Row, "dept_l2_code"] = outInfo.GetColVal(ChoiceRow, "dept_l2_code");
          }
        }
      }
    }


//===================================================
//          程式自動建構的部分
//===================================================
#region ---- Windows Form Designer generated code ----

    //---------------------------------------------------
    //		必須的設計工具變數
    //---------------------------------------------------
    private EF.EFGroupBox efGroupBox2;
    private EF.EFLabelText efLabelText1;
    private EF.EFGroupBox efGroupBox1;
    /// <summary>
    /// Events from this grid drive the add, edit and delete flows, through efGrid1_BeforeEdit and
    /// efGrid1_CellButtonClick.
    /// </summary>
    private EF.EFGrid efGrid1;
    /// <summary>
    /// 清除任何使用中的資源。
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Designer components are disposed only on an explicit Dispose, not during finalization. The
      // base class is released in either case.
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
    /// 修改這個方法的內容。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIQFI08));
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
      this.efLabelText1.EFCname = "部门代码";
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
      this.efGroupBox1.Location = new System.Drawing.Point(27, 140);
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
      this.efGrid1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_CellButtonClick);
      this.efGrid1.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.efGrid1_BeforeEdit);
      // 
      // FormIQFI08
      // 
      this.ClientSize = new System.Drawing.Size(1024, 768);
      this.Controls.Add(this.efGroupBox1);
      this.Controls.Add(this.efGroupBox2);
      this.Name = "FormIQFI08";
      this.EF_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI08_EF_DO_F5);
      this.EF_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI08_EF_DO_F3);
      this.EF_PRE_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI08_EF_PRE_DO_F5);
      this.EF_PRE_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI08_EF_PRE_DO_F3);
      this.EF_CANCEL_DO_F5 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI08_EF_CANCEL_DO_F5);
      this.EF_CANCEL_DO_F3 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI08_EF_CANCEL_DO_F3);
      this.EF_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI08_EF_DO_F4);
      this.EF_PRE_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI08_EF_PRE_DO_F4);
      this.EF_CANCEL_DO_F4 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI08_EF_CANCEL_DO_F4);
      this.EF_DO_F2 += new EF.EFButtonBar.EFDoFnEventHandler(this.FormIQFI08_EF_DO_F2);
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
