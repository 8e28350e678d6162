namespace WorldBuilder
{
    partial class ModScreen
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
            this.m_lstMods = new System.Windows.Forms.ListView();
            this.m_grpModDescription = new System.Windows.Forms.GroupBox();
            this.m_txtModDescription = new System.Windows.Forms.RichTextBox();
            this.m_grpDetails = new System.Windows.Forms.GroupBox();
            this.m_txtDetails = new System.Windows.Forms.RichTextBox();
            this.m_grpUI = new System.Windows.Forms.GroupBox();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_grpModDescription.SuspendLayout();
            this.m_grpDetails.SuspendLayout();
            this.m_grpUI.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lstMods
            // 
            this.m_lstMods.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lstMods.CheckBoxes = true;
            this.m_lstMods.Enabled = false;
            this.m_lstMods.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_lstMods.Location = new System.Drawing.Point(13, 62);
            this.m_lstMods.MultiSelect = false;
            this.m_lstMods.Name = "m_lstMods";
            this.m_lstMods.Size = new System.Drawing.Size(232, 456);
            this.m_lstMods.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_lstMods.TabIndex = 0;
            this.m_lstMods.UseCompatibleStateImageBehavior = false;
            this.m_lstMods.View = System.Windows.Forms.View.Details;
            this.m_lstMods.Resize += new System.EventHandler(this.m_lstMods_Resize);
            this.m_lstMods.SelectedIndexChanged += new System.EventHandler(this.m_lstMods_SelectedIndexChanged);
            // 
            // m_grpModDescription
            // 
            this.m_grpModDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpModDescription.Controls.Add(this.m_txtModDescription);
            this.m_grpModDescription.Location = new System.Drawing.Point(257, 62);
            this.m_grpModDescription.Name = "m_grpModDescription";
            this.m_grpModDescription.Size = new System.Drawing.Size(389, 175);
            this.m_grpModDescription.TabIndex = 1;
            this.m_grpModDescription.TabStop = false;
            this.m_grpModDescription.Text = "Description";
            // 
            // m_txtModDescription
            // 
            this.m_txtModDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtModDescription.Location = new System.Drawing.Point(15, 19);
            this.m_txtModDescription.Name = "m_txtModDescription";
            this.m_txtModDescription.ReadOnly = true;
            this.m_txtModDescription.Size = new System.Drawing.Size(357, 145);
            this.m_txtModDescription.TabIndex = 0;
            this.m_txtModDescription.Text = "";
            // 
            // m_grpDetails
            // 
            this.m_grpDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpDetails.Controls.Add(this.m_txtDetails);
            this.m_grpDetails.Location = new System.Drawing.Point(257, 243);
            this.m_grpDetails.Name = "m_grpDetails";
            this.m_grpDetails.Size = new System.Drawing.Size(389, 275);
            this.m_grpDetails.TabIndex = 2;
            this.m_grpDetails.TabStop = false;
            this.m_grpDetails.Text = "Details";
            // 
            // m_txtDetails
            // 
            this.m_txtDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtDetails.Location = new System.Drawing.Point(15, 19);
            this.m_txtDetails.Name = "m_txtDetails";
            this.m_txtDetails.ReadOnly = true;
            this.m_txtDetails.Size = new System.Drawing.Size(357, 240);
            this.m_txtDetails.TabIndex = 1;
            this.m_txtDetails.Text = "";
            // 
            // m_grpUI
            // 
            this.m_grpUI.Controls.Add(this.label1);
            this.m_grpUI.Controls.Add(this.m_btnCancel);
            this.m_grpUI.Controls.Add(this.m_btnOk);
            this.m_grpUI.Controls.Add(this.m_lstMods);
            this.m_grpUI.Controls.Add(this.m_grpDetails);
            this.m_grpUI.Controls.Add(this.m_grpModDescription);
            this.m_grpUI.Location = new System.Drawing.Point(43, 43);
            this.m_grpUI.Name = "m_grpUI";
            this.m_grpUI.Size = new System.Drawing.Size(664, 559);
            this.m_grpUI.TabIndex = 3;
            this.m_grpUI.TabStop = false;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Location = new System.Drawing.Point(576, 524);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(70, 27);
            this.m_btnCancel.TabIndex = 4;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnOk
            // 
            this.m_btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOk.Location = new System.Drawing.Point(500, 524);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(70, 27);
            this.m_btnOk.TabIndex = 3;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tw Cen MT", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(222, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(198, 43);
            this.label1.TabIndex = 5;
            this.label1.Text = "Select Mods";
            // 
            // ModScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grpUI);
            this.Name = "ModScreen";
            this.Size = new System.Drawing.Size(833, 663);
            this.Resize += new System.EventHandler(this.ModScreen_Resize);
            this.m_grpModDescription.ResumeLayout(false);
            this.m_grpDetails.ResumeLayout(false);
            this.m_grpUI.ResumeLayout(false);
            this.m_grpUI.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView m_lstMods;
        private System.Windows.Forms.GroupBox m_grpModDescription;
        private System.Windows.Forms.RichTextBox m_txtModDescription;
        private System.Windows.Forms.GroupBox m_grpDetails;
        private System.Windows.Forms.RichTextBox m_txtDetails;
        private System.Windows.Forms.GroupBox m_grpUI;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Label label1;
    }
}
