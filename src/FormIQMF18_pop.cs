/*
 * Collects six text entries in a fixed dialog. 确定 (or Enter, as AcceptButton) copies each trimmed
 * entry into the static EF_Args.common_parameter_1 to 6 and sets DialogResult to OK. 取消 (or Esc)
 * returns Cancel and leaves those fields untouched.
 */
namespace IQ
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using EF;

	/// <summary>
	/// 材料弹出画面：录入材料号、炉号、钢种牌号、标准、厚度、宽度，确定后经 EF_Args.common_parameter_1..6 交回 FormIQMF18。
	/// </summary>
	public class FormIQMF18_pop : System.Windows.Forms.Form
	{
		private EF.EFGroupBox efGroupBox1;
		private EF.EFLabelText efLabelText1;
		private EF.EFLabelText efLabelText2;
		private EF.EFLabelText efLabelText3;
		private EF.EFLabelText efLabelText4;
		private EF.EFLabelText efLabelText5;
		private EF.EFLabelText efLabelText6;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components = null;

		public FormIQMF18_pop()
		{
			InitializeComponent();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			EF_Args.common_parameter_1 = this.efLabelText1.EFEnterText.Trim();
			EF_Args.common_parameter_2 = this.efLabelText2.EFEnterText.Trim();
			EF_Args.common_parameter_3 = this.efLabelText3.EFEnterText.Trim();
			EF_Args.common_parameter_4 = this.efLabelText4.EFEnterText.Trim();
			EF_Args.common_parameter_5 = this.efLabelText5.EFEnterText.Trim();
			EF_Args.common_parameter_6 = this.efLabelText6.EFEnterText.Trim();
			// This closes the form when it was shown with ShowDialog. Cancel needs no handler,
			// since btnCancel carries DialogResult.Cancel.
			this.DialogResult = DialogResult.OK;
		}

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
		/// Index sets both the tab order and the row's y, 30 + 30 × index, so index 5 sits at 180
		/// and ends at 201, inside the 215-high group box.
		/// </summary>
		private EF.EFLabelText NewLabelText(string name, string cname, int index)
		{
			EF.EFLabelText text = new EF.EFLabelText();
			text.BackColor = System.Drawing.Color.Transparent;
			text.EFArrange = EF.ArrangeMode.Horizontal;
			text.EFCname = cname;
			text.EFEname = null;
			text.EFEnterText = "";
			text.EFLeaveExpression = ".*";
			text.EFLen = 32767;
			text.EFType = EF.ValueType.String;
			text.EFUpperCase = false;
			text.Location = new System.Drawing.Point(18, 30 + index * 30);
			text.Name = name;
			text.Size = new System.Drawing.Size(240, 21);
			text.TabIndex = index;
			this.efGroupBox1.Controls.Add(text);
			return text;
		}

		/// <summary>
		/// efGroupBox1 is created before the NewLabelText calls because each of them adds its
		/// control to it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.efGroupBox1 = new EF.EFGroupBox(this.components);
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.efGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// efGroupBox1
			// 
			this.efGroupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.efGroupBox1.Location = new System.Drawing.Point(12, 12);
			this.efGroupBox1.Name = "efGroupBox1";
			this.efGroupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 2, 2);
			this.efGroupBox1.Size = new System.Drawing.Size(280, 215);
			this.efGroupBox1.TabIndex = 0;
			this.efGroupBox1.Text = "材料信息";
			this.efLabelText1 = NewLabelText("efLabelText1", "材料号", 0);
			this.efLabelText2 = NewLabelText("efLabelText2", "炉号", 1);
			this.efLabelText3 = NewLabelText("efLabelText3", "钢种牌号", 2);
			this.efLabelText4 = NewLabelText("efLabelText4", "标准", 3);
			this.efLabelText5 = NewLabelText("efLabelText5", "厚度", 4);
			this.efLabelText6 = NewLabelText("efLabelText6", "宽度", 5);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(136, 237);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(217, 237);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "取消";
			// 
			// FormIQMF18_pop
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(304, 272);
			this.Controls.Add(this.efGroupBox1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormIQMF18_pop";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "材料选择";
			this.efGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
