namespace WorldBuilder
{
    partial class PolicyEditor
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
            this.m_PolicyList = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // m_PolicyList
            // 
            this.m_PolicyList.CheckBoxes = true;
            this.m_PolicyList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PolicyList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_PolicyList.Location = new System.Drawing.Point(0, 0);
            this.m_PolicyList.Name = "m_PolicyList";
            this.m_PolicyList.Size = new System.Drawing.Size(258, 372);
            this.m_PolicyList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_PolicyList.TabIndex = 0;
            this.m_PolicyList.UseCompatibleStateImageBehavior = false;
            this.m_PolicyList.View = System.Windows.Forms.View.Details;
            this.m_PolicyList.Resize += new System.EventHandler(this.m_PolicyList_Resize);
            this.m_PolicyList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_PolicyList_ItemChecked);
            // 
            // PolicyEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(258, 372);
            this.Controls.Add(this.m_PolicyList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PolicyEditor";
            this.ShowIcon = false;
            this.Text = "Policy Editor";
            this.Shown += new System.EventHandler(this.PolicyEditor_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PolicyEditor_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView m_PolicyList;
    }
}
