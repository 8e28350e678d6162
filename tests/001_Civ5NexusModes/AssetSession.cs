using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FireGraphics.Tests;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;
using Telterex.Framework.Granny.Flow;
using Telterex.Framework.Granny.State;
using Telterex.Framework.Granny.State.Nubs;
using Telterex.Nexus.Launcher;
using Telterex.Nexus.Tests;
using Civ5NexusModes.AssetViewer;

namespace Civ5NexusModes.Tests
{
	/// <summary>
	/// A launcher shown on the test thread with the Assets category (AssetCategory) as its tab, which registers the
	/// animation library, its editors as openers by file type and its eight validators;
	/// and a new asset folder (the virtual space) written through 006 and the animation SDK stand-in:
	/// knight.fxsxml, a whole asset with nothing wrong, and one asset broken for each validator. Message boxes are
	/// answered Yes and their texts kept. Civ5NexusModes.dll is loaded from bin/ (see GameSession).
	/// </summary>
	sealed class AssetSession : IDisposable
	{
		public readonly string AssetPath = Path.Combine(Path.GetTempPath(), "civ5-asset-view-" + Guid.NewGuid().ToString("N"));
		public readonly NexusLauncher Launcher = new NexusLauncher();
		public readonly List<string> Boxes = new List<string>();
		readonly Timer m_Answerer;
		VirtualSpace m_Space;

