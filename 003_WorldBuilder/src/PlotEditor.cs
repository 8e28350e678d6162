/*
 * Edits the single selected map plot from a side panel. It reads terrain, height, feature or
 * natural wonder, resource and amount, improvement, route and start position from the active Map,
 * shows them in the designer's controls, and turns each user edit into a command passed to the
 * map's CommandManager. Init hooks the editor's map-change event, while Activate and Deactivate
 * attach or detach the selection, selection-style, command and hotkey handlers. Each selection
 * change or CommandRun notification re-reads the plot through UpdateStartPositionList and then
 * UpdatePlotInfo. Several m_bUpdating flags are raised while controls are filled in code, so the
 * change handlers do not turn that refill back into commands.
 */
using System;
using System.Windows.Forms;
using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

namespace WorldBuilder
{
    public partial class PlotEditor : UserControl, IMapEditorTool
    {
        /// <summary>
        /// Click-based selection style installed on the map view while this tool is active.
        /// Deactivate compares the view's style against this same instance to tell whether it still
        /// owns it.
        /// </summary>
        private SelectionStyle m_SelectionStyle = new ClickSelectionStyle();

        /// <summary>
        /// Editor host, set in Init. Its ActiveMapView and ActiveMap are copied into the two fields
        /// below whenever the map changes.
        /// </summary>
        private MapEditorUI m_Editor;
        private MapView m_MapView;
        private Map m_Map;

        /// <summary>
        /// Raised while UpdatePlotInfo or ClearUI set control values in code. The combo and button
        /// handlers test it, so programmatic SelectedIndex changes do not issue map commands.
        /// </summary>
        private bool m_bUpdatingPlotInfo;
        /// <summary>
        /// Records that the tool is meant to be active even when no map exists yet, so
        /// m_Editor_MapChanged knows to re-activate on the new map.
        /// </summary>
        private bool m_bActive;

        /// <summary>
        /// Index in m_cmbFeatureType of the first natural wonder item. Items below it are 'No
        /// Feature' and ordinary features. Both lists are filtered per plot, so this is recomputed
        /// on every UpdatePlotInfo.
        /// </summary>
        private int m_iNaturalWonderStart;

        /// <summary>
        /// Suppresses m_cmbStartPosition_SelectedIndexChanged while the start position list or its
        /// selection is rebuilt in code.
        /// </summary>
        private bool m_bUpdatingStartPositionList;

        /// <summary>
        /// Guard for the route combos while UpdateRoute fills them.
        /// </summary>
        private bool m_bUpdatingRoute;
        /// <summary>
        /// Guard for m_txtResourceAmount_TextChanged while UpdateResourceAmount writes the text.
        /// Without it the handler would call UpdateResourceAmount, whose write would raise
        /// TextChanged again.
        /// </summary>
        private bool m_bUpdatingResourceAmount;

        #region Initialization

        public PlotEditor()
        {
            InitializeComponent();

            // The item index equals the plot height value throughout this class: 0 is flat, 1
            // hills and 2 mountains.
            m_cmbTerrainHeight.Items.Add("Flat Terrain");
            m_cmbTerrainHeight.Items.Add("Hills");
            m_cmbTerrainHeight.Items.Add("Mountains");
        }

        /// <summary>
        /// Unsubscribing first means repeated Init calls leave a single MapChanged handler, and the
        /// direct call then picks up whichever map is already active. Terrain items are added in
        /// Program.Mod.TerrainTypes order, so a combo index is the terrain type id used by
        /// UpdatePlotInfo and the terrain handler.
        /// </summary>
        public void Init(MapEditorUI editor)
        {
            m_Editor = editor;
            m_Editor.MapChanged -= m_Editor_MapChanged;
            m_Editor.MapChanged += m_Editor_MapChanged;
            m_Editor_MapChanged(null, EventArgs.Empty);

            m_cmbTerrainType.BeginUpdate();
            m_cmbTerrainType.Items.Clear();

            foreach (TerrainInfo info in Program.Mod.TerrainTypes)
                            m_cmbTerrainType.Items.Add(info.Name);
      
            m_cmbTerrainType.EndUpdate();
        }

        /// <summary>
        /// The guard stops double subscription on repeated calls. With no map the flag is still
        /// set, so a later map change does the real work. Example: Activate with m_Map null only
        /// sets m_bActive; when a map arrives, m_Editor_MapChanged calls Deactivate (nothing to
        /// detach), stores the map, then calls Activate, which now subscribes.
        /// </summary>
        public void Activate()
        {
            if (!m_bActive && m_Map != null)
            {
                m_MapView.SelectionStyle = m_SelectionStyle;

                m_MapView.Selection.Updated += OnPlotSelectionChanged;
                m_MapView.SelectionStyleChanged += new EventHandler(OnSelectionStyleChanged);
                m_Map.CommandManager.CommandRun += OnCommandRun;

                UI.MainForm.HotKeyPressed += HotKeyPressed;
            }
            m_bActive = true;
        }

