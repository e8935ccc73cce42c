/*
 * Deletes receipt rows dated before a chosen day, after a Yes/No confirmation, and then reports
 * how many rows were removed.
 */
using System;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// 過去データの削除。指定日より前の領収書を削除します（元には戻せません）。
	/// </summary>
	public class frmDelete : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblDate;
		private Elbelor.Controls.StandardDateTimePicker dtpDate;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;

		private ryosyudotnet R = new ryosyudotnet();

		public frmDelete()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblDate = new System.Windows.Forms.Label();
			this.dtpDate = new Elbelor.Controls.StandardDateTimePicker();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDate
			// 
			this.lblDate.Location = new System.Drawing.Point(12, 15);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(180, 16);
			this.lblDate.Text = "この日付より前の領収書を削除";
			// 
			// dtpDate
			// 
			this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDate.Location = new System.Drawing.Point(196, 12);
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.Size = new System.Drawing.Size(130, 19);
			this.dtpDate.TabIndex = 0;
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(170, 48);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.TabIndex = 1;
			this.btnDelete.Text = "削除";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(251, 48);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmDelete
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(338, 83);
			this.Controls.Add(this.lblDate);
			this.Controls.Add(this.dtpDate);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDelete";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmDelete 過去データの削除";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(dtpDate.Value.ToLongDateString() + " より前の領収書を削除します。\r\n削除したデータは元には戻せません。よろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) { return; }
			// The time part is dropped, so receipts dated on the chosen day itself stay. Only rows
			// from earlier days match den_date < ?.
			int i = DeleteBefore(dtpDate.Value.Date);
			// A negative count from ExecuteParam ends the handler with no count message.
			if (i < 0) { return; }
			MessageBox.Show(i.ToString() + " 件の領収書を削除しました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>指定日より前の領収書を削除し件数を返す</summary>
		private int DeleteBefore(DateTime datDate)
		{
			return R.ExecuteParam("DELETE FROM tbldenpyo WHERE den_date < ? ", datDate);
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
