namespace FireGraphics.RenderView
{
    partial class RenderForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnTrackMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmbEventCodes = new System.Windows.Forms.ToolStripComboBox();
            this.cmbTrackMasks = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BoneDisplay = new System.Windows.Forms.ToolStripSplitButton();
            this.BoneShowPoints = new System.Windows.Forms.ToolStripMenuItem();
            this.BoneShowAxis = new System.Windows.Forms.ToolStripMenuItem();
            this.BoneShowConnections = new System.Windows.Forms.ToolStripMenuItem();
            this.BoneShowLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.BoneShowPositions = new System.Windows.Forms.ToolStripMenuItem();
            this.BoneShowIndices = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BoneFilter = new System.Windows.Forms.ToolStripTextBox();
            this.RendererSettings = new System.Windows.Forms.ToolStripButton();
            this.FPSToggle = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.captionControl = new Telterex.Framework.AssetProviderCaption();
            this.nexusView = new Telterex.Nexus.NexusView();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStrip
            //
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.btnTrackMode,
            this.cmbEventCodes,
            this.cmbTrackMasks,
            this.toolStripSeparator2,
            this.BoneDisplay,
            this.RendererSettings,
            this.FPSToggle} );
            this.toolStrip.Location = new System.Drawing.Point( 0, 27 );
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size( 652, 25 );
            this.toolStrip.TabIndex = 3;
            this.toolStrip.Text = "toolStrip1";
            //
            // btnTrackMode
            //
            this.btnTrackMode.Enabled = false;
            this.btnTrackMode.Image = global::FireGraphics.Properties.Resources.animate_mode;
            this.btnTrackMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTrackMode.Name = "btnTrackMode";
            this.btnTrackMode.Size = new System.Drawing.Size( 70, 22 );
            this.btnTrackMode.Text = "Default";
            this.btnTrackMode.DropDownOpening += new System.EventHandler( this.btnTrackMode_DropDownOpening );
            //
            // cmbEventCodes
            //
            this.cmbEventCodes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEventCodes.Enabled = false;
            this.cmbEventCodes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmbEventCodes.Name = "cmbEventCodes";
            this.cmbEventCodes.Size = new System.Drawing.Size( 160, 25 );
            this.cmbEventCodes.SelectedIndexChanged += new System.EventHandler( this.cmbEventCodes_SelectedIndexChanged );
            //
            // cmbTrackMasks
            //
            this.cmbTrackMasks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTrackMasks.Enabled = false;
            this.cmbTrackMasks.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmbTrackMasks.Name = "cmbTrackMasks";
            this.cmbTrackMasks.Size = new System.Drawing.Size( 160, 25 );
            this.cmbTrackMasks.SelectedIndexChanged += new System.EventHandler( this.cmbTrackMasks_SelectedIndexChanged );
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size( 6, 25 );
            //
            // BoneDisplay
            //
            this.BoneDisplay.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.BoneShowPoints,
            this.BoneShowAxis,
            this.BoneShowConnections,
            this.BoneShowLabels,
            this.BoneShowPositions,
            this.BoneShowIndices,
            this.toolStripSeparator1,
            this.BoneFilter} );
            this.BoneDisplay.Image = global::FireGraphics.Properties.Resources.bone_icon;
            this.BoneDisplay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BoneDisplay.Name = "BoneDisplay";
            this.BoneDisplay.Size = new System.Drawing.Size( 101, 22 );
            this.BoneDisplay.Text = "Bone Display";
            this.BoneDisplay.ButtonClick += new System.EventHandler( this.BoneDisplay_ButtonClick );
            //
            // BoneShowPoints
            //
            this.BoneShowPoints.CheckOnClick = true;
            this.BoneShowPoints.Name = "BoneShowPoints";
            this.BoneShowPoints.Size = new System.Drawing.Size( 163, 22 );
            this.BoneShowPoints.Text = "Show Points";
            this.BoneShowPoints.CheckedChanged += new System.EventHandler( this.BoneShowPoints_CheckedChanged );
            //
            // BoneShowAxis
            //
            this.BoneShowAxis.CheckOnClick = true;
            this.BoneShowAxis.Name = "BoneShowAxis";
            this.BoneShowAxis.Size = new System.Drawing.Size( 163, 22 );
            this.BoneShowAxis.Text = "Show Axes";
            this.BoneShowAxis.CheckedChanged += new System.EventHandler( this.BoneShowAxis_CheckedChanged );
            //
            // BoneShowConnections
            //
            this.BoneShowConnections.CheckOnClick = true;
            this.BoneShowConnections.Name = "BoneShowConnections";
            this.BoneShowConnections.Size = new System.Drawing.Size( 163, 22 );
            this.BoneShowConnections.Text = "Show Connections";
            this.BoneShowConnections.CheckedChanged += new System.EventHandler( this.BoneShowConnections_CheckedChanged );
            //
            // BoneShowLabels
            //
            this.BoneShowLabels.CheckOnClick = true;
            this.BoneShowLabels.Name = "BoneShowLabels";
            this.BoneShowLabels.Size = new System.Drawing.Size( 163, 22 );
            this.BoneShowLabels.Text = "Show Labels";
            this.BoneShowLabels.CheckedChanged += new System.EventHandler( this.BoneShowLabels_CheckedChanged );
            //
            // BoneShowPositions
            //
            this.BoneShowPositions.CheckOnClick = true;
            this.BoneShowPositions.Name = "BoneShowPositions";
            this.BoneShowPositions.Size = new System.Drawing.Size( 163, 22 );
            this.BoneShowPositions.Text = "Show Positions";
            this.BoneShowPositions.CheckedChanged += new System.EventHandler( this.BoneShowPositions_CheckedChanged );
            //
            // BoneShowIndices
            //
            this.BoneShowIndices.CheckOnClick = true;
            this.BoneShowIndices.Name = "BoneShowIndices";
            this.BoneShowIndices.Size = new System.Drawing.Size( 163, 22 );
            this.BoneShowIndices.Text = "Show Indices";
            this.BoneShowIndices.CheckedChanged += new System.EventHandler( this.BoneShowIndices_CheckedChanged );
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size( 160, 6 );
            //
            // BoneFilter
            //
            this.BoneFilter.Name = "BoneFilter";
            this.BoneFilter.Size = new System.Drawing.Size( 100, 20 );
            this.BoneFilter.TextChanged += new System.EventHandler( this.BoneFilter_TextChanged );
            //
            // RendererSettings
            //
            this.RendererSettings.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.RendererSettings.Enabled = false;
            this.RendererSettings.Image = global::FireGraphics.Properties.Resources.VSObject_Properties_Shortcut;
            this.RendererSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RendererSettings.Name = "RendererSettings";
            this.RendererSettings.Size = new System.Drawing.Size( 103, 22 );
            this.RendererSettings.Text = "Render Settings";
            this.RendererSettings.ToolTipText = "Opens the Renderer Settings Dialog";
            this.RendererSettings.Click += new System.EventHandler( this.RendererSettings_Click );
            //
            // FPSToggle
            //
            this.FPSToggle.CheckOnClick = true;
            this.FPSToggle.Image = global::FireGraphics.Properties.Resources.trigger;
            this.FPSToggle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FPSToggle.Name = "FPSToggle";
            this.FPSToggle.Size = new System.Drawing.Size( 83, 20 );
            this.FPSToggle.Text = "Toggle FPS";
            this.FPSToggle.Click += new System.EventHandler( this.FPSToggle_Click );
            //
            // statusStrip
            //
            this.statusStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.statusProgress,
            this.statusLabel} );
            this.statusStrip.Location = new System.Drawing.Point( 0, 378 );
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size( 652, 22 );
            this.statusStrip.TabIndex = 4;
            this.statusStrip.Text = "statusStrip1";
            //
            // statusProgress
            //
            this.statusProgress.Name = "statusProgress";
            this.statusProgress.Size = new System.Drawing.Size( 100, 16 );
            this.statusProgress.Visible = false;
            //
            // statusLabel
            //
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size( 46, 17 );
            this.statusLabel.Text = "Pending";
            //
            // captionControl
            //
            this.captionControl.BackColor = System.Drawing.SystemColors.ControlDark;
            this.captionControl.Caption = "";
            this.captionControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.captionControl.Image = global::FireGraphics.Properties.Resources.PieChart3D;
            this.captionControl.Location = new System.Drawing.Point( 0, 0 );
            this.captionControl.Name = "captionControl";
            this.captionControl.Size = new System.Drawing.Size( 652, 27 );
            this.captionControl.TabIndex = 2;
            this.captionControl.Transparent = System.Drawing.Color.Magenta;
            //
            // nexusView
            //
            this.nexusView.BackColor = System.Drawing.Color.Black;
            this.nexusView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nexusView.Location = new System.Drawing.Point( 0, 52 );
            this.nexusView.MinimumSize = new System.Drawing.Size( 32, 32 );
            this.nexusView.Name = "nexusView";
            this.nexusView.Size = new System.Drawing.Size( 652, 326 );
            this.nexusView.TabIndex = 5;
            this.nexusView.Resize += new System.EventHandler( this.nexusView_Resize );
            //
            // RenderForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 652, 400 );
            this.Controls.Add( this.nexusView );
            this.Controls.Add( this.statusStrip );
            this.Controls.Add( this.toolStrip );
            this.Controls.Add( this.captionControl );
            this.MinimumSize = new System.Drawing.Size( 294, 263 );
            this.Name = "RenderForm";
            this.Text = "3D View";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.RenderForm_FormClosed );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.RenderForm_FormClosing );
            this.toolStrip.ResumeLayout( false );
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout( false );
            this.statusStrip.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();
        }
        #endregion

        private Telterex.Framework.AssetProviderCaption captionControl;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.StatusStrip statusStrip;
        private Telterex.Nexus.NexusView nexusView;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripProgressBar statusProgress;
        private System.Windows.Forms.ToolStripButton RendererSettings;
        private System.Windows.Forms.ToolStripSplitButton BoneDisplay;
        private System.Windows.Forms.ToolStripMenuItem BoneShowPoints;
        private System.Windows.Forms.ToolStripMenuItem BoneShowAxis;
        private System.Windows.Forms.ToolStripMenuItem BoneShowLabels;
        private System.Windows.Forms.ToolStripMenuItem BoneShowConnections;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripTextBox BoneFilter;
        private System.Windows.Forms.ToolStripMenuItem BoneShowPositions;
        private System.Windows.Forms.ToolStripButton FPSToggle;
        private System.Windows.Forms.ToolStripMenuItem BoneShowIndices;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripDropDownButton btnTrackMode;
        private System.Windows.Forms.ToolStripComboBox cmbEventCodes;
        private System.Windows.Forms.ToolStripComboBox cmbTrackMasks;
    }
}
