/*
 * Enumerates node kinds named after shader definition parts, such as identifiers, lists,
 * variables, sets and shader packages, with NT_NULL and a closing NT_COUNT.
 */
namespace Telterex.Framework.FirePlace
{
	public enum NODE_TYPE
    {
        NT_ID,
        NT_LIST,
        NT_TYPE,
        NT_CONSTANTSET,
        NT_SAMPLERSET,
        NT_USAGE,
        NT_VARIABLE,
        NT_FSL,
        NT_SHADERPACKAGE,
        NT_SHADERDECL,
        NT_SHADERSET,
        NT_NULL,
        NT_COUNT
    }
}
