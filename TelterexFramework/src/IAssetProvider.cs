using System;

namespace Telterex.Framework
{
	/// <summary>An open asset (usually an editor window) registered in IAssetManager.Assets.</summary>
	public interface IAssetProvider : IAssetTarget
	{
		SourceControlFile FileAsset { get; }
		object AssetContents { get; }
		bool Modified { get; set; }
		bool EnableEdit { get; set; }
		string Asset { get; }
		IAssetProvider ParentAsset { get; set; }

		void SetAsset( string asset, IAssetProvider parentAsset );
		void ClearAsset();
		void Reload();
		void Save();
		void SaveAs( string file );

		/// <summary>Brings the asset's window forward.</summary>
		void ShowIt();

		event EventHandler ModifiedChanged;
		event EventHandler AssetChanged;
		event EventHandler EnableEditChanged;
		event EventHandler ParentAssetChanged;
	}
}
