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
        /// PtA and PtB are the two ends of the divider; int.MinValue and int.MaxValue mean an edge.
        /// </summary>
        public Point PtA { get; set; }

        public Point PtB { get; set; }
    }
}
