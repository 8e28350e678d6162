namespace Telterex.Framework
{
	/// <summary>A file or directory of the virtual space.</summary>
	public interface IVirtualItem
	{
		string Name { get; }
		string FullPath { get; }
	}
}
