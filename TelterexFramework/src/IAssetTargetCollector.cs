using System.Collections.Generic;

namespace Telterex.Framework
{
	/// <summary>All places an asset can currently be sent to (open editors and viewers).</summary>
	public interface IAssetTargetCollector
	{
		IEnumerable<IAssetTarget> AssetTargets { get; }
	}
}
