using Telterex.Nexus.Launcher;

namespace Civ5NexusModes.UnitViewer
{
	/// <summary>
	/// The "Unit Viewer" button: opens a NexusUnitViewer as a mode on the game.
	/// </summary>
	public class UnitViewerModule : NexusModeModule
	{
		public UnitViewerModule()
			: base(typeof(NexusUnitViewer))
		{
		}
	}
}
