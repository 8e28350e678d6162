namespace Telterex.Framework
{
	/// <summary>The caption bar of an asset window; AssetProvider is the window it names.</summary>
	public class AssetProviderCaption : CaptionControl
	{
		public IAssetTarget AssetProvider { get; set; }
	}
}
