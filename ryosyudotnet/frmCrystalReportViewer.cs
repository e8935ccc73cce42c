/*
 * Shows one of four list reports in a viewer that fills the form. The caller sets intReportType
 * before the form loads. Load uses it to choose the caption, report class and query, fetches the
 * rows, wraps the table in a DataSet and hands the bound report to the viewer.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace ryosyudotnet
{
	/// <summary>
	/// レポートの表示。intReportType 0:社印一覧表 1:発行先一覧表 2:発行元一覧表 3:領収書発行一覧表
	/// </summary>
	public class frmCrystalReportViewer : System.Windows.Forms.Form
	{
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crvReport;

		private ryosyudotnet R = new ryosyudotnet();
		public int intReportType;// レポートの種類

		public frmCrystalReportViewer()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.crvReport = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.SuspendLayout();
			// 
			// crvReport
			// 
			this.crvReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.crvReport.Name = "crvReport";
			this.crvReport.TabIndex = 0;
			// 
			// frmCrystalReportViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(720, 480);
			this.Controls.Add(this.crvReport);
			this.Name = "frmCrystalReportViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmCrystalReportViewer レポート";
			this.Load += new System.EventHandler(this.frmCrystalReportViewer_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmCrystalReportViewer_Load(object sender, System.EventArgs e)
		{
			ReportClass rpt;
			string strSql;
			switch (intReportType)
			{
				case 0:
					this.Text = "frmCrystalReportViewer 社印一覧表";
					rpt = new Reports.cryInkanList();
					strSql = "SELECT * FROM tblinkan ORDER BY inkan_no ";
					break;
				case 1:
					this.Text = "frmCrystalReportViewer 発行先一覧表";
					rpt = new Reports.cryTokList();
					strSql = "SELECT * FROM tbltok ORDER BY tok_cd ";
					break;
				case 2:
					this.Text = "frmCrystalReportViewer 発行元一覧表";
					rpt = new Reports.cryMyList();
					strSql = "SELECT * FROM tblmydata ORDER BY my_cd ";
					break;
				// Any value other than 0, 1 or 2, including 3, shows the receipt issue list.
				default:
					this.Text = "frmCrystalReportViewer 領収書発行一覧表";
					rpt = new Reports.cryRyosyuList();
					// The LEFT JOIN keeps receipts whose my_cd has no matching issuer row. Their
					// my_name is then null.
					strSql = "SELECT d.*, m.my_name FROM tbldenpyo d LEFT JOIN tblmydata m ON d.my_cd = m.my_cd ORDER BY d.den_date, d.den_no ";
					break;
			}
			DataTable dt = R.GetTable(strSql);
			// If the query fails, the form still opens, but the viewer has no report to show.
			if (dt == null) { return; }
			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
			rpt.SetDataSource(ds);
			crvReport.ReportSource = rpt;
		}
	}
}
