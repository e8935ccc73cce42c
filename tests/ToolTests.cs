/*
 * Checks two maintenance forms against a fresh database copy. Each test opens a TestDb, which
 * points ryosyudotnet.strDbName at the copy, then calls a private form method by reflection and
 * checks the outcome with direct queries.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace ryosyudotnet.Tests
{
	public class ToolTests
	{
		/// <summary>
		/// Finds a private instance method by name and invokes it with args as its parameters.
		/// </summary>
		private static object Call(object f, string name, params object[] args)
		{
			return f.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, args);
		}

		[Fact]
		public void DeleteRemovesOnlyReceiptsBeforeTheDate()
		{
			using (TestDb db = new TestDb())
			using (frmDelete f = new frmDelete())
			{
				ryosyudotnet R = new ryosyudotnet();
				R.ExecuteParam("INSERT INTO tbldenpyo (den_no, den_date) VALUES ('D000001', ?)", new DateTime(2026, 3, 31));
				R.ExecuteParam("INSERT INTO tbldenpyo (den_no, den_date) VALUES ('D000002', ?)", new DateTime(2026, 4, 1));
				// Only D000001 (31 March) falls before 1 April, so one row is expected; the row
				// dated exactly on the cutoff stays.
				Assert.Equal(1, Call(f, "DeleteBefore", new DateTime(2026, 4, 1)));
				Assert.Equal("D000002", db.Scalar("SELECT den_no FROM tbldenpyo"));
			}
		}

		[Fact]
		public void BackUpWritesACopyWithTheSameRows()
		{
			using (TestDb db = new TestDb())
			using (frmBackUp f = new frmBackUp())
			{
				db.Lib().ExecuteSQL("INSERT INTO tblkeisyo (keisyo) VALUES ('殿')");
				string dir = Path.Combine(db.Dir, "backup");
				Directory.CreateDirectory(dir);
				// BackUpTo is expected to return the path of the file it wrote into dir.
				string file = (string)Call(f, "BackUpTo", dir);
				Assert.NotNull(file);
				Elbelor.Libs.libole L = new Elbelor.Libs.libole();
				L.StrDbName = file;
				Assert.True(L.Create_Connection());
				L.Create_Cmd();
				L.OleCmd.CommandText = "SELECT COUNT(*) FROM tblkeisyo";
				L.OleCon.Open();
				// Three rows are expected: the one inserted above plus the two the copied database
				// is expected to hold already.
				Assert.Equal(3L, L.OleCmd.ExecuteScalar());
				L.OleCon.Close();
			}
		}
	}
}
