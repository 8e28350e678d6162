namespace Telterex.Framework.Graph
{
	/// <summary>A graph whose nodes pass values from output sockets to input sockets.</summary>
	public interface IFlowGraph : IGraph
	{
		Factory<IGraphNode> NodeFactory { get; }
		IGraphNode CreateNode( string type );
		IGraphNode CreateNode( string type, int id );
	}
}
