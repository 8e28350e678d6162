/*
 * A state graph that creates nodes and holds its default state.
 */
namespace Telterex.Framework.Graph
{
	public interface IStateGraph : IGraph
	{
		IGraphNode CreateNode();
		IGraphNode DefaultState { get; set; }
	}
}
