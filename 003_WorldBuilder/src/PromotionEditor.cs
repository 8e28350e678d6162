/*
 * Checklist window for one unit's promotions. SetUnit lists every promotion type of Program.Mod
 * and checks the ones the unit already has. Each check change then becomes a SetUnitPromotion
 * command on the map's CommandManager. The m_bActive flag, set on Shown and cleared on
 * FormClosing, lets check changes issue commands only while the window is open.
 */
using System;
using System.Windows.Forms;

namespace WorldBuilder
{
    public partial class PromotionEditor : Form
    {
        private class PromotionEntry : ListViewItem
        {
            /// <summary>
            /// Index of the promotion in Program.Mod.PromotionTypes. It is passed to both
            /// HasPromotion and SetUnitPromotion.
            /// </summary>
            public uint ID;
        }

        WorldBuilderEngine.Map m_Map;
        uint m_uiUnitID;
        bool m_bActive;

        ColumnHeader m_ListColumn = new ColumnHeader();

        public PromotionEditor()
        {
            InitializeComponent();

            m_ListColumn.Width = m_List.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            m_List.Columns.Add(m_ListColumn);
        }

        private void m_List_Resize(object sender, EventArgs e)
        {
            m_ListColumn.Width = m_List.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
        }

        private void m_List_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            PromotionEntry entry = e.Item as PromotionEntry;

            // Example: unchecking the row with ID 4 while the window is shown runs
            // SetUnitPromotion(unit, 4, false) through the command manager.
            if (m_Map != null && entry != null && m_bActive)
            {
                m_Map.CommandManager.Do(new WorldBuilderEngine.Commands.SetUnitPromotion(m_uiUnitID, entry.ID, entry.Checked));
            }
        }

        public void SetUnit(WorldBuilderEngine.Map map, uint uiUnitID)
        {
            m_Map = map;
            m_uiUnitID = uiUnitID;

            if (m_Map != null)
            {
                // unit is used without a null check, so uiUnitID must name a unit on this map.
                WorldBuilderEngine.UnitInfo unit = m_Map.GetUnit(uiUnitID);

                m_List.BeginUpdate();
                m_List.Items.Clear();

                WorldBuilderEngine.PromotionType[] promotionTypes = Program.Mod.PromotionTypes;

                for (int i = 0; i < promotionTypes.Length; i++)
                {
                    WorldBuilderEngine.PromotionType promotion = promotionTypes[i];
                    PromotionEntry entry = new PromotionEntry();
                    entry.Text = promotion.Name;
                    entry.ID = (uint)i;
                    entry.Checked = unit.HasPromotion(entry.ID);
                    m_List.Items.Add(entry);
                }

                m_List.EndUpdate();
            }
            else
            {
                // With no map, the list is emptied, and later check changes issue no commands
                // because m_Map is null.
                m_List.Items.Clear();
            }
        }

        private void PromotionEditor_Shown(object sender, EventArgs e)
        {
            m_bActive = true;
        }

        private void PromotionEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_bActive = false;
        }
    }
}
