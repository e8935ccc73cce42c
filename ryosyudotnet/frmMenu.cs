/*
 * Main menu form of the receipt program: a fixed layout of MenuButton controls, each of whose
 * clicks opens another form. Some forms open as modal dialogs, some as MDI children of this form's
 * MdiParent after R.FormOpenCheck returns true, and some as shared instances held in static
 * members of ryosyudotnet. Hovering a button copies its TextComment into the bottom label, and
 * leaving clears it. Quitting may first offer a database optimization when the "LastOptimize"
 * value read through R is seven or more days old; after a successful run it stores today's date
 * under that key.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ryosyudotnet
{
	/// <summary>
	/// Has no state of its own beyond its controls and the two helper objects R and L, which the
	/// click handlers share.
	/// </summary>
	public class frmMenu : System.Windows.Forms.Form
	{
        #region 初期化
        /// <summary>
        /// Docked to the bottom as a status line; it starts with a first-use hint, which
        /// BtnMouseHover and BtnMouseLeave then overwrite.
        /// </summary>
        private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private Elbelor.Controls.MenuButton btnRyosyusyo;
		private Elbelor.Controls.MenuButton btnKankyoSettei;
		private Elbelor.Controls.MenuButton btnBackup;
		private Elbelor.Controls.MenuButton btnSaitekika;
		private Elbelor.Controls.MenuButton btnQuit;
		private Elbelor.Controls.MenuButton btnMydataAdd;
		private Elbelor.Controls.MenuButton btnTokAdd;
		private Elbelor.Controls.MenuButton btnSyainAdd;
		private Elbelor.Controls.MenuButton btnKeisyoAdd;
		private Elbelor.Controls.MenuButton btnMydataList;
		private Elbelor.Controls.MenuButton btnTokList;
		private Elbelor.Controls.MenuButton btnRyosyuList;
		private Elbelor.Controls.MenuButton btnInkanList;
		private Elbelor.Controls.MenuButton btnSqlReader;
		private Elbelor.Controls.MenuButton btnKeyAdd;
		private Elbelor.Controls.MenuButton btnDelete;
        private Elbelor.Controls.MenuButton btnNyukin;
        private Elbelor.Controls.MenuButton btnSyohizei;
        /// <summary>
        /// Designer container; it stays null unless the designer adds components to it, so Dispose
        /// checks for null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Shared by the handlers for FormOpenCheck, KeyCheck and the quit-time key reads and
        /// writes.
        /// </summary>
        ryosyudotnet R = new ryosyudotnet();
        /// <summary>
        /// Used for database optimization and for writing error log entries.
        /// </summary>
        Elbelor.Libs.libole L = new Elbelor.Libs.libole();
		/// <summary>
		/// InitializeComponent builds every control and wires each button's Click, MouseHover and
		/// MouseLeave handlers, so a new button needs all three wired there.
		/// </summary>
		public frmMenu()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.lblComment = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnKeisyoAdd = new Elbelor.Controls.MenuButton();
            this.btnSyainAdd = new Elbelor.Controls.MenuButton();
            this.btnTokAdd = new Elbelor.Controls.MenuButton();
            this.btnMydataAdd = new Elbelor.Controls.MenuButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnInkanList = new Elbelor.Controls.MenuButton();
            this.btnRyosyuList = new Elbelor.Controls.MenuButton();
            this.btnTokList = new Elbelor.Controls.MenuButton();
            this.btnMydataList = new Elbelor.Controls.MenuButton();
            this.btnRyosyusyo = new Elbelor.Controls.MenuButton();
            this.btnKankyoSettei = new Elbelor.Controls.MenuButton();
            this.btnBackup = new Elbelor.Controls.MenuButton();
            this.btnSaitekika = new Elbelor.Controls.MenuButton();
            this.btnQuit = new Elbelor.Controls.MenuButton();
            this.btnSqlReader = new Elbelor.Controls.MenuButton();
            this.btnKeyAdd = new Elbelor.Controls.MenuButton();
            this.btnDelete = new Elbelor.Controls.MenuButton();
            this.btnNyukin = new Elbelor.Controls.MenuButton();
            this.btnSyohizei = new Elbelor.Controls.MenuButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblComment
            // 
            this.lblComment.BackColor = System.Drawing.SystemColors.Control;
            this.lblComment.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblComment.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblComment.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblComment.Location = new System.Drawing.Point(0, 351);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(740, 24);
            this.lblComment.TabIndex = 0;
            this.lblComment.Text = "初めて利用する時はまず最初に「発行元の登録」を行ってください。";
            this.lblComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnKeisyoAdd);
            this.groupBox1.Controls.Add(this.btnSyainAdd);
            this.groupBox1.Controls.Add(this.btnTokAdd);
            this.groupBox1.Controls.Add(this.btnMydataAdd);
            this.groupBox1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.groupBox1.Location = new System.Drawing.Point(248, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(480, 96);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "マスターメニュー";
            // 
            // btnKeisyoAdd
            // 
            this.btnKeisyoAdd.BackColor = System.Drawing.Color.CornflowerBlue;
            this.btnKeisyoAdd.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnKeisyoAdd.ForeColor = System.Drawing.Color.White;
            this.btnKeisyoAdd.Location = new System.Drawing.Point(240, 56);
            this.btnKeisyoAdd.Name = "btnKeisyoAdd";
            this.btnKeisyoAdd.Size = new System.Drawing.Size(208, 24);
            this.btnKeisyoAdd.TabIndex = 3;
            this.btnKeisyoAdd.Text = "敬称を登録する";
            this.btnKeisyoAdd.TextComment = "発行先の敬称を登録します。";
            this.btnKeisyoAdd.Click += new System.EventHandler(this.btnKeisyoAdd_Click);
            this.btnKeisyoAdd.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnKeisyoAdd.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnSyainAdd
            // 
            this.btnSyainAdd.BackColor = System.Drawing.Color.CornflowerBlue;
            this.btnSyainAdd.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnSyainAdd.ForeColor = System.Drawing.Color.White;
            this.btnSyainAdd.Location = new System.Drawing.Point(240, 24);
            this.btnSyainAdd.Name = "btnSyainAdd";
            this.btnSyainAdd.Size = new System.Drawing.Size(208, 24);
            this.btnSyainAdd.TabIndex = 2;
            this.btnSyainAdd.Text = "社印を登録する";
            this.btnSyainAdd.TextComment = "領収書に捺印する印鑑を登録します。登録できる印鑑はビットマップイメージで5個までです。";
            this.btnSyainAdd.Click += new System.EventHandler(this.btnSyainAdd_Click);
            this.btnSyainAdd.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnSyainAdd.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnTokAdd
            // 
            this.btnTokAdd.BackColor = System.Drawing.Color.CornflowerBlue;
            this.btnTokAdd.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnTokAdd.ForeColor = System.Drawing.Color.White;
            this.btnTokAdd.Location = new System.Drawing.Point(16, 56);
            this.btnTokAdd.Name = "btnTokAdd";
            this.btnTokAdd.Size = new System.Drawing.Size(208, 24);
            this.btnTokAdd.TabIndex = 1;
            this.btnTokAdd.Text = "発行先を登録する";
            this.btnTokAdd.TextComment = "発行先を登録します。毎回決まった顧客に発行する場合などに登録しておくと便利です。";
            this.btnTokAdd.Click += new System.EventHandler(this.btnTokAdd_Click);
            this.btnTokAdd.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnTokAdd.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnMydataAdd
            // 
            this.btnMydataAdd.BackColor = System.Drawing.Color.CornflowerBlue;
            this.btnMydataAdd.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnMydataAdd.ForeColor = System.Drawing.Color.White;
            this.btnMydataAdd.Location = new System.Drawing.Point(16, 24);
            this.btnMydataAdd.Name = "btnMydataAdd";
            this.btnMydataAdd.Size = new System.Drawing.Size(208, 24);
            this.btnMydataAdd.TabIndex = 0;
            this.btnMydataAdd.Text = "発行元を登録する";
            this.btnMydataAdd.TextComment = "発行元を登録します。登録しないと領収書を発行することができません。";
            this.btnMydataAdd.Click += new System.EventHandler(this.btnMydataAdd_Click);
            this.btnMydataAdd.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnMydataAdd.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnInkanList);
            this.groupBox2.Controls.Add(this.btnRyosyuList);
            this.groupBox2.Controls.Add(this.btnTokList);
            this.groupBox2.Controls.Add(this.btnMydataList);
            this.groupBox2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.groupBox2.Location = new System.Drawing.Point(248, 128);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(480, 96);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "レポートメニュー";
            // 
            // btnInkanList
            // 
            this.btnInkanList.BackColor = System.Drawing.Color.MediumSeaGreen;
            this.btnInkanList.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnInkanList.ForeColor = System.Drawing.Color.White;
            this.btnInkanList.Location = new System.Drawing.Point(240, 56);
            this.btnInkanList.Name = "btnInkanList";
            this.btnInkanList.Size = new System.Drawing.Size(224, 24);
            this.btnInkanList.TabIndex = 3;
            this.btnInkanList.Text = "登録している社印を印刷";
            this.btnInkanList.TextComment = "登録してある社印の一覧表を印刷またはExcel、PDF形式などで出力します。";
            this.btnInkanList.Click += new System.EventHandler(this.btnInkanList_Click);
            this.btnInkanList.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnInkanList.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnRyosyuList
            // 
            this.btnRyosyuList.BackColor = System.Drawing.Color.MediumSeaGreen;
            this.btnRyosyuList.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnRyosyuList.ForeColor = System.Drawing.Color.White;
            this.btnRyosyuList.Location = new System.Drawing.Point(240, 24);
            this.btnRyosyuList.Name = "btnRyosyuList";
            this.btnRyosyuList.Size = new System.Drawing.Size(224, 24);
            this.btnRyosyuList.TabIndex = 2;
            this.btnRyosyuList.Text = "領収書の一覧表を印刷";
            this.btnRyosyuList.TextComment = "入力確定済みの領収書データを一覧表を印刷またはExcel、PDF形式などで出力します。";
            this.btnRyosyuList.Click += new System.EventHandler(this.btnRyosyuList_Click);
            this.btnRyosyuList.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnRyosyuList.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnTokList
            // 
            this.btnTokList.BackColor = System.Drawing.Color.MediumSeaGreen;
            this.btnTokList.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnTokList.ForeColor = System.Drawing.Color.White;
            this.btnTokList.Location = new System.Drawing.Point(16, 56);
            this.btnTokList.Name = "btnTokList";
            this.btnTokList.Size = new System.Drawing.Size(208, 24);
            this.btnTokList.TabIndex = 1;
            this.btnTokList.Text = "発行先リストを印刷";
            this.btnTokList.TextComment = "登録してある発行先の一覧表を印刷またはExcel、PDF形式などで出力します。";
            this.btnTokList.Click += new System.EventHandler(this.btnTokList_Click);
            this.btnTokList.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnTokList.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnMydataList
            // 
            this.btnMydataList.BackColor = System.Drawing.Color.MediumSeaGreen;
            this.btnMydataList.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnMydataList.ForeColor = System.Drawing.Color.White;
            this.btnMydataList.Location = new System.Drawing.Point(16, 24);
            this.btnMydataList.Name = "btnMydataList";
            this.btnMydataList.Size = new System.Drawing.Size(208, 24);
            this.btnMydataList.TabIndex = 0;
            this.btnMydataList.Text = "発行元リストを印刷";
            this.btnMydataList.TextComment = "登録してある発行元の一覧表を印刷またはExcel、PDF形式などで出力します。";
            this.btnMydataList.Click += new System.EventHandler(this.btnMydataList_Click);
            this.btnMydataList.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnMydataList.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnRyosyusyo
            // 
            this.btnRyosyusyo.BackColor = System.Drawing.Color.SlateGray;
            this.btnRyosyusyo.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnRyosyusyo.ForeColor = System.Drawing.Color.White;
            this.btnRyosyusyo.Location = new System.Drawing.Point(16, 90);
            this.btnRyosyusyo.Name = "btnRyosyusyo";
            this.btnRyosyusyo.Size = new System.Drawing.Size(208, 24);
            this.btnRyosyusyo.TabIndex = 1;
            this.btnRyosyusyo.Text = "領収書を作成する";
            this.btnRyosyusyo.TextComment = "領収書を作成します。";
            this.btnRyosyusyo.Click += new System.EventHandler(this.btnRyosyusyo_Click);
            this.btnRyosyusyo.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnRyosyusyo.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnKankyoSettei
            // 
            this.btnKankyoSettei.BackColor = System.Drawing.Color.SlateGray;
            this.btnKankyoSettei.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnKankyoSettei.ForeColor = System.Drawing.Color.White;
            this.btnKankyoSettei.Location = new System.Drawing.Point(16, 16);
            this.btnKankyoSettei.Name = "btnKankyoSettei";
            this.btnKankyoSettei.Size = new System.Drawing.Size(208, 24);
            this.btnKankyoSettei.TabIndex = 0;
            this.btnKankyoSettei.Text = "環境設定";
            this.btnKankyoSettei.TextComment = "初期設定を行います。";
            this.btnKankyoSettei.Click += new System.EventHandler(this.btnKankyoSettei_Click);
            this.btnKankyoSettei.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnKankyoSettei.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnBackup
            // 
            this.btnBackup.BackColor = System.Drawing.Color.SlateGray;
            this.btnBackup.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnBackup.ForeColor = System.Drawing.Color.White;
            this.btnBackup.Location = new System.Drawing.Point(16, 164);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(208, 24);
            this.btnBackup.TabIndex = 2;
            this.btnBackup.Text = "バックアップを行う";
            this.btnBackup.TextComment = "リムーバブルメディアなどに入力データをバックアップします。";
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            this.btnBackup.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnBackup.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnSaitekika
            // 
            this.btnSaitekika.BackColor = System.Drawing.Color.Brown;
            this.btnSaitekika.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnSaitekika.ForeColor = System.Drawing.Color.White;
            this.btnSaitekika.Location = new System.Drawing.Point(16, 201);
            this.btnSaitekika.Name = "btnSaitekika";
            this.btnSaitekika.Size = new System.Drawing.Size(208, 24);
            this.btnSaitekika.TabIndex = 3;
            this.btnSaitekika.Text = "最適化する";
            this.btnSaitekika.TextComment = "データベースを最適化します。定期的に行いましょう。";
            this.btnSaitekika.Click += new System.EventHandler(this.btnSaitekika_Click);
            this.btnSaitekika.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnSaitekika.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnQuit
            // 
            this.btnQuit.BackColor = System.Drawing.Color.SlateGray;
            this.btnQuit.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnQuit.ForeColor = System.Drawing.Color.White;
            this.btnQuit.Location = new System.Drawing.Point(248, 312);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(480, 24);
            this.btnQuit.TabIndex = 9;
            this.btnQuit.Text = "領収書.NETを終了する(&X)";
            this.btnQuit.TextComment = "領収書.NETを終了します。";
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            this.btnQuit.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnQuit.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnSqlReader
            // 
            this.btnSqlReader.BackColor = System.Drawing.Color.Brown;
            this.btnSqlReader.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnSqlReader.ForeColor = System.Drawing.Color.White;
            this.btnSqlReader.Location = new System.Drawing.Point(16, 275);
            this.btnSqlReader.Name = "btnSqlReader";
            this.btnSqlReader.Size = new System.Drawing.Size(208, 24);
            this.btnSqlReader.TabIndex = 5;
            this.btnSqlReader.Text = "SQLリーダー";
            this.btnSqlReader.TextComment = "データベースを直接操作したり入力データをCSV形式で出力することができます。SQLの知識が若干必要になります。";
            this.btnSqlReader.Click += new System.EventHandler(this.btnSqlReader_Click);
            this.btnSqlReader.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnSqlReader.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnKeyAdd
            // 
            this.btnKeyAdd.BackColor = System.Drawing.Color.Indigo;
            this.btnKeyAdd.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnKeyAdd.ForeColor = System.Drawing.Color.White;
            this.btnKeyAdd.Location = new System.Drawing.Point(16, 312);
            this.btnKeyAdd.Name = "btnKeyAdd";
            this.btnKeyAdd.Size = new System.Drawing.Size(208, 24);
            this.btnKeyAdd.TabIndex = 6;
            this.btnKeyAdd.Text = "ライセンスキーの登録";
            this.btnKeyAdd.TextComment = "ライセンスキーの登録を行います。";
            this.btnKeyAdd.Click += new System.EventHandler(this.btnKeyAdd_Click);
            this.btnKeyAdd.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnKeyAdd.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Brown;
            this.btnDelete.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Location = new System.Drawing.Point(16, 238);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(208, 24);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "過去データを削除する";
            this.btnDelete.TextComment = "不要になった過去データを削除します。実行すると元には戻せなくなりますので十分注" +
    "意してください。";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnDelete.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnDelete.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnNyukin
            // 
            this.btnNyukin.BackColor = System.Drawing.Color.SlateGray;
            this.btnNyukin.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnNyukin.ForeColor = System.Drawing.Color.White;
            this.btnNyukin.Location = new System.Drawing.Point(16, 127);
            this.btnNyukin.Name = "btnNyukin";
            this.btnNyukin.Size = new System.Drawing.Size(208, 24);
            this.btnNyukin.TabIndex = 10;
            this.btnNyukin.Text = "入金帳を表示する";
            this.btnNyukin.TextComment = "入金明細を照会します。";
            this.btnNyukin.Click += new System.EventHandler(this.btnNyukin_Click);
            this.btnNyukin.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnNyukin.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // btnSyohizei
            // 
            this.btnSyohizei.BackColor = System.Drawing.Color.SlateGray;
            this.btnSyohizei.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnSyohizei.ForeColor = System.Drawing.Color.White;
            this.btnSyohizei.Location = new System.Drawing.Point(16, 53);
            this.btnSyohizei.Name = "btnSyohizei";
            this.btnSyohizei.Size = new System.Drawing.Size(208, 24);
            this.btnSyohizei.TabIndex = 11;
            this.btnSyohizei.Text = "消費税率を変更する";
            this.btnSyohizei.TextComment = "消費税の税率を変更します。";
            this.btnSyohizei.Click += new System.EventHandler(this.btnSyohizei_Click);
            this.btnSyohizei.MouseHover += new System.EventHandler(this.BtnMouseHover);
            this.btnSyohizei.MouseLeave += new System.EventHandler(this.BtnMouseLeave);
            // 
            // frmMenu
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(740, 375);
            this.Controls.Add(this.btnSyohizei);
            this.Controls.Add(this.btnNyukin);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnKeyAdd);
            this.Controls.Add(this.btnSqlReader);
            this.Controls.Add(this.btnQuit);
            this.Controls.Add(this.btnSaitekika);
            this.Controls.Add(this.btnBackup);
            this.Controls.Add(this.btnKankyoSettei);
            this.Controls.Add(this.btnRyosyusyo);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmMenu 初期メニュー";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


        /// <summary>
        /// Opens the settings dialog modally, owned by the MDI parent, and blocks here until it
        /// closes.
        /// </summary>
        private void btnKankyoSettei_Click(object sender, System.EventArgs e)
        {
            // The wait cursor covers only the time spent creating the form; once the dialog is up,
            // its own cursor applies.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            frmSetting frm = new frmSetting();
            frm.ShowDialog(this.MdiParent);
            // A form shown with ShowDialog is not disposed when it closes, so it is released here
            // after the call returns.
            frm.Dispose();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Modal backup dialog, owned by the MDI parent like the other maintenance dialogs.
        /// </summary>
        private void btnBackup_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            frmBackUp frm = new frmBackUp();
            frm.ShowDialog(this.MdiParent);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Opens frmVersion modally; the button's label presents this as license key registration.
        /// </summary>
        private void btnKeyAdd_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            frmVersion frm = new frmVersion();
            frm.ShowDialog(this.MdiParent);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Each report button opens the same viewer; the value given to intReportType before
        /// ShowDialog picks the report, with 2 here, 1 for the recipient list, 0 for the seal list
        /// and 3 for the receipt list.
        /// </summary>
        private void btnMydataList_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            frmCrystalReportViewer frm = new frmCrystalReportViewer();
            // Must be set before ShowDialog, because the viewer reads it while showing.
            frm.intReportType = 2;
            frm.ShowDialog(this.MdiParent);
            frm.Dispose();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void btnTokList_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            frmCrystalReportViewer frm = new frmCrystalReportViewer();
            frm.intReportType = 1;
            frm.ShowDialog(this.MdiParent);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void btnInkanList_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            frmCrystalReportViewer frm = new frmCrystalReportViewer();
            frm.intReportType = 0;
            frm.ShowDialog(this.MdiParent);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Opens the receipt entry form as a modeless MDI child, and only when R.FormOpenCheck
        /// returns true; when it returns false, the click does nothing.
        /// </summary>
        private void btnRyosyusyo_Click(object sender, System.EventArgs e)
        {
            if (R.FormOpenCheck(this.MdiParent))
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                frmDenpyo frm = new frmDenpyo();
                // Setting MdiParent before Show makes the form open inside the parent window
                // rather than as a separate top-level window.
                frm.MdiParent = this.MdiParent;
                frm.Show();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same gate and modeless MDI-child pattern as the receipt form.
        /// </summary>
        private void btnSqlReader_Click(object sender, System.EventArgs e)
        {
            if (R.FormOpenCheck(this.MdiParent))
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                frmSqlReader frm = new frmSqlReader();
                frm.MdiParent = this.MdiParent;
                frm.Show();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs an optimization on request, after a Yes/No confirmation that advises a backup
        /// first.
        /// </summary>
        private void btnSaitekika_Click(object sender, System.EventArgs e)
        {
            // Called on every click, before the prompt and whatever the user answers; its result
            // is not used.
            R.KeyCheck();
            if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show("最適化を実行してもよろしいですか？\r\n(実行前にバックアップしておくことをお勧めします。)", "確認", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // Optimizes the database named by ryosyudotnet.strDbName. On failure the message
                // points the user to the error log.
                if (true == L.MdbOptimization(ryosyudotnet.strDbName, true))
                    MessageBox.Show("最適化が完了しました。", "確認", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                else
                    MessageBox.Show("最適化することができませんでした。\r\n詳細はエラーログを確認してください。", "最適化できませんでした", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            frmDelete frm = new frmDelete();
            frm.ShowDialog(this.MdiParent);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reuses the shared static instance instead of creating a new form, so repeated clicks
        /// show the same window.
        /// </summary>
        private void btnMydataAdd_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // The parent is reassigned on each click before Show.
            ryosyudotnet.frmMydataInstance.MdiParent = this.MdiParent;
            ryosyudotnet.frmMydataInstance.Show();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void btnTokAdd_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            ryosyudotnet.frmTokInstance.MdiParent = this.MdiParent;
            ryosyudotnet.frmTokInstance.Show();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void btnKeisyoAdd_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            ryosyudotnet.frmKeisyoInstance.MdiParent = this.MdiParent;
            ryosyudotnet.frmKeisyoInstance.Show();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void btnSyainAdd_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            ryosyudotnet.frmInkanInstance.MdiParent = this.MdiParent;
            ryosyudotnet.frmInkanInstance.Show();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Unlike the other report buttons, the viewer here is owned by this menu form rather than
        /// by the MDI parent.
        /// </summary>
        private void btnRyosyuList_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            frmCrystalReportViewer frm = new frmCrystalReportViewer();
            frm.intReportType = 3;
            frm.ShowDialog(this);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Closes the application. When GetRegKey("Optimize") is "t", it may first offer an
        /// optimization; otherwise it exits at once.
        /// </summary>
        private void btnQuit_Click(object sender, EventArgs e)
        {
            if (R.GetRegKey("Optimize") == "t")
            {
                try
                {
                    // The stored date is written with ToShortDateString at the Yes branch below,
                    // so it parses back under the same culture. A missing or unreadable value
                    // throws into the catch, and the prompt still follows.
                    DateTime dn = DateTime.Parse(R.GetRegKey("LastOptimize"));
                    // Exits quietly while fewer than seven days have passed. Example: with a last
                    // optimization on the 1st, exit is silent through the 7th (7 < 8); on the 8th
                    // the comparison fails and the prompt appears.
                    if (DateTime.Now.Date < dn.AddDays(7))
                    {
                        Application.Exit();
                        // Application.Exit returns to its caller, so without this return the code
                        // would fall through to the prompt.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and shown, then execution continues to the prompt,
                    // treating the date as stale.
                    L.WriteErrLog(this.Name, ex.Message);
                    MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Yes optimizes and exits, No exits without optimizing, and Cancel leaves the
                // application running.
                DialogResult dret = MessageBox.Show("前回の最適化から1週間経過しています。\r\n最適化を実行して終了しますか？？\r\n(実行前にバックアップしておくことをお勧めします。)", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (dret)
                {
                    case DialogResult.Yes:
                        Cursor.Current = Cursors.WaitCursor;
                        // The date is recorded and the application exits only when optimization
                        // succeeds. On failure an error is shown and the application stays open.
                        if (true == L.MdbOptimization(ryosyudotnet.strDbName, true))
                        {
                            R.SetRegKey("LastOptimize", DateTime.Now.Date.ToShortDateString());
                            Application.Exit();
                        }
                        else
                            MessageBox.Show("最適化することができませんでした。\r\n詳細はエラーログを確認してください。", "最適化できませんでした", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        Cursor.Current = Cursors.Default;
                        break;
                    case DialogResult.No:
                        Application.Exit();
                        break;
                    default:
                        break;
                }
            }
            else
                Application.Exit();
        }

        /// <summary>
        /// Shows the hovered button's TextComment in the status label. The cast assumes sender is a
        /// MenuButton, which holds for every button wired in InitializeComponent.
        /// </summary>
        private void BtnMouseHover(object sender, System.EventArgs e)
        {
            Elbelor.Controls.MenuButton b = (Elbelor.Controls.MenuButton)sender;
            // Dispatches on the control's Name string, so a renamed or newly added button needs a
            // matching case; otherwise hovering it leaves the label unchanged.
            switch (b.Name)
            {
                case "btnKankyoSettei":
                    lblComment.Text = this.btnKankyoSettei.TextComment;
                    break;
                case "btnRyosyusyo":
                    lblComment.Text = this.btnRyosyusyo.TextComment;
                    break;
                case "btnBackup":
                    lblComment.Text = this.btnBackup.TextComment;
                    break;
                case "btnSaitekika":
                    lblComment.Text = this.btnSaitekika.TextComment;
                    break;
                case "btnDelete":
                    lblComment.Text = this.btnDelete.TextComment;
                    break;
                case "btnSqlReader":
                    lblComment.Text = this.btnSqlReader.TextComment;
                    break;
                case "btnKeyAdd":
                    lblComment.Text = this.btnKeyAdd.TextComment;
                    break;
                case "btnMydataAdd":
                    lblComment.Text = this.btnMydataAdd.TextComment;
                    break;
                case "btnSyainAdd":
                    lblComment.Text = this.btnSyainAdd.TextComment;
                    break;
                case "btnTokAdd":
                    lblComment.Text = this.btnTokAdd.TextComment;
                    break;
                case "btnKeisyoAdd":
                    lblComment.Text = this.btnKeisyoAdd.TextComment;
                    break;
                case "btnMydataList":
                    lblComment.Text = this.btnMydataList.TextComment;
                    break;
                case "btnRyosyuList":
                    lblComment.Text = this.btnRyosyuList.TextComment;
                    break;
                case "btnTokList":
                    lblComment.Text = this.btnTokList.TextComment;
                    break;
                case "btnInkanList":
                    lblComment.Text = this.btnInkanList.TextComment;
                    break;
                case "btnQuit":
                    lblComment.Text = this.btnQuit.TextComment;
                    break;
                case "btnSyohizei":
                    lblComment.Text = this.btnSyohizei.TextComment;
                    break;
                case "btnNyukin":
                    lblComment.Text = this.btnNyukin.TextComment;
                    break;
            }
        }

        /// <summary>
        /// Wired to every button, so the first-use hint is gone after the first hover leaves.
        /// </summary>
        private void BtnMouseLeave(object sender, System.EventArgs e)
        {
            lblComment.Text = "";
        }

        /// <summary>
        /// Opens the tax rate dialog modally, owned by this form rather than the MDI parent.
        /// </summary>
        private void btnSyohizei_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            frmSyohizei frm = new frmSyohizei();
            frm.ShowDialog(this);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same FormOpenCheck gate and modeless MDI-child pattern as the receipt and SQL reader
        /// buttons.
        /// </summary>
        private void btnNyukin_Click(object sender, EventArgs e)
        {
            if (R.FormOpenCheck(this.MdiParent))
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                frmNyukin frm = new frmNyukin();
                frm.MdiParent = this.MdiParent;
                frm.Show();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
    }
}
