/*
 * Displays the err.log file from the application's startup folder in a read-only, non-wrapping
 * text box, reading it once when the form loads.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// エラーログ。実行ファイルと同じ場所の err.log を表示します。
	/// </summary>
	public class frmErrLog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtLog;
		private System.Windows.Forms.Button btnClose;

		public frmErrLog()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.txtLog = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtLog
			// 
			this.txtLog.Location = new System.Drawing.Point(12, 12);
			this.txtLog.Multiline = true;
			this.txtLog.Name = "txtLog";
			this.txtLog.ReadOnly = true;
			this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtLog.Size = new System.Drawing.Size(560, 320);
			this.txtLog.TabStop = false;
			this.txtLog.WordWrap = false;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(497, 340);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmErrLog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(584, 375);
			this.Controls.Add(this.txtLog);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmErrLog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmErrLog エラーログ";
			this.Load += new System.EventHandler(this.frmErrLog_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmErrLog_Load(object sender, System.EventArgs e)
		{
			// WriteErrLog と同じ場所・同じ文字コードで読む
			string strPath = Application.StartupPath.EndsWith(@"\") ? Application.StartupPath + "err.log" : Application.StartupPath + @"\err.log";
			// A missing file gives an empty box instead of an exception from ReadAllText.
			txtLog.Text = File.Exists(strPath) ? File.ReadAllText(strPath, Encoding.Default) : string.Empty;
			txtLog.SelectionStart = txtLog.TextLength;
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
