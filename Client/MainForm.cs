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
        public CTitle Title { get; } = new CTitle { Dock = DockStyle.Top };
        public CBottom Bottom { get; } = new CBottom { Dock = DockStyle.Bottom };

        public MainForm()
        {
            Text = YTextMap.Get(YStrings.Global.Caption);
            ClientSize = new Size(480, 720);
            Title.Xbuilder.SetTitle(YStrings.Global.Caption).Build();
            Bottom.OnItemClick += id =>
            {
                Bottom.SetFocused(id);
                Bottom.Invalidate();
            };
            Bottom.SetFocused(Bottom.BoxItemId);
            Controls.Add(Title);
            Controls.Add(Bottom);
        }
    }
}
