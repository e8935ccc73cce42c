using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elbelor.Controls
{
	/// <summary>
	/// 数字専用テキストボックス
	/// </summary>
	[ToolboxBitmap(typeof(NumericTextBox),"NumericIcon.bmp")]
	public class NumericTextBox : System.Windows.Forms.TextBox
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

		public NumericTextBox()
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
			this.txtBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtBox.Location = new System.Drawing.Point(17, 17);
			this.txtBox.Name = "txtBox";
			this.txtBox.TabIndex = 0;
			this.txtBox.Text = "";

		}
		#endregion

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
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
		/// Decimal変換
		/// </summary>
		[Browsable(false)]
		public decimal decimalValue{
			get{
				if(this.Text==string.Empty){
					return 0;
				}else{
					// Pasted text that is not a number reads as 0, like an empty field. The key
					// filter allows only '.' as the decimal point, whatever the culture.
					decimal d;
					decimal.TryParse(this.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out d);
					return d;
				}
			}
		}
		/// <summary>
		/// Double変換
		/// </summary>
		[Browsable(false)]
		public double doubleValue{
			get{
				if(this.Text==string.Empty){
					return 0;
				}else{
					double d;
					double.TryParse(this.Text, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out d);
					return d;
				}
			}
		}
		/// <summary>
		/// 入力可能文字 0-9 . -
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			int result=-1;
			switch(e.KeyChar)
			{
				case  '\r'://Enter
				case  '0':
				case  '1':
				case  '2':
				case  '3':
				case  '4':
				case  '5':
				case  '6':
				case  '7':
				case  '8':
				case  '9':
					result=e.KeyChar;
					break;
				case '.':
					// The check runs against the whole text, not the selection, so a dot cannot be
					// typed over a selection that already contains one.
					if(this.Text.IndexOf(".")>-1){
						result=-1;
					}else{
						result=e.KeyChar;
					}
					break;
				case '-':
					// A '-' can be typed at any position; OnLostFocus later moves it to the front.
					if(this.Text.IndexOf("-")>-1){
						result=-1;
					}else{
						result=e.KeyChar;
					}
					break;
				case (char)3://Ctrl+C
				case (char)22://Ctrl+V
				case (char)24://Ctrl+X
				case '\b'://バックスペースキー
					result=e.KeyChar;
					break;
				default:
					result=-1;
					break;
			}
			if(result == -1){
				e.Handled=true;
			}else{
				e.Handled = false;
			}
			base.OnKeyPress(e);
		}

		/// <summary>
		/// フォーカスを得た時背景色を変える
		/// </summary>
		/// <param name="e"></param>
		protected  override void OnGotFocus(System.EventArgs e)
		{
			if(this.ReadOnly==false){
				this.BackColor=GotFocusColor;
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
				this.BackColor=LostFocusColor;
			}
			if(this.Text.EndsWith("."))
			{
				this.Text=this.Text.Substring(0,this.Text.Length-1);
			}
			// The early return leaves the field empty, so decimalValue reads it as 0.
			if(this.Text.Length==1 && this.Text.IndexOf("-")>-1){
				this.Text =string.Empty;
				base.OnLostFocus(e);
				return;
			}
			if(this.Text.Length>1 && this.Text.IndexOf("-")>-1){
				this.Text = "-"+this.Text.Remove(this.Text.IndexOf("-"),1);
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
			if(MoveEnter && keyData==Keys.Enter)
			{
				System.Windows.Forms.SendKeys.Send("{Tab}");
				return true;
			}
			return base.ProcessCmdKey(ref msg,keyData);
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
	}

}
