using System.Windows.Forms;
using Telterex.Nexus;

namespace Civ5NexusModes.UnitViewer
{
	/// <summary>
	/// The inspector's "Damage" tab. It takes the viewer's game client in Startup; nothing in the
	/// code says which messages it exchanges with the game, so it sends none and shows only that.
	/// </summary>
	public class DamageStatePanel : UserControl
	{
		public DamageStatePanel()
		{
			Controls.Add(new Label { Dock = DockStyle.Fill, Text = "No damage states are exchanged with the game." });
		}

		public INexusClient Client { get; private set; }

		public void Startup(INexusClient client)
		{
			Client = client;
		}
	}
}
