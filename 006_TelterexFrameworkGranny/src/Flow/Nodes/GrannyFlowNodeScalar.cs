/*
 * Flow-graph node holding a single float, Value, that it copies to and from an anim-graph node
 * under the "Current" key, and shows as text with two decimals.
 */
using System.ComponentModel;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny.State;

namespace Telterex.Framework.Granny.Flow.Nodes
{
	[DataName("TypeMarker_NodeDataScalarSource")]
	[ColorProvider(170, 214, 119)]
	[FlowGraphNodeStyle(FlowGraphNodeStyle.CollapsedImage)]
	[DisplayName("Scalar")]
	[Description("Constant numeric value in the range 0.0 - 1.0")]
	internal class GrannyFlowNodeScalar : GrannyFlowNode, IDisplayValue
	{
		public GrannyFlowNodeScalar(IGraph owner) : base(owner)
		{
		}
		public override void AcquireValues(IGrannyAnimGraphNode node)
		{
			Value = node.GetValue<float>("Current");
		}

		public override void ApplyValues(IGrannyAnimGraphNode node)
		{
			node.SetValue<float>("Current", Value);
		}

		[Category("Behavior")]
		[Description("Output value")]
		[DefaultValue(0f)]
		public float Value
		{
			get;
			set;
		}

		public string DisplayValue
		{
			get
			{
				// Two fixed decimals, so a Value of 0.5 shows as "0.50".
				return string.Format("{0:F2}", Value);
			}
		}
	}
}
