namespace Telterex.Framework
{
	/// <summary>An editor that can bring an item of its asset into view and select it (e.g. from a validation result).</summary>
	public interface ISelectAssetItem
	{
		void SelectAssetItem( object item );
	}
}
