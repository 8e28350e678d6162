using System.Windows.Forms;

namespace Civ5NexusModes.AssetViewer
{
	/// <summary>The Trigger View's "Sim Settings" window; nothing in the code says what it holds, so it is empty.</summary>
	public class GameSimSettingsForm : Form
	{
		public GameSimSettingsForm()
		{
			Text = "Sim Settings";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			ClientSize = new System.Drawing.Size( 300, 200 );
		}
	}
}
