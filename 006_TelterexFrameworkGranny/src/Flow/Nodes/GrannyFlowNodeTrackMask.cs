/*
 * Flow-graph node naming a track mask together with a default weight and a target weight. The
 * weights travel as keyed floats, and the name travels through the anim-graph node's
 * IGrannyNodeTrackMask interface. The name is also the node's displayed value.
 */
using Telterex.Framework;
using Telterex.Framework.Graph;
using System.ComponentModel;
using System.Drawing.Design;

namespace Telterex.Framework.Granny.Flow.Nodes
{
	[DataName("TypeMarker_NodeDataTrackmask"), ColorProvider(226, 127, 192), FlowGraphNodeStyle(FlowGraphNodeStyle.SimpleCollapsed), DisplayName("Track Mask"), Description("Used by layers and blends, to apply animation only to certain bones")]
	internal class GrannyFlowNodeTrackMask : GrannyFlowNode, IDisplayValue, IGrannyTrackMaskProvider
	{
		[DefaultValue(1f), Category("Behavior")]
		public float DefaultWeight
		{
			get;
			set;
		}

		[Category("Behavior"), Description("Name of the track mask to use"), TypeConverter(typeof(TrackNameTypeConverter))]
		public string TrackMaskName
		{
			get;
			set;
		}

		[DefaultValue(0f), Category("Behavior")]
		public float TargetWeight
		{
			get;
			set;
		}

		[Browsable(false)]
		public string DisplayValue
		{
			get
			{
				return this.TrackMaskName;
			}
		}

		public GrannyFlowNodeTrackMask(IGraph owner) : base(owner)
		{
			this.DefaultWeight = 1f;
			// Starts with an empty name rather than null, so DisplayValue returns text from the
			// start.
			this.TrackMaskName = "";
		}

		public override void AcquireValues(IGrannyAnimGraphNode node)
		{
			this.DefaultWeight = node.GetValue<float>("DefaultWeight");
			this.TargetWeight = node.GetValue<float>("TargetWeight");
			this.TrackMaskName = ((IGrannyNodeTrackMask)node).TrackMaskName;
		}

		/// <summary>
		/// The node must implement IGrannyNodeTrackMask, or the cast throws after both weights have
		/// been written.
		/// </summary>
		public override void ApplyValues(IGrannyAnimGraphNode node)
		{
			node.SetValue<float>("DefaultWeight", this.DefaultWeight);
			node.SetValue<float>("TargetWeight", this.TargetWeight);
			((IGrannyNodeTrackMask)node).TrackMaskName = this.TrackMaskName;
		}
	}
}
