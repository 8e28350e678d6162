/*
 * Declares the callback signature for asset creation, taking the file as a string.
 */
namespace Telterex.Framework.Granny
{
	public delegate void CreateAssetHandler(string file);
}
