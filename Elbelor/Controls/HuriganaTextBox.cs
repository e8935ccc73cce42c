/*
 * A text box that watches IME composition messages and, when a composition result arrives, reads
 * its result reading string through Imm32. It then both raises ImeComposed and writes that string
 * into a linked ChildControl. WndProc does the capture and hands the text to SetCompositionStr,
 * which decides from this box's caret and selection whether to replace, prepend to or append to
 * the child's text. The other overrides tint the background on focus and read-only changes, turn
 * Enter into Tab when MoveEnter is set, and select all text on entry when EnterSelectAll is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Elbelor.Controls
{
	/// <summary>
	/// IMEの未確定文字列が確定した時イベントをキャッチし
	/// 文字列をラベルに表示するTextBox
	/// </summary>
	[ToolboxBitmap(typeof(HuriganaTextBox),"HuriganaIcon.bmp")]
	public class HuriganaTextBox : System.Windows.Forms.TextBox
	{
		//Windowsメッセージ
		private const int WM_IME_COMPOSITION = 0x010F;
		/// <summary>
		/// This bit is tested in the WM_IME_COMPOSITION lParam and is also passed as the index to
		/// ImmGetCompositionString to select the result reading string.
		/// </summary>
		private const int GCS_RESULTREADSTR = 0x200;
  
		//IMEの変換文字列が確定したときに発生するイベント
		[Category("キー")]
		[Description("IME入力文字が確定されたとき発生するイベントです。")]
		public event ImeComposedEventHandler ImeComposed=null;
		/// <summary>
		/// IMEの変換文字列を受け取るイベント引数クラス
		/// </summary>
		[Serializable]
		public class ImeComposedEventArgs : System.EventArgs 
		{
    
			//入力された文字列
			private string _strInput;

			public ImeComposedEventArgs()
			{
				_strInput="";
			}

			public ImeComposedEventArgs(string inputStr)
			{
				_strInput=inputStr;
			}
      
			//入力された文字列を受け取る
			public string InputString
			{
				get
				{
					return _strInput;
				}
			}
		}
  
		//イベントと関連付けるデリゲート
		public delegate void ImeComposedEventHandler(object sender,ImeComposedEventArgs e);
  
		//Imm32.dll APIの宣言
		[DllImport("Imm32.dll")]
		public static extern int ImmGetContext(IntPtr hWnd); 
		[DllImport("Imm32.dll")]
		public static extern int ImmGetCompositionString(
			int hIMC, int dwIndex, System.Text.StringBuilder lpBuf, int dwBufLen); 
		[DllImport("Imm32.dll")]
		public static extern bool ImmReleaseContext(IntPtr hWnd, int hIMC); 

		private System.Windows.Forms.TextBox txtBox;
		private System.Windows.Forms.Control _ctrChild=null;
		private System.Drawing.Color _gotFocusColor=SystemColors.Window;//フォーカスを得た時の背景色
		private System.Drawing.Color _lostFocusColor=SystemColors.Window;//フォーカスを失なった時の背景色
		private string _strComment=null;
		private bool _moveEnter=false;
		private bool _enterSelectAll=false;

		public HuriganaTextBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 連結する子コントロールを取得または設定します。
		/// </summary>
		[Category("動作"), Description("連結する子コントロールを取得または設定します。")
		,DefaultValue(null)]
		public System.Windows.Forms.Control ChildControl
		{
			get
			{
				return _ctrChild;
			}
			set
			{
				_ctrChild = value;
			}
		}

		protected override void WndProc(ref Message m)
		{
			// With no subscriber and no linked control, the message is not inspected and goes
			// straight to the base handler.
			if((ImeComposed!=null) || (ChildControl!=null)){
				//Windowsメッセージを調べる
				switch(m.Msg)
				{
						//IMEの変換文字列が変化したら
					case WM_IME_COMPOSITION:{
												//変換結果文字列が確定した
												if((((int)m.LParam) & GCS_RESULTREADSTR) > 0){
													int hIMC = ImmGetContext(this.Handle);
													// The first call, with a null buffer and zero
													// length, only asks for the size needed; the second
													// call fills a builder of that capacity.
													int sz= ImmGetCompositionString(hIMC, GCS_RESULTREADSTR, null, 0);
													System.Text.StringBuilder sb = new System.Text.StringBuilder(sz);
													ImmGetCompositionString(hIMC, GCS_RESULTREADSTR, sb, sb.Capacity); 
													// The input context from ImmGetContext is released
													// before the event handlers and the child control
													// update run.
													ImmReleaseContext(this.Handle, hIMC); 
													if (ImeComposed!=null){
														// The returned size counts bytes, not characters,
														// so the whole buffer is read; the same text is
														// passed both to the event and to the linked control.
														ImeComposed(this,new ImeComposedEventArgs(sb.ToString()));
													}
													//連結コントロールに文字出力
													if(ChildControl!=null)
														SetCompositionStr(ChildControl,sb.ToString());
												}
											}
						break;
				}
			}
			//他の既存処理を実行させる
			base.WndProc(ref m);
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
			this.txtBox.Text = "textBox1";

		}
		#endregion

		/// <summary>
		/// 連結コントロールへ出力
		/// </summary>
		/// <param name="cntl"></param>
		/// <param name="inputStr"></param>
		protected virtual void SetCompositionStr(Control cntl, string inputStr)
		{
			// This runs before base.WndProc inserts the committed text, so the selection is the
			// one before input. Example: the box holds "abc" fully selected (start 0, length 3),
			// so the child text is replaced. With the caret at 0 and nothing selected, the reading
			// is put in front. With the caret past 0, it is appended. An empty box has start 0 and
			// length 0, which equals its text length, so it replaces.
			if(this.SelectionStart==0){
				if(this.SelectionLength==this.Text.Length){
					cntl.Text=inputStr;
				}else{
					cntl.Text = inputStr + cntl.Text;
				}
			}else{
				cntl.Text = cntl.Text+inputStr;
			}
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
		/// ●trueを設定するとEnterkeyで次項目へ移動します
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
		/// ●trueを設定すると、フォーカスを得た時テキストを選択状態にします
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
		protected override void OnGotFocus(System.EventArgs e)
		{
			// A read-only box always shows SystemColors.Control, so GotFocusColor applies only
			// while the box is editable.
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
		protected override void OnLostFocus(System.EventArgs e)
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
			if(MoveEnter && keyData==Keys.Enter)
			{
				// Enter is replaced by a simulated Tab keystroke, and returning true keeps the
				// Enter from reaching the text box.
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
				// Leaving read-only mode restores LostFocusColor; the next focus change then
				// applies whichever focus color fits.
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
			// Empty text skips SelectAll, so there is nothing to select on entry.
			if(this.EnterSelectAll && this.Text.Length > 0)
			{
				this.SelectAll();
			}
			base.OnEnter(e);
		}
	}

}
