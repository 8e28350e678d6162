/*
 * Offers a single-choice list of team colour entries, each drawn with a two-colour 16x16 swatch
 * from a shared image list. Callers add entries with AddTeamColor before showing the form and read
 * PrimaryColor and SecondaryColor after it closes with OK. Double-clicking a selected entry also
 * closes with OK.
 */
using System.Drawing;
using System.Windows.Forms;
using Telterex.Framework;

namespace Civ5NexusModes.UnitViewer
{
	/// <summary>
	/// Lists the team colours the game sent, each with its primary and secondary colour; OK takes
	/// the pair of the chosen entry.
	/// </summary>
	public class TeamColorPicker : Form
	{
		/// <summary>
		/// Kept in each list item's Tag, so the chosen entry is read back with no separate lookup.
		/// </summary>
		public struct TeamColorEntry
		{
			public string Name;
			public Color PrimaryColor;
			public Color SecondaryColor;
		}

		ListView list = new ListView();
		ImageList images = new ImageList();

		public TeamColorPicker()
		{
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(130, 232), Size = new Size(70, 23) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(205, 232), Size = new Size(70, 23) };
			list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			list.Bounds = new Rectangle(5, 5, 270, 220);
			list.View = View.List;
			list.MultiSelect = false;
			list.HideSelection = false;
			list.SmallImageList = images;
			list.DoubleClick += (s, e) => { if (list.SelectedItems.Count > 0) DialogResult = DialogResult.OK; };
			Controls.AddRange(new Control[] { list, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(280, 260);
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			Text = "Team Color";
		}

		/// <summary>Adds an entry; its swatch shows the primary colour left, the secondary right.</summary>
		public void AddTeamColor(TeamColorEntry entry)
		{
			images.Images.Add(ImageHelper.CreateSolidImage(entry.PrimaryColor, entry.SecondaryColor, 16, 16));
			// The item uses the index of the image just added, so items and images stay paired one
			// to one as long as entries are only ever added.
			list.Items.Add(new ListViewItem(entry.Name, images.Images.Count - 1) { Tag = entry });
			// The first entry added becomes selected. Later additions keep whatever is already
			// selected.
			if (list.SelectedItems.Count == 0)
				list.Items[0].Selected = true;
		}

		TeamColorEntry Selected
		{
			// With nothing selected this yields a default entry, so both colour properties return
			// Color.Empty rather than throwing.
			get { return list.SelectedItems.Count > 0 ? (TeamColorEntry)list.SelectedItems[0].Tag : new TeamColorEntry(); }
		}

		public Color PrimaryColor { get { return Selected.PrimaryColor; } }
		public Color SecondaryColor { get { return Selected.SecondaryColor; } }
	}
}
