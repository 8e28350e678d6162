/*
 * A fixed dialog for one folder path: BasePath is set before the dialog is shown and read after it
 * closes. Typing and browsing edit the same text box. OK and Cancel close the dialog with their
 * DialogResult, and Enter and Escape act as those buttons.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>Asks the user for the base asset folder: a path box, a Browse button, OK and Cancel.</summary>
	public class PickAssetPathForm : Form
	{
		readonly TextBox path = new TextBox();

		public PickAssetPathForm()
		{
			Text = "Pick Asset Path";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size( 420, 72 );
			path.SetBounds( 8, 10, 323, 21 );
			Button browse = new Button { Text = "Browse...", Bounds = new Rectangle( 337, 8, 75, 23 ) };
			Button ok = new Button { Text = "OK", Bounds = new Rectangle( 256, 40, 75, 23 ), DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", Bounds = new Rectangle( 337, 40, 75, 23 ), DialogResult = DialogResult.Cancel };
			browse.Click += ( s, e ) =>
			{
				// The folder browser starts at the current text and writes back only on OK, so
				// cancelling it keeps the typed path.
				using ( FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = path.Text } )
					if ( dialog.ShowDialog( this ) == DialogResult.OK )
						path.Text = dialog.SelectedPath;
			};
			Controls.AddRange( new Control[] { path, browse, ok, cancel } );
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public string BasePath
		{
			get { return path.Text; }
			set { path.Text = value; }
		}
	}
}
