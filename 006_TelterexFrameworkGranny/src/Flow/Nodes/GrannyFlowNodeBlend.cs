/*
 * Declares the Blend node kind for the flow graph; its attributes supply the color, 2x2 style,
 * data name, display name and description.
 */
using Telterex.Framework.Granny.Flow.Nodes;
using System.ComponentModel;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny.Flow.Nodes
{
    [ColorProvider(131, 170, 233)]
    [FlowGraphNodeStyle(FlowGraphNodeStyle.Size2x2)]
    [DataName("TypeMarker_NodeDataBlend")]
    [DisplayName("Blend")]
    [Description("Blends two animations with a weighted value (0.0 = first anim, 1.0 = second animation). Optionally use a track mask")]
    class GrannyFlowNodeBlend : GrannyFlowNode
    {
        public GrannyFlowNodeBlend(IGraph owner)
            : base(owner)
        {
            
        }

        /// <summary>
        /// Blend copies no settings of its own to or from the animation graph node, so both
        /// transfer methods are empty.
        /// </summary>
        public override void AcquireValues(IGrannyAnimGraphNode node)
        {
        }

        public override void ApplyValues(IGrannyAnimGraphNode node)
        {
        }
    }
}
