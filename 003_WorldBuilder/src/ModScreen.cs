/*
 * Full-screen mod picker. RefreshMods clears and disables the checklist and asks
 * Program.NexusModDescription for its mod list; a one-shot ModListReady handler then fills the
 * list and enables it. Selecting an entry fills the description and details boxes. OK copies each
 * check state into the mod's Enabled flag. If any flag changed, it shows the loading screen and
 * activates the mods; otherwise it returns to the main menu. Cancel drops the checks and goes to
 * PreviousScreen or to the main menu.
 */
using System;
using System.Windows.Forms;

namespace WorldBuilder
{
    public partial class ModScreen : UserControl
    {
        /// <summary>
        /// List row that carries its mod, so the handlers can reach the mod from a selected or
        /// checked row.
        /// </summary>
        private class ModEntry : ListViewItem
        {
            public NexusModDescriptionMode.Mod Mod;

            public ModEntry(NexusModDescriptionMode.Mod mod)
            {
                Mod = mod;

                // A null mod gives a blank, unchecked row, which the OK handler skips.
                if (Mod != null)
                {
                    Text = mod.Name;
                    Checked = mod.Enabled;
                }
            }
        }

        /// <summary>
        /// Screen that Cancel returns to. When it is null, the main menu is used.
        /// </summary>
        public Control PreviousScreen;

        ColumnHeader m_ModListColumn;

        public ModScreen()
        {
            // Created before InitializeComponent, because the designer attaches m_lstMods_Resize
            // and that handler writes to this column.
            m_ModListColumn = new ColumnHeader();

            InitializeComponent();

            // The single column fills the list's width minus a scroll bar, leaving room for a
            // vertical scroll bar.
            m_ModListColumn.Width = m_lstMods.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            m_lstMods.Columns.Add(m_ModListColumn);

            CenterMenu();
        }

        public void RefreshMods()
        {
            // The list stays disabled until ModListReady fills it again.
            m_lstMods.Enabled = false;
            m_lstMods.Items.Clear();

            if (Program.NexusModDescription != null)
            {
                // The handler is attached on each refresh and detached when it runs, so each
                // refresh gets one callback.
                Program.NexusModDescription.ModListReady += new EventHandler(NexusModDescription_ModListReady);
                Program.NexusModDescription.UpdateModList();
            }
        }

        private void NexusModDescription_ModListReady(object sender, EventArgs e)
        {
            NexusModDescriptionMode nmdm = sender as NexusModDescriptionMode;

            if (nmdm != null)
            {
                // Unsubscribing first makes the handler one-shot; the next RefreshMods attaches it
                // again.
                nmdm.ModListReady -= NexusModDescription_ModListReady;

                m_lstMods.BeginUpdate();
                m_lstMods.Items.Clear();

                foreach (NexusModDescriptionMode.Mod mod in nmdm.Mods)
                {
                    m_lstMods.Items.Add(new ModEntry(mod));
                }

                m_lstMods.Enabled = true;
                m_lstMods.EndUpdate();
            }
        }

        private void m_lstMods_Resize(object sender, EventArgs e)
        {
            m_ModListColumn.Width = m_lstMods.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
        }

        private void m_lstMods_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_txtModDescription.Text = string.Empty;
            m_txtDetails.Text = string.Empty;

            if (m_lstMods.SelectedItems.Count > 0)
            {
                ModEntry entry = m_lstMods.SelectedItems[0] as ModEntry;

                if (entry != null)
                {
                    NexusModDescriptionMode.Mod mod = entry.Mod;

                    if (mod != null)
                    {
                        if (mod.Description != null)
                        {
                            m_txtModDescription.Text = entry.Mod.Description;
                        }

                        // Example: version 3 with the property Author=X gives "Version: 3\nAuthor:
                        // X".
                        string sDetails = string.Format("Version: {0}", mod.Version);

                        if (mod.Properties != null)
                        {
                            foreach (string key in mod.Properties.Keys)
                            {
                                sDetails += string.Format("\n{0}: {1}", key, mod.Properties[key]);
                            }
                        }

                        m_txtDetails.Text = sDetails;
                    }
                }
            }
        }

        private void ModScreen_Resize(object sender, EventArgs e)
        {
            CenterMenu();
        }

        private void CenterMenu()
        {
            // Uses integer halves. A control 833 wide with the 664-wide group gives Left = 416 -
            // 332 = 84.
            m_grpUI.Left = Width / 2 - m_grpUI.Width / 2;
            m_grpUI.Top = Height / 2 - m_grpUI.Height / 2;
        }

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            bool bModsChanged = false;

            // The cast relies on every row being a ModEntry. Here rows are added only by
            // NexusModDescription_ModListReady.
            foreach (ModEntry entry in m_lstMods.Items)
            {
                if (entry.Mod != null)
                {
                    if (entry.Mod.Enabled != entry.Checked)
                    {
                        entry.Mod.Enabled = entry.Checked;
                        bModsChanged = true;
                    }
                }
            }

            // Activation starts only when some Enabled flag actually changed. The loading screen
            // is set before ActivateMods runs.
            if (bModsChanged)
            {
                UI.MainForm.Screen = UI.LoadingModInfoScreen;
                Program.NexusModDescription.ActivateMods();
            }
            else
            {
                UI.MainForm.Screen = UI.MainMenuScreen;
            }
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            if(PreviousScreen != null)
            {
                UI.MainForm.Screen = PreviousScreen;
            }
            else
            {
                UI.MainForm.Screen = UI.MainMenuScreen;
            }
        }
    }
}
