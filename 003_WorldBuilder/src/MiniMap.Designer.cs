namespace WorldBuilder
{
    partial class MiniMap
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_MiniMapView = new WorldBuilderEngine.MapView();
            this.SuspendLayout();
            // 
            // m_MiniMapView
            // 
            this.m_MiniMapView.AllowClickCameraControls = true;
            this.m_MiniMapView.BackColor = System.Drawing.Color.Black;
            this.m_MiniMapView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MiniMapView.FixedDisplay = true;
            this.m_MiniMapView.LargeIcons = true;
            this.m_MiniMapView.Location = new System.Drawing.Point(0, 0);
            this.m_MiniMapView.Map = null;
            this.m_MiniMapView.MinimumSize = new System.Drawing.Size(32, 32);
            this.m_MiniMapView.Name = "m_MapView";
            this.m_MiniMapView.RenderContinentType = false;
            this.m_MiniMapView.SelectedUnit = null;
            this.m_MiniMapView.SelectionStyle = null;
            this.m_MiniMapView.Size = new System.Drawing.Size(515, 429);
            this.m_MiniMapView.TabIndex = 2;
            this.m_MiniMapView.WorldView = true;
            this.m_MiniMapView.WorldWrap = false;
            this.m_MiniMapView.Zoom = 1F;
            this.m_MiniMapView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MiniMapView_MouseDown);
            this.m_MiniMapView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MiniMapView_MouseUp);
            // 
            // MiniMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_MiniMapView);
            this.Name = "MiniMap";
            this.Size = new System.Drawing.Size(515, 429);
            this.ResumeLayout(false);
        }

        #endregion

        private WorldBuilderEngine.MapView m_MiniMapView;
    }
}
