/*
 * Flow-graph node whose scalar input sockets form a variable list of entries, with input socket 0
 * kept outside the list. Entry i lives at socket i + 1 and is named "Value in (i)". Writing to the
 * anim-graph node is handed to the node's ApplyScalarSwitch.
 */
using Telterex.Framework;
using Telterex.Framework.Graph;
using System;
using System.ComponentModel;

namespace Telterex.Framework.Granny.Flow.Nodes
{
	[DataName("TypeMarker_NodeDataScalarSwitch"), ColorProvider(170, 214, 119), DisplayName("Scalar Switch"), Description("Index based value redirector"), DynamicEntries(DynamicEntriesStyle.Context, 1), FlowGraphNodeStyle(FlowGraphNodeStyle.SimpleCollapsed)]
	internal class GrannyFlowNodeScalarSwitch : GrannyFlowNode, IFlowGraphDynamicEntries
	{
		[Browsable(false)]
		public int EntryCount
		{
			get
			{
				// Socket 0 is not an entry, so 3 input sockets mean 2 entries.
				return base.InputSockets.Count - 1;
			}
		}

		public GrannyFlowNodeScalarSwitch(IGraph owner) : base(owner)
		{
		}

		public override void AcquireValues(IGrannyAnimGraphNode node)
		{
			// Trims sockets from the end or appends scalar sockets until the count equals
			// InputEdgeCount. Each name uses the count before adding, so with 1 socket the first
			// added one is "Value in (0)".
			int missingSockets = node.InputEdgeCount - base.InputSockets.Count;
			while (missingSockets < 0)
			{
				base.RemoveSocketIndex(base.InputSockets.Count - 1, FlowGraphSocketType.Input);
				missingSockets++;
			}
			while (missingSockets > 0)
			{
				base.Add(string.Format("Value in ({0})", base.InputSockets.Count - 1), typeof(GrannySocketTypeScalar), FlowGraphSocketType.Input);
				missingSockets--;
			}
		}

		public override void ApplyValues(IGrannyAnimGraphNode node)
		{
			((IGrannyNodeScalarSwitch)node).ApplyScalarSwitch(this);
		}

		private void UpdateInputNames()
		{
			int count = base.InputSockets.Count;
			for (int i = 1; i < count; i++)
			{
				IFlowGraphSocket item = (IFlowGraphSocket)base.InputSockets[i];
				item.Name = string.Format("Value in ({0})", i - 1);
			}
		}

		public string GetEntryLabel(int index)
		{
			return "";
		}

		public void InsertEntry(int index)
		{
			// The new socket goes into both Sockets and InputSockets, and then every entry is
			// renamed to fit its new position.
			IGraphSocket graphSocket = new GrannyFlowSocket(this, typeof(GrannySocketTypeScalar), "", FlowGraphSocketType.Input);
			base.Sockets.Add(graphSocket);
			base.InputSockets.Insert(index + 1, graphSocket);
			this.UpdateInputNames();
		}

		public void RemoveEntry(int index)
		{
			base.RemoveSocketIndex(index + 1, FlowGraphSocketType.Input);
			this.UpdateInputNames();
		}
	}
}
