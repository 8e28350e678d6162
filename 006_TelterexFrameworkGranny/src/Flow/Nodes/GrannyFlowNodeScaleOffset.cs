/*
 * Flow-graph node with a Scale and an Offset float, copied to and from an anim-graph node under
 * the keys "Scale" and "Offset".
 */
using Telterex.Framework;
using Telterex.Framework.Graph;
using System.ComponentModel;

namespace Telterex.Framework.Granny.Flow.Nodes
{
	[DataName("TypeMarker_NodeDataScaleOffset"), ColorProvider(170, 214, 119), DisplayName("Scale Offset"), FlowGraphNodeStyle(FlowGraphNodeStyle.SimpleCollapsed), Description("Constant numeric value in the range 0.0 - 1.0 and animation timing offset")]
	internal class GrannyFlowNodeScaleOffset : GrannyFlowNode
	{
		[Category("Behavior"), Description("Playback rate animation"), DefaultValue(1f)]
		public float Scale
		{
			get;
			set;
		}

		[DefaultValue(0f), Category("Behavior"), Description("Initial playback position")]
		public float Offset
		{
			get;
			set;
		}

		public GrannyFlowNodeScaleOffset(IGraph owner) : base(owner)
		{
			// Matches the DefaultValue of 1 on Scale, while Offset keeps the float default of 0.
			this.Scale = 1f;
		}

		public override void AcquireValues(IGrannyAnimGraphNode node)
		{
			// Both values are overwritten by whatever the node holds, replacing the constructor
			// defaults.
			this.Scale = node.GetValue<float>("Scale");
			this.Offset = node.GetValue<float>("Offset");
		}

		public override void ApplyValues(IGrannyAnimGraphNode node)
		{
			node.SetValue<float>("Scale", this.Scale);
			node.SetValue<float>("Offset", this.Offset);
		}
	}
}
