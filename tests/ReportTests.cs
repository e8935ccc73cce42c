/*
 * Checks the receipt list filtered by date and the report viewer's choice of layout and data,
 * inserting rows directly through ExecuteParam.
 */
using System;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using Xunit;

namespace ryosyudotnet.Tests
{
	public class ReportTests
	{
		/// <summary>
		/// The four values bind in order to the ? marks; tok_name is always the same.
		/// </summary>
		private static void Receipt(string no, DateTime date, long kingaku, long syohizei)
		{
			new ryosyudotnet().ExecuteParam("INSERT INTO tbldenpyo (den_no, den_date, tok_name, kingaku, syohizei) VALUES (?, ?, '山田', ?, ?)", no, date, kingaku, syohizei);
		}

		[Fact]
		public void NyukinListsOnlyTheRangeWithTotals()
		{
			using (new TestDb())
			using (frmNyukin f = new frmNyukin())
			{
				Receipt("D000001", new DateTime(2026, 1, 9), 1000, 47);
				Receipt("D000002", new DateTime(2026, 1, 10), 2100, 100);
				Receipt("D000003", new DateTime(2026, 1, 20), 1050, 50);
				Receipt("D000004", new DateTime(2026, 1, 21), 5000, 238);
				f.Show();
				TestDb.Field<DateTimePicker>(f, "dtpFrom").Value = new DateTime(2026, 1, 10);
				// The end carries 09:00, yet the receipt on the 20th is listed, so the range is by
				// date without time; the 9th and 21st fall outside it.
				TestDb.Field<DateTimePicker>(f, "dtpTo").Value = new DateTime(2026, 1, 20, 9, 0, 0);
				TestDb.Click(f, "btnShow_Click");
				Assert.Equal(2, TestDb.Field<DataGridView>(f, "grdNyukin").Rows.Count);
				// D000002 and D000003 only: 2100 + 1050 = 3,150 yen and 100 + 50 = 150 yen, shown
				// with thousands separators.
				Assert.Equal("2 件　金額合計 3,150 円　消費税合計 150 円", TestDb.Field<Label>(f, "lblGoukei").Text);
			}
		}

		[Fact]
		public void ViewerHandsEachReportItsRows()
		{
			using (new TestDb())
			{
				new ryosyudotnet().ExecuteParam("INSERT INTO tbltok (tok_cd, tok_name) VALUES ('0001', '山田商店')");
				Receipt("D000002", new DateTime(2026, 1, 9), 1000, 47);
				using (frmCrystalReportViewer f = new frmCrystalReportViewer())
				{
					// Type 1 gives the customer list over tbltok, and type 3 the receipt list over
					// tbldenpyo; each check looks at the wrapper type and the first row.
					f.intReportType = 1;
					f.Show();
					ReportDocument rpt = (ReportDocument)TestDb.Field<CrystalDecisions.Windows.Forms.CrystalReportViewer>(f, "crvReport").ReportSource;
					Assert.IsType<Reports.cryTokList>(rpt);
					Assert.Equal("山田商店", rpt.Table.Rows[0]["tok_name"]);
				}
				using (frmCrystalReportViewer f = new frmCrystalReportViewer())
				{
					f.intReportType = 3;
					f.Show();
					ReportDocument rpt = (ReportDocument)TestDb.Field<CrystalDecisions.Windows.Forms.CrystalReportViewer>(f, "crvReport").ReportSource;
					Assert.IsType<Reports.cryRyosyuList>(rpt);
					Assert.Equal("D000002", rpt.Table.Rows[0]["den_no"]);
				}
			}
		}
	}
}
