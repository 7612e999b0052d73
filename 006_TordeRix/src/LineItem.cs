using System.Drawing;
using System.Windows.Forms;

namespace TordeRix
{
    /// <summary>
    /// 分隔线项目。
    /// </summary>
    public class LineItem : Item
    {
        /// <summary>
        /// 分隔线颜色
        /// </summary>
        public Color LineColor { get; set; }

        /// <summary>
        /// PtA and PtB appear to be the two ends of the divider; no code here sets them.
        /// </summary>
        public Point PtA { get; set; }

        public Point PtB { get; set; }
    }
}
