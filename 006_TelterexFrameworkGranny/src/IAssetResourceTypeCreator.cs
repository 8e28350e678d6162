namespace Telterex.Framework.Granny
{
	/// <summary>
	/// Creates blank asset files; the type argument picks which asset kind is written.
	/// </summary>
	public interface IAssetResourceTypeCreator
	{
		/// <summary>
		/// Creates an empty asset of the desired type.
		/// </summary>
		void CreateEmptyAsset(string file, AssetResourceType type);
	}
}
