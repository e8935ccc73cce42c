/*
 * Runs the program's main window: an MDI container that hosts the child forms, opens them from its
 * menus and manages the database file at start-up and shutdown. On load it finds the Access
 * database path, reads the tax rate into the static ryosyudotnet.dblSyohiZeiritu and reads the
 * start-up settings. Menu handlers either attach a form to this window as an MDI child or show it
 * as a modal dialog. The static ryosyudotnet.strDbName, set during load, is what both optimization
 * paths later pass to L.MdbOptimization. On close, when the "Optimize" setting is "t" and seven
 * days have passed since the stored date, the user is offered an optimization or can cancel the
 * exit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using Elbelor.Libs;

namespace ryosyudotnet
{
	/// <summary>
	/// frmMdi の概要の説明です。
	/// </summary>
	public class frmMdi : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem mnFile;
		private System.Windows.Forms.MenuItem mnMenu;
		private System.Windows.Forms.MenuItem mnWindow;
		private System.Windows.Forms.MenuItem mnHelp;
		private System.Windows.Forms.MenuItem mncMaster;
		private System.Windows.Forms.MenuItem mncDenpyo;
		private System.Windows.Forms.MenuItem mncReport;
		private System.Windows.Forms.MenuItem mncTool;
		private System.Windows.Forms.MenuItem mncMydata;
		private System.Windows.Forms.MenuItem mncTok;
		private System.Windows.Forms.MenuItem mncKeisyo;
		private System.Windows.Forms.MenuItem mncRyosyuList;
		private System.Windows.Forms.MenuItem mncSqlReader;
		private System.Windows.Forms.MenuItem mncMydataList;
		private System.Windows.Forms.MenuItem mncTokList;
		private System.Windows.Forms.MenuItem mncInkanList;
		private System.Windows.Forms.MenuItem mncErrLog;
		private System.Windows.Forms.MenuItem mncQuit;
		private System.Windows.Forms.MenuItem mncGuide;
		private System.Windows.Forms.MenuItem mncVersion;
		private System.Windows.Forms.MenuItem mncWkasane;
		private System.Windows.Forms.MenuItem mncWsayu;
		private System.Windows.Forms.MenuItem mncWjoge;
		private System.Windows.Forms.MenuItem mncWicon;
		private System.Windows.Forms.MenuItem mncWclose;
		private System.Windows.Forms.MenuItem mncInkan;

		/// <summary>
		/// Shared by the load and closing handlers and several menu handlers for the GetRegKey and
		/// SetRegKey lookups, the FormOpenCheck gate and the KeyCheck calls.
		/// </summary>
		private ryosyudotnet R = new ryosyudotnet();
		/// <summary>
		/// Used for the tax-rate read in frmMdi_Load, for error logging and for database
		/// optimization; frmMdi_Load opens and closes its OleCon and reader itself.
		/// </summary>
		private Elbelor.Libs.libole L = new libole();

		private System.Windows.Forms.MenuItem mncBackUp;
		private System.Windows.Forms.MenuItem mncSaitekika;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.MenuItem mncDelete;
		private System.Windows.Forms.MenuItem mncKankyo;
		private System.Windows.Forms.MenuItem mncsyohizei;
		private System.Windows.Forms.MenuItem mncNyukin;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmMdi()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only when called through Dispose(), so designer components are
			// released then; on the finalizer path only the base cleanup runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMdi));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.mnFile = new System.Windows.Forms.MenuItem();
			this.mncErrLog = new System.Windows.Forms.MenuItem();
			this.mncKankyo = new System.Windows.Forms.MenuItem();
			this.mncsyohizei = new System.Windows.Forms.MenuItem();
			this.mncQuit = new System.Windows.Forms.MenuItem();
			this.mnMenu = new System.Windows.Forms.MenuItem();
			this.mncMaster = new System.Windows.Forms.MenuItem();
			this.mncMydata = new System.Windows.Forms.MenuItem();
			this.mncTok = new System.Windows.Forms.MenuItem();
			this.mncKeisyo = new System.Windows.Forms.MenuItem();
			this.mncInkan = new System.Windows.Forms.MenuItem();
			this.mncDenpyo = new System.Windows.Forms.MenuItem();
			this.mncReport = new System.Windows.Forms.MenuItem();
			this.mncRyosyuList = new System.Windows.Forms.MenuItem();
			this.mncMydataList = new System.Windows.Forms.MenuItem();
			this.mncTokList = new System.Windows.Forms.MenuItem();
			this.mncInkanList = new System.Windows.Forms.MenuItem();
			this.mncTool = new System.Windows.Forms.MenuItem();
			this.mncSqlReader = new System.Windows.Forms.MenuItem();
			this.mncDelete = new System.Windows.Forms.MenuItem();
			this.mncBackUp = new System.Windows.Forms.MenuItem();
			this.mncSaitekika = new System.Windows.Forms.MenuItem();
			this.mnWindow = new System.Windows.Forms.MenuItem();
			this.mncWkasane = new System.Windows.Forms.MenuItem();
			this.mncWsayu = new System.Windows.Forms.MenuItem();
			this.mncWjoge = new System.Windows.Forms.MenuItem();
			this.mncWicon = new System.Windows.Forms.MenuItem();
			this.mncWclose = new System.Windows.Forms.MenuItem();
			this.mnHelp = new System.Windows.Forms.MenuItem();
			this.mncGuide = new System.Windows.Forms.MenuItem();
			this.mncVersion = new System.Windows.Forms.MenuItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.mncNyukin = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnFile,
																					 this.mnMenu,
																					 this.mnWindow,
																					 this.mnHelp});
			// 
			// mnFile
			// 
			this.mnFile.Index = 0;
			this.mnFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.mncErrLog,
																				   this.mncKankyo,
																				   this.mncsyohizei,
																				   this.mncQuit});
			this.mnFile.Text = "ファイル(&F)";
			// 
			// mncErrLog
			// 
			this.mncErrLog.Index = 0;
			this.mncErrLog.Text = "エラーログ(&E)";
			this.mncErrLog.Click += new System.EventHandler(this.mncErrLog_Click);
			// 
			// mncKankyo
			// 
			this.mncKankyo.Index = 1;
			this.mncKankyo.Text = "環境設定(&K)";
			this.mncKankyo.Click += new System.EventHandler(this.mncKankyo_Click);
			// 
			// mncsyohizei
			// 
			this.mncsyohizei.Index = 2;
			this.mncsyohizei.Text = "消費税率変更(&S)";
			this.mncsyohizei.Click += new System.EventHandler(this.mncsyohizei_Click);
			// 
			// mncQuit
			// 
			this.mncQuit.Index = 3;
			this.mncQuit.Text = "終了(&X)";
			this.mncQuit.Click += new System.EventHandler(this.mncQuit_Click);
			// 
			// mnMenu
			// 
			this.mnMenu.Index = 1;
			this.mnMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.mncMaster,
																				   this.mncDenpyo,
																				   this.mncReport,
																				   this.mncTool,
																				   this.mncNyukin});
			this.mnMenu.Text = "メニュー(&M)";
			// 
			// mncMaster
			// 
			this.mncMaster.Index = 0;
			this.mncMaster.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mncMydata,
																					  this.mncTok,
																					  this.mncKeisyo,
																					  this.mncInkan});
			this.mncMaster.Text = "マスタ情報";
			// 
			// mncMydata
			// 
			this.mncMydata.Index = 0;
			this.mncMydata.Text = "発行元の登録";
			this.mncMydata.Click += new System.EventHandler(this.mncMydata_Click);
			// 
			// mncTok
			// 
			this.mncTok.Index = 1;
			this.mncTok.Text = "発行先の登録";
			this.mncTok.Click += new System.EventHandler(this.mncTok_Click);
			// 
			// mncKeisyo
			// 
			this.mncKeisyo.Index = 2;
			this.mncKeisyo.Text = "敬称の登録";
			this.mncKeisyo.Click += new System.EventHandler(this.mncKeisyo_Click);
			// 
			// mncInkan
			// 
			this.mncInkan.Index = 3;
			this.mncInkan.Text = "社印の登録";
			this.mncInkan.Click += new System.EventHandler(this.mncInkan_Click);
			// 
			// mncDenpyo
			// 
			this.mncDenpyo.Index = 1;
			this.mncDenpyo.Text = "領収書作成";
			this.mncDenpyo.Click += new System.EventHandler(this.mncDenpyo_Click);
			// 
			// mncReport
			// 
			this.mncReport.Index = 2;
			this.mncReport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mncRyosyuList,
																					  this.mncMydataList,
																					  this.mncTokList,
																					  this.mncInkanList});
			this.mncReport.Text = "レポート";
			// 
			// mncRyosyuList
			// 
			this.mncRyosyuList.Index = 0;
			this.mncRyosyuList.Text = "領収書発行一覧表";
			this.mncRyosyuList.Click += new System.EventHandler(this.mncRyosyuList_Click);
			// 
			// mncMydataList
			// 
			this.mncMydataList.Index = 1;
			this.mncMydataList.Text = "発行元一覧表";
			this.mncMydataList.Click += new System.EventHandler(this.mncMydataList_Click);
			// 
			// mncTokList
			// 
			this.mncTokList.Index = 2;
			this.mncTokList.Text = "発行先一覧表";
			this.mncTokList.Click += new System.EventHandler(this.mncTokList_Click);
			// 
			// mncInkanList
			// 
			this.mncInkanList.Index = 3;
			this.mncInkanList.Text = "社印一覧表";
			this.mncInkanList.Click += new System.EventHandler(this.mncInkanList_Click);
			// 
			// mncTool
			// 
			this.mncTool.Index = 3;
			this.mncTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mncSqlReader,
																					this.mncDelete,
																					this.mncBackUp,
																					this.mncSaitekika});
			this.mncTool.Text = "ツール";
			// 
			// mncSqlReader
			// 
			this.mncSqlReader.Index = 0;
			this.mncSqlReader.Text = "SQLリーダー";
			this.mncSqlReader.Click += new System.EventHandler(this.mncSqlReader_Click);
			// 
			// mncDelete
			// 
			this.mncDelete.Index = 1;
			this.mncDelete.Text = "過去データの削除";
			this.mncDelete.Click += new System.EventHandler(this.mncDelete_Click);
			// 
			// mncBackUp
			// 
			this.mncBackUp.Index = 2;
			this.mncBackUp.Text = "バックアップ";
			this.mncBackUp.Click += new System.EventHandler(this.mncBackUp_Click);
			// 
			// mncSaitekika
			// 
			this.mncSaitekika.Index = 3;
			this.mncSaitekika.Text = "最適化";
			this.mncSaitekika.Click += new System.EventHandler(this.mncSaitekika_Click);
			// 
			// mnWindow
			// 
			this.mnWindow.Index = 2;
			this.mnWindow.MdiList = true;
			this.mnWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mncWkasane,
																					 this.mncWsayu,
																					 this.mncWjoge,
																					 this.mncWicon,
																					 this.mncWclose});
			this.mnWindow.Text = "ウィンドウ(&W)";
			this.mnWindow.Popup += new System.EventHandler(this.mnWindow_Popup);
			// 
			// mncWkasane
			// 
			this.mncWkasane.Index = 0;
			this.mncWkasane.Text = "重ねて表示(&C)";
			this.mncWkasane.Click += new System.EventHandler(this.mncWkasane_Click);
			// 
			// mncWsayu
			// 
			this.mncWsayu.Index = 1;
			this.mncWsayu.Text = "左右に並べて表示(&V)";
			this.mncWsayu.Click += new System.EventHandler(this.mncWsayu_Click);
			// 
			// mncWjoge
			// 
			this.mncWjoge.Index = 2;
			this.mncWjoge.Text = "上下に並べて表示(&H)";
			this.mncWjoge.Click += new System.EventHandler(this.mncWjoge_Click);
			// 
			// mncWicon
			// 
			this.mncWicon.Index = 3;
			this.mncWicon.Text = "アイコンの整列(&M)";
			this.mncWicon.Click += new System.EventHandler(this.mncWicon_Click);
			// 
			// mncWclose
			// 
			this.mncWclose.Index = 4;
			this.mncWclose.Text = "すべて閉じる(&D)";
			this.mncWclose.Click += new System.EventHandler(this.mncWclose_Click);
			// 
			// mnHelp
			// 
			this.mnHelp.Index = 3;
			this.mnHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.mncGuide,
																				   this.mncVersion});
			this.mnHelp.Text = "ヘルプ(&H)";
			// 
			// mncGuide
			// 
			this.mncGuide.Index = 0;
			this.mncGuide.Text = "領収書.NETヘルプ";
			this.mncGuide.Click += new System.EventHandler(this.mncGuide_Click);
			// 
			// mncVersion
			// 
			this.mncVersion.Index = 1;
			this.mncVersion.Text = "バージョン情報";
			this.mncVersion.Click += new System.EventHandler(this.mncVersion_Click);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 410);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(590, 22);
			this.statusBar1.TabIndex = 1;
			// 
			// mncNyukin
			// 
			this.mncNyukin.Index = 4;
			this.mncNyukin.Text = "入金帳";
			this.mncNyukin.Click += new System.EventHandler(this.mncNyukin_Click);
			// 
			// frmMdi
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(590, 432);
			this.Controls.Add(this.statusBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu;
			this.Name = "frmMdi";
			this.Text = "frmMdi 領収書.NET";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMdi_Closing);
			this.Load += new System.EventHandler(this.frmMdi_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			// The message loop lasts as long as this window, so closing it (after frmMdi_Closing
			// allows it) ends the program.
			Application.Run(new frmMdi());
		}

		private void frmMdi_Load(object sender, System.EventArgs e)
		{
			// With no stored "DbPath", the code falls back to ryosyu.mdb in the startup folder; if
			// that file is missing, no path is set and the tax rate is not read.
			if(string.IsNullOrEmpty(R.GetRegKey("DbPath")))
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(Application.StartupPath + @"\ryosyu.mdb");
				if(fi.Exists)
				{
					// The found path is saved under "DbPath", so the next start takes the else
					// branch and reads the tax rate.
					R.SetRegKey("DbPath", Application.StartupPath + @"\ryosyu.mdb");
					ryosyudotnet.strDbName = Application.StartupPath + @"\ryosyu.mdb";
				}
				else
				{
					// Load does not stop after this message; the menu, Form, LastOptimize and
					// KeyCheck steps below still run.
					System.Windows.Forms.MessageBox.Show("データベースファイルが見つかりません。\r\n環境設定から手動で登録するか、再度セットアップを実行してみてください。", "mdbファイルが見つかりませんでした", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				// The stored path goes both to the static field used by the optimization calls and
				// to L for the connection built next.
				ryosyudotnet.strDbName	= R.GetRegKey("DbPath");
				L.StrDbName = ryosyudotnet.strDbName;
				// Each failure below returns early, so the frmMenu, "Form" and "LastOptimize"
				// steps at the end of Load are skipped too.
				if(!L.Create_Connection())
				{
					System.Windows.Forms.MessageBox.Show("接続できません。\r\n詳細はエラーログを確認して下さい。","コネクションエラー",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
				if(!L.Create_Cmd())
				{
					System.Windows.Forms.MessageBox.Show("消費税率を読み込めません。\r\n詳細はエラーログを確認して下さい。","コマンドエラー",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
				// Only the first row returned is used; any further rows in tblsetting are ignored.
				L.OleCmd.CommandText = "SELECT syohizeiritu FROM tblsetting ";
				try
				{
					L.OleCon.Open();
					if(!L.Create_Reader())
					{
						System.Windows.Forms.MessageBox.Show("消費税率を読み込めません。\r\n詳細はエラーログを確認して下さい。","データリーダーエラー",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						return;
					}
					L.OleRs.Read();
					// The stored value is a percentage, so a stored 8 becomes 0.08; a non-numeric
					// value throws and is reported by the catch.
					ryosyudotnet.dblSyohiZeiritu = double.Parse(L.OleRs["syohizeiritu"].ToString())/100;
				}
				catch (System.Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message,"エラー",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
					L.WriteErrLog(this.Name,ex.Message);
				}
				finally
				{
					// The finally also runs after the early return when Create_Reader fails, so
					// the connection is closed on every path through the try.
					if(L.OleRs != null){L.OleRs.Close();}
					L.OleCon.Close();
				}
			}
			// A non-empty "Menu" setting opens frmMenu as the first MDI child.
			if(R.GetRegKey("Menu") != string.Empty)
			{
				frmMenu frmMenuInstance = new frmMenu();
				frmMenuInstance.MdiParent = this;
				frmMenuInstance.Show();
			}
			if(!string.IsNullOrEmpty(R.GetRegKey("Form")))
			{
				try
				{
					// For example, "2" sets ryosyudotnet.intForm to 2; a non-numeric value throws,
					// gets shown and logged, and intForm keeps its prior value.
					ryosyudotnet.intForm = int.Parse(R.GetRegKey("Form"));
				}
				catch (System.Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message,"エラー",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
					L.WriteErrLog(this.Name,ex.Message);
				}
			}
			if(string.IsNullOrEmpty(R.GetRegKey("LastOptimize")))
			{
				// Writing today's date on first run means the weekly check in frmMdi_Closing
				// counts from the first launch.
				R.SetRegKey("LastOptimize", System.DateTime.Today.ToShortDateString());
			}
			R.KeyCheck();
		}

		/// <summary>
		/// Runs each time the Window menu opens; because mnWindow.MdiList is true, the open child
		/// windows are also listed under these items.
		/// </summary>
		private void mnWindow_Popup(object sender, System.EventArgs e)
		{
			int i = 0;
			foreach (System.Windows.Forms.Form frm in this.MdiChildren)
			{
				System.Console.WriteLine(frm.Name);
				i++;
			}
			// With no MDI children the five arrange and close items are disabled, so they can only
			// be used when there is a window to act on.
			if(i > 0)
			{
				mncWclose.Enabled = true;
				mncWicon.Enabled = true;
				mncWjoge.Enabled = true;
				mncWkasane.Enabled = true;
				mncWsayu.Enabled = true;
			}
			else
			{
				mncWclose.Enabled = false;
				mncWicon.Enabled = false;
				mncWjoge.Enabled = false;
				mncWkasane.Enabled = false;
				mncWsayu.Enabled = false;
			}
		}

		private void mncWkasane_Click(object sender, System.EventArgs e)
		{
			// Cascade overlaps the children; the next three handlers tile them side by side,
			// stacked top to bottom, or line up minimized icons.
			this.LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
		}

		private void mncWsayu_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
		}

		private void mncWjoge_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
		}

		private void mncWicon_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(System.Windows.Forms.MdiLayout.ArrangeIcons);
		}

		private void mncWclose_Click(object sender, System.EventArgs e)
		{
			foreach (System.Windows.Forms.Form frm in this.MdiChildren)
			{
				// Each child is closed and then disposed; a child's own Closing handler may still
				// keep it open before Dispose runs.
				frm.Close();
				frm.Dispose();
			}
		}

		private void mncMydata_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// The form comes from the static ryosyudotnet.frmMydataInstance rather than being
			// built here, and it is attached as a child of this window before Show; mncTok,
			// mncKeisyo and mncInkan follow the same pattern.
			ryosyudotnet.frmMydataInstance.MdiParent = this;
			ryosyudotnet.frmMydataInstance.Show();

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncTok_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			ryosyudotnet.frmTokInstance.MdiParent = this;
			ryosyudotnet.frmTokInstance.Show();

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncKeisyo_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			ryosyudotnet.frmKeisyoInstance.MdiParent = this;
			ryosyudotnet.frmKeisyoInstance.Show();

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncSqlReader_Click(object sender, System.EventArgs e)
		{
			// The SQL reader opens only when R.FormOpenCheck(this) returns true; otherwise the
			// click does nothing.
			if(!R.FormOpenCheck(this)){return;}
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			frmSqlReader SqlReaderInstance = new frmSqlReader();
			SqlReaderInstance.MdiParent = this;
			SqlReaderInstance.Show();

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncErrLog_Click(object sender, System.EventArgs e)
		{
			// R.KeyCheck runs before the modal error-log dialog, as it does before optimization
			// and the deposit ledger.
			R.KeyCheck();

			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			frmErrLog frmErrLogDialog = new frmErrLog();
			frmErrLogDialog.ShowDialog(this);

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncInkan_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			ryosyudotnet.frmInkanInstance.MdiParent = this;
			ryosyudotnet.frmInkanInstance.Show();

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncInkanList_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			frmCrystalReportViewer frmCrystalReportViewerDialog = new frmCrystalReportViewer();
			// The one viewer form is told what to show by intReportType: this item passes 0, the
			// client list 1, the issuer list 2 and the receipt list 3.
			frmCrystalReportViewerDialog.intReportType = 0;
			frmCrystalReportViewerDialog.ShowDialog(this);

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncMydataList_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			frmCrystalReportViewer frmCrystalReportViewerDialog = new frmCrystalReportViewer();
			frmCrystalReportViewerDialog.intReportType = 2;
			frmCrystalReportViewerDialog.ShowDialog(this);

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncTokList_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			frmCrystalReportViewer frmCrystalReportViewerDialog = new frmCrystalReportViewer();
			frmCrystalReportViewerDialog.intReportType = 1;
			frmCrystalReportViewerDialog.ShowDialog(this);

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncRyosyuList_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			frmCrystalReportViewer frmCrystalReportViewerDialog = new frmCrystalReportViewer();
			frmCrystalReportViewerDialog.intReportType = 3;
			frmCrystalReportViewerDialog.ShowDialog(this);

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncDenpyo_Click(object sender, System.EventArgs e)
		{
			if(!R.FormOpenCheck(this)){return;}
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// Unlike the master-data forms, each click builds a new receipt form, so several can
			// be open at once if FormOpenCheck allows it.
			frmDenpyo frmDenpyoInstance = new frmDenpyo();
			frmDenpyoInstance.MdiParent = this;
			frmDenpyoInstance.Show();

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncQuit_Click(object sender, System.EventArgs e)
		{
			// Close raises frmMdi_Closing, which may ask about optimization or cancel the exit.
			this.Close();
		}

		private void frmMdi_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Unless "Optimize" is exactly "t", the window closes with no prompt; on Cancel below,
			// e.Cancel keeps the program running.
			if(R.GetRegKey("Optimize") != "t"){return;}
			try
			{
				DateTime LastTime;
				// With a last date of day D, closing on D+6 returns silently because D+6 < D+7;
				// closing on D+7 or later goes on to the prompt.
				LastTime = System.DateTime.Parse(R.GetRegKey("LastOptimize"));
				if(System.DateTime.Now.Date < LastTime.AddDays(7))
				{
					// The form is already closing, so it just returns; calling Application.Exit from
					// here raises this Closing event again (endlessly under Mono).
					return;
				}
			}
			catch(System.Exception ex)
			{
				// If "LastOptimize" is missing or cannot be parsed, the error is logged and shown
				// and the prompt still follows.
				L.WriteErrLog(this.Name,ex.Message);
				System.Windows.Forms.MessageBox.Show(ex.Message,"エラー",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
			}
			//最適化注意
			System.Windows.Forms.DialogResult result = 
				System.Windows.Forms.MessageBox.Show(
				"前回の最適化から1週間経過しています。\r\n最適化を実行して終了しますか？？\r\n(実行前にバックアップしておくことをお勧めします。)",
				"確認",
				System.Windows.Forms.MessageBoxButtons.YesNoCancel,
				System.Windows.Forms.MessageBoxIcon.Question);
				//何が選択されたか調べる
			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				// L.MdbOptimization is called with true on this path and with false from the Tools
				// menu item.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				//はいが選択された時
				if(L.MdbOptimization(ryosyudotnet.strDbName,true))
				{
					// Storing today's date restarts the seven-day window only when optimization
					// succeeds; on failure the prompt comes back at the next close.
					R.SetRegKey("LastOptimize",System.DateTime.Now.Date.ToShortDateString());
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("最適化することができませんでした。\r\n詳細はエラーログを確認してください。",
						"最適化できませんでした",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				}
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			else if (result == System.Windows.Forms.DialogResult.No)
			{
				//いいえが選択された時（そのまま閉じる）
			}
			else if (result == System.Windows.Forms.DialogResult.Cancel)
			{
				//キャンセルが選択された時
				e.Cancel = true;
			}
		}

		private void mncDelete_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			frmDelete frmDeleteInstance = new frmDelete();
			frmDeleteInstance.ShowDialog(this);
			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}


		/// <summary>
		/// The backup dialog is modal and opens only when R.FormOpenCheck(this) returns true; the
		/// old-data delete dialog above has no such check.
		/// </summary>
		private void mncBackUp_Click(object sender, System.EventArgs e)
		{
			if(!R.FormOpenCheck(this)){return;}
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			frmBackUp frmBackUpInstance = new frmBackUp();
			frmBackUpInstance.ShowDialog(this);
			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncSaitekika_Click(object sender, System.EventArgs e)
		{
			// This manual optimization runs whenever the user confirms, whatever the "Optimize"
			// setting or the stored date, and it does not update "LastOptimize".
			R.KeyCheck();
			//最適化注意
			if(System.Windows.Forms.MessageBox.Show("最適化を実行してもよろしいですか？\r\n(実行前にバックアップしておくことをお勧めします。)",
				"確認",
				System.Windows.Forms.MessageBoxButtons.YesNo,
				System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				if(L.MdbOptimization(ryosyudotnet.strDbName,false))
				{
					System.Windows.Forms.MessageBox.Show(
						"最適化が完了しました。",
						"確認",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("最適化することができませんでした。\r\n詳細はエラーログを確認してください。",
						"最適化できませんでした",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				}
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		private void mncKankyo_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			frmSetting frmSettingInstance = new frmSetting();
			frmSettingInstance.ShowDialog(this);

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncVersion_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			frmVersion frmVersionInstance = new frmVersion();
			frmVersionInstance.ShowDialog(this);

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncsyohizei_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			frmSyohizei frmSyohizeiInstance = new frmSyohizei();
			frmSyohizeiInstance.ShowDialog(this);

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void mncGuide_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Process.Start opens the help file through its shell file association; a missing
				// file or a missing handler throws, and the error is logged and shown.
				System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + @"\ryosyudotnethelp.chm");
			}
			catch(System.Exception ex)
			{
				L.WriteErrLog(this.Name,ex.Message);
				System.Windows.Forms.MessageBox.Show(ex.Message,"エラー",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		private void mncNyukin_Click(object sender, System.EventArgs e)
		{
			// The deposit ledger gets a new instance on each click and is attached as an MDI
			// child, after the same R.KeyCheck call used before the error log and optimization.
			R.KeyCheck();

			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			frmNyukin frmNyukinInstance = new frmNyukin();
			frmNyukinInstance.MdiParent = this;
			frmNyukinInstance.Show();

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
	}
}
