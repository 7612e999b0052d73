using System.Drawing;
using System.Windows.Forms;
using LordaNix.PC_CCDP.CCDPCommon;
using ValtaNo;
using ValtaNo.ex;

namespace Client
{
    /// <summary>
    /// The frame the controls were made for: the title bar on top, the tab bar at the bottom.
    /// </summary>
    public class MainForm : Form
    {
        public CTitle TitleBar { get; } = new CTitle { Dock = DockStyle.Top };
        public CBottom TabBar { get; } = new CBottom { Dock = DockStyle.Bottom };

        public MainForm()
        {
            Text = YTextMap.Get(YStrings.Global.Caption);
            ClientSize = new Size(480, 720);
            TitleBar.Xbuilder.SetTitle(YStrings.Global.Caption).Build();
            TabBar.OnItemClick += id =>
            {
                TabBar.SetFocused(id);
                TabBar.Invalidate();
            };
            TabBar.SetFocused(TabBar.BoxItemId);
            Controls.Add(TitleBar);
            Controls.Add(TabBar);
        }
    }
}
