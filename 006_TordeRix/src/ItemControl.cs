/*
 * Draws the control as a list of lightweight items (lines, text and images) plus an optional
 * spinning busy indicator, all painted into an offscreen bitmap on each Paint. Callers add, change
 * and remove items by ItemId; some of these methods repaint at once, others only when
 * AutoInvalidate is set. Layout is recomputed from Width and Height on every paint, and each drawn
 * text or image item records the Rectangle it covered. The mouse handlers reuse those rectangles
 * for hit testing, to set the cursor and to route clicks to the item's ClickAction and then to
 * OnItemClick. StartWork and StopWork pair up through an interlocked flag to run a Windows Forms
 * timer that turns the spinner until a timeout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace TordeRix
{
    /// <summary>
    /// 窗口控件，以 Item 为元素的窗口控件
    /// </summary>
    public partial class ItemControl : UserControl
    {
        /// <summary>
        /// 元素单击事件托管
        /// </summary>
        public delegate void DelegateOnItemClick(object sender, bool leftButton = true);

        /// <summary>
        /// 事件
        /// </summary>
        public event DelegateOnItemClick OnItemClick;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ItemControl()
        {
            // Double buffering, AllPaintingInWmPaint and UserPaint send every repaint through the
            // Paint handler, with no separate background erase.
            SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable, true);
            InitializeComponent();
            // The current tick count is appended, so controls created at different moments get
            // different names.
            Name = "ItemControl-" + DateTime.Now.Ticks;
            TabIndex = ItemIdentity.TabIndex;
            // Hover colours default to white and white smoke until SetBackgroundColor replaces
            // them.
            _normalBkColor = Color.White;
            _hoverBkColor = Color.WhiteSmoke;
            // _mTimer holds the spinner's settings and state: ItemWidth 8 is the outer end of each
            // spoke, ItemHeight 2 the pen width, LineFocusedColor the highlighted spoke and
            // LineColor the rest. It is never put in _mItems, so DrawWork draws it separately.
            _mTimer = new TimeItem
            {
                ItemId = ItemIdentity.Id,
                ItemType = EItemType.ItemTime,
                Visible = true,
                ItemHeight = 2,
                ItemWidth = 8,
                LineColor = Color.FromArgb(0xFF, 153, 193, 236),
                LineFocusedColor = Color.FromArgb(0xFF, 21, 70, 121)
            };
            // This goes through the property, which repaints only when AutoInvalidate is on; that
            // is still false here, so construction invalidates nothing.
            BackgroundColor = Color.White;
            KeyValues = new Dictionary<string, object>();
        }
        /// <summary>
        /// Insertion order matters: items are painted in this order, so later items cover earlier
        /// ones, while InnerItem returns the earliest item hit. The members below look items up by
        /// ItemId.
        /// </summary>
        private readonly List<Item> _mItems = new List<Item>();

        /// <summary>
        /// 标识ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 用于关联的键-值集合
        /// </summary>
        public Dictionary<string, object> KeyValues { get; set; }

        /// <summary>
        /// 是否自动刷新
        /// </summary>
        public bool AutoInvalidate { get; set; }

        /// <summary>
        /// 背景颜色
        /// </summary>
        private Color BackgroundColor
        {
            get => _clrBk;
            set
            {
                // _clrBk is what DrawItems clears the buffer with when no gradient is set; the
                // mouse enter and leave handlers switch it between the hover and normal colours.
                _clrBk = value;
                if (AutoInvalidate)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 设置背景颜色
        /// </summary>
        /// <param name="normal">正常色</param>
        /// <param name="hover">高亮色</param>
        public void SetBackgroundColor(Color normal, Color hover)
        {
            // This only stores the colours and does not repaint. The current _clrBk stays until
            // the mouse next enters or leaves, so a new normal colour first shows after a
            // MouseLeave.
            _linearBackground = false;
            _normalBkColor = normal;
            _hoverBkColor = hover;
        }

        /// <summary>
        /// 设置渐变背景。
        /// </summary>
        /// <param name="start">开始颜色。</param>
        /// <param name="end">结束颜色。</param>
        public void SetBackgroundColorLinear(Color start, Color end)
        {
            // Gradient mode stops the mouse enter and leave handlers from changing the background;
            // nothing is repainted until the next Invalidate.
            _linearBackground = true;
            _linearStartColor = start;
            _linearEndColor = end;
        }

        /// <summary>
        /// 测量字符串宽高
        /// </summary>
        /// <param name="s">字符串</param>
        /// <param name="f">字体</param>
        /// <returns>尺寸</returns>
        public SizeF MeasureString(string s, Font f)
        {
            // The Graphics is created for the control's window; DrawText uses this to size
            // centred, right-aligned and vertically placed text.
            using (var g = Graphics.FromHwnd(Handle))
            {
                return g.MeasureString(s, f);
            }
        }

        /// <summary>
        /// 添加元素
        /// </summary>
        /// <param name="item">项</param>
        /// <param name="invalidate">立即刷新</param>
        /// <returns>元素ID</returns>
        public int AddItem(Item item, bool invalidate = false)
        {
            // A null item, or an ItemId already present, returns -1 and leaves the list unchanged;
            // the existing item is not replaced.
            if (item == null)
            {
                return -1;
            }

            int itemIndex = _mItems.FindIndex(it => it.ItemId == item.ItemId);
            if (itemIndex != -1)
            {
                // 已存在, 不添加
                return -1;
            }
            _mItems.Add(item);
            // The control repaints when AutoInvalidate or the invalidate argument is true;
            // otherwise the item appears at the next paint.
            if (AutoInvalidate || invalidate)
            {
                Invalidate();
            }
            return item.ItemId;
        }

        /// <summary>
        /// 修改元素
        /// </summary>
        /// <param name="itemId">元素</param>
        /// <param name="fn">修改元素的处理函数。</param>
        public void ModifyItem(int itemId, Action<Item> fn)
        {
            var item = _mItems.Find(it => it.ItemId == itemId);
            if (item != null)
            {
                // The callback runs only when the id is found, and the repaint follows even when
                // fn is null.
                fn?.Invoke(item);
                Invalidate();
            }
        }

        /// <summary>
        /// 显示或隐藏元素
        /// </summary>
        /// <param name="itemId">元素ID</param>
        /// <param name="visible">值</param>
        public void VisibleItem(int itemId, bool visible)
        {
            var item = _mItems.Find(it => it.ItemId == itemId);
            if (item != null)
            {
                // Hidden items stay in _mItems and are only skipped when drawing. InnerItem does
                // not check Visible, so a hidden item still answers to the Rectangle from its last
                // draw.
                item.Visible = visible;
                Invalidate();
            }
        }

        /// <summary>
        /// 移动元素
        /// </summary>
        /// <param name="itemId">元素ID</param>
        /// <param name="offset">偏移</param>
        public void MoveItem(int itemId, int offset)
        {
            var item = _mItems.Find(it => it.ItemId == itemId);
            if (item != null)
            {
                // ItemX means different things depending on XType: a position for left items, a
                // right margin for right-aligned ones, and it is ignored for centred ones. An
                // XRight image with ItemX 10 and offset 5 gets margin 15 and moves 5 pixels left.
                item.ItemX += offset;
                Invalidate();
            }
        }

        /// <summary>
        /// 移除元素
        /// </summary>
        /// <param name="item">元素</param>
        public void RemoveItem(Item item)
        {
            if (item == null)
            {
                return;
            }
            // Removal matches by ItemId, so a different object with the same id is removed too.
            var pos = _mItems.FindIndex(it => it.ItemId == item.ItemId);
            if (pos != -1)
            {
                _mItems.RemoveAt(pos);
                // Unlike RemoveAll, both RemoveItem overloads repaint only when AutoInvalidate is
                // set.
                if (AutoInvalidate)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 删除元素
        /// </summary>
        /// <param name="itemId">元素</param>
        public void RemoveItem(int itemId)
        {
            var pos = _mItems.FindIndex(it => it.ItemId == itemId);
            if (pos != -1)
            {
                _mItems.RemoveAt(pos);
                if (AutoInvalidate)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 删除所有元素
        /// </summary>
        public void RemoveAll()
        {
            _mItems.Clear();
            Invalidate();
        }

        /// <summary>
        /// 查找可渲染对象
        /// </summary>
        /// <param name="itemId">ID</param>
        /// <returns>对象</returns>
        public Item FindItem(int itemId)
        {
            return _mItems.Find(it => it.ItemId == itemId);
        }

        /// <summary>
        /// 获取可渲染对象类型
        /// </summary>
        /// <param name="itemId">可渲染对象 ID</param>
        /// <returns>类型</returns>
        public EItemType ItemType(int itemId)
        {
            var item = _mItems.Find(it => it.ItemId == itemId);
            if (item != null)
            {
                return item.ItemType;
            }
            // A missing id gives ItemNone rather than null or an exception.
            return EItemType.ItemNone;
        }

        /// <summary>
        /// 显示元素
        /// </summary>
        public void ShowItems()
        {
            Invalidate();
        }

        /// <summary>
        /// 显示底边线
        /// </summary>
        /// <param name="lineWidth">线宽度</param>
        /// <param name="lineColor">线颜色</param>
        public void ShowBottomLine(int lineWidth = 1, uint lineColor = 0xFFC0C0C0)
        {
            // int.MinValue and int.MaxValue are edge markers that DrawLine resolves at paint time,
            // so the line follows the control's size: on a 500 x 48 control it runs from (1, 47)
            // to (499, 47). The uint colour is read as 0xAARRGGBB and cast to the int
            // Color.FromArgb takes.
            AddItem(new LineItem
            {
                ItemId = ItemIdentity.Id,
                ItemType = EItemType.ItemLine,
                Visible = true,
                ItemHeight = lineWidth,
                ItemWidth = lineWidth,
                LineColor = Color.FromArgb((int)lineColor),
                PtA = new Point(int.MinValue, int.MaxValue),
                PtB = new Point(int.MaxValue, int.MaxValue)
            });
        }

        #region 等待器例程
        /// <summary>
        /// 工作时间结束通知。
        /// </summary>
        /// <param name="sender">定时器。</param>
        /// <param name="e">事件参数。</param>
        private void OnWorkTime(object sender, EventArgs e)
        {
            // Each tick adds Interval to ElapseTime. With the defaults of 5000 and 100, the 50th
            // tick reaches the timeout and stops the spinner instead of advancing it.
            _mTimer.ElapseTime += _mTimer.Interval;
            if (_mTimer.ElapseTime >= _mTimer.Timeout)
            {
                StopWork();
                return;
            }
            // The highlighted spoke steps through 0 to 11 and wraps, so at 100 ms per tick the
            // spinner turns once every 1.2 seconds.
            _mTimer.CurrentWorkLine++;
            if (_mTimer.CurrentWorkLine >= 12)
            {
                _mTimer.CurrentWorkLine = 0;
            }
            Invalidate();
        }

        /// <summary>
        /// 启动工作。
        /// </summary>
        /// <param name="timeout">超时时长。</param>
        /// <param name="x">工作 X 坐标。</param>
        /// <param name="y">工作 Y 坐标。</param>
        public void StartWork(int timeout = 5000, int x = -1, int y = -1)
        {
            // 进程重入
            if (Interlocked.Exchange(ref _mLocker, 1) == 1)
            {
                // Exchange sets the flag to 1 and returns the old value. An old value of 1 means a
                // session is already running, so this call is ignored, including its timeout and
                // position.
                return;
            }

            _mTimer.Timeout = timeout;
            _mTimer.Interval = 100;
            // An x or y of -1 makes DrawWork centre the spinner on that axis.
            _mTimer.ItemX = x;
            _mTimer.ItemY = y;

            _mTimer.IsWorking = true;
            _mTimer.ElapseTime = 0;
            _mTimer.CurrentWorkLine = 0;
            // StopWork disposes the timer and clears it, so each session creates a fresh Windows
            // Forms timer, whose Tick runs on the UI thread. Nothing is invalidated here, so the
            // spinner first appears at the first tick.
            if (_mTimer.Timer == null)
            {
                _mTimer.Timer = new System.Windows.Forms.Timer { Interval = _mTimer.Interval };
                _mTimer.Timer.Tick += OnWorkTime;
                _mTimer.Timer.Start();
            }
        }

        /// <summary>
        /// 结束工作。
        /// </summary>
        public void StopWork()
        {
            // 进程重入
            if (Interlocked.Exchange(ref _mLocker, 0) == 0)
            {
                // If the flag was already 0, no session is running and the call does nothing, so
                // StopWork may be called more than once, including by OnWorkTime on timeout.
                return;
            }

            if (_mTimer.Timer != null)
            {
                _mTimer.Timer.Stop();
                _mTimer.Timer.Dispose();
                _mTimer.Timer = null;
            }
            // IsWorking is cleared before the repaint, so DrawWork skips the spinner in that
            // paint.
            _mTimer.IsWorking = false;

            Invalidate();
        }
        #endregion

        #region 属性
        public Image LoadingImage48 => Properties.Resources.loading;

        public Image LoadingImage24 => Properties.Resources.loading24;
        #endregion

        #region 控件例程
        /// <summary>
        /// When set, this selects the gradient fill over _clrBk in DrawItems and turns off hover
        /// switching.
        /// </summary>
        private bool _linearBackground;
        private Color _normalBkColor;
        private Color _hoverBkColor;
        private Color _linearStartColor;
        private Color _linearEndColor;
        private readonly TimeItem _mTimer;
        /// <summary>
        /// This is 1 while a work session runs and 0 otherwise; StartWork and StopWork change it
        /// only through Interlocked.Exchange.
        /// </summary>
        private int _mLocker;
        private Color _clrBk;

        /// <summary>
        /// RadiusInner is the default top or bottom margin for text whose ItemY is -1.
        /// </summary>
        protected const int RadiusInner = 10;
        protected const int RadiusOuter = 20;

        private void ItemControl_Paint(object sender, PaintEventArgs e)
        {
            DrawItems(e.Graphics);
        }

        /// <summary>
        /// 绘图例程。
        /// </summary>
        /// <param name="g">绘图句柄。</param>
        protected void DrawItems(Graphics g)
        {
            // Everything is drawn into a bitmap the size of the client area, and that bitmap is
            // copied to the screen in one DrawImage call.
            var memoryMap = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            var graphics = Graphics.FromImage(memoryMap);
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            if (_linearBackground) // 线性渐变
            {
                // The gradient runs top to bottom across the whole client area, from the start
                // colour to the end colour.
                using (var lineBrush =
                    new LinearGradientBrush(ClientRectangle, _linearStartColor, _linearEndColor, LinearGradientMode.Vertical))
                {
                    graphics.FillRectangle(lineBrush, ClientRectangle);
                }
            }
            else
            {
                graphics.Clear(BackgroundColor);
            }
            // 渲染对象
            if (_mItems.Count > 0)
            {
                // The loop runs over a copy, so it is not affected if _mItems changes while items
                // are drawn.
                var items = new List<Item>();
                items.AddRange(_mItems);
                foreach (Item item in items)
                {
                    if (item.Visible)
                    {
                        // Drawing also stores each text and image item's Rectangle for hit
                        // testing, so hit areas reflect the most recent paint.
                        DrawItem(graphics, item);
                    }
                }
            }
            // 工作指示
            DrawWork(graphics);

            // The buffer is disposed only after it has been copied to the target Graphics.
            g.DrawImage(memoryMap, 0, 0);
            graphics.Dispose();
            memoryMap.Dispose();
        }

        private void DrawItem(Graphics graphics, Item item)
        {
            // Only line, text and image items are drawn here; ItemTime and ItemNone fall to
            // default, and the spinner is drawn by DrawWork instead.
            switch (item.ItemType)
            {
                case EItemType.ItemLine:
                    DrawLine(graphics, item);
                    break;
                case EItemType.ItemText:
                    DrawText(graphics, item);
                    break;
                case EItemType.ItemImage:
                    DrawImage(graphics, item);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// 绘制线条
        /// </summary>
        /// <param name="graphics">绘图句柄</param>
        /// <param name="item">矩形</param>
        private void DrawLine(Graphics graphics, Item item)
        {
            var litem = item as LineItem;
            if (litem == null)
            {
                return;
            }

            // Each coordinate is resolved on its own: int.MinValue maps to the left or top edge
            // plus 1, int.MaxValue to the right or bottom edge minus 1, and other values are used
            // as they are. The pen width comes from ItemWidth.
            var left = litem.PtA.X;
            if (left == int.MinValue)
            {
                left = ClientRectangle.Left + 1;
            }
            else if (left == int.MaxValue)
            {
                left = ClientRectangle.Right - 1;
            }
            var top = litem.PtA.Y;
            if (top == int.MinValue)
            {
                top = ClientRectangle.Top + 1;
            }
            else if (top == int.MaxValue)
            {
                top = ClientRectangle.Bottom - 1;
            }
            var right = litem.PtB.X;
            if (right == int.MinValue)
            {
                right = ClientRectangle.Left + 1;
            }
            else if (right == int.MaxValue)
            {
                right = ClientRectangle.Right - 1;
            }
            var bottom = litem.PtB.Y;
            if (bottom == int.MinValue)
            {
                bottom = ClientRectangle.Top + 1;
            }
            else if (bottom == int.MaxValue)
            {
                bottom = ClientRectangle.Bottom - 1;
            }
            using (var p = new Pen(litem.LineColor, litem.ItemWidth))
            {
                graphics.DrawLine(p, new Point(left, top), new Point(right, bottom));
            }
        }

        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="graphics">绘图句柄</param>
        /// <param name="item">元素</param>
        private void DrawText(Graphics graphics, Item item)
        {
            var titem = item as TextItem;
            if (titem == null)
            {
                return;
            }
            // Null or empty text draws nothing and leaves the old Rectangle in place.
            if (string.IsNullOrEmpty(titem.Text))
            {
                return;
            }
            // A null font falls back to the control's Font, and an empty colour falls back to
            // ControlText.
            var font = titem.TextFont;
            if (font == null)
            {
                font = Font;
            }
            var textColor = titem.TextColor;
            if (textColor == default(Color))
            {
                textColor = SystemColors.ControlText;
            }
            // size stays empty unless a branch below measures the text; the Y branches reuse a
            // measurement already made for X.
            var size = SizeF.Empty;
            var itemX = titem.ItemX;
            switch (titem.XType)
            {
                case EItemXType.XLeft:
                    {
                        // For XLeft, ItemX is the left position, and -1 means a 12-pixel margin.
                        if (itemX == -1)
                        {
                            itemX = 12;
                        }
                        break;
                    }
                case EItemXType.XMiddle:
                    {
                        size = MeasureString(titem.Text, font);
                        // Centred text ignores ItemX. With Width 500 and text 120.3 wide, Ceiling
                        // gives 121 and itemX is (500 - 121) / 2 = 189.
                        itemX = (Width - (int)Math.Ceiling(size.Width)) / 2;
                        break;
                    }
                case EItemXType.XRight:
                    {
                        size = MeasureString(titem.Text, font);
                        // For XRight, ItemX is a right margin, and -1 means 12. Text 80 wide on a
                        // 500-wide control with margin 12 starts at 500 - 80 - 12 = 408.
                        if (itemX == -1)
                        {
                            itemX = 12;
                        }
                        itemX = Width - (int)Math.Ceiling(size.Width) - itemX;
                        break;
                    }
            }
            int itemY = titem.ItemY;
            switch (titem.YType)
            {
                case EItemYType.YTop:
                    {
                        // For YTop, ItemY is the top position, and -1 means RadiusInner.
                        if (itemY == -1)
                        {
                            itemY = RadiusInner;
                        }
                        break;
                    }
                case EItemYType.YMiddle:
                    {
                        if (size.IsEmpty)
                        {
                            size = MeasureString(titem.Text, font);
                        }
                        // Text 18.3 high on a 48-high control: Ceiling gives 19 and itemY is (48 -
                        // 19) / 2 = 14.
                        itemY = (Height - (int)Math.Ceiling(size.Height)) / 2;
                        break;
                    }
                case EItemYType.YBottom:
                    {
                        if (size.IsEmpty)
                        {
                            size = MeasureString(titem.Text, font);
                        }
                        // For YBottom, ItemY is a bottom margin, and -1 means RadiusInner; text 19
                        // high then gives 48 - 19 - 10 = 19.
                        if (itemY == -1)
                        {
                            itemY = RadiusInner;
                        }
                        itemY = Height - (int)Math.Ceiling(size.Height) - itemY;
                        break;
                    }
            }
            using (var b = new SolidBrush(textColor))
            {
                if (titem.XType == EItemXType.XLeft || titem.XType == EItemXType.XRight)
                {
                    // XLeft text with YTop is never measured, so its Rectangle has zero size and
                    // hit testing relies on IsInItem's fallback box. XType values other than
                    // XLeft, XRight and XMiddle draw no text.
                    titem.Rectangle = new Rectangle(itemX, itemY, (int)size.Width, (int)size.Height);
                    graphics.DrawString(titem.Text, font, b, new PointF(itemX, itemY));
                }
                else if (titem.XType == EItemXType.XMiddle)
                {
                    // Centred text is laid out in a full-height box and centred both ways by the
                    // StringFormat, so itemY is not used. MinX pushes the left edge right, MaxX
                    // reserves space on the right, and text wider than the box is cut at a word
                    // with an ellipsis.
                    var left = Math.Max(titem.MinX, itemX);
                    var w = Math.Min(size.Width, ClientRectangle.Width - left - titem.MaxX);
                    var rect = new RectangleF(left, 0, w, ClientRectangle.Height);
                    titem.Rectangle = new Rectangle(left, 0, (int)w, ClientRectangle.Height);
                    using (var sf = new StringFormat
                    {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center,
                        Trimming = StringTrimming.EllipsisWord,
                        FormatFlags = StringFormatFlags.LineLimit
                    })
                    {
                        graphics.DrawString(titem.Text, font, b, rect, sf);
                    }
                }
            }
        }

        /// <summary>
        /// 绘制图片
        /// </summary>
        /// <param name="graphics">绘图句柄</param>
        /// <param name="item">图片元素</param>
        private void DrawImage(Graphics graphics, Item item)
        {
            var i = item as ImageItem;
            if (i == null)
            {
                return;
            }
            // Placement follows the text rules, but uses ItemWidth and ItemHeight as the size.
            // ItemX is a left position for XLeft (-1 gives 12) and a right margin for the three
            // right types, which all place the same way. A 32-wide image with margin 10 on a
            // 500-wide control sits at 500 - 32 - 10 = 458.
            int itemX = i.ItemX;
            switch (i.XType)
            {
                case EItemXType.XLeft:
                    {
                        if (itemX == -1)
                        {
                            itemX = 12;
                        }
                        break;
                    }
                case EItemXType.XMiddle:
                    {
                        itemX = (Width - i.ItemWidth) / 2;
                        break;
                    }
                case EItemXType.XRight:
                    {
                        itemX = Width - i.ItemWidth - i.ItemX;
                        break;
                    }
                case EItemXType.XRight2:
                    {
                        itemX = Width - i.ItemWidth - i.ItemX;
                        break;
                    }
                case EItemXType.XRight3:
                    {
                        itemX = Width - i.ItemWidth - i.ItemX;
                        break;
                    }
            }
            int itemY = i.ItemY;
            // YTop uses ItemY as a position, with -1 giving 12; YMiddle centres, so a 24-high
            // image on 48 gives 12; YBottom treats ItemY as a bottom margin.
            switch (i.YType)
            {
                case EItemYType.YTop:
                    {
                        if (itemY == -1)
                        {
                            itemY = 12;
                        }
                        break;
                    }
                case EItemYType.YMiddle:
                    {
                        itemY = (Height - i.ItemHeight) / 2;
                        break;
                    }
                case EItemYType.YBottom:
                    {
                        itemY = Height - i.ItemHeight - i.ItemY;
                        break;
                    }
            }
            i.Rectangle = new Rectangle(itemX, itemY, i.ItemWidth, i.ItemHeight);
            // Without an Image, a Navy outline of the item's box is drawn instead: an ellipse when
            // IsRound is set, otherwise a rectangle.
            if (i.Image == null)
            {
                if (i.IsRound)
                {
                    graphics.DrawEllipse(Pens.Navy, itemX, itemY, i.ItemWidth, i.ItemHeight);
                }
                else
                {
                    graphics.DrawRectangle(Pens.Navy, itemX, itemY, i.ItemWidth, i.ItemHeight);
                }
            }
            else
            {
                graphics.DrawImage(i.Image, itemX, itemY, i.ItemWidth, i.ItemHeight);
            }

        }

        private void DrawWork(Graphics graphics)
        {
            // The spinner has 12 spokes, one every 30 degrees, around (x, y), where -1 means the
            // control's centre. Each spoke runs from 3 pixels out to ItemWidth with a pen
            // ItemHeight wide, and the spoke matching CurrentWorkLine uses the focused colour.
            if (_mTimer.IsWorking)
            {
                var x = _mTimer.ItemX;
                if (x == -1)
                {
                    x = Width / 2;
                }
                var y = _mTimer.ItemY;
                if (y == -1)
                {
                    y = Height / 2;
                }
                var focusPen = new Pen(_mTimer.LineFocusedColor, _mTimer.ItemHeight);
                var blurPen = new Pen(_mTimer.LineColor, _mTimer.ItemHeight);
                for (int i = 0; i < 12; i++)
                {
                    // The transform is reset before each spoke so the rotations do not add up. It
                    // is left set after the loop, and DrawItems draws nothing more on this buffer.
                    graphics.ResetTransform();
                    graphics.TranslateTransform(x, y);
                    graphics.RotateTransform(i * 30);
                    if (i == _mTimer.CurrentWorkLine)
                    {
                        graphics.DrawLine(focusPen, 3, 0, _mTimer.ItemWidth, 0);
                    }
                    else
                    {
                        graphics.DrawLine(blurPen, 3, 0, _mTimer.ItemWidth, 0);
                    }
                }
                focusPen.Dispose();
                blurPen.Dispose();
            }
        }

        private void ItemControl_MouseEnter(object sender, EventArgs e)
        {
            if (!_linearBackground)
            {
                // The BackgroundColor setter repaints only with AutoInvalidate, so Invalidate is
                // called here explicitly.
                BackgroundColor = _hoverBkColor;
                Invalidate();
            }
        }

        private void ItemControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Items without a Cursor, and empty space, reset the pointer to the default cursor.
            var item = InnerItem(e.Location);
            if (item != null && item.Cursor != null)
            {
                Cursor = item.Cursor;
            }
            else
            {
                Cursor = Cursors.Default;
            }
        }

        private void ItemControl_MouseLeave(object sender, EventArgs e)
        {
            if (!_linearBackground)
            {
                BackgroundColor = _normalBkColor;
                Invalidate();
            }
        }

        private void ItemControl_MouseClick(object sender, MouseEventArgs e)
        {
            var item = InnerItem(e.Location);
            if (item != null)
            {
                // The item's ClickAction runs first, with the item and whether the left button was
                // used; returning true consumes the click. Otherwise, and also when no item was
                // hit, OnItemClick is raised with this control as sender in both cases.
                var click = item.ClickAction;
                if (click != null)
                {
                    if (click.Invoke(item, e.Button == MouseButtons.Left))
                    {
                        return;
                    }
                }
                OnItemClick?.Invoke(this, e.Button == MouseButtons.Left);
            }
            else
            {
                OnItemClick?.Invoke(this, e.Button == MouseButtons.Left);
            }
        }

        private Item InnerItem(Point pt)
        {
            // This walks a copy of the list in insertion order and returns the first item whose
            // area holds the point. Where items overlap, the earliest-added item wins even though
            // later items are drawn over it.
            var items = new List<Item>();
            items.AddRange(_mItems);
            foreach (Item item in items)
            {
                if (IsInItem(pt, item))
                {
                    return item;
                }
            }
            return null;
        }

        private bool IsInItem(Point pt, Item item)
        {
            // Rectangle.Contains excludes the right and bottom edges; Rectangle is the one stored
            // by the last DrawText or DrawImage call for this item.
            if (item.Rectangle.Contains(pt))
            {
                return true;
            }
            // The fallback box uses the raw ItemX/ItemY/ItemWidth/ItemHeight, inclusive on all
            // four edges, and covers items whose Rectangle was never set. Only left and top items
            // hold positions there; the others hold margins or -1.
            if (item.XType == EItemXType.XLeft && item.YType == EItemYType.YTop && pt.X >= item.ItemX && pt.X <= item.ItemX + item.ItemWidth && pt.Y >= item.ItemY && pt.Y <= item.ItemY + item.ItemHeight)
            {
                return true;
            }
            return false;
        }

        private void ItemControl_SizeChanged(object sender, EventArgs e)
        {
            // Positions are computed from Width and Height at paint time, so a resize only needs a
            // repaint.
            Invalidate();
        }

        #endregion
    }
}
