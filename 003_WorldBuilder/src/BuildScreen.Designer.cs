namespace WorldBuilder
{
	partial class BuildScreen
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuildScreen));
			this.m_btnReloadTextures = new System.Windows.Forms.ToolStripButton();
			this.m_btnFullscreen = new System.Windows.Forms.ToolStripButton();
			this.m_ToolStrip = new System.Windows.Forms.ToolStrip();
			this.m_btnNew = new System.Windows.Forms.ToolStripButton();
			this.m_btnOpen = new System.Windows.Forms.ToolStripButton();
			this.m_btnSave = new Telterex.Framework.ToolStripSaveButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_btnUndo = new System.Windows.Forms.ToolStripSplitButton();
			this.m_btnRedo = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_btnDescription = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.m_btnChangeEditor = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.m_btnModData = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.m_btnChangeMods = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.m_btnScaleMap = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.m_chkMiniMap = new Telterex.Framework.ToolStripCheckBox();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.m_chkWorldView = new Telterex.Framework.ToolStripCheckBox();
			this.m_WorkSpace = new Telterex.Framework.SwapPanel();
			this.m_btnResizeMap = new System.Windows.Forms.ToolStripButton();
			this.m_ToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_btnReloadTextures
			// 
			this.m_btnReloadTextures.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_btnReloadTextures.Image = ((System.Drawing.Image)(resources.GetObject("m_btnReloadTextures.Image")));
			this.m_btnReloadTextures.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnReloadTextures.Name = "m_btnReloadTextures";
			this.m_btnReloadTextures.Size = new System.Drawing.Size(94, 19);
			this.m_btnReloadTextures.Text = "Reload Textures";
			this.m_btnReloadTextures.Visible = false;
			this.m_btnReloadTextures.Click += new System.EventHandler(this.m_btnReloadTextures_Click);
			// 
			// m_btnFullscreen
			// 
			this.m_btnFullscreen.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.m_btnFullscreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_btnFullscreen.Image = ((System.Drawing.Image)(resources.GetObject("m_btnFullscreen.Image")));
			this.m_btnFullscreen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnFullscreen.Name = "m_btnFullscreen";
			this.m_btnFullscreen.Size = new System.Drawing.Size(64, 22);
			this.m_btnFullscreen.Text = "Fullscreen";
			this.m_btnFullscreen.Click += new System.EventHandler(this.m_btnFullscreen_Click);
			// 
			// m_ToolStrip
			// 
			this.m_ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_btnNew,
			this.m_btnOpen,
			this.m_btnSave,
			this.toolStripSeparator1,
			this.m_btnUndo,
			this.m_btnRedo,
			this.toolStripSeparator2,
			this.m_btnDescription,
			this.toolStripSeparator4,
			this.m_btnChangeEditor,
			this.toolStripSeparator3,
			this.m_btnModData,
			this.toolStripSeparator5,
			this.m_btnChangeMods,
			this.toolStripSeparator6,
			this.m_btnFullscreen,
			this.m_btnScaleMap,
			this.m_btnResizeMap,
			this.toolStripSeparator8,
			this.m_chkMiniMap,
			this.toolStripSeparator7,
			this.m_chkWorldView,
			this.m_btnReloadTextures});
			this.m_ToolStrip.Location = new System.Drawing.Point(0, 0);
			this.m_ToolStrip.Name = "m_ToolStrip";
			this.m_ToolStrip.Size = new System.Drawing.Size(948, 25);
			this.m_ToolStrip.TabIndex = 10;
			this.m_ToolStrip.Text = "toolStrip1";
			// 
			// m_btnNew
			// 
			this.m_btnNew.Image = ((System.Drawing.Image)(resources.GetObject("m_btnNew.Image")));
			this.m_btnNew.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnNew.Name = "m_btnNew";
			this.m_btnNew.Size = new System.Drawing.Size(51, 22);
			this.m_btnNew.Text = "New";
			this.m_btnNew.Click += new System.EventHandler(this.m_btnNew_Click);
			// 
			// m_btnOpen
			// 
			this.m_btnOpen.Image = ((System.Drawing.Image)(resources.GetObject("m_btnOpen.Image")));
			this.m_btnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnOpen.Name = "m_btnOpen";
			this.m_btnOpen.Size = new System.Drawing.Size(56, 22);
			this.m_btnOpen.Text = "Open";
			this.m_btnOpen.Click += new System.EventHandler(this.m_btnOpen_Click);
			// 
			// m_btnSave
			// 
			this.m_btnSave.Name = "m_btnSave";
			this.m_btnSave.Size = new System.Drawing.Size(63, 22);
			this.m_btnSave.Text = "Save";
			this.m_btnSave.CommandSavePressed += new System.EventHandler(this.m_btnSave_Click);
			this.m_btnSave.CommandSaveAsPressed += new System.EventHandler(this.m_btnSaveAs_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// m_btnUndo
			// 
			this.m_btnUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_btnUndo.Enabled = false;
			this.m_btnUndo.Image = global::WorldBuilder.Properties.Resources.undo_edit;
			this.m_btnUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnUndo.Name = "m_btnUndo";
			this.m_btnUndo.Size = new System.Drawing.Size(32, 22);
			this.m_btnUndo.Text = "Undo";
			this.m_btnUndo.ButtonClick += new System.EventHandler(this.m_btnUndo_ButtonClick);
			this.m_btnUndo.DropDownOpening += new System.EventHandler(this.m_btnUndo_DropDownOpening);
			// 
			// m_btnRedo
			// 
			this.m_btnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_btnRedo.Enabled = false;
			this.m_btnRedo.Image = global::WorldBuilder.Properties.Resources.redo_edit;
			this.m_btnRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnRedo.Name = "m_btnRedo";
			this.m_btnRedo.Size = new System.Drawing.Size(32, 22);
			this.m_btnRedo.Text = "Redo";
			this.m_btnRedo.ButtonClick += new System.EventHandler(this.m_btnRedo_ButtonClick);
			this.m_btnRedo.DropDownOpening += new System.EventHandler(this.m_btnRedo_DropDownOpening);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// m_btnDescription
			// 
			this.m_btnDescription.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_btnDescription.Image = ((System.Drawing.Image)(resources.GetObject("m_btnDescription.Image")));
			this.m_btnDescription.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnDescription.Name = "m_btnDescription";
			this.m_btnDescription.Size = new System.Drawing.Size(71, 22);
			this.m_btnDescription.Text = "Description";
			this.m_btnDescription.Click += new System.EventHandler(this.m_btnDescription_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// m_btnChangeEditor
			// 
			this.m_btnChangeEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_btnChangeEditor.Image = ((System.Drawing.Image)(resources.GetObject("m_btnChangeEditor.Image")));
			this.m_btnChangeEditor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnChangeEditor.Name = "m_btnChangeEditor";
			this.m_btnChangeEditor.Size = new System.Drawing.Size(90, 22);
			this.m_btnChangeEditor.Text = "Scenario Editor";
			this.m_btnChangeEditor.Click += new System.EventHandler(this.m_btnChangeEditor_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// m_btnModData
			// 
			this.m_btnModData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_btnModData.Image = ((System.Drawing.Image)(resources.GetObject("m_btnModData.Image")));
			this.m_btnModData.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnModData.Name = "m_btnModData";
			this.m_btnModData.Size = new System.Drawing.Size(63, 22);
			this.m_btnModData.Text = "Mod Data";
			this.m_btnModData.Click += new System.EventHandler(this.m_btnModData_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// m_btnChangeMods
			// 
			this.m_btnChangeMods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_btnChangeMods.Image = ((System.Drawing.Image)(resources.GetObject("m_btnChangeMods.Image")));
			this.m_btnChangeMods.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnChangeMods.Name = "m_btnChangeMods";
			this.m_btnChangeMods.Size = new System.Drawing.Size(85, 22);
			this.m_btnChangeMods.Text = "Change Mods";
			this.m_btnChangeMods.Click += new System.EventHandler(this.m_btnChangeMods_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
			// 
			// m_btnScaleMap
			// 
			this.m_btnScaleMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_btnScaleMap.Image = ((System.Drawing.Image)(resources.GetObject("m_btnScaleMap.Image")));
			this.m_btnScaleMap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnScaleMap.Name = "m_btnScaleMap";
			this.m_btnScaleMap.Size = new System.Drawing.Size(38, 22);
			this.m_btnScaleMap.Text = "Scale";
			this.m_btnScaleMap.Click += new System.EventHandler(this.m_btnScaleMap_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
			// 
			// m_chkMiniMap
			// 
			this.m_chkMiniMap.BackColor = System.Drawing.Color.Transparent;
			this.m_chkMiniMap.Checked = false;
			this.m_chkMiniMap.Name = "m_chkMiniMap";
			this.m_chkMiniMap.Size = new System.Drawing.Size(77, 22);
			this.m_chkMiniMap.Text = "Mini Map";
			this.m_chkMiniMap.CheckStateChanged += new System.EventHandler(this.m_chkMiniMap_CheckStateChanged);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
			// 
			// m_chkWorldView
			// 
			this.m_chkWorldView.BackColor = System.Drawing.Color.Transparent;
			this.m_chkWorldView.Checked = false;
			this.m_chkWorldView.Name = "m_chkWorldView";
			this.m_chkWorldView.Size = new System.Drawing.Size(86, 22);
			this.m_chkWorldView.Text = "World View";
			this.m_chkWorldView.CheckStateChanged += new System.EventHandler(this.m_chkWorldView_CheckStateChanged);
			// 
			// m_WorkSpace
			// 
			this.m_WorkSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_WorkSpace.BackColor = System.Drawing.Color.DarkGray;
			this.m_WorkSpace.Content = null;
			this.m_WorkSpace.ForeColor = System.Drawing.Color.Black;
			this.m_WorkSpace.Location = new System.Drawing.Point(3, 28);
			this.m_WorkSpace.Name = "m_WorkSpace";
			this.m_WorkSpace.Size = new System.Drawing.Size(948, 591);
			this.m_WorkSpace.TabIndex = 9;
			this.m_WorkSpace.ContentChanged += new System.EventHandler(this.m_WorkSpace_ContentChanged);
			// 
			// m_btnResizeMap
			// 
			this.m_btnResizeMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_btnResizeMap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_btnResizeMap.Name = "m_btnResizeMap";
			this.m_btnResizeMap.Size = new System.Drawing.Size(43, 22);
			this.m_btnResizeMap.Text = "Resize";
			this.m_btnResizeMap.Click += new System.EventHandler(this.m_btnResizeMap_Click);
			// 
			// BuildScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_ToolStrip);
			this.Controls.Add(this.m_WorkSpace);
			this.Name = "BuildScreen";
			this.Size = new System.Drawing.Size(948, 619);
			this.m_ToolStrip.ResumeLayout(false);
			this.m_ToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Telterex.Framework.SwapPanel m_WorkSpace;
		private Telterex.Framework.ToolStripSaveButton m_btnSave;
		private System.Windows.Forms.ToolStripButton m_btnReloadTextures;
		private System.Windows.Forms.ToolStripButton m_btnFullscreen;
		private System.Windows.Forms.ToolStrip m_ToolStrip;
		private System.Windows.Forms.ToolStripButton m_btnOpen;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSplitButton m_btnUndo;
		private System.Windows.Forms.ToolStripSplitButton m_btnRedo;
		private System.Windows.Forms.ToolStripButton m_btnNew;
		private System.Windows.Forms.ToolStripButton m_btnChangeEditor;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton m_btnModData;
		private System.Windows.Forms.ToolStripButton m_btnDescription;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripButton m_btnChangeMods;
		private System.Windows.Forms.ToolStripButton m_btnScaleMap;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private Telterex.Framework.ToolStripCheckBox m_chkMiniMap;
		private Telterex.Framework.ToolStripCheckBox m_chkWorldView;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripButton m_btnResizeMap;
	}
}
