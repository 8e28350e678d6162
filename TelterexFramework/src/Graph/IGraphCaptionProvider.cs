/*
 * Supplies caption text for a graph.
 */
namespace Telterex.Framework.Graph
{
	public interface IGraphCaptionProvider
	{
		string GraphCaption { get; }
	}
}
