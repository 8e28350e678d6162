/*
 * A map-editor tool that paints onto the active map. It lists every brush shape it can find by
 * reflection and lets the user pick what a stroke writes: terrain or plot height, features,
 * continent type, culture owner, or team visibility. Each stroke becomes one continuous command on
 * the map's command manager, driven by the selection style's begin, paint and end events. Init
 * must run first because it wires the editor and selection-style events. Activate and Deactivate
 * install and remove the tool's view settings, and a map change wraps the swap of view and map in
 * a deactivate and reactivate.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

using Telterex.Framework;

namespace WorldBuilder
{
    public partial class TerrainPainting : UserControl, IMapEditorTool
    {
        /// <summary>
        /// Holds a brush type for the shape combo box, which shows the reflected display name
        /// through ToString and keeps the Type for creating an instance later.
        /// </summary>
        class TypeItem
        {
            public Type Type;

            public TypeItem(Type type)
            {
                Type = type;
            }

            public override string ToString()
            {
                return ReflectionHelper.GetDisplayName(Type);
            }
        }

        /// <summary>
        /// Index in m_cmbTerrain of "Flat Terrain". Entries from here on stand for plot heights 0,
        /// 1 and 2, and entries before it are terrain type indices.
        /// </summary>
        int m_iBeginPlotHeights;

        public TerrainPainting()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Guards Activate and Deactivate so handlers are not subscribed twice. Activate sets it
        /// even when no map is loaded, so a later map change will activate against the new map.
        /// </summary>
        bool m_bActive = false;
        MapEditorUI m_Editor;
        MapView m_MapView;
        Map m_Map;
        /// <summary>
        /// Owned by this tool and kept across activations; its MapBrush is replaced whenever the
        /// brush shape selection changes.
        /// </summary>
        PaintSelectionStyle m_SelectionStyle = new PaintSelectionStyle();

        public void Init(MapEditorUI editor)
        {
            m_Editor = editor;
            // Removing the handler before adding it keeps a repeated Init from attaching it twice.
            // The direct call then loads the current view and map.
            m_Editor.MapChanged -= new EventHandler(m_Editor_MapChanged);
            m_Editor.MapChanged += new EventHandler(m_Editor_MapChanged);
            m_Editor_MapChanged(null, EventArgs.Empty);

            // Find our available brush types
            Type brushType = typeof(IMapBrush);
            // Only concrete classes from the assembly that declares IMapBrush are listed. Setting
            // SelectedIndex to 0 raises the shape handler, which builds the brush and its size
            // list, so at least one such class must exist.
            Type[] types = brushType.Assembly.GetTypes();
            m_cmbBrushShape.Items.Clear();
            foreach (var type in types)
            {
                if (type.IsClass && !type.IsAbstract && brushType.IsAssignableFrom(type))
                {
                    m_cmbBrushShape.Items.Add(new TypeItem(type));
                }
            }
            m_cmbBrushShape.SelectedIndex = 0;

            m_cmbTerrain.Items.Clear();
            foreach (TerrainInfo terrainInfo in Program.Mod.TerrainTypes)
            {
                m_cmbTerrain.Items.Add(terrainInfo.Name);
            }
            // Items.Add returns the new index. With 5 terrain types, "Flat Terrain" lands at 5,
            // "Hills" at 6 and "Mountains" at 7.
            m_iBeginPlotHeights = m_cmbTerrain.Items.Add("Flat Terrain");
            m_cmbTerrain.Items.Add("Hills");
            m_cmbTerrain.Items.Add("Mountains");
            m_cmbTerrain.SelectedIndex = 0;

            m_cmbFeatures.Items.Clear();
            // "Clear Features" at index 0 shifts each feature by one, and OnBeginPaint subtracts
            // that one again.
            m_cmbFeatures.Items.Add("Clear Features");

            foreach (FeatureInfo featureInfo in Program.Mod.FeatureTypes)
            {
                m_cmbFeatures.Items.Add(featureInfo.Name);
            }
            m_cmbFeatures.SelectedIndex = 0;

            ContinentTypeInfo[] continentTypeInfo = Program.Mod.ContinentTypes;
            m_cmbContinentTypes.Items.Clear();
            // The loop starts at 1, so continent type 0 is never offered, and combo index i stands
            // for continent type i + 1.
            for (int i = 1; i < continentTypeInfo.Length; ++i)
            {
                m_cmbContinentTypes.Items.Add(continentTypeInfo[i].Name);
            }
            m_cmbContinentTypes.SelectedIndex = 0;

            m_SelectionStyle.BeginPaint -= new WorldBuilderEngine.PaintSelectionStyle.PaintEventHandler(OnBeginPaint);
            m_SelectionStyle.BeginPaint += new WorldBuilderEngine.PaintSelectionStyle.PaintEventHandler(OnBeginPaint);
            m_SelectionStyle.Paint -= new WorldBuilderEngine.PaintSelectionStyle.PaintEventHandler(OnPaint);
            m_SelectionStyle.Paint += new WorldBuilderEngine.PaintSelectionStyle.PaintEventHandler(OnPaint);
            m_SelectionStyle.EndPaint -= new WorldBuilderEngine.PaintSelectionStyle.PaintEventHandler(OnEndPaint);
            m_SelectionStyle.EndPaint += new WorldBuilderEngine.PaintSelectionStyle.PaintEventHandler(OnEndPaint);
        }

        public void Activate()
        {
            if (!m_bActive && m_Map != null)
            { 
                UpdateTeamList();
                UpdatePlayerList();
                // A view can hold only one selection style; another tool replacing it triggers
                // OnSelectionStyleChanged.
                m_MapView.SelectionStyle = m_SelectionStyle;
                m_MapView.AllowClickCameraControls = false;
                m_MapView.RenderContinentType = m_radContinentTypes.Checked;

                m_MapView.SelectionStyleChanged += new EventHandler(OnSelectionStyleChanged);
                // Keeps the team and player combos in step with changes made through commands,
                // such as renamed teams.
                m_Map.CommandManager.CommandRun += new WorldBuilderEngine.CommandManager.CommandRunListener(OnCommandRun);

                if (m_radVisibility.Checked)
                {
                    // With no team selected, SelectedIndex is -1, and the cast gives
                    // uint.MaxValue, the same value Deactivate uses to switch team visibility
                    // rendering off.
                    m_MapView.RenderTeamVisibility = (uint)m_cmbVisiblityTeam.SelectedIndex;
                }
            }
            m_bActive = true;
        }
        public void Deactivate()
        {
            if (m_bActive && m_Map != null)
            {
                m_MapView.AllowClickCameraControls = true;
                m_MapView.RenderContinentType = false;
                m_MapView.SelectionStyleChanged -= new EventHandler(OnSelectionStyleChanged);
                m_Map.CommandManager.CommandRun -= new WorldBuilderEngine.CommandManager.CommandRunListener(OnCommandRun);
                // Clears the selection style only while it is still this tool's own, so a style
                // installed by another tool is left in place.
                if (m_MapView.SelectionStyle == m_SelectionStyle)
                {
                    m_MapView.SelectionStyle = null;
                }
                m_MapView.RenderTeamVisibility = uint.MaxValue;
            }
            m_bActive = false;
        }
        void m_Editor_MapChanged(object sender, EventArgs e)
        {
            // Unhooks from the old view and map before replacing them, then hooks the new ones, so
            // no subscription stays on a discarded map.
            bool bActive = m_bActive;
            if (bActive)
            {
                Deactivate();
            }
            m_MapView = m_Editor.ActiveMapView;
            m_Map = m_Editor.ActiveMap;
            if (bActive)
            {
                Activate();
            }
        }
        void OnSelectionStyleChanged(object sender, EventArgs args)
        {
            // Another tool taking over the view's selection style switches this tool off.
            Deactivate();
        }
        void OnCommandRun(CommandManager manager)
        {
            UpdateTeamList();
            UpdatePlayerList();
        }


        /// <summary>
        /// The command for the stroke in progress. It is null between strokes or when no option was
        /// selected, and OnPaint then does nothing.
        /// </summary>
        PaintCommand m_CurrentCommand = null;
        void OnBeginPaint(PaintSelectionStyle sender, EventArgs args)
        {
            if (m_radTerrain.Checked)
            {
                int selected=m_cmbTerrain.SelectedIndex;
                if (selected != -1)
                {
                    // With 5 terrain types, index 6 ("Hills") gives PaintPlotHeight(1), while
                    // index 3 gives PaintTerrain(3).
                    if (selected >= m_iBeginPlotHeights)
                    {
                        m_CurrentCommand = new PaintPlotHeight((byte)(selected - m_iBeginPlotHeights));

                    }
                    else
                    {
                        m_CurrentCommand = new PaintTerrain((byte)selected);

                    }

                    m_Map.CommandManager.BeginContinuousCommand(m_CurrentCommand);
                }
            }
            else if (m_radFeatures.Checked)
            {
                int selected = m_cmbFeatures.SelectedIndex;
                if (selected != -1)
                {
                    // Index 0 ("Clear Features") becomes (byte)(-1), which is 255 in the default
                    // unchecked context; feature n sits at index n + 1.
                    m_CurrentCommand = new PaintFeatures((byte)(selected - 1));
                   
                    m_Map.CommandManager.BeginContinuousCommand(m_CurrentCommand);
                }
            }
            else if (m_radContinentTypes.Checked)
            {
                int selected = m_cmbContinentTypes.SelectedIndex;
                if (selected != -1)
                {
                    // Undoes the offset from Init: index 0 paints continent type 1.
                    m_CurrentCommand = new WorldBuilderEngine.Commands.PaintContinentType((byte)(selected + 1));
                    m_Map.CommandManager.BeginContinuousCommand(m_CurrentCommand);
                }
            }
            else if (m_radCultureBorders.Checked)
            {
                int selected = m_cmbPlayers.SelectedIndex;
                // Index 0 is "No Culture" and uses the constructor without an owner.
                if (selected == 0)
                {
                    m_CurrentCommand = new WorldBuilderEngine.Commands.PaintCulture();
                    m_Map.CommandManager.BeginContinuousCommand(m_CurrentCommand);
                }
                else if (selected > 0)
                {
                    // After dropping "No Culture", major players come first and city states
                    // follow. With 4 players, index 3 gives player 2, and index 6 gives city state
                    // 1.
                    selected--;
                    bool bIsCityState = false;
                    uint iPlayer;
                    if (selected < m_Map.PlayerCount)
                    {
                        bIsCityState = false;
                        iPlayer = (uint)selected;
                    }
                    else
                    {
                        bIsCityState = true;
                        iPlayer = (uint)selected - m_Map.PlayerCount;
                    }
                    m_CurrentCommand = new WorldBuilderEngine.Commands.PaintCulture(iPlayer, bIsCityState);
                    m_Map.CommandManager.BeginContinuousCommand(m_CurrentCommand);
                }

            }
            else if (m_radVisibility.Checked)
            {
                int selected = m_cmbVisiblityTeam.SelectedIndex;
                if (selected != -1)
                {
                    // Paints the chosen team's visibility, revealed or hidden according to the
                    // Revealed check box.
                    m_CurrentCommand = new PaintVisibility((uint)selected, m_chkVisible.Checked);
                    m_Map.CommandManager.BeginContinuousCommand(m_CurrentCommand);
                }
            }
        }

        void OnPaint(PaintSelectionStyle sender, EventArgs args)
        {
            if (m_CurrentCommand != null)
            {
                m_CurrentCommand.Paint(m_MapView.Selection);
            }
        }

        void OnEndPaint(PaintSelectionStyle sender, EventArgs args)
        {
            // Receives whatever OnBeginPaint started, which is null when no command was begun; the
            // field is then cleared for the next stroke.
            m_Map.CommandManager.EndContinuousCommand(m_CurrentCommand);
            m_CurrentCommand = null;
        }

        private void UpdateTeamList()
        {
            // Rebuilds the list only when the team count has changed. It keeps the old selection
            // if that index still exists, or falls back to the first team, and with zero teams
            // nothing is selected.
            if (m_cmbVisiblityTeam.Items.Count != m_Map.TeamCount)
            {
                int selected = m_cmbVisiblityTeam.SelectedIndex;
                // BeginUpdate and EndUpdate hold off redrawing while the list is rebuilt.
                m_cmbVisiblityTeam.BeginUpdate();
                m_cmbVisiblityTeam.Items.Clear();
                for (uint i = 0; i < m_Map.TeamCount; ++i)
                {
                    m_cmbVisiblityTeam.Items.Add(m_Map.GetTeam(i).Name);
                }

                if (m_cmbVisiblityTeam.Items.Count > 0)
                {
                    if (selected != -1 && selected < m_cmbVisiblityTeam.Items.Count)
                    {
                        m_cmbVisiblityTeam.SelectedIndex = selected;
                    }
                    else
                    {
                        m_cmbVisiblityTeam.SelectedIndex = 0;
                    }
                }

                m_cmbVisiblityTeam.EndUpdate();
            }
            else
            {
                // With an unchanged count, names are replaced in place only where they differ, so
                // the selection stays put.
                for (int i = 0; i < m_Map.TeamCount; ++i)
                {
                    string name = m_Map.GetTeam((uint)i).Name;
                    if (name != m_cmbVisiblityTeam.Items[i].ToString())
                    {
                        m_cmbVisiblityTeam.Items[i] = name;
                    }
                }
            }
        }
        private void UpdatePlayerList()
        {
            // The combo holds "No Culture" plus every player and city state. With 4 players and 2
            // city states it holds 7 items.
            uint playerCount = m_Map.PlayerCount + m_Map.CityStateCount;

            if (m_cmbPlayers.Items.Count != playerCount + 1)
            {
                int selected = m_cmbPlayers.SelectedIndex;
                m_cmbPlayers.BeginUpdate();
                m_cmbPlayers.Items.Clear();

                m_cmbPlayers.Items.Add("No Culture");
                for (uint i = 0; i < playerCount; ++i)
                {
                    string name;
                    if (i < m_Map.PlayerCount)
                    {
                        name = UI.TeamEditor.GetPlayerName(i);
                    }
                    else
                    {
                        name = UI.TeamEditor.GetCityStateName(i - m_Map.PlayerCount);
                    }
                    m_cmbPlayers.Items.Add(name);
                }

                // "No Culture" is always present, so index 0 is a valid fallback here even with no
                // players.
                if (selected != -1 && selected < m_cmbPlayers.Items.Count)
                {
                    m_cmbPlayers.SelectedIndex = selected;
                }
                else
                {
                    m_cmbPlayers.SelectedIndex = 0;
                }

                m_cmbPlayers.EndUpdate();
            }
            else
            {
                for (uint i = 0; i < playerCount; ++i)
                {
                    string name;
                    if (i < m_Map.PlayerCount)
                    {
                        name = UI.TeamEditor.GetPlayerName(i);
                    }
                    else
                    {
                        name = UI.TeamEditor.GetCityStateName(i - m_Map.PlayerCount);
                    }
                    // The +1 skips the "No Culture" entry at index 0.
                    if (name != m_cmbPlayers.Items[(int)i + 1].ToString())
                    {
                        m_cmbPlayers.Items[(int)i + 1] = name;
                    }
                }
            }
        }

        private void m_cmbBrushShape_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new brush instance is created on each shape change, so any size set on the
            // previous brush is not carried over.
            Type brushType = ((TypeItem)m_cmbBrushShape.SelectedItem).Type;
            m_SelectionStyle.MapBrush = (IMapBrush)ReflectionHelper.CreateInstance(brushType);
            m_cmbBrushSize.Items.Clear();
            IMapBrush.SizeDescriptor[] sizes = m_SelectionStyle.MapBrush.GetDefaultSizes();
            foreach (IMapBrush.SizeDescriptor size in sizes)
            {
                m_cmbBrushSize.Items.Add(size);
            }
            // DefaultSize is used as an index into GetDefaultSizes. Setting it raises the size
            // handler, which applies that size to the new brush.
            m_cmbBrushSize.SelectedIndex = (int)m_SelectionStyle.MapBrush.DefaultSize;
        }

        private void m_cmbBrushSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the Size carried by the chosen descriptor onto the current brush.
            m_SelectionStyle.MapBrush.Size = ((IMapBrush.SizeDescriptor)m_cmbBrushSize.SelectedItem).Size;
        }

        private void m_radTerrain_CheckedChanged(object sender, EventArgs e)
        {
            m_cmbTerrain.Enabled = m_radTerrain.Checked;
        }

        private void m_radFeatures_CheckedChanged(object sender, EventArgs e)
        {
            m_cmbFeatures.Enabled = m_radFeatures.Checked;
        }

        private void m_radContinentTypes_CheckedChanged(object sender, EventArgs e)
        {
            m_cmbContinentTypes.Enabled = m_radContinentTypes.Checked;
            if (m_MapView != null)
            {
                // The continent overlay follows the radio button, so it is visible only while
                // continent types are being painted.
                m_MapView.RenderContinentType = m_radContinentTypes.Checked;
            }
        }

        private void m_radCultureBorders_CheckedChanged(object sender, EventArgs e)
        {
            m_cmbPlayers.Enabled = m_radCultureBorders.Checked;
        }

        private void m_radVisibility_CheckedChanged(object sender, EventArgs e)
        {
            // The team controls are enabled, and the overlay updated, only once a view exists.
            // Unchecking the radio sets uint.MaxValue to stop team visibility rendering.
            if (m_MapView != null)
            {
                m_cmbVisiblityTeam.Enabled = m_radVisibility.Checked;
                m_chkVisible.Enabled = m_radVisibility.Checked;

                if (m_radVisibility.Checked)
                {
                    m_MapView.RenderTeamVisibility = (uint)m_cmbVisiblityTeam.SelectedIndex;
                }
                else
                {
                    m_MapView.RenderTeamVisibility = uint.MaxValue;
                }
            }
        }

        private void m_cmbVisiblityTeam_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the team while in visibility mode redraws the overlay for that team at
            // once.
            if (m_MapView != null && m_radVisibility.Checked)
            {
                m_MapView.RenderTeamVisibility = (uint)m_cmbVisiblityTeam.SelectedIndex;
            }
        }
    }
}
