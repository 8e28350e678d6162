namespace Telterex.Framework
{
	/// <summary>Something an asset can be shown in or sent to, named for the user.</summary>
	public interface IAssetTarget
	{
		string TargetName { get; }
	}
}
