/*
 * Usage flags with one bit each, so they combine by OR, e.g. USAGE_UNIFORM | USAGE_CONST gives 12.
 */
namespace Telterex.Framework.FirePlace
{
	public enum FGXUsage
    {
		USAGE_NONE = 0,
		USAGE_ROW = 1,
		USAGE_COL = 2,
		USAGE_UNIFORM = 4,
		USAGE_CONST = 8,
		USAGE_GLOBAL = 16,
		USAGE_STATIC = 32,
		USAGE_MUTABLE = 64,
		USAGE_DYNAMIC = 128,
		USAGE_COLOR = 256
	};
}
