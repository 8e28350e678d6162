/*
 * Maps each CompareMethod to its operator text; any value other than the first five, including
 * undefined numbers, reads as ">".
 */
namespace Telterex.Framework
{
	public static class CompareValues
	{
		public static string GetMethodSymbol( CompareMethod method )
		{
			switch ( method )
			{
				case CompareMethod.LessThan: return "<";
				case CompareMethod.LessThanOrEqual: return "<=";
				case CompareMethod.EqualTo: return "==";
				case CompareMethod.NotEqualTo: return "!=";
				case CompareMethod.GreaterThanOrEqualTo: return ">=";
				default: return ">";
			}
		}
	}
}
