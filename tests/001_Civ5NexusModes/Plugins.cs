using Telterex.Nexus.Launcher;

namespace Civ5NexusModes.Tests
{
	/// <summary>The place that creates the game category, JIT-compiled only after GameSession has hooked the loading of Civ5NexusModes.dll.</summary>
	static class Plugins
	{
		public static INexusCategory Create(int port)
		{
			NexusCategoryCiv5 category = new NexusCategoryCiv5();
			category.NexusFramework.Port = port;
			return category;
		}
	}
}
