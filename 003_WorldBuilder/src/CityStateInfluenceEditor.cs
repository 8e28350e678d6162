using System;
using System.Windows.Forms;
using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

namespace WorldBuilder
{
    /// <summary>
    /// Edits one major player's influence with each city state on the map. Each changed value is
    /// one command, so Undo restores it.
    /// </summary>
    public class CityStateInfluenceEditor : Form
    {
        private FlowLayoutPanel m_Panel = new FlowLayoutPanel();
        private Map m_Map;
        private uint m_uiPlayer;

        public CityStateInfluenceEditor()
        {
            Text = "City State Influence";
            ClientSize = new System.Drawing.Size(320, 300);
            m_Panel.Dock = DockStyle.Fill;
            m_Panel.FlowDirection = FlowDirection.TopDown;
            m_Panel.AutoScroll = true;
            m_Panel.WrapContents = false;
            Controls.Add(m_Panel);
        }

        /// <summary>
        /// One row per city state: its name and the player's influence with it.
        /// </summary>
        public void SetPlayer(Map map, uint uiPlayer)
        {
            m_Map = map;
            m_uiPlayer = uiPlayer;
            Text = "City State Influence: " + UI.TeamEditor.GetPlayerName(uiPlayer);
            m_Panel.Controls.Clear();
            for (uint i = 0; i < map.CityStateCount; ++i)
            {
                Label name = new Label();
                name.Text = UI.TeamEditor.GetCityStateName(i);
                name.AutoSize = true;
                NumericUpDown value = new NumericUpDown();
                value.Minimum = -1000;
                value.Maximum = 1000;
                value.Value = map.GetCityStateInfluence(uiPlayer, i);
                value.Tag = i;
                value.ValueChanged += OnValueChanged;
                m_Panel.Controls.Add(name);
                m_Panel.Controls.Add(value);
            }
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            NumericUpDown value = (NumericUpDown)sender;
            m_Map.CommandManager.Do(new SetCityStateInfluence(m_uiPlayer, (uint)value.Tag, (int)value.Value));
        }
    }
}