        /// <summary>
        /// Empties the controls and detaches every handler Activate attached. The view's selection
        /// style is reset only if it is still this tool's instance, so a style installed elsewhere
        /// is left alone.
        /// </summary>
        public void Deactivate()
        {
            if (m_bActive && m_Map != null)
            {
                ClearUI();

                m_MapView.Selection.Updated -= OnPlotSelectionChanged;
                // A freshly created EventHandler still removes the earlier subscription, because
                // delegates compare equal by target and method.
                m_MapView.SelectionStyleChanged -= new EventHandler(OnSelectionStyleChanged);
                m_Map.CommandManager.CommandRun -= OnCommandRun;

                UI.MainForm.HotKeyPressed -= HotKeyPressed;

                if (m_MapView.SelectionStyle == m_SelectionStyle)
                    m_MapView.SelectionStyle = null;
            }

            m_bActive = false;
        }

        /// <summary>
        /// Moves all subscriptions to the newly active map. If the tool was active, it is
        /// deactivated against the old view and map, the fields are swapped, and it is activated
        /// against the new ones. Init calls this with a null sender.
        /// </summary>
        private void m_Editor_MapChanged(object sender, EventArgs e)
        {
            bool active = m_bActive;
            if (active) Deactivate();
            m_MapView = m_Editor.ActiveMapView;
            m_Map = m_Editor.ActiveMap;
            if (active) Activate();
        }

        /// <summary>
        /// The start list is refreshed first because UpdatePlotInfo selects an entry in it through
        /// UpdateSelectedStartPosition. That selection uses indices that depend on the current
        /// player and city state counts.
        /// </summary>
        private void OnPlotSelectionChanged(object sender, EventArgs args)
        {
            UpdateStartPositionList();
            UpdatePlotInfo();
        }

        /// <summary>
        /// When other code changes the view's selection style, this tool switches off. By then the
        /// style is no longer m_SelectionStyle, so Deactivate leaves the new style in place.
        /// </summary>
        private void OnSelectionStyleChanged(object sender, EventArgs args)
        {
            Deactivate();
        }

        /// <summary>
        /// Re-reads the plot after the command manager reports a command, so the panel shows the
        /// values the map stores after the edit.
        /// </summary>
        private void OnCommandRun(CommandManager manager)
        {
            UpdateStartPositionList();
            UpdatePlotInfo();
        }

        /// <summary>
        /// Delete clears the first selected plot, the same as the Clear Plot button.
        /// </summary>
        private void HotKeyPressed(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                ClearPlot();
            }
        }

        /// <summary>
        /// Resets every control to an empty, disabled state. The feature, resource and improvement
        /// lists are emptied because UpdatePlotInfo rebuilds them per plot. The terrain, height,
        /// route and start lists keep their items and only lose their selection.
        /// </summary>
        private void ClearUI()
        {
            m_bUpdatingPlotInfo = true;

            m_cmbTerrainType.SelectedIndex = -1;
            m_cmbTerrainType.Enabled = false;

            m_cmbTerrainHeight.SelectedIndex = -1;
            m_cmbTerrainHeight.Enabled = false;

            m_cmbFeatureType.SelectedIndex = -1;
            m_cmbFeatureType.Enabled = false;
            m_cmbFeatureType.Items.Clear();

            m_cmbResourceType.SelectedIndex = -1;
            m_cmbResourceType.Enabled = false;
            m_cmbResourceType.Items.Clear();

            m_cmbImprovementType.SelectedIndex = -1;
            m_cmbImprovementType.Enabled = false;
            m_cmbImprovementType.Items.Clear();

            m_txtResourceAmount.Text = String.Empty;
            m_txtResourceAmount.Enabled = false;

            m_cmbRouteType.Enabled = false;
            m_cmbRouteType.SelectedIndex = -1;

            m_cmbRouteOwner.Enabled = false;
            m_cmbRouteOwner.SelectedIndex = -1;

            m_cmbStartPosition.Enabled = false;
            m_cmbStartPosition.SelectedIndex = -1;

            m_bUpdatingPlotInfo = false;

            m_lblPlot.Text = String.Empty;

            m_btnRemoveMountain.Enabled = false;
            m_btnRemoveFeature.Enabled = false;
            m_btnRemoveResource.Enabled = false;
            m_btnRemoveImprovement.Enabled = false;
            m_btnRemoveRoute.Enabled = false;
            m_btnRemoveStartPosition.Enabled = false;
        }

        #endregion

