/*
 * Builds a title bar on an ItemControl out of positioned image and text items, placed in slots:
 * left, second left, middle, right, second right and third right. Each Set method on CTitle adds
 * one item and returns whatever AddItem returns, or -1 when the image is null or the text is null
 * or empty; the YText overloads first resolve their text through YStrings.Get. The nested Builder
 * wraps one CTitle and stores the id returned for each slot, then uses those ids to edit,
 * reposition or remove the same items, treating an id above zero as a live item. The Modify
 * methods for the right side measure the right item with GDI+ on the control's handle to place the
 * second and third right images. ModifyRightText and ModifyRight2Image drop the second right image
 * when it would run into the centred middle text.
 */
using TordeRix;
using LordaNix.PC_CCDP.CCDPCommon;
using System.Drawing;
using System.Windows.Forms;

namespace ValtaNo
{
    public partial class CTitle : ItemControl
    {
        /// <summary>
        /// The one Builder for this control, created in the constructor, and it holds the slot ids,
        /// so edits through Xbuilder reach the items added through it. A Builder constructed
        /// separately over the same control keeps its own ids.
        /// </summary>
        private readonly Builder _builder;

        public Builder Xbuilder => this._builder;

        public CTitle()
        {
            // InitializeComponent applies the designer's 500 by 48 size, zero margin and
            // font-based scaling before any item or background is set.
            InitializeComponent();

            _builder = new Builder(this);
            // Sets a two-colour linear gradient background through the ItemControl base, and
            // callers cannot change these ARGB values.
            SetBackgroundColorLinear(Color.FromArgb(255, 40, 88, 138), Color.FromArgb(255, 26, 57, 90));
        }

        /// <summary>
        /// Adds a clickable left-slot image with a hand cursor, and size goes to the ImageItem
        /// builder with a default of 20. A null image returns -1 and adds nothing; otherwise the
        /// AddItem result is returned, which the Builder keeps as LeftId.
        /// </summary>
        public int SetLeftImage(Image image, int size = 20, System.Func<Item, bool, bool> fnClick = null)
        {
            if (image == null)
                return -1;

            ImageItem.Builer builder = new ImageItem.Builer();
            return SetImage(builder.Left(image, size, false, true).SetClick(fnClick).SetCursor(Cursors.Hand).Build());
        }

        /// <summary>
        /// Same as SetLeftImage but uses the builder's Right position, and the Builder later reads
        /// this item's ItemX and ItemWidth to place the second and third right images.
        /// </summary>
        public int SetRightImage(Image image, int size = 20, System.Func<Item, bool, bool> fnClick = null)
        {
            if (image == null)
                return -1;

            ImageItem.Builer builder = new ImageItem.Builer();
            return SetImage(builder.Right(image, size, false, true).SetClick(fnClick).SetCursor(Cursors.Hand).Build());
        }

        /// <summary>
        /// ModifyRight2Image calls this with size 20 and no click handler when no second right
        /// image is tracked yet, then overrides its ItemX.
        /// </summary>
        public int SetRight2Image(Image image, int size = 20, System.Func<Item, bool, bool> fnClick = null)
        {
            if (image == null)
                return -1;

            ImageItem.Builer builder = new ImageItem.Builer();
            return SetImage(builder.Right2(image, size, false, true).SetClick(fnClick).SetCursor(Cursors.Hand).Build());
        }

        /// <summary>
        /// Added by ModifyRight3Image with the defaults, then moved past the right and second right
        /// items.
        /// </summary>
        public int SetRight3Image(Image image, int size = 20, System.Func<Item, bool, bool> fnClick = null)
        {
            if (image == null)
                return -1;

            ImageItem.Builer builder = new ImageItem.Builer();
            return SetImage(builder.Right3(image, size, false, true).SetClick(fnClick).SetCursor(Cursors.Hand).Build());
        }

        /// <summary>
        /// Puts image onto a caller-built ImageItem and adds it; a null image returns -1, leaving
        /// the item unchanged and not added.
        /// </summary>
        public int SetImage(Image image, ImageItem it)
        {
            if (image == null)
                return -1;

            it.SetImage(image);
            return SetImage(it);
        }

        /// <summary>
        /// Every image path ends here, and the false argument is passed unchanged to AddItem just
        /// as in the text paths.
        /// </summary>
        public int SetImage(ImageItem it)
        {
            return AddItem(it, false);
        }

