namespace Telterex.Framework.Graph
{
	/// <summary>Stored as its number, so the order must not change.</summary>
	public enum BlockCurveType
	{
		Unused,
		Constant,
		Lerp
	}
}
