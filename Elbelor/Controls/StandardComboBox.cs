/*
 * A combo box that adds a focus-dependent background color, an Enter-to-next-field option and
 * select-all-on-entry, and holds a free TextComment string for callers. GotFocus and LostFocus
 * switch BackColor between the two stored colors without any read-only check. ProcessCmdKey turns
 * Enter into a Tab keystroke when MoveEnter is set, and OnEnter selects the edit text when
 * EnterSelectAll is set and text is present. The color and flag properties only store values; they
 * take effect at the next focus change or key press.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Elbelor.Controls
{
	/// <summary>
	/// Comboboxを独自に拡張したクラスです
	/// </summary>
	[ToolboxBitmap(typeof(ComboBox))]
	public class StandardComboBox : System.Windows.Forms.ComboBox
	{
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Drawing.Color _gotFocusColor=SystemColors.Window;//フォーカスを得た時の背景色
		private System.Drawing.Color _lostFocusColor=SystemColors.Window;//フォーカスを失なった時の背景色
		private string _strComment=null;
		private bool _moveEnter=false;
		private bool _enterSelectAll=false;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public StandardComboBox()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要とされます。
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only when disposing is true; base cleanup runs
			// in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容を
		/// コード エディタで修正しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(17, 17);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.TabIndex = 0;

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
			// Both colors default to SystemColors.Window, so focus changes show no visible
			// difference until one of them is set.
			this.BackColor=this.GotFocusColor;
			base.OnGotFocus(e);
		}
		/// <summary>
		/// フォーカスを失なった時背景色を変える
		/// </summary>
		/// <param name="e"></param>
		protected  override void OnLostFocus(System.EventArgs e)
		{
			this.BackColor=this.LostFocusColor;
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
				// SendKeys.Send queues a Tab keystroke for the active window, and returning true
				// keeps the Enter from being processed further by the combo box.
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
			// A combo box with no text skips SelectAll.
			if(this.EnterSelectAll && this.Text.Length > 0)
			{
				this.SelectAll();
			}
			base.OnEnter(e);
		}
	}

}
