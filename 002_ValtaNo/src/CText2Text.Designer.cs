namespace ValtaNo
{
    partial class CText2Text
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
            this.bottomLine = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.topText = new System.Windows.Forms.Label();
            this.bottomText = new System.Windows.Forms.Label();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.leftText = new System.Windows.Forms.Label();
            this.panelContainer.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomLine
            // 
            this.bottomLine.BackColor = System.Drawing.Color.Silver;
            this.bottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomLine.Location = new System.Drawing.Point(0, 63);
            this.bottomLine.Name = "bottomLine";
            this.bottomLine.Size = new System.Drawing.Size(557, 1);
            this.bottomLine.TabIndex = 0;
            this.bottomLine.Text = "label1";
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar.Location = new System.Drawing.Point(0, 60);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(557, 3);
            this.progressBar.TabIndex = 1;
            this.progressBar.Value = 30;
            this.progressBar.Visible = false;
            // 
            // panelContainer
            // 
            this.panelContainer.Controls.Add(this.panelRight);
            this.panelContainer.Controls.Add(this.panelLeft);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Font = new System.Drawing.Font("Consolas", 9F);
            this.panelContainer.Location = new System.Drawing.Point(0, 0);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(557, 60);
            this.panelContainer.TabIndex = 2;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.topText);
            this.panelRight.Controls.Add(this.bottomText);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(258, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(299, 60);
            this.panelRight.TabIndex = 11;
            // 
            // topText
            // 
            this.topText.BackColor = System.Drawing.Color.White;
            this.topText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topText.Font = new System.Drawing.Font("Consolas", 10F);
            this.topText.ForeColor = System.Drawing.Color.Silver;
            this.topText.Location = new System.Drawing.Point(0, 0);
            this.topText.Name = "topText";
            this.topText.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.topText.Size = new System.Drawing.Size(299, 31);
            this.topText.TabIndex = 14;
            this.topText.Text = "Top Text";
            this.topText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.topText.Click += new System.EventHandler(this.topText_Click);
            this.topText.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.topText.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // bottomText
            // 
            this.bottomText.BackColor = System.Drawing.Color.White;
            this.bottomText.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomText.Font = new System.Drawing.Font("Consolas", 10F);
            this.bottomText.ForeColor = System.Drawing.Color.Silver;
            this.bottomText.Location = new System.Drawing.Point(0, 31);
            this.bottomText.Name = "bottomText";
            this.bottomText.Padding = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.bottomText.Size = new System.Drawing.Size(299, 29);
            this.bottomText.TabIndex = 13;
            this.bottomText.Text = "Bottom Text";
            this.bottomText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bottomText.Click += new System.EventHandler(this.bottomText_Click);
            this.bottomText.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.bottomText.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.leftText);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(258, 60);
            this.panelLeft.TabIndex = 10;
            // 
            // leftText
            // 
            this.leftText.BackColor = System.Drawing.Color.White;
            this.leftText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftText.Font = new System.Drawing.Font("Consolas", 12F);
            this.leftText.Location = new System.Drawing.Point(0, 0);
            this.leftText.Name = "leftText";
            this.leftText.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.leftText.Size = new System.Drawing.Size(258, 60);
            this.leftText.TabIndex = 10;
            this.leftText.Text = "Left Text";
            this.leftText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.leftText.Click += new System.EventHandler(this.leftText_Click);
            this.leftText.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.leftText.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // CText2Text
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.bottomLine);
            this.Name = "CText2Text";
            this.Size = new System.Drawing.Size(557, 64);
            this.panelContainer.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label bottomLine;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Panel panelContainer;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Label topText;
        private System.Windows.Forms.Label bottomText;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Label leftText;
    }
}
