/*
 * Flow-graph node whose pose input sockets form a variable list of entries that the user or the
 * context can add and remove. Input socket 0 stays outside the list, so entry i is socket i + 1,
 * named "Pose in (i)". Writing to the anim-graph node is handed to its ApplySelection.
 */
using Telterex.Framework;
using Telterex.Framework.Graph;
using System.ComponentModel;

namespace Telterex.Framework.Granny.Flow.Nodes
{
	[DataName("TypeMarker_NodeDataSelection"), ColorProvider(131, 170, 233), DisplayName("Selection"), Description("Selects an output animation based on the selection value"), DynamicEntries(DynamicEntriesStyle.Context | DynamicEntriesStyle.User, 1), FlowGraphNodeStyle(FlowGraphNodeStyle.SimpleCollapsed)]
	internal class GrannyFlowNodeSelection : GrannyFlowNode, IFlowGraphDynamicEntries
	{
		[Browsable(false)]
		public int EntryCount
		{
			get
			{
				// Excludes socket 0, so 1 input socket means no entries.
				return base.InputSockets.Count - 1;
			}
		}

		public GrannyFlowNodeSelection(IGraph owner) : base(owner)
		{
		}

		public override void AcquireValues(IGrannyAnimGraphNode node)
		{
			// Trims trailing sockets or appends pose sockets until the count equals
			// InputEdgeCount. Each name uses the count before adding, so 2 sockets give "Pose in
			// (1)".
			int missingSockets = node.InputEdgeCount - base.InputSockets.Count;
			while (missingSockets < 0)
			{
				base.RemoveSocketIndex(base.InputSockets.Count - 1, FlowGraphSocketType.Input);
				missingSockets++;
			}
			while (missingSockets > 0)
			{
				base.Add(string.Format("Pose in ({0})", base.InputSockets.Count - 1), typeof(GrannySocketTypePose), FlowGraphSocketType.Input);
				missingSockets--;
			}
		}

		public override void ApplyValues(IGrannyAnimGraphNode node)
		{
			((IGrannyNodeSelection)node).ApplySelection(this);
		}

		private void UpdateInputNames()
		{
			int count = base.InputSockets.Count;
			for (int i = 1; i < count; i++)
			{
				IFlowGraphSocket item = (IFlowGraphSocket)base.InputSockets[i];
				item.Name = string.Format("Pose in ({0})", i - 1);
			}
		}

		public string GetEntryLabel(int index)
		{
			return "";
		}

		public void InsertEntry(int index)
		{
			IGraphSocket graphSocket = new GrannyFlowSocket(this, typeof(GrannySocketTypePose), "", FlowGraphSocketType.Input);
			base.Sockets.Add(graphSocket);
			base.InputSockets.Insert(index + 1, graphSocket);
			this.UpdateInputNames();
		}

		public void RemoveEntry(int index)
		{
			// Entry index maps to socket index + 1, and the remaining sockets are renamed to close
			// the gap.
			base.RemoveSocketIndex(index + 1, FlowGraphSocketType.Input);
			this.UpdateInputNames();
		}
	}
}
