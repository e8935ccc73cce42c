/*
 * Shows the consumption tax rate stored in tblsetting and saves a new whole-number percentage.
 * After a successful update it also sets the shared ryosyudotnet.dblSyohiZeiritu as a fraction, so
 * the new rate applies at once.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// 消費税率変更。税率（%）を tblsetting に保存します。
	/// </summary>
	public class frmSyohizei : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblRitu;
		private Elbelor.Controls.NumericTextBox txtRitu;
		private System.Windows.Forms.Label lblPercent;
		private System.Windows.Forms.Button btnChange;
		private System.Windows.Forms.Button btnClose;

		private ryosyudotnet R = new ryosyudotnet();

		public frmSyohizei()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblRitu = new System.Windows.Forms.Label();
			this.txtRitu = new Elbelor.Controls.NumericTextBox();
			this.lblPercent = new System.Windows.Forms.Label();
			this.btnChange = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblRitu
			// 
			this.lblRitu.Location = new System.Drawing.Point(12, 15);
			this.lblRitu.Name = "lblRitu";
			this.lblRitu.Size = new System.Drawing.Size(72, 16);
			this.lblRitu.Text = "消費税率";
			// 
			// txtRitu
			// 
			this.txtRitu.Location = new System.Drawing.Point(88, 12);
			this.txtRitu.MaxLength = 2;
			this.txtRitu.Name = "txtRitu";
			this.txtRitu.Size = new System.Drawing.Size(40, 19);
			this.txtRitu.TabIndex = 0;
			this.txtRitu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblPercent
			// 
			this.lblPercent.Location = new System.Drawing.Point(132, 15);
			this.lblPercent.Name = "lblPercent";
			this.lblPercent.Size = new System.Drawing.Size(20, 16);
			this.lblPercent.Text = "%";
			// 
			// btnChange
			// 
			this.btnChange.Location = new System.Drawing.Point(44, 48);
			this.btnChange.Name = "btnChange";
			this.btnChange.TabIndex = 1;
			this.btnChange.Text = "変更";
			this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(125, 48);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmSyohizei
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(212, 83);
			this.Controls.Add(this.lblRitu);
			this.Controls.Add(this.txtRitu);
			this.Controls.Add(this.lblPercent);
			this.Controls.Add(this.btnChange);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSyohizei";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmSyohizei 消費税率変更";
			this.Load += new System.EventHandler(this.frmSyohizei_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmSyohizei_Load(object sender, System.EventArgs e)
		{
			DataTable dt = R.GetTable("SELECT syohizeiritu FROM tblsetting ");
			// When the query fails or tblsetting has no row, the field is left blank.
			if (dt == null || dt.Rows.Count == 0) { return; }
			txtRitu.Text = dt.Rows[0]["syohizeiritu"].ToString();
		}

		private void btnChange_Click(object sender, System.EventArgs e)
		{
			int intRitu;
			// Zero is accepted; MaxLength 2 limits the rate to 99.
			if (!int.TryParse(txtRitu.Text, out intRitu) || intRitu < 0)
			{
				MessageBox.Show("消費税率を整数で入力して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtRitu.Focus();
				return;
			}
			// If no row was updated, it returns silently and leaves both the form and the shared
			// rate unchanged.
			if (R.ExecuteParam("UPDATE tblsetting SET syohizeiritu = ? ", intRitu) < 1) { return; }
			// Casting before dividing makes 10 become 0.1; integer division would give 0.
			ryosyudotnet.dblSyohiZeiritu = (double)intRitu / 100;
			this.Close();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
