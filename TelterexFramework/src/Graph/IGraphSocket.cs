/*
 * A socket owned by one node, holding the nubs attached to it.
 */
namespace Telterex.Framework.Graph
{
	public interface IGraphSocket : IUniqueID, ITagProvider
	{
		GraphNubCollection Nubs { get; }
		IGraphNode Owner { get; }
	}
}
