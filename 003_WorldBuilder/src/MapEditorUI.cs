/*
 * Hosts the map editor's docking area: map documents as tabs, fixed tools and display panels on
 * the right, and an optional floating mini map. It follows the active map document through
 * document visibility and close events. On each change it passes the active map's command manager,
 * view and mini map target to the other panels, then raises MapChanged. Files are opened through
 * one reused dialog and loaded by extension into new documents. On resize, the side panels are
 * kept about 250 pixels wide.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using WorldBuilderEngine;

namespace WorldBuilder
{
    public class MapEditorUI : UserControl
    {
        /// <summary>
        /// Target pixel width of the side dock areas, used by the resize handler.
        /// </summary>
        const float MapToolsWidth = 250.0f;

        private MapDocument m_ActiveDoc;

        private DockPanel m_DockPanel = new DockPanel();

        private DockContent m_MapToolsPanel = new DockContent();

        private MapDisplayControls m_DisplayContols = new MapDisplayControls();

        private MapTools m_Tools;

        private MiniMap m_MiniMap;

        /// <summary>
        /// Float windows hidden by HideFloatingWindows, so ShowFloatingWindows brings back only
        /// those.
        /// </summary>
        private List<FloatWindow> m_HiddenFloatWindows = new List<FloatWindow>();

        private OpenFileDialog m_OpenFileDialog;

        private System.ComponentModel.IContainer components;

        public MapDocument ActiveDocument
        {
            get { return m_ActiveDoc; }
            // Moves the MapView.MapChanged subscription from the old document to the new one. It
            // then always runs OnMapChanged, even for null, so every listener sees the switch.
            private set
            {
                if (m_ActiveDoc != null)
                {
                    m_ActiveDoc.MapView.MapChanged -= OnMapChanged;
                }
                m_ActiveDoc = value;
                if (m_ActiveDoc != null)
                {
                    m_ActiveDoc.MapView.MapChanged += OnMapChanged;
                }
                OnMapChanged(this, EventArgs.Empty);
            }
        }

        public MapView ActiveMapView
        {
            get
            {
                if (m_ActiveDoc != null)
                {
                    return m_ActiveDoc.MapView;
                }
                return null;
            }
        }

        public Map ActiveMap
        {
            get
            {
                MapView mapView = ActiveMapView;
                return mapView != null ? mapView.Map : null;
            }
        }

        public String ActiveMapFileName
        {
            get
            {
                Map map = ActiveMap;
                // An empty string, not null, when no map is open.
                return map != null ? map.FileName : String.Empty;
            }
        }

        public bool MiniMap
        {
            get { return (m_MiniMap != null); }
            // Setting opens or shuts down the mini map; repeated sets do nothing, because both
            // methods check m_MiniMap first.
            set
            {
                if (value)
                {
                    InitMiniMap();
                }
                else
                {
                    ShutdownMiniMap();
                }
            }
        }

        public event EventHandler MapChanged;
        public event EventHandler MiniMapOpen;
        public event EventHandler MiniMapClosed;

        public MapEditorUI()
        {
            InitializeComponent();

            Text = "Map Editor";

            m_DockPanel.Dock = DockStyle.Fill;
            m_DockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            // Wraps the panel's current theme in a DockTheme.
            m_DockPanel.Theme = new DockTheme(m_DockPanel.Theme);
            Controls.Add(m_DockPanel);

            m_Tools = new MapTools();
            m_Tools.Dock = DockStyle.Fill;
            m_MapToolsPanel.Text = "Map Editor Tools";
            m_MapToolsPanel.Controls.Add(m_Tools);
            m_MapToolsPanel.CloseButton = false;
            m_MapToolsPanel.CloseButtonVisible = false;
            m_MapToolsPanel.Icon = UI.MainForm.Icon;
            m_MapToolsPanel.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float |
                WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft |
                WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight;
            // The tools may be floated or moved to the left edge but not closed.
            m_MapToolsPanel.Show(m_DockPanel, DockState.DockRight);

            // Null here, since no document exists yet; OnMapChanged supplies the view later.
            m_DisplayContols.MapView = ActiveMapView;
            m_DisplayContols.Dock = DockStyle.Fill;
            DockContent displayPanel = new DockContent();
            displayPanel.Text = "Display";
            displayPanel.Controls.Add(m_DisplayContols);
            displayPanel.CloseButton = false;
            displayPanel.CloseButtonVisible = false;
            displayPanel.Icon = UI.MainForm.Icon;
            displayPanel.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float |
                WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft |
                WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight;
            // The display panel splits the tools pane, taking 0.4 of it below the tools.
            displayPanel.Show(m_MapToolsPanel.Pane, DockAlignment.Bottom, 0.4);
        }

        /// <summary>
        /// Hands this control to the tools and team editor, which use it to follow the active map.
        /// </summary>
        public void Init()
        {
            m_Tools.Init(this);
            UI.TeamEditor.Init(this);
        }

        /// <summary>
        /// Records only windows it hides, so windows already hidden stay hidden after
        /// ShowFloatingWindows.
        /// </summary>
        public void HideFloatingWindows()
        {
            foreach (FloatWindow floatWindow in m_DockPanel.FloatWindows)
            {
                if (floatWindow.Visible)
                {
                    floatWindow.Hide();
                    m_HiddenFloatWindows.Add(floatWindow);
                }
            }
        }

        public void ShowFloatingWindows()
        {
            foreach (FloatWindow floatWindow in m_HiddenFloatWindows)
            {
                // Skips windows closed since hiding, which are no longer in FloatWindows, and ones
                // already shown again.
                if (!floatWindow.Visible && m_DockPanel.FloatWindows.Contains(floatWindow))
                {
                    floatWindow.Show();
                }
            }
            m_HiddenFloatWindows.Clear();
        }

        private void InitMiniMap()
        {
            if (m_MiniMap == null)
            {
                m_MiniMap = new MiniMap();
                m_MiniMap.MainView = ActiveMapView;
                m_MiniMap.Dock = DockStyle.Fill;
                DockContent miniMapForm = new DockContent();
                miniMapForm.Text = "Mini Map";
                miniMapForm.Controls.Add(m_MiniMap);
                miniMapForm.CloseButton = true;
                miniMapForm.CloseButtonVisible = true;
                miniMapForm.Icon = UI.MainForm.Icon;
                miniMapForm.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float |
                    WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft |
                    WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight;
                miniMapForm.FormClosed += OnMiniMapFormClosed;

                // Temporarily changes the default float size so the mini map opens at 640 by 400,
                // then restores it for other floating windows.
                Size floatWindowSize = m_DockPanel.DefaultFloatWindowSize;
                m_DockPanel.DefaultFloatWindowSize = new Size(640, 400);
                miniMapForm.Show(m_DockPanel, DockState.Float);
                m_DockPanel.DefaultFloatWindowSize = floatWindowSize;

                if (MiniMapOpen != null)
                {
                    MiniMapOpen(this, EventArgs.Empty);
                }
            }
        }

        private void ShutdownMiniMap()
        {
            if (m_MiniMap != null)
            {
                // Read before the field is cleared.
                Form form = m_MiniMap.Parent as Form;

                m_MiniMap.MainView = null;
                // Cleared before closing the form, so the FormClosed handler's call back into this
                // method finds null and MiniMapClosed is raised only once.
                m_MiniMap = null;

                if (form != null && form.Visible)
                {
                    form.Close();
                }

                if (MiniMapClosed != null)
                {
                    MiniMapClosed(this, EventArgs.Empty);
                }
            }
        }

        private void OnMiniMapFormClosed(object sender, FormClosedEventArgs e)
        {
            ShutdownMiniMap();
        }

        /// <summary>
        /// A document that becomes visible becomes active. The active document hiding leaves none
        /// active. Another document hiding changes nothing.
        /// </summary>
        private void OnMapDocumentVisibilityChanged(object sender, EventArgs args)
        {
            MapDocument doc = sender as MapDocument;
            if (doc != null)
            {
                if (m_ActiveDoc == doc)
                {
                    if (!doc.Visible)
                    {
                        ActiveDocument = null;
                    }
                }
                else if (doc.Visible)
                {
                    ActiveDocument = doc;
                }
            }
        }

        private void OnMapDocumentClosed(object sender, EventArgs args)
        {
            MapDocument doc = sender as MapDocument;
            if (doc != null)
            {
                // Unhooked so a closed document can no longer change the active document.
                doc.VisibleChanged -= OnMapDocumentVisibilityChanged;
                if (m_ActiveDoc == doc)
                {
                    ActiveDocument = null;
                }
            }
        }

        private void OnMapChanged(object sender, System.EventArgs args)
        {
            Map map = ActiveMap;
            CommandManager cmdManager = null;
            if (map != null)
            {
                cmdManager = map.CommandManager;
            }
            // With no map, the build screen gets a null command manager.
            UI.BuildScreen.CommandManager = cmdManager;

            m_DisplayContols.MapView = ActiveMapView;

            if (ActiveMapView != null)
            {
                ActiveMapView.Activate();
            }
            if (m_MiniMap != null)
            {
                m_MiniMap.MainView = ActiveMapView;
            }

            if (MapChanged != null)
            {
                MapChanged(this, EventArgs.Empty);
            }
        }

        public bool Open()
        {
            if (m_OpenFileDialog == null)
            {
                // Created once and reused, so its directory and settings carry over between opens.
                m_OpenFileDialog = new OpenFileDialog();
                m_OpenFileDialog.InitialDirectory = Program.MapsDirectory;
                m_OpenFileDialog.Multiselect = true;
                m_OpenFileDialog.Filter =
                    "Civilization V Map|*.Civ5Map" +
                    "|Civilization IV Map|*.Civ4WorldBuilderSave;*.CivBeyondSwordWBSave";
            }
            if (m_OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                bool bSuccess = false;
                // Tries every selected file; the result is true if at least one loads, even when
                // others fail.
                foreach (String fileName in m_OpenFileDialog.FileNames)
                {
                    if (Open(fileName))
                    {
                        bSuccess = true;
                    }
                }
                // The next open starts in this file's folder; the name is cleared so it is not
                // preselected.
                m_OpenFileDialog.InitialDirectory = Path.GetDirectoryName(m_OpenFileDialog.FileName);
                m_OpenFileDialog.FileName = String.Empty;
                return bSuccess;
            }
            return false;
        }

        public bool Open(String sFilename)
        {
            // The check ignores case, so ".CIV5MAP" also loads here.
            if (sFilename.UsesPathExtension(".Civ5Map"))
            {
                Map map = new Map(Program.Mod);
                if (map.Load(sFilename))
                {
                    AddMap(map);
                    return true;
                }

                MessageBox.Show(Path.GetFileName(sFilename) + " failed to load", "Load Error");
                return false;
            }
            else if (Program.CivIVMapLoader != null)
            {
                MapConverterDialog dialog = new MapConverterDialog();
                return dialog.PerformLoad(sFilename, Program.CivIVMapLoader);
            }
            else
            {
                MessageBox.Show("Unable to load files of this type", "Load Error");
                return false;
            }
        }

        public void AddMap(Map map)
        {
            MapDocument doc = new MapDocument();
            doc.MapView.Map = map;
            // Hooked before Show, so when showing makes the document visible it becomes the active
            // document.
            doc.VisibleChanged += OnMapDocumentVisibilityChanged;
            doc.FormClosed += OnMapDocumentClosed;
            doc.Show(m_DockPanel, DockState.Document);
            doc.MapView.ResetView();
        }

        public bool Save()
        {
            // False when no document is active.
            return m_ActiveDoc != null ? m_ActiveDoc.Save() : false;
        }

        public bool SaveAs()
        {
            return m_ActiveDoc != null ? m_ActiveDoc.SaveAs() : false;
        }

        public bool CloseAllDocuments()
        {
            // Closing the active document changes ActiveDocument through the visibility and close
            // handlers, and the loop ends when none is left. A document still visible after Close
            // means the close was cancelled, so false is returned and the rest stay open.
            while (ActiveDocument != null)
            {
                MapDocument doc = ActiveDocument;
                doc.Close();
                if (doc.Visible)
                {
                    return false;
                }
            }
            return true;
        }

        private void MapEditorUI_Resize(object sender, EventArgs e)
        {
            if (m_DockPanel.Width > MapToolsWidth * 2.0f)
            {
                // Above 500 pixels, both sides get 250 pixels; e.g. a width of 1000 gives portions
                // of 0.25.
                m_DockPanel.DockRightPortion = MapToolsWidth / m_DockPanel.Width;
                m_DockPanel.DockLeftPortion = MapToolsWidth / m_DockPanel.Width;
            }
            else if (m_DockPanel.Width > MapToolsWidth)
            {
                // Between 250 and 500 pixels only one side is sized: the left when panes are
                // docked only on the left, otherwise the right. At 250 or less nothing changes.
                bool anyPaneDockedRight = false;
                bool anyPaneDockedLeft = false;
                foreach (DockPane pane in m_DockPanel.Panes)
                {
                    if (pane.DockState == DockState.DockRight)
                    {
                        anyPaneDockedRight = true;
                    }
                    else if (pane.DockState == DockState.DockLeft)
                    {
                        anyPaneDockedLeft = true;
                    }
                }
                if (anyPaneDockedLeft && !anyPaneDockedRight)
                {
                    m_DockPanel.DockLeftPortion = MapToolsWidth / m_DockPanel.Width;
                }
                else
                {
                    m_DockPanel.DockRightPortion = MapToolsWidth / m_DockPanel.Width;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MapEditorUI
            // 
            this.Name = "MapEditorUI";
            this.Size = new System.Drawing.Size(531, 466);
            this.Resize += new System.EventHandler(this.MapEditorUI_Resize);
            this.ResumeLayout(false);
        }
    }
}