        /// <summary>
        /// Builds an ImageItem field by field instead of through ImageItem.Builer. The image first
        /// goes through ImageHelper.FmtImage with size and round, the item is size by size square,
        /// and a posY of -1 is stored as given alongside yType, which defaults to YMiddle.
        /// </summary>
        public int SetImage(Image image, int posX, EItemXType xType = EItemXType.XLeft, int posY = -1, EItemYType yType = EItemYType.YMiddle, int size = 24, bool round = true, Cursor cursor = null, System.Func<Item, bool, bool> fnClick = null)
        {
            if (image == null)
                return -1;

            ImageItem it = new ImageItem();
            it.ItemId = ItemIdentity.Id;
            it.ItemType = EItemType.ItemImage;
            it.Visible = true;
            it.Image = ImageHelper.FmtImage(image, size, round);
            it.ItemHeight = size;
            it.ItemWidth = size;
            it.ItemX = posX;
            it.XType = xType;
            it.ItemY = posY;
            it.YType = yType;
            it.IsRound = round;
            it.Cursor = cursor;
            it.ClickAction = fnClick;

            return AddItem(it, false);
        }

        /// <summary>
        /// Defers to the string overload after YStrings.Get, so a resolved empty string also yields
        /// -1.
        /// </summary>
        public int SetMiddleText(YText text, int minX = 128, int maxX = 128)
        {
            return SetMiddleText(YStrings.Get(text), minX, maxX);
        }

        /// <summary>
        /// Middle-slot text, white in YFont.EnF12. minX and maxX pass unchanged to the builder's
        /// Middle call and both default to 128; null or empty text returns -1.
        /// </summary>
        public int SetMiddleText(string text, int minX = 128, int maxX = 128)
        {
            if (string.IsNullOrEmpty(text))
                return -1;

            TextItem.Builer builder = new TextItem.Builer();
            return SetText(builder.Middle(text, minX, maxX).SetTextFont(YFont.EnF12).SetTextColor(Color.White).Build());
        }

        public int SetLeftText(YText text, int posX = 12, System.Func<Item, bool, bool> fnClick = null)
        {
            return SetLeftText(YStrings.Get(text), posX, fnClick);
        }
        public int SetLeftText2(YText text, int posX = 24, System.Func<Item, bool, bool> fnClick = null)
        {
            return SetLeftText2(YStrings.Get(text), posX, fnClick);
        }

        /// <summary>
        /// Left-slot text at posX, default 12, white in Common.YFont.TextFont10, with a hand cursor
        /// even when fnClick is null.
        /// </summary>
        public int SetLeftText(string text, int posX = 12, System.Func<Item, bool, bool> fnClick = null)
        {
            if (string.IsNullOrEmpty(text))
                return -1;

            TextItem.Builer builder = new TextItem.Builer();
            return SetText(builder.Left(text, posX).SetTextFont(Common.YFont.TextFont10).SetTextColor(Color.White).SetClick(fnClick).SetCursor(Cursors.Hand).Build());
        }

        /// <summary>
        /// Identical to SetLeftText except that posX defaults to 24, and the Builder keeps this
        /// result apart as Left2Id so both left texts are tracked.
        /// </summary>
        public int SetLeftText2(string text, int posX = 24, System.Func<Item, bool, bool> fnClick = null)
        {
            if (string.IsNullOrEmpty(text))
                return -1;

            TextItem.Builer builder = new TextItem.Builer();
            return SetText(builder.Left(text, posX).SetTextFont(Common.YFont.TextFont10).SetTextColor(Color.White).SetClick(fnClick).SetCursor(Cursors.Hand).Build());
        }

        public int SetRightText(YText text, int marginX = 12, System.Func<Item, bool, bool> fnClick = null)
        {
            return SetRightText(YStrings.Get(text), marginX, fnClick);
        }

        /// <summary>
        /// Right-slot text, with the value passed as the builder's Right margin, default 12. The
        /// Builder's layout methods later measure this text with the same TextFont to find where
        /// the right group ends.
        /// </summary>
        public int SetRightText(string text, int marginX = 12, System.Func<Item, bool, bool> fnClick = null)
        {
            if (string.IsNullOrEmpty(text))
                return -1;

            TextItem.Builer builder = new TextItem.Builer();
            return SetText(builder.Right(text, marginX).SetTextFont(Common.YFont.TextFont10).SetTextColor(Color.White).SetClick(fnClick).SetCursor(Cursors.Hand).Build());
        }

