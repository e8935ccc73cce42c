/*
 * Manages one Jet OLE DB connection to an Access .mdb file and provides helpers around it:
 * compacting the file, building and testing the connection string, creating commands, a reader, an
 * adapter and a command builder, running one SQL statement in a transaction, loading schema
 * information into a DataSet, and writing a table out as INSERT statements. The public ADO.NET
 * fields are shared state and must be built in order. Create_Connection sets OleCon from
 * StrDbName, StrUserName and StrPasswd, the Create_Cmd methods bind commands to OleCon,
 * Create_Adapter wires four of them into OleDa, and Create_Cb builds on OleDa. Most methods catch
 * their own errors, log them with WriteErrLog to err.log in the startup folder, and report failure
 * as false or -1. Methods that open OleCon close it again before they return.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using System.Text;
using JRO;

namespace Elbelor.Libs
{
    public class libole : libio
    {
        /// <summary>
        /// Connection string last built by Create_Connection. It is null until that method runs and
        /// can be read only through StrCon.
        /// </summary>
        private string strCon = null;
        private string strDbName = null;
        private string strHostName = null;
        private string strUserName = null;
        private string strPasswd = null;
        private string strPortNo = null;

        /// <summary>
        /// Null until Create_Connection runs. The null checks in the Create_Cmd methods, ExecuteSQL
        /// and Create_Catalog test this field.
        /// </summary>
        public OleDbConnection OleCon = null;
        /// <summary>
        /// Set by Create_Reader from OleCmd. InsertScript closes it in its finally block.
        /// </summary>
        public OleDbDataReader OleRs = null;
        public OleDbDataAdapter OleDa;
        public OleDbCommandBuilder OleCb = null;
        public OleDbCommand OleCmd;
        public OleDbCommand OleCmdSelect;
        public OleDbCommand OleCmdInsert;
        public OleDbCommand OleCmdDelete;
        public OleDbCommand OleCmdUpdate;
        /// <summary>
        /// Replaced by a new DataSet on each Create_Catalog call and filled with the tables
        /// DATABASE, TABLES, VIEWS, INDEXES, PKEYS and TYPES.
        /// </summary>
        public DataSet dsCatalog = null;

        #region MDBの圧縮
        /// <summary>
        /// Has Jet write a compacted copy of strMdbFile to a temporary .mdb in the startup folder,
        /// then copies that copy back over strMdbFile. When DeleteTempFile is false, the temporary
        /// file stays on disk. Returns false and logs the message if deletion, compaction or the
        /// copy fails.
        /// </summary>
        public bool MdbOptimization(string strMdbFile, bool DeleteTempFile)
        {
            JetEngine ojet = new JetEngineClass();
            // The name is "db" followed by the time in yyMMddHHmmss format, so two calls within
            // the same second use the same path.
            string strTempFilePath = Application.StartupPath +"\\db"+ System.DateTime.Now.ToString("yyMMddHHmmss") + ".mdb";
            try
            {
                // Any leftover file with the temporary name is removed first, so CompactDatabase
                // gets a free target name.
                FileInfo objFile = new FileInfo(strTempFilePath);
                if (objFile.Exists == true)
                {
                    objFile.Delete();
                }

            }
            catch (Exception e1)
            {
                WriteErrLog("MdbOptimization", e1.Message);
                return false;
            }
            try
            {
                ojet.CompactDatabase("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strMdbFile, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strTempFilePath);
                FileInfo objTempFile = new FileInfo(strTempFilePath);
                // The original file is overwritten only after CompactDatabase has returned. If the
                // copy throws, the compacted temporary file is left in place.
                objTempFile.CopyTo(strMdbFile, true);
                if (DeleteTempFile)
                    objTempFile.Delete();

                return true;
            }
            catch (Exception e2)
            {
                WriteErrLog("MdbOptimization", e2.Message);
                return false;
            }

        }
        #endregion

        #region Connection作成
        /// <summary>
        /// Builds the connection string from StrDbName and adds User ID and Password only when they
        /// are non-empty. Opening and closing once tests it. For example, a database path of
        /// C:\a.mdb with user admin and no password gives "Provider=Microsoft.Jet.OLEDB.4.0;Data
        /// Source=C:\a.mdb;User ID=admin". On success OleCon stays assigned but closed. On failure
        /// false is returned and OleCon still holds the new connection object.
        /// </summary>
        public bool Create_Connection()
        {
            try
            {
                OleCon = new OleDbConnection();
                strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strDbName;
                if (strUserName != null && strUserName != string.Empty)
                    strCon += ";User ID=" + strUserName;
                if (strPasswd != null && strPasswd != string.Empty)
                    strCon += ";Password=" + strPasswd;
                OleCon.ConnectionString = strCon;
                OleCon.Open();
                OleCon.Close();
                return true;
            }
            catch (OleDbException ole)
            {
                WriteErrLog("Create_Connection OleDb Error", ole.Message);
                return false;
            }
            catch (Exception ex)
            {
                WriteErrLog("Create_Connection", ex.Message);
                return false;
            }
        }
        #endregion

        #region Command作成
        /// <summary>
        /// Creates OleCmd and binds it to OleCon, which must already exist. If OleCon is null, the
        /// command is still created but has no connection, and false is returned.
        /// </summary>
        public bool Create_Cmd()
        {

            try
            {
                OleCmd = new OleDbCommand();
                if (OleCon != null)
                {
                    OleCmd.Connection = OleCon;
                    return true;
                }
                else
                {
                    WriteErrLog("Create_Cmd", "OleDbConnection OleCon が Null です。");
                    return false;
                }
            }
            catch (OleDbException ole)
            {
                WriteErrLog("Create_Cmd OleDb Error", ole.Message);
                return false;
            }
            catch (Exception ex)
            {
                WriteErrLog("Create_Cmd", ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Follows the same pattern as Create_Cmd. Create_Adapter uses this command as the
        /// adapter's SelectCommand, and the command builder derives SQL from it.
        /// </summary>
        public bool Create_Cmd_Select()
        {

            try
            {
                OleCmdSelect = new OleDbCommand();
                if (OleCon != null)
                {
                    OleCmdSelect.Connection = OleCon;
                    return true;
                }
                else
                {
                    WriteErrLog("Create_Cmd_Select", "OleDbConnection OleCon が Null です。");
                    return false;
                }
            }
            catch (OleDbException ole)
            {
                WriteErrLog("Create_Cmd_Select OleDb Error", ole.Message);
                return false;
            }
            catch (Exception ex)
            {
                WriteErrLog("Create_Cmd_Select", ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Follows the same pattern, for the command Create_Adapter uses as DeleteCommand.
        /// </summary>
        public bool Create_Cmd_Delete()
        {

            try
            {
                OleCmdDelete = new OleDbCommand();
                if (OleCon != null)
                {
                    OleCmdDelete.Connection = OleCon;
                    return true;
                }
                else
                {
                    WriteErrLog("Create_Cmd_Delete", "OleDbConnection OleCon が Null です。");
                    return false;
                }
            }
            catch (OleDbException ole)
            {
                WriteErrLog("Create_Cmd_Delete OleDb Error", ole.Message);
                return false;
            }
            catch (Exception ex)
            {
                WriteErrLog("Create_Cmd_Delete", ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Follows the same pattern, for the command Create_Adapter uses as UpdateCommand.
        /// </summary>
        public bool Create_Cmd_Update()
        {

            try
            {
                OleCmdUpdate = new OleDbCommand();
                if (OleCon != null)
                {
                    OleCmdUpdate.Connection = OleCon;
                    return true;
                }
                else
                {
                    WriteErrLog("Create_Cmd_Update", "OleDbConnection OleCon が Null です。");
                    return false;
                }
            }
            catch (OleDbException ole)
            {
                WriteErrLog("Create_Cmd_Update OleDb Error", ole.Message);
                return false;
            }
            catch (Exception ex)
            {
                WriteErrLog("Create_Cmd_Update", ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Follows the same pattern, for the command Create_Adapter uses as InsertCommand.
        /// </summary>
        public bool Create_Cmd_Insert()
        {

            try
            {
                OleCmdInsert = new OleDbCommand();
                if (OleCon != null)
                {
                    OleCmdInsert.Connection = OleCon;
                    return true;
                }
                else
                {
                    WriteErrLog("Create_Cmd_Insert", "OleDbConnection OleCon が Null です。");
                    return false;
                }
            }
            catch (OleDbException ole)
            {
                WriteErrLog("Create_Cmd_Insert OleDb Error", ole.Message);
                return false;
            }
            catch (Exception ex)
            {
                WriteErrLog("Create_Cmd_Insert", ex.Message);
                return false;
            }
        }
        #endregion

        #region DataReader作成
        /// <summary>
        /// Runs OleCmd.CommandText as a query and keeps the reader in OleRs. OleCmd must exist and
        /// its connection must already be open, as InsertScript arranges. Otherwise the exception
        /// is logged and false is returned.
        /// </summary>
        public bool Create_Reader()
        {
            try
            {
                OleRs = OleCmd.ExecuteReader();
                return true;
            }
            catch (OleDbException ole)
            {
                WriteErrLog("Create_Reader OleDb Error", ole.Message);
                return false;
            }
            catch (Exception ex)
            {
                WriteErrLog("Create_Reader", ex.Message);
                return false;
            }
        }
        #endregion

        #region Adapter作成
        /// <summary>
        /// Builds a new adapter from the four command fields. Any command not yet created is passed
        /// as null; the command builder from Create_Cb can generate SQL for update, insert and
        /// delete when the adapter updates.
        /// </summary>
        public bool Create_Adapter()
        {
            try
            {
                OleDa = new OleDbDataAdapter();
                OleDa.SelectCommand = OleCmdSelect;
                OleDa.DeleteCommand = OleCmdDelete;
                OleDa.UpdateCommand = OleCmdUpdate;
                OleDa.InsertCommand = OleCmdInsert;
                return true;

            }
            catch (OleDbException ole)
            {
                WriteErrLog("Create_Adapter OleDb Error", ole.Message);
                return false;
            }
            catch (Exception ex)
            {
                WriteErrLog("Create_Adapter", ex.Message);
                return false;
            }
        }
        #endregion

        #region CommandBuilder作成
        /// <summary>
        /// Needs OleDa, so Create_Adapter must run first. RefreshSchema makes the builder derive
        /// its commands again from the adapter's current SelectCommand.
        /// </summary>
        public bool Create_Cb()
        {
            try
            {
                OleCb = new OleDbCommandBuilder(OleDa);
                if (OleCb != null)
                    OleCb.RefreshSchema();
                return true;
            }
            catch (OleDbException ole)
            {
                WriteErrLog("Create_Cb OleDb Error", ole.Message);
                return false;
            }
            catch (Exception ex)
            {
                WriteErrLog("Create_Cb", ex.Message);
                return false;
            }
        }

        #endregion

        #region プロパティー

        /// <summary>
        /// Read-only, because Create_Connection composes the string. It is null before that method
        /// has run.
        /// </summary>
        public string StrCon
        {
            get { return strCon; }
        }
        public string StrUserName
        {
            get { return strUserName; }
            set { strUserName = value; }
        }

        public string StrPasswd
        {
            get { return strPasswd; }
            set { strPasswd = value; }
        }
        public string StrHostName
        {
            get { return strHostName; }
            set { strHostName = value; }
        }
        public string StrPortNo
        {
            get { return strPortNo; }
            set { strPortNo = value; }
        }
        public string StrDbName
        {
            get { return strDbName; }
            set { strDbName = value; }
        }

        #endregion

        #region エラーログ
        #region LOG

        /// <summary>
        /// Appends one block per call to err.log in the startup folder, written in
        /// Encoding.Default. Each block holds separator lines, the current time, the location name
        /// and the message. Any exception is swallowed and reported as false, so a logging failure
        /// never reaches the calling method. The finally block closes the writer in both cases.
        /// </summary>
        public bool WriteErrLog(string strCName, string strMsg)
        {
            StreamWriter log = null;
            try
            {
                string path;
                // The check avoids a doubled backslash when StartupPath already ends with one, as
                // it does at a drive root.
                if (Application.StartupPath.EndsWith("\\") == true)
                    path = Application.StartupPath + "err.log";
                else
                    path = Application.StartupPath + "\\err.log";

                log = new StreamWriter(path, true, Encoding.Default);
                log.WriteLine("============================================================================");
                log.WriteLine("日時: " + System.DateTime.Now.ToString());
                log.WriteLine("場所: " + strCName);
                log.WriteLine("内容: " + strMsg);
                log.WriteLine("----------------------------------------------------------------------------");
                log.WriteLine("\n");

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (log != null)
                {
                    log.Close();
                    log = null;
                }
            }
        }

        #endregion
        #endregion

        #region SQL実行
        /// <summary>
        /// Opens OleCon, runs one non-query statement in its own transaction and returns the number
        /// of affected rows, or -1 on failure. OleCon must be closed on entry because Open is
        /// called unconditionally. Errors from Open or BeginTransaction are raised outside the try
        /// and reach the caller. For example, an UPDATE that changes 3 rows commits and returns 3.
        /// </summary>
        public int ExecuteSQL(string strSQL)
        {
            if (OleCon == null)
            {
                WriteErrLog("ExecuteSQL", "コネクションが作成されていません。");
                return -1;
            }
            OleCon.Open();
            OleDbCommand cmd = new OleDbCommand(strSQL, OleCon);
            OleDbTransaction trans = OleCon.BeginTransaction();
            cmd.Transaction = trans;
            try
            {

                int i = cmd.ExecuteNonQuery();
                trans.Commit();
                return i;
            }
            catch (OleDbException ole)
            {
                WriteErrLog("ExecuteSQL OleDb Error", ole.Message);
                return -1;
            }
            catch (Exception ex)
            {

                // Rollback can itself throw, for example when the transaction can no longer be
                // used, so it has its own handler. Both paths return -1.
                try
                {
                    trans.Rollback();
                    WriteErrLog("ExecuteSQL エラーが発生したためロールバックしました。", ex.Message);
                    return -1;
                }
                catch (Exception ex2)
                {
                    WriteErrLog("ExecuteSQL エラーが発生したためトランザクションが失敗しました。", ex2.Message);
                    return -1;
                }
            }
            finally
            {
                // Runs after every return in the try and catch blocks, so OleCon is closed again
                // whenever this method returns.
                if (OleCon != null)
                    OleCon.Close();
            }
        }
        #endregion

        #region DBカタログ
        /// <summary>
        /// Fills dsCatalog with metadata about the database. It adds one hand-built DATABASE row,
        /// holding the name, data source, provider, server version and connection string, and
        /// provider schema tables for user tables, views, indexes, primary keys and provider types.
        /// OleCon must exist and be closed. It is opened here and closed in the finally block.
        /// </summary>
        public bool Create_Catalog()
        {
            DataTable dbInfo;

            DataTable dtTables;
            DataTable dtViews;
            DataTable dtIndexes;
            DataTable dtPKeys;
            DataTable dtType;

            try
            {
                if (OleCon == null)
                {
                    WriteErrLog("Create_Catalog", "OleDbConnection OleCon が作成されていません。");
                    return false;
                }
                dsCatalog = new DataSet();
                OleCon.Open();

                dbInfo = new DataTable("DATABASE");
                dbInfo.Columns.Add(new DataColumn("DATABASE_NAME"));
                dbInfo.Columns.Add(new DataColumn("DATASOURCE"));
                dbInfo.Columns.Add(new DataColumn("PROVIDER"));
                dbInfo.Columns.Add(new DataColumn("SERVER_VERSION"));
                dbInfo.Columns.Add(new DataColumn("CONNECTION_TXT"));

                DataRow dr = dbInfo.NewRow();
                dr["DATABASE_NAME"] = OleCon.Database.ToString();
                dr["DATASOURCE"] = OleCon.DataSource.ToString();
                dr["PROVIDER"] = OleCon.Provider.ToString();
                dr["SERVER_VERSION"] = OleCon.ServerVersion.ToString();
                dr["CONNECTION_TXT"] = OleCon.ConnectionString.ToString();
                dbInfo.Rows.Add(dr);

                // The fourth restriction filters on TABLE_TYPE. The null entries leave catalog,
                // schema and table name unfiltered. Each schema table is renamed so it can be
                // looked up by name in dsCatalog.
                dtTables = OleCon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                dtTables.TableName = "TABLES";
                dtViews = OleCon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "VIEW" });
                dtViews.TableName = "VIEWS";
                dtIndexes = OleCon.GetOleDbSchemaTable(OleDbSchemaGuid.Indexes, new object[] { null, null, null });
                dtIndexes.TableName = "INDEXES";
                dtPKeys = OleCon.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, new object[] { null, null, null });
                dtPKeys.TableName = "PKEYS";
                dtType = OleCon.GetOleDbSchemaTable(OleDbSchemaGuid.Provider_Types, new object[] { });
                dtType.TableName = "TYPES";

                // Tables are added only after every schema query has returned. If a query fails,
                // dsCatalog is left as an empty DataSet rather than null.
                dsCatalog.Tables.Add(dbInfo);
                dsCatalog.Tables.Add(dtTables);
                dsCatalog.Tables.Add(dtViews);
                dsCatalog.Tables.Add(dtIndexes);
                dsCatalog.Tables.Add(dtPKeys);
                dsCatalog.Tables.Add(dtType);

                return true;
            }
            catch (Exception ex)
            {
                WriteErrLog("CreateCatalog", ex.Message);
                return false;
            }
            finally
            {
                if (OleCon != null)
                    OleCon.Close();
            }
        }

        #endregion

        #region テーブルからinsertスクリプト出力
        /// <summary>
        /// Writes each row of strTableName to strFileName as one INSERT statement per line and
        /// returns the number of rows written, or -1 on failure. strFilter is appended as given
        /// after WHERE. The method builds its own connection and command from the current
        /// properties, which replaces OleCon and OleCmd. strFilter must be string.Empty, not null,
        /// to mean no filter.
        /// </summary>
        public int InsertScript(string strTableName, string strFileName, string strFilter)
        {
            StreamWriter objPw = null;
            string strTmp = string.Empty;
            int n = 0;
            if (!Create_Connection())
                return -1;

            if (!Create_Cmd())
                return -1;

            OleCmd.CommandText = "SELECT * FROM " + strTableName;
            if (strFilter != string.Empty)
                OleCmd.CommandText += " WHERE " + strFilter;

            // Open is outside the try, so a failure here is thrown to the caller instead of
            // returning -1.
            OleCon.Open();
            try
            {
                // ExecuteScalar returns null when the query yields no rows, so no file is created
                // or overwritten for an empty result.
                if (OleCmd.ExecuteScalar() == null)
                    return -1;

                if (!Create_Reader())
                    return -1;

                objPw = new StreamWriter(strFileName, false, Encoding.Default); //もともとはfalseで上書き

                // Example: a row with id (int) 5 and name (string) "it's" becomes INSERT INTO
                // T(id,name) VALUES(5,'it''s');
                while (OleRs.Read())
                {
                    strTmp = "INSERT INTO " + strTableName + "(";

                    for (int j = 0; j < OleRs.FieldCount; j++)
                    {
                        strTmp += OleRs.GetName(j) + ",";
                    }

                    // The column loop leaves a trailing comma, which Substring removes before the
                    // VALUES list is opened.
                    strTmp = strTmp.Substring(0, strTmp.Length - 1) + ") VALUES(";

                    for (int j = 0; j < OleRs.FieldCount; j++)
                    {
                        // The branch is chosen by the .NET type name of the column. Only string
                        // values are quoted and have single quotes doubled. A DBNull in a string
                        // column becomes '' because DBNull.ToString returns an empty string.
                        switch (OleRs.GetFieldType(j).ToString())
                        {
                            case "System.String":
                                strTmp += "'" + OleRs[j].ToString().Replace("'", "''") + "',";
                                break;
                            case "System.DateTime":
                            case "datetime":
                                // Only the date part is kept, in the current culture's short date
                                // format, so any time of day is lost. A DBNull value is written as NULL.
                                strTmp += OleRs[j] is DBNull ? "NULL," : "'" + DateTime.Parse(OleRs[j].ToString()).ToShortDateString() + "',";
                                break;
                            default:
                                // Numbers and other types are written unquoted through ToString. A
                                // DBNull value is written as NULL.
                                strTmp += (OleRs[j] is DBNull ? "NULL" : OleRs[j].ToString()) + ",";
                                break;
                        }
                    }

                    // Removes the trailing comma left by the value loop and closes the statement.
                    strTmp = strTmp.Substring(0, strTmp.Length - 1) + ");";

                    objPw.WriteLine(strTmp);

                    strTmp = string.Empty;
                    n++;

                }
                return n;
            }
            catch (Exception ex)
            {
                WriteErrLog("InsertScript", ex.Message);
                return -1;
            }
            finally
            {

                // This cleanup runs for every return after Open, including the early -1 returns.
                // OleRs is checked for null because the reader may never have been created.
                if (objPw != null)
                    objPw.Close();
                if (OleRs != null)
                    OleRs.Close();
                OleCon.Close();
            }
        }
        #endregion
    }
}
