using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// A notice with an OK button and a "Don't show again" box; the caller reads DontShowAgain to
	/// stop showing it.
	/// </summary>
	public class DontShowAgainPopup : Form
	{
		readonly Label message = new Label { Dock = DockStyle.Fill, Padding = new Padding( 8 ) };
		readonly CheckBox dontShowAgain = new CheckBox { Text = "Don't show again", Dock = DockStyle.Left, AutoSize = true };

		public DontShowAgainPopup()
		{
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 31, Padding = new Padding( 4 ) };
			buttons.Controls.Add( dontShowAgain );
			buttons.Controls.Add( ok );
			Controls.Add( message );
			Controls.Add( buttons );
			AcceptButton = ok;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size( 360, 150 );
		}

		/// <summary>The message as simple HTML: each paragraph is a line; other tags are dropped.</summary>
		public string MessageHtml
		{
			set { message.Text = Regex.Replace( Regex.Replace( value ?? "", "</p>", "\n" ), "<[^>]*>", "" ).Trim(); }
		}

		public bool DontShowAgain
		{
			get { return dontShowAgain.Checked; }
			set { dontShowAgain.Checked = value; }
		}
	}
}
