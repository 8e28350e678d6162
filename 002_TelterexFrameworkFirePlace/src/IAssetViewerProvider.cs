/*
 * An asset target that shows one asset; SetAsset gives it the asset and its provider.
 */
namespace Telterex.Framework.FirePlace
{
	public interface IAssetViewerProvider : IAssetTarget
	{
		IFireAsset Asset { get; }
		void SetAsset( IFireAsset asset, IAssetProvider parent );
	}
}