        public int SetText(YText text, TextItem ti)
        {
            return SetText(YStrings.Get(text), ti);
        }

        /// <summary>
        /// Writes text into a caller-built TextItem and adds it, while null or empty text returns
        /// -1 with the item left unchanged.
        /// </summary>
        public int SetText(string text, TextItem ti)
        {
            if (string.IsNullOrEmpty(text))
                return -1;

            ti.Text = text;
            return SetText(ti);
        }

        public int SetText(TextItem ti)
        {
            return AddItem(ti, false);
        }

        /// <summary>
        /// Field-by-field counterpart to the TextItem builder: placement, font, colour, range,
        /// cursor and click all come from the caller and none has a default here.
        /// </summary>
        public int SetText(string text, int posX, EItemXType xType, int posY, EItemYType yType, Font font, Color textColor, int minX, int maxX, Cursor cursor, System.Func<Item, bool, bool> fnClick)
        {
            if (string.IsNullOrEmpty(text))
                return -1;

            TextItem ti = new TextItem();
            ti.ItemId = ItemIdentity.Id;
            ti.ItemType = EItemType.ItemText;
            ti.Visible = true;
            ti.Cursor = cursor;
            ti.ClickAction = fnClick;
            ti.Text = text;
            ti.ItemX = posX;
            ti.MinX = minX;
            ti.MaxX = maxX;
            ti.XType = xType;
            ti.ItemY = posY;
            ti.YType = yType;
            ti.TextFont = font;
            ti.TextColor = textColor;
            return AddItem(ti, false);
        }

        /// <summary>
        /// Fluent helper over one CTitle that remembers the item id in each slot. Every Set method
        /// overwrites its slot id with the returned value, including -1 when nothing was added.
        /// ModifyLeftText and the Remove methods act only on an id above zero, while the Modify
        /// methods for the right side and the middle add a new item when the id is not above zero.
        /// </summary>
        public class Builder
        {
            private readonly CTitle _title;

            /// <summary>
            /// ModifyRightText and ModifyRight2Image read this to find and measure the middle text.
            /// </summary>
            public int MiddleId { get; set; }

            public int LeftId { get; set; }

            public int Left2Id { get; set; }

            public int RightId { get; set; }

            public int Right2Id { get; set; }

            /// <summary>
            /// Set only by ModifyRight3Image and cleared only by Reset.
            /// </summary>
            public int Right3Id { get; set; }

            public Builder(CTitle title)
            {
                _title = title;
            }

            public Builder SetMiddle(string text, int minX = 128, int maxX = 128)
            {
                MiddleId = _title.SetMiddleText(text, minX, maxX);
                return this;
            }

            public Builder SetMiddle(YText text, int minX = 128, int maxX = 128)
            {
                MiddleId = _title.SetMiddleText(text, minX, maxX);
                return this;
            }

            /// <summary>
            /// Same call as SetMiddle, writing the middle slot and MiddleId.
            /// </summary>
            public Builder SetTitle(string text, int minX = 128, int maxX = 128)
            {
                MiddleId = _title.SetMiddleText(text, minX, maxX);
                return this;
            }

            public Builder SetTitle(YText text, int minX = 128, int maxX = 128)
            {
                MiddleId = _title.SetMiddleText(text, minX, maxX);
                return this;
            }

            public Builder SetLeftText(YText text, int posX = 12, System.Func<Item, bool, bool> fnClick = null)
            {
                LeftId = _title.SetLeftText(text, posX, fnClick);
                return this;
            }

            public Builder SetLeftText(string text, int posX = 12, System.Func<Item, bool, bool> fnClick = null)
            {
                LeftId = _title.SetLeftText(text, posX, fnClick);
                return this;
            }

            public Builder SetLeftText2(YText text, int posX = 24, System.Func<Item, bool, bool> fnClick = null)
            {
                Left2Id = _title.SetLeftText2(text, posX, fnClick);
                return this;
            }

            public Builder SetLeftText2(string text, int posX = 24, System.Func<Item, bool, bool> fnClick = null)
            {
                Left2Id = _title.SetLeftText2(text, posX, fnClick);
                return this;
            }

