/*
 * Panel for map-wide settings on the editor's active map: world wrap, random resources, random
 * goodies and world type, plus buttons to clear or scatter resources. Init follows the editor's
 * map changes and fills the world type list from Program.Mod. Activate and Deactivate hook the
 * map's CommandRun event and the generator's ScatterResourcesFinished event. After each command
 * that runs, RefreshUI copies the map's state back into the controls. Control handlers issue
 * commands through the map's CommandManager only when the control differs from the map. Because of
 * that check, RefreshUI writing to the controls never issues a new command. Scattered resources
 * come back from the generator and are applied as a ReplaceResources command.
 */
using System;
using System.Windows.Forms;
using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

namespace WorldBuilder
{
    public partial class MiscMapTools : UserControl, IMapEditorTool
    {
        /// <summary>
        /// Source of the active map and view, read again on each MapChanged event.
        /// </summary>
        MapEditorUI m_Editor;
        MapView m_MapView;
        Map m_Map;
        /// <summary>
        /// True while Activate's subscriptions are in place; it keeps Activate and Deactivate
        /// paired.
        /// </summary>
        bool m_bActive = false;

        public MiscMapTools()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before the panel is used, since m_Editor is set here.
        /// </summary>
        public void Init(MapEditorUI editor)
        {
            m_Editor = editor;

            // Removing before adding keeps a single handler if Init is called more than once.
            m_Editor.MapChanged -= new EventHandler(m_Editor_MapChanged);
            m_Editor.MapChanged += new EventHandler(m_Editor_MapChanged);
            // Called once by hand to pick up the map that is already active.
            m_Editor_MapChanged(null, System.EventArgs.Empty);

            // Filling the list selects its first entry; the handler is off meanwhile, so an open
            // map keeps its world type.
            m_cmbWorldType.SelectedIndexChanged -= new EventHandler(m_cmbWorldType_SelectedIndexChanged);
            m_cmbWorldType.BeginUpdate();
            m_cmbWorldType.Items.Clear();

            // The first entry, shown as Automatic, carries an empty type string.
            WorldTypeEntry automaticEntry = new WorldTypeEntry();
            automaticEntry.Name = "Automatic";
            automaticEntry.Type = "";
            m_cmbWorldType.Items.Add(automaticEntry);
            m_cmbWorldType.SelectedIndex = 0;

            if (Program.Mod.WorldTypes != null)
            {
                foreach (WorldType w in Program.Mod.WorldTypes)
                {
                    WorldTypeEntry entry = new WorldTypeEntry();
                    entry.Name = w.Name;
                    entry.Type = w.Type;
                    m_cmbWorldType.Items.Add(entry);
                }
            }

            // Items always holds at least the Automatic entry at this point, so this reselects the
            // first entry.
            if (m_cmbWorldType.Items.Count > 0)
            {
                m_cmbWorldType.SelectedIndex = 0;
            }

            m_cmbWorldType.EndUpdate();
            m_cmbWorldType.SelectedIndexChanged += new EventHandler(m_cmbWorldType_SelectedIndexChanged);
        }

        /// <summary>
        /// The guard stops a second subscription when Activate is called while already active;
        /// RefreshUI runs either way.
        /// </summary>
        public void Activate()
        {
            if (!m_bActive)
            {
                // With no map there is nothing to hook, but the tool is still marked active, and
                // Deactivate then has nothing to remove.
                if (m_Map != null)
                {
                    // Clears any selection style that another tool left on the view.
                    m_MapView.SelectionStyle = null;
                    m_Map.CommandManager.CommandRun += new CommandManager.CommandRunListener(OnCommandRun);

                    if (Program.NexusMapGenerator != null)
                        Program.NexusMapGenerator.ScatterResourcesFinished += new NexusMapGenerator.MapProcessComplete(NexusMapGenerator_ScatterResourcesFinished);
                }
            }

            RefreshUI();
            m_bActive = true;
        }

        public void Deactivate()
        {
            if (m_bActive)
            {
                if (m_Map != null)
                {
                    m_Map.CommandManager.CommandRun -= new CommandManager.CommandRunListener(OnCommandRun);

                    if (Program.NexusMapGenerator != null)
                        Program.NexusMapGenerator.ScatterResourcesFinished -= new NexusMapGenerator.MapProcessComplete(NexusMapGenerator_ScatterResourcesFinished);
                }
            }
            RefreshUI();
            m_bActive = false;
        }

