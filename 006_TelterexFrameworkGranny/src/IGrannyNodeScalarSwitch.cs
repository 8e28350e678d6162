/*
 * Lets a scalar switch node apply its settings to a given graph node.
 */
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny
{
	public interface IGrannyNodeScalarSwitch
	{
		void ApplyScalarSwitch(IGraphNode node);
	}
}
