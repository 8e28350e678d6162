/*
 * Lets the user edit the string members of the CustomEnum held in the public Enum field. The +
 * button reads a name from a reused EnumMemberDialog and appends it, and the - button removes the
 * selected entry. Both changes go through RefreshMemberList, which rebuilds the list box from
 * Enum.Members and then raises EnumMembersChanged. Assigning Enum does not redraw the list, so
 * RefreshMemberList must be called after assigning it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WorldBuilder
{
    public partial class EnumBuilderControl : UserControl
    {
        public event EventHandler EnumMembersChanged;
        public WorldBuilderEngine.CustomEnum Enum;

        /// <summary>
        /// One dialog instance serves every click, which is why ValueName is reset before each
        /// showing.
        /// </summary>
        private EnumMemberDialog m_MemberDialog = new EnumMemberDialog();

        public EnumBuilderControl()
        {
            InitializeComponent();
        }

        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            // Clears the name, so the last entry added is not offered as the default.
            m_MemberDialog.ValueName = string.Empty;

            if (m_MemberDialog.ShowDialog() == DialogResult.OK)
            {
                if(Enum != null)
                {
                    // A duplicate name is skipped silently, and nothing happens when Enum is null,
                    // so the dialog can close with OK and change nothing.
                    if (!Enum.Members.Contains(m_MemberDialog.ValueName))
                    {
                        Enum.Members.Add(m_MemberDialog.ValueName);
                        RefreshMemberList();
                    }
                }
            }
        }

        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            if (m_lstMembers.SelectedItem != null && Enum != null )
            {
                Enum.Members.Remove(m_lstMembers.SelectedItem.ToString());
                RefreshMemberList();
            }
        }

        public void RefreshMemberList()
        {
            // The selection is kept by value and restored after the list is rebuilt.
            object item = m_lstMembers.SelectedItem;
            m_lstMembers.BeginUpdate();
            m_lstMembers.Items.Clear();
            
            if (Enum != null)
            {
                foreach (string member in Enum.Members)
                {
                    m_lstMembers.Items.Add(member);
                }
            }
            
            m_lstMembers.SelectedItem = item;

            m_lstMembers.EndUpdate();

            // Raised after every rebuild, whether or not the members actually changed.
            if(EnumMembersChanged != null)
            {
                EnumMembersChanged(this, EventArgs.Empty);
            }
        }
    }
}
