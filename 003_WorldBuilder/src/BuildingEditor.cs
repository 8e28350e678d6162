/*
 * Shows one checkbox row per building type of the current mod for a single city plot. Each check
 * or uncheck becomes a SetCityBuilding command on the map's command manager. SetCity fills the
 * rows from the city's current buildings. The active flag is raised on Shown and dropped on
 * FormClosing, so commands are only sent while the form is on screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

namespace WorldBuilder
{
	public class BuildingEditor : Form
	{
		/// <summary>
		/// A list row that keeps the building type it stands for, because the list sorts rows by
		/// name and a row's position does not match the type's index.
		/// </summary>
		private class BuildingEntry : ListViewItem
		{
			/// <summary>
			/// Index into Program.Mod.BuildingTypes, passed as is to HasBuilding and
			/// SetCityBuilding.
			/// </summary>
			public uint ID;
		}

		private ColumnHeader m_ListColumn = new ColumnHeader();
        private System.ComponentModel.IContainer components;
        private ListView m_BuildingList;

        private Map m_Map;
        private MapLocation m_Plot;

        private bool m_bActive;

		public BuildingEditor()
		{
			InitializeComponent();
            // Makes the single headerless column the client width minus a vertical scroll bar, so
            // names fit without horizontal scrolling; e.g. 258 pixels wide with a 17-pixel scroll
            // bar gives 241.
            m_ListColumn.Width = m_BuildingList.ClientSize.Width -
SystemInformation.VerticalScrollBarWidth;
			m_BuildingList.Columns.Add(m_ListColumn);
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_BuildingList = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // m_BuildingList
            // 
            this.m_BuildingList.CheckBoxes = true;
            this.m_BuildingList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BuildingList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_BuildingList.Location = new System.Drawing.Point(0, 0);
            this.m_BuildingList.Name = "m_BuildingList";
            this.m_BuildingList.Size = new System.Drawing.Size(258, 372);
            this.m_BuildingList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_BuildingList.TabIndex = 0;
            this.m_BuildingList.UseCompatibleStateImageBehavior = false;
            this.m_BuildingList.View = System.Windows.Forms.View.Details;
            this.m_BuildingList.Resize += new System.EventHandler(this.m_BuildingList_Resize);
            this.m_BuildingList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_BuildingList_ItemChecked);
            // 
            // BuildingEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(258, 372);
            this.Controls.Add(this.m_BuildingList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BuildingEditor";
            this.ShowIcon = false;
            this.Text = "Building Editor";
            this.Shown += new System.EventHandler(this.BuildingEditor_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BuildingEditor_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Rebuilds the rows for the given plot, or empties the list when map is null.
        /// </summary>
        public void SetCity(Map map, MapLocation plot)
        {
            m_Map = map;
            m_Plot = plot;
            if (m_Map != null)
            {
                CityInfo cityInfo = m_Map.GetCity(m_Plot);
                m_BuildingList.BeginUpdate();
                m_BuildingList.Items.Clear();
                BuildingType[] buildingTypes = Program.Mod.BuildingTypes;
                for (int i = 0; i < buildingTypes.Length; ++i)
                {
                    BuildingType buildingType = buildingTypes[i];
                    BuildingEntry lvi = new BuildingEntry();
                    lvi.Text = buildingType.Name;
                    lvi.ID = (uint)i;
                    lvi.Checked = cityInfo.HasBuilding(lvi.ID);
                    m_BuildingList.Items.Add(lvi);
                }
                m_BuildingList.EndUpdate();
            }
            else
            {
                m_BuildingList.Items.Clear();
            }
        }

		private void m_BuildingList_Resize(object sender, EventArgs e)
		{
			m_ListColumn.Width = m_BuildingList.ClientSize.Width -
SystemInformation.VerticalScrollBarWidth;
		}

		private void m_BuildingList_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			BuildingEntry entry = e.Item as BuildingEntry;
			// Clicks only become commands between Shown and FormClosing.
			if (m_Map != null && entry != null && m_bActive)
			{
				m_Map.CommandManager.Do(new SetCityBuilding(m_Plot,
entry.ID, entry.Checked));
			}
		}

		private void BuildingEditor_Shown(object sender, EventArgs e)
		{
			m_bActive = true;
		}

		private void BuildingEditor_FormClosing(object sender,
FormClosingEventArgs e)
		{
			m_bActive = false;
		}
	}
}
