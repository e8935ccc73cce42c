/*
 * Maintains the honorifics in tblkeisyo as plain strings copied into the list box in the query's
 * sorted order. Save trims the input, rejects empty and already-listed values, inserts the value
 * and reloads. Delete removes the selected text after confirmation and reloads.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// 敬称の登録。発行先の敬称を登録します。
	/// </summary>
	public class frmKeisyo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstKeisyo;
		private System.Windows.Forms.Label lblKeisyo;
		private Elbelor.Controls.StandardTextBox txtKeisyo;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;

		private ryosyudotnet R = new ryosyudotnet();

		public frmKeisyo()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lstKeisyo = new System.Windows.Forms.ListBox();
			this.lblKeisyo = new System.Windows.Forms.Label();
			this.txtKeisyo = new Elbelor.Controls.StandardTextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstKeisyo
			// 
			this.lstKeisyo.ItemHeight = 12;
			this.lstKeisyo.Location = new System.Drawing.Point(12, 12);
			this.lstKeisyo.Name = "lstKeisyo";
			this.lstKeisyo.Size = new System.Drawing.Size(140, 172);
			this.lstKeisyo.TabIndex = 0;
			// 
			// lblKeisyo
			// 
			this.lblKeisyo.Location = new System.Drawing.Point(164, 15);
			this.lblKeisyo.Name = "lblKeisyo";
			this.lblKeisyo.Size = new System.Drawing.Size(40, 16);
			this.lblKeisyo.Text = "敬称";
			// 
			// txtKeisyo
			// 
			this.txtKeisyo.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
			this.txtKeisyo.Location = new System.Drawing.Point(208, 12);
			this.txtKeisyo.MaxLength = 10;
			this.txtKeisyo.Name = "txtKeisyo";
			this.txtKeisyo.Size = new System.Drawing.Size(100, 19);
			this.txtKeisyo.TabIndex = 1;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(164, 44);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 2;
			this.btnSave.Text = "登録";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(164, 76);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = "削除";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(164, 161);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmKeisyo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(320, 196);
			this.Controls.Add(this.lstKeisyo);
			this.Controls.Add(this.lblKeisyo);
			this.Controls.Add(this.txtKeisyo);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmKeisyo";
			this.Text = "frmKeisyo 敬称の登録";
			this.Load += new System.EventHandler(this.frmKeisyo_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmKeisyo_Load(object sender, System.EventArgs e)
		{
			ShowList();
		}

		/// <summary>登録済みの敬称を一覧に表示する</summary>
		private void ShowList()
		{
			DataTable dt = R.GetTable("SELECT keisyo FROM tblkeisyo ORDER BY keisyo ");
			if (dt == null) { return; }
			// The items are cleared before refilling so that repeated reloads after save or delete
			// do not duplicate entries.
			lstKeisyo.Items.Clear();
			foreach (DataRow row in dt.Rows)
			{
				lstKeisyo.Items.Add(row["keisyo"].ToString());
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			string strKeisyo = txtKeisyo.Text.Trim();
			if (strKeisyo == string.Empty)
			{
				MessageBox.Show("敬称を入力して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtKeisyo.Focus();
				return;
			}
			// Contains checks against the strings loaded at the last ShowList. The input was
			// trimmed first, so surrounding spaces cannot get it past this check.
			if (lstKeisyo.Items.Contains(strKeisyo))
			{
				MessageBox.Show("「" + strKeisyo + "」は既に登録されています。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtKeisyo.Focus();
				return;
			}
			if (R.ExecuteParam("INSERT INTO tblkeisyo (keisyo) VALUES (?) ", strKeisyo) < 1) { return; }
			txtKeisyo.Text = string.Empty;
			ShowList();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (lstKeisyo.SelectedItem == null) { return; }
			string strKeisyo = lstKeisyo.SelectedItem.ToString();
			if (MessageBox.Show("「" + strKeisyo + "」を削除してもよろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) { return; }
			// The row is matched on the honorific text itself, because the list holds no separate
			// key.
			if (R.ExecuteParam("DELETE FROM tblkeisyo WHERE keisyo = ? ", strKeisyo) < 1) { return; }
			ShowList();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
