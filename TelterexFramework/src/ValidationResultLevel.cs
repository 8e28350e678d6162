/*
 * Gives the severity of a validation result; Info also records successes.
 */
namespace Telterex.Framework
{
	public enum ValidationResultLevel
	{
		Info,
		Warning,
		Error
	}
}
