namespace WorldBuilder
{
    partial class MapDisplayControls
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_chkResources = new System.Windows.Forms.CheckBox();
            this.m_chkFeatures = new System.Windows.Forms.CheckBox();
            this.m_chkMountains = new System.Windows.Forms.CheckBox();
            this.m_chkRivers = new System.Windows.Forms.CheckBox();
            this.m_chkWorldWrap = new System.Windows.Forms.CheckBox();
            this.m_chkGrid = new System.Windows.Forms.CheckBox();
            this.m_chkUnits = new System.Windows.Forms.CheckBox();
            this.m_chkLargeIcons = new System.Windows.Forms.CheckBox();
            this.m_chkCities = new System.Windows.Forms.CheckBox();
            this.m_chkCultureBorders = new System.Windows.Forms.CheckBox();
            this.m_chkImprovements = new System.Windows.Forms.CheckBox();
            this.m_chkRoutes = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_chkResources
            // 
            this.m_chkResources.AutoSize = true;
            this.m_chkResources.Location = new System.Drawing.Point(18, 170);
            this.m_chkResources.Name = "m_chkResources";
            this.m_chkResources.Size = new System.Drawing.Size(107, 17);
            this.m_chkResources.TabIndex = 5;
            this.m_chkResources.Text = "Show Resources";
            this.m_chkResources.UseVisualStyleBackColor = true;
            this.m_chkResources.CheckStateChanged += new System.EventHandler(this.OnCheckStateChanged);
            // 
            // m_chkFeatures
            // 
            this.m_chkFeatures.AutoSize = true;
            this.m_chkFeatures.Location = new System.Drawing.Point(18, 147);
            this.m_chkFeatures.Name = "m_chkFeatures";
            this.m_chkFeatures.Size = new System.Drawing.Size(97, 17);
            this.m_chkFeatures.TabIndex = 4;
            this.m_chkFeatures.Text = "Show Features";
            this.m_chkFeatures.UseVisualStyleBackColor = true;
            this.m_chkFeatures.CheckStateChanged += new System.EventHandler(this.OnCheckStateChanged);
            // 
            // m_chkMountains
            // 
            this.m_chkMountains.AutoSize = true;
            this.m_chkMountains.Location = new System.Drawing.Point(18, 124);
            this.m_chkMountains.Name = "m_chkMountains";
            this.m_chkMountains.Size = new System.Drawing.Size(105, 17);
            this.m_chkMountains.TabIndex = 3;
            this.m_chkMountains.Text = "Show Mountains";
            this.m_chkMountains.UseVisualStyleBackColor = true;
            this.m_chkMountains.CheckStateChanged += new System.EventHandler(this.OnCheckStateChanged);
            // 
            // m_chkRivers
            // 
            this.m_chkRivers.AutoSize = true;
            this.m_chkRivers.Location = new System.Drawing.Point(18, 101);
            this.m_chkRivers.Name = "m_chkRivers";
            this.m_chkRivers.Size = new System.Drawing.Size(86, 17);
            this.m_chkRivers.TabIndex = 2;
            this.m_chkRivers.Text = "Show Rivers";
            this.m_chkRivers.UseVisualStyleBackColor = true;
            this.m_chkRivers.CheckStateChanged += new System.EventHandler(this.OnCheckStateChanged);
            // 
            // m_chkWorldWrap
            // 
            this.m_chkWorldWrap.AutoSize = true;
            this.m_chkWorldWrap.Location = new System.Drawing.Point(18, 37);
            this.m_chkWorldWrap.Name = "m_chkWorldWrap";
            this.m_chkWorldWrap.Size = new System.Drawing.Size(113, 17);
            this.m_chkWorldWrap.TabIndex = 1;
            this.m_chkWorldWrap.Text = "Show World Wrap";
            this.m_chkWorldWrap.UseVisualStyleBackColor = true;
            this.m_chkWorldWrap.CheckedChanged += new System.EventHandler(this.m_chkWorldWrap_CheckedChanged);
            // 
            // m_chkGrid
            // 
            this.m_chkGrid.AutoSize = true;
            this.m_chkGrid.Location = new System.Drawing.Point(18, 14);
            this.m_chkGrid.Name = "m_chkGrid";
            this.m_chkGrid.Size = new System.Drawing.Size(75, 17);
            this.m_chkGrid.TabIndex = 0;
            this.m_chkGrid.Text = "Show Grid";
            this.m_chkGrid.UseVisualStyleBackColor = true;
            this.m_chkGrid.CheckedChanged += new System.EventHandler(this.OnCheckStateChanged);
            // 
            // m_chkUnits
            // 
            this.m_chkUnits.AutoSize = true;
            this.m_chkUnits.Location = new System.Drawing.Point(18, 193);
            this.m_chkUnits.Name = "m_chkUnits";
            this.m_chkUnits.Size = new System.Drawing.Size(80, 17);
            this.m_chkUnits.TabIndex = 6;
            this.m_chkUnits.Text = "Show Units";
            this.m_chkUnits.UseVisualStyleBackColor = true;
            this.m_chkUnits.CheckedChanged += new System.EventHandler(this.OnCheckStateChanged);
            // 
            // m_chkLargeIcons
            // 
            this.m_chkLargeIcons.AutoSize = true;
            this.m_chkLargeIcons.Location = new System.Drawing.Point(18, 60);
            this.m_chkLargeIcons.Name = "m_chkLargeIcons";
            this.m_chkLargeIcons.Size = new System.Drawing.Size(104, 17);
            this.m_chkLargeIcons.TabIndex = 7;
            this.m_chkLargeIcons.Text = "Use Large Icons";
            this.m_chkLargeIcons.UseVisualStyleBackColor = true;
            this.m_chkLargeIcons.CheckedChanged += new System.EventHandler(this.m_chkLargeIcons_CheckedChanged);
            // 
            // m_chkCities
            // 
            this.m_chkCities.AutoSize = true;
            this.m_chkCities.Location = new System.Drawing.Point(18, 216);
            this.m_chkCities.Name = "m_chkCities";
            this.m_chkCities.Size = new System.Drawing.Size(81, 17);
            this.m_chkCities.TabIndex = 8;
            this.m_chkCities.Text = "Show Cities";
            this.m_chkCities.UseVisualStyleBackColor = true;
            this.m_chkCities.CheckedChanged += new System.EventHandler(this.OnCheckStateChanged);
            // 
            // m_chkCultureBorders
            // 
            this.m_chkCultureBorders.AutoSize = true;
            this.m_chkCultureBorders.Location = new System.Drawing.Point(17, 239);
            this.m_chkCultureBorders.Name = "m_chkCultureBorders";
            this.m_chkCultureBorders.Size = new System.Drawing.Size(128, 17);
            this.m_chkCultureBorders.TabIndex = 9;
            this.m_chkCultureBorders.Text = "Show Culture Borders";
            this.m_chkCultureBorders.UseVisualStyleBackColor = true;
            this.m_chkCultureBorders.CheckedChanged += new System.EventHandler(this.OnCheckStateChanged);
            // 
            // m_chkImprovements
            // 
            this.m_chkImprovements.AutoSize = true;
            this.m_chkImprovements.Location = new System.Drawing.Point(17, 262);
            this.m_chkImprovements.Name = "m_chkImprovements";
            this.m_chkImprovements.Size = new System.Drawing.Size(122, 17);
            this.m_chkImprovements.TabIndex = 10;
            this.m_chkImprovements.Text = "Show Improvements";
            this.m_chkImprovements.UseVisualStyleBackColor = true;
            this.m_chkImprovements.CheckedChanged += new System.EventHandler(this.OnCheckStateChanged);
            // 
            // m_chkRoutes
            // 
            this.m_chkRoutes.AutoSize = true;
            this.m_chkRoutes.Location = new System.Drawing.Point(17, 285);
            this.m_chkRoutes.Name = "m_chkRoutes";
            this.m_chkRoutes.Size = new System.Drawing.Size(90, 17);
            this.m_chkRoutes.TabIndex = 11;
            this.m_chkRoutes.Text = "Show Routes";
            this.m_chkRoutes.UseVisualStyleBackColor = true;
            this.m_chkRoutes.CheckedChanged += new System.EventHandler(this.OnCheckStateChanged);
            // 
            // MapDisplayControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_chkRoutes);
            this.Controls.Add(this.m_chkImprovements);
            this.Controls.Add(this.m_chkCultureBorders);
            this.Controls.Add(this.m_chkCities);
            this.Controls.Add(this.m_chkLargeIcons);
            this.Controls.Add(this.m_chkUnits);
            this.Controls.Add(this.m_chkGrid);
            this.Controls.Add(this.m_chkWorldWrap);
            this.Controls.Add(this.m_chkRivers);
            this.Controls.Add(this.m_chkMountains);
            this.Controls.Add(this.m_chkFeatures);
            this.Controls.Add(this.m_chkResources);
            this.Enabled = false;
            this.Name = "MapDisplayControls";
            this.Size = new System.Drawing.Size(211, 328);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox m_chkResources;
        private System.Windows.Forms.CheckBox m_chkFeatures;
        private System.Windows.Forms.CheckBox m_chkMountains;
        private System.Windows.Forms.CheckBox m_chkRivers;
        private System.Windows.Forms.CheckBox m_chkWorldWrap;
        private System.Windows.Forms.CheckBox m_chkGrid;
        private System.Windows.Forms.CheckBox m_chkUnits;
        private System.Windows.Forms.CheckBox m_chkLargeIcons;
        private System.Windows.Forms.CheckBox m_chkCities;
        private System.Windows.Forms.CheckBox m_chkCultureBorders;
        private System.Windows.Forms.CheckBox m_chkImprovements;
        private System.Windows.Forms.CheckBox m_chkRoutes;
    }
}
