/*
 * Hosts the map-building workspace and its toolbar, and sends each toolbar click either to the
 * shared map editor or to another screen by setting UI.MainForm.Screen. The undo and redo buttons
 * follow the stacks of whichever CommandManager is assigned: they listen to its CommandRun event,
 * and their drop-downs list the stack descriptions so several steps can be undone or redone at
 * once. When the workspace content becomes UI.MapEditor, the Mini Map and World View check boxes
 * appear and are kept in step both ways with the editor and its active MapView. When the content
 * changes to anything else, they are hidden and those subscriptions are dropped. The Fullscreen
 * property changes the main form's border and window state and remembers the previous state so it
 * can be restored.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

#endregion

namespace WorldBuilder
{
	/// <summary>
	/// Container for all the UI controls that make up a screen.
	/// </summary>
	public partial class BuildScreen : UserControl
	{
		/// <summary>
		/// Drop-down for the undo and redo lists that highlights items as a block: an item is
		/// highlighted when it or any later item is selected. Hovering the third item lights the
		/// first three, which matches the three steps a click on it will apply.
		/// </summary>
		public class UndoStackDropDown : ToolStripDropDown
		{
            /// <summary>
            /// Renderer that paints item backgrounds and text itself, so the highlight can follow
            /// the block rule rather than each item's own selection.
            /// </summary>
            private class UndoStackRenderer : ToolStripRenderer
            {
                /// <summary>
                /// The owning drop-down, read on every paint to find which item is selected.
                /// </summary>
                private UndoStackDropDown DropDown;
                /// <summary>
                /// Brushes are created once from system colours and reused for every item paint.
                /// </summary>
                private System.Drawing.SolidBrush ForeColorBrush;
                private System.Drawing.SolidBrush BackColorBrush;
                private System.Drawing.SolidBrush HighLightForeColorBrush;
                private System.Drawing.SolidBrush HighLightBackColorBrush;

                public UndoStackRenderer(UndoStackDropDown parent)
                {
                    this.DropDown = parent;
                    this.ForeColorBrush = new SolidBrush(SystemColors.ControlText);
                    this.BackColorBrush = new SolidBrush(SystemColors.Control);
                    this.HighLightForeColorBrush = new SolidBrush(SystemColors.HighlightText);
                    this.HighLightBackColorBrush = new SolidBrush(SystemColors.Highlight);
                }

                /// <summary>
                /// Searches from this item's own index to the end of the list, so a selected item
                /// anywhere below this one marks it as highlighted.
                /// </summary>
                protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
                {
                    bool highlight = false;
                    for (int i = this.DropDown.Items.IndexOf(e.Item); i < this.DropDown.Items.Count; ++i)
                    {
                        if (this.DropDown.Items[i].Selected)
                        {
                            highlight = true;
                            break;
                        }
                    }

                    System.Drawing.Brush brush;
                    if (highlight)
                    {
                        brush = this.HighLightBackColorBrush;
                    }
                    else
                    {
                        brush = this.BackColorBrush;
                    }

                    // Bounds start at 0,0 because the graphics here are in the item's own
                    // coordinates, so the whole item is filled.
                    System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, e.Item.Width, e.Item.Height);
                    e.Graphics.FillRectangle(brush, bounds);
                }

                /// <summary>
                /// Picks the text brush by the same search as the background, so text and
                /// background always switch colour together.
                /// </summary>
                protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
                {
                    bool highlight = false;
                    for (int i = this.DropDown.Items.IndexOf(e.Item); i < this.DropDown.Items.Count; ++i)
                    {
                        if (this.DropDown.Items[i].Selected)
                        {
                            highlight = true;
                            break;
                        }
                    }

                    System.Drawing.Brush brush;
                    if (highlight)
                    {
                        brush = this.HighLightForeColorBrush;
                    }
                    else
                    {
                        brush = this.ForeColorBrush;
                    }

                    // Text is measured and drawn at the top-left of the text rectangle with its
                    // natural size, rather than using the base alignment.
                    System.Drawing.SizeF size = e.Graphics.MeasureString(e.Text, e.TextFont);
                    System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(e.TextRectangle.Location, size);
                    e.Graphics.DrawString(e.Text, e.TextFont, brush, bounds);
                }
            }

            public UndoStackDropDown()
                : base()
            {
                this.Renderer = new UndoStackRenderer(this);
            }

            /// <summary>
            /// An item's look depends on which other item is selected, so every item is invalidated
            /// before painting. Without this, items above the hovered one could keep stale colours.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                foreach (ToolStripItem item in this.Items)
                {
                    item.Invalidate();
                }

                base.OnPaint(e);
            }
		}

		/// <summary>
		/// Manager whose undo and redo stacks drive the two buttons; assign it only through the
		/// CommandManager property so the event subscription stays correct.
		/// </summary>
		private CommandManager m_CommandManager = null;

        /// <summary>
        /// Window state saved when fullscreen is entered and restored when it is left.
        /// </summary>
        private FormWindowState m_PrevWindowState;
        private bool m_bFullscreen = false;

        /// <summary>
        /// Both dialogs are created once and reused on every click, so they keep their state
        /// between openings.
        /// </summary>
        private ModDataManager m_ModDataManager = new ModDataManager();
        private MapDescriptionEditor m_DescriptionEditor = new MapDescriptionEditor();

		public BuildScreen()
		{
			InitializeComponent();

            // Replaces the designer's drop-downs with the block-highlighting ones; this must run
            // after InitializeComponent, which creates the buttons.
            m_btnUndo.DropDown = new UndoStackDropDown();
            m_btnRedo.DropDown = new UndoStackDropDown();
		}

        public Control WorkSpace
		{
			get{ return m_WorkSpace.Content; }
			set{ m_WorkSpace.Content = value; }
		}

		/// <summary>
		/// Setting the manager moves the CommandRun subscription from the old manager to the new
		/// one, then refreshes the buttons at once. Assigning null leaves both buttons disabled.
		/// </summary>
		public CommandManager CommandManager
		{
			get{ return m_CommandManager; }
			set
			{
				if(m_CommandManager !=null)
				{
					m_CommandManager.CommandRun -= OnCommandStacksChanged;
				}

				m_CommandManager = value;

				if(m_CommandManager !=null)
				{
					m_CommandManager.CommandRun += OnCommandStacksChanged;
				}

				// Called even for null so the buttons never show the old manager's state.
				OnCommandStacksChanged(m_CommandManager);
			}
		}

        #region Button Events

        private void m_btnSave_Click(object sender, EventArgs e)
        {
            UI.MapEditor.Save();
        }

        private void m_btnSaveAs_Click(object sender, EventArgs e)
        {
            UI.MapEditor.SaveAs();
        }

        private void m_btnReloadTextures_Click(object sender, EventArgs e)
        {
            Engine.ReloadTextures();
        }

        private void m_btnOpen_Click(object sender, EventArgs e)
        {
            UI.MapEditor.Open();
        }

        /// <summary>
        /// Creates a blank map for Program.Mod with GenerateBlankMap(32, 20) and hands it to the
        /// generate-map screen, which then replaces this screen.
        /// </summary>
        private void m_btnNew_Click(object sender, EventArgs e)
        {
            Map map = new Map(Program.Mod);
            map.GenerateBlankMap(32, 20);

            UI.GenerateMapScreen.Map = map;
            UI.MainForm.Screen = UI.GenerateMapScreen;
        }

        private void m_btnFullscreen_Click(object sender, EventArgs e)
        {
            this.Fullscreen = !this.Fullscreen;
        }

        /// <summary>
        /// Each button is enabled only while its stack holds at least one command; with no manager
        /// both are disabled.
        /// </summary>
        private void OnCommandStacksChanged(CommandManager manager)
        {
            if (manager != null)
            {
                m_btnUndo.Enabled = m_btnUndo.Enabled = manager.UndoStackSize > 0;
                m_btnRedo.Enabled = m_btnRedo.Enabled = manager.RedoStackSize > 0;
            }
            else
            {
                m_btnUndo.Enabled = false;
                m_btnRedo.Enabled = false;
            }
        }

        private void m_btnUndo_ButtonClick(object sender, EventArgs e)
        {
            this.CommandManager.Undo();
        }

        /// <summary>
        /// Rebuilds the list on every opening in the order DescribeUndoStack returns, so it always
        /// matches the current stack; clearing first stops entries from piling up.
        /// </summary>
        private void m_btnUndo_DropDownOpening(object sender, EventArgs e)
        {
            m_btnUndo.DropDown.Items.Clear();
            foreach (string description in this.CommandManager.DescribeUndoStack())
            {
                ToolStripButton item = new ToolStripButton();
                item.Text = description;
                item.Click += UndoListItemSelected;
                m_btnUndo.DropDown.Items.Add(item);
            }
        }

        /// <summary>
        /// The clicked position plus one is the number of steps: the first entry, index 0, undoes
        /// one command, and the third, index 2, calls Undo(3).
        /// </summary>
        private void UndoListItemSelected(object sender, EventArgs e)
        {
            int index = m_btnUndo.DropDown.Items.IndexOf(sender as ToolStripItem);
            this.CommandManager.Undo((uint)(index + 1));
        }

        private void m_btnRedo_ButtonClick(object sender, EventArgs e)
        {
            this.CommandManager.Redo();
        }

        /// <summary>
        /// Same rebuild as the undo list, taken from DescribeRedoStack.
        /// </summary>
        private void m_btnRedo_DropDownOpening(object sender, EventArgs e)
        {
            m_btnRedo.DropDown.Items.Clear();
            foreach (string description in this.CommandManager.DescribeRedoStack())
            {
                ToolStripButton item = new ToolStripButton();
                item.Text = description;
                item.Click += RedoListItemSelected;
                m_btnRedo.DropDown.Items.Add(item);
            }
        }

        /// <summary>
        /// Redoes position plus one steps, so the first entry redoes a single command.
        /// </summary>
        private void RedoListItemSelected(object sender, EventArgs e)
        {
            int index = m_btnRedo.DropDown.Items.IndexOf(sender as ToolStripItem);
            this.CommandManager.Redo((uint)(index + 1));
        }

        /// <summary>
        /// The team editor form is created and initialised with the map editor only on first use,
        /// then reused and shown modally each time.
        /// </summary>
        public void ChangeEditor()
        {
            if (UI.TeamEditor == null)
            {
                UI.TeamEditor = new TeamEditorForm();
                UI.TeamEditor.Init(UI.MapEditor);
            }
            UI.TeamEditor.ShowDialog();
        }

        private void m_btnChangeEditor_Click(object sender, EventArgs e)
        {
            this.ChangeEditor();
        }

        /// <summary>
        /// Copies the active map's plot format, globals format and globals into the dialog. They
        /// are written back only on OK, directly to the map rather than through its command
        /// manager. Cancel leaves the map unchanged.
        /// </summary>
        private void m_btnModData_Click(object sender, EventArgs e)
        {
            Map map = UI.MapEditor.ActiveMap;
            if (map != null)
            {
                m_ModDataManager.PlotDataFormat = map.PlotModDataFormat;
                m_ModDataManager.GlobalsFormat = map.ModGlobalsDataFormat;
                m_ModDataManager.MapGlobals = map.ModGlobals;
                DialogResult result = m_ModDataManager.ShowDialog();
                if (result == DialogResult.OK)
                {
                    map.PlotModDataFormat = m_ModDataManager.PlotDataFormat;
                    map.ModGlobalsDataFormat = m_ModDataManager.GlobalsFormat;
                    map.ModGlobals = m_ModDataManager.MapGlobals;
                }
            }
            else
            {
                MessageBox.Show("No map selected");
            }
        }

        /// <summary>
        /// Each changed field becomes its own command on the map's command manager, so the name and
        /// description can be undone separately. An unchanged field adds no command.
        /// </summary>
        private void m_btnDescription_Click(object sender, EventArgs e)
        {
            if (UI.MapEditor != null && UI.MapEditor.ActiveMap != null)
            {
                Map map = UI.MapEditor.ActiveMap;
                m_DescriptionEditor.MapName = map.MapName;
                m_DescriptionEditor.Description = map.Description;
                DialogResult result = m_DescriptionEditor.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (m_DescriptionEditor.MapName != map.MapName)
                    {
                        map.CommandManager.Do(new ChangeMapName(m_DescriptionEditor.MapName));
                    }
                    if (m_DescriptionEditor.Description != map.Description)
                    {
                        map.CommandManager.Do(new ChangeMapDescription(m_DescriptionEditor.Description));
                    }
                }
            }
        }

        /// <summary>
        /// With no open document the mod screen opens at once. Otherwise the user must confirm, and
        /// the return value of CloseAllDocuments decides whether the switch happens.
        /// </summary>
        private void m_btnChangeMods_Click(object sender, EventArgs e)
        {
            bool changeMods = false;
            if (UI.MapEditor.ActiveDocument == null)
            {
                changeMods = true;
            }
            else
            {
                string message = "This will close all of your open maps.  Are you sure?";
                DialogResult result = MessageBox.Show(message, "Change Mods", MessageBoxButtons.OKCancel);
                if (result == DialogResult.OK)
                {
                    changeMods = UI.MapEditor.CloseAllDocuments();
                }
            }
            
            if(changeMods)
            {
                UI.ModScreen.RefreshMods();
                // The current screen is recorded so the mod screen has a screen to go back to.
                UI.ModScreen.PreviousScreen = UI.MainForm.Screen;
                UI.MainForm.Screen = UI.ModScreen;
            }
        }

        /// <summary>
        /// Scaling never changes the active map: it fills a new empty map of the same mod, which is
        /// added as another map only when accepted. UseDialogForMapScaler chooses between a modal
        /// dialog and a full screen that reports back through MapAccepted.
        /// </summary>
        private void m_btnScaleMap_Click(object sender, EventArgs e)
        {
            if (UI.MapEditor != null && UI.MapEditor.ActiveMap != null)
            {
                if (UseDialogForMapScaler)
                {
                    MapScalerForm form = new MapScalerForm();

                    Map map = UI.MapEditor.ActiveMap;

                    form.MapScalerUI.Source = map;
                    form.MapScalerUI.Destination = new Map(map.Mod);
                    DialogResult result = form.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        UI.MapEditor.AddMap(form.MapScalerUI.Destination);
                    }
                }
                else
                {
                    MapScalerUI ui = new MapScalerUI();

                    Map map = UI.MapEditor.ActiveMap;

                    ui.Source = map;
                    ui.Destination = new Map(map.Mod);
                    ui.MapAccepted += new EventHandler(mapScaler_MapAccepted);

                    UI.MainForm.Screen = ui;
                }
            }
        }

        /// <summary>
        /// Adds the scaled map and returns to the build screen; a sender that is not a MapScalerUI
        /// is ignored.
        /// </summary>
        private void mapScaler_MapAccepted(object sender, EventArgs e)
        {
            MapScalerUI ui = sender as MapScalerUI;
            if (ui != null)
            {
                UI.MapEditor.AddMap(ui.Destination);
                UI.MainForm.Screen = UI.BuildScreen;
            }
        }

        /// <summary>
        /// Works like the screen path of scaling: the resized result is a new map of the same mod,
        /// and the source map is left as it is.
        /// </summary>
        private void m_btnResizeMap_Click(object sender, EventArgs e)
        {
            if (UI.MapEditor != null && UI.MapEditor.ActiveMap != null)
            {
                MapResizerUI ui = new MapResizerUI();

                Map map = UI.MapEditor.ActiveMap;

                ui.Source = map;
                ui.Destination = new Map(map.Mod);
                ui.MapAccepted += new EventHandler(mapResizer_MapAccepted);

                UI.MainForm.Screen = ui;
            }
        }

        /// <summary>
        /// Adds the resized map and returns to the build screen.
        /// </summary>
        private void mapResizer_MapAccepted(object sender, EventArgs e)
        {
            MapResizerUI ui = sender as MapResizerUI;
            if (ui != null)
            {
                UI.MapEditor.AddMap(ui.Destination);
                UI.MainForm.Screen = UI.BuildScreen;
            }
        }

        #endregion

        /// <summary>
        /// When the editor becomes the content, both check boxes are shown and subscribed. The
        /// map-changed handler is called straight away so the world-view box attaches to the
        /// current view without waiting for the next change.
        /// </summary>
        private void m_WorkSpace_ContentChanged(object sender, EventArgs e)
        {
            if (m_WorkSpace.Content != null && m_WorkSpace.Content == UI.MapEditor)
            {
                m_chkMiniMap.Visible = true;
                m_chkMiniMap.Checked = UI.MapEditor.MiniMap;
                UI.MapEditor.MiniMapOpen += MiniMapStateChanged;
                UI.MapEditor.MiniMapClosed += MiniMapStateChanged;

                m_chkWorldView.Visible = true;
                UI.MapEditor.MapChanged += MapEditor_MapChanged;
                MapEditor_MapChanged(this, EventArgs.Empty);
            }
            else
            {
                m_chkMiniMap.Visible = false;

                m_chkWorldView.Visible = false;
                if (UI.MapEditor != null)
                {
                    UI.MapEditor.MapChanged -= MapEditor_MapChanged;
                    UI.MapEditor.MiniMapOpen -= MiniMapStateChanged;
                    UI.MapEditor.MiniMapClosed -= MiniMapStateChanged;
                }
            }
        }

        /// <summary>
        /// Moves the WorldViewStateChanged subscription from the old view to the new one and copies
        /// the new view's state into the check box. A null view disables and unchecks the box, and
        /// setting the same view again does nothing.
        /// </summary>
        public MapView AttachedView
        {
            get
            {
                return m_AttachedView;
            }
            set
            {
 	            if(m_AttachedView != value)
                {
                    if (m_AttachedView != null)
                    {
                        m_AttachedView.WorldViewStateChanged -= MapView_WorldViewStateChanged;
                    }
                    m_AttachedView = value;
                    if (m_AttachedView != null)
                    {
                        m_chkWorldView.Enabled = true;
                        m_chkWorldView.Checked = m_AttachedView.WorldView;
                        m_AttachedView.WorldViewStateChanged += MapView_WorldViewStateChanged;
                    }
                    else
                    {
                        m_chkWorldView.Enabled = false;
                        m_chkWorldView.Checked = false;
                    }
                }
            }
        }

        private void MapEditor_MapChanged(object sender, EventArgs e)
        {
            AttachedView = UI.MapEditor.ActiveMapView;
        }

        /// <summary>
        /// Copies the attached view's world-view state into the check box when the view changes it.
        /// </summary>
        private void MapView_WorldViewStateChanged(object sender, EventArgs e)
        {
            m_chkWorldView.Checked = AttachedView.WorldView;
        }

        /// <summary>
        /// The comparison stops a feedback loop: setting WorldView can raise the view's state
        /// event, which sets Checked, which would otherwise call back into this handler.
        /// </summary>
        private void m_chkWorldView_CheckStateChanged(object sender, EventArgs e)
        {
            MapView view = UI.MapEditor.ActiveMapView;
            if (view != null)
            {
                if (view.WorldView != this.m_chkWorldView.Checked)
                {
                    view.WorldView = this.m_chkWorldView.Checked;
                }
            }
        }

        /// <summary>
        /// Entering hides the form, removes its border and maximises it before showing it again.
        /// Leaving restores a sizable border and the window state saved on entry.
        /// </summary>
        public bool Fullscreen
        {
            get
            {
                return m_bFullscreen;
            }
            set
            {
                if (value)
                {
                    m_PrevWindowState = UI.MainForm.WindowState;
                    UI.MainForm.Hide();
                    UI.MainForm.FormBorderStyle = FormBorderStyle.None;
                    UI.MainForm.WindowState = FormWindowState.Maximized;
                    UI.MainForm.Show();
                    m_bFullscreen = true;
                }
                else
                {
                    UI.MainForm.FormBorderStyle = FormBorderStyle.Sizable;
                    UI.MainForm.WindowState = m_PrevWindowState;
                    m_bFullscreen = false;
                }
            }
        }

        /// <summary>
        /// Mirrors the editor's mini-map state into the check box only when they differ, so opening
        /// or closing the mini map does not trigger a redundant set.
        /// </summary>
        private void MiniMapStateChanged(object sender, EventArgs e)
        {
            if (m_chkMiniMap.Checked != UI.MapEditor.MiniMap)
            {
                m_chkMiniMap.Checked = UI.MapEditor.MiniMap;
            }
        }

        /// <summary>
        /// Pushes the check box into the editor only when they differ, which stops the loop with
        /// MiniMapStateChanged.
        /// </summary>
        private void m_chkMiniMap_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_chkMiniMap.Checked != UI.MapEditor.MiniMap)
            {
                UI.MapEditor.MiniMap = m_chkMiniMap.Checked;
            }
        }

        /// <summary>
        /// View whose world-view state the check box currently mirrors; change it only through
        /// AttachedView so the event subscription stays correct.
        /// </summary>
        private MapView m_AttachedView = null;
        /// <summary>
        /// When false, the default, scaling replaces the main screen instead of opening a modal
        /// dialog.
        /// </summary>
        public bool UseDialogForMapScaler = false;
	}
}
