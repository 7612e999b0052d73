/*
 * Shows a list row with one label on the left and two stacked labels on the right, plus a hidden
 * progress bar above a bottom rule. The three labels share the hover and base colors, and a click
 * on any of them raises OnItemClick with this control. StartTimeConsumingOperation drives the bar
 * from a thread-pool timer: each tick is posted to the UI thread through HandleMessage and counted
 * into the bar by InnerInvokeMessage. The run ends once the tick count reaches its limit, or when
 * StopTimeConsumingOperation is called.
 */
using static LordaNix.PC_CCDP.CCDPCommon.Common;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ValtaNo
{
    public partial class CText2Text : UserControl
    {
        /// <summary>
        /// Matches InnerInvokeMessage so it can be handed to BeginInvoke together with its
        /// arguments.
        /// </summary>
        protected  delegate void DeleHandleMessage(int what, params object[] param);
        public event DelegateOnItemClick OnItemClick;
        public CText2Text()
        {
            InitializeComponent();
            ItemHoverColor = YColor.ItemColor.HoverColor;
            ItemBackgroundColor = YColor.ItemColor.BackgroundColor;
            ItemCursor = Cursors.Hand;
            ShowBottomLine = true;
            LeftWidthPercent = 0.5f;
            SetItemBackgoundColor(ItemBackgroundColor);
        }

        public  Color ItemHoverColor { get; set; }
        public  Color ItemBackgroundColor { get; set; }
        public  Cursor ItemCursor
        {
            get
            {
                return leftText.Cursor;
            }
            set
            {
                leftText.Cursor = value;
                topText.Cursor = value;
                bottomText.Cursor = value;
            }
        }

        /// <summary>
        /// Callable from any thread: it queues InnerInvokeMessage on the UI thread and returns
        /// without waiting for it.
        /// </summary>
        protected void HandleMessage(int what, params object[] param)
        {
            try
            {
                // Without a window handle BeginInvoke can't post, so ticks that arrive before the
                // control is shown or after it is disposed are dropped; any exception from the
                // post is discarded as well.
                if (!IsHandleCreated || IsDisposed)
                {
                    return;
                }
                DeleHandleMessage dele = new DeleHandleMessage(InnerInvokeMessage);
                BeginInvoke(dele, what, param);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Message code checked in InnerInvokeMessage; any other value of what is ignored there.
        /// </summary>
        protected  int WhatTimer = 1;
        private System.Threading.Timer mTimer = null;
        /// <summary>
        /// Ticks per round and number of rounds, set by StartTimeConsumingOperation and read on
        /// each tick.
        /// </summary>
        private int mMax = 0;
        private int mRetry = 0;
        /// <summary>
        /// Runs on the UI thread. param[0] is the tick count, starting at 1. The bar shows the
        /// count, and the timer stops once value / mMax, in integer division, reaches mRetry.
        /// </summary>
        private void InnerInvokeMessage(int what, params object[] param)
        {
            if(what == WhatTimer)
            {
                int value = (int)param[0];

                ShowProgress(value);
                // With the defaults mMax is 50 and mRetry is 1, so ticks 1 to 49 only advance the
                // bar, and tick 50 gives 50 / 50 = 1 and stops.
                if (value / mMax >= mRetry) { StopTimeConsumingOperation(); }
            }
        }
        public void ShowProgress(int value)
        {
            // -1 is the hide signal sent by StopTimeConsumingOperation; the bar keeps its last
            // value while hidden.
            if (value==-1)
            {
                progressBar.Visible = false;
                return;
            }
            progressBar.Visible = true;
            // Clamped to the current range: with Maximum 50, a value of 60 shows as 50.
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value));
        }
        public void StartTimeConsumingOperation(int interval=100,int max=5000,int retry=1)
        {
            // A second start disposes the first timer instead of leaving it running.
            StopTimeConsumingOperation();
            // Ticks per round: the defaults give ceil(5000 / 100) = 50, and max 250 with interval
            // 100 gives ceil(2.5) = 3.
            int count =(int) Math.Ceiling( (double)max / interval);
            progressBar.Maximum = count * retry;
            progressBar.Minimum = 0;
            mMax = count;
            mRetry = retry;
            // Captured by the callback and incremented there, so each start counts from 1 again.
            int ticks = 0;
            TimerCallback cb = new TimerCallback((object state) => 
            {
                HandleMessage(WhatTimer, ++ticks);
            });
            // First tick after 1 ms, then every interval milliseconds, with the period never below
            // 1.
            mTimer = new System.Threading.Timer(cb, null, 1, Math.Max(1, interval));
        }
        public void StopTimeConsumingOperation()
        {
            ShowProgress(-1);
            if (mTimer!=null)
            {
                mTimer.Dispose();
                mTimer = null;
            }
        }

       /// <summary>
       /// Same pixel-width rule as CLabelTextText: set from the current Width and not recomputed on
       /// resize.
       /// </summary>
       public  float LeftWidthPercent{
            get
            {
                return  panelLeft.Width *1.0f / Width;
           }
            set
            {
                 panelLeft.Width = (int) Math.Ceiling  ( Width * value );
            }
        }

        public bool ShowBottomLine
        {
            get {return bottomLine.Visible; }
            set { bottomLine.Visible = value; }
        }
        public int BottomLineWidth
        {
            get { return bottomLine.Height; }
            set { bottomLine.Height = value; }
        }
        public Color BottomLineColor
        {
            get { return bottomLine.BackColor; }
            set { bottomLine.BackColor = value; }
        }

        public string LeftText
        {
            get { return leftText.Text; }
            set { leftText.Text = value; }
        }
        public Font LeftTextFont
        {
            get { return leftText.Font; }
            set { leftText.Font = value; }
        }
        public Color LeftTextColor
        {
            get { return  leftText.ForeColor; }
            set { leftText.ForeColor = value; }
        }

        public string TopText
        {
            get { return topText.Text; }
            set { topText.Text = value; }
        }
        public Font TopTextFont
        {
            get { return topText.Font; }
            set { topText.Font = value; }
        }
        public Color TopTextColor
        {
            get { return topText.ForeColor; }
            set { topText.ForeColor = value; }
        }

        public string BottomText
        {
            get { return bottomText.Text; }
            set { bottomText.Text = value; }
        }
         public Font BottomTextFont
        {
            get { return bottomText.Font; }
            set { bottomText.Font = value; }
        }
        public Color BottomTextColor
        {
            get { return bottomText.ForeColor; }
            set { bottomText.ForeColor = value; }
        }
        /// <summary>
        /// Hiding the bottom label lets the top label, docked to fill, take the whole height of the
        /// right side.
        /// </summary>
        public bool ShowBottomText
        {
            get { return bottomText.Visible; }
            set { bottomText.Visible = value; }
        }

        public object ExtraData { get; set; }
        /// <summary>
        /// Reapplies ItemBackgroundColor to the three labels, which setting that property alone
        /// doesn't do.
        /// </summary>
        public void RefreshItemColor()
        {
            SetItemBackgoundColor(ItemBackgroundColor);
        }
        private  void OnMouseEnter(object sender, EventArgs e)
        {
            SetItemBackgoundColor(ItemHoverColor);
            // Focus moves to the parent on every entry here; there is no flag to turn it off.
            Parent.Focus();
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            SetItemBackgoundColor(ItemBackgroundColor);
        }
        private void SetItemBackgoundColor(Color clr)
        {
            leftText.BackColor = clr;
            topText.BackColor = clr;
            bottomText.BackColor = clr;
        }

        public delegate void DelegateOnItemClick(object item) ;
        private void leftText_Click(object sender, EventArgs e)
        {
            if (OnItemClick != null)
            {
                OnItemClick(this);
            }
        }

        private void topText_Click(object sender, EventArgs e)
        {
            if (OnItemClick != null)
            {
                OnItemClick(this);
            }
        }

        private void bottomText_Click(object sender, EventArgs e)
        {
            if (OnItemClick != null)
            {
                OnItemClick(this);
            }
        }
    }
}
