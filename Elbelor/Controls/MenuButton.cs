/*
 * A rounded-corner button that takes over all painting from Button. A three-value state field
 * (Normal, Hover, Pressed) is set by the mouse, click and enabled-change overrides, and each
 * change calls Invalidate. OnPaint then picks a background color pair from that state and draws
 * the text. The control's Region is the same rounded path, so clicks and painting outside the
 * corners are clipped; OnResize rebuilds it and asks for one more repaint when the application
 * goes idle. A nested designer hides the image and flat-style properties from the property grid.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;

using System.Windows.Forms.Design;

namespace Elbelor.Controls
{
    /// <summary>
    /// The designer named here is the nested class below; the toolbox icon is borrowed from Button.
    /// </summary>
    [Designer(typeof(MenuButtonDesigner)), ToolboxBitmap(typeof(System.Windows.Forms.Button))]
    public class MenuButton : Button
    {
        /// <summary>
        /// Picks the colors in DrawButton and the text offset in DrawButtonText; every override
        /// that changes it also invalidates.
        /// </summary>
        private ButtonState btnState;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Used only as a flag: non-null means OnIdleInvalidate is subscribed to Application.Idle,
        /// so several resizes before the next idle add just one handler.
        /// </summary>
        private System.EventArgs resizeEventArgs = null;

        /// <summary>
        /// Backing field for TextComment; nothing in this class draws or reads it.
        /// </summary>
        private string _strComment;

        public enum ButtonState
        {
            Normal,
            Hover,
            Pressed
        }
        public MenuButton()
        {
            InitializeComponent();

            this.btnState = ButtonState.Normal;//初期状態
            // The region is sized to the client area at construction; OnResize replaces it
            // whenever the size changes.
            this.Region = new Region(this.GetButtonRegionPath(0, 0));//リージョン初期化
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        //マウスがコントロールの外部に移動
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave (e);
            this.btnState = ButtonState.Normal;
            this.Invalidate();
        }
        //マウスがコントロールの上部に移動
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter (e);
            this.btnState = ButtonState.Hover;
            this.Invalidate();

        }
        //ボタンが押された
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown (e);

            // Only the left button gives the pressed look; other buttons leave the state as it
            // was.
            if(e.Button == MouseButtons.Left)//左ボタン
            {
                this.btnState = ButtonState.Pressed;
                this.Invalidate();
            }
        }
        //ボタンが押下された状態でマウスが移動
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove (e);
            //マウスがコントロール内にあるとき
            if(this.ClientRectangle.Contains(e.X,e.Y))
            {
                // Capture stays true while the button is held after a press inside the control.
                // Hover with capture means the pointer left while held (the else branch below) and
                // has come back, so Pressed is restored.
                if(this.Capture && this.btnState == ButtonState.Hover)
                {
                    this.btnState = ButtonState.Pressed;
                    this.Invalidate();
                }
            }
            else//コントロール外にでるとき
            {
                // Dragging out while held drops back to Hover, not Normal.
                if(this.btnState == ButtonState.Pressed)
                {
                    this.btnState = ButtonState.Hover;
                    this.Invalidate();
                }
            }

        }
        //クリックされた
        protected override void OnClick(EventArgs e)
        {
            // MousePosition is in screen coordinates, so it is converted first. Click can also
            // come from the keyboard, so the new state follows where the pointer is rather than
            // assuming it is inside.
            if(this.ClientRectangle.Contains(this.PointToClient(MousePosition)))
            {
                this.btnState = ButtonState.Hover;
            }
            else
            {
                this.btnState = ButtonState.Normal;
            }
            this.Invalidate();
            // The state is updated before base raises Click.
            base.OnClick (e);
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged (e);

            // Only the Normal branch of DrawButton checks Enabled, so resetting here is what makes
            // the disabled look appear.
            this.btnState = ButtonState.Normal;
            this.Invalidate();
        }
        /// <summary>
        /// ボタンの図形を得る
        /// </summary>
        /// <param name="inflate">クライアント矩形の拡大縮小値</param>
        /// <param name="lineWidth">直線の太さ</param>
        /// <returns></returns>
        private GraphicsPath GetButtonRegionPath(int inflate,int lineWidth)
        {
            // With inflate -1 on a 100x30 client area, Inflate gives X=1, Y=1 and 98x28, shrinking
            // one pixel on every side.
            Rectangle rc=this.ClientRectangle;

            //拡縮がある場合 rcを調整
            if(inflate != 0)
            {
                rc.Inflate(inflate,inflate);
            }

            //線の太さがある場合 rcを調整
            if(lineWidth != 0)
            {
                // This trims only the right and bottom edges; the top-left corner does not move.
                rc.Width-=lineWidth;
                rc.Height-=lineWidth;
            }
            //半径
            Size r=new Size(10,10);
            //path
            GraphicsPath path=new GraphicsPath();
            //右上角丸
            path.AddLine(rc.Left+r.Width/2,rc.Top,rc.Right-r.Width/2,rc.Top);
            // Each corner arc sits in a 10x10 box, which is a 5-pixel radius, so the straight
            // edges start and end 5 pixels in. On a 100x30 rectangle the top line runs from x=5 to
            // x=95, and this arc occupies x=90..100, sweeping from 270 to 360 degrees.
            path.AddArc(rc.Right-r.Width,rc.Top,r.Width,r.Height,270,90);
            path.AddLine(rc.Right,rc.Top+r.Height/2,rc.Right,rc.Bottom-r.Height/2);
            //右下角丸
            path.AddArc(rc.Right-r.Width,rc.Bottom-r.Height,r.Width,r.Height,0,90);
            path.AddLine(rc.Right-r.Width/2,rc.Bottom,rc.Left+r.Width/2,rc.Bottom);
            //左下角丸
            path.AddArc(rc.Left,rc.Bottom-r.Height,r.Width,r.Height,90,90);
            path.AddLine(rc.Left,rc.Bottom-r.Height/2,rc.Left,rc.Top+r.Height/2);
            //左上角丸
            path.AddArc(rc.Left,rc.Top,r.Width,r.Height,180,90);
            // Closing the figure makes it a whole outline; an open one gives an empty region under Mono.
            path.CloseFigure();

            // The caller owns the returned path.
            return path;
        }
        //OnPaint
        protected override void OnPaint(PaintEventArgs pe)
        {
            // base.OnPaint is not called, so none of Button's own drawing (images, flat style)
            // appears.
            this.DrawButton(pe.Graphics);
        }
        #region 描画用
        /// <summary>
        /// ボタンを描画する
        /// </summary>
        /// <param name="g">Graphicsオブジェクト</param>
        private void DrawButton(Graphics g)
        {
            //ボタンの状態によって表示を変える
            switch(this.btnState)
            {
                // In the Normal state, disabled wins over focused, and focused wins over plain.
                // Hover and Pressed look the same whether or not the control has focus.
                case ButtonState.Normal:
                    if(!this.Enabled)
                    {
                        this.DrawDisabledButton(g);
                    }
                    else if(this.Focused)
                    {
                        this.DrawFocusedButton(g);
                    }
                    else
                    {
                        this.DrawNormalButton(g);
                    }
                    break;
                case ButtonState.Hover:
                    this.DrawHoverButton(g);
                    break;
                case ButtonState.Pressed:
                    this.DrawPressedButton(g);
                    break;
            }
            // Text is drawn last so it sits on top of both fills.
            this.DrawButtonText(g);

        }
        /// <summary>
        /// 標準状態の描画
        /// </summary>
        /// <param name="g">Graphicsオブジェクト</param>
        private void DrawNormalButton(Graphics g)
        {
            this.DrawButton(g,this.BackColor,Color.White);
        }
        /// <summary>
        /// 選択不可状態の描画(Enabled Falseの時)
        /// </summary>
        /// <param name="g">Graphicsオブジェクト</param>
        private void DrawDisabledButton(Graphics g)
        {
            this.DrawButton(g,SystemColors.ControlDark,Color.White);
        }
        /// <summary>
        /// フォーカス時の描画
        /// </summary>
        /// <param name="g">Graphicsオブジェクト</param>
        private void DrawFocusedButton(Graphics g)
        {
            // Focus and hover share the Navy base and differ only in the gradient color.
            this.DrawButton(g,Color.Navy,Color.White);
        }
        /// <summary>
        /// マウスがホバーしている時の描画
        /// </summary>
        /// <param name="g">Graphicsオブジェクト</param>
        private void DrawHoverButton(Graphics g)
        {
            this.DrawButton(g,Color.Navy,Color.Yellow);
        }
        /// <summary>
        /// ボタンが押されている時の描画
        /// </summary>
        /// <param name="g">Graphicsオブジェクト</param>
        private void DrawPressedButton(Graphics g)
        {
            this.DrawButton(g,SystemColors.Highlight,Color.Black);
        }
		/// <summary>
		/// ボタンを描画する
		/// </summary>
		/// <param name="g">Graphicsオブジェクト</param>
		/// <param name="colorBack">BackColor</param>
		/// <param name="colorGradient">グラデーションカラー</param>
        private void DrawButton(Graphics g,Color colorBack,Color colorGradient)
        {
            // The whole rounded region is filled with the solid color first, then overlaid with a
            // translucent gradient.
            Rectangle rc=this.ClientRectangle;

			//サイズ確認
			if(rc.Width<=0||rc.Height<=0)return;

			//Region取得
			Region region=this.Region;
			// With no Region nothing is painted, not even the text background.
			if(region==null)return;

			//Solid
            SolidBrush b=new SolidBrush(colorBack);
            g.FillRegion(b,region);
            b.Dispose();

			//グラデーション
			LinearGradientBrush gb=new LinearGradientBrush(
				rc,
				Color.FromArgb(128,colorGradient),
				Color.FromArgb(0,colorGradient),
				LinearGradientMode.Vertical);
			// The gradient path is inset by 1 pixel, which leaves a thin rim of the solid color
			// around the highlight.
			GraphicsPath gp=this.GetButtonRegionPath(-1,0);
			Region gr=new Region(gp);
			// The brush rectangle is the full client area, so alpha fades from 128 at the top edge
			// to 0 at the bottom.
			g.FillRegion(gb,gr);
			gb.Dispose();
			gr.Dispose();
			gp.Dispose();
        }
        /// <summary>
        /// ボタンのTextを(上下左右中央寄せ)描画する
        /// </summary>
        /// <param name="g">Graphicsオブジェクト</param>
        private void DrawButtonText(Graphics g)
        {
			Rectangle rc=this.ClientRectangle;

			//サイズ確認
			if(rc.Width<=0||rc.Height<=0)return;

			//文字配置セット
			StringFormat sf=GetButtonStringFormat();

			//ボタン状態別に、文字色とオフセットをセットして描画する
			if(this.btnState == ButtonState.Pressed)
			{
				// Pressed text moves one pixel down and right to look pushed in. This branch is
				// tested before Enabled.
				rc.X+=1;
				rc.Y+=1;
				SolidBrush sb=new SolidBrush(this.ForeColor);
				g.DrawString(this.Text,this.Font,sb,rc,sf);
				sb.Dispose();				
			}
			else if(this.Enabled)
			{
				SolidBrush sb=new SolidBrush(this.ForeColor);
				g.DrawString(this.Text,this.Font,sb,rc,sf);
				sb.Dispose();
			}
			else
			{
				// The disabled look is embossed: a light copy at the normal position, then a dark
				// copy shifted up and left by one pixel.
				SolidBrush sb=new SolidBrush(SystemColors.ControlLightLight);
				g.DrawString(this.Text,this.Font,sb,rc,sf);
				sb.Dispose();

				rc.X-=1;
				rc.Y-=1;
				// Enabled is false in this branch, so the dark copy is drawn in ControlDark.
				sb=new SolidBrush(this.Enabled ? this.ForeColor : SystemColors.ControlDark);
				g.DrawString(this.Text,this.Font,sb,rc,sf);
				sb.Dispose();
			}

			// The StringFormat from GetButtonStringFormat is owned and disposed here.
			sf.Dispose();
        }
		
        /// <summary>
        /// 文字配置用のStringFormatを返す。
        /// </summary>
		/// <returns>StringFormat</returns>
        private StringFormat GetButtonStringFormat()
        {
            StringFormat sf=new StringFormat();
            //&はアンスコ変換
            sf.HotkeyPrefix=HotkeyPrefix.Show;
  
            //文字位置
			switch(this.TextAlign)
			{
				// The vertical part of TextAlign maps to LineAlignment and the horizontal part to
				// Alignment; Near means top or left, Far means bottom or right. All nine
				// ContentAlignment values are listed.
				case ContentAlignment.MiddleCenter:
					sf.LineAlignment=StringAlignment.Center;
					sf.Alignment=StringAlignment.Center;
					break;
				case ContentAlignment.MiddleLeft:
					sf.LineAlignment=StringAlignment.Center;
					sf.Alignment=StringAlignment.Near;
					break;
				case ContentAlignment.MiddleRight:
					sf.LineAlignment=StringAlignment.Center;
					sf.Alignment=StringAlignment.Far;
					break;
				case ContentAlignment.TopCenter:
					sf.LineAlignment=StringAlignment.Near;
					sf.Alignment=StringAlignment.Center;
					break;
				case ContentAlignment.TopLeft:
					sf.LineAlignment=StringAlignment.Near;
					sf.Alignment=StringAlignment.Near;
					break;
				case ContentAlignment.TopRight:
					sf.LineAlignment=StringAlignment.Near;
					sf.Alignment=StringAlignment.Far;
					break;
				case ContentAlignment.BottomCenter:
					sf.LineAlignment=StringAlignment.Far;
					sf.Alignment=StringAlignment.Center;
					break;
				case ContentAlignment.BottomLeft:
					sf.LineAlignment=StringAlignment.Far;
					sf.Alignment=StringAlignment.Near;
					break;
				case ContentAlignment.BottomRight:
					sf.LineAlignment=StringAlignment.Far;
					sf.Alignment=StringAlignment.Far;
					break;
			}

			return sf;
        }
        #endregion

        protected override void OnResize(EventArgs e)
        {
            // The old region is kept so it can be disposed once the new one is assigned.
            Region oldRegion=this.Region;
            GraphicsPath path=this.GetButtonRegionPath(0,0);
            this.Region=new Region(path);
            path.Dispose();
            if(oldRegion!=null)oldRegion.Dispose();
            base.OnResize (e);
            //ボタンをリサイズすると背景が汚くなるので、再描画を行う為にEventArgsを保存、
            //Idleになったら再描画しイベントArgをnullにする
            if(this.resizeEventArgs == null)
            {
                this.resizeEventArgs = e;
                System.Windows.Forms.Application.Idle += new EventHandler(OnIdleInvalidate);
            }
        }
        private void OnIdleInvalidate(Object s,EventArgs e)
        {
            // This repaints once, clears the flag and unsubscribes. A new delegate for the same
            // instance and method compares equal, so -= removes the one added in OnResize.
            if(this.resizeEventArgs != null)
            {
                this.Invalidate();
                this.resizeEventArgs = null;
                System.Windows.Forms.Application.Idle -= new EventHandler(OnIdleInvalidate);
            }
        }
        #region プロパティ
        /// <summary>
        /// Category and Description only affect how the property is grouped and described in the
        /// designer's grid.
        /// </summary>
        [Category("表示"), Description("コメントを取得設定します。")]
        public string TextComment
        {
            get{ return( this._strComment );}
            set{ this._strComment = value;}
        }

        internal class MenuButtonDesigner : ControlDesigner
        {
            /// <summary>
            /// Removing these keys hides the properties in the designer grid only; code can still
            /// set them, but OnPaint never draws images or flat styles.
            /// </summary>
            override protected void PostFilterProperties(System.Collections.IDictionary Properties)
            {
                Properties.Remove("FlatStyle");
                Properties.Remove("BackgroundImage");
                Properties.Remove("Image");
                Properties.Remove("ImageAlign");
                Properties.Remove("ImageIndex");
                Properties.Remove("ImageList");
            }
        }
        #endregion
    }
}
