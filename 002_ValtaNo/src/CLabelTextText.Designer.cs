namespace ValtaNo
{
    partial class CLabelTextText
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelContainer = new System.Windows.Forms.Panel();
            this.labelRightText = new System.Windows.Forms.Label();
            this.labelLeftText = new System.Windows.Forms.Label();
            this.labelBottom = new System.Windows.Forms.Label();
            this.labelTop = new System.Windows.Forms.Label();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContainer
            // 
            this.panelContainer.Controls.Add(this.labelRightText);
            this.panelContainer.Controls.Add(this.labelLeftText);
            this.panelContainer.Controls.Add(this.labelBottom);
            this.panelContainer.Controls.Add(this.labelTop);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Font = new System.Drawing.Font("Consolas", 9F);
            this.panelContainer.Location = new System.Drawing.Point(0, 0);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(480, 64);
            this.panelContainer.TabIndex = 0;
            // 
            // labelRightText
            // 
            this.labelRightText.BackColor = System.Drawing.Color.White;
            this.labelRightText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRightText.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelRightText.Location = new System.Drawing.Point(255, 1);
            this.labelRightText.Name = "labelRightText";
            this.labelRightText.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.labelRightText.Size = new System.Drawing.Size(225, 62);
            this.labelRightText.TabIndex = 6;
            this.labelRightText.Text = "Right Text";
            this.labelRightText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelRightText.Click += new System.EventHandler(this.labelRightText_Click);
            this.labelRightText.Paint += new System.Windows.Forms.PaintEventHandler(this.labelRightText_Paint);
            this.labelRightText.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.labelRightText.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // labelLeftText
            // 
            this.labelLeftText.BackColor = System.Drawing.Color.White;
            this.labelLeftText.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLeftText.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelLeftText.Location = new System.Drawing.Point(0, 1);
            this.labelLeftText.Name = "labelLeftText";
            this.labelLeftText.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.labelLeftText.Size = new System.Drawing.Size(255, 62);
            this.labelLeftText.TabIndex = 2;
            this.labelLeftText.Text = "Left Text";
            this.labelLeftText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLeftText.Click += new System.EventHandler(this.labelLeftText_Click);
            this.labelLeftText.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.labelLeftText.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // labelBottom
            // 
            this.labelBottom.BackColor = System.Drawing.Color.Silver;
            this.labelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelBottom.Location = new System.Drawing.Point(0, 63);
            this.labelBottom.Name = "labelBottom";
            this.labelBottom.Size = new System.Drawing.Size(480, 1);
            this.labelBottom.TabIndex = 1;
            this.labelBottom.Text = "line";
            // 
            // labelTop
            // 
            this.labelTop.BackColor = System.Drawing.Color.Silver;
            this.labelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTop.Location = new System.Drawing.Point(0, 0);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(480, 1);
            this.labelTop.TabIndex = 0;
            this.labelTop.Text = "line";
            // 
            // CLabelTextText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContainer);
            this.Name = "CLabelTextText";
            this.Size = new System.Drawing.Size(480, 64);
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelContainer;
        private System.Windows.Forms.Label labelTop;
        public System.Windows.Forms.Label labelLeftText;
        private System.Windows.Forms.Label labelBottom;
        public System.Windows.Forms.Label labelRightText;
    }
}