        void m_Editor_MapChanged(object sender, EventArgs e)
        {
            // Unhooks from the old map before the swap and hooks the new one after it, so handlers
            // always come off the map they were added to.
            bool bActive = m_bActive;
            if (bActive)
                Deactivate();

            m_MapView = m_Editor.ActiveMapView;
            m_Map = m_Editor.ActiveMap;

            if (bActive)
                Activate();
        }

        void OnCommandRun(WorldBuilderEngine.CommandManager manager)
        {
            RefreshUI();
        }

        /// <summary>
        /// Update the UI with the state of the current map.
        /// </summary>
        private void RefreshUI()
        {
            // Setting Checked and SelectedItem fires the change handlers, but they find the map
            // already matching and issue no command.
            if (m_Map != null)
            {
                m_chkWorldWrap.Checked = m_Map.WorldWrap;
                m_chkRandomResources.Checked = m_Map.RandomResources;
                m_chkRandomGoodies.Checked = m_Map.RandomGoodies;

                // If no entry's Type matches the map, the earlier selection stays; if several
                // match, the last one wins.
                foreach (WorldTypeEntry w in m_cmbWorldType.Items)
                {
                    if (w.Type == m_Map.WorldType)
                    {
                        m_cmbWorldType.SelectedItem = w;
                    }
                }
                Enabled = true;
            }
            else
            {
                // With no map the controls are reset and the whole panel is disabled; the change
                // handlers return early because m_Map is null.
                m_chkWorldWrap.Checked = false;
                m_chkRandomResources.Checked = false;
                m_chkRandomGoodies.Checked = false;
                m_cmbWorldType.SelectedIndex = 0;
                Enabled = false;
            }
        }

        private void m_chkWorldWrap_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Map != null)
            {
                // Without this check the CheckedChanged raised inside RefreshUI would issue a
                // duplicate command after every command run.
                if (m_Map.WorldWrap != m_chkWorldWrap.Checked)
                {
                    m_Map.CommandManager.Do(new SetWorldWrap(m_chkWorldWrap.Checked));
                }
            }
        }

        private void m_chkRandomResources_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Map != null)
            {
                if (m_Map.RandomResources != m_chkRandomResources.Checked)
                {
                    m_Map.CommandManager.Do(new SetRandomResources(m_chkRandomResources.Checked));
                }
            }
        }

        private void m_chkRandomizeGoodies_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Map != null)
            {
                if (m_Map.RandomGoodies != m_chkRandomGoodies.Checked)
                {
                    m_Map.CommandManager.Do(new SetRandomGoodies(m_chkRandomGoodies.Checked));
                }
            }
        }

        private void m_btnClearResources_Click(object sender, EventArgs e)
        {
            if (m_Map != null)
            {
                // Goes through the CommandManager like every other change here, so CommandRun
                // fires and the panel refreshes.
                m_Map.CommandManager.Do(new ClearResources());
            }
        }

        private void m_btnScatterResources_Click(object sender, EventArgs e)
        {
            if (m_Map != null)
            {
                // The scattered result is applied in NexusMapGenerator_ScatterResourcesFinished,
                // which is subscribed only while this tool is active.
                if (Program.NexusMapGenerator != null)
                    Program.NexusMapGenerator.ScatterResources(m_Map);
            }
        }

        void NexusMapGenerator_ScatterResourcesFinished(WorldBuilderEngine.Map map)
        {
            if (m_Map != null && null != map)
            {
                // The generator's map is passed to ReplaceResources as a command on the active
                // map.
                m_Map.CommandManager.Do(new ReplaceResources(map));
            }
        }

        private void m_cmbWorldType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Map != null)
            {
                // Items hold only WorldTypeEntry objects, so the cast matches any selected item.
                WorldTypeEntry selectedEntry = m_cmbWorldType.SelectedItem as WorldTypeEntry;
                if (m_Map.WorldType != selectedEntry.Type)
                {
                    m_Map.CommandManager.Do(new SetWorldType(selectedEntry.Type));
                }
            }
        }

        /// <summary>
        /// Stores a single world type entry for the world type list.
        /// </summary>
        private class WorldTypeEntry
        {
            /// <summary>
            /// A user facing name for the world type.
            /// </summary>
            public string Name;

            /// <summary>
            /// A type identifier for the world type.
            /// </summary>
            public string Type;

            /// <summary>
            /// Data to display.
            /// </summary>
            /// <returns>User friendly name.</returns>
            public override string ToString()
            {
                // No DisplayMember is set, so the combo box lists each entry through ToString.
                return Name;
            }
        }
    }
}
