/*
 * Shows a list row with a left label of set pixel width and a right label filling the rest,
 * between optional thin top and bottom rules. Most properties read and write straight through to
 * those labels, so apart from two colors and two flags the child labels hold all the state.
 * Pointer entry on either label switches both labels to the hover color, and leaving restores the
 * base color. Clicks are raised through OnItemClick with a flag telling which side was hit.
 */
using static LordaNix.PC_CCDP.CCDPCommon.Common;
using System.Drawing;
using System.Windows.Forms;

namespace ValtaNo
{
    public partial class CLabelTextText : UserControl
    {
        public CLabelTextText()
        {
            // InitializeComponent must run first, since every property set below writes to the
            // child labels it creates.
            InitializeComponent();
            ItemHoverColor = YColor.ItemColor.HoverColor;
            ItemBackgroundColor = YColor.ItemColor.BackgroundColor;
            ItemCursor = Cursors.Hand;
            ShowTopLine = false; ShowBottomLine = true;
            LeftTextPadding = 24;RightTextPadding = 24;
            // Uses the width the control has at this moment, 480 from the designer, so the left
            // label becomes ceil(480 * 0.5) = 240 pixels.
            LeftWidthPercent = 0.5f;
            ShowSperateLine = false;
            SetFocus = true;
            // Replaces the designer's white label background with ItemBackgroundColor.
            SetItemBackgoundColor(ItemBackgroundColor);
        }

        public Color ItemHoverColor { get; set; }
        public Color ItemBackgroundColor { get; set; }
        /// <summary>
        /// Reads only the left label's cursor; the setter keeps both labels in step.
        /// </summary>
        public Cursor ItemCursor
        {
            get
            {
                return labelLeftText.Cursor;
            }
            set
            {
                labelLeftText.Cursor = value;
                labelRightText.Cursor = value;
            }
        }
        /// <summary>
        /// Stored as a pixel width, not a ratio: setting 0.25 on a 400-pixel control gives 100
        /// pixels, and a later resize leaves that width as it is, so the getter then returns a
        /// different fraction.
        /// </summary>
        public float LeftWidthPercent
        {
            get
            {
                return labelLeftText.Width * 1.0f / Width;
            }
            set
            {
                labelLeftText.Width = (int)System.Math.Ceiling( Width *value);
            }
        }


        public bool ShowTopLine
        {
            get { return labelTop.Visible; }
            set { labelTop.Visible = value; }
        }
        /// <summary>
        /// The rule is a label whose height is its thickness; the designer starts it at 1 pixel.
        /// </summary>
        public int TopLineWidth
        {
            get { return labelTop.Height ;  }
            set { labelTop.Height = value; }
        }
        public Color TopLineColor
        {
            get { return labelTop.BackColor; }
            set { labelTop.BackColor = value; }
        }

        public bool ShowBottomLine
        {
            get { return labelBottom.Visible; }
            set { labelBottom.Visible = value; }
        }
        public int BottomLineWidth
        {
            get { return  labelBottom.Height; }
            set { labelBottom.Height = value; }
        }
        public Color BottomLineColor
        {
            get { return labelBottom.BackColor; }
            set { labelBottom.BackColor = value; }
        }

        public string LeftText
        {
            get { return labelLeftText.Text; }
            set { labelLeftText.Text = value; }
        }
        public Font LeftTextFont
        {
            get { return labelLeftText.Font; }
            set { labelLeftText.Font = value; }
        }
        public Color LeftTextColor
        {
            get { return labelLeftText.ForeColor; }
            set { labelLeftText.ForeColor = value; }
        }
        /// <summary>
        /// Replaces the whole Padding, so any top, right or bottom padding on the left label is
        /// reset to 0; RightTextPadding does the same with only the right side kept.
        /// </summary>
        public int LeftTextPadding{
            get { return labelLeftText.Padding.Left; }
            set { labelLeftText.Padding = new Padding(value,0,0, 0); }
        }

        public string RightText
        {
            get { return labelRightText.Text;  }
            set { labelRightText.Text = value; }
        }
        public ContentAlignment RightTextAligh
        {
            get { return labelRightText.TextAlign; }
            set { labelRightText.TextAlign= value; }
        }
        public Font RightTextFont
        {
            get { return labelRightText.Font; }
            set { labelRightText.Font = value; }
        }
        public Color RightTextColor
        {
            get { return labelRightText.ForeColor; }
            set { labelRightText.ForeColor = value; }
        }
        public int RightTextPadding
        {
            get { return labelRightText.Padding.Right; }
            set { labelRightText.Padding = new Padding(0, 0, value, 0); }
        }
        /// <summary>
        /// Read only in labelRightText_Paint; changing it doesn't invalidate the label, so the line
        /// shows or goes at its next repaint.
        /// </summary>
        public bool ShowSperateLine { get; set; }

        public object ExtraData { get; set; }
        /// <summary>
        /// Needed after changing ItemBackgroundColor, since that property only stores the color and
        /// doesn't touch the labels.
        /// </summary>
        public  void RefreshItemColor()
        {
            SetItemBackgoundColor(ItemBackgroundColor);
        }
        /// <summary>
        /// left is true for a click on the left label and false for the right one; item is this
        /// control.
        /// </summary>
        public delegate void DelegateOnItemClick(object item,bool left);
        public event DelegateOnItemClick OnItemClick;
        private void labelLeftText_Click(object sender, System.EventArgs e)
        {
            if (OnItemClick != null)
            {
                OnItemClick(this,true);
            }
        }
        private void labelRightText_Click(object sender, System.EventArgs e)
        {
            if (OnItemClick!=null)
            {
                OnItemClick(this,false);
            }            
        }
        private void OnMouseEnter(object sender, System.EventArgs e)
        {
            SetItemBackgoundColor(ItemHoverColor);
            // When SetFocus is true, focus moves to the control's parent as the pointer enters.
            if (SetFocus)
            {
                Parent.Focus();
            }
        }
        private void OnMouseLeave(object sender, System.EventArgs e)
        {
            SetItemBackgoundColor(ItemBackgroundColor);
        }
        private void SetItemBackgoundColor(Color clr)
        {
            labelLeftText.BackColor = clr;
            labelRightText.BackColor = clr;
        }

        /// <summary>
        /// Draws a vertical silver line along the right label's left edge, inset 10 pixels top and
        /// bottom: at the designer height of 62 it runs from y = 10 to y = 52.
        /// </summary>
        private void labelRightText_Paint(object sender, PaintEventArgs e)
        {
            if (ShowSperateLine)
            {
                var rect = labelRightText.ClientRectangle;
                Point pt1 = new Point(rect.Left, rect.Top + 10);
                Point pt2 = new Point(rect.Left, rect.Bottom - 10);
                e.Graphics.DrawLine(Pens.Silver,pt1,pt2);
            }
        }

        public  bool SetFocus { get; set; }
    }
}
