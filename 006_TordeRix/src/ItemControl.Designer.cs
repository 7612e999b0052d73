namespace TordeRix
{
    /// <summary>
    /// 窗口控件
    /// </summary>
    public partial class ItemControl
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
            this.SuspendLayout();
            // 
            // ItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ItemControl";
            this.Size = new System.Drawing.Size(500, 48);
            this.SizeChanged += new System.EventHandler(this.ItemControl_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ItemControl_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ItemControl_MouseClick);
            this.MouseEnter += new System.EventHandler(this.ItemControl_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.ItemControl_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ItemControl_MouseMove);
            this.ResumeLayout(false);

        }
    }
}
