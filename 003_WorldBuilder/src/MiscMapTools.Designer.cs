namespace WorldBuilder
{
    partial class MiscMapTools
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
            this.m_chkWorldWrap = new System.Windows.Forms.CheckBox();
            this.m_chkRandomResources = new System.Windows.Forms.CheckBox();
            this.m_btnClearResources = new System.Windows.Forms.Button();
            this.m_btnScatterResources = new System.Windows.Forms.Button();
            this.m_chkRandomGoodies = new System.Windows.Forms.CheckBox();
            this.m_cmbWorldType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_chkWorldWrap
            // 
            this.m_chkWorldWrap.AutoSize = true;
            this.m_chkWorldWrap.Location = new System.Drawing.Point(13, 14);
            this.m_chkWorldWrap.Name = "m_chkWorldWrap";
            this.m_chkWorldWrap.Size = new System.Drawing.Size(83, 17);
            this.m_chkWorldWrap.TabIndex = 0;
            this.m_chkWorldWrap.Text = "World Wrap";
            this.m_chkWorldWrap.UseVisualStyleBackColor = true;
            this.m_chkWorldWrap.CheckedChanged += new System.EventHandler(this.m_chkWorldWrap_CheckedChanged);
            // 
            // m_chkRandomResources
            // 
            this.m_chkRandomResources.AutoSize = true;
            this.m_chkRandomResources.Location = new System.Drawing.Point(13, 37);
            this.m_chkRandomResources.Name = "m_chkRandomResources";
            this.m_chkRandomResources.Size = new System.Drawing.Size(133, 17);
            this.m_chkRandomResources.TabIndex = 1;
            this.m_chkRandomResources.Text = "Randomize Resources";
            this.m_chkRandomResources.UseVisualStyleBackColor = true;
            this.m_chkRandomResources.CheckedChanged += new System.EventHandler(this.m_chkRandomResources_CheckedChanged);
            // 
            // m_btnClearResources
            // 
            this.m_btnClearResources.Location = new System.Drawing.Point(13, 121);
            this.m_btnClearResources.Name = "m_btnClearResources";
            this.m_btnClearResources.Size = new System.Drawing.Size(103, 22);
            this.m_btnClearResources.TabIndex = 4;
            this.m_btnClearResources.Text = "Clear Resources";
            this.m_btnClearResources.UseVisualStyleBackColor = true;
            this.m_btnClearResources.Click += new System.EventHandler(this.m_btnClearResources_Click);
            // 
            // m_btnScatterResources
            // 
            this.m_btnScatterResources.Location = new System.Drawing.Point(13, 93);
            this.m_btnScatterResources.Name = "m_btnScatterResources";
            this.m_btnScatterResources.Size = new System.Drawing.Size(103, 22);
            this.m_btnScatterResources.TabIndex = 3;
            this.m_btnScatterResources.Text = "Scatter Resources";
            this.m_btnScatterResources.UseVisualStyleBackColor = true;
            this.m_btnScatterResources.Click += new System.EventHandler(this.m_btnScatterResources_Click);
            // 
            // m_chkRandomGoodies
            // 
            this.m_chkRandomGoodies.AutoSize = true;
            this.m_chkRandomGoodies.Location = new System.Drawing.Point(13, 60);
            this.m_chkRandomGoodies.Name = "m_chkRandomGoodies";
            this.m_chkRandomGoodies.Size = new System.Drawing.Size(121, 17);
            this.m_chkRandomGoodies.TabIndex = 2;
            this.m_chkRandomGoodies.Text = "Randomize Goodies";
            this.m_chkRandomGoodies.UseVisualStyleBackColor = true;
            this.m_chkRandomGoodies.CheckedChanged += new System.EventHandler(this.m_chkRandomizeGoodies_CheckedChanged);
            // 
            // m_cmbWorldType
            // 
            this.m_cmbWorldType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbWorldType.FormattingEnabled = true;
            this.m_cmbWorldType.Location = new System.Drawing.Point(13, 176);
            this.m_cmbWorldType.Name = "m_cmbWorldType";
            this.m_cmbWorldType.Size = new System.Drawing.Size(179, 21);
            this.m_cmbWorldType.TabIndex = 5;
            this.m_cmbWorldType.SelectedIndexChanged += new System.EventHandler(this.m_cmbWorldType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 160);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "World Size:";
            // 
            // MiscMapTools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_cmbWorldType);
            this.Controls.Add(this.m_chkRandomGoodies);
            this.Controls.Add(this.m_btnScatterResources);
            this.Controls.Add(this.m_btnClearResources);
            this.Controls.Add(this.m_chkRandomResources);
            this.Controls.Add(this.m_chkWorldWrap);
            this.Enabled = false;
            this.Name = "MiscMapTools";
            this.Size = new System.Drawing.Size(205, 242);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox m_chkWorldWrap;
        private System.Windows.Forms.CheckBox m_chkRandomResources;
        private System.Windows.Forms.Button m_btnClearResources;
        private System.Windows.Forms.Button m_btnScatterResources;
        private System.Windows.Forms.CheckBox m_chkRandomGoodies;
        private System.Windows.Forms.ComboBox m_cmbWorldType;
        private System.Windows.Forms.Label label1;
    }
}
