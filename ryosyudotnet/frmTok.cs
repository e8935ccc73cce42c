/*
 * Maintains issue destinations in tbltok. The list box is bound to every row ordered by tok_cd,
 * and selecting one copies its columns into the inputs. An empty txtCd marks a new entry: saving
 * then inserts it with a code from R.GetCode, and otherwise updates the row with that code. After
 * a save or delete the list is reloaded and the inputs reset. The honorific combobox is reloaded
 * from tblkeisyo each time it receives focus.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// 発行先の登録。毎回決まった顧客に発行する場合などに登録しておくと便利です。
	/// </summary>
	public class frmTok : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstTok;
		private System.Windows.Forms.Label lblCd;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblKana;
		private System.Windows.Forms.Label lblZip;
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.Label lblTel;
		private System.Windows.Forms.Label lblKeisyo;
		private Elbelor.Controls.StandardTextBox txtCd;
		private Elbelor.Controls.HuriganaTextBox txtName;
		private Elbelor.Controls.StandardTextBox txtKana;
		private Elbelor.Controls.StandardTextBox txtZip;
		private Elbelor.Controls.StandardTextBox txtAddress;
		private Elbelor.Controls.StandardTextBox txtTel;
		private Elbelor.Controls.StandardComboBox cmbKeisyo;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;

		private ryosyudotnet R = new ryosyudotnet();
		private Elbelor.Controls.libctr C = new Elbelor.Controls.libctr();

		public frmTok()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lstTok = new System.Windows.Forms.ListBox();
			this.lblCd = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblKana = new System.Windows.Forms.Label();
			this.lblZip = new System.Windows.Forms.Label();
			this.lblAddress = new System.Windows.Forms.Label();
			this.lblTel = new System.Windows.Forms.Label();
			this.lblKeisyo = new System.Windows.Forms.Label();
			this.txtCd = new Elbelor.Controls.StandardTextBox();
			this.txtName = new Elbelor.Controls.HuriganaTextBox();
			this.txtKana = new Elbelor.Controls.StandardTextBox();
			this.txtZip = new Elbelor.Controls.StandardTextBox();
			this.txtAddress = new Elbelor.Controls.StandardTextBox();
			this.txtTel = new Elbelor.Controls.StandardTextBox();
			this.cmbKeisyo = new Elbelor.Controls.StandardComboBox();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstTok
			// 
			this.lstTok.ItemHeight = 12;
			this.lstTok.Location = new System.Drawing.Point(12, 12);
			this.lstTok.Name = "lstTok";
			this.lstTok.Size = new System.Drawing.Size(180, 232);
			this.lstTok.TabIndex = 0;
			this.lstTok.SelectedIndexChanged += new System.EventHandler(this.lstTok_SelectedIndexChanged);
			// 
			// lblCd
			// 
			this.lblCd.Location = new System.Drawing.Point(204, 15);
			this.lblCd.Name = "lblCd";
			this.lblCd.Size = new System.Drawing.Size(72, 16);
			this.lblCd.Text = "コード";
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(204, 47);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(72, 16);
			this.lblName.Text = "名称";
			// 
			// lblKana
			// 
			this.lblKana.Location = new System.Drawing.Point(204, 79);
			this.lblKana.Name = "lblKana";
			this.lblKana.Size = new System.Drawing.Size(72, 16);
			this.lblKana.Text = "フリガナ";
			// 
			// lblZip
			// 
			this.lblZip.Location = new System.Drawing.Point(204, 111);
			this.lblZip.Name = "lblZip";
			this.lblZip.Size = new System.Drawing.Size(72, 16);
			this.lblZip.Text = "郵便番号";
			// 
			// lblAddress
			// 
			this.lblAddress.Location = new System.Drawing.Point(204, 143);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new System.Drawing.Size(72, 16);
			this.lblAddress.Text = "住所";
			// 
			// lblTel
			// 
			this.lblTel.Location = new System.Drawing.Point(204, 175);
			this.lblTel.Name = "lblTel";
			this.lblTel.Size = new System.Drawing.Size(72, 16);
			this.lblTel.Text = "電話番号";
			// 
			// lblKeisyo
			// 
			this.lblKeisyo.Location = new System.Drawing.Point(204, 207);
			this.lblKeisyo.Name = "lblKeisyo";
			this.lblKeisyo.Size = new System.Drawing.Size(72, 16);
			this.lblKeisyo.Text = "敬称";
			// 
			// txtCd
			// 
			this.txtCd.Location = new System.Drawing.Point(280, 12);
			this.txtCd.Name = "txtCd";
			this.txtCd.ReadOnly = true;
			this.txtCd.Size = new System.Drawing.Size(80, 19);
			this.txtCd.TabStop = false;
			// 
			// txtName
			// 
			this.txtName.ChildControl = this.txtKana;
			this.txtName.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
			this.txtName.Location = new System.Drawing.Point(280, 44);
			this.txtName.MaxLength = 50;
			this.txtName.MoveEnter = true;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(260, 19);
			this.txtName.TabIndex = 1;
			// 
			// txtKana
			// 
			this.txtKana.ImeMode = System.Windows.Forms.ImeMode.Katakana;
			this.txtKana.Location = new System.Drawing.Point(280, 76);
			this.txtKana.MaxLength = 50;
			this.txtKana.MoveEnter = true;
			this.txtKana.Name = "txtKana";
			this.txtKana.Size = new System.Drawing.Size(260, 19);
			this.txtKana.TabIndex = 2;
			// 
			// txtZip
			// 
			this.txtZip.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtZip.Location = new System.Drawing.Point(280, 108);
			this.txtZip.MaxLength = 8;
			this.txtZip.MoveEnter = true;
			this.txtZip.Name = "txtZip";
			this.txtZip.Size = new System.Drawing.Size(80, 19);
			this.txtZip.TabIndex = 3;
			// 
			// txtAddress
			// 
			this.txtAddress.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
			this.txtAddress.Location = new System.Drawing.Point(280, 140);
			this.txtAddress.MaxLength = 100;
			this.txtAddress.MoveEnter = true;
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.Size = new System.Drawing.Size(260, 19);
			this.txtAddress.TabIndex = 4;
			// 
			// txtTel
			// 
			this.txtTel.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtTel.Location = new System.Drawing.Point(280, 172);
			this.txtTel.MaxLength = 20;
			this.txtTel.MoveEnter = true;
			this.txtTel.Name = "txtTel";
			this.txtTel.Size = new System.Drawing.Size(140, 19);
			this.txtTel.TabIndex = 5;
			// 
			// cmbKeisyo
			// 
			this.cmbKeisyo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbKeisyo.Location = new System.Drawing.Point(280, 204);
			this.cmbKeisyo.MoveEnter = true;
			this.cmbKeisyo.Name = "cmbKeisyo";
			this.cmbKeisyo.Size = new System.Drawing.Size(140, 20);
			this.cmbKeisyo.TabIndex = 6;
			this.cmbKeisyo.Enter += new System.EventHandler(this.cmbKeisyo_Enter);
			// 
			// btnNew
			// 
			this.btnNew.Location = new System.Drawing.Point(204, 256);
			this.btnNew.Name = "btnNew";
			this.btnNew.TabIndex = 7;
			this.btnNew.Text = "新規";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(288, 256);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 8;
			this.btnSave.Text = "登録";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(372, 256);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.TabIndex = 9;
			this.btnDelete.Text = "削除";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(465, 256);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 10;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmTok
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(552, 291);
			this.Controls.Add(this.lstTok);
			this.Controls.Add(this.lblCd);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblKana);
			this.Controls.Add(this.lblZip);
			this.Controls.Add(this.lblAddress);
			this.Controls.Add(this.lblTel);
			this.Controls.Add(this.lblKeisyo);
			this.Controls.Add(this.txtCd);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.txtKana);
			this.Controls.Add(this.txtZip);
			this.Controls.Add(this.txtAddress);
			this.Controls.Add(this.txtTel);
			this.Controls.Add(this.cmbKeisyo);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmTok";
			this.Text = "frmTok 発行先の登録";
			this.Load += new System.EventHandler(this.frmTok_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmTok_Load(object sender, System.EventArgs e)
		{
			// Calls the Enter handler directly so the honorific list exists before any row's
			// keisyo is shown.
			cmbKeisyo_Enter(this, EventArgs.Empty);
			ShowList();
		}

		/// <summary>敬称の一覧は入力のたびに読み直す（敬称の登録を反映する）</summary>
		private void cmbKeisyo_Enter(object sender, System.EventArgs e)
		{
			DataTable dt = R.GetTable("SELECT keisyo FROM tblkeisyo ORDER BY keisyo ");
			if (dt == null) { return; }
			// The current text is kept across Items.Clear and restored after the reload.
			string strKeisyo = cmbKeisyo.Text;
			cmbKeisyo.Items.Clear();
			foreach (DataRow row in dt.Rows)
			{
				cmbKeisyo.Items.Add(row["keisyo"].ToString());
			}
			cmbKeisyo.Text = strKeisyo;
		}

		/// <summary>登録済みの発行先を一覧に表示し、入力欄を空にする</summary>
		private void ShowList()
		{
			DataTable dt = R.GetTable("SELECT * FROM tbltok ORDER BY tok_cd ");
			if (dt == null) { return; }
			// Rebinding can raise SelectedIndexChanged and fill the inputs; the btnNew_Click call
			// below clears them again.
			lstTok.DataSource = dt;
			lstTok.DisplayMember = "tok_name";
			lstTok.ValueMember = "tok_cd";
			// Every reload therefore ends with no selection and the inputs cleared.
			btnNew_Click(this, EventArgs.Empty);
		}

		private void lstTok_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataRowView row = lstTok.SelectedItem as DataRowView;
			// SelectedItem is null after SelectedIndex is set to -1, so clearing the selection
			// does not refill the inputs.
			if (row == null) { return; }
			txtCd.Text = row["tok_cd"].ToString();
			txtName.Text = row["tok_name"].ToString();
			txtKana.Text = row["tok_kana"].ToString();
			txtZip.Text = row["tok_zip"].ToString();
			txtAddress.Text = row["tok_address"].ToString();
			txtTel.Text = row["tok_tel"].ToString();
			cmbKeisyo.Text = row["keisyo"].ToString();
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// The selection is cleared first so that a later save is treated as new only when
			// txtCd is empty.
			lstTok.SelectedIndex = -1;
			C.FormInitialized(this, 2);
			C.FormInitialized(this, 3);
			cmbKeisyo.SelectedIndex = -1;
			txtName.Focus();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if (txtName.Text.Trim() == string.Empty)
			{
				MessageBox.Show("名称を入力して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtName.Focus();
				return;
			}
			string strCd = txtCd.Text;
			int i;
			// An empty code means the entry has not been saved yet, so it is inserted rather than
			// updated.
			if (strCd == string.Empty)
			{
				// 新規の発行先はコードを採番して追加する
				strCd = R.GetCode();
				// A null code aborts the save, and nothing is inserted.
				if (strCd == null) { return; }
				// The parameters are positional and follow the ? order. tok_cd is last in both
				// statements, so the insert and the update share one argument list.
				i = R.ExecuteParam("INSERT INTO tbltok (tok_name, tok_kana, tok_zip, tok_address, tok_tel, keisyo, tok_cd) VALUES (?, ?, ?, ?, ?, ?, ?) ",
					txtName.Text, txtKana.Text, txtZip.Text, txtAddress.Text, txtTel.Text, cmbKeisyo.Text, strCd);
			}
			else
			{
				i = R.ExecuteParam("UPDATE tbltok SET tok_name = ?, tok_kana = ?, tok_zip = ?, tok_address = ?, tok_tel = ?, keisyo = ? WHERE tok_cd = ? ",
					txtName.Text, txtKana.Text, txtZip.Text, txtAddress.Text, txtTel.Text, cmbKeisyo.Text, strCd);
			}
			// If no row changed, the inputs are kept as typed and the list is not reloaded.
			if (i < 1) { return; }
			ShowList();
			// ShowList cleared the selection. Selecting by tok_cd raises SelectedIndexChanged and
			// shows the saved row, including a newly assigned code.
			lstTok.SelectedValue = strCd;
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Nothing to delete while no saved row is shown.
			if (txtCd.Text == string.Empty) { return; }
			if (MessageBox.Show("「" + txtName.Text + "」を削除してもよろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) { return; }
			if (R.ExecuteParam("DELETE FROM tbltok WHERE tok_cd = ? ", txtCd.Text) < 1) { return; }
			ShowList();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
