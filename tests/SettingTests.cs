/*
 * Checks the settings forms: the tax-rate form shows and stores the rate as a whole percent, the
 * settings form stores four values read back with GetRegKey, and the error-log form shows a line
 * written by WriteErrLog.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace ryosyudotnet.Tests
{
	public class SettingTests
	{
		[Fact]
		public void SyohizeiChangeStoresRateAndSetsIt()
		{
			using (TestDb db = new TestDb())
			using (frmSyohizei f = new frmSyohizei())
			{
				try
				{
					f.Show();
					Assert.Equal("5", TestDb.Field<TextBox>(f, "txtRitu").Text);
					TestDb.Field<TextBox>(f, "txtRitu").Text = "8";
					TestDb.Click(f, "btnChange_Click");
					Assert.Equal(8L, db.Scalar("SELECT syohizeiritu FROM tblsetting"));
					// Stored as 8 but held in memory as the fraction 0.08, compared to ten decimal
					// places; the shared static is reset to 0.05 afterwards.
					Assert.Equal(0.08, ryosyudotnet.dblSyohiZeiritu, 10);
				}
				finally
				{
					ryosyudotnet.dblSyohiZeiritu = 0.05;
				}
			}
		}

		[Fact]
		public void SettingSaveWritesTheFourValues()
		{
			using (TestDb db = new TestDb())
			using (frmSetting f = new frmSetting())
			{
				f.Show();
				TestDb.Field<TextBox>(f, "txtDbPath").Text = db.DbFile;
				TestDb.Field<CheckBox>(f, "chkMenu").Checked = false;
				TestDb.Field<TextBox>(f, "txtForm").Text = "3";
				TestDb.Field<CheckBox>(f, "chkOptimize").Checked = true;
				TestDb.Click(f, "btnSave_Click");
				ryosyudotnet R = new ryosyudotnet();
				Assert.Equal(db.DbFile, R.GetRegKey("DbPath"));
				// An unchecked menu box is stored as an empty string and a checked one as "t".
				Assert.Equal(string.Empty, R.GetRegKey("Menu"));
				Assert.Equal("3", R.GetRegKey("Form"));
				Assert.Equal("t", R.GetRegKey("Optimize"));
			}
		}

		[Fact]
		public void ErrLogShowsWhatWriteErrLogWrote()
		{
			string mark = "テスト " + Guid.NewGuid().ToString("N");
			new Elbelor.Libs.libjs().WriteErrLog("SettingTests", mark);
			using (frmErrLog f = new frmErrLog())
			{
				f.Show();
				Assert.Contains(mark, TestDb.Field<TextBox>(f, "txtLog").Text);
			}
		}
	}
}
