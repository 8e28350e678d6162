/*
 * Lets a selection node apply its settings to a given graph node.
 */
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny
{
	public interface IGrannyNodeSelection
	{
		void ApplySelection(IGraphNode node);
	}
}
