namespace Telterex.Framework
{
	/// <summary>Stored as its number in files, so the order must not change.</summary>
	public enum CompareMethod
	{
		LessThan,
		LessThanOrEqual,
		EqualTo,
		NotEqualTo,
		GreaterThanOrEqualTo,
		GreaterThan
	}
}