            /// <summary>
            /// Shares LeftId with the left text methods, so after mixing them only the latest left
            /// item is reached by ModifyLeftText and RemoveLeft.
            /// </summary>
            public Builder SetLeftImage(Image image, int size = 20, System.Func<Item, bool, bool> fnClick = null)
            {
                LeftId = _title.SetLeftImage(image, size, fnClick);
                return this;
            }

            /// <summary>
            /// Chooses the item kind by runtime type. An Image becomes a size 20 image and a YText
            /// a text at posX 12; anything else is cast to string, so null ends as LeftId -1 and
            /// any other type throws InvalidCastException.
            /// </summary>
            public Builder SetLeft(object obj, System.Func<Item, bool, bool> fnClick = null)
            {
                if (obj is Image image)
                    SetLeftImage(image, 20, fnClick);
                else if (obj is YText yObj)
                    SetLeftText(yObj, 12, fnClick);
                else
                    SetLeftText((string) obj, 12, fnClick);

                return this;
            }

            public Builder SetRightText(YText text, int marginX = 12, System.Func<Item, bool, bool> fnClick = null)
            {
                RightId = _title.SetRightText(text, marginX, fnClick);
                return this;
            }

            public Builder SetRightText(string text, int marginX = 12, System.Func<Item, bool, bool> fnClick = null)
            {
                RightId = _title.SetRightText(text, marginX, fnClick);
                return this;
            }

            public Builder SetRightImage(Image image, int size = 20, System.Func<Item, bool, bool> fnClick = null)
            {
                RightId = _title.SetRightImage(image, size, fnClick);
                return this;
            }

            /// <summary>
            /// Same dispatch as SetLeft for the right slot, with text placed at margin 12.
            /// </summary>
            public Builder SetRight(object obj, System.Func<Item, bool, bool> fnClick = null)
            {
                if (obj is Image image)
                    SetRightImage(image, 20, fnClick);
                else if (obj is YText yObj)
                    SetRightText(yObj, 12, fnClick);
                else
                    SetRightText((string)obj, 12, fnClick);

                return this;
            }

            /// <summary>
            /// Edits the left text in place only when LeftId is above zero and never adds an item.
            /// A left image stays unchanged because the lambda only touches a TextItem.
            /// </summary>
            public Builder ModifyLeftText(string text)
            {
                if (LeftId > 0)
                    _title.ModifyItem(LeftId, (it) =>
                    {
                        if (it is TextItem ti) ti.Text = text;
                    });

                return this;
            }

            /// <summary>
            /// Sets the right text, adding it with margin 12 and no click when none is tracked,
            /// then re-places the second right image from the right item's measured extent.
            /// </summary>
            public Builder ModifyRightText(string text)
            {
                if (RightId > 0)
                    _title.ModifyItem(RightId, (it) =>
                    {
                        if (it is TextItem ti) ti.Text = text;
                    });
                else
                    RightId = _title.SetRightText(text);

                // width stays 0 when the right item is not found, is neither image nor text, or
                // the control is disposed.
                int width = 0;
                if (RightId > 0)
                {
                    var it = _title.FindItem(RightId);
                    if (it != null)
                    {
                        // For an image the extent is ItemX plus ItemWidth, for example 12 + 20 =
                        // 32.
                        if (it.ItemType == EItemType.ItemImage)
                            width = it.ItemX + it.ItemWidth;
                        else if (it.ItemType == EItemType.ItemText)
                        {
                            TextItem ti = it as TextItem;
                            int posX = it.ItemX;
                            var size = SizeF.Empty;
                            var font = ti.TextFont;
                            // Measuring needs the window handle, so a disposed control is skipped.
                            // On a live control, reading Handle creates the handle if it does not
                            // exist yet.
                            if (!_title.IsDisposed)
                            {
                                using (var g = System.Drawing.Graphics.FromHwnd(_title.Handle))
                                {
                                    size = g.MeasureString(ti.Text, font);
                                    // An ItemX of -1 counts as margin 12, so a measured width of
                                    // 57.3 gives ceil(57.3) + 12 = 70.
                                    if (posX == -1) posX = 12;
                                    posX = (int)System.Math.Ceiling(size.Width) + posX;
                                    width = posX;
                                }
                            }
                        }
                    }
                }

                // A null result means no second right image is on the control, and the method
                // returns without layout.
                var r2 = _title.FindItem(Right2Id);
                if (r2 != null)
                {
                    // Places the second right image past the right group, so width 70 and
                    // ItemWidth 20 give ItemX 85.
                    r2.ItemX = width + r2.ItemWidth - 5;
                    if (MiddleId > 0)
                    {
                        var middleItem = _title.FindItem(MiddleId);
                        // Only a text middle item is measured; one no longer on the control is
                        // skipped.
                        if (middleItem != null && middleItem.ItemType == TordeRix.EItemType.ItemText)
                        {
                            TextItem mti = middleItem as TextItem;
                            Font middleFont = mti.TextFont;
                            if (!_title.IsDisposed)
                            {
                                using (var g = System.Drawing.Graphics.FromHwnd(_title.Handle))
                                {
                                    var size = g.MeasureString(mti.Text, middleFont);
                                    // centerW is where the middle text would start if centred
                                    // across the control, so a 500 wide control and 120 wide text
                                    // give (500 - 120) / 2 = 190.
                                    int centerW = (_title.Width - (int)System.Math.Ceiling(size.Width)) / 2;
                                    // A second right image reaching past that start is removed,
                                    // and RemoveRight2 zeroes Right2Id so a later call adds a new
                                    // item rather than editing a removed one.
                                    if (r2.ItemX > centerW)
                                    {
                                        r2.ItemX = centerW - 5;
                                        RemoveRight2();
                                    }
                                }
                            }
                        }
                    }
                }

                return this;
            }

