/*
 * Shows the product version and whether a license key is stored, and lets the user store a new
 * one. On load, the version label takes Application.ProductVersion, and the state label asks
 * R.GetRegKey for "LicenseKey", treating a null or empty result as unregistered. Saving trims the
 * entered text, refuses an empty one, writes it with R.SetRegKey, then calls R.KeyCheck and
 * closes.
 */
using System;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// バージョン情報。ライセンスキーを登録します（キーの判定は KeyCheck が行う）。
	/// </summary>
	public class frmVersion : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblKeyState;
		private System.Windows.Forms.Label lblKey;
		private Elbelor.Controls.StandardTextBox txtKey;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;

		private ryosyudotnet R = new ryosyudotnet();

		public frmVersion()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblKeyState = new System.Windows.Forms.Label();
			this.lblKey = new System.Windows.Forms.Label();
			this.txtKey = new Elbelor.Controls.StandardTextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblName.Location = new System.Drawing.Point(12, 12);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(300, 24);
			this.lblName.Text = "領収書.NET";
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(12, 44);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(300, 16);
			// 
			// lblKeyState
			// 
			this.lblKeyState.Location = new System.Drawing.Point(12, 68);
			this.lblKeyState.Name = "lblKeyState";
			this.lblKeyState.Size = new System.Drawing.Size(300, 16);
			// 
			// lblKey
			// 
			this.lblKey.Location = new System.Drawing.Point(12, 99);
			this.lblKey.Name = "lblKey";
			this.lblKey.Size = new System.Drawing.Size(88, 16);
			this.lblKey.Text = "ライセンスキー";
			// 
			// txtKey
			// 
			this.txtKey.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtKey.Location = new System.Drawing.Point(104, 96);
			this.txtKey.MaxLength = 20;
			this.txtKey.Name = "txtKey";
			this.txtKey.Size = new System.Drawing.Size(208, 19);
			this.txtKey.TabIndex = 0;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(156, 128);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "登録";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(237, 128);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmVersion
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(324, 163);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblKeyState);
			this.Controls.Add(this.lblKey);
			this.Controls.Add(this.txtKey);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmVersion";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmVersion バージョン情報";
			this.Load += new System.EventHandler(this.frmVersion_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmVersion_Load(object sender, System.EventArgs e)
		{
			lblVersion.Text = "バージョン " + Application.ProductVersion;
			lblKeyState.Text = string.IsNullOrEmpty(R.GetRegKey("LicenseKey")) ? "ライセンスキーは登録されていません。" : "ライセンスキーが登録されています。";
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if (txtKey.Text.Trim() == string.Empty)
			{
				MessageBox.Show("ライセンスキーを入力して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtKey.Focus();
				return;
			}
			// A false return keeps the form open with the typed key, so the user can try again
			// after reading the log.
			if (!R.SetRegKey("LicenseKey", txtKey.Text.Trim()))
			{
				MessageBox.Show("ライセンスキーを登録できませんでした。\r\n詳細はエラーログを確認して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// キーの判定は KeyCheck に任せる（正しくなければ案内が表示される）
			R.KeyCheck();
			// The form closes whatever KeyCheck decides, so the state label is refreshed only the
			// next time the form loads.
			this.Close();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
