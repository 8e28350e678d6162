namespace WorldBuilder
{
    partial class PromotionEditor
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_List = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // m_List
            // 
            this.m_List.CheckBoxes = true;
            this.m_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_List.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_List.Location = new System.Drawing.Point(0, 0);
            this.m_List.Name = "m_List";
            this.m_List.Size = new System.Drawing.Size(258, 372);
            this.m_List.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_List.TabIndex = 0;
            this.m_List.UseCompatibleStateImageBehavior = false;
            this.m_List.View = System.Windows.Forms.View.Details;
            this.m_List.Resize += new System.EventHandler(this.m_List_Resize);
            this.m_List.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_List_ItemChecked);
            // 
            // PromotionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(258, 372);
            this.Controls.Add(this.m_List);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PromotionEditor";
            this.ShowIcon = false;
            this.Text = "Promotion Editor";
            this.Shown += new System.EventHandler(this.PromotionEditor_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PromotionEditor_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView m_List;
    }
}
