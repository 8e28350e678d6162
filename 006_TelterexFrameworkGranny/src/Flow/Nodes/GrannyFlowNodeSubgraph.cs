/*
 * Declares the Subgraph flow node, which keeps two points. These are read from the animation graph
 * node's InputXPos, InputYPos, OutputXPos and OutputYPos values and written back to them.
 */
using Telterex.Framework.Granny.Flow.Nodes;
using Telterex.Framework.Graph;
using System.ComponentModel;
using System.Drawing;
using Telterex.Framework.Granny.Flow;

namespace Telterex.Framework.Granny.Flow.Nodes
{
    [ColorProvider(239, 106, 75)]
    [FlowGraphNodeStyle(FlowGraphNodeStyle.Size2x1)]
    [DisplayName("Subgraph")]
    [Description("Allows the nesting of graph nodes")]
    class GrannyFlowNodeSubgraph : GrannyFlowNode
    {
        /// <summary>
        /// These are fields, not properties: Point is a struct, so assigning inputPoint.X in place
        /// compiles only on a field.
        /// </summary>
        System.Drawing.Point inputPoint = System.Drawing.Point.Empty;
        System.Drawing.Point outputPoint = System.Drawing.Point.Empty;

        public GrannyFlowNodeSubgraph(IGraph owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Acquire and Apply use the same four keys, so a value read here is written back unchanged
        /// unless the points change in between.
        /// </summary>
        public override void AcquireValues(IGrannyAnimGraphNode node)
        {
            inputPoint.X = node.GetValue<int>("InputXPos");
            inputPoint.Y = node.GetValue<int>("InputYPos");
            outputPoint.X = node.GetValue<int>("OutputXPos");
            outputPoint.Y = node.GetValue<int>("OutputYPos");
        }

        public override void ApplyValues(IGrannyAnimGraphNode node)
        {
            node.SetValue<int>("InputXPos", inputPoint.X);
            node.SetValue<int>("InputYPos", inputPoint.Y);
            node.SetValue<int>("OutputXPos", outputPoint.X);
            node.SetValue<int>("OutputYPos", outputPoint.Y);
        }
    }
}
