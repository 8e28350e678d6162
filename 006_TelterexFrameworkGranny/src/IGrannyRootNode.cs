namespace Telterex.Framework.Granny
{
	/// <summary>Marks the editor node standing for a graph's result.</summary>
	public interface IGrannyRootNode
	{
	}
}
