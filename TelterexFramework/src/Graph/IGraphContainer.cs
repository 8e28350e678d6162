namespace Telterex.Framework.Graph
{
	/// <summary>A node holding a graph of its own.</summary>
	public interface IGraphContainer
	{
		IGraph Graph { get; }
	}
}
