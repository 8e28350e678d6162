namespace Civ5NexusModes.UnitViewer
{
    partial class UnitFormationPanel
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
			this.components = new System.ComponentModel.Container();
			this.m_FormationPropertiesPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.m_toolStrip = new System.Windows.Forms.ToolStrip();
			this.m_cmbFormation = new System.Windows.Forms.ToolStripComboBox();
			this.m_btnNewFormation = new System.Windows.Forms.ToolStripButton();
			this.m_btnSave = new System.Windows.Forms.ToolStripButton();
			this.m_statusStrip = new System.Windows.Forms.StatusStrip();
			this.m_statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuEnableEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.m_caption = new Telterex.Framework.CaptionControl();
			this.m_toolStrip.SuspendLayout();
			this.m_statusStrip.SuspendLayout();
			this.m_contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_FormationPropertiesPanel
			// 
			this.m_FormationPropertiesPanel.AutoScroll = true;
			this.m_FormationPropertiesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_FormationPropertiesPanel.Location = new System.Drawing.Point(0, 52);
			this.m_FormationPropertiesPanel.Name = "m_FormationPropertiesPanel";
			this.m_FormationPropertiesPanel.Size = new System.Drawing.Size(264, 340);
			this.m_FormationPropertiesPanel.TabIndex = 1;
			this.m_FormationPropertiesPanel.Resize += new System.EventHandler(this.m_FormationPropertiesPanel_Resize);
			// 
			// m_toolStrip
			// 
			this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_cmbFormation,
            this.m_btnNewFormation,
            this.m_btnSave});
			this.m_toolStrip.Location = new System.Drawing.Point(0, 27);
			this.m_toolStrip.Name = "m_toolStrip";
			this.m_toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.m_toolStrip.Size = new System.Drawing.Size(264, 25);
			this.m_toolStrip.TabIndex = 5;
			this.m_toolStrip.Text = "toolStrip";
			// 
			// m_cmbFormation
			// 
			this.m_cmbFormation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbFormation.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_cmbFormation.Name = "m_cmbFormation";
			this.m_cmbFormation.Size = new System.Drawing.Size(161, 25);
			this.m_cmbFormation.Sorted = true;
			this.m_cmbFormation.SelectedIndexChanged += new System.EventHandler(this.m_cmbFormation_SelectedIndexChanged);
			// 
			// m_btnNewFormation
			// 
			this.m_btnNewFormation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_btnNewFormation.Enabled = false;
			this.m_btnNewFormation.Image = global::Civ5NexusModes.Properties.Resources.newformation;
			this.m_btnNewFormation.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnNewFormation.Name = "m_btnNewFormation";
			this.m_btnNewFormation.Size = new System.Drawing.Size(23, 22);
			this.m_btnNewFormation.Text = "New Formation";
			this.m_btnNewFormation.Click += new System.EventHandler(this.m_btnNewFormation_Click);
			// 
			// m_btnSave
			// 
			this.m_btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_btnSave.Enabled = false;
			this.m_btnSave.Image = global::Civ5NexusModes.Properties.Resources.Save;
			this.m_btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnSave.Name = "m_btnSave";
			this.m_btnSave.Size = new System.Drawing.Size(23, 22);
			this.m_btnSave.Text = "Save Changes";
			this.m_btnSave.Click += new System.EventHandler(this.m_btnSave_Click);
			// 
			// m_statusStrip
			// 
			this.m_statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_statusLabel});
			this.m_statusStrip.Location = new System.Drawing.Point(0, 392);
			this.m_statusStrip.Name = "m_statusStrip";
			this.m_statusStrip.Size = new System.Drawing.Size(264, 22);
			this.m_statusStrip.TabIndex = 6;
			this.m_statusStrip.Text = "statusStrip1";
			// 
			// m_statusLabel
			// 
			this.m_statusLabel.DoubleClickEnabled = true;
			this.m_statusLabel.Image = global::Civ5NexusModes.Properties.Resources.file_document;
			this.m_statusLabel.IsLink = true;
			this.m_statusLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.m_statusLabel.Name = "m_statusLabel";
			this.m_statusLabel.Size = new System.Drawing.Size(55, 17);
			this.m_statusLabel.Text = "Ready";
			this.m_statusLabel.ToolTipText = "Dbl-Click to enable edit or Right-Click for options";
			this.m_statusLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_statusLabel_MouseUp);
			this.m_statusLabel.DoubleClick += new System.EventHandler(this.m_statusLabel_DoubleClick);
			this.m_statusLabel.Click += new System.EventHandler(this.m_statusLabel_Click);
			// 
			// m_contextMenuStrip
			// 
			this.m_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEnableEdit,
            this.toolStripSeparator2,
            this.menuRefresh});
			this.m_contextMenuStrip.Name = "contextMenuStrip1";
			this.m_contextMenuStrip.Size = new System.Drawing.Size(133, 54);
			this.m_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuStrip_Opening);
			// 
			// menuEnableEdit
			// 
			this.menuEnableEdit.Image = global::Civ5NexusModes.Properties.Resources.enable_edit;
			this.menuEnableEdit.Name = "menuEnableEdit";
			this.menuEnableEdit.Size = new System.Drawing.Size(132, 22);
			this.menuEnableEdit.Text = "Enable Edit";
			this.menuEnableEdit.Click += new System.EventHandler(this.menuEnableEdit_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(129, 6);
			// 
			// menuRefresh
			// 
			this.menuRefresh.Image = global::Civ5NexusModes.Properties.Resources.file_refresh;
			this.menuRefresh.Name = "menuRefresh";
			this.menuRefresh.Size = new System.Drawing.Size(132, 22);
			this.menuRefresh.Text = "Refresh";
			this.menuRefresh.Click += new System.EventHandler(this.menuRefresh_Click);
			// 
			// m_caption
			// 
			this.m_caption.BackColor = System.Drawing.SystemColors.ControlDark;
			this.m_caption.Caption = "Format File";
			this.m_caption.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_caption.Image = global::Civ5NexusModes.Properties.Resources.formationedit;
			this.m_caption.Location = new System.Drawing.Point(0, 0);
			this.m_caption.Name = "m_caption";
			this.m_caption.Size = new System.Drawing.Size(264, 27);
			this.m_caption.TabIndex = 7;
			this.m_caption.Transparent = System.Drawing.Color.Magenta;
			// 
			// UnitFormationPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_FormationPropertiesPanel);
			this.Controls.Add(this.m_toolStrip);
			this.Controls.Add(this.m_statusStrip);
			this.Controls.Add(this.m_caption);
			this.Name = "UnitFormationPanel";
			this.Size = new System.Drawing.Size(264, 414);
			this.m_toolStrip.ResumeLayout(false);
			this.m_toolStrip.PerformLayout();
			this.m_statusStrip.ResumeLayout(false);
			this.m_statusStrip.PerformLayout();
			this.m_contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

		private System.Windows.Forms.FlowLayoutPanel m_FormationPropertiesPanel;
		private System.Windows.Forms.ToolStrip m_toolStrip;
		private System.Windows.Forms.ToolStripComboBox m_cmbFormation;
		private System.Windows.Forms.ToolStripButton m_btnNewFormation;
		private System.Windows.Forms.ToolStripButton m_btnSave;
		private System.Windows.Forms.StatusStrip m_statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel m_statusLabel;
		private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem menuEnableEdit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuRefresh;
		private Telterex.Framework.CaptionControl m_caption;
    }
}
