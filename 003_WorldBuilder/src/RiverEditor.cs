/*
 * Edits the river edges of one plot as a tab of the map tools pane. Init subscribes to the
 * editor's map changes and picks up the active map and view. Activate installs a click selection
 * style and listens to selection updates, selection style changes and command runs, and Deactivate
 * removes those handlers again. UpdateEdges copies the plot's river bit mask into the six boxes.
 * OnEdgeChanged turns a user tick into a ToggleRiver command, and running that command refreshes
 * the boxes through CommandRun.
 */
using System;
using System.Windows.Forms;
using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

namespace WorldBuilder
{
    /// <summary>
    /// The Rivers tab: one check box per edge of the clicked plot; ticking or clearing a box
    /// toggles the river on that edge (and on the neighbour's matching edge) as one command.
    /// </summary>
    public class RiverEditor : UserControl, IMapEditorTool
    {
        /// <summary>
        /// Entry d names the edge whose river flag is bit d of the byte returned by GetRiverEdges,
        /// so this order must follow the bit order.
        /// </summary>
        private static readonly string[] s_Edges = { "North-east", "East", "South-east", "South-west", "West", "North-west" };

        private SelectionStyle m_SelectionStyle = new ClickSelectionStyle();
        private CheckBox[] m_chkEdges = new CheckBox[6];
        private MapEditorUI m_Editor;
        private MapView m_MapView;
        private Map m_Map;
        private bool m_bActive;
        private bool m_bUpdating;

        public RiverEditor()
        {
            for (int d = 0; d < 6; ++d)
            {
                m_chkEdges[d] = new CheckBox();
                m_chkEdges[d].Text = "River on " + s_Edges[d] + " edge";
                m_chkEdges[d].SetBounds(12, 12 + d * 24, 200, 20);
                m_chkEdges[d].Enabled = false;
                // The tag holds the edge index, so a single handler serves all six boxes.
                m_chkEdges[d].Tag = d;
                m_chkEdges[d].CheckedChanged += OnEdgeChanged;
                Controls.Add(m_chkEdges[d]);
            }
        }

        public void Init(MapEditorUI editor)
        {
            // The handler is subscribed only on the first Init. Later calls only replace the
            // reference, so the handler is never attached twice.
            if (m_Editor == null)
                editor.MapChanged += m_Editor_MapChanged;
            m_Editor = editor;
            m_Editor_MapChanged(null, EventArgs.Empty);
        }

        public void Activate()
        {
            // Guarded so that repeated Activate calls do not add handlers twice. With no map yet
            // the flag is still set, so a later MapChanged activates the tool against the new map.
            if (!m_bActive && m_Map != null)
            {
                m_MapView.SelectionStyle = m_SelectionStyle;
                m_MapView.Selection.Updated += OnChanged;
                m_MapView.SelectionStyleChanged += OnSelectionStyleChanged;
                m_Map.CommandManager.CommandRun += OnCommandRun;
                UpdateEdges();
            }
            m_bActive = true;
        }

        public void Deactivate()
        {
            if (m_bActive && m_Map != null)
            {
                m_MapView.Selection.Updated -= OnChanged;
                m_MapView.SelectionStyleChanged -= OnSelectionStyleChanged;
                m_Map.CommandManager.CommandRun -= OnCommandRun;
                // The selection style is cleared only if it is still this tool's, so a tool that
                // has already taken over keeps its own.
                if (m_MapView.SelectionStyle == m_SelectionStyle)
                    m_MapView.SelectionStyle = null;
            }
            m_bActive = false;
            // Runs after the flag is cleared, so the boxes end up cleared and disabled.
            UpdateEdges();
        }

        private void m_Editor_MapChanged(object sender, EventArgs e)
        {
            // The handlers are bound to the old view and map, so the tool is deactivated against
            // those before the references change and then reactivated against the new ones.
            bool active = m_bActive;
            if (active) Deactivate();
            m_MapView = m_Editor.ActiveMapView;
            m_Map = m_Editor.ActiveMap;
            if (active) Activate();
        }

        private void OnSelectionStyleChanged(object sender, EventArgs e)
        {
            // Another tool has installed its own selection style, so this one stops listening.
            Deactivate();
        }

        private void OnChanged(object sender, EventArgs e)
        {
            UpdateEdges();
        }

        private void OnCommandRun(CommandManager manager)
        {
            UpdateEdges();
        }

        /// <summary>
        /// The boxes show the first selected plot's edges; without an active map or selection they
        /// are cleared and disabled.
        /// </summary>
        private void UpdateEdges()
        {
            // Set during the refresh so that the CheckedChanged events raised by setting Checked
            // are not taken as user edits.
            m_bUpdating = true;
            bool valid = m_bActive && m_Map != null && m_MapView.Selection.Size > 0;
            byte edges = valid ? m_Map.GetRiverEdges(m_MapView.Selection.GetAt(0)) : (byte)0;
            for (int d = 0; d < 6; ++d)
            {
                m_chkEdges[d].Enabled = valid;
                // For example, edges 0b000101 tick North-east (bit 0) and South-east (bit 2).
                m_chkEdges[d].Checked = (edges & (1 << d)) != 0;
            }
            m_bUpdating = false;
        }

        private void OnEdgeChanged(object sender, EventArgs e)
        {
            if (!m_bUpdating && m_Map != null && m_MapView.Selection.Size > 0)
            {
                int d = (int)((CheckBox)sender).Tag;
                // The mask has a single bit; for example, West (d = 4) gives 16. Running the
                // command fires CommandRun, which refreshes the boxes from the map.
                m_Map.CommandManager.Do(new ToggleRiver(m_MapView.Selection.GetAt(0), (byte)(1 << d)));
            }
        }
    }
}
