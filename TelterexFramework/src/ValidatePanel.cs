/*
 * Shows a ValidatorProvider's results as rows in a details list view below a caption, and refills
 * both whenever the provider raises ResultsChanged. The ValidatorProvider setter moves the
 * subscription from the old provider to the new one and redraws at once, so the panel always shows
 * the provider it holds. Double-clicking a row hands that row's result back to its validator.
 */
using System.Linq;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// Lists a provider's results (level, validator, message) under a caption counting errors and
	/// warnings; double-clicking a result asks its validator to inspect it.
	/// </summary>
	public class ValidatePanel : UserControl
	{
		readonly CaptionControl caption = new CaptionControl();
		readonly ListView list = new ListView();
		ValidatorProvider provider;

		public ValidatePanel()
		{
			caption.Dock = DockStyle.Top;
			caption.Height = 27;
			list.Dock = DockStyle.Fill;
			list.View = View.Details;
			list.FullRowSelect = true;
			list.Columns.Add( "Level", 70 );
			list.Columns.Add( "Validator", 140 );
			list.Columns.Add( "Message", 400 );
			list.MouseDoubleClick += OnDoubleClick;
			Controls.Add( list );
			Controls.Add( caption );
		}

		public ValidatorProvider ValidatorProvider
		{
			get { return provider; }
			set
			{
				// Unsubscribing from the old provider stops it from refreshing a panel it no
				// longer belongs to.
				if ( provider != null )
					provider.ResultsChanged -= OnResultsChanged;
				provider = value;
				if ( provider != null )
					provider.ResultsChanged += OnResultsChanged;
				UpdateStatusCaption();
			}
		}

		/// <summary>Refills the list and the caption from the provider's results.</summary>
		public void UpdateStatusCaption()
		{
			// BeginUpdate and EndUpdate hold back repainting while the rows are rebuilt.
			list.BeginUpdate();
			list.Items.Clear();
			if ( provider != null )
			{
				foreach ( ValidationResult result in provider.Results )
				{
					ListViewItem item = list.Items.Add( result.Level.ToString() );
					item.SubItems.Add( result.Validator.GetDisplayName() );
					item.SubItems.Add( result.Message );
					// The Tag keeps the result so that a double-click can recover it.
					item.Tag = result;
				}
			}
			list.EndUpdate();
			// The counts come from the provider's results, not the list rows, and Info results are
			// listed but not counted. With no provider, the caption reads ": 0 error(s), 0
			// warning(s)".
			int errors = provider == null ? 0 : provider.Results.Count( r => r.Level == ValidationResultLevel.Error );
			int warnings = provider == null ? 0 : provider.Results.Count( r => r.Level == ValidationResultLevel.Warning );
			caption.Caption = string.Format( "{0}: {1} error(s), {2} warning(s)", provider == null ? "" : provider.Name, errors, warnings );
		}

		void OnResultsChanged( object sender, System.EventArgs e )
		{
			UpdateStatusCaption();
		}

		void OnDoubleClick( object sender, MouseEventArgs e )
		{
			if ( list.SelectedItems.Count == 0 )
				return;
			// Only the first selected row is inspected, and null is passed as Inspect's first
			// argument.
			ValidationResult result = (ValidationResult)list.SelectedItems[0].Tag;
			result.Validator.Inspect( null, result.Context );
		}
	}
}