            /// <summary>
            /// Same layout rule as ModifyRightText, but width is computed before the image is
            /// swapped or added. Text here is measured on the control too.
            /// </summary>
            public Builder ModifyRight2Image(Image image)
            {
                // Measures the right item first with the same rules as ModifyRightText, so width
                // covers the right slot only.
                int width = 0;
                if (RightId > 0)
                {
                    var it = _title.FindItem(RightId);
                    if (it != null)
                    {
                        if (it.ItemType == EItemType.ItemImage)
                            width = it.ItemX + it.ItemWidth;
                        else if (it.ItemType == EItemType.ItemText)
                        {
                            TextItem ti = it as TextItem;
                            int posX = it.ItemX;
                            var size = SizeF.Empty;
                            var font = ti.TextFont;
                            if (!_title.IsDisposed)
                            {
                                using (var g = System.Drawing.Graphics.FromHwnd(_title.Handle))
                                {
                                    size = g.MeasureString(ti.Text, font);
                                    if (posX == -1) posX = 12;
                                    posX = (int)System.Math.Ceiling(size.Width) + posX;
                                    width = posX;
                                }
                            }
                        }
                    }
                }

                // An existing second right image gets the new Image assigned as passed. A missing
                // one is added through SetRight2Image with size 20, and a null image there sets
                // Right2Id to -1.
                if (Right2Id > 0)
                    _title.ModifyItem(Right2Id, (it) =>
                    {
                        if (it is ImageItem ii) ii.Image = image;
                    });
                else
                    Right2Id = _title.SetRight2Image(image);

                var r2 = _title.FindItem(Right2Id);
                if (r2 != null)
                {
                    // Same placement and centre-text check as ModifyRightText, so an image that
                    // would reach the title is removed right after being set.
                    r2.ItemX = width + r2.ItemWidth - 5;
                    if (MiddleId > 0)
                    {
                        var middleItem = _title.FindItem(MiddleId);
                        if (middleItem != null && middleItem.ItemType == TordeRix.EItemType.ItemText)
                        {
                            TextItem mti = middleItem as TextItem;
                            Font middleFont = mti.TextFont;

                            if (!_title.IsDisposed)
                            {
                                using (var g = System.Drawing.Graphics.FromHwnd(_title.Handle))
                                {
                                    var size = g.MeasureString(mti.Text, middleFont);
                                    int centerW = (_title.Width - (int)System.Math.Ceiling(size.Width)) / 2;
                                    if (r2.ItemX > centerW)
                                    {
                                        r2.ItemX = centerW - 5;
                                        RemoveRight2();
                                    }
                                }
                            }
                        }
                    }
                }

                return this;
            }

