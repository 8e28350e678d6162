using System;
using System.IO;

namespace Telterex.Framework
{
	/// <summary>The open assets of an IAssetManager.</summary>
	public class AssetCollection : ListEvent<IAssetProvider>
	{
		/// <summary>The open provider of the asset file (paths compared in full, ignoring case), or null.</summary>
		public IAssetProvider FindByAsset( string asset )
		{
			if ( string.IsNullOrEmpty( asset ) )
				return null;
			string full = Path.GetFullPath( asset );
			return Find( p => !string.IsNullOrEmpty( p.Asset ) && string.Equals( Path.GetFullPath( p.Asset ), full, StringComparison.OrdinalIgnoreCase ) );
		}
	}
}
