/*
 * Holds the shared app state (database name, limits, tax rate, form instances) and the helper
 * calls the forms use against the database and the registry. Each data method builds its own
 * libole from the static strDbName, opens a connection, runs its SQL, closes it, and reports
 * failures with a message box plus an error-log entry, returning null or -1. GetDenNo and GetCode
 * draw numbers from the same tblnum counter. The registry helpers read and write values under one
 * key in LocalMachine, which KeyCheck uses for the license check.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data.OleDb;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;
using libole = Elbelor.Libs.libole;

namespace ryosyudotnet
{
	public class ryosyudotnet
	{
		// アプリのレジストリキー
		private const string strRegKey = @"Software\Elbelor\Ryosyu";
		/// <summary>
		/// Must be set before any data method runs, since each one copies it into a new libole.
		/// </summary>
		public static string strDbName;
        /// <summary>シングルインスタンス管理</summary>
        /// <remarks>getで存在しなければ生成</remarks>
        public static frmTok frmTokInstance
        {
            get
            {
                // The IsDisposed check means a form that was closed and disposed is replaced by a
                // fresh instance on the next get instead of being handed back unusable.
                if (_frmTok == null || _frmTok.IsDisposed)
                {
                    _frmTok = new frmTok();
                }
                return _frmTok;
            }
        }
        private static frmTok _frmTok;
        public static frmMydata frmMydataInstance
        {
            get
            {
                if (_frmMydata == null || _frmMydata.IsDisposed)
                {
                    _frmMydata = new frmMydata();
                }
                return _frmMydata;
            }
        }
        private static frmMydata _frmMydata;
        public static frmKeisyo frmKeisyoInstance
        {
            get
            {
                if (_frmKeisyo == null || _frmKeisyo.IsDisposed)
                {
                    _frmKeisyo = new frmKeisyo();
                }
                return _frmKeisyo;
            }
        }
        private static frmKeisyo _frmKeisyo;
        public static frmInkan frmInkanInstance
        {
            get
            {
                if (_frmInkan == null || _frmInkan.IsDisposed)
                {
                    _frmInkan = new frmInkan();
                }
                return _frmInkan;
            }
        }
        private static frmInkan _frmInkan;
		/// <summary>
		/// FormOpenCheck refuses a new child once this many MDI children are open.
		/// </summary>
		public static int intForm = 5;// 同時に開くことの出来る子フォームの最大数
		public static string strLicense1 = "OCUK0028";
		public static string strLicense2 = "7750";
		/// <summary>
		/// Held as a fraction, so 0.05 means 5%.
		/// </summary>
		public static double dblSyohiZeiritu = 0.05;// 仕様変更対策
		/// <summary>伝票番号取得</summary>
		public string GetDenNo()
		{
			// A fresh libole per call, so no connection or command is shared between calls.
			libole clsLib = new libole();
			clsLib.StrDbName = ryosyudotnet.strDbName;
			if (! clsLib.Create_Connection() ) {
				MessageBox.Show( "接続できません。\r\n詳細はエラーログを確認して下さい。", "コネクションエラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return null;
			}

			if (! clsLib.Create_Cmd() ) {
				MessageBox.Show( "コマンドを作成できません。\r\n詳細はエラーログを確認して下さい。", "コマンドエラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return null;
			}
			// Create_Connection and Create_Cmd only prepare objects; the connection is opened
			// inside the try, so an Open failure is caught and logged by the catch below.
			try {
				clsLib.OleCon.Open();
				clsLib.OleCmd.CommandText = "SELECT * FROM tblnum ";
				// ExecuteScalar returns null when tblnum has no rows, so the first number handed
				// out is 1.
				if (clsLib.OleCmd.ExecuteScalar() == null ) {
					clsLib.OleCmd.CommandText = "INSERT INTO tblnum(den_no) VALUES(1) ";
				}else{
					// Takes the next value from the table itself, e.g. MAX 41 inserts 42.
					clsLib.OleCmd.CommandText = "INSERT INTO tblnum(den_no) SELECT MAX(den_no) +1 FROM tblnum ";
				}
				// Zero rows inserted means no new number was reserved, so none is returned.
				if (clsLib.OleCmd.ExecuteNonQuery() == 0) {
					MessageBox.Show( "新しい伝票番号を登録できません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
					clsLib.WriteErrLog("GetDenNO", "新しい伝票番号が登録できません。");
					return null;
				}
				// Reads back the largest number, which is the row just inserted.
				clsLib.OleCmd.CommandText = "SELECT MAX(den_no) AS den_no FROM tblnum ";
				if (! clsLib.Create_Reader() ) {
                    MessageBox.Show( "データリーダーが作成できません。\r\n詳細はエラーログを確認して下さい。", "データリーダーエラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
					return null;
				}
				clsLib.OleRs.Read();
				// Prefixes D and pads to six digits, e.g. 42 becomes "D000042".
				return "D" + int.Parse(clsLib.OleRs["den_no"].ToString()).ToString("000000");
			}catch (Exception e) {
				MessageBox.Show(e.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				clsLib.WriteErrLog("GetDenNo", e.Message);
				return null;
			}finally{
				// The reader may never have been created if an earlier step failed, hence the null
				// check.
				if (clsLib.OleRs != null) {
					clsLib.OleRs.Close();
				}
				clsLib.OleCon.Close();
			}
		}
		/// <summary>商品コード取得</summary>
		public string GetCode()
		{
			libole clsLib = new libole();
			clsLib.StrDbName = ryosyudotnet.strDbName;
			if (! clsLib.Create_Connection() ) {
				MessageBox.Show( "接続できません。\r\n詳細はエラーログを確認して下さい。", "コネクションエラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return null;
			}

			if (! clsLib.Create_Cmd() ) {
				MessageBox.Show( "コマンドを作成できません。\r\n詳細はエラーログを確認して下さい。", "コマンドエラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return null;
			}
			try {
				clsLib.OleCon.Open();
				clsLib.OleCmd.CommandText = "SELECT * FROM tblnum ";
				if (clsLib.OleCmd.ExecuteScalar() == null ) {
					clsLib.OleCmd.CommandText = "INSERT INTO tblnum(den_no) VALUES(1) ";
				}else{
					// This uses the same tblnum counter as GetDenNo, so each call of either method
					// advances the one shared sequence.
					clsLib.OleCmd.CommandText = "INSERT INTO tblnum(den_no) SELECT MAX(den_no) +1 FROM tblnum ";
				}
				if (clsLib.OleCmd.ExecuteNonQuery() == 0) {
					MessageBox.Show( "新しいコードを登録できません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
					clsLib.WriteErrLog("GetCode", "新しいコードを登録できません。");
					return null;
				}
				clsLib.OleCmd.CommandText = "SELECT MAX(den_no) AS den_no FROM tblnum ";
				if (! clsLib.Create_Reader() ) {
                    MessageBox.Show( "データリーダーが作成できません。\r\n詳細はエラーログを確認して下さい。", "データリーダーエラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
					return null;
				}
				clsLib.OleRs.Read();
				// Pads to at least four digits, e.g. 42 becomes "0042" and 12345 stays "12345".
				return int.Parse(clsLib.OleRs["den_no"].ToString()).ToString("0000");
			}catch (Exception e) {
				MessageBox.Show(e.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				clsLib.WriteErrLog("GetCode", e.Message);
				return null;
			}finally{
				if (clsLib.OleRs != null) {
					clsLib.OleRs.Close();
				}
				clsLib.OleCon.Close();
			}
		}
		/// <summary>SELECTを実行し結果を返す（値はパラメータ "?" で渡す）</summary>
		public System.Data.DataTable GetTable(string strSql, params object[] values)
		{
			libole clsLib = new libole();
			clsLib.StrDbName = ryosyudotnet.strDbName;
			// The || short-circuits, so the select command is not built when the connection object
			// could not be created.
			if (! clsLib.Create_Connection() || ! clsLib.Create_Cmd_Select() ) {
				MessageBox.Show( "接続できません。\r\n詳細はエラーログを確認して下さい。", "コネクションエラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return null;
			}
			clsLib.OleCmdSelect.CommandText = strSql;
			// OleDb parameters are positional, so values must come in the same order as the "?"
			// marks in strSql.
			foreach (object v in values) {
				clsLib.OleCmdSelect.Parameters.AddWithValue("?", v);
			}
			try {
				clsLib.Create_Adapter();
				System.Data.DataTable dt = new System.Data.DataTable();
				// Any error here, including a failed query, ends in the catch and a null return.
				clsLib.OleDa.Fill(dt);
				return dt;
			}catch (Exception e) {
				MessageBox.Show(e.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				clsLib.WriteErrLog("GetTable", e.Message);
				return null;
			}
		}
		/// <summary>更新系SQLを実行し件数を返す（値はパラメータ "?" で渡す、失敗時は-1）</summary>
		public int ExecuteParam(string strSql, params object[] values)
		{
			libole clsLib = new libole();
			clsLib.StrDbName = ryosyudotnet.strDbName;
			if (! clsLib.Create_Connection() || ! clsLib.Create_Cmd() ) {
				MessageBox.Show( "接続できません。\r\n詳細はエラーログを確認して下さい。", "コネクションエラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return -1;
			}
			clsLib.OleCmd.CommandText = strSql;
			foreach (object v in values) {
				clsLib.OleCmd.Parameters.AddWithValue("?", v);
			}
			// Open is outside the try, so an exception here reaches the caller instead of becoming
			// -1.
			clsLib.OleCon.Open();
			try {
				// Returns the count of rows affected by the statement.
				return clsLib.OleCmd.ExecuteNonQuery();
			}catch (Exception e) {
				MessageBox.Show(e.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				clsLib.WriteErrLog("ExecuteParam", e.Message);
				return -1;
			}finally{
				clsLib.OleCon.Close();
			}
		}
		/// <summary>指定されたレジストリ変数の値を得る</summary>
		public string GetRegKey(string strValueName)
		{
			libole clsLib = new libole();
			
			try {
                // OpenSubKey returns null when the key does not exist, so the next line throws
                // NullReferenceException, which the catch turns into a null result.
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strRegKey);
				
				
				// A missing value name makes GetValue return null, which is returned as is.
				string strResult = (string)rk.GetValue(strValueName);
				rk.Close();
				return strResult;
			}catch (NullReferenceException e) {
				clsLib.WriteErrLog("GetRegKey", e.Message);
				return null;
			}
		}
		// レジストリ値を設定する関数
		public bool SetRegKey(string strValueName, string strValue)
		{
			libole clsLib = new libole();
			
			try {
				// CreateSubKey opens the key or creates it when absent, so a first write works on
				// a fresh machine.
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(strRegKey);
				
				// A null value is stored as an empty string.
				if (strValue == null) {
					strValue = "";
				}
				rk.SetValue(strValueName, strValue);
				rk.Close();
				return true;
			}catch (Exception e) {
				clsLib.WriteErrLog("SetRegKey", e.Message);
				return false;
			}
		}
		// レジストリのキーをチェックする
		public void KeyCheck()
		{
			// The stored value must equal the two license parts joined by a hyphen; a missing key
			// gives null and so also shows the notice.
			if ( GetRegKey("LicenseKey") != strLicense1 + "-" + strLicense2) {
				MessageBox.Show("このウィンドウはライセンスキーを登録して頂くまで表示されます。\r\nキーの登録はヘルプメニューのバージョン情報から登録頂けます。", "領収書.NET 送金確認");
			}
		}
		// 開ける画面かをチェックする
		public bool FormOpenCheck(Form frmF)
		{
			int i = 0;
			// Only counts the MDI children.
			foreach (Form f in frmF.MdiChildren) {
				i++;
			}
			// With intForm at 5, five open children give 5 <= 5, so a sixth is refused.
			if (intForm <= i) {
				MessageBox.Show("同時に開くことの出来る子フォームは" + intForm.ToString() + "個までです。\nいずれかのフォームを閉じて再度実行して下さい。", "子フォームを閉じて下さい", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}
	}
}
