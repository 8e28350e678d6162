/*
 * Unmoveable header node for the resulting pose; the constructor adds its input socket "Pose out"
 * so the socket exists as soon as the node is created, and the node exchanges no values with the
 * animation graph node.
 */
using System.ComponentModel;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny.Flow.Nodes
{
    [DataName("TypeMarker_NodeDataSubgraph")]
    [DisplayName("Pose Output")]
    [Description("Resultant animation")]
    [ColorProvider(202, 122, 195)]
    [FlowGraphNodeStyle(FlowGraphNodeStyle.DragNoVert | FlowGraphNodeStyle.Unmoveable | FlowGraphNodeStyle.Header)]
    class GrannyFlowNodeOutput : GrannyFlowNode, IGrannyRootNode
    {
        #region Constructors

        public GrannyFlowNodeOutput(IGraph owner)
            : base(owner)
        {
            Add("Pose out", typeof(GrannySocketTypePose), FlowGraphSocketType.Input);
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
