using System.IO;

namespace Telterex.Framework
{
	/// <summary>A file on disk seen through the virtual space.</summary>
	public class VirtualFile : IVirtualFile
	{
		public VirtualFile( string fullPath )
		{
			FullPath = fullPath;
		}

		public string Name { get { return Path.GetFileName( FullPath ); } }
		public string FullPath { get; private set; }
		public Stream Stream { get { return new FileStream( FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ); } }
	}
}
