namespace Telterex.Nexus
{
    partial class NexusView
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
            this.components = new System.ComponentModel.Container();
            this.m_ResizeNotificationTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // m_ResizeNotificationTimer
            // 
            this.m_ResizeNotificationTimer.Tick += new System.EventHandler(this.m_ResizeNotificationTimer_Tick);
            // 
            // NexusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.MinimumSize = new System.Drawing.Size(32, 32);
            this.Name = "NexusView";
            this.Size = new System.Drawing.Size(334, 270);
            this.Resize += new System.EventHandler(this.NexusView_Resize);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer m_ResizeNotificationTimer;
    }
}
