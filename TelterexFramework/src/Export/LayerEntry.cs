namespace Telterex.Framework.Export
{
	/// <summary>An animation layer of an animation export.</summary>
	public class LayerEntry
	{
	}
}