		/// <summary>graphItems: GraphItemEditor opens state machines and anim graphs in place of the graph editors.</summary>
		public AssetSession(bool graphItems = true)
		{
			AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => new AssemblyName(e.Name).Name == "Civ5NexusModes"
				? Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(StandInSession.StandIn), "Civ5NexusModes.dll")) : null;
			Directory.CreateDirectory(AssetPath);
			Show(Launcher);
			Context.Add(m_Space = new VirtualSpace(AssetPath));
			if (graphItems)
				Context.Get<IAssetManager>().Factory.Insert(0, new Maker<GraphItemEditor>());
			AssetFolder.Write(AssetPath);
			Context.Get<IVirtualSpace>().Refresh();
			m_Answerer = ViewerSession.AnswerMessageBoxes(DialogResult.Yes, Boxes);
		}

		/// <summary>Shows a launcher that finds the Assets category of bin/Civ5NexusModes.dll as its "Assets" tab.</summary>
		public static void Show(NexusLauncher launcher)
		{
			AssetsTab.Create = () =>
			{
				PluginFactory plugins = new PluginFactory(typeof(INexusCategory));
				plugins.ScanDirectory(Path.GetDirectoryName(StandInSession.StandIn), "Civ5NexusModes.dll");
				return (INexusCategory)Activator.CreateInstance(plugins.Plugins.Single(type => type.GetDisplayName() == "Assets"));
			};
			try
			{
				Telterex.Tests.Launcher.LauncherTests.AnsweringBoxes(launcher.Show);
			}
			finally
			{
				AssetsTab.Create = null;
			}
		}

		public string File(string name)
		{
			return Path.Combine(AssetPath, name);
		}

		public IAssetProvider Open(string name)
		{
			return Context.Get<IAssetManager>().LaunchAsset(File(name));
		}

		public void Dispose()
		{
			// The editors, the validation forms and a 3D view left by a viewer test.
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Namespace.StartsWith("Civ5NexusModes") || f.GetType().Namespace.StartsWith("FireGraphics") || f is ValidateForm).ToArray())
				form.Dispose();
			m_Answerer.Dispose();
			using (ViewerSession.AnswerMessageBoxes(DialogResult.No, new List<string>()))
				Launcher.Close();
			Launcher.Dispose();
			Context.Remove(m_Space);
			Directory.Delete(AssetPath, true);
		}
	}

	/// <summary>An editor for state machines and anim graphs that keeps the items it is asked to select (the graph editors select none).</summary>
	[AssetType(".fsmxml"), AssetType(".dge")]
	public class GraphItemEditor : IAssetProvider, ISelectAssetItem
	{
		public static readonly List<GraphItemEditor> Opened = new List<GraphItemEditor>();
		public readonly List<object> Selected = new List<object>();

		public void SetAsset(string asset, IAssetProvider parentAsset) { Asset = asset; Opened.Add(this); }
		public void SelectAssetItem(object item) { Selected.Add(item); }
		public string Asset { get; private set; }
		public string TargetName { get { return Asset; } }
		public SourceControlFile FileAsset { get { return null; } }
		public void ShowIt() { }
		public object AssetContents { get { return null; } }
		public bool Modified { get; set; }
		public bool EnableEdit { get; set; }
		public IAssetProvider ParentAsset { get; set; }
		public void ClearAsset() { }
		public void Reload() { }
		public void Save() { }
		public void SaveAs(string file) { }
		public event EventHandler ModifiedChanged { add { } remove { } }
		public event EventHandler AssetChanged { add { } remove { } }
		public event EventHandler EnableEditChanged { add { } remove { } }
		public event EventHandler ParentAssetChanged { add { } remove { } }
	}

	/// <summary>
	/// The test asset folder. knight: a model file, two animation files (Idle 1000, Attack 1010), an anim graph
	/// playing both, a state machine (Idle -> Attack tests the action and clears it; Attack -> Idle when 1010
	/// completes), a trigger file, a texture and the bone usage of its triggers. Broken: missing (a mesh that is not there, a texture naming no
	/// file), stray (its state plays an unlisted graph, another plays none; it lists a graph no state plays), idle
	/// (Attack played by no graph), badgraph (a node plays 1050), badcondition (waits for 1020), badmethod (compare
	/// method 9), noclear (tests the action without clearing it).
	/// </summary>
	static class AssetFolder
	{
		public static void Write(string folder)
		{
			GrannyContext loader = Context.Get<GrannyContext>();
			Func<string, string> file = name => Path.Combine(folder, name);

			var skeleton = new granny_skeleton { Name = "KnightSkeleton", Bones = { new granny_bone { Name = "Bip01" }, new granny_bone { Name = "Bip01_Sword", ParentIndex = 0 } } };
			var material = new granny_material { Name = "Armor", ShaderSet = "Unit" };
			var mesh = new granny_mesh { Name = "Body", VertexCount = 3, IndexCount = 3, MaterialBindings = { material }, BoneBindings = { "Bip01" } };
			GrannyNative.GrannyWriteFileInfo(new granny_file_info { Materials = { material }, Skeletons = { skeleton }, Meshes = { mesh },
				Models = { new granny_model { Name = "Knight", Skeleton = skeleton, MeshBindings = { mesh } } },
				Animations = { new granny_animation { Name = "Stand", Duration = 2, TimeStep = 1 / 30f } } }, file("knight.gr2"));
			GrannyNative.GrannyWriteFileInfo(new granny_file_info { Animations = { new granny_animation { Name = "Idle", Duration = 1, TimeStep = 1 / 30f } } }, file("knight_idle.gr2"));
			GrannyNative.GrannyWriteFileInfo(new granny_file_info { Animations = { new granny_animation { Name = "Attack", Duration = 0.5f, TimeStep = 1 / 30f } } }, file("knight_attack.gr2"));
			System.IO.File.WriteAllText(file("knight.dds"), "");
			loader.CreateEmptyAsset(file("knight.ftsxml"), AssetResourceType.AnimationTrigger);

			AnimGraph(loader, file("knight.dge"), 1000, 1010);
			AnimGraph(loader, file("idle.dge"), 1000);
			AnimGraph(loader, file("badgraph.dge"), 1000, 1050);
			AnimGraph(loader, file("stray_unused.dge"), 1000);

			var knight = new GrannyStateGraph();
			IStateGraphNode idle = State(knight, "Idle", "knight.dge"), attack = State(knight, "Attack", "knight.dge");
			IStateGraphSocket toAttack = Link(idle, attack);
			toAttack.Nubs.Add(new FFSMConditionCheckPathOption(toAttack) { Option = PathOption.Action, Method = CompareMethod.GreaterThan });
			toAttack.Nubs.Add(new FFSMConditionEventSetPathOption(toAttack) { Option = PathOption.Action, Value = 0 });
			IStateGraphSocket toIdle = Link(attack, idle);
			toIdle.Nubs.Add(new FFSMConditionECComplete(toIdle) { EventCode = 1010 });
			toIdle.Nubs.Add(new FFSMConditionCheckStateTime(toIdle) { Value = 0.5f });
			loader.SaveStateGraph(knight, file("knight.fsmxml"));

			var stray = new GrannyStateGraph();
			State(stray, "Idle", "knight.dge");
			State(stray, "Rest", "");
			loader.SaveStateGraph(stray, file("stray.fsmxml"));

			foreach (string name in new[] { "badcondition", "badmethod", "noclear" })
			{
				var graph = new GrannyStateGraph();
				IStateGraphSocket socket = Link(State(graph, "Idle", "idle.dge"), State(graph, "Rest", "idle.dge"));
				socket.Nubs.Add(name == "badcondition" ? new FFSMConditionECComplete(socket) { EventCode = 1020 }
					: name == "badmethod" ? (IGraphNub)new FFSMConditionCheckStateTime(socket) { Method = (CompareMethod)9, Value = 2 }
					: new FFSMConditionCheckPathOption(socket) { Option = PathOption.Action, Method = CompareMethod.GreaterThan });
				loader.SaveStateGraph(graph, file(name + ".fsmxml"));
			}

			const string idleAnimation = "<Animation file='knight_idle.gr2' name='Idle' ec='1000' source='Tool' />";
			const string attackAnimation = "<Animation file='knight_attack.gr2' name='Attack' ec='1010' source='Tool' />";
			Asset(file("knight.fxsxml"), "<Mesh file='knight.gr2' source='Tool' />", idleAnimation, attackAnimation, "<AnimGraph file='knight.dge' />",
				"<StateMachine file='knight.fsmxml' />", "<TimedTrigger file='knight.ftsxml' />", "<Texture file='knight.dds' />", "<BoneUsage><Bone name='Bip01' /></BoneUsage>");
			Asset(file("missing.fxsxml"), "<Mesh file='nothere.gr2' />", "<Texture />");
			Asset(file("stray.fxsxml"), idleAnimation, "<AnimGraph file='stray_unused.dge' />", "<StateMachine file='stray.fsmxml' />");
			Asset(file("idle.fxsxml"), idleAnimation, attackAnimation, "<AnimGraph file='idle.dge' />");
			Asset(file("badgraph.fxsxml"), idleAnimation, "<AnimGraph file='badgraph.dge' />");
			foreach (string name in new[] { "badcondition", "badmethod", "noclear" })
				Asset(file(name + ".fxsxml"), idleAnimation, "<AnimGraph file='idle.dge' />", "<StateMachine file='" + name + ".fsmxml' />");
		}

		static void Asset(string file, params string[] entries)
		{
			System.IO.File.WriteAllText(file, "<Asset>" + string.Concat(entries) + "</Asset>");
		}

		/// <summary>An anim graph: its output and one animation node per event code, named after the animation.</summary>
		static void AnimGraph(GrannyContext loader, string file, params int[] codes)
		{
			var graph = new GrannyFlowGraph();
			using (IGrannyAnimGraph sockets = loader.CreateAnimGraph())
			{
				Add(graph, sockets, "TypeMarker_NodeDataSubgraph");
				foreach (int code in codes)
				{
					IFlowGraphNode node = Add(graph, sockets, "TypeMarker_NodeDataPoseAnimSource");
					node.Text = code == 1000 ? "Idle" : "Attack";
					((Telterex.Framework.Granny.Flow.Nodes.GrannyFlowNodeAnimation)node).EventCode = code;
				}
			}
			loader.SaveAnimationGraph(graph, file);
		}

		static IFlowGraphNode Add(GrannyFlowGraph graph, IGrannyAnimGraph sockets, string type)
		{
			var node = (IFlowGraphNode)graph.CreateNode(type, graph.Nodes.Count + 1);
			if (!(node is IGrannyRootNode))
				sockets.BuildSockets(node);
			graph.Nodes.Add(node);
			return node;
		}

		static IStateGraphNode State(GrannyStateGraph graph, string name, string asset)
		{
			var node = (IStateGraphNode)graph.CreateNode();
			node.ID = graph.Nodes.Count + 1;
			node.Text = name;
			((IGrannyStateNode)node).Asset = asset;
			graph.Nodes.Add(node);
			return node;
		}

		static IStateGraphSocket Link(IStateGraphNode from, IStateGraphNode to)
		{
			var socket = (IStateGraphSocket)from.CreateSocket();
			socket.Connect(to);
			from.Sockets.Add(socket);
			return socket;
		}
	}

	/// <summary>
	/// A plug-in the launcher finds beside it in tests/bin: while Create is set (AssetSession.Show), the tab of the
	/// category Create makes, attached by the launcher before it restores its layout; otherwise an empty tab.
	/// </summary>
	[System.ComponentModel.DisplayName("Assets")]
	public class AssetsTab : INexusCategory
	{
		public static Func<INexusCategory> Create;
		readonly INexusCategory m_Category = Create != null ? Create() : null;
		readonly ModuleFactory m_None = new ModuleFactory();

		public void OnNexusAttach(NexusContextEventArgs e) { if (m_Category != null) m_Category.OnNexusAttach(e); }
		public void OnNexusDetach() { if (m_Category != null) m_Category.OnNexusDetach(); }
		public ModuleFactory ModuleFactory { get { return m_Category != null ? m_Category.ModuleFactory : m_None; } }
	}
}
