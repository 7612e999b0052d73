/*
 * A row control built on TordeRix.ItemControl whose methods turn images and strings into ImageItem
 * or TextItem objects through their builders and add them with AddItem, returning an item id. Most
 * overloads only supply default positions and sizes, or translate a YText key through
 * YStrings.Get, before passing the item on. The uri overload of SetImage shows a formatted default
 * image at once. It then hands NetImageDownloader three delegates: one fetches the picture over
 * HTTP, one applies it or falls back to the default, and one restores the default on error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace ValtaNo.ex
{
    public class CImageText : TordeRix.ItemControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components;

        public CImageText():base()
        {
            InitializeComponent();
            ShowBottomLine(1);
        }

        public int SetLeftImage(Image image, int size = 36, bool round = true)
        {
            var b = new TordeRix.ImageItem.Builer();
            return SetImage(b.Left(image, size, round).Build());
        }

        public int SetRightImage(Image image, int size = 24, bool visible = true)
        {
            var b = new TordeRix.ImageItem.Builer();
            return SetImage(b.Right(image, size, false, visible).Build());
        }

        /// <summary>
        /// A null image returns -1 and adds nothing.
        /// </summary>
        public int SetImage(Image image, TordeRix.ImageItem it)
        {
            if (image == null)
            {
                return -1;
            }
            it.SetImage(image);
            return SetImage(it);
        }

        public int SetImage(TordeRix.ImageItem it)
        {
            return AddItem(it, false);
        }

        /// <summary>
        /// The item is added with the formatted default image before any download starts, so it
        /// appears at once and its id is valid immediately. With a null or empty uri nothing is
        /// fetched.
        /// </summary>
        public int SetImage(string uri, Image dftImage, TordeRix.ImageItem item)
        {
            Image fmt = TordeRix.ImageHelper.FmtImage(dftImage, item.ItemWidth, item.IsRound);
            item.Image = fmt;

            AddItem(item, true);

            if (string.IsNullOrEmpty(uri))
            {
                return item.ItemId;
            }
            
            // The dictionary carries the uri, the item and the default image from the fetch
            // delegate to the result and error delegates, which look them up again by key.
            TordeRix.NetImageDownloader.StartDownload(new Dictionary<string, object>
            {
                {"uri", uri},
                {"item", item},
                {"default", fmt}
            }, p =>
            {
                var dt = (Dictionary<string, object>) p;
                string u = dt["uri"].ToString();
                // Any failure in the request or the decode is swallowed and leaves no "image" key,
                // which the result delegate treats as a signal to use the default.
                try
                {
                    using (WebResponse response = WebRequest.Create(u).GetResponse())
                    {
                        Stream stream = response.GetResponseStream();
                        if (stream != null)
                        {
                            // Copied, since an image needs its stream, which closes with the response.
                            using (Image img = Image.FromStream(stream))
                            {
                                dt.Add("image", new Bitmap(img));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                return dt;
            }, r =>
            {
                // A downloaded image is formatted to the item's own width and roundness, as the
                // default was. Both branches then call ShowItems.
                var dt = (Dictionary<string, object>) r;
                if (dt.ContainsKey("image"))
                {
                    Image img = (Image) dt["image"];
                    TordeRix.ImageItem it = (TordeRix.ImageItem)dt["item"];
                    int size = it.ItemWidth;
                    bool round = it.IsRound;
                    it.Image = TordeRix.ImageHelper.FmtImage(img, size, round);
                }
                else
                {
                    TordeRix.ImageItem it = (TordeRix.ImageItem)dt["item"];
                    Image img = (Image)dt["default"];
                    it.Image = img;
                }
                ShowItems();
            }, er =>
            {
                // Puts back the default image, the same outcome as a download that produced no
                // image.
                var dt = (Dictionary<string, object>)er;
                TordeRix.ImageItem it = (TordeRix.ImageItem)dt["item"];
                Image img = (Image)dt["default"];
                it.Image = img;
                ShowItems();
            });

            return item.ItemId;
        }

        /// <summary>
        /// The YText overloads here and below resolve their text with YStrings.Get and then call
        /// the string versions with the same position or margin.
        /// </summary>
        public int SetLeftText(LordaNix.PC_CCDP.CCDPCommon.YText text, int posX = 60)
        {
            return SetLeftText(LordaNix.PC_CCDP.CCDPCommon.YStrings.Get(text), posX);
        }

        public int SetLeftText(string text, int posX = 60)
        {
            var b = new TordeRix.TextItem.Builer();
            return SetText(b.Left(text, posX).Build());
        }

        public int SetRightText(LordaNix.PC_CCDP.CCDPCommon.YText text, int marginX = 12)
        {
            return SetRightText(LordaNix.PC_CCDP.CCDPCommon.YStrings.Get(text), marginX);
        }

        public int SetRightText(string text, int marginX = 12)
        {
            var b = new TordeRix.TextItem.Builer();
            return SetText(b.Right(text, marginX).Build());
        }

        public int SetTopText(LordaNix.PC_CCDP.CCDPCommon.YText text, int posY = 10)
        {
            return SetTopText(LordaNix.PC_CCDP.CCDPCommon.YStrings.Get(text), posY);
        }

        public int SetTopText(string text, int posY = 10)
        {
            var b = new TordeRix.TextItem.Builer();
            return SetText(b.Top(text, posY).Build());
        }

        public int SetBottomText(LordaNix.PC_CCDP.CCDPCommon.YText text, int marginY = 10)
        {
            return SetBottomText(LordaNix.PC_CCDP.CCDPCommon.YStrings.Get(text), marginY);
        }

        public int SetBottomText(string text, int marginY = 10)
        {
            var b = new TordeRix.TextItem.Builer();
            return SetText(b.Bottom(text, marginY).Build());
        }

        /// <summary>
        /// Overwrites the Text of ti with the resolved string before adding it, so any text set on
        /// ti earlier is replaced.
        /// </summary>
        public int SetText(LordaNix.PC_CCDP.CCDPCommon.YText text, TordeRix.TextItem ti)
        {
            ti.Text = LordaNix.PC_CCDP.CCDPCommon.YStrings.Get(text);
            return SetText(ti);
        }

        public int SetText(string text, TordeRix.TextItem ti)
        {
            ti.Text = text;
            return SetText(ti);
        }

        public int SetText(TordeRix.TextItem ti)
        {
            return AddItem(ti, false);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CImageText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CImageText";
            this.Size = new System.Drawing.Size(500, 48);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
