/*
 * A form that lists every tech type in Program.Mod with a checkbox showing whether one team on a
 * map has that tech. Checking or unchecking an item sends a SetHasTech command through the map's
 * CommandManager. SetTeam fills the list. The m_bActive flag is set on Shown and cleared on
 * FormClosing, so commands are only issued while the form is shown.
 */
using System;
using System.Windows.Forms;

using WorldBuilderEngine.Commands;

namespace WorldBuilder
{
	public class TechEditor : Form
	{
		WorldBuilderEngine.Map m_Map = null;
		uint m_uiTeam = 0;

		bool m_bActive = false;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView m_TechList;

		public void SetTeam(WorldBuilderEngine.Map map, uint uiTeam)
		{
			m_Map = map;
			m_uiTeam = uiTeam;

			// With a null map the list is only emptied, and later checks send no commands because
			// m_Map stays null.
			if(m_Map != null)
			{
				WorldBuilderEngine.TeamInfo team = m_Map.GetTeam(m_uiTeam);

				m_TechList.BeginUpdate();
				m_TechList.Items.Clear();

				WorldBuilderEngine.TechType[] types = Program.Mod.TechTypes;

				for(int i = 0; i < types.Length; ++i)
				{
					WorldBuilderEngine.TechType type = types[i];

					TechEntry entry = new TechEntry();
					entry.Text = type.Name;
					// ID is the tech's index in Program.Mod.TechTypes, not its row in the list.
					// For example, the third tech type gets ID 2 wherever the ascending name sort
					// places it.
					entry.ID = (uint)i;
					entry.Checked = team.HasTech(entry.ID);

					m_TechList.Items.Add(entry);
				}

				m_TechList.EndUpdate();
			}
			else
				m_TechList.Items.Clear();
		}

		// A column is required so the item background can actually be correct
		System.Windows.Forms.ColumnHeader m_ListColumn = new ColumnHeader();

		public TechEditor()
		{
			InitializeComponent();

			// The column spans the client width less one vertical scroll bar width, leaving room
			// for that bar.
			m_ListColumn.Width = m_TechList.ClientSize.Width - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
			m_TechList.Columns.Add(m_ListColumn);
		}

		private void m_TechList_Resize(object sender, EventArgs e)
		{
			m_ListColumn.Width = m_TechList.ClientSize.Width - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
		}

		private void m_TechList_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			TechEntry entry = e.Item as TechEntry;

			if((m_Map != null) && (entry != null ) && m_bActive)
			{
				m_Map.CommandManager.Do(new SetHasTech(m_uiTeam, entry.ID, entry.Checked));
			}
		}

		class TechEntry : ListViewItem
		{
			public uint ID;
		}

		private void TechEditor_Shown(object sender, EventArgs e)
		{
			m_bActive = true;
		}

		private void TechEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_bActive = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_TechList = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// m_TechList
			// 
			this.m_TechList.CheckBoxes = true;
			this.m_TechList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TechList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.m_TechList.Location = new System.Drawing.Point(0, 0);
			this.m_TechList.Name = "m_TechList";
			this.m_TechList.Size = new System.Drawing.Size(258, 372);
			this.m_TechList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_TechList.TabIndex = 0;
			this.m_TechList.UseCompatibleStateImageBehavior = false;
			this.m_TechList.View = System.Windows.Forms.View.Details;
			this.m_TechList.Resize += new System.EventHandler(this.m_TechList_Resize);
			this.m_TechList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_TechList_ItemChecked);
			// 
			// TechEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(258, 372);
			this.Controls.Add(this.m_TechList);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TechEditor";
			this.ShowIcon = false;
			this.Text = "Tech Editor";
			this.Shown += new System.EventHandler(this.TechEditor_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TechEditor_FormClosing);
			this.ResumeLayout(false);
		}
	}
}