        /// <summary>
        /// Fills all controls from the one selected plot; with zero or several plots selected it
        /// clears the panel instead. Terrain and height combos are indexed directly by the stored
        /// values. The feature, resource and improvement lists are rebuilt from the types
        /// compatible with this plot plus whatever type it already holds, so a current but
        /// incompatible value still appears and stays selected.
        /// </summary>
        private void UpdatePlotInfo()
        {
            m_bUpdatingPlotInfo = true;

            if (m_MapView.Selection.Size != 1)
            {
                ClearUI();
                m_bUpdatingPlotInfo = false;
                return;
            }

            MapLocation loc = m_MapView.Selection.GetAt(0);

            // The terrain type doubles as a combo index, because Init added TerrainTypes in order.
            // It also indexes the mod table below.
            uint terrainType = m_Map.GetTerrainType(loc);
            m_cmbTerrainType.SelectedIndex = (int)terrainType;
            m_cmbTerrainType.Enabled = true;

            uint plotType = m_Map.GetPlotHeight(loc);
            // Water plots get no height or route controls. Land plots show their height, and their
            // route controls are filled through UpdateRoute.
            if (Program.Mod.TerrainTypes[terrainType].Water)
            {
                m_cmbTerrainHeight.Enabled = false;
                m_cmbTerrainHeight.SelectedIndex = -1;
                m_cmbRouteType.Enabled = false;
                m_cmbRouteType.SelectedIndex = -1;
                m_cmbRouteOwner.Enabled = false;
                m_cmbRouteOwner.SelectedIndex = -1;
            }
            else
            {
                m_cmbTerrainHeight.Enabled = true;
                m_cmbTerrainHeight.SelectedIndex = (int)plotType;
                this.UpdateRoute();
            }

            // Height 2, the 'Mountains' entry, disables resource and improvement choices. Their
            // lists are still filled below.
            if (plotType == 2)
            {
                m_cmbResourceType.Enabled = false;
                m_cmbImprovementType.Enabled = false;
            }
            else
            {
                m_cmbResourceType.Enabled = true;
                m_cmbImprovementType.Enabled = true;
            }

            // Features
            m_cmbFeatureType.BeginUpdate();
            m_cmbFeatureType.Enabled = true;
            m_cmbFeatureType.Items.Clear();
            m_cmbFeatureType.Items.Add("No Feature");

            // A stored type at or past the table length counts as none. Example: with 5 feature
            // types, a stored value of 5 or more selects 'No Feature' unless a natural wonder is
            // present.
            uint featureType = m_Map.GetFeatureType(loc);
            FeatureInfo[] features = Program.Mod.FeatureTypes;
            for (int i = 0; i < features.Length; ++i)
            {
                FeatureInfo info = features[i];

                // Comparing with i keeps the plot's current feature listed even when Compatible
                // rejects it, so SelectedItem below can find it.
                if (info.Compatible(m_Map, loc) || featureType == i)
                    m_cmbFeatureType.Items.Add(info.Name);
            }

            // Everything added after this point is a natural wonder. The feature handler uses this
            // boundary to choose between wonder and feature commands.
            m_iNaturalWonderStart = m_cmbFeatureType.Items.Count;

            uint naturalWonderType = m_Map.GetNaturalWonderType(loc);
            FeatureInfo[] naturalWonders = Program.Mod.NaturalWonderTypes;
            foreach (FeatureInfo info in naturalWonders)
            {
                // The current wonder is kept in the list by its ID, while the selection below
                // looks it up by array position. This relies on each wonder's ID matching its
                // position in NaturalWonderTypes.
                if (info.Compatible(m_Map, loc) || naturalWonderType == info.ID)
                    m_cmbFeatureType.Items.Add(info.Name);
            }

            // An ordinary feature takes precedence over a natural wonder when choosing the
            // selected item. Selection is by name, so entries sharing a name select the first.
            if (featureType < features.Length)
            {
                m_cmbFeatureType.SelectedItem = features[featureType].Name;
            }
            else if (naturalWonderType < naturalWonders.Length)
            {
                m_cmbFeatureType.SelectedItem = Program.Mod.NaturalWonderTypes[naturalWonderType].Name;
            }
            else
            {
                m_cmbFeatureType.SelectedIndex = 0;
            }

            m_cmbFeatureType.EndUpdate();

            // Resource Type
            m_cmbResourceType.BeginUpdate();
            m_cmbResourceType.Items.Clear();
            m_cmbResourceType.Items.Add("No Resource");

            uint resourceType = m_Map.GetResourceType(loc);
            ResourceInfo[] resources = Program.Mod.ResourceTypes;
            for (int i = 0; i < resources.Length; ++i)
            {
                ResourceInfo info = resources[i];

                // Same filtering as features: compatible resources plus the plot's current one.
                if (info.Compatible(m_Map, loc) || resourceType == i)
                    m_cmbResourceType.Items.Add(info.Name);
            }

            if (resourceType < resources.Length)
                m_cmbResourceType.SelectedItem = resources[resourceType].Name;
            else
                m_cmbResourceType.SelectedIndex = 0;

            m_cmbResourceType.EndUpdate();

            // Improvement Type
            m_cmbImprovementType.BeginUpdate();
            m_cmbImprovementType.Items.Clear();
            m_cmbImprovementType.Items.Add("No Improvement");

            uint improvementType = m_Map.GetImprovementType(loc);
            ImprovementInfo[] improvements = Program.Mod.ImprovementTypes;
            for (int i = 0; i < improvements.Length; ++i)
            {
                ImprovementInfo info = improvements[i];

                // Same filtering for improvements. A stored value past the table selects 'No
                // Improvement' below.
                if (info.Compatible(m_Map, loc) || improvementType == i)
                    m_cmbImprovementType.Items.Add(info.Name);
            }

            if (improvementType < improvements.Length)
                m_cmbImprovementType.SelectedItem = improvements[improvementType].Name;
            else
                m_cmbImprovementType.SelectedIndex = 0;

            m_cmbImprovementType.EndUpdate();

            // Runs after the resource list is filled. It reads the stored resource type, not the
            // combo, to decide whether the amount box is editable.
            UpdateResourceAmount();

            // Selects this plot's entry in the start list that the caller refreshed just before.
            UpdateSelectedStartPosition();

            // Each remove button is enabled only when there is something to remove: a height other
            // than flat, a feature or wonder, a resource, or an improvement.
            m_btnRemoveMountain.Enabled = plotType != 0;
            m_btnRemoveFeature.Enabled = featureType < features.Length || naturalWonderType < naturalWonders.Length;
            m_btnRemoveResource.Enabled = resourceType < resources.Length;
            m_btnRemoveImprovement.Enabled = improvementType < improvements.Length;

            m_lblPlot.Text = "Plot: " + loc.ToString();

            m_bUpdatingPlotInfo = false;
        }

