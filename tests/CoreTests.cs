/*
 * Exercises the data helpers against a fresh TestDb database: shared numbering of receipt numbers
 * and codes, a write and read round trip through libole, connecting to a missing file, and
 * compaction.
 */
using System.IO;
using Xunit;

namespace ryosyudotnet.Tests
{
	public class CoreTests
	{
		[Fact]
		public void GetDenNoAndGetCodeShareOneSequence()
		{
			using (new TestDb())
			{
				ryosyudotnet R = new ryosyudotnet();
				Assert.Equal("D000001", R.GetDenNo());
				Assert.Equal("D000002", R.GetDenNo());
				// GetCode continues the counter that GetDenNo left at 2, so it yields 3, padded to
				// four digits with no prefix.
				Assert.Equal("0003", R.GetCode());
			}
		}

		[Fact]
		public void ExecuteSqlAndReaderRoundTripARow()
		{
			using (TestDb db = new TestDb())
			{
				Elbelor.Libs.libole L = db.Lib();
				Assert.Equal(1, L.ExecuteSQL("INSERT INTO tblkeisyo (keisyo) VALUES ('殿')"));
				L.OleCmd.CommandText = "SELECT keisyo FROM tblkeisyo WHERE keisyo = '殿'";
				L.OleCon.Open();
				Assert.True(L.Create_Reader());
				Assert.True(L.OleRs.Read());
				Assert.Equal("殿", L.OleRs["keisyo"]);
				L.OleRs.Close();
				L.OleCon.Close();
				// a failing statement gives -1
				Assert.Equal(-1, L.ExecuteSQL("INSERT INTO nosuchtable VALUES (1)"));
			}
		}

		[Fact]
		public void MissingDatabaseFileFailsToConnectAndMakesNoFile()
		{
			string path = Path.Combine(Path.GetTempPath(), "nosuch-ryosyu.mdb");
			Elbelor.Libs.libole L = new Elbelor.Libs.libole();
			L.StrDbName = path;
			Assert.False(L.Create_Connection());
			Assert.False(File.Exists(path));
			// A new libole whose StrDbName was never set is expected to fail Create_Catalog too.
			Assert.False(new Elbelor.Libs.libole().Create_Catalog());
		}

		[Fact]
		public void MdbOptimizationKeepsRowsAndRemovesTheTemporaryFile()
		{
			using (TestDb db = new TestDb())
			{
				Elbelor.Libs.libole L = db.Lib();
				L.ExecuteSQL("INSERT INTO tblkeisyo (keisyo) VALUES ('殿')");
				string dir = System.Windows.Forms.Application.StartupPath;
				int before = Directory.GetFiles(dir, "db*.mdb").Length;
				Assert.True(L.MdbOptimization(db.DbFile, true));
				// The fresh database already holds two honorifics, so the one insert makes three,
				// and the count proves compaction kept every row.
				Assert.Equal(3L, db.Scalar("SELECT COUNT(*) FROM tblkeisyo"));
				// Compaction must not leave a db*.mdb file behind in the startup folder, so the
				// count is the same before and after.
				Assert.Equal(before, Directory.GetFiles(dir, "db*.mdb").Length);
			}
		}
	}
}
