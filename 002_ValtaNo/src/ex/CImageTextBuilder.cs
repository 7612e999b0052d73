/*
 * Collects ImageItem and TextItem objects through chainable Set methods. Build then creates a
 * CImageText, adds every collected item in order, subscribes the click handler and calls
 * ShowItems. By default Build clears the list so the builder can be reused for the next row. With
 * cleanup false, the same item objects are added again to every control built later.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using TordeRix;
using LordaNix.PC_CCDP.CCDPCommon;

namespace ValtaNo.ex
{
    public class CImageTextBuilder
    {
        /// <summary>
        /// Items stay here in call order until Build or Clear is called, and Build adds them in
        /// that same order.
        /// </summary>
        private readonly List<Item> _items = new List<Item>(); 

        #region 清理
        public void Clear()
        {
            _items.Clear();
        }
        #endregion

        #region SetImage

        public CImageTextBuilder SetLeftImage(Image image, int size = 36, bool round = true)
        {
            var b = new ImageItem.Builer();
            return SetImage(b.Left(image, size, round).Build());
        }

        public CImageTextBuilder SetRightImage(Image image, int size = 24, bool visible = true)
        {
            var b = new ImageItem.Builer();
            return SetImage(b.Right(image, size, false, visible).Build());
        }

        /// <summary>
        /// Sets the image on the given ImageItem and stores that same object, not a copy.
        /// </summary>
        public CImageTextBuilder SetImage(Image image, ImageItem it)
        {
            it.SetImage(image);
            return SetImage(it);
        }

        /// <summary>
        /// Every Set method returns this, so calls can be chained before Build.
        /// </summary>
        public CImageTextBuilder SetImage(ImageItem it)
        {
            _items.Add(it);
            return this;
        }

        #endregion

        #region SetText

        public CImageTextBuilder SetLeftText(YText text, int posX = 60)
        {
            return SetLeftText(YStrings.Get(text), posX);
        }

        public CImageTextBuilder SetLeftText(string text, int posX = 60)
        {
            var b = new TextItem.Builer();
            return SetText(b.Left(text, posX).Build());
        }

        public CImageTextBuilder SetRightText(YText text, int marginX = 12)
        {
            return SetRightText(YStrings.Get(text), marginX);
        }

        public CImageTextBuilder SetRightText(string text, int marginX = 12)
        {
            var b = new TextItem.Builer();
            return SetText(b.Right(text, marginX).Build());
        }

        public CImageTextBuilder SetRightText(string text, Color txtColor, int marginX = 12)
        {
            var b = new TextItem.Builer();
            return SetText(b.Right(text, txtColor, marginX).Build());
        }

        public CImageTextBuilder SetTopText(YText text, int posY = 10)
        {
            return SetTopText(YStrings.Get(text), posY);
        }

        public CImageTextBuilder SetTopText(string text, int posY = 10)
        {
            var b = new TextItem.Builer();
            return SetText(b.Top(text, posY).Build());
        }

        public CImageTextBuilder SetBottomText(YText text, int marginY = 10)
        {
            return SetBottomText(YStrings.Get(text), marginY);
        }

        public CImageTextBuilder SetBottomText(string text, int marginY = 10)
        {
            var b = new TextItem.Builer();
            return SetText(b.Bottom(text, marginY).Build());
        }

        public CImageTextBuilder SetText(YText text, TextItem ti)
        {
            return SetText(YStrings.Get(text), ti);
        }

        /// <summary>
        /// Overwrites the given TextItem's Text with text before storing the item.
        /// </summary>
        public CImageTextBuilder SetText(string text, TextItem ti)
        {
            ti.Text = text;
            
            return SetText(ti);
        }

        public CImageTextBuilder SetText(TextItem ti)
        {
            _items.Add(ti);
            return this;
        }

        #endregion

        #region Build

        /// <summary>
        /// Example: Build(7, 500) produces a 500x54 row docked to the top with Id 7. A null fnClick
        /// adds no handler, since subscribing a null delegate leaves the event unchanged.
        /// </summary>
        public CImageText Build(int id, int width, int height = 54,
            ItemControl.DelegateOnItemClick fnClick = null,
            DockStyle dock = DockStyle.Top, object tag = null, bool cleanup = true)
        {
            CImageText it = new CImageText
            {
                Id = id,
                Dock = dock,
                Location = new Point(0, 0),
                Size = new Size(width, height),
                Tag = tag,
            };
            
            foreach (Item i in _items)
            {
                it.AddItem(i, false);
            }

            // Subscribed only after all items have been added, just before ShowItems.
            it.OnItemClick += fnClick;
            it.ShowItems();

            if (cleanup)
            {
                _items.Clear();
            }

            return it;
        }

        #endregion
    }
}