        /// <summary>
        /// Keeps m_cmbStartPosition as three fixed entries, then one per player, then one per city
        /// state. Example: 4 players and 2 city states give 9 items, with players at indices 3 to 6
        /// and city states at 7 and 8. When the count already matches, names are rewritten in place
        /// rather than clearing the list.
        /// </summary>
        private void UpdateStartPositionList()
        {
            m_bUpdatingStartPositionList = true;

            if (m_Map != null)
            {
                uint len = m_Map.PlayerCount + m_Map.CityStateCount;
                // The 3 accounts for the fixed entries; any change in player or city state count
                // forces a full rebuild.
                if (m_cmbStartPosition.Items.Count != len + 3)
                {
                    m_cmbStartPosition.BeginUpdate();
                    m_cmbStartPosition.Items.Clear();

                    m_cmbStartPosition.Items.Add("No Start Position");
                    m_cmbStartPosition.Items.Add("Random Player");
                    m_cmbStartPosition.Items.Add("Random City State");

                    for (int i = 0; i < len; ++i)
                    {
                        string name;
                        // Indices past PlayerCount are shifted down to a city state index, so i
                        // equal to PlayerCount names city state 0.
                        if (i < m_Map.PlayerCount)
                            name = UI.TeamEditor.GetPlayerName((uint)i);
                        else
                            name = UI.TeamEditor.GetCityStateName((uint)i - m_Map.PlayerCount);

                        m_cmbStartPosition.Items.Add(name);
                    }

                    m_cmbStartPosition.EndUpdate();
                }
                else
                {
                    for (int i = 0; i < len; ++i)
                    {
                        string name;
                        if (i < m_Map.PlayerCount)
                            name = UI.TeamEditor.GetPlayerName((uint)i);
                        else
                            name = UI.TeamEditor.GetCityStateName((uint)i - m_Map.PlayerCount);

                        // An item is replaced only when its text differs, so unchanged names leave
                        // the list untouched.
                        if (m_cmbStartPosition.Items[i + 3].ToString() != name)
                            m_cmbStartPosition.Items[i + 3] = name;
                    }
                }
            }

            m_bUpdatingStartPositionList = false;
        }

