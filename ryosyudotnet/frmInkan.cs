/*
 * Keeps up to five stamp images in tblinkan. The list is bound to the table's rows, and selecting
 * a row copies its name and image bytes into the name box and picture. Save stores the picture,
 * re-encoded as BMP, under the typed name. After each successful insert or delete, ShowList
 * reloads the rows and clears the selection and both inputs.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// 社印の登録。領収書に捺印する印鑑を登録します。登録できる印鑑はビットマップイメージで5個までです。
	/// </summary>
	public class frmInkan : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstInkan;
		private System.Windows.Forms.Label lblName;
		private Elbelor.Controls.StandardTextBox txtName;
		private System.Windows.Forms.PictureBox picInkan;
		private System.Windows.Forms.Button btnRef;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.OpenFileDialog ofdInkan;

		private ryosyudotnet R = new ryosyudotnet();
		private Elbelor.Libs.libole L = new Elbelor.Libs.libole();
		/// <summary>
		/// IsFull compares this with the item count, so the limit applies to the rows loaded at the
		/// last ShowList.
		/// </summary>
		private const int intInkanMax = 5;// 登録できる社印の最大数

		public frmInkan()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lstInkan = new System.Windows.Forms.ListBox();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new Elbelor.Controls.StandardTextBox();
			this.picInkan = new System.Windows.Forms.PictureBox();
			this.btnRef = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.ofdInkan = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// lstInkan
			// 
			this.lstInkan.ItemHeight = 12;
			this.lstInkan.Location = new System.Drawing.Point(12, 12);
			this.lstInkan.Name = "lstInkan";
			this.lstInkan.Size = new System.Drawing.Size(150, 160);
			this.lstInkan.TabIndex = 0;
			this.lstInkan.SelectedIndexChanged += new System.EventHandler(this.lstInkan_SelectedIndexChanged);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(174, 15);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(40, 16);
			this.lblName.Text = "名称";
			// 
			// txtName
			// 
			this.txtName.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
			this.txtName.Location = new System.Drawing.Point(218, 12);
			this.txtName.MaxLength = 50;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(160, 19);
			this.txtName.TabIndex = 1;
			// 
			// picInkan
			// 
			this.picInkan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picInkan.Location = new System.Drawing.Point(218, 40);
			this.picInkan.Name = "picInkan";
			this.picInkan.Size = new System.Drawing.Size(100, 100);
			this.picInkan.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			// 
			// btnRef
			// 
			this.btnRef.Location = new System.Drawing.Point(326, 40);
			this.btnRef.Name = "btnRef";
			this.btnRef.Size = new System.Drawing.Size(52, 23);
			this.btnRef.TabIndex = 2;
			this.btnRef.Text = "参照";
			this.btnRef.Click += new System.EventHandler(this.btnRef_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(174, 150);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "登録";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(255, 150);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.TabIndex = 4;
			this.btnDelete.Text = "削除";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(303, 182);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// ofdInkan
			// 
			this.ofdInkan.Filter = "ビットマップ (*.bmp)|*.bmp";
			this.ofdInkan.Title = "社印のビットマップを選択";
			// 
			// frmInkan
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(390, 217);
			this.Controls.Add(this.lstInkan);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.picInkan);
			this.Controls.Add(this.btnRef);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmInkan";
			this.Text = "frmInkan 社印の登録";
			this.Load += new System.EventHandler(this.frmInkan_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmInkan_Load(object sender, System.EventArgs e)
		{
			ShowList();
		}

		/// <summary>登録済みの社印を一覧に表示する</summary>
		private void ShowList()
		{
			DataTable dt = R.GetTable("SELECT inkan_no, inkan_name, inkan_image FROM tblinkan ORDER BY inkan_no ");
			if (dt == null) { return; }
			lstInkan.DataSource = dt;
			lstInkan.DisplayMember = "inkan_name";
			lstInkan.ValueMember = "inkan_no";
			// Binding a DataSource can select the first row, so the index is reset to -1 and the
			// inputs are cleared to start with nothing chosen.
			lstInkan.SelectedIndex = -1;
			txtName.Text = string.Empty;
			picInkan.Image = null;
		}

		/// <summary>社印は5個まで</summary>
		private bool IsFull()
		{
			// With five rows loaded, 5 >= 5 is true and the save is refused; after one delete the
			// count is 4 and saving works again.
			return lstInkan.Items.Count >= intInkanMax;
		}

		private void lstInkan_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataRowView row = lstInkan.SelectedItem as DataRowView;
			// SelectedItem is null while nothing is selected, for example right after ShowList
			// sets the index to -1, so the cleared inputs stay blank.
			if (row == null) { return; }
			txtName.Text = row["inkan_name"].ToString();
			byte[] bytImage = row["inkan_image"] as byte[];
			// A DBNull image column fails the byte[] cast and gives null, which clears the picture
			// instead of reaching FromStream.
			picInkan.Image = bytImage == null ? null : Image.FromStream(new MemoryStream(bytImage));
		}

		private void btnRef_Click(object sender, System.EventArgs e)
		{
			if (ofdInkan.ShowDialog(this) != DialogResult.OK) { return; }
			try
			{
				// The file is read fully into memory first, so the image is not tied to the file
				// on disk; a file that is not a valid image throws and is reported below.
				picInkan.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(ofdInkan.FileName)));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				L.WriteErrLog(this.Name, ex.Message);
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if (IsFull())
			{
				MessageBox.Show("登録できる社印は" + intInkanMax.ToString() + "個までです。\r\n不要な社印を削除してから登録して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (picInkan.Image == null)
			{
				MessageBox.Show("参照から社印のビットマップを選択して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			MemoryStream ms = new MemoryStream();
			// The picture is saved as BMP whatever it was loaded from, so the stored bytes are
			// bitmap data.
			picInkan.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
			// A result below 1 leaves the list and inputs as they are, so the user can retry.
			if (R.ExecuteParam("INSERT INTO tblinkan (inkan_name, inkan_image) VALUES (?, ?) ", txtName.Text, ms.ToArray()) < 1) { return; }
			ShowList();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Because ValueMember is inkan_no, SelectedValue is the chosen row's number, and null
			// when no row is selected.
			if (lstInkan.SelectedValue == null) { return; }
			if (MessageBox.Show("「" + txtName.Text + "」を削除してもよろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) { return; }
			if (R.ExecuteParam("DELETE FROM tblinkan WHERE inkan_no = ? ", lstInkan.SelectedValue) < 1) { return; }
			ShowList();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
