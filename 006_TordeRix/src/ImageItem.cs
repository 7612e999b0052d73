/*
 * Defines an image item whose picture is resized, and optionally rounded, through
 * ImageHelper.FmtImage whenever it is set. A nested fluent builder fills its size, placement,
 * visibility, cursor and click callback. The builder owns one ImageItem created with a fresh id
 * from ItemIdentity and the ItemImage type. Every setter changes that instance and returns the
 * builder, and Build hands back the same instance. The Left, Right, Right2 and Right3 presets each
 * set the image, a square size, an anchor type with its offset and middle vertical alignment in
 * one call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TordeRix
{
    /// <summary>
    /// 图片项目类。
    /// </summary>
    public class ImageItem : Item
    {
        /// <summary>
        /// 图片
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// 是否圆形展示
        /// </summary>
        public bool IsRound { get; set; }

        /// <summary>
        /// 转换图片。
        /// </summary>
        /// <param name="image"></param>
        public void SetImage(Image image)
        {
            // Uses the current ItemWidth as the box size and IsRound as the shape, so both must be
            // set first, and ItemHeight is left unchanged. With ItemWidth still 0, Zoom builds a
            // zero-width bitmap, the exception is caught there, and Image ends up null.
            this.Image = ImageHelper.FmtImage(image, this.ItemWidth, this.IsRound);
        }

        /// <summary>
        /// 转换图片。
        /// </summary>
        /// <param name="image"></param>
        /// <param name="size"></param>
        /// <param name="round"></param>
        public void SetImage(Image image, int size, bool round)
        {
            // Unlike the one-argument overload, this also stores size and round on the item, so a
            // later SetImage(image) reuses them.
            this.Image = ImageHelper.FmtImage(image, size, round);
            this.ItemHeight = size;
            this.ItemWidth = size;
            this.IsRound = round;
        }

        /// <summary>
        /// 图片构造器。
        /// </summary>
        public class Builer
        {
            private readonly ImageItem _item;

            /// <summary>
            /// 构造函数
            /// </summary>
            public Builer()
            {
                // The id is drawn when the builder is constructed, so a builder that is never
                // built still uses one up.
                this._item = new ImageItem
                {
                    ItemId = ItemIdentity.Id,
                    ItemType = EItemType.ItemImage
                };
            }

            /// <summary>
            /// 设置图片
            /// </summary>
            /// <param name="image"></param>
            /// <param name="size"></param>
            /// <param name="round"></param>
            /// <returns></returns>
            public Builer SetImage(Image image, int size = 36, bool round = true)
            {
                // The box is square, with height and width both equal to size. The same value
                // bounds FmtImage, so a 36 box holds an image at most 36 on its longer side.
                this._item.ItemHeight = size;
                this._item.ItemWidth = size;
                this._item.IsRound = round;
                this._item.Image = ImageHelper.FmtImage(image, size, round);
                return this;
            }

            /// <summary>
            /// 设置X刻度。
            /// </summary>
            /// <param name="x"></param>
            /// <returns></returns>
            public Builer SetX(int x)
            {
                this._item.ItemX = x;
                return this;
            }

            public Builer SetXType(EItemXType xType)
            {
                this._item.XType = xType;
                return this;
            }

            /// <summary>
            /// 设置Y刻度
            /// </summary>
            /// <param name="y"></param>
            /// <returns></returns>
            public Builer SetY(int y)
            {
                this._item.ItemY = y;
                return this;
            }

            public Builer SetYType(EItemYType yType)
            {
                this._item.YType = yType;
                return this;
            }

            /// <summary>
            /// 设置是否显示
            /// </summary>
            /// <param name="visible"></param>
            /// <returns></returns>
            public Builer SetVisible(bool visible)
            {
                this._item.Visible = visible;
                return this;
            }

            public Builer SetCursor(Cursor cursor)
            {
                this._item.Cursor = cursor;
                return this;
            }

            public Builer SetClick(Func<Item, bool, bool> fnClick)
            {
                this._item.ClickAction = fnClick;
                return this;
            }

            /// <summary>
            /// Anchors the image 12 from the XLeft side, with ItemY -1 and YMiddle. Unlike the
            /// Right presets, it rounds by default.
            /// </summary>
            public Builer Left(Image image, int size = 36, bool round = true, bool visible = true)
            {
                this._item.Image = ImageHelper.FmtImage(image, size, round);
                this._item.ItemHeight = size;
                this._item.ItemWidth = size;
                this._item.ItemX = 12;
                this._item.XType = EItemXType.XLeft;
                this._item.ItemY = -1;
                this._item.YType = EItemYType.YMiddle;
                this._item.IsRound = round;
                this._item.Visible = visible;
                return this;
            }

            public Builer Right(Image image, int size = 36, bool round = false, bool visible = true)
            {
                this._item.Image = ImageHelper.FmtImage(image, size, round);
                this._item.ItemHeight = size;
                this._item.ItemWidth = size;
                this._item.ItemX = 12;
                this._item.XType = EItemXType.XRight;
                this._item.ItemY = -1;
                this._item.YType = EItemYType.YMiddle;
                this._item.IsRound = round;
                this._item.Visible = visible;
                return this;
            }

            /// <summary>
            /// Same as Right except the offset is 62 and the anchor is XRight2.
            /// </summary>
            public Builer Right2(Image image, int size = 36, bool round = false, bool visible = true)
            {
                this._item.Image = ImageHelper.FmtImage(image, size, round);
                this._item.ItemHeight = size;
                this._item.ItemWidth = size;
                this._item.ItemX = 62;
                this._item.XType = EItemXType.XRight2;
                this._item.ItemY = -1;
                this._item.YType = EItemYType.YMiddle;
                this._item.IsRound = round;
                this._item.Visible = visible;
                return this;
            }

            /// <summary>
            /// Same as Right except the anchor is XRight3; the offset stays 12.
            /// </summary>
            public Builer Right3(Image image, int size = 36, bool round = false, bool visible = true)
            {
                this._item.Image = ImageHelper.FmtImage(image, size, round);
                this._item.ItemHeight = size;
                this._item.ItemWidth = size;
                this._item.ItemX = 12;
                this._item.XType = EItemXType.XRight3;
                this._item.ItemY = -1;
                this._item.YType = EItemYType.YMiddle;
                this._item.IsRound = round;
                this._item.Visible = visible;
                return this;
            }

            /// <summary>
            /// 构造图片项目。
            /// </summary>
            /// <returns></returns>
            public ImageItem Build()
            {
                // Returns the builder's own instance, so setters called after Build still change
                // the item, and building twice gives the same object.
                return this._item;
            }
        }
    }
}
