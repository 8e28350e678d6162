/*
 * Enumerates public and private access, with an invalid value first and a count value last.
 */
namespace Telterex.Framework.FirePlace
{
	public enum EFSLAccessType
    {
        FSLACCESS_INVALID,
        FSLACCESS_PUBLIC,
        FSLACCESS_PRIVATE,
        FSLACCESS_COUNT
    }
}
