using System.Drawing;
using System.Windows.Forms;

namespace TordeRix
{
    /// <summary>
    /// 计时项目。
    /// </summary>
    public class TimeItem : Item
    {
        /// <summary>
        /// This is the Windows Forms Timer, so its Tick runs on the UI thread.
        /// </summary>
        public Timer Timer { get; set; }

        /// <summary>
        /// 超时时间。
        /// <para>时间到了，结束计时器。</para>
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// 已经过的时间。
        /// </summary>
        public int ElapseTime { get; set; }

        /// <summary>
        /// 时钟间隔。
        /// </summary>
        public int Interval { get; set; }

        /// <summary>
        /// 是否正在工作。
        /// </summary>
        public bool IsWorking { get; set; }

        /// <summary>
        /// 当前工作刻度。
        /// </summary>
        public int CurrentWorkLine { get; set; }

        /// <summary>
        /// 计时器颜色
        /// </summary>
        public Color LineColor { get; set; }

        /// <summary>
        /// Colour of the highlighted spoke; LineColor paints the others.
        /// </summary>
        public Color LineFocusedColor { get; set; }
    }
}
