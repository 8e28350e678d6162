/*
 * Header node standing for the pose passed in from the parent graph; its output socket "Pose in"
 * is added when AcquireValues runs rather than in the constructor, and ApplyValues writes nothing
 * back.
 */
using System.ComponentModel;
using System.Linq;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny.Flow.Nodes
{
    [DisplayName("Pose Input")]
    [Description("Animation source from the parent graph")]
    [ColorProvider(202, 122, 195)]
    [FlowGraphNodeStyle(FlowGraphNodeStyle.Header)]
    class GrannyFlowNodeInput : GrannyFlowNode, IGrannyInputNode
    {
        #region Constructors

        public GrannyFlowNodeInput(IGraph owner)
            : base(owner)
        {
        }

        #endregion

        #region IGrannyNode

        public override void AcquireValues(IGrannyAnimGraphNode node)
        {
            Add("Pose in", typeof(GrannySocketTypePose), FlowGraphSocketType.Output);
        }

        public override void ApplyValues(IGrannyAnimGraphNode node)
        {
        }

        #endregion
    }
}
