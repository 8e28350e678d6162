using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
	/// <summary>
	/// Handed to each category on attach: the INexusCategory types found in the launcher and the
	/// DLLs beside it, and the control that game-link events are invoked on.
	/// </summary>
	public class NexusContextEventArgs : EventArgs
	{
		public NexusContextEventArgs( Form launcher )
		{
			InvokeTarget = launcher;
			CategoryFactory = new PluginFactory( typeof( INexusCategory ) );
			Assembly launcherAssembly = Assembly.GetExecutingAssembly();
			CategoryFactory.ScanAssembly( launcherAssembly );
			CategoryFactory.ScanDirectory( Path.GetDirectoryName( launcherAssembly.Location ), "*.dll" );
		}

		public PluginFactory CategoryFactory { get; private set; }
		public Control InvokeTarget { get; private set; }
	}
}
