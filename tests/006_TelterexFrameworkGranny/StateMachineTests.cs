/*
 * Covers state machine files through the shared GrannyContext. One test builds a two-state graph
 * with a timed condition and an any-complete condition, then saves and loads it. Another loads
 * hand-written XML with a weighted random path, and the last checks that an unknown condition type
 * fails the load. Conditions are nubs made by name from the loader's NubFactory and added to the
 * socket that links two states.
 */
using System.IO;
using System.Linq;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;
using Telterex.Framework.Granny.State;
using Xunit;
using static Telterex.Tests.Granny.GrannyTestContext;

namespace Telterex.Tests.Granny
{
	[Collection("Granny")]
	public class StateMachineTests
	{
		[Fact]
		public void StateMachineSavesAndLoadsBack()
		{
			IGrannyLoader loader = Loader;
			var graph = new GrannyStateGraph();
			var idle = (IStateGraphNode)graph.CreateNode();
			var walk = (IStateGraphNode)graph.CreateNode();
			idle.ID = 1; idle.Text = "Idle"; idle.Location = new Vec2(10, 20);
			// The ActionValue set on the next line comes from FindAction(2) and is expected back
			// under the name Attack2.
			walk.ID = 2; walk.Text = "Walk"; ((IGrannyStateNode)walk).Asset = "walk.dge";
			((IGrannyStateNode)walk).ActionValue = Telterex.Framework.Context.Get<ActionValueProvider>().FindAction(2);
			graph.Nodes.Add(idle);
			graph.Nodes.Add(walk);
			graph.DefaultState = idle;
			// The socket belongs to idle and points at walk, so after loading it is idle's only
			// socket and its Node is the walk state.
			var socket = (IStateGraphSocket)idle.CreateSocket();
			socket.Connect(walk);
			idle.Sockets.Add(socket);
			// Nubs are looked up by class name and made for the socket they will belong to.
			var time = (IGraphNub)loader.NubFactory.Find("FFSMConditionCheckStateTime").Make(socket);
			// Value 1.5 with LessThan is shown as "state time < 1.50" after loading.
			Set(time, "Value", 1.5f);
			Set(time, "Method", CompareMethod.LessThan);
			socket.Nubs.Add(time);
			var any = (IGraphNub)loader.NubFactory.Find("FFSMConditionAnyComplete").Make(socket);
			// The second nub gets order 1, and the loaded nubs are expected in the order they were
			// added.
			any.Order = 1;
			socket.Nubs.Add(any);

			string file = TempFile("walk.fsmxml");
			loader.SaveStateGraph(graph, file);
			var loaded = (IStateGraph)loader.LoadStateGraph(file, null);

			Assert.Equal(new[] { "Idle", "Walk" }, loaded.Nodes.Select(n => n.Text));
			Assert.Equal("Idle", loaded.DefaultState.Text);
			Assert.Equal(20f, loaded.Nodes[0].Location.Y);
			var loadedWalk = (IGrannyStateNode)loaded.Nodes[1];
			Assert.Equal("walk.dge", loadedWalk.Asset);
			Assert.Equal("Attack2", loadedWalk.ActionValue.Name);
			var link = (IStateGraphSocket)loaded.Nodes[0].Sockets.Single();
			Assert.Same(loaded.Nodes[1], link.Node);
			Assert.Equal(new[] { "FFSMConditionCheckStateTime", "FFSMConditionAnyComplete" }, link.Nubs.Select(n => n.GetType().Name));
			Assert.Equal("state time < 1.50", link.Nubs[0].Text);
		}

		[Fact]
		public void HandWrittenStateMachineLoads()
		{
			string file = TempFile("hand.fsmxml");
			// Sockets name their target state with the attribute too. The second condition's path,
			// weights and useweights flag feed its text and its Weights list.
			System.IO.File.WriteAllText(file,
				"<statemachine fsm='FGrannyStateMachine' default_state='7'>" +
				"<states><state id='7' type='FGrannyState' x='1' y='2' name='Run' asset='run.dge' action='0' sockets='1'/>" +
				"<state id='8' type='FGrannyState' x='3' y='4' name='Stop' asset='' action='0' sockets='0'/></states>" +
				"<sockets><socket from='7' too='8' bidirectional='0' order='0' conditions='2'><conditions>" +
				"<condition type='FFSMConditionOrOperator' order='0' desc=''/>" +
				"<condition type='FFSMConditionEventRandomPathOption' order='1' desc='pick' path='2' value='0.5' useweights='1'>" +
				"<weights><weight v='1' w='0.25'/><weight v='2' w='0.75'/></weights></condition>" +
				"</conditions></socket></sockets></statemachine>");

			var graph = (IStateGraph)Loader.LoadStateGraph(file, null);

			Assert.Equal("Run", graph.DefaultState.Text);
			var nubs = graph.DefaultState.Sockets.Single().Nubs;
			// The Or operator loads as a Control nub, and the random path option loads as an Event
			// nub.
			Assert.Equal(NubType.Control, nubs[0].NubType);
			Assert.Equal(NubType.Event, nubs[1].NubType);
			Assert.Equal("rnd (weighted) -> Gamma", nubs[1].Text);
			// Weights index 1 is the entry written with w 0.75.
			Assert.Equal(0.75f, ((IConditionRandomPath)nubs[1]).Weights[1].Weight);
		}

		[Fact]
		public void UnknownConditionFailsTheLoad()
		{
			string file = TempFile("bad.fsmxml");
			// FFSMConditionMaybe is not a known condition type.
			System.IO.File.WriteAllText(file,
				"<statemachine fsm='FGrannyStateMachine' default_state='1'><states><state id='1' name='A'/></states>" +
				"<sockets><socket from='1' too='1'><conditions><condition type='FFSMConditionMaybe'/></conditions></socket></sockets></statemachine>");

			// The load returns null instead of throwing, and it logs an IOException whose message
			// names the bad type.
			Assert.Null(Loader.LoadStateGraph(file, null));
			Assert.Contains(ErrorHandling.Log, e => e.Exception is IOException && e.Exception.Message.Contains("FFSMConditionMaybe"));
		}
	}
}
