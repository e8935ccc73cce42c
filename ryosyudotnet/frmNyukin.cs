/*
 * Lists the receipts in tbldenpyo dated within the chosen period in a read-only grid, with their
 * count and the totals of amount and tax below it. Nothing is queried until Show is clicked.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// 入金帳。入金明細（期間内に発行した領収書）を照会します。
	/// </summary>
	public class frmNyukin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblKikan;
		private System.Windows.Forms.Label lblKara;
		private Elbelor.Controls.StandardDateTimePicker dtpFrom;
		private Elbelor.Controls.StandardDateTimePicker dtpTo;
		private System.Windows.Forms.Button btnShow;
		private System.Windows.Forms.DataGridView grdNyukin;
		private System.Windows.Forms.Label lblGoukei;
		private System.Windows.Forms.Button btnClose;

		private ryosyudotnet R = new ryosyudotnet();

		public frmNyukin()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblKikan = new System.Windows.Forms.Label();
			this.lblKara = new System.Windows.Forms.Label();
			this.dtpFrom = new Elbelor.Controls.StandardDateTimePicker();
			this.dtpTo = new Elbelor.Controls.StandardDateTimePicker();
			this.btnShow = new System.Windows.Forms.Button();
			this.grdNyukin = new System.Windows.Forms.DataGridView();
			this.lblGoukei = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblKikan
			// 
			this.lblKikan.Location = new System.Drawing.Point(12, 15);
			this.lblKikan.Name = "lblKikan";
			this.lblKikan.Size = new System.Drawing.Size(40, 16);
			this.lblKikan.Text = "期間";
			// 
			// dtpFrom
			// 
			this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpFrom.Location = new System.Drawing.Point(56, 12);
			this.dtpFrom.MoveEnter = true;
			this.dtpFrom.Name = "dtpFrom";
			this.dtpFrom.Size = new System.Drawing.Size(130, 19);
			this.dtpFrom.TabIndex = 0;
			// 
			// lblKara
			// 
			this.lblKara.Location = new System.Drawing.Point(192, 15);
			this.lblKara.Name = "lblKara";
			this.lblKara.Size = new System.Drawing.Size(20, 16);
			this.lblKara.Text = "～";
			// 
			// dtpTo
			// 
			this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpTo.Location = new System.Drawing.Point(216, 12);
			this.dtpTo.MoveEnter = true;
			this.dtpTo.Name = "dtpTo";
			this.dtpTo.Size = new System.Drawing.Size(130, 19);
			this.dtpTo.TabIndex = 1;
			// 
			// btnShow
			// 
			this.btnShow.Location = new System.Drawing.Point(360, 10);
			this.btnShow.Name = "btnShow";
			this.btnShow.TabIndex = 2;
			this.btnShow.Text = "表示";
			this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
			// 
			// grdNyukin
			// 
			this.grdNyukin.AllowUserToAddRows = false;
			this.grdNyukin.AllowUserToDeleteRows = false;
			this.grdNyukin.Location = new System.Drawing.Point(12, 44);
			this.grdNyukin.Name = "grdNyukin";
			this.grdNyukin.ReadOnly = true;
			this.grdNyukin.Size = new System.Drawing.Size(600, 280);
			this.grdNyukin.TabIndex = 3;
			// 
			// lblGoukei
			// 
			this.lblGoukei.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblGoukei.Location = new System.Drawing.Point(12, 334);
			this.lblGoukei.Name = "lblGoukei";
			this.lblGoukei.Size = new System.Drawing.Size(500, 19);
			this.lblGoukei.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(537, 332);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmNyukin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(624, 365);
			this.Controls.Add(this.lblKikan);
			this.Controls.Add(this.dtpFrom);
			this.Controls.Add(this.lblKara);
			this.Controls.Add(this.dtpTo);
			this.Controls.Add(this.btnShow);
			this.Controls.Add(this.grdNyukin);
			this.Controls.Add(this.lblGoukei);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmNyukin";
			this.Text = "frmNyukin 入金帳";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnShow_Click(object sender, System.EventArgs e)
		{
			if (dtpFrom.Value.Date > dtpTo.Value.Date)
			{
				MessageBox.Show("期間の開始日が終了日より後になっています。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				dtpFrom.Focus();
				return;
			}
			// The end of the period is made exclusive by adding one day. For 1 to 31 March, the
			// query takes den_date >= 1 March and < 1 April, so times during 31 March are
			// included.
			DataTable dt = R.GetTable("SELECT den_no AS 伝票番号, den_date AS 日付, tok_name AS 宛名, keisyo AS 敬称, kingaku AS 金額, syohizei AS 消費税, tadasi AS 但し書き FROM tbldenpyo "
				+ "WHERE den_date >= ? AND den_date < ? ORDER BY den_date, den_no ", dtpFrom.Value.Date, dtpTo.Value.Date.AddDays(1));
			if (dt == null) { return; }
			grdNyukin.DataSource = dt;
			// SUM over zero rows yields DBNull, which Convert.ToInt64 cannot convert, so an empty
			// result uses 0 directly.
			long lngKingaku = dt.Rows.Count == 0 ? 0 : Convert.ToInt64(dt.Compute("SUM([金額])", ""));
			long lngSyohizei = dt.Rows.Count == 0 ? 0 : Convert.ToInt64(dt.Compute("SUM([消費税])", ""));
			lblGoukei.Text = dt.Rows.Count.ToString() + " 件　金額合計 " + lngKingaku.ToString("#,0") + " 円　消費税合計 " + lngSyohizei.ToString("#,0") + " 円";
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
