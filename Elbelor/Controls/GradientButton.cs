/*
 * Paints the button face as a linear gradient from StartColor to EndColor, then draws Text over it
 * using one StringAlignment for both axes. Each appearance setter stores only a changed value and
 * calls Invalidate, which leads to OnPaint. OnPaint lets the base button paint first, then covers
 * it with the gradient and finally the text, so the text ends up on top.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Elbelor.Controls
{
	/// <summary>
	/// Gradient系のColorを描画し、文字列を表示できるボタンクラスです
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.Button))]
	public class GradientButton : System.Windows.Forms.Button
	{
		private System.Windows.Forms.Button button1;
		private Color _startColor=Color.Black;
		private Color _endColor=Color.WhiteSmoke;
		LinearGradientMode _gradientMode;
		StringAlignment _stringAlign=StringAlignment.Center;

		private System.ComponentModel.Container components = null;

		public GradientButton()
		{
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
			this.button1 = new System.Windows.Forms.Button();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(17, 17);
			this.button1.Name = "button1";
			this.button1.TabIndex = 0;
			this.button1.Text = "button1";

		}
		#endregion

		/// <summary>
		/// ボタンスタートカラー
		/// </summary>
		public Color StartColor
		{
			get
			{
				return _startColor;
			}

			set
			{
				// An equal value returns without invalidating, so assigning the same color again
				// causes no repaint.
				if(!value.Equals(_startColor))
				{
					_startColor=value;
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// ボタンエンドカラー
		/// </summary>
		public Color EndColor
		{
			get
			{
				return _endColor;
			}

			set
			{
				if(!value.Equals(_endColor))
				{
					_endColor=value;
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// グラデーションモードを設定します
		/// </summary>
		public LinearGradientMode GradientMode{
			set{
				if(!value.Equals(_gradientMode))
				{
					_gradientMode=value;
					this.Invalidate();
				}
			}

			get{
				return _gradientMode;
			}
		}
		/// <summary>
		/// テキストアラインメントを設定します
		/// </summary>
		public StringAlignment Alignment
		{
			set{
				if(!value.Equals(_stringAlign))
				{
					_stringAlign=value;
					this.Invalidate();
				}

			}

			get{
				return _stringAlign;
			}
		}

		/// <summary>
		/// テキストアラインメント。使用しない
		/// </summary>
		[Browsable(false)]
		public override ContentAlignment TextAlign
		{
			// TextAlign is hidden from the property grid but still passes through to the base;
			// OnPaint places text only by Alignment, so this value does not affect the drawn text.
			get{
				return base.TextAlign;
			}
			set{
				base.TextAlign=value;
			}
		}

		private void RenderGradientBackground   (System.Windows.Forms.PaintEventArgs e)
		{

			System.Drawing.Graphics gp=e.Graphics;
			int ht=this.Height;
			int wd=this.Width;
			// The fill is inset two pixels on every side, so a band of the base button's own
			// painting stays visible around it. For example, a 75×23 button is filled from (2,2)
			// with size 71×19, while the brush spans the full 75×23 so the color ramp runs over
			// the whole control.
			Rectangle rcClient=new Rectangle(2,2,wd-4,ht-4);
			//スタートカラーとエンドカラー
			Rectangle rectangle1 = new Rectangle(0, 0, wd, ht);
			// 矩形内のグラデーション化された長方形ブラシを作成します
			LinearGradientBrush brush1 = new LinearGradientBrush(rectangle1,_startColor,_endColor,_gradientMode);

			// 四角形を描画します。
			gp.FillRectangle(brush1,rcClient);
			brush1.Dispose();
		}

		protected  override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			base.OnPaint(pe);
			RenderGradientBackground(pe);

			StringFormat sf=new StringFormat();
			sf.Alignment=_stringAlign;
			// The same value applies to both axes: Center centers the text both ways, Near puts it
			// at the top-left of the client area, and Far puts it at the bottom-right.
			sf.LineAlignment=_stringAlign;

			Brush foreBrush=new SolidBrush(this.ForeColor);
			pe.Graphics.DrawString(this.Text,this.Font,foreBrush,ClientRectangle,sf);
			foreBrush.Dispose();
			sf.Dispose();
		}
	}
}
