/*
 * A date-time picker with a stored TextComment string and a MoveEnter flag. When MoveEnter is
 * true, ProcessCmdKey replaces Enter with a simulated Tab, so focus moves to the next control in
 * tab order.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Elbelor.Controls
{
	[ToolboxBitmap(typeof(DateTimePicker))]
	public class StandardDateTimePicker : System.Windows.Forms.DateTimePicker
	{
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private string _strComment=null;
		private bool _moveEnter=false;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public StandardDateTimePicker()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要とされます。
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容を
		/// コード エディタで修正しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Location = new System.Drawing.Point(17, 17);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.TabIndex = 0;

		}
		#endregion
		protected  override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{

			base.OnPaint(pe);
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
		[Description("trueを設定するとEnterkeyで次項目へ移動します。")]
		public bool MoveEnter
		{
			get{return _moveEnter;}
			set{_moveEnter=value;}
		}

		protected override bool ProcessCmdKey ( ref Message msg, Keys keyData)
		{
			// Only a plain Enter matches, because keyData includes modifier bits; Shift+Enter or
			// Ctrl+Enter falls through to the base handling.
			if(this.MoveEnter && keyData==Keys.Enter)
			{
				System.Windows.Forms.SendKeys.Send("{Tab}");
				// Returning true marks the key as handled, so the picker itself never receives
				// this Enter.
				return true;
			}
			return base.ProcessCmdKey(ref msg,keyData);
		}


	}

}
