using System.IO;

namespace Telterex.Framework
{
	/// <summary>A file of the virtual space; Stream opens it for reading.</summary>
	public interface IVirtualFile : IVirtualItem
	{
		Stream Stream { get; }
	}
}
