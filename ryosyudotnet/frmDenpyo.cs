/*
 * Lets the user enter a receipt. Load fills the issuer, addressee, honorific and seal lists, and
 * typing an amount updates the tax contained in it. Confirm checks the entry, takes a number from
 * GetDenNo and inserts the row, then stores the number in strDenNo and switches the enabled state
 * from Confirm to Print. Print reads that row back, joined with issuer and seal data, and prints
 * it in the chosen format. Print therefore only works after a successful Confirm.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace ryosyudotnet
{
	/// <summary>
	/// 領収書作成。確定で伝票番号を採番して保存し、印刷で選んだ様式に印刷します。
	/// </summary>
	public class frmDenpyo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblDenNo;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblMydata;
		private System.Windows.Forms.Label lblTok;
		private System.Windows.Forms.Label lblKingaku;
		private System.Windows.Forms.Label lblSyohizeiTitle;
		private System.Windows.Forms.Label lblSyohizei;
		private System.Windows.Forms.Label lblTadasi;
		private System.Windows.Forms.Label lblInkan;
		private System.Windows.Forms.Label lblYousiki;
		private Elbelor.Controls.StandardDateTimePicker dtpDate;
		private Elbelor.Controls.StandardComboBox cmbMydata;
		private Elbelor.Controls.StandardComboBox cmbTok;
		private Elbelor.Controls.StandardComboBox cmbKeisyo;
		private Elbelor.Controls.NumericTextBox txtKingaku;
		private Elbelor.Controls.StandardTextBox txtTadasi;
		private Elbelor.Controls.StandardComboBox cmbInkan;
		private Elbelor.Controls.StandardComboBox cmbYousiki;
		private System.Windows.Forms.Button btnKakutei;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnClose;

		private ryosyudotnet R = new ryosyudotnet();
		private Elbelor.Libs.libjs J = new Elbelor.Libs.libjs();
		private Elbelor.Libs.libole L = new Elbelor.Libs.libole();
		/// <summary>
		/// Stays null until Confirm succeeds. Print looks up the receipt by this number.
		/// </summary>
		private string strDenNo = null;// 確定した伝票番号

		public frmDenpyo()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblDenNo = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblMydata = new System.Windows.Forms.Label();
			this.lblTok = new System.Windows.Forms.Label();
			this.lblKingaku = new System.Windows.Forms.Label();
			this.lblSyohizeiTitle = new System.Windows.Forms.Label();
			this.lblSyohizei = new System.Windows.Forms.Label();
			this.lblTadasi = new System.Windows.Forms.Label();
			this.lblInkan = new System.Windows.Forms.Label();
			this.lblYousiki = new System.Windows.Forms.Label();
			this.dtpDate = new Elbelor.Controls.StandardDateTimePicker();
			this.cmbMydata = new Elbelor.Controls.StandardComboBox();
			this.cmbTok = new Elbelor.Controls.StandardComboBox();
			this.cmbKeisyo = new Elbelor.Controls.StandardComboBox();
			this.txtKingaku = new Elbelor.Controls.NumericTextBox();
			this.txtTadasi = new Elbelor.Controls.StandardTextBox();
			this.cmbInkan = new Elbelor.Controls.StandardComboBox();
			this.cmbYousiki = new Elbelor.Controls.StandardComboBox();
			this.btnKakutei = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDenNo
			// 
			this.lblDenNo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblDenNo.Location = new System.Drawing.Point(300, 12);
			this.lblDenNo.Name = "lblDenNo";
			this.lblDenNo.Size = new System.Drawing.Size(120, 19);
			this.lblDenNo.Text = "未確定";
			this.lblDenNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblDate
			// 
			this.lblDate.Location = new System.Drawing.Point(12, 15);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(64, 16);
			this.lblDate.Text = "日付";
			// 
			// lblMydata
			// 
			this.lblMydata.Location = new System.Drawing.Point(12, 47);
			this.lblMydata.Name = "lblMydata";
			this.lblMydata.Size = new System.Drawing.Size(64, 16);
			this.lblMydata.Text = "発行元";
			// 
			// lblTok
			// 
			this.lblTok.Location = new System.Drawing.Point(12, 79);
			this.lblTok.Name = "lblTok";
			this.lblTok.Size = new System.Drawing.Size(64, 16);
			this.lblTok.Text = "宛名";
			// 
			// lblKingaku
			// 
			this.lblKingaku.Location = new System.Drawing.Point(12, 111);
			this.lblKingaku.Name = "lblKingaku";
			this.lblKingaku.Size = new System.Drawing.Size(64, 16);
			this.lblKingaku.Text = "金額(税込)";
			// 
			// lblSyohizeiTitle
			// 
			this.lblSyohizeiTitle.Location = new System.Drawing.Point(226, 111);
			this.lblSyohizeiTitle.Name = "lblSyohizeiTitle";
			this.lblSyohizeiTitle.Size = new System.Drawing.Size(64, 16);
			this.lblSyohizeiTitle.Text = "消費税";
			// 
			// lblSyohizei
			// 
			this.lblSyohizei.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSyohizei.Location = new System.Drawing.Point(300, 108);
			this.lblSyohizei.Name = "lblSyohizei";
			this.lblSyohizei.Size = new System.Drawing.Size(120, 19);
			this.lblSyohizei.Text = "0";
			this.lblSyohizei.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTadasi
			// 
			this.lblTadasi.Location = new System.Drawing.Point(12, 143);
			this.lblTadasi.Name = "lblTadasi";
			this.lblTadasi.Size = new System.Drawing.Size(64, 16);
			this.lblTadasi.Text = "但し書き";
			// 
			// lblInkan
			// 
			this.lblInkan.Location = new System.Drawing.Point(12, 175);
			this.lblInkan.Name = "lblInkan";
			this.lblInkan.Size = new System.Drawing.Size(64, 16);
			this.lblInkan.Text = "社印";
			// 
			// lblYousiki
			// 
			this.lblYousiki.Location = new System.Drawing.Point(226, 175);
			this.lblYousiki.Name = "lblYousiki";
			this.lblYousiki.Size = new System.Drawing.Size(64, 16);
			this.lblYousiki.Text = "様式";
			// 
			// dtpDate
			// 
			this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDate.Location = new System.Drawing.Point(80, 12);
			this.dtpDate.MoveEnter = true;
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.Size = new System.Drawing.Size(140, 19);
			this.dtpDate.TabIndex = 0;
			// 
			// cmbMydata
			// 
			this.cmbMydata.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMydata.Location = new System.Drawing.Point(80, 44);
			this.cmbMydata.MoveEnter = true;
			this.cmbMydata.Name = "cmbMydata";
			this.cmbMydata.Size = new System.Drawing.Size(340, 20);
			this.cmbMydata.TabIndex = 1;
			// 
			// cmbTok
			// 
			this.cmbTok.Location = new System.Drawing.Point(80, 76);
			this.cmbTok.MaxLength = 50;
			this.cmbTok.MoveEnter = true;
			this.cmbTok.Name = "cmbTok";
			this.cmbTok.Size = new System.Drawing.Size(260, 20);
			this.cmbTok.TabIndex = 2;
			this.cmbTok.SelectedIndexChanged += new System.EventHandler(this.cmbTok_SelectedIndexChanged);
			// 
			// cmbKeisyo
			// 
			this.cmbKeisyo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbKeisyo.Location = new System.Drawing.Point(346, 76);
			this.cmbKeisyo.MoveEnter = true;
			this.cmbKeisyo.Name = "cmbKeisyo";
			this.cmbKeisyo.Size = new System.Drawing.Size(74, 20);
			this.cmbKeisyo.TabIndex = 3;
			// 
			// txtKingaku
			// 
			this.txtKingaku.Location = new System.Drawing.Point(80, 108);
			this.txtKingaku.MaxLength = 10;
			this.txtKingaku.MoveEnter = true;
			this.txtKingaku.Name = "txtKingaku";
			this.txtKingaku.Size = new System.Drawing.Size(120, 19);
			this.txtKingaku.TabIndex = 4;
			this.txtKingaku.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtKingaku.TextChanged += new System.EventHandler(this.txtKingaku_TextChanged);
			// 
			// txtTadasi
			// 
			this.txtTadasi.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
			this.txtTadasi.Location = new System.Drawing.Point(80, 140);
			this.txtTadasi.MaxLength = 50;
			this.txtTadasi.MoveEnter = true;
			this.txtTadasi.Name = "txtTadasi";
			this.txtTadasi.Size = new System.Drawing.Size(340, 19);
			this.txtTadasi.TabIndex = 5;
			// 
			// cmbInkan
			// 
			this.cmbInkan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbInkan.Location = new System.Drawing.Point(80, 172);
			this.cmbInkan.MoveEnter = true;
			this.cmbInkan.Name = "cmbInkan";
			this.cmbInkan.Size = new System.Drawing.Size(140, 20);
			this.cmbInkan.TabIndex = 6;
			// 
			// cmbYousiki
			// 
			this.cmbYousiki.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbYousiki.Items.AddRange(new object[] {
															"様式1",
															"様式2",
															"様式3"});
			this.cmbYousiki.Location = new System.Drawing.Point(300, 172);
			this.cmbYousiki.MoveEnter = true;
			this.cmbYousiki.Name = "cmbYousiki";
			this.cmbYousiki.Size = new System.Drawing.Size(120, 20);
			this.cmbYousiki.TabIndex = 7;
			// 
			// btnKakutei
			// 
			this.btnKakutei.Location = new System.Drawing.Point(183, 208);
			this.btnKakutei.Name = "btnKakutei";
			this.btnKakutei.TabIndex = 8;
			this.btnKakutei.Text = "確定";
			this.btnKakutei.Click += new System.EventHandler(this.btnKakutei_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.Enabled = false;
			this.btnPrint.Location = new System.Drawing.Point(264, 208);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.TabIndex = 9;
			this.btnPrint.Text = "印刷";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(345, 208);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 10;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmDenpyo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(432, 243);
			this.Controls.Add(this.lblDenNo);
			this.Controls.Add(this.lblDate);
			this.Controls.Add(this.lblMydata);
			this.Controls.Add(this.lblTok);
			this.Controls.Add(this.lblKingaku);
			this.Controls.Add(this.lblSyohizeiTitle);
			this.Controls.Add(this.lblSyohizei);
			this.Controls.Add(this.lblTadasi);
			this.Controls.Add(this.lblInkan);
			this.Controls.Add(this.lblYousiki);
			this.Controls.Add(this.dtpDate);
			this.Controls.Add(this.cmbMydata);
			this.Controls.Add(this.cmbTok);
			this.Controls.Add(this.cmbKeisyo);
			this.Controls.Add(this.txtKingaku);
			this.Controls.Add(this.txtTadasi);
			this.Controls.Add(this.cmbInkan);
			this.Controls.Add(this.cmbYousiki);
			this.Controls.Add(this.btnKakutei);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmDenpyo";
			this.Text = "frmDenpyo 領収書作成";
			this.Load += new System.EventHandler(this.frmDenpyo_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmDenpyo_Load(object sender, System.EventArgs e)
		{
			DataTable dtMydata = R.GetTable("SELECT my_cd, my_name FROM tblmydata ORDER BY my_cd ");
			DataTable dtTok = R.GetTable("SELECT tok_cd, tok_name, keisyo FROM tbltok ORDER BY tok_cd ");
			DataTable dtKeisyo = R.GetTable("SELECT keisyo FROM tblkeisyo ORDER BY keisyo ");
			DataTable dtInkan = R.GetTable("SELECT inkan_no, inkan_name FROM tblinkan ORDER BY inkan_no ");
			// If any of the four queries fails, nothing is bound and every list stays empty.
			if (dtMydata == null || dtTok == null || dtKeisyo == null || dtInkan == null) { return; }
			cmbMydata.DataSource = dtMydata;
			cmbMydata.DisplayMember = "my_name";
			cmbMydata.ValueMember = "my_cd";
			cmbTok.DataSource = dtTok;
			cmbTok.DisplayMember = "tok_name";
			cmbTok.ValueMember = "tok_cd";
			// No addressee is preselected. The combo stays editable, so a name not in tbltok can
			// be typed, and Confirm saves whatever text is shown.
			cmbTok.SelectedIndex = -1;
			foreach (DataRow row in dtKeisyo.Rows)
			{
				cmbKeisyo.Items.Add(row["keisyo"].ToString());
			}
			cmbInkan.DataSource = dtInkan;
			cmbInkan.DisplayMember = "inkan_name";
			cmbInkan.ValueMember = "inkan_no";
			cmbYousiki.SelectedIndex = 0;
		}

		/// <summary>登録済みの発行先を選ぶとその敬称にする</summary>
		private void cmbTok_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataRowView row = cmbTok.SelectedItem as DataRowView;
			// Null when nothing is selected, for example after the reset to index -1.
			if (row == null) { return; }
			cmbKeisyo.Text = row["keisyo"].ToString();
		}

		/// <summary>税込金額に含まれる消費税（円未満切り捨て、端数の誤差が出ないよう decimal で計算）</summary>
		private long Syohizei()
		{
			// The amount includes tax, so tax = amount × rate / (1 + rate). With a rate of 0.1,
			// 1100 gives 100, and 1000 gives 90.909…, which is cut down to 90.
			decimal decRitu = (decimal)ryosyudotnet.dblSyohiZeiritu;
			return (long)J.StandardRoundDown((double)(txtKingaku.decimalValue * decRitu / (1 + decRitu)), 0);
		}

		private void txtKingaku_TextChanged(object sender, System.EventArgs e)
		{
			double dblKingaku;
			// Non-numeric or empty text shows 0. Otherwise the value is computed from
			// decimalValue, not from Text.
			if (!double.TryParse(txtKingaku.Text, out dblKingaku)) { lblSyohizei.Text = "0"; return; }
			lblSyohizei.Text = Syohizei().ToString("#,0");
		}

		private void btnKakutei_Click(object sender, System.EventArgs e)
		{
			long lngKingaku;
			if (cmbMydata.SelectedValue == null)
			{
				MessageBox.Show("発行元を選択して下さい。\r\n発行元が無い場合は先に発行元の登録を行って下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (cmbTok.Text.Trim() == string.Empty)
			{
				MessageBox.Show("宛名を入力して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cmbTok.Focus();
				return;
			}
			// Only whole numbers pass this check, even though the tax display above also accepts
			// decimals.
			if (!long.TryParse(txtKingaku.Text, out lngKingaku))
			{
				MessageBox.Show("金額を整数で入力して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtKingaku.Focus();
				return;
			}
			// The number is taken only after every check passes. Null means numbering failed and
			// nothing is saved.
			string strNo = R.GetDenNo();
			if (strNo == null) { return; }
			// Tax is recomputed from the current amount, not read from the label. A result below 1
			// means the row was not inserted, so the form stays unconfirmed.
			if (R.ExecuteParam("INSERT INTO tbldenpyo (den_no, den_date, my_cd, tok_name, keisyo, kingaku, syohizei, tadasi, inkan_no) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?) ",
				strNo, dtpDate.Value.Date, cmbMydata.SelectedValue, cmbTok.Text.Trim(), cmbKeisyo.Text, lngKingaku, Syohizei(), txtTadasi.Text, cmbInkan.SelectedValue) < 1) { return; }
			strDenNo = strNo;
			lblDenNo.Text = strNo;
			// Disabling Confirm stops the same entry from being saved again under a new number.
			btnKakutei.Enabled = false;
			btnPrint.Enabled = true;
		}

		/// <summary>確定した領収書を発行元・社印とともに選んだ様式に渡して印刷する</summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			DataTable dt = R.GetTable("SELECT d.*, m.my_name, m.my_zip, m.my_address, m.my_tel, m.my_fax, i.inkan_name, i.inkan_image FROM tbldenpyo d "
				+ "LEFT JOIN tblmydata m ON d.my_cd = m.my_cd LEFT JOIN tblinkan i ON d.inkan_no = i.inkan_no WHERE d.den_no = ? ", strDenNo);
			if (dt == null) { return; }
			dt.TableName = "tbldenpyo";
			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
			ReportClass rpt;
			// Index 1 picks the second layout and index 2 the third. Index 0 and any other value
			// use cryDenpyo.
			switch (cmbYousiki.SelectedIndex)
			{
				case 1:
					rpt = new Reports.cryDenpyo2();
					break;
				case 2:
					rpt = new Reports.cryDenpyo3();
					// The rate is passed as a percentage, so 0.1 becomes 10.
					rpt.SetParameterValue("paramSyohizei", ryosyudotnet.dblSyohiZeiritu * 100);
					break;
				default:
					rpt = new Reports.cryDenpyo();
					break;
			}
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				rpt.SetDataSource(ds);
				// Prints one uncollated copy. Start and end page 0 mean no page range is set.
				rpt.PrintToPrinter(1, false, 0, 0);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// The error is shown to the user and also written to the error log under this
				// form's name.
				L.WriteErrLog(this.Name, ex.Message);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
