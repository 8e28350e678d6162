/*
 * Window listing every policy of the loaded mod as a checkbox for one player of a map. SetPlayer
 * fills the list from that player's current policies. After the form is shown, each check or
 * uncheck is sent as a SetHasPolicy command through the map's command manager.
 */
using System;
using System.Windows.Forms;

using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

namespace WorldBuilder
{
    public partial class PolicyEditor : Form
    {
        /// <summary>
        /// A list item that keeps the policy's index in Program.Mod.PolicyTypes, which is also the
        /// ID passed to HasPolicy and SetHasPolicy.
        /// </summary>
        private class PolicyEntry : ListViewItem
        {
            public uint ID;
        }

        private ColumnHeader m_ListColumn = new ColumnHeader();
        private Map m_Map;
        private uint m_uiPlayer;
        /// <summary>
        /// True only between Shown and FormClosing; ItemChecked ignores changes outside that span.
        /// </summary>
        private bool m_bActive = false;

        public PolicyEditor()
        {
            InitializeComponent();

            // The single headerless column takes the client width minus a scrollbar's width; the
            // Resize handler repeats this.
            m_ListColumn.Width = m_PolicyList.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            m_PolicyList.Columns.Add(m_ListColumn);
        }

        public void SetPlayer(Map map, uint uiPlayer)
        {
            m_Map = map;
            m_uiPlayer = uiPlayer;

            if (m_Map != null)
            {
                PlayerInfo player = m_Map.GetPlayer(m_uiPlayer);

                // BeginUpdate and EndUpdate batch the redraw while every item is rebuilt.
                m_PolicyList.BeginUpdate();
                m_PolicyList.Items.Clear();

                PolicyType[] policies = Program.Mod.PolicyTypes;
                for (int i = 0; i < policies.Length; i++)
                {
                    PolicyType policy = policies[i];

                    PolicyEntry entry = new PolicyEntry();
                    entry.Text = policy.Name;
                    entry.ID = (uint)i;
                    entry.Checked = player.HasPolicy(entry.ID);

                    m_PolicyList.Items.Add(entry);
                }

                m_PolicyList.EndUpdate();
            }
            else
            {
                m_PolicyList.Items.Clear();
            }
        }

        private void m_PolicyList_Resize(object sender, EventArgs e)
        {
            m_ListColumn.Width = m_PolicyList.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
        }

        private void m_PolicyList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            PolicyEntry entry = e.Item as PolicyEntry;

            if (m_Map != null && entry != null && m_bActive)
            {
                m_Map.CommandManager.Do(new SetHasPolicy(m_uiPlayer, entry.ID, entry.Checked));
            }
        }

        private void PolicyEditor_Shown(object sender, EventArgs e)
        {
            m_bActive = true;
        }

        private void PolicyEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_bActive = false;
        }
    }
}
