using System.Collections.Generic;

namespace Telterex.Framework
{
	/// <summary>The game's asset folders seen as one space of files.</summary>
	public interface IVirtualSpace
	{
		IEnumerable<string> BasePaths { get; }
		IEnumerable<IVirtualItem> Items { get; }
		IEnumerable<IVirtualItem> Directories { get; }

		/// <summary>The file of that name or relative path, or null.</summary>
		IVirtualFile FindItem( string name );

		/// <summary>The full path of that file, or null when it is not in the space.</summary>
		string FindFullPath( string name );

		/// <summary>The file of that name or relative path is in the space.</summary>
		bool FileExists( string name );

		void Refresh();
	}
}
