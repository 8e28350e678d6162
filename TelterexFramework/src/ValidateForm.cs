using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// Shows a ValidatorProvider's results. RunTests runs its validators against Sender; outside
	/// ReportMode a Validate button does that too. Closing hides the form so it can be shown again.
	/// </summary>
	public class ValidateForm : Form
	{
		readonly Button validate = new Button();

		public ValidateForm()
		{
			ClientSize = new Size( 620, 300 );
			ValidatePanel = new ValidatePanel();
			ValidatePanel.Dock = DockStyle.Fill;
			validate.Text = "Validate";
			validate.Dock = DockStyle.Bottom;
			validate.Click += ( s, e ) => RunTests();
			Controls.Add( ValidatePanel );
			Controls.Add( validate );
		}

		public ValidatePanel ValidatePanel { get; private set; }

		public ValidatorProvider ValidatorProvider
		{
			get { return ValidatePanel.ValidatorProvider; }
			set { ValidatePanel.ValidatorProvider = value; }
		}

		public object Sender { get; set; }

		public bool ReportMode
		{
			get { return !validate.Visible; }
			set { validate.Visible = !value; }
		}

		public void RunTests()
		{
			ValidatorProvider.RunTests( Sender );
		}

		protected override void OnFormClosing( FormClosingEventArgs e )
		{
			if ( e.CloseReason == CloseReason.UserClosing )
			{
				e.Cancel = true;
				Hide();
			}
			base.OnFormClosing( e );
		}
	}
}