        /// <summary>
        /// Picks the start list entry for the selected plot. A random player start selects 1 and a
        /// random city state start selects 2. Otherwise it selects 0, unless a player or city state
        /// starts here, which selects 3 + player index or 3 + PlayerCount + city state index. The
        /// remove button is enabled for every case except 0.
        /// </summary>
        private void UpdateSelectedStartPosition()
        {
            m_bUpdatingStartPositionList = true;
            m_btnRemoveStartPosition.Enabled = false;

            if (m_Map != null)
            {
                if (m_MapView.Selection.Size != 1)
                {
                    m_cmbStartPosition.Enabled = false;
                    m_cmbStartPosition.SelectedIndex = -1;
                }
                else
                {
                    m_cmbStartPosition.Enabled = true;

                    MapLocation loc = m_MapView.Selection.GetAt(0);
                    if (m_Map.IsStartPosition(loc))
                    {
                        m_cmbStartPosition.SelectedIndex = 1;
                        m_btnRemoveStartPosition.Enabled = true;
                    }
                    else if (m_Map.IsMinorCivStartPosition(loc))
                    {
                        m_cmbStartPosition.SelectedIndex = 2;
                        m_btnRemoveStartPosition.Enabled = true;
                    }
                    else
                    {
                        m_cmbStartPosition.SelectedIndex = 0;

                        for (uint i = 0; i < m_Map.PlayerCount; ++i)
                        {
                            PlayerInfo info = m_Map.GetPlayer(i);
                            MapLocation playerStart = info.StartPosition;
                            // Start locations are compared by their X and Y coordinates.
                            if (playerStart.X == loc.X && playerStart.Y == loc.Y)
                            {
                                m_cmbStartPosition.SelectedIndex = (int)(i + 3);
                                m_btnRemoveStartPosition.Enabled = true;
                                break;
                            }
                        }

                        for (uint i = 0; i < m_Map.CityStateCount; ++i)
                        {
                            MapLocation cityStart = m_Map.GetCityState(i).StartPosition;
                            if (cityStart.X == loc.X && cityStart.Y == loc.Y)
                            {
                                m_cmbStartPosition.SelectedIndex = (int)(i + m_Map.PlayerCount + 3);
                                m_btnRemoveStartPosition.Enabled = true;
                                break;
                            }
                        }
                    }
                }
            }

            m_bUpdatingStartPositionList = false;
        }

        #region Terrain Editing

