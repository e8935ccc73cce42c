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
				Assert.Equal("SELECT * FROM tblkeisyo", TestDb.Field<TextBox>(f, "txtSql").Text);
				TestDb.Click(f, "btnRun_Click");
				Assert.Equal(2, TestDb.Field<DataGridView>(f, "grdResult").Rows.Count);

				string csv = Path.Combine(db.Dir, "out.csv");
				f.GetType().GetMethod("ExportCsv", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { csv });
				Assert.Equal(3, File.ReadAllLines(csv).Length);
				Assert.Equal("keisyo", File.ReadAllLines(csv)[0]);

				TestDb.Field<TextBox>(f, "txtSql").Text = "UPDATE tblsetting SET syohizeiritu = 10";
				TestDb.Click(f, "btnRun_Click");
				Assert.StartsWith("1 件", TestDb.Field<Label>(f, "lblResult").Text);
				Assert.Equal(10L, db.Scalar("SELECT syohizeiritu FROM tblsetting"));
			}
		}
	}
}
