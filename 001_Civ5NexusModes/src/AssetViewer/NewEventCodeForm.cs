/*
 * Asks for a trigger track's event code: OK is enabled only while the trigger system's Tracks has
 * no track for the entered code, and EventCode reads or sets the number.
 */
using System.Windows.Forms;

using Telterex.Framework.Trigger;

namespace Civ5NexusModes.AssetViewer
{
	/// <summary>Asks for the event code of a new trigger track; OK is offered only for a code with no track yet.</summary>
	public class NewEventCodeForm : Form
	{
		readonly NumericUpDown code = new NumericUpDown { Minimum = 0, Maximum = int.MaxValue, Left = 90, Top = 12, Width = 120 };

		public NewEventCodeForm( ITriggerSystem triggers )
		{
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 54, Top = 44 };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 135, Top = 44 };
			// Hooked before the value is set to 1, so the change from the default 0 already
			// decides OK; if code 1 has a track, OK starts disabled.
			code.ValueChanged += delegate { ok.Enabled = triggers.Tracks.Find( EventCode ) == null; };
			code.Value = 1;
			Controls.Add( new Label { Text = "Event Code", Left = 12, Top = 14, AutoSize = true } );
			Controls.Add( code );
			Controls.Add( ok );
			Controls.Add( cancel );
			AcceptButton = ok;
			CancelButton = cancel;
			Text = "Add Event Code";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size( 224, 78 );
		}

		public int EventCode
		{
			get { return (int)code.Value; }
			set { code.Value = value; }
		}
	}
}
