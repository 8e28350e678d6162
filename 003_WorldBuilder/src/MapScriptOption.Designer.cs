namespace WorldBuilder
{
    partial class MapScriptOption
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
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_cmbOption = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Location = new System.Drawing.Point(3, 5);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(84, 13);
            this.m_lblName.TabIndex = 0;
            this.m_lblName.Text = "<Option Name>:";
            // 
            // m_cmbOption
            // 
            this.m_cmbOption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbOption.FormattingEnabled = true;
            this.m_cmbOption.Location = new System.Drawing.Point(3, 21);
            this.m_cmbOption.Name = "m_cmbOption";
            this.m_cmbOption.Size = new System.Drawing.Size(114, 21);
            this.m_cmbOption.TabIndex = 1;
            // 
            // MapScriptOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_cmbOption);
            this.Controls.Add(this.m_lblName);
            this.Name = "MapScriptOption";
            this.Size = new System.Drawing.Size(120, 47);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lblName;
        private System.Windows.Forms.ComboBox m_cmbOption;
    }
}
