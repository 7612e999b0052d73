/*
 * A see-through overlay control that paints its own area with BackColor at a chosen alpha and
 * shows a caption and a thin progress bar near its bottom edge. The constructor sets the painting
 * style and window style, then builds the two child controls. OnResize keeps those children tied
 * to the bottom edge. Callers update Percent, Hint and Alpha, which either write into the children
 * or trigger a repaint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace ValtaNo.ex
{
    /// <summary>
    /// MyProgress can be used while asynchronously running task, such as uploading file, downloading files, etc. It's a
    /// click-thru layer showing transparent overlay (so the user knows the app is busy and cannot be used
    /// till the progress is completed).
    /// </summary>
    public class MyProgress : Control
    {
        private int _percent;
        private int _alpha;
        private string _hint;
        private ProgressBar _pb;
        private Label _lbTitle;

        public MyProgress() : this(125) { }
        private readonly Container _components = new Container();
        /// <summary>
        /// alpha is the colour alpha passed to Color.FromArgb in OnPaint, so it must lie in 0..255;
        /// the default constructor uses 125.
        /// </summary>
        public MyProgress(int alpha)
        {
            // With Opaque set, the background is not erased first, so the translucent fill in
            // OnPaint draws over whatever lies beneath.
            SetStyle(ControlStyles.Opaque, true);

            _percent = 0;
            _alpha = alpha;
            _hint = "Uploading file...";

            InitializeControls();
            CreateControl();
        }

        private void InitializeControls()
        {
            // These positions only hold until the first resize, when OnResize moves both children.
            _pb = new ProgressBar() { Location = new Point(20, 200), Size = new Size(200, 4), Minimum = 0, Maximum = 100, Value = 0 };
            _lbTitle = new Label() {AutoSize = true, Location = new Point(20, 185), Size = new Size(40, 12), Text = _hint };
            Controls.Add(_pb);
            Controls.Add(_lbTitle);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            int padding = 10;

            // For Height 300 and Width 400, the bar sits at y 290 with width 360, and the label
            // sits at y 275.
            int vert = Height - padding;
            _pb.Location = new Point(20, vert);
            _pb.Size = new Size(Width - 40, 4);

            _lbTitle.Location = new Point(20, vert - 15);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.CompositingQuality = CompositingQuality.HighQuality;
            Rectangle rect = ClientRectangle;
            SolidBrush brush = new SolidBrush(Color.FromArgb(_alpha, BackColor));
            g.FillRectangle(brush, rect);
            brush.Dispose();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        public int Percent
        {
            get { return _percent; }
            set
            {
                _percent = value;
                // Only the upper bound is clamped, so 150 becomes 100.
                if (_percent > 100) _percent = 100;
                if (_pb != null) _pb.Value = _percent;
            }
        }
        public string Hint
        {
            get { return _hint; }
            set 
            { 
                _hint = value;
                _lbTitle.Text = value;
                // Refresh repaints the label at once rather than waiting for the next paint cycle.
                _lbTitle.Refresh();
            }
        }

        public int Alpha
        {
            get { return _alpha; }
            set
            {
                _alpha = value;
                // Invalidate makes OnPaint refill with the new alpha.
                Invalidate();
            }
        }
    }
}
