namespace Telterex.Framework.Graph
{
	/// <summary>A graph of nodes; links are held by the nodes' sockets.</summary>
	public interface IGraph
	{
		GraphNodeCollection Nodes { get; }

		/// <summary>Cuts every link that starts or ends at the node.</summary>
		void RemoveLinks( IGraphNode node );

		T GetService<T>();
	}
}
