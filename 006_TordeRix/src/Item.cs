/*
 * Holds the data shared by every drawable item: id and type, visibility, a position given as an
 * offset plus an anchor type on each axis, size, cursor, a Rectangle and a click callback.
 * TextItem extends it with text, font and colour and nests a fluent builder. The builder's
 * constructor creates the item with a new id from ItemIdentity and the ItemText type. Each setter
 * writes one field and returns the builder, and the presets fill position, font and colour
 * together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TordeRix
{
    /// <summary>
    /// 基础项目类。
    /// </summary>
    public class Item
    {
        /// <summary>
        /// 项目Id
        /// </summary>
        public int ItemId { get; set; }

        /// <summary>
        /// 项目类型
        /// </summary>
        public EItemType ItemType { get; set; }

        /// <summary>
        /// 是否可见
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// X坐标
        /// </summary>
        public int ItemX { get; set; }

        /// <summary>
        /// X坐标类型
        /// </summary>
        public EItemXType XType { get; set; }

        /// <summary>
        /// MinX and MaxX are set by TextItem.Builer.Middle alongside XMiddle; the other presets
        /// shown leave them at 0.
        /// </summary>
        public int MinX { get; set; }

        public int MaxX { get; set; }

        /// <summary>
        /// Y坐标
        /// </summary>
        public int ItemY { get; set; }

        /// <summary>
        /// Y坐标类型
        /// </summary>
        public EItemYType YType { get; set; }

        /// <summary>
        /// 项目高度
        /// </summary>
        public int ItemHeight { get; set; }

        /// <summary>
        /// 项目宽度
        /// </summary>
        public int ItemWidth { get; set; }

        /// <summary>
        /// 鼠标样式
        /// </summary>
        public Cursor Cursor { get; set; }

        /// <summary>
        /// 项目区域
        /// </summary>
        public Rectangle Rectangle { get; set; }

        /// <summary>
        /// 项目单击事件
        /// </summary>
        public Func<Item, bool, bool> ClickAction { get; set; }
    }

    /// <summary>
    /// 文本项目。
    /// </summary>
    public class TextItem : Item
    {
        /// <summary>
        /// 文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 文字字体
        /// </summary>
        public Font TextFont { get; set; }

        /// <summary>
        /// 文字颜色
        /// </summary>
        public Color TextColor { get; set; }

        /// <summary>
        /// 文本项构造器
        /// </summary>
        public class Builer
        {
            /// <summary>
            /// The single item this builder fills; Build returns it rather than a copy.
            /// </summary>
            private readonly TextItem _item;

            /// <summary>
            /// 构造函数
            /// </summary>
            public Builer()
            {
                // The id is taken once, here, from the shared counter. TextFont stays null and
                // TextColor stays Color.Empty until a setter or preset fills them.
                this._item = new TextItem
                {
                    ItemId = ItemIdentity.Id,
                    ItemType = EItemType.ItemText
                };
            }

            /// <summary>
            /// 设置文本
            /// </summary>
            /// <param name="text"></param>
            /// <returns></returns>
            public Builer SetText(string text)
            {
                this._item.Text = text;
                return this;
            }

            /// <summary>
            /// 设置文本字体
            /// </summary>
            /// <param name="font"></param>
            /// <returns></returns>
            public Builer SetTextFont(Font font)
            {
                this._item.TextFont = font;
                return this;
            }

            /// <summary>
            /// 设置文本颜色
            /// </summary>
            /// <param name="color"></param>
            /// <returns></returns>
            public Builer SetTextColor(Color color)
            {
                this._item.TextColor = color;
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

            /// <summary>
            /// Only the anchor changes. The offset keeps whatever SetX or a preset set earlier, or
            /// 0 if nothing did.
            /// </summary>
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

            /// <summary>
            /// The callback is stored as given. Its first argument is typed as the base Item, so a
            /// handler that needs Text must cast.
            /// </summary>
            public Builer SetClick(Func<Item, bool, bool> fnClick)
            {
                this._item.ClickAction = fnClick;
                return this;
            }

            /// <summary>
            /// Anchors the text posX from the left (60 by default) and centres it vertically with
            /// ItemY -1 and YMiddle. It uses TextFont12 in the system control-text colour and
            /// forces Visible to true.
            /// </summary>
            public Builer Left(string text, int posX = 60)
            {
                this._item.Text = text;
                this._item.ItemX = posX;
                this._item.XType = EItemXType.XLeft;
                this._item.ItemY = -1;
                this._item.YType = EItemYType.YMiddle;
                this._item.Visible = true;
                this._item.TextFont = LordaNix.PC_CCDP.CCDPCommon.Common.YFont.TextFont12;
                this._item.TextColor = SystemColors.ControlText;
                return this;
            }

            /// <summary>
            /// Anchors the text marginX from the XRight side, in TextFont10 and silver. The
            /// overload below differs only in taking the colour as an argument.
            /// </summary>
            public Builer Right(string text, int marginX = 12)
            {
                this._item.Text = text;
                this._item.ItemX = marginX;
                this._item.XType = EItemXType.XRight;
                this._item.ItemY = -1;
                this._item.YType = EItemYType.YMiddle;
                this._item.Visible = true;
                this._item.TextFont = LordaNix.PC_CCDP.CCDPCommon.Common.YFont.TextFont10;
                this._item.TextColor = Color.Silver;
                return this;
            }

            public Builer Right(string text, Color txtColor, int marginX = 12)
            {
                this._item.Text = text;
                this._item.ItemX = marginX;
                this._item.XType = EItemXType.XRight;
                this._item.ItemY = -1;
                this._item.YType = EItemYType.YMiddle;
                this._item.Visible = true;
                this._item.TextFont = LordaNix.PC_CCDP.CCDPCommon.Common.YFont.TextFont10;
                this._item.TextColor = txtColor;
                return this;
            }

            /// <summary>
            /// X is fixed at 60 from the left, matching Left's default, and posY is measured under
            /// YTop.
            /// </summary>
            public Builer Top(string text, int posY = 10)
            {
                this._item.Text = text;
                this._item.ItemX = 60;
                this._item.XType = EItemXType.XLeft;
                this._item.ItemY = posY;
                this._item.YType = EItemYType.YTop;
                this._item.Visible = true;
                this._item.TextFont = LordaNix.PC_CCDP.CCDPCommon.Common.YFont.TextFont12;
                this._item.TextColor = SystemColors.ControlText;
                return this;
            }

            /// <summary>
            /// Uses the same x as Top, with marginY measured under YBottom, in TextFont10 and
            /// silver.
            /// </summary>
            public Builer Bottom(string text, int marginY = 10)
            {
                this._item.Text = text;
                this._item.ItemX = 60;
                this._item.XType = EItemXType.XLeft;
                this._item.ItemY = marginY;
                this._item.YType = EItemYType.YBottom;
                this._item.Visible = true;
                this._item.TextFont = LordaNix.PC_CCDP.CCDPCommon.Common.YFont.TextFont10;
                this._item.TextColor = Color.Silver;
                return this;
            }

            /// <summary>
            /// Centres the text on both axes, with ItemX and ItemY both -1 under XMiddle and
            /// YMiddle. It is the only preset that stores minX and maxX, and it draws white text in
            /// TextFont12.
            /// </summary>
            public Builer Middle(string text, int minX, int maxX)
            {
                this._item.Text = text;
                this._item.ItemX = -1;
                this._item.XType = EItemXType.XMiddle;
                this._item.ItemY = -1;
                this._item.YType = EItemYType.YMiddle;
                this._item.Visible = true;
                this._item.MinX = minX;
                this._item.MaxX = maxX;
                this._item.TextFont = LordaNix.PC_CCDP.CCDPCommon.Common.YFont.TextFont12;
                this._item.TextColor = Color.White;
                return this;
            }

            /// <summary>
            /// 构造文本项目。
            /// </summary>
            /// <returns></returns>
            public TextItem Build()
            {
                // Returns the builder's own instance, so setter calls made after Build still
                // change it.
                return this._item;
            }
        }
    }
}