        /// <summary>
        /// Only a single-plot selection is edited. Picking the type already stored issues no
        /// command.
        /// </summary>
        private void m_cmbTerrainType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlotInfo && m_cmbTerrainType.SelectedIndex != -1 && m_MapView.Selection.Size == 1)
            {
                uint newTerrainType = (uint)m_cmbTerrainType.SelectedIndex;
                MapLocation loc = m_MapView.Selection.GetAt(0);

                if (newTerrainType != m_Map.GetTerrainType(loc))
                    m_Map.CommandManager.Do(new ChangeTerrainType(loc, newTerrainType));
            }
        }

        /// <summary>
        /// The combo index is the height value, so choosing 'Hills' issues ChangePlotHeight with 1.
        /// </summary>
        private void m_cmbTerrainHeight_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlotInfo && m_cmbTerrainHeight.SelectedIndex != -1 && m_MapView.Selection.Size == 1)
            {
                uint plotType = (uint)m_cmbTerrainHeight.SelectedIndex;
                MapLocation loc = m_MapView.Selection.GetAt(0);

                if (plotType != m_Map.GetPlotHeight(loc))
                    m_Map.CommandManager.Do(new ChangePlotHeight(loc, plotType));
            }
        }

        /// <summary>
        /// The list is filtered, so the combo index is not a type id; the type is found by matching
        /// the item's name against the mod table. Items at or past m_iNaturalWonderStart are looked
        /// up in NaturalWonderTypes and produce ChangeNaturalWonderType. Earlier items, including
        /// 'No Feature' at index 0, are looked up in FeatureTypes.
        /// </summary>
        private void m_cmbFeatureType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlotInfo && m_cmbFeatureType.SelectedIndex != -1 && m_MapView.Selection.Size == 1)
            {
                if (m_cmbFeatureType.SelectedIndex >= m_iNaturalWonderStart)
                {
                    FeatureInfo[] features = Program.Mod.NaturalWonderTypes;
                    int featureType = -1;

                    for (int i = 0; i < features.Length; ++i)
                    {
                        if (features[i].Name == (string)m_cmbFeatureType.SelectedItem)
                        {
                            featureType = i;
                            break;
                        }
                    }

                    MapLocation loc = m_MapView.Selection.GetAt(0);
                    // A name not found in the table leaves -1, which removes the wonder through
                    // the location-only command.
                    if (featureType < 0)
                    {
                        m_Map.CommandManager.Do(new ChangeNaturalWonderType(loc));
                    }
                    else if (featureType != m_Map.GetNaturalWonderType(loc))
                    {
                        m_Map.CommandManager.Do(new ChangeNaturalWonderType(loc, (uint)featureType));
                    }
                }
                else
                {
                    FeatureInfo[] features = Program.Mod.FeatureTypes;
                    int featureType = -1;

                    for (int i = 0; i < features.Length; ++i)
                    {
                        if (features[i].Name == (string)m_cmbFeatureType.SelectedItem)
                        {
                            featureType = i;
                            break;
                        }
                    }

                    MapLocation loc = m_MapView.Selection.GetAt(0);
                    // "No Feature" on a plot with a natural wonder removes the wonder.
                    if (featureType < 0 && m_Map.GetNaturalWonderType(loc) < Program.Mod.NaturalWonderTypes.Length)
                    {
                        m_Map.CommandManager.Do(new ChangeNaturalWonderType(loc));
                    }
                    else if (featureType < 0)
                    {
                        m_Map.CommandManager.Do(new ChangeFeatureType(loc));
                    }
                    else if ((uint)featureType != m_Map.GetFeatureType(loc))
                    {
                        m_Map.CommandManager.Do(new ChangeFeatureType(loc, (uint)featureType));
                    }
                }
            }
        }

        /// <summary>
        /// Maps the chosen name back to a resource index. 'No Resource' matches nothing, gives -1
        /// and removes the resource. A different index replaces the resource, and the stored index
        /// issues nothing.
        /// </summary>
        private void m_cmbResourceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlotInfo && m_cmbResourceType.SelectedIndex != -1 && m_MapView.Selection.Size == 1)
            {
                ResourceInfo[] resources = Program.Mod.ResourceTypes;
                int resourceType = -1;

                for (int i = 0; i < resources.Length; ++i)
                {
                    if (resources[i].Name == (string)m_cmbResourceType.SelectedItem)
                    {
                        resourceType = i;
                        break;
                    }
                }

                MapLocation loc = m_MapView.Selection.GetAt(0);
                if (resourceType < 0)
                {
                    m_Map.CommandManager.Do(new ChangeResourceType(loc));
                }
                else if (resourceType != m_Map.GetResourceType(loc))
                {
                    m_Map.CommandManager.Do(new ChangeResourceType(loc, (uint)resourceType));
                }
            }
        }

        /// <summary>
        /// Same name lookup as resources. 'No Improvement' gives -1 and removes the improvement, a
        /// different index replaces it, and the stored index issues nothing.
        /// </summary>
        private void m_cmbImprovementType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlotInfo && m_cmbImprovementType.SelectedIndex != -1 && m_MapView.Selection.Size == 1)
            {
                ImprovementInfo[] improvements = Program.Mod.ImprovementTypes;
                int improvementType = -1;

                for (int i = 0; i < improvements.Length; ++i)
                {
                    if (improvements[i].Name == (string)m_cmbImprovementType.SelectedItem)
                    {
                        improvementType = i;
                        break;
                    }
                }

                MapLocation loc = m_MapView.Selection.GetAt(0);
                if (improvementType < 0)
                {
                    m_Map.CommandManager.Do(new ChangeImprovementType(loc));
                }
                else if (improvementType != m_Map.GetImprovementType(loc))
                {
                    m_Map.CommandManager.Do(new ChangeImprovementType(loc, (uint)improvementType));
                }
            }
        }

        /// <summary>
        /// Shows the stored route, shifted by one into the combo: -1 selects 'No Route', 0 'Road'
        /// and 1 'Rail Road'. When a route exists, the owner list is rebuilt as one entry per
        /// player followed by 'No Route Owner'. A stored owner at or past PlayerCount selects that
        /// last entry.
        /// </summary>
        private void UpdateRoute()
        {
            if (m_MapView.Selection.Size != 1)
                return;

            MapLocation loc = m_MapView.Selection.GetAt(0);

            m_bUpdatingRoute = true;

            int type = m_Map.GetRouteType(loc);

            m_cmbRouteType.Enabled = true;
            m_cmbRouteType.SelectedIndex = type + 1;

            if (type >= 0)
            {
                m_btnRemoveRoute.Enabled = true;
                m_cmbRouteOwner.BeginUpdate();
                m_cmbRouteOwner.Items.Clear();

                for (uint i = 0; i < m_Map.PlayerCount; ++i)
                {
                    m_cmbRouteOwner.Items.Add(UI.TeamEditor.GetPlayerName(i));
                }

                // Items.Add returns the new item's index, which equals PlayerCount here.
                int none = m_cmbRouteOwner.Items.Add("No Route Owner");
                uint owner = m_Map.GetRouteOwner(loc);
                if (owner < m_Map.PlayerCount)
                    m_cmbRouteOwner.SelectedIndex = (int)owner;
                else
                    m_cmbRouteOwner.SelectedIndex = none;

                m_cmbRouteOwner.Enabled = true;
                m_cmbRouteOwner.EndUpdate();
            }
            else
            {
                this.m_btnRemoveRoute.Enabled = false;
                m_cmbRouteOwner.Enabled = false;
                m_cmbRouteOwner.SelectedIndex = -1;
            }

            m_bUpdatingRoute = false;
        }

        /// <summary>
        /// Enables the amount box, showing the stored amount, only when the stored resource's class
        /// is bonus or strategic. For no resource or any other class, the box shows empty text and
        /// is disabled.
        /// </summary>
        private void UpdateResourceAmount()
        {
            if (m_MapView.Selection.Size != 1)
                return;

            MapLocation loc = m_MapView.Selection.GetAt(0);

            bool amountUsed = false;
            ResourceInfo[] resourceTypes = Program.Mod.ResourceTypes;
            uint resourceTypeIndex = m_Map.GetResourceType(loc);
            if (resourceTypeIndex < resourceTypes.Length)
            {
                ResourceInfo.ResourceClass resourceClass = resourceTypes[resourceTypeIndex].ClassType;
                amountUsed = resourceClass == ResourceInfo.ResourceClass.RESOURCECLASS_BONUS || resourceClass == ResourceInfo.ResourceClass.RESOURCECLASS_STRATEGIC;
            }

            m_bUpdatingResourceAmount = true;

            if (amountUsed)
            {
                m_txtResourceAmount.Text = m_Map.GetResourceAmount(loc).ToString();
                m_txtResourceAmount.Enabled = true;
            }
            else
            {
                m_txtResourceAmount.Text = String.Empty;
                m_txtResourceAmount.Enabled = false;
            }

            m_bUpdatingResourceAmount = false;
        }

        /// <summary>
        /// Issues ChangeResourceAmount when the text parses as an unsigned number different from
        /// the stored amount, then rewrites the box from the map. Text that does not parse, such as
        /// '12a', '-3' or empty, issues nothing, and the rewrite puts the stored amount back.
        /// </summary>
        private void m_txtResourceAmount_TextChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingResourceAmount && m_Map != null && m_MapView.Selection.Size == 1)
            {
                uint currentAmount = m_Map.GetResourceAmount(m_MapView.Selection.GetAt(0));
                uint newAmount;

                if (uint.TryParse(m_txtResourceAmount.Text, out newAmount) && newAmount != currentAmount)
                {
                    m_Map.CommandManager.Do(new ChangeResourceAmount(m_MapView.Selection.GetAt(0), newAmount));
                }

                UpdateResourceAmount();
            }
        }

        /// <summary>
        /// Turns the chosen entry into a ChangeStartPositionStatus command: 0 removes the start, 1
        /// and 2 mark a random player or random city state start, and higher indices name a
        /// specific slot. Example with 4 players: index 5 gives player 2, and index 8 gives city
        /// state 8 - 4 - 3 = 1. It acts on the first selected plot; UpdateSelectedStartPosition
        /// enables the combo only for a single selection.
        /// </summary>
        private void m_cmbStartPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingStartPositionList && m_Map != null && m_cmbStartPosition.SelectedIndex != -1)
            {
                if (m_cmbStartPosition.SelectedIndex == 0)
                {
                    m_Map.CommandManager.Do(new ChangeStartPositionStatus(m_MapView.Selection.GetAt(0)));
                }
                else if (m_cmbStartPosition.SelectedIndex == 1)
                {
                    m_Map.CommandManager.Do(new ChangeStartPositionStatus(m_MapView.Selection.GetAt(0), false));
                }
                else if (m_cmbStartPosition.SelectedIndex == 2)
                {
                    m_Map.CommandManager.Do(new ChangeStartPositionStatus(m_MapView.Selection.GetAt(0), true));
                }
                else
                {
                    if (m_cmbStartPosition.SelectedIndex - 3 < m_Map.PlayerCount)
                    {
                        uint i = (uint)(m_cmbStartPosition.SelectedIndex - 3);
                        m_Map.CommandManager.Do(new ChangeStartPositionStatus(m_MapView.Selection.GetAt(0), i, false));
                    }
                    else
                    {
                        uint i = (uint)m_cmbStartPosition.SelectedIndex - m_Map.PlayerCount - 3;
                        m_Map.CommandManager.Do(new ChangeStartPositionStatus(m_MapView.Selection.GetAt(0), i, true));
                    }
                }
            }
        }

        /// <summary>
        /// Acts on the first selected plot. Index 0 or -1 removes the route, index 1 lays a road
        /// and 2 a railroad. A new route keeps the owner value GetRouteOwner returns for the plot.
        /// </summary>
        private void m_cmbRouteType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Map != null && m_MapView != null && m_MapView.Selection.Size > 0 && !m_bUpdatingPlotInfo && !m_bUpdatingRoute)
            {
                MapLocation loc = m_MapView.Selection.GetAt(0);

                if (m_cmbRouteType.SelectedIndex <= 0)
                {
                    m_Map.CommandManager.Do(new EditRoute(loc));
                }
                else
                {
                    bool railRoad = m_cmbRouteType.SelectedIndex > 1;
                    uint routeOwner = m_Map.GetRouteOwner(loc);

                    m_Map.CommandManager.Do(new EditRoute(loc, routeOwner, railRoad));
                }
            }
        }

        /// <summary>
        /// Applies only when a route exists, and the stored type keeps it a road (0) or railroad
        /// (above 0), so only the owner changes. Any index at or past PlayerCount is written as
        /// 255; this covers the trailing 'No Route Owner' item and -1 cast to uint. No command is
        /// issued when the owner already matches.
        /// </summary>
        private void m_cmbRouteOwner_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Map != null && m_MapView != null && m_MapView.Selection.Size > 0 && !m_bUpdatingPlotInfo && !m_bUpdatingRoute)
            {
                MapLocation loc = m_MapView.Selection.GetAt(0);

                int type = m_Map.GetRouteType(loc);

                if (type >= 0)
                {
                    bool railRoad = type > 0;
                    uint routeOwner = (uint)m_cmbRouteOwner.SelectedIndex;
                    if (routeOwner >= m_Map.PlayerCount)
                        routeOwner = 255;

                    if (routeOwner != m_Map.GetRouteOwner(loc))
                        m_Map.CommandManager.Do(new EditRoute(loc, routeOwner, railRoad));
                }
            }
        }

        #endregion

        #region Remove Buttons

        /// <summary>
        /// Flattens the plot by setting height 0, the 'Flat Terrain' entry.
        /// </summary>
        private void m_btnRemoveMountain_Click(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlotInfo && m_MapView != null && m_MapView.Selection.Size == 1)
            {
                MapLocation loc = m_MapView.Selection.GetAt(0);
                m_Map.CommandManager.Do(new ChangePlotHeight(loc, 0));
            }
        }

        private void m_btnRemoveFeature_Click(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlotInfo && m_MapView != null && m_MapView.Selection.Size == 1)
            {
                MapLocation loc = m_MapView.Selection.GetAt(0);
                // The button is also enabled for a natural wonder, which it removes instead.
                if (m_Map.GetNaturalWonderType(loc) < Program.Mod.NaturalWonderTypes.Length)
                    m_Map.CommandManager.Do(new ChangeNaturalWonderType(loc));
                else
                    m_Map.CommandManager.Do(new ChangeFeatureType(loc));
            }
        }

        /// <summary>
        /// Uses the location-only ChangeResourceType, the same command the combo issues for 'No
        /// Resource'.
        /// </summary>
        private void m_btnRemoveResource_Click(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlotInfo && m_MapView != null && m_MapView.Selection.Size == 1)
            {
                MapLocation loc = m_MapView.Selection.GetAt(0);
                m_Map.CommandManager.Do(new ChangeResourceType(loc));
            }
        }

        /// <summary>
        /// Uses the location-only ChangeImprovementType, as the combo does for 'No Improvement'.
        /// </summary>
        private void m_btnRemoveImprovement_Click(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlotInfo && m_MapView != null && m_MapView.Selection.Size == 1)
            {
                MapLocation loc = m_MapView.Selection.GetAt(0);
                m_Map.CommandManager.Do(new ChangeImprovementType(loc));
            }
        }

        /// <summary>
        /// Removes the route with the location-only EditRoute, as the route combo does for 'No
        /// Route'.
        /// </summary>
        private void m_btnRemoveRoute_Click(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlotInfo && m_MapView != null && m_MapView.Selection.Size == 1)
            {
                MapLocation loc = m_MapView.Selection.GetAt(0);
                m_Map.CommandManager.Do(new EditRoute(loc));
            }
        }

        /// <summary>
        /// Clears any start marking on the plot, matching start list index 0.
        /// </summary>
        private void m_btnRemoveStartPosition_Click(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlotInfo && m_MapView != null && m_MapView.Selection.Size == 1)
            {
                MapLocation loc = m_MapView.Selection.GetAt(0);
                m_Map.CommandManager.Do(new ChangeStartPositionStatus(loc));
            }
        }

        private void m_btnClearPlot_Click(object sender, EventArgs e)
        {
            ClearPlot();
        }

        /// <summary>
        /// Shared by the Clear Plot button and the Delete hotkey. It clears only the first selected
        /// plot, even when several are selected.
        /// </summary>
        private void ClearPlot()
        {
            if (m_Map != null && m_MapView != null && m_MapView.Selection.Size > 0)
            {
                MapLocation loc = m_MapView.Selection.GetAt(0);
                m_Map.CommandManager.Do(new ClearPlot(loc));
            }
        }

        #endregion
    }
}
