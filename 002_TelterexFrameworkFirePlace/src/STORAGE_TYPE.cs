/*
 * The three storage kinds that FSLUtility maps data types to; STORAGE_COUNT is returned for types
 * with no mapping.
 */
namespace Telterex.Framework.FirePlace
{
	public enum STORAGE_TYPE
    {
        STORAGE_FLOAT,
        STORAGE_INT,
        STORAGE_STRING,
        STORAGE_COUNT
    }
}
