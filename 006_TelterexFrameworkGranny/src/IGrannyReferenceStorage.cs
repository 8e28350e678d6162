/*
 * Stores and restores references, each reporting success, and tells whether references are stored.
 */
namespace Telterex.Framework.Granny
{
	public interface IGrannyReferenceStorage
	{
		bool StoredReferences { get; }

		bool StoreReferences();
		bool RestoreReferences();
	}
}
