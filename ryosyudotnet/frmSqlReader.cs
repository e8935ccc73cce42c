/*
 * Runs SQL typed by the user against the database named by ryosyudotnet.strDbName and shows the
 * outcome in a grid and a status label. On load, the table combobox is filled from the catalog's
 * TABLES list, and choosing a table prefills a SELECT for it. Text starting with SELECT is filled
 * into a DataTable and bound to the grid; any other text goes to ExecuteSQL and reports the
 * affected row count. The bound DataTable is what the CSV export writes, while the INSERT export
 * scripts the selected table directly.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// SQLリーダー。データベースを直接操作したり入力データをCSV形式で出力します。
	/// 入力されたSQLはそのまま実行します（SQLを利用者が書く唯一の画面）。
	/// </summary>
	public class frmSqlReader : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTable;
		private Elbelor.Controls.StandardComboBox cmbTable;
		private Elbelor.Controls.StandardTextBox txtSql;
		private System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.Button btnCsv;
		private System.Windows.Forms.Button btnInsert;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.DataGridView grdResult;
		private System.Windows.Forms.Label lblResult;
		private System.Windows.Forms.SaveFileDialog sfdFile;

		private Elbelor.Libs.libole L = new Elbelor.Libs.libole();
		private Elbelor.Libs.libjs J = new Elbelor.Libs.libjs();

		public frmSqlReader()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblTable = new System.Windows.Forms.Label();
			this.cmbTable = new Elbelor.Controls.StandardComboBox();
			this.txtSql = new Elbelor.Controls.StandardTextBox();
			this.btnRun = new System.Windows.Forms.Button();
			this.btnCsv = new System.Windows.Forms.Button();
			this.btnInsert = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.grdResult = new System.Windows.Forms.DataGridView();
			this.lblResult = new System.Windows.Forms.Label();
			this.sfdFile = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// lblTable
			// 
			this.lblTable.Location = new System.Drawing.Point(12, 15);
			this.lblTable.Name = "lblTable";
			this.lblTable.Size = new System.Drawing.Size(52, 16);
			this.lblTable.Text = "テーブル";
			// 
			// cmbTable
			// 
			this.cmbTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTable.Location = new System.Drawing.Point(68, 12);
			this.cmbTable.Name = "cmbTable";
			this.cmbTable.Size = new System.Drawing.Size(160, 20);
			this.cmbTable.TabIndex = 0;
			this.cmbTable.SelectedIndexChanged += new System.EventHandler(this.cmbTable_SelectedIndexChanged);
			// 
			// txtSql
			// 
			this.txtSql.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtSql.Location = new System.Drawing.Point(12, 40);
			this.txtSql.Multiline = true;
			this.txtSql.Name = "txtSql";
			this.txtSql.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtSql.Size = new System.Drawing.Size(520, 80);
			this.txtSql.TabIndex = 1;
			// 
			// btnRun
			// 
			this.btnRun.Location = new System.Drawing.Point(544, 40);
			this.btnRun.Name = "btnRun";
			this.btnRun.Size = new System.Drawing.Size(84, 23);
			this.btnRun.TabIndex = 2;
			this.btnRun.Text = "実行";
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			// 
			// btnCsv
			// 
			this.btnCsv.Location = new System.Drawing.Point(544, 70);
			this.btnCsv.Name = "btnCsv";
			this.btnCsv.Size = new System.Drawing.Size(84, 23);
			this.btnCsv.TabIndex = 3;
			this.btnCsv.Text = "CSV出力";
			this.btnCsv.Click += new System.EventHandler(this.btnCsv_Click);
			// 
			// btnInsert
			// 
			this.btnInsert.Location = new System.Drawing.Point(544, 100);
			this.btnInsert.Name = "btnInsert";
			this.btnInsert.Size = new System.Drawing.Size(84, 23);
			this.btnInsert.TabIndex = 4;
			this.btnInsert.Text = "INSERT出力";
			this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
			// 
			// grdResult
			// 
			this.grdResult.AllowUserToAddRows = false;
			this.grdResult.Location = new System.Drawing.Point(12, 130);
			this.grdResult.Name = "grdResult";
			this.grdResult.ReadOnly = true;
			this.grdResult.Size = new System.Drawing.Size(616, 240);
			this.grdResult.TabIndex = 5;
			// 
			// lblResult
			// 
			this.lblResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblResult.Location = new System.Drawing.Point(12, 380);
			this.lblResult.Name = "lblResult";
			this.lblResult.Size = new System.Drawing.Size(520, 19);
			this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(544, 378);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(84, 23);
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmSqlReader
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(640, 411);
			this.Controls.Add(this.lblTable);
			this.Controls.Add(this.cmbTable);
			this.Controls.Add(this.txtSql);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.btnCsv);
			this.Controls.Add(this.btnInsert);
			this.Controls.Add(this.grdResult);
			this.Controls.Add(this.lblResult);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmSqlReader";
			this.Text = "frmSqlReader SQLリーダー";
			this.Load += new System.EventHandler(this.frmSqlReader_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmSqlReader_Load(object sender, System.EventArgs e)
		{
			// StrDbName is reassigned before each connection or script call in this form, so every
			// action uses the current ryosyudotnet.strDbName.
			L.StrDbName = ryosyudotnet.strDbName;
			// The catalog is built only if the connection succeeds. On failure the combobox stays
			// empty, and btnInsert_Click then refuses to run.
			if (!L.Create_Connection() || !L.Create_Catalog())
			{
				MessageBox.Show("テーブルの一覧を読み込めません。\r\n詳細はエラーログを確認して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			foreach (DataRow row in L.dsCatalog.Tables["TABLES"].Rows)
			{
				cmbTable.Items.Add(row["TABLE_NAME"].ToString());
			}
		}

		private void cmbTable_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Picking a table replaces whatever SQL was already in the box.
			txtSql.Text = "SELECT * FROM " + cmbTable.Text;
		}

		private void btnRun_Click(object sender, System.EventArgs e)
		{
			// Trimming catches blank input and lets leading spaces still pass the SELECT prefix
			// test below.
			string strSql = txtSql.Text.Trim();
			if (strSql == string.Empty)
			{
				MessageBox.Show("SQLを入力して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtSql.Focus();
				return;
			}
			L.StrDbName = ryosyudotnet.strDbName;
			if (!L.Create_Connection())
			{
				MessageBox.Show("接続できません。\r\n詳細はエラーログを確認して下さい。", "コネクションエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The prefix test ignores case, so "select * from t" goes to the grid. Any other text,
			// whatever its kind, is sent to ExecuteSQL.
			if (!strSql.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
			{
				// 更新系は ExecuteSQL で実行し、変更した件数を表示する
				int i = L.ExecuteSQL(strSql);
				// Only a negative count means failure; 0 is a valid result meaning no rows
				// changed.
				if (i < 0)
				{
					MessageBox.Show("SQLを実行できませんでした。\r\n詳細はエラーログを確認して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				lblResult.Text = i.ToString() + " 件のデータを変更しました。";
				return;
			}
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				L.Create_Cmd_Select();
				L.OleCmdSelect.CommandText = strSql;
				L.Create_Adapter();
				// Each run fills a new DataTable, replacing the grid's previous result only when
				// Fill succeeds.
				DataTable dt = new DataTable();
				L.OleDa.Fill(dt);
				grdResult.DataSource = dt;
				lblResult.Text = dt.Rows.Count.ToString() + " 件のデータを表示しました。";
			}
			catch (Exception ex)
			{
				// On error the grid keeps its earlier DataTable, so a later CSV export writes that
				// older result.
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				L.WriteErrLog(this.Name, ex.Message);
			}
			finally
			{
				// In finally, so the wait cursor is cleared even when Fill throws.
				Cursor.Current = Cursors.Default;
			}
		}

		private void btnCsv_Click(object sender, System.EventArgs e)
		{
			// DataSource is null until a SELECT has been run successfully, so this blocks export
			// before the first result.
			if (!(grdResult.DataSource is DataTable))
			{
				MessageBox.Show("先にSELECT文を実行して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			sfdFile.Filter = "CSVファイル (*.csv)|*.csv";
			sfdFile.FileName = "data.csv";
			if (sfdFile.ShowDialog(this) != DialogResult.OK) { return; }
			ExportCsv(sfdFile.FileName);
		}

		/// <summary>表示中のデータを列名付きでCSVに出力する</summary>
		private void ExportCsv(string strFile)
		{
			if (!J.ExportCsvForm(grdResult.DataSource, strFile, true, false))
			{
				MessageBox.Show("CSVに出力できませんでした。\r\n詳細はエラーログを確認して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			lblResult.Text = strFile + " に出力しました。";
		}

		private void btnInsert_Click(object sender, System.EventArgs e)
		{
			// The combobox is a DropDownList, so its text is empty until a table has been picked
			// from the catalog list.
			if (cmbTable.Text == string.Empty)
			{
				MessageBox.Show("テーブルを選択して下さい。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			sfdFile.Filter = "SQLファイル (*.sql)|*.sql";
			sfdFile.FileName = cmbTable.Text + ".sql";
			if (sfdFile.ShowDialog(this) != DialogResult.OK) { return; }
			L.StrDbName = ryosyudotnet.strDbName;
			int n = L.InsertScript(cmbTable.Text, sfdFile.FileName, string.Empty);
			// A negative count is failure, which per the message also covers a table with no data;
			// 0 or more is written to the status label.
			if (n < 0)
			{
				MessageBox.Show("INSERT文を出力できませんでした。\r\nデータが無いか、詳細はエラーログを確認して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			lblResult.Text = n.ToString() + " 件のINSERT文を " + sfdFile.FileName + " に出力しました。";
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
