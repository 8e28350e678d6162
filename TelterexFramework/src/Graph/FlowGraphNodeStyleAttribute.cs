/*
 * Attaches FlowGraphNodeStyle flags, which can be combined, to a node class.
 */
using System;

namespace Telterex.Framework.Graph
{
	[AttributeUsage( AttributeTargets.Class )]
	public class FlowGraphNodeStyleAttribute : Attribute
	{
		public FlowGraphNodeStyleAttribute( FlowGraphNodeStyle style )
		{
			Style = style;
		}

		public FlowGraphNodeStyle Style { get; private set; }
	}
}
