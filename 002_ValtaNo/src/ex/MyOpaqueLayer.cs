/*
 * A plain Control used as a tinted overlay that paints its whole area with BackColor, at the Alpha
 * opacity while TransparentBg is true. It can centre a loading picture with an optional caption
 * beneath it. The Opaque style and the extended style set in CreateParams together stop the
 * control erasing its background and have it painted after the windows beneath it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LordaNix.PC_CCDP.CCDPCommon;
using Common = LordaNix.PC_CCDP.CCDPCommon.Common;

namespace ValtaNo.ex
{
    [ToolboxBitmap(typeof(MyOpaqueLayer))]
    public class MyOpaqueLayer : Control
    {
        /// <summary>
        /// Defaults: zero size, alpha 125 out of 255, loading picture shown, no caption.
        /// </summary>
        public MyOpaqueLayer() 
            : this(0, 0, 125, true, "")
        {
        }

        private bool _transparentBg = true;
        private readonly Container _components = new Container();
        private int _alpha;

        public MyOpaqueLayer(int width, int height, int alpha, bool isShowLoadingImage, string text = "")
        {
            SetStyle(ControlStyles.Opaque, true);
            CreateControl();
            Width = width;
            Height = height;
            _alpha = alpha;

            if (isShowLoadingImage)
            {
                PictureBox pic = new PictureBox
                {
                    BackColor = Color.White,
                    Image = Properties.Resources.loading2,
                    Name = "pictureBox_Loading",
                    Size = new Size(48, 48),
                    SizeMode = PictureBoxSizeMode.AutoSize
                };

                // Location is still (0,0) here, so this centres the picture within the given width
                // and height. pic.Width is the image's own size, because AutoSize is applied last
                // in the initializer. Example: a 400x300 layer with a 48x48 image gives (176,
                // 126).
                var point = new Point(this.Location.X + (this.Width - pic.Width) / 2,
                    this.Location.Y + (this.Height - pic.Height) / 2);

                pic.Location = point;
                // With Anchor set to None, the picture stays centred when the layer is resized
                // later.
                pic.Anchor = AnchorStyles.None;
                Controls.Add(pic);

                if (!string.IsNullOrEmpty(text))
                {
                    Label lb = new Label()
                    {
                        Text = text,
                        AutoSize = false,
                        Width = width,
                        Height = 48,
                        Font = Common.YFont.TextFont9,
                        TextAlign = ContentAlignment.MiddleCenter
                    };
                    // The caption sits directly under the picture and spans the full layer width.
                    lb.Location = new Point(0, pic.Location.Y + pic.Height);
                    Controls.Add(lb);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _components != null)
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Pen p;
            SolidBrush b;

            if (TransparentBg)
            {
                // Alpha must lie between 0 and 255, or Color.FromArgb throws here at paint time.
                var c = Color.FromArgb(_alpha, BackColor);
                p = new Pen(c, 0);
                b = new SolidBrush(c);
            }
            else
            {
                p = new Pen(BackColor, 0);
                b = new SolidBrush(BackColor);
            }

            base.OnPaint(e);
            float x = Size.Width;
            float y = Size.Height;
            // A zero-width pen draws a one-pixel outline, and the fill then covers the whole area.
            e.Graphics.DrawRectangle(p, 0, 0, x, y);
            e.Graphics.FillRectangle(b, 0, 0, x, y);
            p.Dispose();
            b.Dispose();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // 0x20 is the Win32 WS_EX_TRANSPARENT extended window style.
                cp.ExStyle = cp.ExStyle | 0x00000020;
                return cp;
            }
        }

        [Category("MyOpaqueLayer")]
        [Description("是否使用透明,默认为True")]
        public bool TransparentBg
        {
            get { return _transparentBg; }
            set
            {
                _transparentBg = value;
                Invalidate();
            }
        }

        [Category("MyOpaqueLayer")]
        [Description("设置透明度")]
        public int Alpha
        {
            get { return _alpha; }
            set
            {
                _alpha = value;
                Invalidate();
            }
        }
    }
}
