/*
 * Shows read-only text wrapped to the control's width, sizes its own height to fit the wrapped
 * rows, and lets the user drag-select part of the text and copy it. Assigning MainText is the only
 * step that re-wraps: it splits the text through Tools, measures the row height, resizes the
 * control and raises OnSizeAdjust. Painting goes through an off-screen bitmap in three layers:
 * border, selection highlight, then text. The mouse handlers only record where a drag starts and
 * ends. The highlight painter turns those points into character positions and, as a side effect,
 * stores the selected string that Ctrl+C copies.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using LordaNix.PC_CCDP.CCDPCommon;

namespace ValtaNo
{
    /// <summary>
    /// 一个扩展的Label控件，该控件类似Label，但有以下区别：
    /// 1. 该控件可以按宽度自动换行并自适应高度，可以显示多行文字；
    /// 2. 可以显示上下左右边框，并且边框的颜色可以自定义；
    /// 3. 文字内容支持拷贝；
    /// </summary>
    public class CLabelAutoScrollEx : UserControl
    {
        #region 成员变量

        /// <summary>
        /// Screen graphics created once and used for every text measurement (wrapping, row height,
        /// hit-testing); drawing itself goes to the paint or buffer graphics instead.
        /// </summary>
        private readonly Graphics _mGraphics;
        /// <summary>
        /// Wrapped rows from the last MainText assignment; row i is painted at PaddingTop + i *
        /// (_mLineHeight + LineSpace).
        /// </summary>
        private readonly List<string> _mLines;
        private int _mLineHeight;
        private string _mText;
        /// <summary>
        /// Set only between a left-button press and its release; the highlight is drawn only while
        /// it is true.
        /// </summary>
        private bool _mIsLeftButtonDown;
        /// <summary>
        /// Raw client-coordinate mouse positions of the drag; they are snapped to character
        /// boundaries only at paint time.
        /// </summary>
        private Point _mStartPoint;
        private Point _mEndPoint;
        /// <summary>
        /// Filled while the highlight is painted, not by the mouse handlers, and kept after the
        /// button is released; this is the text Ctrl+C copies.
        /// </summary>
        private string _mSelectedText;
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// 显示大小调整时的回调函数；
        /// </summary>
        public event DelegateOnSizeChange OnSizeAdjust;

        #region Public Delegates

        /// <summary>
        /// 大小变换时的回调函数；
        /// </summary>
        /// <param name="item">发生事件的类型；</param>
        /// <param name="height">调整后的高度；</param>
        public delegate void DelegateOnSizeChange(object item, int height);

        #endregion

        #region 构造函数

        public CLabelAutoScrollEx()
        {
            // Runs first so the designer size and the paint, key and mouse handlers are in place
            // before MainText is wrapped below.
            InitializeComponent();

            // 双缓冲
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            // With UserPaint and AllPaintingInWmPaint, all drawing happens in the Paint handler.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Selectable lets the control take focus, which KeyDown needs in order to see Ctrl+C.
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Tied to the control's handle and reused for the control's whole lifetime rather than
            // created per measurement.
            _mGraphics = this.CreateGraphics();
            _mLines = new List<string>();

            // Must be assigned before MainText, because the MainText setter measures with
            // TextFont.
            TextFont = LordaNix.PC_CCDP.CCDPCommon.Common.YFont.TextFont12;
            // Wraps the empty text into one empty row. LineSpace and the paddings are still zero
            // at this point, so the height set here is a single row height. The values assigned
            // below apply from the next MainText assignment.
            MainText = "";
            TextColor = SystemColors.ControlText;
            BackgroundColor = SystemColors.Control;
            SelectedBackground = Color.FromArgb(255, 156, 199, 230);

            LineSpace = 4;
            // Overwrites the height just measured by the MainText assignment, so layout and
            // hit-testing use 12 pixels until MainText is set again.
            _mLineHeight = 12;

            PaddingTop = 3;
            PaddingLeft = 3;
            PaddingBottom = 3;
            PaddingRight = 3;

            // By default only the bottom border is drawn.
            ShowBottomLine = true;
            ShowTopLine = false;
            ShowLeftLine = false;
            ShowRightLine = false;
            LineColor = Color.Silver;
            LineWidth = 1;
        }

        #endregion

        #region 属性

        /// <summary>
        /// Changing Width, TextFont, LineSpace or the paddings later does not change the line
        /// breaks or the height until MainText is assigned again.
        /// </summary>
        public string MainText
        {
            get => _mText;
            set
            {
                _mText = value;

                _mLines.Clear();
                // The wrap width leaves out the side padding; with a 390-pixel width and 3-pixel
                // padding, each row must measure under 384 pixels.
                _mLines.AddRange(Tools.SplitLinesWithWidth(_mGraphics, TextFont, _mText, this.Width - PaddingLeft - PaddingRight));
                // The row height comes from the font, not from the rows themselves, so every row
                // has the same height.
                _mLineHeight = Tools.MeasureLineHeight(_mGraphics, TextFont);

                AdjustHeight();

                this.Invalidate();
            }
        }
        /// <summary>
        /// None of these auto-properties re-wrap or repaint; they take effect on the next MainText
        /// assignment or paint.
        /// </summary>
        public Font TextFont { get; set; }
        public Color TextColor { get; set; }
        public Color BackgroundColor { get; set; }
        public Color SelectedBackground { get; set; }
        public int LineSpace { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingBottom { get; set; }
        /// <summary>
        /// 用于右边余下部分空白计算
        /// </summary>
        public int PaddingRight { get; set; }
        public bool ShowBottomLine { get; set; }
        public bool ShowTopLine { get; set; }
        public bool ShowLeftLine { get; set; }
        public bool ShowRightLine { get; set; }
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }

        #endregion

        #region 成功函数

        private void AdjustHeight()
        {
            // One row is always reserved, plus top and bottom padding. For example, 3 rows of
            // height 16 with LineSpace 4 and 3-pixel padding give 3 * 20 + 3 + 3 = 66.
            int height = (Math.Max(1, _mLines.Count)) * (_mLineHeight + LineSpace);
            // 添加底部padding
            height += PaddingBottom;
            // 添加顶部padding
            height += PaddingTop;

            // Resizing here does not re-wrap; wrapping happens only in MainText.
            this.Height = height;

            // Raised after Height is applied, carrying the same value.
            if (OnSizeAdjust != null)
            {
                OnSizeAdjust(this, height);
            }
        }

        #region 绘图事件

        /// <summary>
        /// 绘图事件；
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            // With no text or no rows this handler draws nothing, not even the border.
            if (string.IsNullOrEmpty(MainText))
            {
                return;
            }
            if (_mLines.Count == 0)
            {
                return;
            }

            // Drawing errors are written to the console and swallowed, so they do not escape the
            // Paint event.
            try
            {
                DrawWithBuffer(e.Graphics);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 绘图事件；
        /// </summary>
        protected void Draw(Graphics graphics)
        {
            // Same layer order as DrawWithBuffer, but drawn straight onto the given graphics, with
            // the background filled rather than cleared.
            graphics.FillRectangle(new SolidBrush(this.BackgroundColor), this.ClientRectangle);

            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            graphics.CompositingQuality = CompositingQuality.HighQuality;

            // 绘制边框
            DrawBorder(graphics);

            // 绘制背景
            DrawBackground(graphics);

            // 绘制文字
            DrawText(graphics);
        }

        /// <summary>
        /// 双缓冲绘图；
        /// </summary>
        protected void DrawWithBuffer(Graphics g)
        {
            // The buffer covers the whole client area, and every layer is composed into it before
            // a single DrawImage, so no partly drawn frame reaches the screen.
            Bitmap bufferImage = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
            Graphics graphics = Graphics.FromImage(bufferImage);

            graphics.Clear(this.BackgroundColor);
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            graphics.CompositingQuality = CompositingQuality.HighQuality;

            // 绘制边框
            DrawBorder(graphics);

            // 绘制背景
            DrawBackground(graphics);

            // 绘制文字
            DrawText(graphics);

            // Layers go border, highlight, then text, so the glyphs stay on top of the selection
            // fill.
            g.DrawImage(bufferImage, 0, 0);
            graphics.Dispose();
            bufferImage.Dispose();
        }

        private void DrawBorder(Graphics graphics)
        {
            // Right and Bottom are exclusive edges, so the bottom and right borders are drawn one
            // pixel inside them, while the top and left borders sit on the edge itself.
            Rectangle rc = this.ClientRectangle;
            if (this.ShowBottomLine)
            {
                using (var pen = new Pen(this.LineColor, this.LineWidth))
                {
                    graphics.DrawLine(pen, rc.Left, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
                }
            }

            if (this.ShowTopLine)
            {
                using (var pen = new Pen(this.LineColor, this.LineWidth))
                {
                    graphics.DrawLine(pen, rc.Left, rc.Top, rc.Right, rc.Top);
                }
            }

            if (this.ShowLeftLine)
            {
                using (var pen = new Pen(this.LineColor, this.LineWidth))
                {
                    graphics.DrawLine(pen, rc.Left, rc.Top, rc.Left, rc.Bottom);
                }
            }

            if (this.ShowRightLine)
            {
                using (var pen = new Pen(this.LineColor, this.LineWidth))
                {
                    graphics.DrawLine(pen, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom);
                }
            }
        }

        private void DrawBackground(Graphics graphics)
        {
            /// 绘制选择时的背景；
            if (_mIsLeftButtonDown)
            {
                // 获取开始点得信息
                int start = 0;
                // Returns the point snapped to a character boundary and to the top of its row, and
                // writes the character index into start: 0 when left of the text, int.MaxValue
                // when past the row's text.
                Point pt1 = NormalizePoint(_mStartPoint, this.Width, this.Height, ref start);

                // 获取结束点的信息
                int end = 0;
                Point pt2 = NormalizePoint(_mEndPoint, this.Width, this.Height, ref end);

                // A press without movement gives equal points, so nothing is highlighted and the
                // stored selection text keeps its earlier value.
                if (pt1 != pt2)
                {
                    int line1 = LocationLine(pt1);
                    int line2 = LocationLine(pt2);
                    if (line1 == line2)
                    {
                        if (pt1.X < pt2.X)
                        {
                            // The band starts half a row gap above the row top and runs from the
                            // smaller X to the larger one.
                            Rectangle rc = new Rectangle(pt1.X, pt1.Y - this.LineSpace / 2, pt2.X - pt1.X, _mLineHeight + this.LineSpace / 2);
                            using (var brush = new SolidBrush(this.SelectedBackground))
                            {
                                graphics.FillRectangle(brush, rc);
                            }

                            // 拷贝的字符串
                            if (line1 >= 0 && line1 < _mLines.Count && start >= 0 && end > start)
                            {
                                // The length is capped by the characters left in the row, because
                                // end is int.MaxValue when the drag passes the row's end. For
                                // "hello" with start 1 and end int.MaxValue this gives "ello".
                                _mSelectedText = _mLines[line1].Substring(start, (
                                    Math.Min(end - start, _mLines[line1].Length - start)));
                            }
                        }
                        else
                        {
                            // Leftward drag: the same band, built from pt2 to pt1, with end as the
                            // lower character index.
                            Rectangle rc = new Rectangle(pt2.X, pt2.Y - this.LineSpace / 2, pt1.X - pt2.X, _mLineHeight + this.LineSpace / 2);
                            using (var brush = new SolidBrush(this.SelectedBackground))
                            {
                                graphics.FillRectangle(brush, rc);
                            }

                            // 拷贝的字符串
                            if (line1 >= 0 && line1 < _mLines.Count && end >= 0 && start > end)
                            {
                                _mSelectedText = _mLines[line1].Substring(end, (
                                    Math.Min(start - end, _mLines[line1].Length - end)));
                            }
                        }
                    }
                    else
                    {
                        /// 保证从上向下画；
                        if (line1 > line2)
                        {
                            // Points, rows and indices are swapped together so pt1, line1 and
                            // start always belong to the upper row, and the code below handles
                            // only top-to-bottom.
                            Point pt = pt2;
                            pt2 = pt1;
                            pt1 = pt;

                            int line = line2;
                            line2 = line1;
                            line1 = line;

                            int index = end;
                            end = start;
                            start = index;
                        }
                        // count is the number of row steps; a count of 1 means two adjacent rows
                        // with no middle rows.
                        int count = line2 - line1;

                        // 绘制首行
                        Rectangle rc1 = new Rectangle(pt1.X, pt1.Y - this.LineSpace / 2, this.Width - PaddingRight, _mLineHeight + (count > 1 ? this.LineSpace / 2 : this.LineSpace));
                        // The first row is filled from the start point to the right. With only two
                        // rows its band is a full LineSpace taller, so it meets the last row's
                        // band.
                        using (var brush = new SolidBrush(this.SelectedBackground))
                        {
                            graphics.FillRectangle(brush, rc1);
                        }

                        if (line1 >= 0 && line1 < _mLines.Count && start >= 0)
                        {
                            // Math.Min turns an int.MaxValue start into an empty tail, so a drag
                            // beginning past the row's text copies nothing from that row.
                            _mSelectedText = _mLines[line1].Substring(Math.Min(start, _mLines[line1].Length));
                        }

                        // 绘制中间行
                        if (count > 1)
                        {
                            // Middle rows are highlighted across the full width between the
                            // paddings and copied whole.
                            for (int i = 1; i < count; i++)
                            {
                                Rectangle rc = new Rectangle(PaddingLeft, pt1.Y + i * (_mLineHeight + this.LineSpace) - this.LineSpace, this.Width - PaddingRight - PaddingLeft, _mLineHeight + this.LineSpace);
                                using (var brush = new SolidBrush(this.SelectedBackground))
                                {
                                    graphics.FillRectangle(brush, rc);
                                }

                                // 拷贝的字符串
                                if (line1 >= 0 && line1 + i < _mLines.Count && start >= 0)
                                {
                                    // Rows are joined with no separator, so neither wrap breaks
                                    // nor paragraph breaks appear in the copied text.
                                    _mSelectedText += _mLines[line1 + i];
                                }
                            }
                        }

                        // 绘制最后一行
                        Rectangle rc2 = new Rectangle(PaddingLeft, pt2.Y - (count > 1 ? this.LineSpace : this.LineSpace / 2), pt2.X, _mLineHeight + this.LineSpace / 2);
                        // 拷贝的字符串
                        if (line2 >= 0 && line2 < _mLines.Count)
                        {
                            // The last row adds its prefix up to end; an end of int.MaxValue
                            // copies the whole row.
                            _mSelectedText += _mLines[line2].Substring(0, Math.Min(end, _mLines[line2].Length));
                        }
                        using (var brush = new SolidBrush(this.SelectedBackground))
                        {
                            graphics.FillRectangle(brush, rc2);
                        }
                    }
                }
            }
        }

        private void DrawText(Graphics graphics)
        {
            // Rows are drawn at the same pitch that LocationLine and AdjustHeight use, so
            // hit-testing and height match what is painted.
            int y = PaddingTop;
            using (var brush = new SolidBrush(this.TextColor))
            {
                foreach (var item in _mLines)
                {
                    graphics.DrawString(item, this.TextFont, brush, new PointF(PaddingLeft, y));
                    y += _mLineHeight + LineSpace;
                }
            }
        }

        /// <summary>
        /// charIndex keeps the caller's value when none of the rules below assigns it.
        /// </summary>
        private Point NormalizePoint(Point pt, int width, int height, ref int charIndex)
        {
            // 修正开始点的位置
            if (pt.X < PaddingLeft)
            {
                // A point left of the text area snaps to the row start, index 0.
                pt.X = PaddingLeft + 1;
                charIndex = 0;
            }
            else if (pt.X > width - PaddingRight)
            {
                // A point beyond the right padding counts as past the end of the row.
                pt.X = width - PaddingRight + 1;
                charIndex = int.MaxValue;
            }
            else
            {
                int line = LocationLine(pt);
                string str = _mLines[line];

                // Each prefix of the row is tested in turn. For "abc" with prefix widths 0, 7, 14,
                // 21 and PaddingLeft 3, X = 15 gives 12, which falls in 7..14, so charIndex is 1
                // and X becomes 3 + 7 + 1 = 11.
                for (int i = 0; i < str.Length; i++)
                {
                    var size1 = Tools.MeasureSize(_mGraphics, TextFont, str.Substring(0, i));
                    var size2 = Tools.MeasureSize(_mGraphics, TextFont, str.Substring(0, i + 1));
                    if (pt.X - PaddingLeft >= size1.Width && pt.X - PaddingLeft < size2.Width)
                    {
                        pt.X = size1.Width + PaddingLeft + 1;
                        charIndex = i;
                    }
                }
                var size = Tools.MeasureSize(_mGraphics, TextFont, str);
                // A point right of the row's text but still inside the padding is also treated as
                // past the end.
                if (pt.X > size.Width + PaddingLeft)
                {
                    pt.X = size.Width + PaddingLeft + 1;
                    charIndex = int.MaxValue;
                }
            }

            // Vertically the point moves to its row top. Above the top padding it stays just below
            // PaddingTop; below the bottom padding it moves to the last row.
            if (pt.Y < PaddingTop)
            {
                pt.Y = PaddingTop + 1;
            }
            else if (pt.Y > height - PaddingBottom)
            {
                pt.Y = PaddingTop + Math.Max(0, this._mLines.Count - 1) * (_mLineHeight + this.LineSpace);
            }
            else
            {
                int line = LocationLine(pt);
                pt.Y = PaddingTop + line * (_mLineHeight + this.LineSpace);
            }
            return pt;
        }

        private int LocationLine(Point pt)
        {
            // Rows are half-open bands of height _mLineHeight + LineSpace starting at PaddingTop.
            // With PaddingTop 3, height 16 and LineSpace 4, Y = 30 falls in 23..43 and returns 1.
            for (int i = 0; i < _mLines.Count; i++)
            {
                int y1 = PaddingTop + i * (this._mLineHeight + this.LineSpace);
                int y2 = PaddingTop + (i + 1) * (this._mLineHeight + this.LineSpace);
                if (pt.Y >= y1 && pt.Y < y2)
                {
                    return i;
                }
            }
            // A Y outside every band, whether above the first row or below the last, maps to the
            // last row; with no rows the result is -1.
            return _mLines.Count - 1;
        }

        #endregion

        #region 鼠标事件

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Cursor = Cursors.IBeam;
                // A press starts a new drag with start and end equal, which shows no highlight
                // until the mouse moves.
                _mIsLeftButtonDown = true;
                _mStartPoint = e.Location;
                _mEndPoint = e.Location;
                this.Invalidate();
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // The end point updates only after a noticeable move, which limits repaints during a
            // drag.
            if (e.Button == MouseButtons.Left && _mIsLeftButtonDown && MoveThanWord(e.Location, this._mEndPoint))
            {
                _mEndPoint = e.Location;
                this.Invalidate();
            }
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Cursor = Cursors.Default;
                // Release only ends the drag. There is no Invalidate here, so the highlight stays
                // until the next repaint, and _mSelectedText keeps the text to copy.
                _mIsLeftButtonDown = false;
            }
        }

        /// <summary>
        /// 判断是否移动的字
        /// </summary>
        private bool MoveThanWord(Point x, Point y)
        {
            // A move of more than 5 pixels across or more than one row height down or up counts.
            // From (10,5), a move to (14,5) returns false and a move to (16,5) returns true.
            if (Math.Abs(x.X - y.X) > 5 || Math.Abs(x.Y - y.Y) > _mLineHeight)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region 键盘事件

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                // Only Ctrl+C is handled, and an empty selection leaves the clipboard unchanged.
                if (!string.IsNullOrEmpty(_mSelectedText))
                {
                    Clipboard.SetText(_mSelectedText);
                }
            }
        }

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose call, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Win 窗口代码生成器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CLabelAutoScrollEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "CLabelAutoScrollEx";
            this.Size = new System.Drawing.Size(390, 120);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
