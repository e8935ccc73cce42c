using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elbelor.Controls
{
	/// <summary>
	/// 標準のTextBoxを継承し、いろいろプロパティを追加したクラスです。
	/// FocusGet時背景色をGotFocusColorに変更します。
	/// LostFocus時背景色をLostFocusColorに変更します。
	/// </summary>
	[ToolboxBitmap(typeof(StandardTextBox),"StandardIcon.bmp")]
	public class StandardTextBox : System.Windows.Forms.TextBox
	{
		private System.Windows.Forms.TextBox txtBox;
		private System.Drawing.Color _gotFocusColor=SystemColors.Window;//フォーカスを得た時の背景色
		private System.Drawing.Color _lostFocusColor=SystemColors.Window;//フォーカスを失なった時の背景色
		private string _strComment=null;
		private bool _moveEnter=false;
		private bool _enterSelectAll=false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public StandardTextBox()
		{

			// This call is required by the Windows Form Designer.
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtBox = new System.Windows.Forms.TextBox();
			// 
			// txtBox
			// 
			this.txtBox.Location = new System.Drawing.Point(17, 17);
			this.txtBox.Name = "txtBox";
			this.txtBox.TabIndex = 0;
			this.txtBox.Text = "";
		}
		#endregion
		protected  override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{

			base.OnPaint(pe);
		}

		/// <summary>
		/// フォーカスを得た時の背景色
		/// </summary>
		[Category("表示")]
		[Description("コントロールがフォーカスを得た時の背景色を設定します。")]
		public Color GotFocusColor
		{
			get{return _gotFocusColor;}
			set{_gotFocusColor=value;}
		}

		/// <summary>
		/// フォーカスを失なった時の背景色
		/// </summary>
		[Category("表示")]
		[Description("コントロールがフォーカスを失った時の背景色を設定します。")]
		public Color LostFocusColor
		{
			get{return _lostFocusColor;}
			set{_lostFocusColor=value;}
		}
		/// <summary>
		/// コメント
		/// </summary>
		[Category("表示")]
		[Description("コメントを取得設定します。")]
		public string TextComment
		{
			get{return _strComment;}
			set{_strComment=value;}
		}
		/// <summary>
		/// trueを設定するとEnterkeyで次項目へ移動します
		/// </summary>
		[Category("動作")]
		[DefaultValue(false)]
		[Description("true：Enterkeyで次項目へ移動します。")]
		public bool MoveEnter
		{
			get{return _moveEnter;}
			set{_moveEnter=value;}
		}
		/// <summary>
		/// trueを設定すると、フォーカスを獲得した時テキストを選択状態にします
		/// </summary>
		[Category("動作")]
		[DefaultValue(false)]
		[Description("true：コントロールがアクティブになった時コントロール内のテキストを選択状態にします。")]
		public bool EnterSelectAll
		{
			get{return _enterSelectAll;}
			set{_enterSelectAll=value;}
		}
		/// <summary>
		/// フォーカスを得た時背景色を変える
		/// </summary>
		/// <param name="e"></param>
		protected  override void OnGotFocus(System.EventArgs e)
		{
			if(this.ReadOnly==false){
				this.BackColor=this.GotFocusColor;
			}else{
				this.BackColor =SystemColors.Control;
			}
			base.OnGotFocus(e);
		}
		/// <summary>
		/// フォーカスを失なった時背景色を変える
		/// </summary>
		/// <param name="e"></param>
		protected  override void OnLostFocus(System.EventArgs e)
		{
			if(this.ReadOnly==false){
				this.BackColor=this.LostFocusColor;
			}else{
				this.BackColor =SystemColors.Control;
			}
			base.OnLostFocus(e);
		}
		/// <summary>
		/// MoveEnter=TRUE の場合Enterkeyで次項目に移動する
		/// </summary>
		/// <param name="msg">Windowメッセージ</param>
		/// <param name="keyData">キーコード</param>
		/// <returns></returns>
		protected override bool ProcessCmdKey ( ref Message msg, Keys keyData)
		{
			if(this.MoveEnter && keyData==Keys.Enter)
			{
				System.Windows.Forms.SendKeys.Send("{Tab}");
				return true;
			}
			return base.ProcessCmdKey(ref msg,keyData);
		}
		/// <summary>
		/// 読込み専用にすると背景色を変える
		/// </summary>
		/// <param name="e"></param>
		protected  override void OnReadOnlyChanged(System.EventArgs e)
		{
			if(this.ReadOnly==true){
				this.BackColor =SystemColors.Control;
			}else{
				this.BackColor=this.LostFocusColor;
			}
			base.OnReadOnlyChanged(e);
		}
		/// <summary>
		/// フォーカスを獲得した時コントロール内のテキストを選択状態にする
		/// </summary>
		/// <param name="e"></param>
		protected  override void OnEnter(System.EventArgs e)
		{
			if(this.EnterSelectAll && this.Text.Length > 0)
			{
				this.SelectAll();
			}
			base.OnEnter(e);
		}
	}
}
