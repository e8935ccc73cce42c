/*
 * Shows progress in a dialog with no control box, as a bar and an "n / max 件" label. Callers set
 * MinValue and MaxValue, then call InitialValueSet. After that, for each step they set
 * PresentValue and call PresentLocationSet and ShowCounter.
 */
using System;
using System.Windows.Forms;

namespace Elbelor.Libs
{
	/// <summary>
	/// 処理の進み具合を表示するフォーム（ExportCsvForm が使用）
	/// </summary>
	public class frmProgressBar : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar prgBar;
		private System.Windows.Forms.Label lblCounter;

		public int MinValue;// 最小値
		public int MaxValue;// 最大値
		public int PresentValue;// 現在値

		public frmProgressBar()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.prgBar = new System.Windows.Forms.ProgressBar();
			this.lblCounter = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// prgBar
			// 
			this.prgBar.Location = new System.Drawing.Point(12, 12);
			this.prgBar.Name = "prgBar";
			this.prgBar.Size = new System.Drawing.Size(320, 20);
			// 
			// lblCounter
			// 
			this.lblCounter.Location = new System.Drawing.Point(12, 40);
			this.lblCounter.Name = "lblCounter";
			this.lblCounter.Size = new System.Drawing.Size(320, 16);
			// 
			// frmProgressBar
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(344, 66);
			this.ControlBox = false;
			this.Controls.Add(this.lblCounter);
			this.Controls.Add(this.prgBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmProgressBar";
			this.ShowInTaskbar = false;
			this.Text = "処理中";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>最小値・最大値を設定し、現在値を最小値に戻す</summary>
		public void InitialValueSet()
		{
			prgBar.Minimum = MinValue;
			prgBar.Maximum = MaxValue;
			prgBar.Value = MinValue;
		}

		/// <summary>現在値をバーに表示</summary>
		public void PresentLocationSet()
		{
			// Clamps to the bar's range, because ProgressBar.Value throws outside
			// Minimum..Maximum. For example, 120 on a 0..100 bar shows 100.
			prgBar.Value = Math.Min(Math.Max(PresentValue, prgBar.Minimum), prgBar.Maximum);
		}

		/// <summary>現在値と最大値を表示</summary>
		public void ShowCounter()
		{
			lblCounter.Text = PresentValue.ToString() + " / " + MaxValue.ToString() + " 件";
		}
	}
}
