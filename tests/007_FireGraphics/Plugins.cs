using Telterex.Nexus.Launcher;

namespace FireGraphics.Tests
{
	/// <summary>The places that name FireGraphics types, JIT-compiled only after ViewerSession.LoadPlugin.</summary>
	static class Plugins
	{
		public static INexusCategory Create(int port)
		{
			FGXCategory category = new FGXCategory();
			category.NexusFramework.Port = port;
			return category;
		}
	}
}
