/*
 * Flow-graph node with a RateChange and an Offset float, both defaulting to 0, copied to and from
 * an anim-graph node under keys of the same names.
 */
using Telterex.Framework;
using Telterex.Framework.Graph;
using System.ComponentModel;

namespace Telterex.Framework.Granny.Flow.Nodes
{
	[DataName("TypeMarker_TimeShift"), ColorProvider(131, 170, 233), DisplayName("Time Shift"), FlowGraphNodeStyle(FlowGraphNodeStyle.SimpleCollapsed), Description("Offset animation time and speed")]
	internal class GrannyFlowNodeTimeShift : GrannyFlowNode
	{
		[Description("Rate to change animation"), DefaultValue(0f), Category("Behavior")]
		public float RateChange
		{
			get;
			set;
		}

		[Category("Behavior"), Description("Initial playback position"), DefaultValue(0f)]
		public float Offset
		{
			get;
			set;
		}

		public GrannyFlowNodeTimeShift(IGraph owner) : base(owner)
		{
		}

		public override void AcquireValues(IGrannyAnimGraphNode node)
		{
			// Load and store use the same two keys, so an apply followed by an acquire gives back
			// the same values.
			this.RateChange = node.GetValue<float>("RateChange");
			this.Offset = node.GetValue<float>("Offset");
		}

		public override void ApplyValues(IGrannyAnimGraphNode node)
		{
			node.SetValue<float>("RateChange", this.RateChange);
			node.SetValue<float>("Offset", this.Offset);
		}
	}
}
