using System.Collections.Generic;

namespace Telterex.Framework
{
	public interface IAssetManager
	{
		/// <summary>Makers of the editors; an editor is an IAssetProvider whose type carries [AssetType(".ext")] for the files it opens.</summary>
		List<IMaker> Factory { get; }

		/// <summary>The assets open now.</summary>
		AssetCollection Assets { get; }

		/// <summary>Opens the asset in the editor registered for its file type, or brings its open editor forward.</summary>
		IAssetProvider LaunchAsset( string asset );
	}
}
