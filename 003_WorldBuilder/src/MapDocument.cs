/*
 * Hosts one MapView as a document tab that cannot be undocked. It keeps the tab title in step with
 * the current map's file name and unsaved state, and it guards closing with a save prompt. When
 * the view's map changes, OnMapChanged moves the CommandRun, Saved and Loaded subscriptions from
 * the old map to the new one, so only the map on show drives the title. Saving runs from
 * SavePrompt to Save(), then to Save(string) for a named map or to SaveAs for an unnamed one.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;

namespace WorldBuilder
{
    public class MapDocument : DockContent
    {
        /// <summary>
        /// Copy of MapView.Map, kept so that its handlers can be detached when the view switches to
        /// another map.
        /// </summary>
        private WorldBuilderEngine.Map m_Map;
        private WorldBuilderEngine.MapView m_MapView = new WorldBuilderEngine.MapView();
        public WorldBuilderEngine.MapView MapView
        {
            get { return m_MapView; }
        }

        /// <summary>
        /// Name used in the title: "New Map", the file name without its extension, or empty when
        /// there is no map.
        /// </summary>
        private string m_sMapFile = string.Empty;

        public MapDocument()
        {
            MapView.Dock = DockStyle.Fill;
            Controls.Add(MapView);

            DockAreas = DockAreas.Document;

            // We don't want the user to detach this from the main window
            AllowEndUserDocking = false;

            // Event Handlers
            MapView.MapChanged += new EventHandler(OnMapChanged);
            this.FormClosing += new FormClosingEventHandler(MapDocument_FormClosing);

            // m_Map is still null at this point, so the file name is cleared and the title is set
            // for the no-map case.
            UpdateMapFileName();
        }

        /// <summary>
        /// SavePrompt returns true when the user picked Cancel, or Yes and the save did not
        /// happen, and that keeps the tab open.
        /// </summary>
        void MapDocument_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (SavePrompt(true))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Shows the failure message both when there is no map and when Map.Save returns false.
        /// Returns true only when the save succeeded.
        /// </summary>
        private bool Save(string sFilename)
        {
            if (m_Map != null)
            {
                if (m_Map.Save(sFilename, true))
                    return true;
            }

            MessageBox.Show("File failed to save");
            return false;
        }

        // If the map has unsaved modifications, we'll ask the user if they want to save
        // When cancelling is allowed, returns true if the user cancelled or the save did not happen.
        public bool SavePrompt(bool bAllowCancel)
        {
            bool bCancel = false;

            if (m_Map != null && !m_Map.CommandManager.Clean)
            {
                string sMessage;

                if (!string.IsNullOrEmpty(m_Map.FileName))
                {
                    sMessage = string.Format("You have unsaved changes to \"{0}\".\nWould you like to save before closing?", m_sMapFile);
                }
                else
                {
                    sMessage = string.Format("You have not yet saved this map.\nWould you like to save before closing?");
                }

                MessageBoxButtons mbButtons;

                if (bAllowCancel)
                {
                    mbButtons = MessageBoxButtons.YesNoCancel;
                }
                else
                {
                    mbButtons = MessageBoxButtons.YesNo;
                }

                DialogResult result = MessageBox.Show(sMessage, "Save?", mbButtons);

                if (result == DialogResult.Yes)
                {
                    // A failed save keeps the tab open only when cancelling is allowed. With
                    // Yes/No buttons the result is false either way.
                    bCancel = !Save() && bAllowCancel;
                }
                else if (result == DialogResult.Cancel)
                {
                    bCancel = true;
                }
            }

            return bCancel;
        }

        public bool Save()
        {
            if (m_Map != null)
            {
                // An unnamed map goes through SaveAs, so the user picks a path first.
                if (m_Map.FileName != string.Empty)
                {
                    return Save(m_Map.FileName);
                }
                else
                {
                    return SaveAs();
                }
            }

            return false;
        }

        public bool SaveAs()
        {
            if (m_Map != null)
            {
                SaveFileDialog sd = new SaveFileDialog();
                sd.Filter = "Civilization V Map|*.Civ5Map|Civilization IV Map|*.Civ4WorldBuilderSave;*.CivBeyondSwordWBSave";

                // A map saved before reopens the dialog at its own folder and name. A new map
                // starts in Program.MapsDirectory.
                if (m_Map.FileName != string.Empty)
                {
                    sd.InitialDirectory = Path.GetDirectoryName(m_Map.FileName);
                    sd.FileName = Path.GetFileName(m_Map.FileName);
                }
                else
                {
                    sd.InitialDirectory = Program.MapsDirectory;
                }

                if (sd.ShowDialog() == DialogResult.OK)
                {
                    return Save(sd.FileName);
                }
            }

            return false;
        }

        private void OnMapChanged(object sender, EventArgs args)
        {
            if (m_Map != null)
            {
                // Detaching from the old map first stops a replaced map from still updating this
                // tab's title.
                m_Map.CommandManager.CommandRun -= OnCommandRun;
                m_Map.Saved -= OnMapNameUpdate;
                m_Map.Loaded -= OnMapNameUpdate;
            }

            m_Map = m_MapView.Map;

            if (m_Map != null)
            {
                m_Map.CommandManager.CommandRun += OnCommandRun;
                m_Map.Saved += OnMapNameUpdate;
                m_Map.Loaded += OnMapNameUpdate;
            }

            // Runs even when the new map is null. In that case the name is cleared and the title
            // becomes "Map".
            UpdateMapFileName();
        }

        private void OnMapNameUpdate(object sender, EventArgs args)
        {
            UpdateMapFileName();
        }

        /// <summary>
        /// Each command run can change CommandManager.Clean, so only the title is recomputed here,
        /// not the file name.
        /// </summary>
        private void OnCommandRun(WorldBuilderEngine.CommandManager sender)
        {
            UpdateText();
        }

        private void UpdateMapFileName()
        {
            if (m_Map != null)
            {
                if (string.IsNullOrEmpty(m_Map.FileName))
                {
                    m_sMapFile = "New Map";
                }
                else
                {
                    m_sMapFile = Path.GetFileNameWithoutExtension(m_Map.FileName);
                }
            }
            else
            {
                m_sMapFile = string.Empty;
            }

            UpdateText();
        }

        private void UpdateText()
        {
            // Example: a map file Island.map with unsaved commands gives the title "Island*".
            // After a save leaves the map clean, the title is "Island".
            if (MapView.Map != null)
            {
                Text = m_sMapFile;

                if (!MapView.Map.CommandManager.Clean)
                {
                    Text += '*';
                }
            }
            else
            {
                Text = "Map";
            }
        }
    }
}
