/*
 * Mirrors the game's unit state and path option reports in two views: a list of entered states
 * keyed by ID and name, and a grid with one row per PathOption value. The owner feeds it through
 * OnStateEntered, OnStateLeft and UpdatePathOption, and ClearStates empties both. Edits in the
 * grid reach the game only after BindUnitViewer has been called; until then they stay in the cell
 * and nothing is sent.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Telterex.Framework.Granny.State;

namespace Civ5NexusModes.UnitViewer
{
	/// <summary>
	/// Shows the states the game's unit members are in (entered and not yet left) and the path
	/// option values the game reports; a value typed into the path option list is sent to the game.
	/// </summary>
	public class StateWatcherPanel : UserControl
	{
		NexusUnitViewer viewer;
		Label unitLabel = new Label();
		ListView states = new ListView();
		DataGridView paths = new DataGridView();

		public StateWatcherPanel()
		{
			unitLabel.Dock = DockStyle.Top;
			unitLabel.Height = 18;
			states.Dock = DockStyle.Fill;
			states.View = View.Details;
			states.FullRowSelect = true;
			states.Columns.Add("ID", 40);
			states.Columns.Add("State", 200);
			paths.Dock = DockStyle.Bottom;
			paths.Height = 230;
			paths.AllowUserToAddRows = paths.AllowUserToDeleteRows = false;
			paths.RowHeadersVisible = false;
			paths.Columns.Add("Option", "Path Option");
			paths.Columns.Add("Value", "Value");
			paths.Columns[0].ReadOnly = true;
			// Enum.GetValues yields the values in ascending numeric order, so row i matches option
			// value i only while the values run 0, 1, 2 without gaps; UpdatePathOption and
			// OnPathValueEdited both rely on that.
			foreach (PathOption path in Enum.GetValues(typeof(PathOption)))
				paths.Rows.Add(path.ToString(), string.Empty);
			paths.CellEndEdit += OnPathValueEdited;
			// The states list is added first, so it is docked last and its Fill takes only the
			// space left between the label on top and the grid at the bottom.
			Controls.AddRange(new Control[] { states, paths, unitLabel });
		}

		public void BindUnitViewer(NexusUnitViewer viewer)
		{
			this.viewer = viewer;
		}

		public string UnitName
		{
			get { return unitLabel.Text; }
			set { unitLabel.Text = value; }
		}

		/// <summary>Forgets every state and path value.</summary>
		public void ClearStates()
		{
			states.Items.Clear();
			foreach (DataGridViewRow row in paths.Rows)
				row.Cells[1].Value = string.Empty;
		}

		public void OnStateEntered(string state, uint id)
		{
			states.Items.Add(new ListViewItem(new[] { id.ToString(), state }));
		}

		public void OnStateLeft(string state, uint id)
		{
			foreach (ListViewItem item in states.Items)
			{
				// A state is matched on both ID and name, and only the first match is removed, so
				// two identical entries need two OnStateLeft calls.
				if (item.SubItems[0].Text == id.ToString() && item.SubItems[1].Text == state)
				{
					states.Items.Remove(item);
					break;
				}
			}
		}

		public void UpdatePathOption(PathOption path, float value, uint id)
		{
			// Option values outside the row range are ignored. The value is written with the
			// invariant culture so that OnPathValueEdited can parse it back whatever the user's
			// locale.
			if ((int)path >= 0 && (int)path < paths.Rows.Count)
				paths.Rows[(int)path].Cells[1].Value = value.ToString(CultureInfo.InvariantCulture);
		}

		void OnPathValueEdited(object sender, DataGridViewCellEventArgs e)
		{
			float value;
			// Text that does not parse as a float, such as "abc", stays in the cell and nothing is
			// sent; "1.5" sends 1.5 for the option whose value equals the row index.
			if (viewer != null && float.TryParse(Convert.ToString(paths.Rows[e.RowIndex].Cells[1].Value), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				viewer.SetPathOptionValue((PathOption)e.RowIndex, value);
		}
	}
}
