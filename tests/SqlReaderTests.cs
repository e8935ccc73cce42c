/*
 * Covers the SQL tool form and the export helpers. A query fills the result grid and can be
 * written to CSV, a non-query reports its affected-row count, an INSERT script written from a
 * table re-creates its rows including NULLs, and both CSV writers double quotes inside quoted
 * fields.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ryosyudotnet.Tests
{
	public class SqlReaderTests
	{
		[Fact]
		public void SelectFillsGridUpdateCountsAndCsvWritesRows()
		{
			using (TestDb db = new TestDb())
			using (frmSqlReader f = new frmSqlReader())
			{
				f.Show();
				ComboBox cmbTable = TestDb.Field<ComboBox>(f, "cmbTable");
				Assert.Contains("tblkeisyo", cmbTable.Items.Cast<string>());
				cmbTable.SelectedItem = "tblkeisyo";
				// Picking a table fills the SQL box with a SELECT of all its columns.
				Assert.Equal("SELECT * FROM tblkeisyo", TestDb.Field<TextBox>(f, "txtSql").Text);
				TestDb.Click(f, "btnRun_Click");
				Assert.Equal(2, TestDb.Field<DataGridView>(f, "grdResult").Rows.Count);

				string csv = Path.Combine(db.Dir, "out.csv");
				f.GetType().GetMethod("ExportCsv", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { csv });
				// One header line holding the single column name, plus the two seeded honorifics.
				Assert.Equal(3, File.ReadAllLines(csv).Length);
				Assert.Equal("keisyo", File.ReadAllLines(csv)[0]);

				TestDb.Field<TextBox>(f, "txtSql").Text = "UPDATE tblsetting SET syohizeiritu = 10";
				TestDb.Click(f, "btnRun_Click");
				// An UPDATE shows a count instead of rows; the one settings row gives 1.
				Assert.StartsWith("1 件", TestDb.Field<Label>(f, "lblResult").Text);
				Assert.Equal(10L, db.Scalar("SELECT syohizeiritu FROM tblsetting"));
			}
		}

		[Fact]
		public void InsertScriptWritesNullsAsSqlThatReadsBack()
		{
			using (TestDb db = new TestDb())
			{
				ryosyudotnet R = new ryosyudotnet();
				R.ExecuteParam("INSERT INTO tbldenpyo (den_no, den_date) VALUES ('D000001', ?)", new DateTime(2026, 4, 1));
				// Each receipt leaves a different column NULL, so the script must write NULL for
				// both a date and a number.
				R.ExecuteParam("INSERT INTO tbldenpyo (den_no, kingaku) VALUES ('D000002', 1080)");
				string file = Path.Combine(db.Dir, "tbldenpyo.sql");
				// The return value is the number of rows written, and each line of the file is a
				// statement that inserts one row.
				Assert.Equal(2, db.Lib().InsertScript("tbldenpyo", file, string.Empty));
				db.Lib().ExecuteSQL("DELETE FROM tbldenpyo");
				foreach (string line in File.ReadAllLines(file))
				{
					Assert.Equal(1, db.Lib().ExecuteSQL(line));
				}
				Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM tbldenpyo WHERE den_no = 'D000001' AND kingaku IS NULL"));
				Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM tbldenpyo WHERE den_no = 'D000002' AND den_date IS NULL AND kingaku = 1080"));
			}
		}

		[Fact]
		public void QuotedCsvDoublesEmbeddedQuotes()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ryosyu-csv-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				DataTable dt = new DataTable();
				dt.Columns.Add("tadasi");
				dt.Rows.Add("say \"hi\", please");
				Elbelor.Libs.libjs J = new Elbelor.Libs.libjs();
				Assert.True(J.ExportCsv(dt, Path.Combine(dir, "a.csv"), false, true));
				Assert.True(J.ExportCsvForm(dt, Path.Combine(dir, "b.csv"), false, true));
				// Both writers quote the field and double each quote inside it, so the comma stays
				// part of the value.
				Assert.Equal("\"say \"\"hi\"\", please\"", File.ReadAllLines(Path.Combine(dir, "a.csv"))[0]);
				Assert.Equal("\"say \"\"hi\"\", please\"", File.ReadAllLines(Path.Combine(dir, "b.csv"))[0]);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
