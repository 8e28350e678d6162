namespace WorldBuilder
{
    partial class MapConverterDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_ProgressBar = new System.Windows.Forms.ProgressBar();
            this.m_lblProgressMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(316, 50);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(74, 21);
            this.m_btnCancel.TabIndex = 0;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_ProgressBar
            // 
            this.m_ProgressBar.Location = new System.Drawing.Point(12, 25);
            this.m_ProgressBar.Name = "m_ProgressBar";
            this.m_ProgressBar.Size = new System.Drawing.Size(369, 16);
            this.m_ProgressBar.TabIndex = 1;
            // 
            // m_lblProgressMessage
            // 
            this.m_lblProgressMessage.AutoSize = true;
            this.m_lblProgressMessage.Location = new System.Drawing.Point(12, 9);
            this.m_lblProgressMessage.Name = "m_lblProgressMessage";
            this.m_lblProgressMessage.Size = new System.Drawing.Size(0, 13);
            this.m_lblProgressMessage.TabIndex = 2;
            this.m_lblProgressMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MapConverterDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 74);
            this.ControlBox = false;
            this.Controls.Add(this.m_lblProgressMessage);
            this.Controls.Add(this.m_ProgressBar);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MapConverterDialog";
            this.Text = "Converting Civ IV Map File";
            this.Shown += new System.EventHandler(this.MapConverterDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.ProgressBar m_ProgressBar;
        private System.Windows.Forms.Label m_lblProgressMessage;
    }
}
