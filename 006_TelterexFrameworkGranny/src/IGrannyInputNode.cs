namespace Telterex.Framework.Granny
{
	/// <summary>Marks the editor node standing for the poses a graph is given.</summary>
	public interface IGrannyInputNode
	{
	}
}
