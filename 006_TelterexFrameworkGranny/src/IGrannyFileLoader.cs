/*
 * Loads or creates Granny files by name and loads a string database, reporting success.
 */
namespace Telterex.Framework.Granny
{
	public interface IGrannyFileLoader
	{
		IGrannyFile LoadGrannyFile(string file);
		IGrannyFile CreateEmptyGrannyFile(string file);

		bool LoadStringDatabase(string file);
	}
}
