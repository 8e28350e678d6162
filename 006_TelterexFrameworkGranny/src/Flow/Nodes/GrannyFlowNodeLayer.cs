/*
 * Layer node recorded under the TypeMarker_NodeDataLayer data name; it adds no sockets of its own,
 * and its AcquireValues and ApplyValues exchange no values with the animation graph node.
 */
using System.ComponentModel;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny.Flow.Nodes
{
    [DisplayName("Layer")]
    [DataName("TypeMarker_NodeDataLayer")]
    [Description("Layer an another on top of another animation, using a mask")]
    [ColorProvider(131, 170, 233)]
    [FlowGraphNodeStyle(FlowGraphNodeStyle.Default)]
    class GrannyFlowNodeLayer : GrannyFlowNode
    {
        #region Constructors

        public GrannyFlowNodeLayer(IGraph owner)
            : base(owner)
        {
        }

        #endregion

        #region IGrannyNode

        public override void AcquireValues(IGrannyAnimGraphNode node)
        {
        }

        public override void ApplyValues(IGrannyAnimGraphNode node)
        {
        }

        #endregion
    }
}
