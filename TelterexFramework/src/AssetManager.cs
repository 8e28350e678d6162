using System;
using System.Collections.Generic;
using System.IO;

namespace Telterex.Framework
{
	/// <summary>
	/// Opens assets in the editors registered in Factory, chosen by the [AssetType] extension of
	/// the editor type. Editors add themselves to Assets while open.
	/// </summary>
	public class AssetManager : IAssetManager
	{
		public AssetManager()
		{
			Factory = new List<IMaker>();
			Assets = new AssetCollection();
		}

		public List<IMaker> Factory { get; private set; }
		public AssetCollection Assets { get; private set; }

		/// <summary>The editor maker for the file's extension, or null.</summary>
		public IMaker FindMaker( string asset )
		{
			string extension = Path.GetExtension( asset );
			foreach ( IMaker maker in Factory )
				foreach ( AssetTypeAttribute type in maker.Type.GetCustomAttributes( typeof( AssetTypeAttribute ), true ) )
					if ( string.Equals( type.Extension, extension, StringComparison.OrdinalIgnoreCase ) )
						return maker;
			return null;
		}

		/// <summary>
		/// An asset already open is brought forward. A file type without an editor is reported
		/// (Warning) and null is returned.
		/// </summary>
		public IAssetProvider LaunchAsset( string asset )
		{
			IAssetProvider provider = Assets.FindByAsset( asset );
			if ( provider == null )
			{
				IMaker maker = FindMaker( asset );
				if ( maker == null )
				{
					ErrorHandling.Error( new NotSupportedException( "No editor is registered for " + Path.GetExtension( asset ) + " files." ), "Cannot open " + asset, ErrorLevel.Warning );
					return null;
				}
				provider = (IAssetProvider)maker.Make();
				provider.SetAsset( asset, null );
			}

			provider.ShowIt();
			return provider;
		}
	}
}
