namespace Civ5NexusModes.UnitViewer {
	partial class NexusUnitViewer {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NexusUnitViewer));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnToggleInspector = new System.Windows.Forms.ToolStripButton();
			this.m_btnRefresh = new System.Windows.Forms.ToolStripSplitButton();
			this.m_btnRefreshEffects = new System.Windows.Forms.ToolStripMenuItem();
			this.m_btnReloadUnitAsset = new System.Windows.Forms.ToolStripMenuItem();
			this.m_btnReloadUnitLibrary = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.cmbUnitTypes = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.cmbEventCodes = new System.Windows.Forms.ToolStripComboBox();
			this.btnMacroEvents = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnPause = new System.Windows.Forms.ToolStripButton();
			this.btnResetUnit = new System.Windows.Forms.ToolStripButton();
			this.btnTimeScale = new System.Windows.Forms.ToolStripSplitButton();
			this.txtTimeScale = new System.Windows.Forms.ToolStripTextBox();
			this.menuEventCodeFilter = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menufilterEventCodes = new System.Windows.Forms.ToolStripMenuItem();
			this.splitterControl = new Telterex.Framework.SplitterControl();
			this.m_InspectorTabControl = new System.Windows.Forms.TabControl();
			this.m_StateWatchTab = new System.Windows.Forms.TabPage();
			this.stateWatcherPanel = new Civ5NexusModes.UnitViewer.StateWatcherPanel();
			this.m_FormationTab = new System.Windows.Forms.TabPage();
			this.m_FormationPanel = new Civ5NexusModes.UnitViewer.UnitFormationPanel();
			this.m_DamageStateTab = new System.Windows.Forms.TabPage();
			this.m_DamageStatePanel = new Civ5NexusModes.UnitViewer.DamageStatePanel();
			this.m_UnitView = new Telterex.Nexus.NexusView();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.m_btnPrimaryTeamColor = new System.Windows.Forms.ToolStripButton();
			this.m_btnBackgroundColor = new System.Windows.Forms.ToolStripButton();
			this.macroTimer = new System.Windows.Forms.Timer(this.components);
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.m_btnRefreshAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1.SuspendLayout();
			this.menuEventCodeFilter.SuspendLayout();
			this.splitterControl.Panel1.SuspendLayout();
			this.splitterControl.Panel2.SuspendLayout();
			this.splitterControl.SuspendLayout();
			this.m_InspectorTabControl.SuspendLayout();
			this.m_StateWatchTab.SuspendLayout();
			this.m_FormationTab.SuspendLayout();
			this.m_DamageStateTab.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnToggleInspector,
            this.m_btnRefresh,
            this.toolStripSeparator2,
            this.toolStripLabel1,
            this.cmbUnitTypes,
            this.toolStripLabel2,
            this.cmbEventCodes,
            this.btnMacroEvents,
            this.toolStripSeparator1,
            this.btnPause,
            this.btnResetUnit,
            this.btnTimeScale});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip1.Size = new System.Drawing.Size(865, 25);
			this.toolStrip1.TabIndex = 9;
			this.toolStrip1.Text = "toolStrip";
			// 
			// btnToggleInspector
			// 
			this.btnToggleInspector.Image = global::Civ5NexusModes.Properties.Resources.Webcontrol_Webpartzone;
			this.btnToggleInspector.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnToggleInspector.Name = "btnToggleInspector";
			this.btnToggleInspector.Size = new System.Drawing.Size(76, 22);
			this.btnToggleInspector.Text = "Inspector";
			this.btnToggleInspector.ToolTipText = "Toggle Inspector";
			this.btnToggleInspector.Click += new System.EventHandler(this.btnToggleInspector_Click);
			// 
			// m_btnRefresh
			// 
			this.m_btnRefresh.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_btnRefreshAll,
            this.toolStripSeparator3,
            this.m_btnRefreshEffects,
            this.m_btnReloadUnitAsset,
            this.m_btnReloadUnitLibrary});
			this.m_btnRefresh.Image = global::Civ5NexusModes.Properties.Resources.dir_refresh;
			this.m_btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnRefresh.Name = "m_btnRefresh";
			this.m_btnRefresh.Size = new System.Drawing.Size(78, 22);
			this.m_btnRefresh.Text = "Refresh";
			this.m_btnRefresh.ButtonClick += new System.EventHandler(this.m_btnRefresh_ButtonClick);
			// 
			// m_btnRefreshEffects
			// 
			this.m_btnRefreshEffects.Name = "m_btnRefreshEffects";
			this.m_btnRefreshEffects.Size = new System.Drawing.Size(177, 22);
			this.m_btnRefreshEffects.Text = "Refresh Effects";
			this.m_btnRefreshEffects.Click += new System.EventHandler(this.m_btnRefreshEffects_Click);
			// 
			// m_btnReloadUnitAsset
			// 
			this.m_btnReloadUnitAsset.Name = "m_btnReloadUnitAsset";
			this.m_btnReloadUnitAsset.Size = new System.Drawing.Size(177, 22);
			this.m_btnReloadUnitAsset.Text = "Refresh Unit Asset";
			this.m_btnReloadUnitAsset.Click += new System.EventHandler(this.m_btnReloadUnitAsset_Click);
			// 
			// m_btnReloadUnitLibrary
			// 
			this.m_btnReloadUnitLibrary.Name = "m_btnReloadUnitLibrary";
			this.m_btnReloadUnitLibrary.Size = new System.Drawing.Size(177, 22);
			this.m_btnReloadUnitLibrary.Text = "Refresh Unit Library";
			this.m_btnReloadUnitLibrary.Click += new System.EventHandler(this.m_btnReloadUnitLibrary_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(29, 22);
			this.toolStripLabel1.Text = "Unit";
			// 
			// cmbUnitTypes
			// 
			this.cmbUnitTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUnitTypes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmbUnitTypes.Name = "cmbUnitTypes";
			this.cmbUnitTypes.Size = new System.Drawing.Size(180, 25);
			this.cmbUnitTypes.SelectedIndexChanged += new System.EventHandler(this.cmbUnitTypes_SelectedIndexChanged);
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(67, 22);
			this.toolStripLabel2.Text = "Event Code";
			// 
			// cmbEventCodes
			// 
			this.cmbEventCodes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbEventCodes.Enabled = false;
			this.cmbEventCodes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmbEventCodes.Name = "cmbEventCodes";
			this.cmbEventCodes.Size = new System.Drawing.Size(160, 25);
			this.cmbEventCodes.SelectedIndexChanged += new System.EventHandler(this.cmbEventCodes_SelectedIndexChanged);
			// Mono raises MouseDown on the hosted ComboBox only, which has dropped its list on any button.
			this.cmbEventCodes.ComboBox.MouseDown += (s, e) => { if (e.Button == System.Windows.Forms.MouseButtons.Right) this.cmbEventCodes.ComboBox.DroppedDown = false; };
			this.cmbEventCodes.ComboBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmbEventCodes_MouseDown);
			// 
			// btnMacroEvents
			// 
			this.btnMacroEvents.Enabled = false;
			this.btnMacroEvents.Image = global::Civ5NexusModes.Properties.Resources.macroevents;
			this.btnMacroEvents.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnMacroEvents.Name = "btnMacroEvents";
			this.btnMacroEvents.Size = new System.Drawing.Size(32, 22);
			this.btnMacroEvents.ToolTipText = "Macro Event Code";
			this.btnMacroEvents.ButtonClick += new System.EventHandler(this.btnMacroEvents_ButtonClick);
			this.btnMacroEvents.DropDownOpening += new System.EventHandler(this.btnMacroEvents_DropDownOpening);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// btnPause
			// 
			this.btnPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnPause.Image = global::Civ5NexusModes.Properties.Resources.vcr_stop;
			this.btnPause.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnPause.Name = "btnPause";
			this.btnPause.Size = new System.Drawing.Size(23, 22);
			this.btnPause.Text = "Play";
			this.btnPause.ToolTipText = "Play or Pause";
			this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
			// 
			// btnResetUnit
			// 
			this.btnResetUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnResetUnit.Image = global::Civ5NexusModes.Properties.Resources.vcr_restart;
			this.btnResetUnit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnResetUnit.Name = "btnResetUnit";
			this.btnResetUnit.Size = new System.Drawing.Size(23, 22);
			this.btnResetUnit.Text = "Reset";
			this.btnResetUnit.Click += new System.EventHandler(this.btnResetUnit_Click);
			// 
			// btnTimeScale
			// 
			this.btnTimeScale.DropDownButtonWidth = 12;
			this.btnTimeScale.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtTimeScale});
			this.btnTimeScale.Image = ((System.Drawing.Image)(resources.GetObject("btnTimeScale.Image")));
			this.btnTimeScale.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnTimeScale.Name = "btnTimeScale";
			this.btnTimeScale.Size = new System.Drawing.Size(97, 22);
			this.btnTimeScale.Text = "Time Scale";
			this.btnTimeScale.ButtonClick += new System.EventHandler(this.btnTimeScale_ButtonClick);
			this.btnTimeScale.DropDownOpening += new System.EventHandler(this.btnTimeScale_DropDownOpening);
			// 
			// txtTimeScale
			// 
			this.txtTimeScale.Name = "txtTimeScale";
			this.txtTimeScale.Size = new System.Drawing.Size(100, 23);
			this.txtTimeScale.Leave += new System.EventHandler(this.txtTimeScale_Leave);
			this.txtTimeScale.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTimeScale_KeyDown);
			// 
			// menuEventCodeFilter
			// 
			this.menuEventCodeFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menufilterEventCodes});
			this.menuEventCodeFilter.Name = "menuEventCodeFilter";
			this.menuEventCodeFilter.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.menuEventCodeFilter.Size = new System.Drawing.Size(169, 26);
			this.menuEventCodeFilter.Opening += new System.ComponentModel.CancelEventHandler(this.menuEventCodeFilter_Opening);
			// 
			// menufilterEventCodes
			// 
			this.menufilterEventCodes.Checked = true;
			this.menufilterEventCodes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.menufilterEventCodes.Name = "menufilterEventCodes";
			this.menufilterEventCodes.Size = new System.Drawing.Size(168, 22);
			this.menufilterEventCodes.Text = "Filter Event Codes";
			this.menufilterEventCodes.Click += new System.EventHandler(this.menufilterEventCodes_Click);
			// 
			// splitterControl
			// 
			this.splitterControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitterControl.Location = new System.Drawing.Point(0, 25);
			this.splitterControl.Name = "splitterControl";
			// 
			// splitterControl.Panel1
			// 
			this.splitterControl.Panel1.Controls.Add(this.m_InspectorTabControl);
			this.splitterControl.Panel1Collapsed = true;
			// 
			// splitterControl.Panel2
			// 
			this.splitterControl.Panel2.Controls.Add(this.m_UnitView);
			this.splitterControl.Panel2.Controls.Add(this.statusStrip1);
			this.splitterControl.Size = new System.Drawing.Size(865, 436);
			this.splitterControl.SplitterDistance = 305;
			this.splitterControl.TabIndex = 10;
			// 
			// m_InspectorTabControl
			// 
			this.m_InspectorTabControl.Controls.Add(this.m_StateWatchTab);
			this.m_InspectorTabControl.Controls.Add(this.m_FormationTab);
			this.m_InspectorTabControl.Controls.Add(this.m_DamageStateTab);
			this.m_InspectorTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_InspectorTabControl.Location = new System.Drawing.Point(0, 0);
			this.m_InspectorTabControl.Name = "m_InspectorTabControl";
			this.m_InspectorTabControl.SelectedIndex = 0;
			this.m_InspectorTabControl.Size = new System.Drawing.Size(305, 100);
			this.m_InspectorTabControl.TabIndex = 0;
			// 
			// m_StateWatchTab
			// 
			this.m_StateWatchTab.Controls.Add(this.stateWatcherPanel);
			this.m_StateWatchTab.Location = new System.Drawing.Point(4, 22);
			this.m_StateWatchTab.Name = "m_StateWatchTab";
			this.m_StateWatchTab.Padding = new System.Windows.Forms.Padding(3);
			this.m_StateWatchTab.Size = new System.Drawing.Size(297, 74);
			this.m_StateWatchTab.TabIndex = 0;
			this.m_StateWatchTab.Text = "State Watcher";
			this.m_StateWatchTab.UseVisualStyleBackColor = true;
			// 
			// stateWatcherPanel
			// 
			this.stateWatcherPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.stateWatcherPanel.Location = new System.Drawing.Point(3, 3);
			this.stateWatcherPanel.Name = "stateWatcherPanel";
			this.stateWatcherPanel.Size = new System.Drawing.Size(291, 68);
			this.stateWatcherPanel.TabIndex = 0;
			this.stateWatcherPanel.UnitName = "";
			// 
			// m_FormationTab
			// 
			this.m_FormationTab.Controls.Add(this.m_FormationPanel);
			this.m_FormationTab.Location = new System.Drawing.Point(4, 22);
			this.m_FormationTab.Name = "m_FormationTab";
			this.m_FormationTab.Size = new System.Drawing.Size(297, 74);
			this.m_FormationTab.TabIndex = 1;
			this.m_FormationTab.Text = "Formation";
			this.m_FormationTab.UseVisualStyleBackColor = true;
			// 
			// m_FormationPanel
			// 
			this.m_FormationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_FormationPanel.Location = new System.Drawing.Point(0, 0);
			this.m_FormationPanel.Modified = false;
			this.m_FormationPanel.Name = "m_FormationPanel";
			this.m_FormationPanel.Size = new System.Drawing.Size(297, 74);
			this.m_FormationPanel.TabIndex = 0;
			// 
			// m_DamageStateTab
			// 
			this.m_DamageStateTab.Controls.Add(this.m_DamageStatePanel);
			this.m_DamageStateTab.Location = new System.Drawing.Point(4, 22);
			this.m_DamageStateTab.Name = "m_DamageStateTab";
			this.m_DamageStateTab.Padding = new System.Windows.Forms.Padding(3);
			this.m_DamageStateTab.Size = new System.Drawing.Size(297, 74);
			this.m_DamageStateTab.TabIndex = 2;
			this.m_DamageStateTab.Text = "Damage";
			this.m_DamageStateTab.UseVisualStyleBackColor = true;
			// 
			// m_DamageStatePanel
			// 
			this.m_DamageStatePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_DamageStatePanel.Location = new System.Drawing.Point(3, 3);
			this.m_DamageStatePanel.Name = "m_DamageStatePanel";
			this.m_DamageStatePanel.Size = new System.Drawing.Size(291, 68);
			this.m_DamageStatePanel.TabIndex = 0;
			// 
			// m_UnitView
			// 
			this.m_UnitView.BackColor = System.Drawing.Color.Black;
			this.m_UnitView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_UnitView.Location = new System.Drawing.Point(0, 0);
			this.m_UnitView.MinimumSize = new System.Drawing.Size(32, 32);
			this.m_UnitView.Name = "m_UnitView";
			this.m_UnitView.Size = new System.Drawing.Size(865, 414);
			this.m_UnitView.TabIndex = 0;
			this.m_UnitView.TabStop = false;
			this.m_UnitView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_UnitView_MouseMove);
			this.m_UnitView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_UnitView_MouseDown);
			this.m_UnitView.Resize += new System.EventHandler(this.m_UnitView_Resize);
			this.m_UnitView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_UnitView_MouseUp);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_btnPrimaryTeamColor,
            this.m_btnBackgroundColor});
			this.statusStrip1.Location = new System.Drawing.Point(0, 414);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(865, 22);
			this.statusStrip1.TabIndex = 1;
			this.statusStrip1.Text = "statusStrip";
			// 
			// m_btnPrimaryTeamColor
			// 
			this.m_btnPrimaryTeamColor.BackColor = System.Drawing.SystemColors.Control;
			this.m_btnPrimaryTeamColor.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPrimaryTeamColor.Image")));
			this.m_btnPrimaryTeamColor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnPrimaryTeamColor.Name = "m_btnPrimaryTeamColor";
			this.m_btnPrimaryTeamColor.Size = new System.Drawing.Size(89, 20);
			this.m_btnPrimaryTeamColor.Text = "Team Color";
			this.m_btnPrimaryTeamColor.ToolTipText = "Primary Team Color";
			this.m_btnPrimaryTeamColor.Click += new System.EventHandler(this.m_btnPrimaryTeamColor_Click);
			// 
			// m_btnBackgroundColor
			// 
			this.m_btnBackgroundColor.BackColor = System.Drawing.SystemColors.Control;
			this.m_btnBackgroundColor.Image = ((System.Drawing.Image)(resources.GetObject("m_btnBackgroundColor.Image")));
			this.m_btnBackgroundColor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnBackgroundColor.Name = "m_btnBackgroundColor";
			this.m_btnBackgroundColor.Size = new System.Drawing.Size(123, 20);
			this.m_btnBackgroundColor.Text = "Background Color";
			this.m_btnBackgroundColor.Click += new System.EventHandler(this.m_btnBackgroundColor_Click);
			// 
			// macroTimer
			// 
			this.macroTimer.Tick += new System.EventHandler(this.macroTimer_Tick);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(174, 6);
			// 
			// m_btnRefreshAll
			// 
			this.m_btnRefreshAll.Name = "m_btnRefreshAll";
			this.m_btnRefreshAll.Size = new System.Drawing.Size(177, 22);
			this.m_btnRefreshAll.Text = "Refresh All";
			this.m_btnRefreshAll.Click += new System.EventHandler(this.m_btnRefreshAll_Click);
			// 
			// NexusUnitViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(865, 461);
			this.Controls.Add(this.splitterControl);
			this.Controls.Add(this.toolStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "NexusUnitViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Nexus Unit Viewer";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NexusUnitViewer_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NexusUnitViewer_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NexusUnitViewer_KeyDown);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.menuEventCodeFilter.ResumeLayout(false);
			this.splitterControl.Panel1.ResumeLayout(false);
			this.splitterControl.Panel2.ResumeLayout(false);
			this.splitterControl.Panel2.PerformLayout();
			this.splitterControl.ResumeLayout(false);
			this.m_InspectorTabControl.ResumeLayout(false);
			this.m_StateWatchTab.ResumeLayout(false);
			this.m_FormationTab.ResumeLayout(false);
			this.m_DamageStateTab.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private Telterex.Nexus.NexusView m_UnitView;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private Telterex.Framework.SplitterControl splitterControl;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripComboBox cmbUnitTypes;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private System.Windows.Forms.ToolStripComboBox cmbEventCodes;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton btnPause;
		private System.Windows.Forms.ToolStripButton btnResetUnit;
		private System.Windows.Forms.ToolStripSplitButton btnTimeScale;
		private System.Windows.Forms.ToolStripTextBox txtTimeScale;
		private System.Windows.Forms.ToolStripButton btnToggleInspector;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.TabControl m_InspectorTabControl;
		private System.Windows.Forms.TabPage m_StateWatchTab;
		private StateWatcherPanel stateWatcherPanel;
		private System.Windows.Forms.ContextMenuStrip menuEventCodeFilter;
		private System.Windows.Forms.ToolStripMenuItem menufilterEventCodes;
		private System.Windows.Forms.TabPage m_FormationTab;
		private UnitFormationPanel m_FormationPanel;
		private System.Windows.Forms.TabPage m_DamageStateTab;
		private DamageStatePanel m_DamageStatePanel;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripButton m_btnPrimaryTeamColor;
		private System.Windows.Forms.ToolStripButton m_btnBackgroundColor;
		private System.Windows.Forms.ToolStripSplitButton btnMacroEvents;
		private System.Windows.Forms.Timer macroTimer;
		private System.Windows.Forms.ToolStripSplitButton m_btnRefresh;
		private System.Windows.Forms.ToolStripMenuItem m_btnRefreshEffects;
		private System.Windows.Forms.ToolStripMenuItem m_btnReloadUnitAsset;
		private System.Windows.Forms.ToolStripMenuItem m_btnReloadUnitLibrary;
		private System.Windows.Forms.ToolStripMenuItem m_btnRefreshAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
	}
}
