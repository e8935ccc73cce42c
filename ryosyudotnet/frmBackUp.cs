/*
 * Copies the database file into a folder the user picks, naming the copy after the current time.
 * The reference button fills the path from a folder browser. Run requires the trimmed path to be
 * an existing folder, then calls BackUpTo and reports either the new file's path or a failure.
 * BackUpTo returns null exactly when J.BackUp returns false.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// バックアップ。リムーバブルメディアなどに入力データ（データベースファイル）をコピーします。
	/// </summary>
	public class frmBackUp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFolder;
		private Elbelor.Controls.StandardTextBox txtFolder;
		private System.Windows.Forms.Button btnRef;
		private System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.FolderBrowserDialog fbdFolder;

		private Elbelor.Libs.libjs J = new Elbelor.Libs.libjs();

		public frmBackUp()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblFolder = new System.Windows.Forms.Label();
			this.txtFolder = new Elbelor.Controls.StandardTextBox();
			this.btnRef = new System.Windows.Forms.Button();
			this.btnRun = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.fbdFolder = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// lblFolder
			// 
			this.lblFolder.Location = new System.Drawing.Point(12, 15);
			this.lblFolder.Name = "lblFolder";
			this.lblFolder.Size = new System.Drawing.Size(56, 16);
			this.lblFolder.Text = "保存先";
			// 
			// txtFolder
			// 
			this.txtFolder.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtFolder.Location = new System.Drawing.Point(72, 12);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.Size = new System.Drawing.Size(260, 19);
			this.txtFolder.TabIndex = 0;
			// 
			// btnRef
			// 
			this.btnRef.Location = new System.Drawing.Point(338, 10);
			this.btnRef.Name = "btnRef";
			this.btnRef.Size = new System.Drawing.Size(52, 23);
			this.btnRef.TabIndex = 1;
			this.btnRef.Text = "参照";
			this.btnRef.Click += new System.EventHandler(this.btnRef_Click);
			// 
			// btnRun
			// 
			this.btnRun.Location = new System.Drawing.Point(234, 48);
			this.btnRun.Name = "btnRun";
			this.btnRun.TabIndex = 2;
			this.btnRun.Text = "実行";
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(315, 48);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// fbdFolder
			// 
			this.fbdFolder.Description = "バックアップの保存先を選択して下さい。";
			// 
			// frmBackUp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(402, 83);
			this.Controls.Add(this.lblFolder);
			this.Controls.Add(this.txtFolder);
			this.Controls.Add(this.btnRef);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBackUp";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmBackUp バックアップ";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnRef_Click(object sender, System.EventArgs e)
		{
			if (fbdFolder.ShowDialog(this) == DialogResult.OK)
			{
				txtFolder.Text = fbdFolder.SelectedPath;
			}
		}

		private void btnRun_Click(object sender, System.EventArgs e)
		{
			if (txtFolder.Text.Trim() == string.Empty || !Directory.Exists(txtFolder.Text.Trim()))
			{
				MessageBox.Show("保存先のフォルダが見つかりません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtFolder.Focus();
				return;
			}
			// The copy runs on the UI thread, so the wait cursor covers the whole synchronous
			// call.
			Cursor.Current = Cursors.WaitCursor;
			string strFile = BackUpTo(txtFolder.Text.Trim());
			Cursor.Current = Cursors.Default;
			if (strFile == null)
			{
				MessageBox.Show("バックアップできませんでした。\r\n詳細はエラーログを確認して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			MessageBox.Show(strFile + " にバックアップしました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>データベースファイルを日時付きの名前で保存先にコピーする（失敗時はnull）</summary>
		private string BackUpTo(string strFolder)
		{
			// Trailing slashes are trimmed first so the separator is not doubled. For example,
			// E:\bk\ gives E:\bk\ryosyu plus 14 digits of time down to the second, plus .mdb. Two
			// runs within one second produce the same name.
			string strFile = strFolder.TrimEnd('\\', '/') + @"\ryosyu" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".mdb";
			return J.BackUp(ryosyudotnet.strDbName, strFile) ? strFile : null;
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
