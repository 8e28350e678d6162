/*
 * A graph node with sockets, a location, text and its owning graph.
 */
namespace Telterex.Framework.Graph
{
	public interface IGraphNode : IUniqueID, ITagProvider
	{
		GraphSocketCollection Sockets { get; }
		Vec2 Location { get; set; }
		string Text { get; set; }
		IGraph Owner { get; }
	}
}
