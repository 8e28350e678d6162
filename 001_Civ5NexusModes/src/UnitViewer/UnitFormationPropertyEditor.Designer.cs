namespace Civ5NexusModes.UnitViewer
{
    partial class UnitFormationPropertyEditor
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
			this.m_TrackBar = new System.Windows.Forms.TrackBar();
			this.m_txtValue = new System.Windows.Forms.TextBox();
			this.m_GroupBox = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.m_TrackBar)).BeginInit();
			this.m_GroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_TrackBar
			// 
			this.m_TrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_TrackBar.Enabled = false;
			this.m_TrackBar.LargeChange = 10000;
			this.m_TrackBar.Location = new System.Drawing.Point(6, 20);
			this.m_TrackBar.Maximum = 100000;
			this.m_TrackBar.Name = "m_TrackBar";
			this.m_TrackBar.Size = new System.Drawing.Size(151, 45);
			this.m_TrackBar.SmallChange = 1000;
			this.m_TrackBar.TabIndex = 1;
			this.m_TrackBar.TickFrequency = 10000;
			this.m_TrackBar.Scroll += new System.EventHandler(this.m_TrackBar_Scroll);
			// 
			// m_txtValue
			// 
			this.m_txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtValue.Enabled = false;
			this.m_txtValue.Location = new System.Drawing.Point(163, 20);
			this.m_txtValue.Name = "m_txtValue";
			this.m_txtValue.Size = new System.Drawing.Size(55, 20);
			this.m_txtValue.TabIndex = 2;
			this.m_txtValue.TextChanged += new System.EventHandler(this.m_txtValue_TextChanged);
			this.m_txtValue.Leave += new System.EventHandler(this.m_txtValue_Leave);
			// 
			// m_GroupBox
			// 
			this.m_GroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_GroupBox.Controls.Add(this.m_txtValue);
			this.m_GroupBox.Controls.Add(this.m_TrackBar);
			this.m_GroupBox.Location = new System.Drawing.Point(7, 3);
			this.m_GroupBox.Name = "m_GroupBox";
			this.m_GroupBox.Size = new System.Drawing.Size(224, 68);
			this.m_GroupBox.TabIndex = 3;
			this.m_GroupBox.TabStop = false;
			// 
			// UnitFormationPropertyEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_GroupBox);
			this.Name = "UnitFormationPropertyEditor";
			this.Size = new System.Drawing.Size(234, 78);
			((System.ComponentModel.ISupportInitialize)(this.m_TrackBar)).EndInit();
			this.m_GroupBox.ResumeLayout(false);
			this.m_GroupBox.PerformLayout();
			this.ResumeLayout(false);

		}

        #endregion

        private System.Windows.Forms.TrackBar m_TrackBar;
        private System.Windows.Forms.TextBox m_txtValue;
        private System.Windows.Forms.GroupBox m_GroupBox;
    }
}
