// Stand-in for JRO (Jet and Replication Objects), which can't be had here. CompactDatabase compacts
// the SQLite file named by the source's "Data Source=" into the target's file (VACUUM INTO).
using System.Data.OleDb;
using Mono.Data.Sqlite;

namespace JRO
{
	/// <summary>Stand-in: the Jet engine's compaction.</summary>
	public interface JetEngine
	{
		void CompactDatabase(string SourceConnection, string Destconnection);
	}

	/// <summary>Stand-in: compacts a database into a new file.</summary>
	public class JetEngineClass : JetEngine
	{
		public virtual void CompactDatabase(string SourceConnection, string Destconnection)
		{
			OleDbConnection source = new OleDbConnection();
			source.ConnectionString = SourceConnection;
			source.Open();
			try
			{
				SqliteCommand cmd = source.Inner.CreateCommand();
				cmd.CommandText = "VACUUM INTO @target";
				cmd.Parameters.Add(new SqliteParameter("@target", OleDbConnection.FilePath(Destconnection)));
				cmd.ExecuteNonQuery();
			}
			finally
			{
				source.Close();
			}
		}
	}
}
