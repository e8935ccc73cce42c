using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Elbelor.Libs;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ryosyudotnet.Tests
{
	/// <summary>A temporary copy of ryosyu.mdb and a temporary registry for one test.</summary>
	public class TestDb : IDisposable
	{
		public readonly string Dir;
		public readonly string DbFile;

		static TestDb()
		{
			string reg = Path.Combine(Path.GetTempPath(), "ryosyu-reg-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", reg);
		}

		public TestDb()
		{
			Dir = Path.Combine(Path.GetTempPath(), "ryosyu-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			DbFile = Path.Combine(Dir, "ryosyu.mdb");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ryosyu.mdb"), DbFile);
			ryosyudotnet.strDbName = DbFile;
		}

		/// <summary>A libole connected to the copy.</summary>
		public libole Lib()
		{
			libole L = new libole();
			L.StrDbName = DbFile;
			L.Create_Connection();
			L.Create_Cmd();
			return L;
		}

		/// <summary>The first column of the first row of a query on the copy.</summary>
		public object Scalar(string sql)
		{
			libole L = Lib();
			L.OleCmd.CommandText = sql;
			L.OleCon.Open();
			try { return L.OleCmd.ExecuteScalar(); }
			finally { L.OleCon.Close(); }
		}

		/// <summary>Calls a private handler of a form, as its button would.</summary>
		public static void Click(Form f, string handler)
		{
			f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
		}

		/// <summary>A private field of a form.</summary>
		public static T Field<T>(Form f, string name)
		{
			return (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
		}

		public void Dispose()
		{
			try { Directory.Delete(Dir, true); } catch (IOException) { }
		}
	}
}
