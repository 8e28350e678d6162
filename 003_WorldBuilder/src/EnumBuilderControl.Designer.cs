namespace WorldBuilder
{
    partial class EnumBuilderControl 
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
            this.m_lstMembers = new System.Windows.Forms.ListBox();
            this.m_lblMembers = new System.Windows.Forms.Label();
            this.m_btnAdd = new System.Windows.Forms.Button();
            this.m_btnRemove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lstMembers
            // 
            this.m_lstMembers.FormattingEnabled = true;
            this.m_lstMembers.Location = new System.Drawing.Point(6, 31);
            this.m_lstMembers.Name = "m_lstMembers";
            this.m_lstMembers.Size = new System.Drawing.Size(189, 147);
            this.m_lstMembers.TabIndex = 0;
            // 
            // m_lblMembers
            // 
            this.m_lblMembers.AutoSize = true;
            this.m_lblMembers.Location = new System.Drawing.Point(3, 15);
            this.m_lblMembers.Name = "m_lblMembers";
            this.m_lblMembers.Size = new System.Drawing.Size(42, 13);
            this.m_lblMembers.TabIndex = 1;
            this.m_lblMembers.Text = "Values:";
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Location = new System.Drawing.Point(133, 4);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(28, 24);
            this.m_btnAdd.TabIndex = 2;
            this.m_btnAdd.Text = "+";
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.Location = new System.Drawing.Point(167, 4);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(28, 24);
            this.m_btnRemove.TabIndex = 3;
            this.m_btnRemove.Text = "-";
            this.m_btnRemove.UseVisualStyleBackColor = true;
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            // 
            // EnumBuilderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnRemove);
            this.Controls.Add(this.m_btnAdd);
            this.Controls.Add(this.m_lblMembers);
            this.Controls.Add(this.m_lstMembers);
            this.Name = "EnumBuilderControl";
            this.Size = new System.Drawing.Size(217, 219);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox m_lstMembers;
        private System.Windows.Forms.Label m_lblMembers;
        private System.Windows.Forms.Button m_btnAdd;
        private System.Windows.Forms.Button m_btnRemove;

    }
}
