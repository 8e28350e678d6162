/*
 * Exposes a sequence node's event codes and applies a list of codes with a speed value to a graph
 * node.
 */
using System.Collections.Generic;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny
{
	public interface IGrannyNodeSequence
	{
		List<EventCodeType> EventCodes { get; }

		void ApplySequence(IGraphNode node, List<EventCodeType> eventCodes, float speed);
	}
}
