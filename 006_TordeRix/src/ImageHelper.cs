/*
 * Shrinks images to fit a square box and can clip them to an ellipse for drawing in items.
 * FmtImage runs both steps. Zoom(image, size) picks a mode from the image's shape and calls the
 * four-argument Zoom, which draws into a new bitmap. Round then paints that result through a
 * texture brush into another bitmap. Null input passes through every step as null, and an image
 * already inside the box comes back as the caller's own instance when round is false.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TordeRix
{
    public class ImageHelper
    {
        /// <summary>
        /// Picks how the four-argument Zoom maps the source. FixWidth and FixHeight keep the aspect
        /// ratio from one given side, and Cut crops the centre to the target aspect.
        /// FixHeightAndWidth matches no case, so the whole source is stretched to width by height.
        /// </summary>
        public enum ImageMode
        {
            FixHeightAndWidth,
            FixWidth,
            FixHeight,
            Cut
        }

        public static Image FmtImage(Image image, int size = 36, bool round = true)
        {
            var img = Zoom(image, size);
            if (!round)
            {
                return img;
            }

            return Round(img);
        }

        public static Image Round(Image image)
        {
            if (image == null)
            {
                return null;
            }

            // The new bitmap starts fully transparent, so pixels outside the ellipse stay clear. A
            // non-square image gives an oval rather than a circle.
            var bitmap = new Bitmap(image.Width, image.Height);
            using (var g = Graphics.FromImage(bitmap))
            using (var brush = new TextureBrush(image,
                System.Drawing.Drawing2D.WrapMode.Clamp,
                new Rectangle(0, 0, image.Width, image.Height)))
            {
                brush.ScaleTransform((float)bitmap.Width / image.Width,
                    (float)bitmap.Height / image.Height);

                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillEllipse(brush,
                    new Rectangle(Point.Empty, new Size(image.Width, image.Height)));
            }

            return bitmap;
        }

        public static Image Zoom(Image original, int size = 48)
        {
            if (original == null)
            {
                return null;
            }

            try
            {
                var height = original.Height;
                var width = original.Width;

                // Both sides already fit, so the input instance itself is returned, not a copy.
                if (height <= size && width <= size)
                {
                    return original;
                }

                // Only the height is too large. Example: 20x100 with size 36 takes FixHeight,
                // giving width 20*36/100 = 7.
                if (height > size && width <= size)
                {
                    return Zoom(original, 0, size, ImageMode.FixHeight);
                }

                if (width > size && height <= size)
                {
                    return Zoom(original, size, 0, ImageMode.FixWidth);
                }

                // When both sides exceed size the longer side is fixed.
                // Example: 100x50 with size 36 gives 36x18.
                if (width < height)
                {
                    return Zoom(original, 0, size, ImageMode.FixHeight);
                }

                return Zoom(original, size, 0, ImageMode.FixWidth);
            }
            catch (Exception)
            {
            }

            // Reached only when resizing threw. The exception is swallowed and the caller gets
            // null.
            return null;
        }

        public static Image Zoom(Image original, int width, int height, ImageMode mode)
        {
            if (original == null)
            {
                return null;
            }

            // For FixWidth and FixHeight the other side is recomputed below, so callers pass 0 for
            // it.
            var targetWidth = width;
            var targetHeight = height;
            var startX = 0;
            var startY = 0;
            var sourceWidth = original.Width;
            var sourceHeight = original.Height;

            switch (mode)
            {
                case ImageMode.FixWidth:
                    // Integer maths: 200x100 with width 50 gives height 25; a very flat image
                    // keeps at least one row.
                    targetHeight = Math.Max(1, original.Height * width / original.Width);
                    break;

                case ImageMode.FixHeight:
                    targetWidth = Math.Max(1, original.Width * height / original.Height);
                    break;

                case ImageMode.Cut:
                    // If the source is wider than the target aspect, full height is kept and the
                    // width is trimmed equally from both sides. Otherwise full width is kept and
                    // the top and bottom are trimmed. Example: 200x100 into 50x50 takes the
                    // 100x100 block starting at x = 50.
                    if (original.Width / (double)original.Height > targetWidth / (double)targetHeight)
                    {
                        sourceHeight = original.Height;
                        sourceWidth = original.Height * targetWidth / targetHeight;
                        startY = 0;
                        startX = (original.Width - sourceWidth) / 2;
                    }
                    else
                    {
                        sourceWidth = original.Width;
                        sourceHeight = original.Width * height / targetWidth;
                        startX = 0;
                        startY = (original.Height - sourceHeight) / 2;
                    }

                    break;
            }

            var bitmap = new Bitmap(targetWidth, targetHeight);
            var graphics = Graphics.FromImage(bitmap);
            graphics.InterpolationMode = InterpolationMode.High;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.Clear(Color.Transparent);

            graphics.DrawImage(original, new Rectangle(0, 0, targetWidth, targetHeight),
                new Rectangle(startX, startY, sourceWidth, sourceHeight), GraphicsUnit.Pixel);

            return bitmap;
        }
    }
}
