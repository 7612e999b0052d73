/*
 * Wraps one resource in a complete HTML page whose layout depends on the resource's type code.
 * ToHtml picks among text, picture and media branches using the three private type constants and
 * returns "" for any other code. Every branch turns newlines in Name into <br/> tags. The picture
 * and media branches also insert the supplied url into element attributes. Name and url are
 * inserted without HTML escaping.
 */
using System;
using System.Text;

namespace LordaNix.tools
{
    public class HtmlBuilder
    {
        /// <summary>
        /// Type codes compared against Res.Type; they are readonly statics, not const, yet behave
        /// as fixed values.
        /// </summary>
        private static readonly int TypePicture = 0;
        private static readonly int TypeMedia = 1;
        private static readonly int TypeText = 2;

        /// <summary>
        /// Input record for ToHtml: Type selects the layout, Name is the caption text, and Resource
        /// is not read by ToHtml, which takes the url as a separate argument.
        /// </summary>
        public class Res
        {
            public int Type
            {
                get;
                set;
            }

            public String Name
            {
                get;
                set;
            }

            public String Resource
            {
                get;
                set;
            }
        }

        /// <summary>
        /// A null res, or a null Name for any of the three known types, throws a
        /// NullReferenceException. For the text type, url is ignored.
        /// </summary>
        public static String ToHtml(HtmlBuilder.Res res, string url)
        {
            if (res.Type == TypeText)
            {
                // The two-character sequence backslash-n is replaced first, then real newline
                // characters, so "a\nb" in either form becomes "a<br/>b".
                String showName = res.Name.Replace("\\n", "<br/>");
                showName = showName.Replace("\n", "<br/>");
                StringBuilder Buffer = new StringBuilder();
                Buffer.Append("<html>");
                Buffer.Append("<head></head>");
                Buffer.Append("<body>");
                Buffer.Append("<div style='width: 100%; height: 100%; '>");
                Buffer.Append("<div style=''>");
                // The caption sits alone in an 18px paragraph inside a full-size div.
                Buffer.Append("<p style='font-size: 18px;'>" + showName + "</p>");
                Buffer.Append("</div>");
                Buffer.Append("</div>");
                Buffer.Append("</body>");
                Buffer.Append("</html>");
                return Buffer.ToString();
            }
            else if (res.Type == TypePicture)
            {
                String showName = res.Name.Replace("\\n", "<br/>");
                showName = showName.Replace("\n", "<br/>");
                StringBuilder Buffer = new StringBuilder();
                Buffer.Append("<html>");
                Buffer.Append("<head></head>");
                Buffer.Append("<body>");
                Buffer.Append("<div>");
                Buffer.Append("<div class='clzImage'>");
                // The image stretches to the page width, and the caption follows in a padded span
                // below it.
                Buffer.Append("<img style='width: 100%;' src='" + url + "'>");
                Buffer.Append("</div>");
                Buffer.Append("<div class='clzText' style='padding: 10px;'>");
                Buffer.Append("<span style='font-size: 18px;'>" + showName + "</span>");
                Buffer.Append("</div>");
                Buffer.Append("</div>");
                Buffer.Append("</body>");
                Buffer.Append("</html>");
                return Buffer.ToString();
            }
            else if (res.Type == TypeMedia)
            {
                String showName = res.Name.Replace("\\n", "<br/>");
                showName = showName.Replace("\n", "<br/>");
                StringBuilder Buffer = new StringBuilder();
                Buffer.Append("<html>");
                Buffer.Append("<head></head>");
                Buffer.Append("<body>");
                Buffer.Append("<div id='showmedia' align='center'>");
                Buffer.Append("<div id='playmedia'>");

                // The classid selects an ActiveX player that starts at position 0 and plays at
                // once because AutoStart is 1.
                Buffer.Append("<object id='test' width='100%' height='90%' classid='CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6'>");
                Buffer.Append("<param name='url' value='" + url + "'> ");
                Buffer.Append("<param name='currentPosition' value='0'>");
                Buffer.Append("<param name='ShowDisplay' value='1'>");
                Buffer.Append("<param name='AutoSize' value='0'>");
                Buffer.Append("<param name='AutoStart' value='1'>");
                Buffer.Append("<param name='ShowCaptioning' value='1'>");


                // The nested embed is a fallback for hosts that ignore the object element. It
                // plays the same url in a 280 by 65 box but with AutoStart 0, so it does not start
                // on its own.
                Buffer.Append("<embed type='application/x-mplayer2' ");
                Buffer.Append("pluginspage='http://www.microsoft.com/Windows/Downloads/Contents/Products/MediaPlayer/' ");
                Buffer.Append("Name='wmp' id='wmp' ");
                Buffer.Append("src='" + url + "' ");
                Buffer.Append("HEIGHT='65' ");
                Buffer.Append("WIDTH='280' ");
                Buffer.Append("ShowControls='1' ");
                Buffer.Append("ShowPositionControls='0' ");
                Buffer.Append("ShowAudioControls='1' ");
                Buffer.Append("ShowTracker='0' ");
                Buffer.Append("ShowDisplay='0' ");
                Buffer.Append("ShowStatusBar='1' ");
                Buffer.Append("ShowGoToBar='0' ");
                Buffer.Append("ShowCaptioning='0' ");
                Buffer.Append("AutoStart='0' ");
                Buffer.Append("AutoRewind='0' ");
                Buffer.Append("AnimationAtStart='0' ");
                Buffer.Append("TransparentAtStart='0' ");
                Buffer.Append("AllowChangeDisplaySize='0' ");
                Buffer.Append("AllowScan='0' ");
                Buffer.Append("EnableContextMenu='0' ");
                Buffer.Append("ClickToPlay='0'></embed> ");
                Buffer.Append("</object> ");
                Buffer.Append("</div>");
                // The caption block below the player matches the picture layout.
                Buffer.Append("<div class='clzText' style='padding: 10px;'>");
                Buffer.Append("<span style='font-size: 18px;'>" + showName + "</span>");
                Buffer.Append("</div>");
                Buffer.Append("</div>");
                Buffer.Append("</body>");
                Buffer.Append("</html>");
                return Buffer.ToString();
            }
            // Type codes other than 0, 1 and 2 produce an empty string, not a page.
            return "";
        }
    }
}
