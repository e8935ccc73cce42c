// Stand-in for System.Data.OleDb with Jet's provider, which can't be had here (Mono's OleDb throws
// NotImplementedException). It gives the OleDb members that the program calls and hands each call on
// to Mono.Data.Sqlite: the file after "Data Source=" is an SQLite database.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>Stand-in: an error of the provider.</summary>
	public class OleDbException : Exception
	{
		public OleDbException(string message) : base(message) { }
	}

	/// <summary>Stand-in: the schema rowsets that GetOleDbSchemaTable answers.</summary>
	public sealed class OleDbSchemaGuid
	{
		public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
		public static readonly Guid Indexes = new Guid("c8b5221e-5cf3-11ce-ade5-00aa0044773d");
		public static readonly Guid Primary_Keys = new Guid("c8b5224a-5cf3-11ce-ade5-00aa0044773d");
		public static readonly Guid Provider_Types = new Guid("c8b5222c-5cf3-11ce-ade5-00aa0044773d");
	}

	/// <summary>Stand-in: a connection to the SQLite file named by Data Source.</summary>
	public sealed class OleDbConnection
	{
		private string connectionString = "";
		internal SqliteConnection Inner;

		public OleDbConnection() { }

		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; Inner = null; }
		}

		/// <summary>A value of the connection string, e.g. "Data Source".</summary>
		internal static string Part(string strCon, string key)
		{
			foreach (string part in strCon.Split(';'))
			{
				int i = part.IndexOf('=');
				if (i > 0 && string.Equals(part.Substring(0, i).Trim(), key, StringComparison.OrdinalIgnoreCase))
					return part.Substring(i + 1).Trim();
			}
			return "";
		}

		/// <summary>The database file, backslashes mapped to '/'.</summary>
		internal static string FilePath(string strCon)
		{
			return Part(strCon, "Data Source").Replace('\\', '/');
		}

		public string DataSource { get { return FilePath(connectionString); } }
		public string Provider { get { return Part(connectionString, "Provider"); } }
		public string Database { get { return Path.GetFileNameWithoutExtension(DataSource); } }
		public string ServerVersion { get { return Inner.ServerVersion; } }
		public ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }

		/// <summary>As with Jet, a missing file fails: no new empty database is made.</summary>
		public void Open()
		{
			string path = DataSource;
			if (!File.Exists(path))
				throw new OleDbException("ファイル '" + path + "' が見つかりません。");
			if (Inner == null)
				Inner = new SqliteConnection("Data Source=" + path + ";Version=3");
			Inner.Open();
		}

		public void Close()
		{
			if (Inner != null) Inner.Close();
		}

		public OleDbTransaction BeginTransaction()
		{
			return new OleDbTransaction(Inner.BeginTransaction());
		}

		/// <summary>Tables (restriction 3: "TABLE" or "VIEW"), Indexes, Primary_Keys and Provider_Types.</summary>
		public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
		{
			DataTable dt = new DataTable();
			if (schema == OleDbSchemaGuid.Provider_Types)
			{
				dt.Columns.Add("TYPE_NAME");
				foreach (string t in new string[] { "INTEGER", "REAL", "TEXT", "BLOB", "DATETIME" })
					dt.Rows.Add(t);
				return dt;
			}
			SqliteCommand cmd = Inner.CreateCommand();
			if (schema == OleDbSchemaGuid.Tables)
			{
				cmd.CommandText = "SELECT NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, name AS TABLE_NAME, UPPER(type) AS TABLE_TYPE FROM sqlite_master WHERE UPPER(type) = @type AND name NOT LIKE 'sqlite_%' ORDER BY name";
				cmd.Parameters.Add(new SqliteParameter("@type", restrictions.Length > 3 && restrictions[3] != null ? restrictions[3].ToString() : "TABLE"));
			}
			else if (schema == OleDbSchemaGuid.Indexes)
				cmd.CommandText = "SELECT tbl_name AS TABLE_NAME, name AS INDEX_NAME FROM sqlite_master WHERE type = 'index' ORDER BY tbl_name";
			else if (schema == OleDbSchemaGuid.Primary_Keys)
			{
				dt.Columns.Add("TABLE_NAME");
				dt.Columns.Add("COLUMN_NAME");
				foreach (DataRow t in GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }).Rows)
				{
					cmd.CommandText = "PRAGMA table_info(\"" + t["TABLE_NAME"].ToString().Replace("\"", "\"\"") + "\")";
					using (SqliteDataReader rs = cmd.ExecuteReader())
						while (rs.Read())
							if (Convert.ToInt32(rs["pk"]) > 0) dt.Rows.Add(t["TABLE_NAME"], rs["name"]);
				}
				return dt;
			}
			else
				throw new OleDbException("未対応のスキーマです。");
			using (SqliteDataReader rs = cmd.ExecuteReader())
				dt.Load(rs);
			return dt;
		}
	}

	/// <summary>Stand-in: a transaction of the connection.</summary>
	public sealed class OleDbTransaction
	{
		internal SqliteTransaction Inner;
		internal OleDbTransaction(SqliteTransaction inner) { Inner = inner; }
		public void Commit() { Inner.Commit(); }
		public void Rollback() { Inner.Rollback(); }
	}

	/// <summary>Stand-in: positional ("?") parameters, as with OleDb; names are not used.</summary>
	public sealed class OleDbParameterCollection
	{
		internal List<object> Values = new List<object>();
		public void AddWithValue(string parameterName, object value) { Values.Add(value ?? DBNull.Value); }
	}

	/// <summary>Stand-in: a command run on the SQLite connection.</summary>
	public sealed class OleDbCommand
	{
		private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand() { }
		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			CommandText = cmdText;
			Connection = connection;
		}

		public string CommandText { get; set; }
		public OleDbConnection Connection { get; set; }
		public OleDbTransaction Transaction { get; set; }
		public OleDbParameterCollection Parameters { get { return parameters; } }

		/// <summary>The SQLite command with the text, transaction and parameter values of this one.</summary>
		internal SqliteCommand ToSqlite()
		{
			if (Connection == null || Connection.Inner == null)
				throw new InvalidOperationException("接続が開かれていません。");
			SqliteCommand cmd = Connection.Inner.CreateCommand();
			cmd.CommandText = CommandText;
			if (Transaction != null) cmd.Transaction = Transaction.Inner;
			foreach (object v in parameters.Values)
				cmd.Parameters.Add(new SqliteParameter { Value = v });
			return cmd;
		}

		public object ExecuteScalar() { return ToSqlite().ExecuteScalar(); }
		public int ExecuteNonQuery() { return ToSqlite().ExecuteNonQuery(); }
		public OleDbDataReader ExecuteReader() { return new OleDbDataReader(ToSqlite().ExecuteReader()); }
	}

	/// <summary>Stand-in: a forward-only reader over the SQLite reader.</summary>
	public sealed class OleDbDataReader
	{
		internal SqliteDataReader Inner;
		internal OleDbDataReader(SqliteDataReader inner) { Inner = inner; }

		public bool Read() { return Inner.Read(); }
		public void Close() { Inner.Close(); }
		public int FieldCount { get { return Inner.FieldCount; } }
		public string GetName(int i) { return Inner.GetName(i); }
		public Type GetFieldType(int i) { return Inner.GetFieldType(i); }
		public object this[int i] { get { return Inner[i]; } }
		public object this[string name] { get { return Inner[name]; } }
	}

	/// <summary>Stand-in: fills a table with its select command (libole also sets the other three).</summary>
	public sealed class OleDbDataAdapter
	{
		public OleDbCommand SelectCommand { get; set; }
		public OleDbCommand InsertCommand { get; set; }
		public OleDbCommand UpdateCommand { get; set; }
		public OleDbCommand DeleteCommand { get; set; }

		public int Fill(DataTable dataTable)
		{
			OleDbConnection con = SelectCommand.Connection;
			bool opened = con.State != ConnectionState.Open;
			if (opened) con.Open();
			try { return new SqliteDataAdapter(SelectCommand.ToSqlite()).Fill(dataTable); }
			finally { if (opened) con.Close(); }
		}
	}

	/// <summary>Stand-in: the command builder that libole.Create_Cb makes for the adapter.</summary>
	public sealed class OleDbCommandBuilder
	{
		public OleDbCommandBuilder(OleDbDataAdapter adapter) { }
		public void RefreshSchema() { }
	}
}
