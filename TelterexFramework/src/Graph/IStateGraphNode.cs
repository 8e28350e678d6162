/*
 * A state node that creates sockets, each a transition out of it.
 */
namespace Telterex.Framework.Graph
{
	public interface IStateGraphNode : IGraphNode
	{
		IGraphSocket CreateSocket();
	}
}
