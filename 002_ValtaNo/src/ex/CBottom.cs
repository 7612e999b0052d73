/*
 * Draws a bottom navigation bar of equal-width buttons in its own Paint handler, each button an
 * icon above a caption. The constructor loads the icons through InitializeComponent and registers
 * four buttons with AddItem, which splits the control width evenly and records each button's
 * rectangle. SizeChanged recomputes those rectangles, and MouseClick hit-tests them to raise
 * OnItemClick and move the focus highlight. The item whose id is in MessageItemId can get an
 * unread-count badge from TipMessage, or a spinning arc driven by a WinForms timer from
 * StartLoadMessage and StopLoadMessage. DrawItem reads the badge and spinner keys from the item's
 * Datas dictionary on every paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TordeRix;
using LordaNix.PC_CCDP.CCDPCommon;

namespace ValtaNo.ex
{
    public class CBottom : UserControl
    {
        /// <summary>
        /// State for one button. AddItem and resizing rewrite Width and PosX, while Height keeps
        /// the control height from when the item was added. Datas holds optional keys that DrawItem
        /// reads: "Tip" (badge count), "Load" (the spinner timer) and "LoadAngle" (a boxed float in
        /// degrees).
        /// </summary>
        private class Item
        {
            public int Id { get; set; }
            public string Text { get; set; }
            public Image NormalImage { get; set; }
            public Image FocusedImage { get; set; }

            public int Width { get; set; }
            public int Height { get; set; }
            public int PosX { get; set; }
            public int PosY { get; set; }

            public Dictionary<string, object> Datas { get; set; }

            public bool Focused { get; set; }
        }

        /// <summary>
        /// Indexes into the images list. They match the order in which InitializeComponent adds the
        /// ten keys, so reordering that array changes which icon each button shows.
        /// </summary>
        private const int ImageBoxNo = 0;
        private const int ImageBoxYes = 1;
        private const int ImageTechNo = 2;
        private const int ImageTechYes = 3;
        private const int ImageMessageNo = 4;
        private const int ImageMessageYes = 5;
        private const int ImageMyNo = 6;
        private const int ImageMyYes = 7;
        private const int ImageLearnNo = 8;
        private const int ImageLearnYes = 9;

        private readonly List<Item> _items = new List<Item>();
        private readonly Font _fontTip = new Font("Consolas", 9f);
        private readonly Font _fontTipSmall = new Font("Consolas", 7f);
        /// <summary>
        /// Static, so ids keep counting across every CBottom in the process: the first bar gets 1
        /// to 4 and a second bar gets 5 to 8. No item ever gets id 0.
        /// </summary>
        private static int _id;
        private Color _bkColor;
        /// <summary>
        /// Created once and recoloured in place by BackgroundColor. DrawItem fills every button
        /// rectangle with it.
        /// </summary>
        private readonly Brush _brushBk;

        private IContainer components;
        private ImageList images;

        public delegate void DelegateOnItemClick(int itemId);

        /// <summary>
        /// Raised from the mouse-click handler with the clicked item's id, before that item's
        /// Focused flag is set.
        /// </summary>
        public event DelegateOnItemClick OnItemClick;

        public CBottom()
        {
            // Double buffering with user painting avoids flicker, since the whole bar is repainted
            // on every click and every spinner tick.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, true);

            _bkColor = Color.White;
            _brushBk = new SolidBrush(_bkColor);

            // Set before InitializeComponent and the AddItem calls because AddItem and DrawItem
            // read these values.
            ImageSize = 42;
            ImageY = 6;
            TextFont = Common.YFont.TextFont10;
            TextColor = Color.FromArgb(255, 158, 158, 158);
            TextFocusedColor = Color.FromArgb(255, 95, 133, 121);

            // Must run before AddItem, because it creates the images list read below and sets the
            // 480-pixel Width that AddItem divides among the buttons.
            InitializeComponent();

            // With fmtImg false the list images are stored as they are and only scaled by
            // DrawImage at paint time. The call order fixes the left-to-right order: Box, Tech,
            // Learn, Mine.
            BoxItemId = AddItem(YTextMap.Get(YStrings.Bottom.MainFrameBox), images.Images[ImageBoxNo],
                images.Images[ImageBoxYes], false);
            TechItemId = AddItem(YTextMap.Get(YStrings.Bottom.MainFrameTech), images.Images[ImageTechNo],
                images.Images[ImageTechYes], false);
            LearnItemId = AddItem(YTextMap.Get(YStrings.Bottom.MainFrameLearn), images.Images[ImageLearnNo],
                images.Images[ImageLearnYes], false);
            MineItemId = AddItem(YTextMap.Get(YStrings.Bottom.MainFrameMine), images.Images[ImageMyNo],
                images.Images[ImageMyYes], false);
        }

        #region FACE

        public Color BackgroundColor
        {
            get { return _bkColor; }
            set
            {
                _bkColor = value;
                ((SolidBrush) _brushBk).Color = _bkColor;
                Invalidate();
            }
        }

        public int ImageSize { get; set; }
        public int ImageY { get; set; }

        public Font TextFont { get; set; }
        public Color TextColor { get; set; }
        public Color TextFocusedColor { get; set; }

        #endregion

        #region OPERATION

        public int BoxItemId { get; set; }
        public int TechItemId { get; set; }
        /// <summary>
        /// Not assigned in this class. It stays 0, which matches no item, until a caller stores an
        /// id returned by AddItem; until then TipMessage and the load methods do nothing.
        /// </summary>
        public int MessageItemId { get; set; }
        public int MineItemId { get; set; }
        public int LearnItemId { get; set; }
        public int CurrentItem { get; set; }

        /// <summary>
        /// Appends a button on the right and re-lays out all buttons to share the width evenly.
        /// Example: Width 480 with three items present gives width = 480 / 4 = 120, so the new item
        /// goes to PosX 360 and the others move to 0, 120 and 240. Integer division leaves any
        /// remainder pixels at the right edge uncovered.
        /// </summary>
        public int AddItem(string text, Image normal, Image focused, bool fmtImg = true)
        {
            var id = ++_id;

            var it = new Item
            {
                Id = id,
                Text = text,
                NormalImage = fmtImg ? ImageHelper.FmtImage(normal, ImageSize, false) : normal,
                FocusedImage = fmtImg ? ImageHelper.FmtImage(focused, ImageSize, false) : focused,
                Datas = new Dictionary<string, object>()
            };

            var count = _items.Count;
            var width = Width / (count + 1);

            it.Width = width;
            it.Height = Height;

            it.PosX = count*width;
            it.PosY = 0;

            foreach (var item in _items)
            {
                item.Width = width;
                item.PosX = _items.IndexOf(item)*width;
            }

            _items.Add(it);

            return id;
        }

        /// <summary>
        /// A count above zero stores a badge, and zero or less removes it. Only the message
        /// button's rectangle is repainted.
        /// </summary>
        public void TipMessage(int count)
        {
            int id = MessageItemId;
            Item it = _items.Find(item => item.Id == id);

            if (it != null)
            {
                if (count > 0)
                {
                    it.Datas["Tip"] = count;
                }
                else
                {
                    it.Datas.Remove("Tip");
                }

                Invalidate(new Rectangle(it.PosX, it.PosY, it.Width, it.Height));
            }
        }

        /// <summary>
        /// The "Load" check stops a second call from starting another timer while one is running.
        /// </summary>
        public void StartLoadMessage()
        {
            int id = MessageItemId;
            Item it = _items.Find(item => item.Id == id);

            if (it != null)
            {
                if (it.Datas.ContainsKey("Load"))
                {
                    return;
                }

                Rectangle rc = new Rectangle(it.PosX, it.PosY, it.Width, it.Height);


                // A WinForms timer, so Tick runs on the UI thread and can touch Datas and call
                // Invalidate directly. Enabled = true starts it at once.
                Timer timer = new Timer
                {
                    Enabled = true,
                    Interval = 200
                };

                // Stored before "Load", so whenever DrawLoad sees "Load" the angle is already
                // present.
                it.Datas["LoadAngle"] = -90f;
                // Each 200 ms tick turns the arc by 30 degrees, which is one full turn every 12
                // ticks (2.4 s). A missing or unconvertible angle restarts from -90, the top of
                // the circle.
                timer.Tick += (s, e) =>
                {
                    float angle = -90f;

                    if (it.Datas.ContainsKey("LoadAngle"))
                    {
                        object o = it.Datas["LoadAngle"];
                        try
                        {
                            angle = Convert.ToSingle(o);
                        }
                        catch (Exception)
                        {
                            angle = -90f;
                        }
                    }
                    else
                    {
                        it.Datas["LoadAngle"] = angle;
                    }

                    angle += 30f;
                    it.Datas["LoadAngle"] = angle;
                    Invalidate(rc);
                };

                it.Datas["Load"] = timer;
                Invalidate(rc);
            }
        }

        public void StopLoadMessage()
        {
            int id = MessageItemId;
            Item it = _items.Find(item => item.Id == id);
            if (it != null)
            {
                if (!it.Datas.ContainsKey("Load"))
                {
                    return;
                }

                // The timer is stopped and disposed before the keys are removed, so no later tick
                // can add LoadAngle back.
                Timer t = (Timer) it.Datas["Load"];
                if (t != null)
                {
                    t.Enabled = false;
                    t.Dispose();
                }

                it.Datas.Remove("Load");
                it.Datas.Remove("LoadAngle");

                Rectangle rc = new Rectangle(it.PosX, it.PosY, it.Width, it.Height);
                Invalidate(rc);
            }
        }

        /// <summary>
        /// Only updates the flags. It neither repaints nor changes CurrentItem, so the change shows
        /// at the next repaint.
        /// </summary>
        public void SetFocused(int itemId)
        {
            foreach (Item item in _items)
            {
                item.Focused = item.Id == itemId;
            }
        }

        /// <summary>
        /// Re-reads the four captions from YTextMap. For the tech caption this uses the
        /// MainFrameTech1 key, whereas the constructor uses MainFrameTech.
        /// </summary>
        public void SwitchLanguage()
        {
            SetText(BoxItemId, YTextMap.Get(YStrings.Bottom.MainFrameBox));
            SetText(TechItemId, YTextMap.Get(YStrings.Bottom.MainFrameTech1));
            SetText(MineItemId, YTextMap.Get(YStrings.Bottom.MainFrameMine));
            SetText(LearnItemId, YTextMap.Get(YStrings.Bottom.MainFrameLearn));
            Invalidate();
        }

        /// <summary>
        /// Replaces only the tech caption. Nothing is invalidated here, so the new text appears at
        /// the next repaint.
        /// </summary>
        public void SetTechText(string text)
        {
            SetText(TechItemId, text);
        }

        private void SetText(int itemId, string text)
        {
            Item it = _items.Find(item => item.Id == itemId);
            if (it != null)
            {
                it.Text = text;
            }
        }

        private void CBottom_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Items are drawn first and the silver separator last, so the line at y = 1 stays on
            // top of the button backgrounds.
            foreach (var item in _items)
            {
                DrawItem(g, item);
            }

            using (var p = new Pen(Brushes.Silver, 1.0f))
            {
                g.DrawLine(p, new Point(0, 1), new Point(Width, 1));
            }
        }

        /// <summary>
        /// Example with ImageSize 42, ImageY 6, PosX 120 and Width 120: the icon goes at x = 39 +
        /// 120 = 159, y = 6, and the caption is centred below it at y = 6 + 42 + 6 = 54.
        /// </summary>
        private void DrawItem(Graphics graphics, Item item)
        {
            Rectangle rc = new Rectangle(item.PosX, item.PosY, item.Width, item.Height);
            graphics.FillRectangle(_brushBk, rc);

            int offX = ((item.Width - ImageSize) / 2) + item.PosX;
            int offY = ImageY;

            graphics.DrawImage(item.Focused ? item.FocusedImage : item.NormalImage,
                new Rectangle(offX, offY, ImageSize, ImageSize));

            SizeF txtSize = graphics.MeasureString(item.Text, TextFont);
            float txtX = ((item.Width - txtSize.Width) / 2) + item.PosX;
            int txtY = offY + ImageSize + ImageY;

            using (SolidBrush b = new SolidBrush(item.Focused ? TextFocusedColor : TextColor))
            {
                graphics.DrawString(item.Text, TextFont, b, txtX, txtY);
            }

            // The badge and spinner are drawn after the icon and caption so they lie over the
            // icon.
            if (item.Datas.Count > 0)
            {
                if (item.Datas.ContainsKey("Tip"))
                {
                    DrawTip(graphics, item);
                }

                if (item.Datas.ContainsKey("Load"))
                {
                    DrawLoad(graphics, item);
                }
            }
        }

        /// <summary>
        /// The badge is a 16-pixel red circle whose left edge sits at the icon's right edge; for
        /// PosX 0, Width 120 and ImageSize 42 that is 120 - 39 = 81. Counts 1 to 9 shift right by 3
        /// pixels to centre the single digit, and 10 to 99 are drawn unshifted. Counts of 100 and
        /// up show "99+" in the smaller font, and zero or negative counts draw nothing.
        /// </summary>
        private void DrawTip(Graphics graphics, Item item)
        {
            int count = Convert.ToInt32(item.Datas["Tip"]);

            if (count > 0 && count < 100)
            {
                int offX = item.PosX + item.Width - (item.Width - ImageSize) / 2;
                int offY = item.PosY + ImageY;
                Rectangle rc = new Rectangle(offX, offY, 16, 16);
                graphics.FillEllipse(Brushes.Red, rc);
                graphics.DrawString(count.ToString(), _fontTip, Brushes.White,
                    count < 10 ? new Point(rc.Left + 3, rc.Top + 1) : new Point(rc.Left, rc.Top + 1));
            }
            else if (count >= 100)
            {
                int offX = item.PosX + item.Width - (item.Width - ImageSize) / 2;
                int offY = item.PosY + ImageY;
                Rectangle rc = new Rectangle(offX, offY, 16, 16);
                graphics.FillEllipse(Brushes.Red, rc);
                graphics.DrawString("99+", _fontTipSmall, Brushes.White,
                    new Point(rc.Left, rc.Top + 1));
            }
        }

        /// <summary>
        /// Draws a 270-degree arc over the icon area, starting at LoadAngle, with a black-to-white
        /// gradient along that same angle, so the 90-degree gap rotates as the timer advances. The
        /// cast unboxes, so LoadAngle must hold a float, which StartLoadMessage always stores.
        /// </summary>
        private void DrawLoad(Graphics graphics, Item item)
        {
            int offX = item.PosX + (item.Width - ImageSize)/2;
            int offY = item.PosY + ImageY;

            Rectangle rc = new Rectangle(offX, offY, ImageSize, ImageSize);

            float angle = (float) item.Datas["LoadAngle"];

            Color from = Color.Black;
            Color to = Color.White;
            LinearGradientBrush b = new LinearGradientBrush(rc, from, to, angle);

            using (Pen p = new Pen(b, 5f))
            {
                graphics.DrawArc(p, rc, angle, 270f);
                b.Dispose();
            }
        }

        /// <summary>
        /// Applies the same layout rule as AddItem to the existing items. The count check avoids
        /// dividing by zero before any item exists.
        /// </summary>
        private void CBottom_SizeChanged(object sender, EventArgs e)
        {
            int count = _items.Count;

            if (count == 0)
            {
                return;
            }

            int width = Width / count;

            foreach (var item in _items)
            {
                item.PosX = _items.IndexOf(item)*width;
                item.Width = width;
            }

            Invalidate();
        }

        /// <summary>
        /// Every item is visited, so a click that hits no button, such as in the leftover pixels on
        /// the right, clears all focus and leaves CurrentItem unchanged.
        /// </summary>
        private void CBottom_MouseClick(object sender, MouseEventArgs e)
        {
            Point p = e.Location;

            foreach (var it in _items)
            {
                if (PointIn(p, it))
                {
                    if (OnItemClick != null)
                    {
                        OnItemClick(it.Id);
                    }
                    it.Focused = true;
                    CurrentItem = it.Id;
                }
                else
                {
                    it.Focused = false;
                }
            }

            Invalidate();
        }

        /// <summary>
        /// Rectangle.Contains excludes the right and bottom edges, so a point on the border between
        /// two neighbours matches only the right-hand button.
        /// </summary>
        private bool PointIn(Point pt, Item item)
        {
            Rectangle rect = new Rectangle(item.PosX, item.PosY, item.Width, item.Height);
            return rect.Contains(pt);
        }

        #endregion

        /// <summary>
        /// Disposing components also disposes the images list created in InitializeComponent; the
        /// spinner timer, badge fonts and background brush go too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                StopLoadMessage();
                _fontTip.Dispose();
                _fontTipSmall.Dispose();
                _brushBk.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the ten images in the order the Image* constants expect and wires the SizeChanged,
        /// Paint and MouseClick handlers; without it the bar neither lays out, paints nor reacts to
        /// clicks.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CBottom));
            this.images = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // images
            // 
            // The .resx holds the ten images under their keys (no ImageListStreamer can be made for it).
            this.images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.images.ImageSize = new System.Drawing.Size(42, 42);
            foreach (var key in new[] { "tool_no.png", "tool_selected.png", "tech_circle_no.png", "tech_circle_selected.png", "message_no.png", "message_selected.png", "user_info_no.png", "user_info_selected.png", "learn_no.png", "learn_yes.png" })
                this.images.Images.Add(key, (System.Drawing.Image)resources.GetObject(key));
            this.images.TransparentColor = System.Drawing.Color.Transparent;
            this.images.Images.SetKeyName(0, "tool_no.png");
            this.images.Images.SetKeyName(1, "tool_selected.png");
            this.images.Images.SetKeyName(2, "tech_circle_no.png");
            this.images.Images.SetKeyName(3, "tech_circle_selected.png");
            this.images.Images.SetKeyName(4, "message_no.png");
            this.images.Images.SetKeyName(5, "message_selected.png");
            this.images.Images.SetKeyName(6, "user_info_no.png");
            this.images.Images.SetKeyName(7, "user_info_selected.png");
            this.images.Images.SetKeyName(8, "learn_no.png");
            this.images.Images.SetKeyName(9, "learn_yes.png");
            // 
            // CBottom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "CBottom";
            this.Size = new System.Drawing.Size(480, 72);
            this.SizeChanged += new System.EventHandler(this.CBottom_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CBottom_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CBottom_MouseClick);
            this.ResumeLayout(false);
        }
    }
}
