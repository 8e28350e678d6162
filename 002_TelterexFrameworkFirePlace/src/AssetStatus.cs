/*
 * Lists the lifecycle states an asset reports through IFireAsset.Status; None is zero and so the
 * default.
 */
namespace Telterex.Framework.FirePlace
{
	public enum AssetStatus
	{
		None,
		Pending,
		Complete,
		Disposed,
		Failed
	}
}
