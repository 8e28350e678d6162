/*
 * A map-editor tool panel that, while active, turns a plot selection on the map view into an
 * undoable command placing the chosen feature, resource, improvement, natural wonder or route on
 * that plot. Init binds the panel to the editor and fills the pickers from the mod's type lists.
 * Activate and Deactivate attach and detach handlers on the current view and on the map's command
 * manager. When the map changes, the tool deactivates, swaps its view and map, then reactivates.
 * The checked radio button picks the category, and that category's combo index is passed as the
 * type id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

namespace WorldBuilder
{
    public class Plopper : UserControl, IMapEditorTool
    {
        #region Interface

        public Plopper()
        {
            InitializeComponent();
            // The designer fills this combo with "Road" then "Rail Road", so index 0 means a road
            // and Plop treats any index above 0 as a railroad.
            m_cmbRoutes.SelectedIndex = 0;
        }

        public void Init(MapEditorUI editor)
        {
            m_Editor = editor;
            // Removing the handler before adding it keeps a repeated Init from attaching it twice;
            // removing a handler that was never attached does nothing.
            m_Editor.MapChanged -= new EventHandler(m_Editor_MapChanged);
            m_Editor.MapChanged += new EventHandler(m_Editor_MapChanged);
            // Calling the handler directly loads the editor's current view and map before any
            // MapChanged event fires.
            m_Editor_MapChanged(null, EventArgs.Empty);

            // Each combo's item positions match the positions in the mod's list, because Plop
            // casts SelectedIndex straight to the type id. A null or empty list leaves the combo
            // empty with SelectedIndex -1, and Plop then skips that category.
            m_cmbFeatures.Items.Clear();
            if (Program.Mod.FeatureTypes != null)
            {
                foreach (FeatureInfo info in Program.Mod.FeatureTypes)
                {
                    m_cmbFeatures.Items.Add(info.Name);
                }

                if (m_cmbFeatures.Items.Count > 0)
                {
                    m_cmbFeatures.SelectedIndex = 0;
                }
            }

            m_cmbResources.Items.Clear();
            if (Program.Mod.ResourceTypes != null)
            {
                foreach (ResourceInfo info in Program.Mod.ResourceTypes)
                {
                    m_cmbResources.Items.Add(info.Name);
                }

                if (m_cmbResources.Items.Count > 0)
                {
                    m_cmbResources.SelectedIndex = 0;
                }
            }

            m_cmbImprovements.Items.Clear();
            if (Program.Mod.ImprovementTypes != null)
            {
                foreach (ImprovementInfo info in Program.Mod.ImprovementTypes)
                {
                    m_cmbImprovements.Items.Add(info.Name);
                }

                if (m_cmbImprovements.Items.Count > 0)
                {
                    m_cmbImprovements.SelectedIndex = 0;
                }
            }

            m_cmbNaturalWonders.Items.Clear();
            if (Program.Mod.NaturalWonderTypes != null)
            {
                foreach (FeatureInfo info in Program.Mod.NaturalWonderTypes)
                {
                    m_cmbNaturalWonders.Items.Add(info.Name);
                }

                if (m_cmbNaturalWonders.Items.Count > 0)
                {
                    m_cmbNaturalWonders.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// A single instance is kept so Deactivate can check whether the view still uses this
        /// tool's style before clearing it.
        /// </summary>
        SelectionStyle m_SelectionStyle = new ClickSelectionStyle();

        public void Activate()
        {
            // With no map nothing is attached, but m_bActive still becomes true, so the next map
            // change calls Activate again and attaches the handlers then.
            if (!m_bActive && m_Map != null)
            {
                m_MapView.SelectionStyle = m_SelectionStyle;
                m_MapView.Selection.Updated += OnPlotSelectionChanged;
                m_MapView.SelectionStyleChanged += OnSelectionStyleChanged;
                m_Map.CommandManager.CommandRun += OnCommandRun;

                UpdateRouteControls();
            }
            m_bActive = true;
        }

        public void Deactivate()
        {
            if (m_bActive && m_Map != null)
            {
                m_MapView.Selection.Updated -= OnPlotSelectionChanged;
                m_MapView.SelectionStyleChanged -= OnSelectionStyleChanged;
                m_Map.CommandManager.CommandRun -= OnCommandRun;

                // The style is cleared only if it is still this tool's, so a style that another
                // tool set is left alone.
                if (m_MapView.SelectionStyle == m_SelectionStyle)
                {
                    m_MapView.SelectionStyle = null;
                }
            }
            m_bActive = false;
        }

        #endregion

        #region Private

        private void m_Editor_MapChanged(Object sender, EventArgs e)
        {
            // Deactivate must run while m_MapView and m_Map still hold the old objects, or the
            // handlers would stay attached to them.
            bool active = m_bActive;
            if (active)
            {
                Deactivate();
            }

            m_MapView = m_Editor.ActiveMapView;
            m_Map = m_Editor.ActiveMap;

            if (active)
            {
                Activate();
            }
        }

        private void OnPlotSelectionChanged(object sender, EventArgs args)
        {
            // Only the first selected plot is used. If Clear raises Updated again, the Size check
            // makes that call do nothing.
            if (m_MapView.Selection.Size > 0)
            {
                Plop(m_MapView.Selection.GetAt(0));
                m_MapView.Selection.Clear();
            }
        }

        private void OnSelectionStyleChanged(object sender, EventArgs args)
        {
            // The view switched to another selection style, so this tool stops reacting to
            // selections. Deactivate then leaves the new style in place because it is no longer
            // this tool's.
            Deactivate();
        }

        private void OnCommandRun(CommandManager manager)
        {
            // Rebuilding after every command keeps the owner list in step with the map's
            // PlayerCount.
            UpdateRouteControls();
        }

        private void UpdateRouteControls()
        {
            // The Routes radio button starts disabled in the designer and is enabled only here,
            // once a map is present.
            m_radRoutes.Enabled = true;
            m_cmbRouteOwner.BeginUpdate();
            // The selection is restored by item. For example, if "No Route Owner" was selected and
            // the player count grows from 2 to 3, that entry stays selected at its new index 3. If
            // the old item is gone, the index becomes -1 and falls back to 0, the first player.
            object selectedItem = m_cmbRouteOwner.SelectedItem;
            m_cmbRouteOwner.Items.Clear();

            for (uint playerIndex = 0; playerIndex < m_Map.PlayerCount; playerIndex++)
            {
                m_cmbRouteOwner.Items.Add(UI.TeamEditor.GetPlayerName(playerIndex));
            }
            m_cmbRouteOwner.Items.Add("No Route Owner");
            m_cmbRouteOwner.SelectedItem = selectedItem;
            if (m_cmbRouteOwner.SelectedIndex == -1)
            {
                m_cmbRouteOwner.SelectedIndex = 0;
            }
            m_cmbRouteOwner.EndUpdate();
        }

        private void Plop(MapLocation plot)
        {
            if (m_radFeatures.Checked)
            {
                if (m_cmbFeatures.SelectedIndex != -1)
                {
                    m_Map.CommandManager.Do(new ChangeFeatureType(plot, (uint)m_cmbFeatures.SelectedIndex, true));
                }
            }
            else if (m_radResources.Checked)
            {
                if (m_cmbResources.SelectedIndex != -1)
                {
                    m_Map.CommandManager.Do(new ChangeResourceType(plot, (uint)m_cmbResources.SelectedIndex, true));
                }
            }
            else if (m_radImprovements.Checked)
            {
                if (m_cmbImprovements.SelectedIndex != -1)
                {
                    m_Map.CommandManager.Do(new ChangeImprovementType(plot, (uint)m_cmbImprovements.SelectedIndex, true));
                }
            }
            else if (m_radNaturalWonders.Checked)
            {
                if (m_cmbNaturalWonders.SelectedIndex != -1)
                {
                    m_Map.CommandManager.Do(new ChangeNaturalWonderType(plot, (uint)m_cmbNaturalWonders.SelectedIndex, true));
                }
            }
            else if (m_radRoutes.Checked)
            {
                // The terrain type id indexes the mod's terrain list, and no route is placed on
                // water plots.
                uint terrainType = m_Map.GetTerrainType(plot);
                bool water = Program.Mod.TerrainTypes[terrainType].Water;
                if (m_cmbRoutes.SelectedIndex != -1 && !water)
                {
                    // The last entry, "No Route Owner", sits at index PlayerCount. With 4 players,
                    // index 4 fails the bound and becomes 255; indices 0 to 3 pass through as
                    // player indices.
                    uint owner = (uint) m_cmbRouteOwner.SelectedIndex;
                    if (owner >= m_Map.PlayerCount)
                    {
                        owner = 255;
                    }
                    bool railRoad = m_cmbRoutes.SelectedIndex > 0;
                    m_Map.CommandManager.Do(new EditRoute(plot, owner, railRoad));
                }
            }
        }

        /// <summary>
        /// CheckedChanged fires on the button being unchecked as well as the one being checked, so
        /// the previous category's combo is disabled as the new one is enabled.
        /// </summary>
        private void m_radFeatures_CheckedChanged(object sender, EventArgs e)
        {
            m_cmbFeatures.Enabled = m_radFeatures.Checked;
        }

        private void m_radResources_CheckedChanged(object sender, EventArgs e)
        {
            m_cmbResources.Enabled = m_radResources.Checked;
        }

        private void m_radNaturalWonders_CheckedChanged(object sender, EventArgs e)
        {
            m_cmbNaturalWonders.Enabled = m_radNaturalWonders.Checked;
        }

        private void m_radImprovements_CheckedChanged(object sender, EventArgs e)
        {
            m_cmbImprovements.Enabled = m_radImprovements.Checked;
        }

        /// <summary>
        /// Routes need both a route type and an owner, so both combos follow this radio button.
        /// </summary>
        private void m_radRoutes_CheckedChanged(object sender, EventArgs e)
        {
            m_cmbRoutes.Enabled = m_radRoutes.Checked;
            m_cmbRouteOwner.Enabled = m_radRoutes.Checked;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cmbFeatures = new System.Windows.Forms.ComboBox();
            this.m_radFeatures = new System.Windows.Forms.RadioButton();
            this.m_cmbResources = new System.Windows.Forms.ComboBox();
            this.m_radResources = new System.Windows.Forms.RadioButton();
            this.m_cmbNaturalWonders = new System.Windows.Forms.ComboBox();
            this.m_radNaturalWonders = new System.Windows.Forms.RadioButton();
            this.m_cmbImprovements = new System.Windows.Forms.ComboBox();
            this.m_radImprovements = new System.Windows.Forms.RadioButton();
            this.m_cmbRoutes = new System.Windows.Forms.ComboBox();
            this.m_radRoutes = new System.Windows.Forms.RadioButton();
            this.m_cmbRouteOwner = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // m_cmbFeatures
            // 
            this.m_cmbFeatures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbFeatures.FormattingEnabled = true;
            this.m_cmbFeatures.Location = new System.Drawing.Point(16, 38);
            this.m_cmbFeatures.Name = "m_cmbFeatures";
            this.m_cmbFeatures.Size = new System.Drawing.Size(133, 21);
            this.m_cmbFeatures.TabIndex = 1;
            // 
            // m_radFeatures
            // 
            this.m_radFeatures.AutoSize = true;
            this.m_radFeatures.Checked = true;
            this.m_radFeatures.Location = new System.Drawing.Point(16, 15);
            this.m_radFeatures.Name = "m_radFeatures";
            this.m_radFeatures.Size = new System.Drawing.Size(66, 17);
            this.m_radFeatures.TabIndex = 0;
            this.m_radFeatures.TabStop = true;
            this.m_radFeatures.Text = "Features";
            this.m_radFeatures.UseVisualStyleBackColor = true;
            this.m_radFeatures.CheckedChanged += new System.EventHandler(this.m_radFeatures_CheckedChanged);
            // 
            // m_cmbResources
            // 
            this.m_cmbResources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbResources.Enabled = false;
            this.m_cmbResources.FormattingEnabled = true;
            this.m_cmbResources.Location = new System.Drawing.Point(16, 88);
            this.m_cmbResources.Name = "m_cmbResources";
            this.m_cmbResources.Size = new System.Drawing.Size(133, 21);
            this.m_cmbResources.TabIndex = 3;
            // 
            // m_radResources
            // 
            this.m_radResources.AutoSize = true;
            this.m_radResources.Location = new System.Drawing.Point(16, 65);
            this.m_radResources.Name = "m_radResources";
            this.m_radResources.Size = new System.Drawing.Size(76, 17);
            this.m_radResources.TabIndex = 2;
            this.m_radResources.Text = "Resources";
            this.m_radResources.UseVisualStyleBackColor = true;
            this.m_radResources.CheckedChanged += new System.EventHandler(this.m_radResources_CheckedChanged);
            // 
            // m_cmbNaturalWonders
            // 
            this.m_cmbNaturalWonders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbNaturalWonders.Enabled = false;
            this.m_cmbNaturalWonders.FormattingEnabled = true;
            this.m_cmbNaturalWonders.Location = new System.Drawing.Point(16, 189);
            this.m_cmbNaturalWonders.Name = "m_cmbNaturalWonders";
            this.m_cmbNaturalWonders.Size = new System.Drawing.Size(133, 21);
            this.m_cmbNaturalWonders.TabIndex = 7;
            // 
            // m_radNaturalWonders
            // 
            this.m_radNaturalWonders.AutoSize = true;
            this.m_radNaturalWonders.Location = new System.Drawing.Point(16, 166);
            this.m_radNaturalWonders.Name = "m_radNaturalWonders";
            this.m_radNaturalWonders.Size = new System.Drawing.Size(105, 17);
            this.m_radNaturalWonders.TabIndex = 6;
            this.m_radNaturalWonders.Text = "Natural Wonders";
            this.m_radNaturalWonders.UseVisualStyleBackColor = true;
            this.m_radNaturalWonders.CheckedChanged += new System.EventHandler(this.m_radNaturalWonders_CheckedChanged);
            // 
            // m_cmbImprovements
            // 
            this.m_cmbImprovements.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbImprovements.Enabled = false;
            this.m_cmbImprovements.FormattingEnabled = true;
            this.m_cmbImprovements.Location = new System.Drawing.Point(16, 139);
            this.m_cmbImprovements.Name = "m_cmbImprovements";
            this.m_cmbImprovements.Size = new System.Drawing.Size(133, 21);
            this.m_cmbImprovements.TabIndex = 5;
            // 
            // m_radImprovements
            // 
            this.m_radImprovements.AutoSize = true;
            this.m_radImprovements.Location = new System.Drawing.Point(16, 116);
            this.m_radImprovements.Name = "m_radImprovements";
            this.m_radImprovements.Size = new System.Drawing.Size(91, 17);
            this.m_radImprovements.TabIndex = 4;
            this.m_radImprovements.Text = "Improvements";
            this.m_radImprovements.UseVisualStyleBackColor = true;
            this.m_radImprovements.CheckedChanged += new System.EventHandler(this.m_radImprovements_CheckedChanged);
            // 
            // m_cmbRoutes
            // 
            this.m_cmbRoutes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbRoutes.Enabled = false;
            this.m_cmbRoutes.FormattingEnabled = true;
            this.m_cmbRoutes.Items.AddRange(new object[] {
            "Road",
            "Rail Road"});
            this.m_cmbRoutes.Location = new System.Drawing.Point(16, 241);
            this.m_cmbRoutes.Name = "m_cmbRoutes";
            this.m_cmbRoutes.Size = new System.Drawing.Size(133, 21);
            this.m_cmbRoutes.TabIndex = 9;
            // 
            // m_radRoutes
            // 
            this.m_radRoutes.AutoSize = true;
            this.m_radRoutes.Enabled = false;
            this.m_radRoutes.Location = new System.Drawing.Point(16, 218);
            this.m_radRoutes.Name = "m_radRoutes";
            this.m_radRoutes.Size = new System.Drawing.Size(59, 17);
            this.m_radRoutes.TabIndex = 8;
            this.m_radRoutes.Text = "Routes";
            this.m_radRoutes.UseVisualStyleBackColor = true;
            this.m_radRoutes.CheckedChanged += new System.EventHandler(this.m_radRoutes_CheckedChanged);
            // 
            // m_cmbRouteOwner
            // 
            this.m_cmbRouteOwner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbRouteOwner.Enabled = false;
            this.m_cmbRouteOwner.FormattingEnabled = true;
            this.m_cmbRouteOwner.Location = new System.Drawing.Point(16, 268);
            this.m_cmbRouteOwner.Name = "m_cmbRouteOwner";
            this.m_cmbRouteOwner.Size = new System.Drawing.Size(133, 21);
            this.m_cmbRouteOwner.TabIndex = 10;
            // 
            // Plopper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_cmbRouteOwner);
            this.Controls.Add(this.m_cmbRoutes);
            this.Controls.Add(this.m_radRoutes);
            this.Controls.Add(this.m_cmbImprovements);
            this.Controls.Add(this.m_radImprovements);
            this.Controls.Add(this.m_cmbNaturalWonders);
            this.Controls.Add(this.m_radNaturalWonders);
            this.Controls.Add(this.m_cmbResources);
            this.Controls.Add(this.m_radResources);
            this.Controls.Add(this.m_cmbFeatures);
            this.Controls.Add(this.m_radFeatures);
            this.Name = "Plopper";
            this.Size = new System.Drawing.Size(254, 327);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        ComboBox m_cmbFeatures;
        RadioButton m_radFeatures;
        ComboBox m_cmbResources;
        RadioButton m_radResources;
        ComboBox m_cmbNaturalWonders;
        RadioButton m_radNaturalWonders;
        ComboBox m_cmbImprovements;
        RadioButton m_radImprovements;
        ComboBox m_cmbRoutes;
        RadioButton m_radRoutes;
        ComboBox m_cmbRouteOwner;

        /// <summary>
        /// m_MapView and m_Map follow the editor's active view and map and are replaced only in
        /// m_Editor_MapChanged.
        /// </summary>
        MapEditorUI m_Editor;
        MapView m_MapView;
        Map m_Map;
        /// <summary>
        /// Records whether the tool should be active, even while there is no map to attach handlers
        /// to.
        /// </summary>
        bool m_bActive;

        #endregion
    }
}
