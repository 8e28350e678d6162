/*
 * Holds the observable list of asset viewers and launches a viewer for an asset together with the
 * provider it came from.
 */
namespace Telterex.Framework.FirePlace
{
	public interface IAssetViewerManager
	{
		ListEvent<IAssetViewerProvider> AssetViewers { get; }
		void LaunchViewer( IFireAsset asset, IAssetProvider parent );
	}
}