            /// <summary>
            /// Places a third right image after the right item and, when present, the second right
            /// image. This method has no middle-text check, so the third image is never removed for
            /// overlap.
            /// </summary>
            public Builder ModifyRight3Image(Image image)
            {
                int width = 0;
                if (RightId > 0)
                {
                    var it = _title.FindItem(RightId);
                    if (it != null)
                    {
                        if (it.ItemType == EItemType.ItemImage)
                            width = it.ItemX + it.ItemWidth;
                        else if (it.ItemType == EItemType.ItemText)
                        {
                            TextItem ti = it as TextItem;
                            int posX = it.ItemX;
                            var size = SizeF.Empty;
                            var font = ti.TextFont;
                            if (!_title.IsDisposed)
                            {
                                using (var g = System.Drawing.Graphics.FromHwnd(_title.Handle))
                                {
                                    size = g.MeasureString(ti.Text, font);
                                    if (posX == -1) posX = 12;
                                    posX = (int)System.Math.Ceiling(size.Width) + posX;
                                    width = posX;
                                }
                            }
                        }
                    }
                }

                if (Right3Id > 0)
                    _title.ModifyItem(Right3Id, (it) =>
                    {
                        if (it is ImageItem ii) ii.Image = image;
                    });
                else
                    Right3Id = _title.SetRight3Image(image);

                // Adds the second image's width plus a 5 gap only when that item exists, so width
                // 70 with a 20 wide second image gives 95.
                var r2 = _title.FindItem(Right2Id);
                if (r2 != null)
                    width = width + r2.ItemWidth + 5;

                var r3 = _title.FindItem(Right3Id);
                if (r3 != null)
                {
                    // A 20 wide third image then gets ItemX 95 + 20 + 5 = 120, or 70 + 20 + 5 = 95
                    // with no second image.
                    r3.ItemX = width + r3.ItemWidth + 5;
                }

                return this;
            }

            /// <summary>
            /// Edits the middle text in place, or adds it with the 128 defaults when MiddleId is
            /// not above zero. The right images are not re-placed here.
            /// </summary>
            public Builder ModifyMiddleText(string text)
            {
                if (MiddleId > 0)
                    _title.ModifyItem(MiddleId, (it) =>
                    {
                        if (it is TextItem ti) ti.Text = text;
                    });
                else
                    MiddleId = _title.SetMiddleText(text);

                return this;
            }

            /// <summary>
            /// Adds a left-anchored, vertically centred image with a hand cursor. Its id is stored
            /// in no slot, so among the Builder methods only Reset removes it.
            /// </summary>
            public Builder SetImage(Image image, int x, int y = -1, int size = 20, System.Func<Item, bool, bool> fnClick = null)
            {
                ImageItem.Builer builder = new ImageItem.Builer();
                _title.SetImage(image, builder.SetImage(image, size, false).SetX(x)
                    .SetXType(EItemXType.XLeft).SetY(y).SetYType(EItemYType.YMiddle).SetClick(fnClick)
                    .SetCursor(Cursors.Hand).SetVisible(true).Build());
                
                return this;
            }

            /// <summary>
            /// Removes the tracked left item and zeroes LeftId, so ModifyLeftText does nothing
            /// until a left text is set again.
            /// </summary>
            public Builder RemoveLeft()
            {
                if (LeftId > 0)
                {
                    _title.RemoveItem(LeftId);
                    LeftId = 0;
                }

                return this;
            }

            public Builder RemoveRight()
            {
                if (RightId > 0)
                {
                    _title.RemoveItem(RightId);
                    RightId = 0;
                }

                return this;
            }

            /// <summary>
            /// Also called by the layout methods when the second right image would overlap the
            /// middle text.
            /// </summary>
            public Builder RemoveRight2()
            {
                if (Right2Id > 0)
                {
                    _title.RemoveItem(Right2Id);
                    Right2Id = 0;
                }

                return this;
            }

            /// <summary>
            /// Items are added while the Set methods run, and this asks the control to show them,
            /// so it belongs after the Set chain.
            /// </summary>
            public void Build()
            {
                _title.ShowItems();
            }

            /// <summary>
            /// Removes every item from the control and clears the slot ids kept by this Builder.
            /// </summary>
            public void Reset()
            {
                _title.RemoveAll();
                // With every id back at 0, later Modify calls for the right and middle slots add
                // fresh items instead of editing removed ones.
                MiddleId = LeftId = Left2Id = RightId = Right2Id = Right3Id = 0;
            }
        }
    }
}
