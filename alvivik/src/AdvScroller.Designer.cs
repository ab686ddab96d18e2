namespace alvivik
{
    partial class AdvScroller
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
            this.Name = "AdvScroller";
            this.Resize += new System.EventHandler(this.AdvScroller_Resize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AdvScroller_Paint);
            this.ResumeLayout(false);
        }
    }
}
