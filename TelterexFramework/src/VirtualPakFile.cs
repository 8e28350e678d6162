using System.IO;

namespace Telterex.Framework
{
	/// <summary>A packed archive of assets (*.fpk) lying in the virtual space.</summary>
	public class VirtualPakFile : IVirtualItem
	{
		public VirtualPakFile( string fullPath )
		{
			FullPath = fullPath;
		}

		public string Name { get { return Path.GetFileName( FullPath ); } }
		public string FullPath { get; private set; }
	}
}
