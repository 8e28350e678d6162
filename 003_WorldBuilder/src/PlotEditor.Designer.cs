namespace WorldBuilder
{
    partial class PlotEditor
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
            this.m_cmbTerrainType = new System.Windows.Forms.ComboBox();
            this.m_cmbFeatureType = new System.Windows.Forms.ComboBox();
            this.m_cmbResourceType = new System.Windows.Forms.ComboBox();
            this.m_txtResourceAmount = new System.Windows.Forms.TextBox();
            this.m_lblResourceAmount = new System.Windows.Forms.Label();
            this.m_lblPlot = new System.Windows.Forms.Label();
            this.m_cmbTerrainHeight = new System.Windows.Forms.ComboBox();
            this.m_cmbImprovementType = new System.Windows.Forms.ComboBox();
            this.m_lblStartPosition = new System.Windows.Forms.Label();
            this.m_cmbStartPosition = new System.Windows.Forms.ComboBox();
            this.m_cmbRouteType = new System.Windows.Forms.ComboBox();
            this.m_lblRoute = new System.Windows.Forms.Label();
            this.m_cmbRouteOwner = new System.Windows.Forms.ComboBox();
            this.m_btnClearPlot = new System.Windows.Forms.Button();
            this.m_btnRemoveFeature = new System.Windows.Forms.Button();
            this.m_btnRemoveResource = new System.Windows.Forms.Button();
            this.m_btnRemoveImprovement = new System.Windows.Forms.Button();
            this.m_btnRemoveMountain = new System.Windows.Forms.Button();
            this.m_btnRemoveRoute = new System.Windows.Forms.Button();
            this.m_btnRemoveStartPosition = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_cmbTerrainType
            // 
            this.m_cmbTerrainType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTerrainType.Enabled = false;
            this.m_cmbTerrainType.FormattingEnabled = true;
            this.m_cmbTerrainType.Location = new System.Drawing.Point(6, 25);
            this.m_cmbTerrainType.Name = "m_cmbTerrainType";
            this.m_cmbTerrainType.Size = new System.Drawing.Size(164, 21);
            this.m_cmbTerrainType.TabIndex = 0;
            this.m_cmbTerrainType.SelectedIndexChanged += new System.EventHandler(this.m_cmbTerrainType_SelectedIndexChanged);
            // 
            // m_cmbFeatureType
            // 
            this.m_cmbFeatureType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbFeatureType.Enabled = false;
            this.m_cmbFeatureType.FormattingEnabled = true;
            this.m_cmbFeatureType.Location = new System.Drawing.Point(6, 79);
            this.m_cmbFeatureType.Name = "m_cmbFeatureType";
            this.m_cmbFeatureType.Size = new System.Drawing.Size(164, 21);
            this.m_cmbFeatureType.TabIndex = 3;
            this.m_cmbFeatureType.SelectedIndexChanged += new System.EventHandler(this.m_cmbFeatureType_SelectedIndexChanged);
            // 
            // m_cmbResourceType
            // 
            this.m_cmbResourceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbResourceType.Enabled = false;
            this.m_cmbResourceType.FormattingEnabled = true;
            this.m_cmbResourceType.Location = new System.Drawing.Point(6, 106);
            this.m_cmbResourceType.Name = "m_cmbResourceType";
            this.m_cmbResourceType.Size = new System.Drawing.Size(164, 21);
            this.m_cmbResourceType.TabIndex = 5;
            this.m_cmbResourceType.SelectedIndexChanged += new System.EventHandler(this.m_cmbResourceType_SelectedIndexChanged);
            // 
            // m_txtResourceAmount
            // 
            this.m_txtResourceAmount.Location = new System.Drawing.Point(107, 164);
            this.m_txtResourceAmount.Name = "m_txtResourceAmount";
            this.m_txtResourceAmount.Size = new System.Drawing.Size(48, 20);
            this.m_txtResourceAmount.TabIndex = 9;
            this.m_txtResourceAmount.TextChanged += new System.EventHandler(this.m_txtResourceAmount_TextChanged);
            // 
            // m_lblResourceAmount
            // 
            this.m_lblResourceAmount.AutoSize = true;
            this.m_lblResourceAmount.Location = new System.Drawing.Point(6, 167);
            this.m_lblResourceAmount.Name = "m_lblResourceAmount";
            this.m_lblResourceAmount.Size = new System.Drawing.Size(95, 13);
            this.m_lblResourceAmount.TabIndex = 6;
            this.m_lblResourceAmount.Text = "Resource Amount:";
            // 
            // m_lblPlot
            // 
            this.m_lblPlot.AutoSize = true;
            this.m_lblPlot.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_lblPlot.Location = new System.Drawing.Point(6, 7);
            this.m_lblPlot.Name = "m_lblPlot";
            this.m_lblPlot.Size = new System.Drawing.Size(0, 15);
            this.m_lblPlot.TabIndex = 8;
            // 
            // m_cmbTerrainHeight
            // 
            this.m_cmbTerrainHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTerrainHeight.Enabled = false;
            this.m_cmbTerrainHeight.FormattingEnabled = true;
            this.m_cmbTerrainHeight.Location = new System.Drawing.Point(6, 52);
            this.m_cmbTerrainHeight.Name = "m_cmbTerrainHeight";
            this.m_cmbTerrainHeight.Size = new System.Drawing.Size(164, 21);
            this.m_cmbTerrainHeight.TabIndex = 1;
            this.m_cmbTerrainHeight.SelectedIndexChanged += new System.EventHandler(this.m_cmbTerrainHeight_SelectedIndexChanged);
            // 
            // m_cmbImprovementType
            // 
            this.m_cmbImprovementType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbImprovementType.Enabled = false;
            this.m_cmbImprovementType.FormattingEnabled = true;
            this.m_cmbImprovementType.Location = new System.Drawing.Point(6, 133);
            this.m_cmbImprovementType.Name = "m_cmbImprovementType";
            this.m_cmbImprovementType.Size = new System.Drawing.Size(164, 21);
            this.m_cmbImprovementType.TabIndex = 7;
            this.m_cmbImprovementType.SelectedIndexChanged += new System.EventHandler(this.m_cmbImprovementType_SelectedIndexChanged);
            // 
            // m_lblStartPosition
            // 
            this.m_lblStartPosition.AutoSize = true;
            this.m_lblStartPosition.Location = new System.Drawing.Point(9, 269);
            this.m_lblStartPosition.Name = "m_lblStartPosition";
            this.m_lblStartPosition.Size = new System.Drawing.Size(72, 13);
            this.m_lblStartPosition.TabIndex = 10;
            this.m_lblStartPosition.Text = "Start Position:";
            // 
            // m_cmbStartPosition
            // 
            this.m_cmbStartPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbStartPosition.Enabled = false;
            this.m_cmbStartPosition.FormattingEnabled = true;
            this.m_cmbStartPosition.Location = new System.Drawing.Point(12, 285);
            this.m_cmbStartPosition.Name = "m_cmbStartPosition";
            this.m_cmbStartPosition.Size = new System.Drawing.Size(158, 21);
            this.m_cmbStartPosition.TabIndex = 13;
            this.m_cmbStartPosition.SelectedIndexChanged += new System.EventHandler(this.m_cmbStartPosition_SelectedIndexChanged);
            // 
            // m_cmbRouteType
            // 
            this.m_cmbRouteType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbRouteType.Enabled = false;
            this.m_cmbRouteType.FormattingEnabled = true;
            this.m_cmbRouteType.Items.AddRange(new object[] {
            "No Route",
            "Road",
            "Rail Road"});
            this.m_cmbRouteType.Location = new System.Drawing.Point(12, 209);
            this.m_cmbRouteType.Name = "m_cmbRouteType";
            this.m_cmbRouteType.Size = new System.Drawing.Size(158, 21);
            this.m_cmbRouteType.TabIndex = 10;
            this.m_cmbRouteType.SelectedIndexChanged += new System.EventHandler(this.m_cmbRouteType_SelectedIndexChanged);
            // 
            // m_lblRoute
            // 
            this.m_lblRoute.AutoSize = true;
            this.m_lblRoute.Location = new System.Drawing.Point(9, 193);
            this.m_lblRoute.Name = "m_lblRoute";
            this.m_lblRoute.Size = new System.Drawing.Size(39, 13);
            this.m_lblRoute.TabIndex = 12;
            this.m_lblRoute.Text = "Route:";
            // 
            // m_cmbRouteOwner
            // 
            this.m_cmbRouteOwner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbRouteOwner.Enabled = false;
            this.m_cmbRouteOwner.FormattingEnabled = true;
            this.m_cmbRouteOwner.Location = new System.Drawing.Point(12, 236);
            this.m_cmbRouteOwner.Name = "m_cmbRouteOwner";
            this.m_cmbRouteOwner.Size = new System.Drawing.Size(158, 21);
            this.m_cmbRouteOwner.TabIndex = 12;
            this.m_cmbRouteOwner.SelectedIndexChanged += new System.EventHandler(this.m_cmbRouteOwner_SelectedIndexChanged);
            // 
            // m_btnClearPlot
            // 
            this.m_btnClearPlot.Location = new System.Drawing.Point(12, 330);
            this.m_btnClearPlot.Name = "m_btnClearPlot";
            this.m_btnClearPlot.Size = new System.Drawing.Size(112, 25);
            this.m_btnClearPlot.TabIndex = 15;
            this.m_btnClearPlot.Text = "Clear Plot";
            this.m_btnClearPlot.UseVisualStyleBackColor = true;
            this.m_btnClearPlot.Click += new System.EventHandler(this.m_btnClearPlot_Click);
            // 
            // m_btnRemoveFeature
            // 
            this.m_btnRemoveFeature.Enabled = false;
            this.m_btnRemoveFeature.Location = new System.Drawing.Point(176, 79);
            this.m_btnRemoveFeature.Name = "m_btnRemoveFeature";
            this.m_btnRemoveFeature.Size = new System.Drawing.Size(20, 21);
            this.m_btnRemoveFeature.TabIndex = 4;
            this.m_btnRemoveFeature.Text = "-";
            this.m_btnRemoveFeature.UseVisualStyleBackColor = true;
            this.m_btnRemoveFeature.Click += new System.EventHandler(this.m_btnRemoveFeature_Click);
            // 
            // m_btnRemoveResource
            // 
            this.m_btnRemoveResource.Enabled = false;
            this.m_btnRemoveResource.Location = new System.Drawing.Point(176, 105);
            this.m_btnRemoveResource.Name = "m_btnRemoveResource";
            this.m_btnRemoveResource.Size = new System.Drawing.Size(20, 21);
            this.m_btnRemoveResource.TabIndex = 6;
            this.m_btnRemoveResource.Text = "-";
            this.m_btnRemoveResource.UseVisualStyleBackColor = true;
            this.m_btnRemoveResource.Click += new System.EventHandler(this.m_btnRemoveResource_Click);
            // 
            // m_btnRemoveImprovement
            // 
            this.m_btnRemoveImprovement.Enabled = false;
            this.m_btnRemoveImprovement.Location = new System.Drawing.Point(176, 132);
            this.m_btnRemoveImprovement.Name = "m_btnRemoveImprovement";
            this.m_btnRemoveImprovement.Size = new System.Drawing.Size(20, 21);
            this.m_btnRemoveImprovement.TabIndex = 8;
            this.m_btnRemoveImprovement.Text = "-";
            this.m_btnRemoveImprovement.UseVisualStyleBackColor = true;
            this.m_btnRemoveImprovement.Click += new System.EventHandler(this.m_btnRemoveImprovement_Click);
            // 
            // m_btnRemoveMountain
            // 
            this.m_btnRemoveMountain.Enabled = false;
            this.m_btnRemoveMountain.Location = new System.Drawing.Point(176, 51);
            this.m_btnRemoveMountain.Name = "m_btnRemoveMountain";
            this.m_btnRemoveMountain.Size = new System.Drawing.Size(20, 21);
            this.m_btnRemoveMountain.TabIndex = 2;
            this.m_btnRemoveMountain.Text = "-";
            this.m_btnRemoveMountain.UseVisualStyleBackColor = true;
            this.m_btnRemoveMountain.Click += new System.EventHandler(this.m_btnRemoveMountain_Click);
            // 
            // m_btnRemoveRoute
            // 
            this.m_btnRemoveRoute.Enabled = false;
            this.m_btnRemoveRoute.Location = new System.Drawing.Point(176, 209);
            this.m_btnRemoveRoute.Name = "m_btnRemoveRoute";
            this.m_btnRemoveRoute.Size = new System.Drawing.Size(20, 21);
            this.m_btnRemoveRoute.TabIndex = 11;
            this.m_btnRemoveRoute.Text = "-";
            this.m_btnRemoveRoute.UseVisualStyleBackColor = true;
            this.m_btnRemoveRoute.Click += new System.EventHandler(this.m_btnRemoveRoute_Click);
            // 
            // m_btnRemoveStartPosition
            // 
            this.m_btnRemoveStartPosition.Enabled = false;
            this.m_btnRemoveStartPosition.Location = new System.Drawing.Point(176, 284);
            this.m_btnRemoveStartPosition.Name = "m_btnRemoveStartPosition";
            this.m_btnRemoveStartPosition.Size = new System.Drawing.Size(20, 21);
            this.m_btnRemoveStartPosition.TabIndex = 14;
            this.m_btnRemoveStartPosition.Text = "-";
            this.m_btnRemoveStartPosition.UseVisualStyleBackColor = true;
            this.m_btnRemoveStartPosition.Click += new System.EventHandler(this.m_btnRemoveStartPosition_Click);
            // 
            // PlotEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnRemoveStartPosition);
            this.Controls.Add(this.m_btnRemoveRoute);
            this.Controls.Add(this.m_btnRemoveMountain);
            this.Controls.Add(this.m_btnRemoveImprovement);
            this.Controls.Add(this.m_btnRemoveResource);
            this.Controls.Add(this.m_btnRemoveFeature);
            this.Controls.Add(this.m_btnClearPlot);
            this.Controls.Add(this.m_cmbRouteOwner);
            this.Controls.Add(this.m_cmbRouteType);
            this.Controls.Add(this.m_lblRoute);
            this.Controls.Add(this.m_cmbStartPosition);
            this.Controls.Add(this.m_lblStartPosition);
            this.Controls.Add(this.m_cmbImprovementType);
            this.Controls.Add(this.m_cmbTerrainHeight);
            this.Controls.Add(this.m_lblPlot);
            this.Controls.Add(this.m_lblResourceAmount);
            this.Controls.Add(this.m_txtResourceAmount);
            this.Controls.Add(this.m_cmbResourceType);
            this.Controls.Add(this.m_cmbFeatureType);
            this.Controls.Add(this.m_cmbTerrainType);
            this.Name = "PlotEditor";
            this.Size = new System.Drawing.Size(199, 381);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox m_cmbTerrainType;
        private System.Windows.Forms.ComboBox m_cmbFeatureType;
        private System.Windows.Forms.ComboBox m_cmbResourceType;
        private System.Windows.Forms.TextBox m_txtResourceAmount;
        private System.Windows.Forms.Label m_lblResourceAmount;
        private System.Windows.Forms.Label m_lblPlot;
        private System.Windows.Forms.ComboBox m_cmbTerrainHeight;
        private System.Windows.Forms.ComboBox m_cmbImprovementType;
        private System.Windows.Forms.Label m_lblStartPosition;
        private System.Windows.Forms.ComboBox m_cmbStartPosition;
        private System.Windows.Forms.ComboBox m_cmbRouteType;
        private System.Windows.Forms.Label m_lblRoute;
        private System.Windows.Forms.ComboBox m_cmbRouteOwner;
        private System.Windows.Forms.Button m_btnClearPlot;
        private System.Windows.Forms.Button m_btnRemoveFeature;
        private System.Windows.Forms.Button m_btnRemoveResource;
        private System.Windows.Forms.Button m_btnRemoveImprovement;
        private System.Windows.Forms.Button m_btnRemoveMountain;
        private System.Windows.Forms.Button m_btnRemoveRoute;
        private System.Windows.Forms.Button m_btnRemoveStartPosition;
    }
}
