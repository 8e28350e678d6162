/*
 * Builds an animation flow graph in memory, saves it to a .dge file through the shared
 * GrannyContext, loads it back and checks that node types, properties, dynamic sockets and links
 * survive the trip; a second test creates an empty asset of each editable kind and loads them. Add
 * and Link are the building helpers. Add gives each node the next id and its sockets, and Link
 * wires one node's first output into another's numbered input. The sockets come from an
 * IGrannyAnimGraph that is disposed at the end of its block, so all building happens inside that
 * block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;
using Telterex.Framework.Granny.Flow;
using Xunit;
using static Telterex.Tests.Granny.GrannyTestContext;

namespace Telterex.Tests.Granny
{
	[Collection("Granny")]
	public class AnimationGraphTests
	{
		/// <summary>
		/// Ids follow insertion order, 1 for the first node and 2 for the second, because the id is
		/// the node count plus one before the node is added.
		/// </summary>
		static IFlowGraphNode Add(GrannyFlowGraph graph, IGrannyAnimGraph sockets, string type)
		{
			var node = (IFlowGraphNode)graph.CreateNode(type, graph.Nodes.Count + 1);
			// Root nodes get no sockets from the anim graph, but every node that implements
			// ISocketBuilder is told its sockets are built, root or not.
			if (!(node is IGrannyRootNode))
				sockets.BuildSockets(node);
			(node as ISocketBuilder)?.OnSocketsBuilt();
			graph.Nodes.Add(node);
			return node;
		}

		/// <summary>
		/// Connects input socket number input of to with the first output socket of from.
		/// </summary>
		static void Link(IFlowGraphNode from, IFlowGraphNode to, int input)
		{
			((IFlowGraphSocket)to.InputSockets[input]).Connect(from, from.OutputSockets[0]);
		}

		[Fact]
		public void AnimationGraphSavesAndLoadsBack()
		{
			var graph = new GrannyFlowGraph();
			// The anim graph is disposed when this block ends, so every node is created, set and
			// linked inside it.
			using (IGrannyAnimGraph sockets = Loader.CreateAnimGraph())
			{
				var output = Add(graph, sockets, "TypeMarker_NodeDataSubgraph");
				var anim = Add(graph, sockets, "TypeMarker_NodeDataPoseAnimSource");
				var blend = Add(graph, sockets, "TypeMarker_NodeDataBlend");
				var mask = Add(graph, sockets, "TypeMarker_NodeDataTrackmask");
				var sequence = Add(graph, sockets, "TypeMarker_NodeDataSequence");
				var callback = Add(graph, sockets, "TypeMarker_NodeDataScalarCallback");
				var selection = Add(graph, sockets, "TypeMarker_NodeDataSelection");
				// After loading, only the Y of this location is checked, as 60.
				anim.Location = new Telterex.Framework.Vec2(50, 60);
				Set(anim, "Speed", 2f);
				Set(anim, "LoopCount", 3);
				Set(anim, "EventCode", 12);
				Set(mask, "TrackMaskName", "Upper");
				((List<EventCodeType>)Get(sequence, "Animations")).Add(new EventCodeType("", 6));
				// With Add as the function and 0.25 as the editor text, the loaded node reports
				// Value 0.25 and two inputs named Addend 0 and Addend 1.
				Set(callback, "Function", GrannyCallbackFunction.Add);
				Set(callback, "EditorValue", "0.25");
				((IFlowGraphDynamicEntries)selection).InsertEntry(1);
				// Animation feeds blend input 0 and the mask feeds blend input 3. The blend feeds
				// the output's input 0, and the sequence feeds selection input 2, which is Pose in
				// (1) after the inserted entry.
				Link(anim, blend, 0);
				Link(mask, blend, 3);
				Link(blend, output, 0);
				Link(sequence, selection, 2);
			}

			string file = TempFile("blend.dge");
			Loader.SaveAnimationGraph(graph, file);
			// Loading goes through TestNames, which turns event code 12 into "(12) Jump".
			IGraph loaded = Loader.LoadAnimationGraph(file, new NameServices(new TestNames()));

			var nodes = loaded.Nodes.Cast<IFlowGraphNode>().ToList();
			// Loaded nodes keep the creation order: index 1 is the animation, 2 the blend, 3 the
			// mask, 4 the sequence, 5 the callback and 6 the selection.
			Assert.Equal(new[] { "Pose Output", "Animation", "Blend", "Track Mask", "Sequence", "Scalar Function", "Selection" }, nodes.Select(n => Get(n, "TypeID")));
			Assert.Equal(60f, nodes[1].Location.Y);
			Assert.Equal(2f, Get(nodes[1], "Speed"));
			Assert.Equal(3, Get(nodes[1], "LoopCount"));
			Assert.Equal("(12) Jump", Get(nodes[1], "EventCodeType").ToString());
			Assert.Equal("Upper", Get(nodes[3], "TrackMaskName"));
			// The sequence comes back with a code-0 entry ahead of the code 6 that was added.
			Assert.Equal(new[] { 0, 6 }, ((List<EventCodeType>)Get(nodes[4], "Animations")).Select(e => e.Code));
			Assert.Equal(0.25f, Get(nodes[5], "Value"));
			Assert.Equal(new[] { "Addend 0", "Addend 1" }, nodes[5].InputSockets.Cast<IFlowGraphSocket>().Select(s => s.Name));
			Assert.Equal(new[] { "Selector", "Pose in (0)", "Pose in (1)" }, nodes[6].InputSockets.Cast<IFlowGraphSocket>().Select(s => s.Name));
			Assert.Same(nodes[1], ((IFlowGraphSocket)nodes[2].InputSockets[0]).Node);
			// For the mask link the exact output socket is compared, not just the node.
			Assert.Same(nodes[3].OutputSockets[0], ((IFlowGraphSocket)nodes[2].InputSockets[3]).OutputSocket);
			Assert.Same(nodes[2], ((IFlowGraphSocket)nodes[0].InputSockets[0]).Node);
			Assert.Same(nodes[4], ((IFlowGraphSocket)nodes[6].InputSockets[2]).Node);
		}

		[Fact]
		public void EmptyAssetsAreCreatedForEachEditableType()
		{
			IAssetResourceTypeCreator creator = Loader;
			creator.CreateEmptyAsset(TempFile("empty.fsmxml"), AssetResourceType.StateMachine);
			creator.CreateEmptyAsset(TempFile("empty.ftsxml"), AssetResourceType.AnimationTrigger);
			creator.CreateEmptyAsset(TempFile("empty.dge"), AssetResourceType.AnimationGraph);

			Assert.Empty(Loader.LoadStateGraph(TempFile("empty.fsmxml"), null).Nodes);
			Assert.Empty(Loader.LoadTriggerSystem(TempFile("empty.ftsxml"), null).Triggers);
			// An empty animation graph is not empty: it holds one root node, placed at X 200.
			IGraphNode output = Loader.LoadAnimationGraph(TempFile("empty.dge"), null).Nodes.Single();
			Assert.IsAssignableFrom<IGrannyRootNode>(output);
			Assert.Equal(200f, output.Location.X);
			// Assert.Throws passes only for exactly System.Exception, not for a subclass.
			Assert.Throws<Exception>(() => creator.CreateEmptyAsset(TempFile("empty.dds"), AssetResourceType.Texture));
		}
	}
}
