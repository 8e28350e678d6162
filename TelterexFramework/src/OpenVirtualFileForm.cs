/*
 * Lists the files of the virtual space that match one extension filter. Setting FileFilters fills
 * the combo with the filter names and keeps their patterns in a parallel array. Setting
 * FilterIndex selects an entry, and its SelectedIndexChanged runs Fill to rebuild the list.
 * FileFilters must therefore be set before FilterIndex, and the list stays empty until an entry is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// Picks files of the virtual space: a list of the files that match the chosen filter (FileFilters
	/// as an OpenFileDialog filter, FilterIndex zero-based); SelectedItems are the chosen ones.
	/// </summary>
	public class OpenVirtualFileForm : Form
	{
		readonly ComboBox filter = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
		readonly ListBox files = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, DisplayMember = "FullPath" };
		/// <summary>
		/// patterns[i] belongs to combo item i; the array is empty until FileFilters is set.
		/// </summary>
		string[] patterns = new string[0];

		public OpenVirtualFileForm()
		{
			Text = "Open from Asset Paths";
			Size = new System.Drawing.Size( 500, 400 );
			Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			Controls.Add( files );
			Controls.Add( filter );
			Controls.Add( ok );
			AcceptButton = ok;
			filter.SelectedIndexChanged += ( s, e ) => Fill();
			// Double-clicking sets DialogResult, which closes a modal dialog with OK.
			files.DoubleClick += ( s, e ) => { DialogResult = DialogResult.OK; };
		}

		/// <summary>"Name|*.a;*.b|Other|*.*" as for an OpenFileDialog.</summary>
		public string FileFilters
		{
			set
			{
				string[] parts = value.Split( '|' );
				filter.Items.Clear();
				// Parts are read in name/pattern pairs, and a trailing odd part is dropped:
				// "A|*.a|B" gives one entry.
				patterns = new string[parts.Length / 2];
				for ( int i = 0; i < patterns.Length; i++ )
				{
					filter.Items.Add( parts[i * 2] );
					patterns[i] = parts[i * 2 + 1];
				}
			}
		}

		public int FilterIndex
		{
			get { return filter.SelectedIndex; }
			// The value is clamped into range: 5 with two filters selects index 1.
			set { filter.SelectedIndex = Math.Max( 0, Math.Min( value, filter.Items.Count - 1 ) ); }
		}

		public IEnumerable<IVirtualItem> SelectedItems
		{
			// ToList copies the selection so it stays available after the form closes.
			get { return files.SelectedItems.Cast<IVirtualItem>().ToList(); }
		}

		void Fill()
		{
			// "*.wav; *.ogg" becomes ".wav" and ".ogg", while "*.*" becomes ".*", which matches
			// every file below.
			string[] extensions = FilterIndex < 0 ? new string[0] : patterns[FilterIndex].Split( ';' ).Select( p => p.Trim().TrimStart( '*' ) ).ToArray();
			IVirtualSpace space = Context.Get<IVirtualSpace>();
			files.BeginUpdate();
			files.Items.Clear();
			if ( space != null )
				foreach ( IVirtualItem item in space.Items.Where( i => extensions.Any( x => x == ".*" || string.Compare( Path.GetExtension( i.Name ), x, true ) == 0 ) ) )
					files.Items.Add( item );
			files.EndUpdate();
		}
	}
}
