/*
 * Drives the receipt form end to end: fills its fields, confirms the receipt, then prints it
 * through the text-writing report and checks the console output. The tax rate is a static field
 * shared by every form and test, so it is set here and put back to 0.05 in finally.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ryosyudotnet.Tests
{
	public class DenpyoTests
	{
		[Fact]
		public void KakuteiStoresReceiptWithTaxAndPrintHandsItToTheLayout()
		{
			using (TestDb db = new TestDb())
			using (frmDenpyo f = new frmDenpyo())
			{
				db.Lib().ExecuteSQL("INSERT INTO tblmydata (my_cd, my_name) VALUES ('0001', '株式会社テスト')");
				ryosyudotnet.dblSyohiZeiritu = 0.08;
				try
				{
					f.Show();
					TestDb.Field<ComboBox>(f, "cmbTok").Text = "山田商店";
					TestDb.Field<ComboBox>(f, "cmbKeisyo").Text = "御中";
					// pasted text that only double.TryParse takes
					TestDb.Field<TextBox>(f, "txtKingaku").Text = "1e5";
					Assert.Equal("0", TestDb.Field<Label>(f, "lblSyohizei").Text);
					TestDb.Field<TextBox>(f, "txtKingaku").Text = "1080";
					// At 8% the amount is taken as tax-inclusive: 1080 − 1080 / 1.08 = 1080 − 1000
					// = 80.
					Assert.Equal("80", TestDb.Field<Label>(f, "lblSyohizei").Text);
					TestDb.Click(f, "btnKakutei_Click");
					Assert.Equal("D000001", TestDb.Field<Label>(f, "lblDenNo").Text);
					Assert.Equal(80L, db.Scalar("SELECT syohizei FROM tbldenpyo WHERE den_no = 'D000001' AND kingaku = 1080 AND my_cd = '0001' AND keisyo = '御中'"));

					// Style index 2 picks the third layout, cryDenpyo3.rpt, and the tax rate
					// reaches it as the whole percent 8; standard output is swapped for a
					// StringWriter to capture the printed text.
					TestDb.Field<ComboBox>(f, "cmbYousiki").SelectedIndex = 2;
					TextWriter stdout = Console.Out;
					StringWriter printed = new StringWriter();
					Console.SetOut(printed);
					try { TestDb.Click(f, "btnPrint_Click"); }
					finally { Console.SetOut(stdout); }
					string text = printed.ToString();
					Assert.Contains("[cryDenpyo3.rpt]", text);
					Assert.Contains("paramSyohizei = 8", text);
					Assert.Contains("den_no=D000001", text);
					Assert.Contains("my_name=株式会社テスト", text);
				}
				finally
				{
					ryosyudotnet.dblSyohiZeiritu = 0.05;
				}
			}
		}
	}
}
