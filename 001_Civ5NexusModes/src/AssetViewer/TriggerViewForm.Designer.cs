namespace Civ5NexusModes.AssetViewer
{
	partial class TriggerViewForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( TriggerViewForm ) );
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.buttonOpen = new Telterex.Framework.ToolStripOpenButton();
			this.buttonSave = new Telterex.Framework.ToolStripSaveButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.butUndo = new System.Windows.Forms.ToolStripButton();
			this.butRedo = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.butShowProperties = new System.Windows.Forms.ToolStripButton();
			this.btnTriggerSounds = new System.Windows.Forms.ToolStripButton();
			this.btnSimSettings = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.butTrackBegin = new System.Windows.Forms.ToolStripButton();
			this.butTrackPlay = new System.Windows.Forms.ToolStripButton();
			this.butTrackStop = new System.Windows.Forms.ToolStripButton();
			this.butTrackEnd = new System.Windows.Forms.ToolStripButton();
			this.butTrackLoop = new System.Windows.Forms.ToolStripButton();
			this.butTrackRegion = new System.Windows.Forms.ToolStripButton();
			this.btnTimeScale = new System.Windows.Forms.ToolStripSplitButton();
			this.txtTimeScale = new System.Windows.Forms.ToolStripTextBox();
			this.buttonValidate = new System.Windows.Forms.ToolStripButton();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.stripSourceStatus = new Telterex.Framework.ToolStripSourceControlFile();
			this.stripLinkedAsset = new System.Windows.Forms.ToolStripStatusLabel();
			this.labelCurrentTime = new System.Windows.Forms.ToolStripStatusLabel();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.popupTrack = new System.Windows.Forms.ContextMenuStrip( this.components );
			this.menuKeys = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuPlayTrack = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSetDuration = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuAddTrack = new System.Windows.Forms.ToolStripMenuItem();
			this.menuRenameTrack = new System.Windows.Forms.ToolStripMenuItem();
			this.menuRemoveTrack = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuPasteKey = new System.Windows.Forms.ToolStripMenuItem();
			this.popupKeys = new System.Windows.Forms.ContextMenuStrip( this.components );
			this.menuSetTimeTriggerDuration = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCutKey = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCopyKey = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDeleteKey = new System.Windows.Forms.ToolStripMenuItem();
			this.splitterControl = new Telterex.Framework.SplitterControl();
			this.splitterControl1 = new Telterex.Framework.SplitterControl();
			this.timeLineControl = new Telterex.Framework.TimeLineControl();
			this.triggerList = new Telterex.Framework.ScrollableList();
			this.soundCaption = new Telterex.Framework.CaptionControl();
			this.propertyGrid = new Telterex.Framework.PropertyGridEx();
			this.captionControl = new Telterex.Framework.AssetProviderCaption();
			this.toolStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.popupTrack.SuspendLayout();
			this.popupKeys.SuspendLayout();
			this.splitterControl.Panel1.SuspendLayout();
			this.splitterControl.Panel2.SuspendLayout();
			this.splitterControl.SuspendLayout();
			this.splitterControl1.Panel1.SuspendLayout();
			this.splitterControl1.Panel2.SuspendLayout();
			this.splitterControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.buttonOpen,
			this.buttonSave,
			this.toolStripSeparator1,
			this.butUndo,
			this.butRedo,
			this.toolStripSeparator3,
			this.butShowProperties,
			this.btnTriggerSounds,
			this.btnSimSettings,
			this.toolStripSeparator6,
			this.butTrackBegin,
			this.butTrackPlay,
			this.butTrackStop,
			this.butTrackEnd,
			this.butTrackLoop,
			this.butTrackRegion,
			this.btnTimeScale,
			this.buttonValidate} );
			this.toolStrip.Location = new System.Drawing.Point( 0, 27 );
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip.Size = new System.Drawing.Size( 975, 25 );
			this.toolStrip.TabIndex = 3;
			this.toolStrip.Text = "toolStrip1";
			// 
			// buttonOpen
			// 
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Size = new System.Drawing.Size( 68, 22 );
			this.buttonOpen.Text = "Open";
			this.buttonOpen.CommandOpenByFile += new System.EventHandler( this.buttonOpen_CommandOpenByFile );
			this.buttonOpen.CommandNewPressed += new System.EventHandler( this.buttonOpen_CommandNewPressed );
			this.buttonOpen.CommandOpenPressed += new System.EventHandler( this.buttonOpen_CommandOpenPressed );
			// 
			// buttonSave
			// 
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size( 63, 22 );
			this.buttonSave.SupportsSaveAll = true;
			this.buttonSave.Text = "Save";
			this.buttonSave.CommandSavePressed += new System.EventHandler( this.buttonSave_CommandSavePressed );
			this.buttonSave.CommandSaveAsPressed += new System.EventHandler( this.buttonSave_CommandSaveAsPressed );
			this.buttonSave.CommandSaveAllPressed += new System.EventHandler( this.buttonSave_CommandSaveAllPressed );
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size( 6, 25 );
			// 
			// butUndo
			// 
			this.butUndo.Enabled = false;
			this.butUndo.Image = global::Civ5NexusModes.Properties.Resources.undo_edit;
			this.butUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.butUndo.Name = "butUndo";
			this.butUndo.Size = new System.Drawing.Size( 56, 22 );
			this.butUndo.Text = "Undo";
			this.butUndo.ToolTipText = "Undo (Ctrl+Z)";
			this.butUndo.Click += new System.EventHandler( this.butUndo_Click );
			// 
			// butRedo
			// 
			this.butRedo.Enabled = false;
			this.butRedo.Image = global::Civ5NexusModes.Properties.Resources.redo_edit;
			this.butRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.butRedo.Name = "butRedo";
			this.butRedo.Size = new System.Drawing.Size( 54, 22 );
			this.butRedo.Text = "Redo";
			this.butRedo.ToolTipText = "Redo  (Ctrl+Y)";
			this.butRedo.Click += new System.EventHandler( this.butRedo_Click );
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size( 6, 25 );
			// 
			// butShowProperties
			// 
			this.butShowProperties.Image = global::Civ5NexusModes.Properties.Resources.properties;
			this.butShowProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.butShowProperties.Name = "butShowProperties";
			this.butShowProperties.Size = new System.Drawing.Size( 80, 22 );
			this.butShowProperties.Text = "Properties";
			this.butShowProperties.ToolTipText = "Show or Hide Properties";
			this.butShowProperties.Click += new System.EventHandler( this.butShowProperties_Click );
			// 
			// btnTriggerSounds
			// 
			this.btnTriggerSounds.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnTriggerSounds.Image = global::Civ5NexusModes.Properties.Resources.trig_slist;
			this.btnTriggerSounds.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnTriggerSounds.Name = "btnTriggerSounds";
			this.btnTriggerSounds.Size = new System.Drawing.Size( 23, 22 );
			this.btnTriggerSounds.Text = "Animation Sounds";
			this.btnTriggerSounds.ToolTipText = "Show Animation Sounds";
			this.btnTriggerSounds.Click += new System.EventHandler( this.btnTriggerSounds_Click );
			// 
			// btnSimSettings
			// 
			this.btnSimSettings.Image = global::Civ5NexusModes.Properties.Resources.finger_point;
			this.btnSimSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSimSettings.Name = "btnSimSettings";
			this.btnSimSettings.Size = new System.Drawing.Size( 92, 22 );
			this.btnSimSettings.Text = "Sim Settings";
			this.btnSimSettings.Click += new System.EventHandler( this.btnSimSettings_Click );
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size( 6, 25 );
			// 
			// butTrackBegin
			// 
			this.butTrackBegin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.butTrackBegin.Image = global::Civ5NexusModes.Properties.Resources.vcr_begin;
			this.butTrackBegin.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.butTrackBegin.Name = "butTrackBegin";
			this.butTrackBegin.Size = new System.Drawing.Size( 23, 22 );
			this.butTrackBegin.Text = "Begin";
			this.butTrackBegin.ToolTipText = "Begin  (B)";
			this.butTrackBegin.Click += new System.EventHandler( this.butTrackBegin_Click );
			// 
			// butTrackPlay
			// 
			this.butTrackPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.butTrackPlay.Image = global::Civ5NexusModes.Properties.Resources.vcr_play;
			this.butTrackPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.butTrackPlay.Name = "butTrackPlay";
			this.butTrackPlay.Size = new System.Drawing.Size( 23, 22 );
			this.butTrackPlay.Text = "Play";
			this.butTrackPlay.ToolTipText = "Toggle Play (Space)";
			this.butTrackPlay.Click += new System.EventHandler( this.butTrackPlay_Click );
			// 
			// butTrackStop
			// 
			this.butTrackStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.butTrackStop.Image = global::Civ5NexusModes.Properties.Resources.vcr_stop;
			this.butTrackStop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.butTrackStop.Name = "butTrackStop";
			this.butTrackStop.Size = new System.Drawing.Size( 23, 22 );
			this.butTrackStop.Text = "Stop";
			this.butTrackStop.Click += new System.EventHandler( this.butTrackStop_Click );
			// 
			// butTrackEnd
			// 
			this.butTrackEnd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.butTrackEnd.Image = global::Civ5NexusModes.Properties.Resources.vcr_end;
			this.butTrackEnd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.butTrackEnd.Name = "butTrackEnd";
			this.butTrackEnd.Size = new System.Drawing.Size( 23, 22 );
			this.butTrackEnd.Text = "End";
			this.butTrackEnd.Click += new System.EventHandler( this.butTrackEnd_Click );
			// 
			// butTrackLoop
			// 
			this.butTrackLoop.Image = global::Civ5NexusModes.Properties.Resources.vcr_restart;
			this.butTrackLoop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.butTrackLoop.Name = "butTrackLoop";
			this.butTrackLoop.Size = new System.Drawing.Size( 54, 22 );
			this.butTrackLoop.Text = "Loop";
			this.butTrackLoop.ToolTipText = "Toggle looping of selected track range";
			this.butTrackLoop.Click += new System.EventHandler( this.butTrackLoop_Click );
			// 
			// butTrackRegion
			// 
			this.butTrackRegion.Image = global::Civ5NexusModes.Properties.Resources.vcr_region;
			this.butTrackRegion.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.butTrackRegion.Name = "butTrackRegion";
			this.butTrackRegion.Size = new System.Drawing.Size( 89, 22 );
			this.butTrackRegion.Text = "Play Region";
			this.butTrackRegion.ToolTipText = "Toggle visiblility of playback region";
			this.butTrackRegion.Click += new System.EventHandler( this.butTrackRegion_Click );
			// 
			// btnTimeScale
			// 
			this.btnTimeScale.DropDownButtonWidth = 12;
			this.btnTimeScale.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.txtTimeScale} );
			this.btnTimeScale.Image = ( (System.Drawing.Image)( resources.GetObject( "btnTimeScale.Image" ) ) );
			this.btnTimeScale.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnTimeScale.Name = "btnTimeScale";
			this.btnTimeScale.Size = new System.Drawing.Size( 97, 22 );
			this.btnTimeScale.Text = "Time Scale";
			this.btnTimeScale.ButtonClick += new System.EventHandler( this.btnTimeScale_ButtonClick );
			// 
			// txtTimeScale
			// 
			this.txtTimeScale.Name = "txtTimeScale";
			this.txtTimeScale.Size = new System.Drawing.Size( 100, 23 );
			this.txtTimeScale.Leave += new System.EventHandler( this.txtTimeScale_Leave );
			this.txtTimeScale.KeyDown += new System.Windows.Forms.KeyEventHandler( this.txtTimeScale_KeyDown );
			// 
			// buttonValidate
			// 
			this.buttonValidate.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.buttonValidate.Image = global::Civ5NexusModes.Properties.Resources.OK;
			this.buttonValidate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonValidate.Name = "buttonValidate";
			this.buttonValidate.Size = new System.Drawing.Size( 69, 22 );
			this.buttonValidate.Text = "Validate";
			this.buttonValidate.Click += new System.EventHandler( this.buttonValidate_Click );
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.stripSourceStatus,
			this.stripLinkedAsset,
			this.labelCurrentTime} );
			this.statusStrip.Location = new System.Drawing.Point( 0, 353 );
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size( 975, 22 );
			this.statusStrip.TabIndex = 4;
			this.statusStrip.Text = "statusStrip1";
			// 
			// stripSourceStatus
			// 
			this.stripSourceStatus.AssetProvider = null;
			this.stripSourceStatus.DoubleClickEnabled = true;
			this.stripSourceStatus.Image = ( (System.Drawing.Image)( resources.GetObject( "stripSourceStatus.Image" ) ) );
			this.stripSourceStatus.IsLink = true;
			this.stripSourceStatus.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.stripSourceStatus.Name = "stripSourceStatus";
			this.stripSourceStatus.Size = new System.Drawing.Size( 55, 17 );
			this.stripSourceStatus.Text = "Ready";
			this.stripSourceStatus.ToolTipText = "Dbl-Click to enable edit or Right-Click for options";
			// 
			// stripLinkedAsset
			// 
			this.stripLinkedAsset.Image = global::Civ5NexusModes.Properties.Resources.Hyperlink;
			this.stripLinkedAsset.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.stripLinkedAsset.Name = "stripLinkedAsset";
			this.stripLinkedAsset.Size = new System.Drawing.Size( 64, 17 );
			this.stripLinkedAsset.Text = "No Link";
			// 
			// labelCurrentTime
			// 
			this.labelCurrentTime.BackColor = System.Drawing.Color.Gray;
			this.labelCurrentTime.ForeColor = System.Drawing.Color.White;
			this.labelCurrentTime.Name = "labelCurrentTime";
			this.labelCurrentTime.Size = new System.Drawing.Size( 58, 17 );
			this.labelCurrentTime.Text = "0:00:00:00";
			// 
			// openFileDialog
			// 
			this.openFileDialog.DefaultExt = "dge";
			this.openFileDialog.Filter = "Animation Trigger Files (*.ftsxml)|*.ftsxml|All Files (*.*)|*.*";
			this.openFileDialog.Title = "Open Animation Trigger File";
			// 
			// popupTrack
			// 
			this.popupTrack.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.menuKeys,
			this.toolStripSeparator2,
			this.menuPlayTrack,
			this.menuSetDuration,
			this.toolStripSeparator5,
			this.menuAddTrack,
			this.menuRenameTrack,
			this.menuRemoveTrack,
			this.toolStripSeparator4,
			this.menuPasteKey} );
			this.popupTrack.Name = "popupTrack";
			this.popupTrack.Size = new System.Drawing.Size( 213, 176 );
			this.popupTrack.Opening += new System.ComponentModel.CancelEventHandler( this.popupTrack_Opening );
			this.popupTrack.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler( this.popupTrack_Closing );
			// 
			// menuKeys
			// 
			this.menuKeys.Name = "menuKeys";
			this.menuKeys.Size = new System.Drawing.Size( 212, 22 );
			this.menuKeys.Text = "Keys";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size( 209, 6 );
			// 
			// menuPlayTrack
			// 
			this.menuPlayTrack.Enabled = false;
			this.menuPlayTrack.Image = global::Civ5NexusModes.Properties.Resources.vcr_play;
			this.menuPlayTrack.Name = "menuPlayTrack";
			this.menuPlayTrack.Size = new System.Drawing.Size( 212, 22 );
			this.menuPlayTrack.Text = "Play Track";
			this.menuPlayTrack.Click += new System.EventHandler( this.menuPlayTrack_Click );
			// 
			// menuSetDuration
			// 
			this.menuSetDuration.Name = "menuSetDuration";
			this.menuSetDuration.Size = new System.Drawing.Size( 212, 22 );
			this.menuSetDuration.Text = "Set Duration to Animation";
			this.menuSetDuration.Click += new System.EventHandler( this.menuSetDuration_Click );
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size( 209, 6 );
			// 
			// menuAddTrack
			// 
			this.menuAddTrack.Name = "menuAddTrack";
			this.menuAddTrack.Size = new System.Drawing.Size( 212, 22 );
			this.menuAddTrack.Text = "&Add Track";
			// 
			// menuRenameTrack
			// 
			this.menuRenameTrack.Name = "menuRenameTrack";
			this.menuRenameTrack.Size = new System.Drawing.Size( 212, 22 );
			this.menuRenameTrack.Text = "&Rename Track";
			// 
			// menuRemoveTrack
			// 
			this.menuRemoveTrack.Name = "menuRemoveTrack";
			this.menuRemoveTrack.Size = new System.Drawing.Size( 212, 22 );
			this.menuRemoveTrack.Text = "Remove Track";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size( 209, 6 );
			// 
			// menuPasteKey
			// 
			this.menuPasteKey.Image = global::Civ5NexusModes.Properties.Resources.Paste;
			this.menuPasteKey.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuPasteKey.Name = "menuPasteKey";
			this.menuPasteKey.ShortcutKeyDisplayString = "Ctrl+V";
			this.menuPasteKey.ShowShortcutKeys = false;
			this.menuPasteKey.Size = new System.Drawing.Size( 212, 22 );
			this.menuPasteKey.Text = "Paste Keys";
			this.menuPasteKey.Click += new System.EventHandler( this.menuPasteKey_Click );
			// 
			// popupKeys
			// 
			this.popupKeys.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.menuSetTimeTriggerDuration,
			this.toolStripSeparator8,
			this.menuCutKey,
			this.menuCopyKey,
			this.toolStripSeparator7,
			this.menuDeleteKey} );
			this.popupKeys.Name = "popupKeys";
			this.popupKeys.Size = new System.Drawing.Size( 166, 104 );
			this.popupKeys.Opening += new System.ComponentModel.CancelEventHandler( this.popupKeys_Opening );
			// 
			// menuSetTimeTriggerDuration
			// 
			this.menuSetTimeTriggerDuration.Image = global::Civ5NexusModes.Properties.Resources.trigger;
			this.menuSetTimeTriggerDuration.Name = "menuSetTimeTriggerDuration";
			this.menuSetTimeTriggerDuration.Size = new System.Drawing.Size( 165, 22 );
			this.menuSetTimeTriggerDuration.Text = "Set time duration";
			this.menuSetTimeTriggerDuration.Click += new System.EventHandler( this.menuSetTimeTriggerDuration_Click );
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size( 162, 6 );
			// 
			// menuCutKey
			// 
			this.menuCutKey.Image = global::Civ5NexusModes.Properties.Resources.Cut;
			this.menuCutKey.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuCutKey.Name = "menuCutKey";
			this.menuCutKey.ShortcutKeyDisplayString = "Ctrl+X";
			this.menuCutKey.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X ) ) );
			this.menuCutKey.Size = new System.Drawing.Size( 165, 22 );
			this.menuCutKey.Text = "Cut";
			this.menuCutKey.Click += new System.EventHandler( this.menuCutKey_Click );
			// 
			// menuCopyKey
			// 
			this.menuCopyKey.Image = global::Civ5NexusModes.Properties.Resources.Copy;
			this.menuCopyKey.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuCopyKey.Name = "menuCopyKey";
			this.menuCopyKey.ShortcutKeyDisplayString = "Ctrl+C";
			this.menuCopyKey.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C ) ) );
			this.menuCopyKey.Size = new System.Drawing.Size( 165, 22 );
			this.menuCopyKey.Text = "Copy";
			this.menuCopyKey.Click += new System.EventHandler( this.menuCopyKey_Click );
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size( 162, 6 );
			// 
			// menuDeleteKey
			// 
			this.menuDeleteKey.Image = global::Civ5NexusModes.Properties.Resources.tool_delete;
			this.menuDeleteKey.Name = "menuDeleteKey";
			this.menuDeleteKey.ShortcutKeyDisplayString = "Del";
			this.menuDeleteKey.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.menuDeleteKey.Size = new System.Drawing.Size( 165, 22 );
			this.menuDeleteKey.Text = "Delete";
			this.menuDeleteKey.Click += new System.EventHandler( this.menuDeleteKey_Click );
			// 
			// splitterControl
			// 
			this.splitterControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitterControl.Location = new System.Drawing.Point( 0, 52 );
			this.splitterControl.Name = "splitterControl";
			// 
			// splitterControl.Panel1
			// 
			this.splitterControl.Panel1.Controls.Add( this.splitterControl1 );
			// 
			// splitterControl.Panel2
			// 
			this.splitterControl.Panel2.Controls.Add( this.propertyGrid );
			this.splitterControl.Panel2Collapsed = true;
			this.splitterControl.Size = new System.Drawing.Size( 975, 301 );
			this.splitterControl.SplitterDistance = 728;
			this.splitterControl.TabIndex = 5;
			// 
			// splitterControl1
			// 
			this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitterControl1.Location = new System.Drawing.Point( 0, 0 );
			this.splitterControl1.Name = "splitterControl1";
			// 
			// splitterControl1.Panel1
			// 
			this.splitterControl1.Panel1.Controls.Add( this.timeLineControl );
			// 
			// splitterControl1.Panel2
			// 
			this.splitterControl1.Panel2.Controls.Add( this.triggerList );
			this.splitterControl1.Panel2.Controls.Add( this.soundCaption );
			this.splitterControl1.Size = new System.Drawing.Size( 975, 301 );
			this.splitterControl1.SplitterDistance = 797;
			this.splitterControl1.TabIndex = 1;
			// 
			// timeLineControl
			// 
			this.timeLineControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.timeLineControl.HorizontalConstraint = false;
			this.timeLineControl.Location = new System.Drawing.Point( 0, 0 );
			this.timeLineControl.Name = "timeLineControl";
			this.timeLineControl.Size = new System.Drawing.Size( 797, 301 );
			this.timeLineControl.SplitterDistance = 222;
			this.timeLineControl.TabIndex = 0;
			this.timeLineControl.VerticalConstraint = false;
			// 
			// triggerList
			// 
			this.triggerList.BackColor = System.Drawing.SystemColors.Window;
			this.triggerList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.triggerList.Location = new System.Drawing.Point( 0, 26 );
			this.triggerList.Name = "triggerList";
			this.triggerList.SelectedItem = null;
			this.triggerList.Size = new System.Drawing.Size( 174, 275 );
			this.triggerList.TabIndex = 0;
			this.triggerList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this.triggerList_MouseDoubleClick );
			// 
			// soundCaption
			// 
			this.soundCaption.BackColor = System.Drawing.SystemColors.ControlDark;
			this.soundCaption.Caption = "";
			this.soundCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.soundCaption.Image = null;
			this.soundCaption.Location = new System.Drawing.Point( 0, 0 );
			this.soundCaption.Name = "soundCaption";
			this.soundCaption.Size = new System.Drawing.Size( 174, 26 );
			this.soundCaption.TabIndex = 1;
			this.soundCaption.Transparent = System.Drawing.Color.Magenta;
			// 
			// propertyGrid
			// 
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid.Filter = "";
			this.propertyGrid.Location = new System.Drawing.Point( 0, 0 );
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.ReadOnly = false;
			this.propertyGrid.Size = new System.Drawing.Size( 96, 100 );
			this.propertyGrid.TabIndex = 0;
			this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler( this.propertyGrid_PropertyValueChanged );
			// 
			// captionControl
			// 
			this.captionControl.BackColor = System.Drawing.SystemColors.ControlDark;
			this.captionControl.Caption = "";
			this.captionControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.captionControl.Image = global::Civ5NexusModes.Properties.Resources.Control_ImageList;
			this.captionControl.Location = new System.Drawing.Point( 0, 0 );
			this.captionControl.Name = "captionControl";
			this.captionControl.Size = new System.Drawing.Size( 975, 27 );
			this.captionControl.TabIndex = 2;
			this.captionControl.Transparent = System.Drawing.Color.Magenta;
			// 
			// TriggerViewForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 975, 375 );
			this.Controls.Add( this.splitterControl );
			this.Controls.Add( this.statusStrip );
			this.Controls.Add( this.toolStrip );
			this.Controls.Add( this.captionControl );
			this.MinimumSize = new System.Drawing.Size( 395, 254 );
			this.Name = "TriggerViewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Animation Triggers";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.TriggerViewForm_FormClosed );
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.TriggerViewForm_FormClosing );
			this.toolStrip.ResumeLayout( false );
			this.toolStrip.PerformLayout();
			this.statusStrip.ResumeLayout( false );
			this.statusStrip.PerformLayout();
			this.popupTrack.ResumeLayout( false );
			this.popupKeys.ResumeLayout( false );
			this.splitterControl.Panel1.ResumeLayout( false );
			this.splitterControl.Panel2.ResumeLayout( false );
			this.splitterControl.ResumeLayout( false );
			this.splitterControl1.Panel1.ResumeLayout( false );
			this.splitterControl1.Panel2.ResumeLayout( false );
			this.splitterControl1.ResumeLayout( false );
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion

		private Telterex.Framework.AssetProviderCaption captionControl;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.StatusStrip statusStrip;
		private Telterex.Framework.SplitterControl splitterControl;
		private Telterex.Framework.PropertyGridEx propertyGrid;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton butShowProperties;
		private System.Windows.Forms.ToolStripButton butUndo;
		private System.Windows.Forms.ToolStripButton butRedo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private Telterex.Framework.ToolStripSourceControlFile stripSourceStatus;
		private Telterex.Framework.TimeLineControl timeLineControl;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.ToolStripStatusLabel stripLinkedAsset;
		private Telterex.Framework.ToolStripOpenButton buttonOpen;
		private Telterex.Framework.ToolStripSaveButton buttonSave;
		private System.Windows.Forms.ContextMenuStrip popupTrack;
		private System.Windows.Forms.ToolStripMenuItem menuKeys;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuAddTrack;
		private System.Windows.Forms.ToolStripMenuItem menuRenameTrack;
		private System.Windows.Forms.ToolStripMenuItem menuRemoveTrack;
		private System.Windows.Forms.ToolStripMenuItem menuSetDuration;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem menuPlayTrack;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripButton butTrackBegin;
		private System.Windows.Forms.ToolStripButton butTrackPlay;
		private System.Windows.Forms.ToolStripButton butTrackStop;
		private System.Windows.Forms.ToolStripButton butTrackEnd;
		private System.Windows.Forms.ToolStripButton butTrackLoop;
		private System.Windows.Forms.ToolStripButton butTrackRegion;
		private System.Windows.Forms.ToolStripStatusLabel labelCurrentTime;
		private System.Windows.Forms.ToolStripSplitButton btnTimeScale;
		private System.Windows.Forms.ToolStripTextBox txtTimeScale;
		private System.Windows.Forms.ToolStripButton buttonValidate;
		private System.Windows.Forms.ContextMenuStrip popupKeys;
		private System.Windows.Forms.ToolStripMenuItem menuCutKey;
		private System.Windows.Forms.ToolStripMenuItem menuCopyKey;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem menuDeleteKey;
		private System.Windows.Forms.ToolStripMenuItem menuPasteKey;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton btnSimSettings;
		private System.Windows.Forms.ToolStripMenuItem menuSetTimeTriggerDuration;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripButton btnTriggerSounds;
		private Telterex.Framework.SplitterControl splitterControl1;
		private Telterex.Framework.ScrollableList triggerList;
		private Telterex.Framework.CaptionControl soundCaption;
	}
}
