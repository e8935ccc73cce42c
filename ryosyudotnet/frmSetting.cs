/*
 * Loads four registry values (DbPath, Menu, Form, Optimize) into the dialog when it loads and lets
 * the user browse for an .mdb file. On save, it checks that the file exists and that the screen
 * count is an integer of at least 1, then writes all four values back. The two checkboxes are
 * stored as "t" when checked and as an empty string when not.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// 環境設定。設定はレジストリに保存し、次回起動時から有効になります。
	/// </summary>
	public class frmSetting : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblDbPath;
		private Elbelor.Controls.StandardTextBox txtDbPath;
		private System.Windows.Forms.Button btnRef;
		private System.Windows.Forms.CheckBox chkMenu;
		private System.Windows.Forms.Label lblForm;
		private Elbelor.Controls.NumericTextBox txtForm;
		private System.Windows.Forms.CheckBox chkOptimize;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.OpenFileDialog ofdDb;

		private ryosyudotnet R = new ryosyudotnet();

		public frmSetting()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblDbPath = new System.Windows.Forms.Label();
			this.txtDbPath = new Elbelor.Controls.StandardTextBox();
			this.btnRef = new System.Windows.Forms.Button();
			this.chkMenu = new System.Windows.Forms.CheckBox();
			this.lblForm = new System.Windows.Forms.Label();
			this.txtForm = new Elbelor.Controls.NumericTextBox();
			this.chkOptimize = new System.Windows.Forms.CheckBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.ofdDb = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// lblDbPath
			// 
			this.lblDbPath.Location = new System.Drawing.Point(12, 15);
			this.lblDbPath.Name = "lblDbPath";
			this.lblDbPath.Size = new System.Drawing.Size(100, 16);
			this.lblDbPath.Text = "データベース";
			// 
			// txtDbPath
			// 
			this.txtDbPath.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtDbPath.Location = new System.Drawing.Point(116, 12);
			this.txtDbPath.Name = "txtDbPath";
			this.txtDbPath.Size = new System.Drawing.Size(280, 19);
			this.txtDbPath.TabIndex = 0;
			// 
			// btnRef
			// 
			this.btnRef.Location = new System.Drawing.Point(402, 10);
			this.btnRef.Name = "btnRef";
			this.btnRef.Size = new System.Drawing.Size(52, 23);
			this.btnRef.TabIndex = 1;
			this.btnRef.Text = "参照";
			this.btnRef.Click += new System.EventHandler(this.btnRef_Click);
			// 
			// chkMenu
			// 
			this.chkMenu.Location = new System.Drawing.Point(116, 40);
			this.chkMenu.Name = "chkMenu";
			this.chkMenu.Size = new System.Drawing.Size(280, 20);
			this.chkMenu.TabIndex = 2;
			this.chkMenu.Text = "起動時にメニューを表示";
			// 
			// lblForm
			// 
			this.lblForm.Location = new System.Drawing.Point(12, 71);
			this.lblForm.Name = "lblForm";
			this.lblForm.Size = new System.Drawing.Size(100, 16);
			this.lblForm.Text = "同時に開く画面数";
			// 
			// txtForm
			// 
			this.txtForm.Location = new System.Drawing.Point(116, 68);
			this.txtForm.MaxLength = 2;
			this.txtForm.Name = "txtForm";
			this.txtForm.Size = new System.Drawing.Size(40, 19);
			this.txtForm.TabIndex = 3;
			this.txtForm.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chkOptimize
			// 
			this.chkOptimize.Location = new System.Drawing.Point(116, 96);
			this.chkOptimize.Name = "chkOptimize";
			this.chkOptimize.Size = new System.Drawing.Size(280, 20);
			this.chkOptimize.TabIndex = 4;
			this.chkOptimize.Text = "終了時に最適化を確認";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(298, 128);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 5;
			this.btnSave.Text = "登録";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(379, 128);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// ofdDb
			// 
			this.ofdDb.Filter = "データベース (*.mdb)|*.mdb";
			// 
			// frmSetting
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(466, 163);
			this.Controls.Add(this.lblDbPath);
			this.Controls.Add(this.txtDbPath);
			this.Controls.Add(this.btnRef);
			this.Controls.Add(this.chkMenu);
			this.Controls.Add(this.lblForm);
			this.Controls.Add(this.txtForm);
			this.Controls.Add(this.chkOptimize);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSetting";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmSetting 環境設定";
			this.Load += new System.EventHandler(this.frmSetting_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmSetting_Load(object sender, System.EventArgs e)
		{
			txtDbPath.Text = R.GetRegKey("DbPath");
			// frmMdi_Load は Menu が空文字のときだけメニューを開かない
			chkMenu.Checked = R.GetRegKey("Menu") != string.Empty;
			// An empty or null Form value falls back to ryosyudotnet.intForm.
			txtForm.Text = string.IsNullOrEmpty(R.GetRegKey("Form")) ? ryosyudotnet.intForm.ToString() : R.GetRegKey("Form");
			// Only the exact value "t" ticks the box, which matches what btnSave_Click writes; any
			// other stored text leaves it unticked.
			chkOptimize.Checked = R.GetRegKey("Optimize") == "t";
		}

		private void btnRef_Click(object sender, System.EventArgs e)
		{
			if (ofdDb.ShowDialog(this) == DialogResult.OK)
			{
				txtDbPath.Text = ofdDb.FileName;
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// An empty path also fails File.Exists, so the path cannot be saved blank.
			if (!File.Exists(txtDbPath.Text))
			{
				MessageBox.Show("データベースファイルが見つかりません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtDbPath.Focus();
				return;
			}
			int intForm;
			// Text such as "0" or "abc" is rejected here. Text such as "05" parses to 5 and is
			// saved as "5". MaxLength 2 caps the value at 99.
			if (!int.TryParse(txtForm.Text, out intForm) || intForm < 1)
			{
				MessageBox.Show("同時に開く画面数を1以上の整数で入力して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtForm.Focus();
				return;
			}
			// The && chain stops at the first SetRegKey that returns false. If DbPath fails,
			// nothing is written; if Optimize fails, the first three keys are already saved.
			if (!(R.SetRegKey("DbPath", txtDbPath.Text) && R.SetRegKey("Menu", chkMenu.Checked ? "t" : string.Empty)
				&& R.SetRegKey("Form", intForm.ToString()) && R.SetRegKey("Optimize", chkOptimize.Checked ? "t" : string.Empty)))
			{
				MessageBox.Show("設定を保存できませんでした。\r\n詳細はエラーログを確認して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The dialog closes only after all four writes have succeeded.
			this.Close();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
