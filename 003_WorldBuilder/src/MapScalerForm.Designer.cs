namespace WorldBuilder
{
    partial class MapScalerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public MapScalerUI MapScalerUI;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MapScalerUI = new WorldBuilder.MapScalerUI();
            this.SuspendLayout();
            // 
            // MapScalerUI
            // 
            this.MapScalerUI.Destination = null;
            this.MapScalerUI.DestinationHeight = ((uint)(20u));
            this.MapScalerUI.DestinationWidth = ((uint)(20u));
            this.MapScalerUI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MapScalerUI.Location = new System.Drawing.Point(0, 0);
            this.MapScalerUI.Name = "MapScalerUI";
            this.MapScalerUI.Size = new System.Drawing.Size(848, 495);
            this.MapScalerUI.Source = null;
            this.MapScalerUI.TabIndex = 0;
            this.MapScalerUI.MapAccepted += new System.EventHandler(this.MapScalerUI_MapAccepted);
            // 
            // MapScalerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(848, 495);
            this.Controls.Add(this.MapScalerUI);
            this.MinimizeBox = false;
            this.Name = "MapScalerForm";
            this.ShowIcon = false;
            this.Text = "Scale Map";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
