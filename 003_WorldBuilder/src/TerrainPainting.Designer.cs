namespace WorldBuilder
{
    partial class TerrainPainting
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
            this.m_cmbBrushSize = new System.Windows.Forms.ComboBox();
            this.m_lblBrushSize = new System.Windows.Forms.Label();
            this.m_lblBrushShape = new System.Windows.Forms.Label();
            this.m_cmbBrushShape = new System.Windows.Forms.ComboBox();
            this.m_grpBrushTypes = new System.Windows.Forms.GroupBox();
            this.m_cmbPlayers = new System.Windows.Forms.ComboBox();
            this.m_radCultureBorders = new System.Windows.Forms.RadioButton();
            this.m_chkVisible = new System.Windows.Forms.CheckBox();
            this.m_cmbVisiblityTeam = new System.Windows.Forms.ComboBox();
            this.m_radVisibility = new System.Windows.Forms.RadioButton();
            this.m_cmbContinentTypes = new System.Windows.Forms.ComboBox();
            this.m_radContinentTypes = new System.Windows.Forms.RadioButton();
            this.m_cmbFeatures = new System.Windows.Forms.ComboBox();
            this.m_radFeatures = new System.Windows.Forms.RadioButton();
            this.m_cmbTerrain = new System.Windows.Forms.ComboBox();
            this.m_radTerrain = new System.Windows.Forms.RadioButton();
            this.m_grpBrushTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_cmbBrushSize
            // 
            this.m_cmbBrushSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbBrushSize.FormattingEnabled = true;
            this.m_cmbBrushSize.Location = new System.Drawing.Point(12, 68);
            this.m_cmbBrushSize.Name = "m_cmbBrushSize";
            this.m_cmbBrushSize.Size = new System.Drawing.Size(147, 21);
            this.m_cmbBrushSize.TabIndex = 1;
            this.m_cmbBrushSize.SelectedIndexChanged += new System.EventHandler(this.m_cmbBrushSize_SelectedIndexChanged);
            // 
            // m_lblBrushSize
            // 
            this.m_lblBrushSize.AutoSize = true;
            this.m_lblBrushSize.Location = new System.Drawing.Point(9, 52);
            this.m_lblBrushSize.Name = "m_lblBrushSize";
            this.m_lblBrushSize.Size = new System.Drawing.Size(60, 13);
            this.m_lblBrushSize.TabIndex = 3;
            this.m_lblBrushSize.Text = "Brush Size:";
            // 
            // m_lblBrushShape
            // 
            this.m_lblBrushShape.AutoSize = true;
            this.m_lblBrushShape.Location = new System.Drawing.Point(9, 10);
            this.m_lblBrushShape.Name = "m_lblBrushShape";
            this.m_lblBrushShape.Size = new System.Drawing.Size(71, 13);
            this.m_lblBrushShape.TabIndex = 6;
            this.m_lblBrushShape.Text = "Brush Shape:";
            // 
            // m_cmbBrushShape
            // 
            this.m_cmbBrushShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbBrushShape.FormattingEnabled = true;
            this.m_cmbBrushShape.Location = new System.Drawing.Point(12, 26);
            this.m_cmbBrushShape.Name = "m_cmbBrushShape";
            this.m_cmbBrushShape.Size = new System.Drawing.Size(147, 21);
            this.m_cmbBrushShape.TabIndex = 0;
            this.m_cmbBrushShape.SelectedIndexChanged += new System.EventHandler(this.m_cmbBrushShape_SelectedIndexChanged);
            // 
            // m_grpBrushTypes
            // 
            this.m_grpBrushTypes.Controls.Add(this.m_cmbPlayers);
            this.m_grpBrushTypes.Controls.Add(this.m_radCultureBorders);
            this.m_grpBrushTypes.Controls.Add(this.m_chkVisible);
            this.m_grpBrushTypes.Controls.Add(this.m_cmbVisiblityTeam);
            this.m_grpBrushTypes.Controls.Add(this.m_radVisibility);
            this.m_grpBrushTypes.Controls.Add(this.m_cmbContinentTypes);
            this.m_grpBrushTypes.Controls.Add(this.m_radContinentTypes);
            this.m_grpBrushTypes.Controls.Add(this.m_cmbFeatures);
            this.m_grpBrushTypes.Controls.Add(this.m_radFeatures);
            this.m_grpBrushTypes.Controls.Add(this.m_cmbTerrain);
            this.m_grpBrushTypes.Controls.Add(this.m_radTerrain);
            this.m_grpBrushTypes.Location = new System.Drawing.Point(16, 102);
            this.m_grpBrushTypes.Name = "m_grpBrushTypes";
            this.m_grpBrushTypes.Size = new System.Drawing.Size(163, 301);
            this.m_grpBrushTypes.TabIndex = 2;
            this.m_grpBrushTypes.TabStop = false;
            this.m_grpBrushTypes.Text = "Brush Type";
            // 
            // m_cmbPlayers
            // 
            this.m_cmbPlayers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbPlayers.Enabled = false;
            this.m_cmbPlayers.FormattingEnabled = true;
            this.m_cmbPlayers.Location = new System.Drawing.Point(11, 195);
            this.m_cmbPlayers.Name = "m_cmbPlayers";
            this.m_cmbPlayers.Size = new System.Drawing.Size(132, 21);
            this.m_cmbPlayers.TabIndex = 7;
            // 
            // m_radCultureBorders
            // 
            this.m_radCultureBorders.AutoSize = true;
            this.m_radCultureBorders.Location = new System.Drawing.Point(11, 172);
            this.m_radCultureBorders.Name = "m_radCultureBorders";
            this.m_radCultureBorders.Size = new System.Drawing.Size(97, 17);
            this.m_radCultureBorders.TabIndex = 6;
            this.m_radCultureBorders.TabStop = true;
            this.m_radCultureBorders.Text = "Culture Borders";
            this.m_radCultureBorders.UseVisualStyleBackColor = true;
            this.m_radCultureBorders.CheckedChanged += new System.EventHandler(this.m_radCultureBorders_CheckedChanged);
            // 
            // m_chkVisible
            // 
            this.m_chkVisible.AutoSize = true;
            this.m_chkVisible.Checked = true;
            this.m_chkVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkVisible.Enabled = false;
            this.m_chkVisible.Location = new System.Drawing.Point(11, 272);
            this.m_chkVisible.Name = "m_chkVisible";
            this.m_chkVisible.Size = new System.Drawing.Size(72, 17);
            this.m_chkVisible.TabIndex = 10;
            this.m_chkVisible.Text = "Revealed";
            this.m_chkVisible.UseVisualStyleBackColor = true;
            // 
            // m_cmbVisiblityTeam
            // 
            this.m_cmbVisiblityTeam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbVisiblityTeam.Enabled = false;
            this.m_cmbVisiblityTeam.FormattingEnabled = true;
            this.m_cmbVisiblityTeam.Location = new System.Drawing.Point(11, 245);
            this.m_cmbVisiblityTeam.Name = "m_cmbVisiblityTeam";
            this.m_cmbVisiblityTeam.Size = new System.Drawing.Size(132, 21);
            this.m_cmbVisiblityTeam.TabIndex = 9;
            this.m_cmbVisiblityTeam.SelectedIndexChanged += new System.EventHandler(this.m_cmbVisiblityTeam_SelectedIndexChanged);
            // 
            // m_radVisibility
            // 
            this.m_radVisibility.AutoSize = true;
            this.m_radVisibility.Location = new System.Drawing.Point(11, 222);
            this.m_radVisibility.Name = "m_radVisibility";
            this.m_radVisibility.Size = new System.Drawing.Size(71, 17);
            this.m_radVisibility.TabIndex = 8;
            this.m_radVisibility.TabStop = true;
            this.m_radVisibility.Text = "Revealed";
            this.m_radVisibility.UseVisualStyleBackColor = true;
            this.m_radVisibility.CheckedChanged += new System.EventHandler(this.m_radVisibility_CheckedChanged);
            // 
            // m_cmbContinentTypes
            // 
            this.m_cmbContinentTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbContinentTypes.Enabled = false;
            this.m_cmbContinentTypes.FormattingEnabled = true;
            this.m_cmbContinentTypes.Location = new System.Drawing.Point(11, 145);
            this.m_cmbContinentTypes.Name = "m_cmbContinentTypes";
            this.m_cmbContinentTypes.Size = new System.Drawing.Size(132, 21);
            this.m_cmbContinentTypes.TabIndex = 5;
            // 
            // m_radContinentTypes
            // 
            this.m_radContinentTypes.AutoSize = true;
            this.m_radContinentTypes.Location = new System.Drawing.Point(11, 122);
            this.m_radContinentTypes.Name = "m_radContinentTypes";
            this.m_radContinentTypes.Size = new System.Drawing.Size(97, 17);
            this.m_radContinentTypes.TabIndex = 4;
            this.m_radContinentTypes.TabStop = true;
            this.m_radContinentTypes.Text = "Continent Type";
            this.m_radContinentTypes.UseVisualStyleBackColor = true;
            this.m_radContinentTypes.CheckedChanged += new System.EventHandler(this.m_radContinentTypes_CheckedChanged);
            // 
            // m_cmbFeatures
            // 
            this.m_cmbFeatures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbFeatures.Enabled = false;
            this.m_cmbFeatures.FormattingEnabled = true;
            this.m_cmbFeatures.Location = new System.Drawing.Point(11, 95);
            this.m_cmbFeatures.Name = "m_cmbFeatures";
            this.m_cmbFeatures.Size = new System.Drawing.Size(132, 21);
            this.m_cmbFeatures.TabIndex = 3;
            // 
            // m_radFeatures
            // 
            this.m_radFeatures.AutoSize = true;
            this.m_radFeatures.Location = new System.Drawing.Point(11, 72);
            this.m_radFeatures.Name = "m_radFeatures";
            this.m_radFeatures.Size = new System.Drawing.Size(66, 17);
            this.m_radFeatures.TabIndex = 2;
            this.m_radFeatures.TabStop = true;
            this.m_radFeatures.Text = "Features";
            this.m_radFeatures.UseVisualStyleBackColor = true;
            this.m_radFeatures.CheckedChanged += new System.EventHandler(this.m_radFeatures_CheckedChanged);
            // 
            // m_cmbTerrain
            // 
            this.m_cmbTerrain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTerrain.FormattingEnabled = true;
            this.m_cmbTerrain.Location = new System.Drawing.Point(11, 45);
            this.m_cmbTerrain.Name = "m_cmbTerrain";
            this.m_cmbTerrain.Size = new System.Drawing.Size(132, 21);
            this.m_cmbTerrain.TabIndex = 1;
            // 
            // m_radTerrain
            // 
            this.m_radTerrain.AutoSize = true;
            this.m_radTerrain.Checked = true;
            this.m_radTerrain.Location = new System.Drawing.Point(11, 22);
            this.m_radTerrain.Name = "m_radTerrain";
            this.m_radTerrain.Size = new System.Drawing.Size(58, 17);
            this.m_radTerrain.TabIndex = 0;
            this.m_radTerrain.TabStop = true;
            this.m_radTerrain.Text = "Terrain";
            this.m_radTerrain.UseVisualStyleBackColor = true;
            this.m_radTerrain.CheckedChanged += new System.EventHandler(this.m_radTerrain_CheckedChanged);
            // 
            // TerrainPainting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grpBrushTypes);
            this.Controls.Add(this.m_lblBrushShape);
            this.Controls.Add(this.m_cmbBrushShape);
            this.Controls.Add(this.m_lblBrushSize);
            this.Controls.Add(this.m_cmbBrushSize);
            this.Name = "TerrainPainting";
            this.Size = new System.Drawing.Size(220, 431);
            this.m_grpBrushTypes.ResumeLayout(false);
            this.m_grpBrushTypes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox m_cmbBrushSize;
        private System.Windows.Forms.Label m_lblBrushSize;
        private System.Windows.Forms.Label m_lblBrushShape;
        private System.Windows.Forms.ComboBox m_cmbBrushShape;
        private System.Windows.Forms.GroupBox m_grpBrushTypes;
        private System.Windows.Forms.RadioButton m_radTerrain;
        private System.Windows.Forms.ComboBox m_cmbTerrain;
        private System.Windows.Forms.ComboBox m_cmbFeatures;
        private System.Windows.Forms.RadioButton m_radFeatures;
        private System.Windows.Forms.ComboBox m_cmbContinentTypes;
        private System.Windows.Forms.RadioButton m_radContinentTypes;
        private System.Windows.Forms.ComboBox m_cmbVisiblityTeam;
        private System.Windows.Forms.RadioButton m_radVisibility;
        private System.Windows.Forms.CheckBox m_chkVisible;
        private System.Windows.Forms.ComboBox m_cmbPlayers;
        private System.Windows.Forms.RadioButton m_radCultureBorders;
    }
}
