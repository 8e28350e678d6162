namespace Telterex.Framework.Graph
{
	/// <summary>Typed: a condition; Control: joins conditions (e.g. OR); Event: acts when the link is taken.</summary>
	public enum NubType
	{
		Typed,
		Control,
		Event
	}
}
