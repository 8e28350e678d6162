/*
 * Tests that the Anim Graph and State Graph editors open, show, edit, save and reload graph files.
 * Each test writes a small .dge or .fsmxml file into the session's asset folder through m_Granny,
 * opens it by extension through the asset manager, and then works the form as a user would. It
 * reaches the form's private fields (tree, toolStrip, propertyGrid) by name and calls its
 * non-public methods (ProcessCmdKey, OnPropertyValueChanged) through reflection. Results are
 * checked either on the tree's text, flattened with two spaces per level, or by reloading the
 * saved file through the same GrannyContext. The constructor adds two providers to the shared
 * Context, and Dispose removes them again together with the SoundEventProvider.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FireGraphics.Tests;
using Civ5NexusModes.GraphViewer;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;
using Telterex.Framework.Granny.Flow;
using Telterex.Framework.Granny.State;
using Telterex.Framework.Granny.State.Nubs;
using Xunit;
using static Telterex.Tests.Granny.GrannyTestContext;

namespace Civ5NexusModes.Tests
{
	/// <summary>
	/// The Anim Graph and State Graph editors, opened from their buttons or by extension through the asset manager
	/// (the makers registered as AssetCategory registers them), over files made with 006.
	/// </summary>
	[Collection("Launcher")]
	public sealed class GraphEditorTests : System.IDisposable
	{
		/// <summary>
		/// Owns the asset folder (AssetPath) that every file here is written into; it is disposed
		/// first in Dispose.
		/// </summary>
		readonly GameSession m_Session = new GameSession(false);
		/// <summary>
		/// Receives the text of each message box answered through ViewerSession.AnswerMessageBoxes,
		/// in the order the boxes were shown.
		/// </summary>
		readonly List<string> m_Texts = new List<string>();
		readonly ActionValueProvider m_Actions = new ActionValueProvider();
		readonly GrannyContext m_Granny;

		/// <summary>What AssetCategory adds to the context, taken out again afterwards (the 006 tests find their own).</summary>
		public GraphEditorTests()
		{
			// Both providers go into Context before any editor is launched. The tests also use
			// m_Granny directly, to write files before a launch and to reload them after a save.
			Context.Add(m_Actions);
			m_Granny = new GrannyContext();
			Context.Add(m_Granny);
		}

		public void Dispose()
		{
			// Besides the two providers the constructor added, this removes whichever
			// SoundEventProvider Context holds at this point.
			m_Session.Dispose();
			Context.Remove(Context.Get<SoundEventProvider>());
			Context.Remove(m_Granny);
			Context.Remove(m_Actions);
		}

		/// <summary>
		/// Fixed file names: the load-failure test expects "blend.dge" and "unit.fsmxml" in the
		/// error log text.
		/// </summary>
		string Dge
		{
			get { return Path.Combine(m_Session.AssetPath, "blend.dge"); }
		}

		string Fsm
		{
			get { return Path.Combine(m_Session.AssetPath, "unit.fsmxml"); }
		}

		/// <summary>Pose output, two animations and a blend: Walk into the blend's pose A, the blend into the output.</summary>
		void WriteDge()
		{
			// The node order below fixes the list indexes 0 to 3 that Link and the assertions use:
			// Pose Output, Walk, Run, Blend.
			GrannyFlowGraph graph = new GrannyFlowGraph();
			using (IGrannyAnimGraph sockets = m_Granny.CreateAnimGraph())
			{
				foreach (string type in new[] { "TypeMarker_NodeDataSubgraph", "TypeMarker_NodeDataPoseAnimSource", "TypeMarker_NodeDataPoseAnimSource", "TypeMarker_NodeDataBlend" })
				{
					// Count is read before the node is added, so the IDs come out as 1 to 4 and
					// show in the tree as "(1)" to "(4)".
					IGraphNode node = graph.CreateNode(type, graph.Nodes.Count + 1);
					// Only the non-root nodes get their sockets from the anim graph here.
					if (!(node is IGrannyRootNode))
						sockets.BuildSockets(node);
					// Count is also read before the Add, so the x positions are 0, 20, 40 and 60
					// at y 30. This matches "Walk (2) at 20, 30" in the first test.
					node.Location = new Vec2(20 * graph.Nodes.Count, 30);
					graph.Nodes.Add(node);
				}
			}
			graph.Nodes[1].Text = "Walk";
			graph.Nodes[2].Text = "Run";
			// Walk (index 1) feeds input 0 of Blend (index 3), which is Pose A. The Blend's output
			// then feeds input 0 of Pose Output (index 0).
			Link(graph, 1, 3, 0);
			Link(graph, 3, 0, 0);
			m_Granny.SaveAnimationGraph(graph, Dge);
		}

		/// <summary>
		/// Takes list indexes, not IDs (an ID is the index plus 1). It connects input socket
		/// `input` of node `to` to the first output socket of node `from`.
		/// </summary>
		static void Link(IGraph graph, int from, int to, int input)
		{
			((IFlowGraphSocket)((IFlowGraphNode)graph.Nodes[to]).InputSockets[input]).Connect(graph.Nodes[from], ((IFlowGraphNode)graph.Nodes[from]).OutputSockets[0]);
		}

		/// <summary>Idle (the default), Walk and Run; Idle goes to Walk once its time reaches 1.5.</summary>
		void WriteFsm()
		{
			GrannyStateGraph graph = new GrannyStateGraph();
			foreach (string name in new[] { "Idle", "Walk", "Run" })
			{
				IGraphNode state = graph.CreateNode();
				// The ID is set after CreateNode, giving 1, 2 and 3. No location is set, so every
				// state shows "at 0, 0".
				state.ID = graph.Nodes.Count + 1;
				state.Text = name;
				graph.Nodes.Add(state);
			}
			graph.DefaultState = graph.Nodes[0];
			// The transition is a socket created on Idle and connected to Walk. Its state-time
			// condition with Value 1.5 is listed in the tree as "state time >= 1.50".
			IStateGraphSocket transition = (IStateGraphSocket)((IStateGraphNode)graph.Nodes[0]).CreateSocket();
			transition.Connect(graph.Nodes[1]);
			transition.Nubs.Add(new FFSMConditionCheckStateTime(transition) { Value = 1.5f });
			graph.Nodes[0].Sockets.Add(transition);
			m_Granny.SaveStateGraph(graph, Fsm);
		}

		/// <summary>Opens the file by its extension, the editors' makers registered as AssetCategory registers them.</summary>
		static Form Launch(string file)
		{
			// Both makers are added to the factory on every call. LaunchAsset then picks the
			// editor by the file's extension and returns it as an object, cast here to Form.
			IAssetManager manager = Context.Get<IAssetManager>();
			manager.Factory.Add(new Maker<StateGraphForm>());
			manager.Factory.Add(new Maker<AnimGraphForm>());
			return (Form)manager.LaunchAsset(file);
		}

		static TreeView Tree(Form editor)
		{
			return ViewerSession.Field<TreeView>(editor, "tree");
		}

		static string[] Texts(TreeNodeCollection items)
		{
			// Depth-first flattening that adds two spaces per level. Idle, its transition and that
			// transition's condition become "Idle (1) ...", "  -> Walk (2)" and "    state time >=
			// 1.50".
			return items.Cast<TreeNode>().SelectMany(item => new[] { item.Text }.Concat(Texts(item.Nodes).Select(text => "  " + text))).ToArray();
		}

		static TreeNode Item(Form editor, string text)
		{
			// Searches only three levels, taking each root, then its children, then its
			// grandchildren before moving to the next root. It returns the first item whose text
			// starts with the given text, so "Walk (2)" finds "Walk (2) at 20, 30". First throws
			// when nothing matches.
			return Tree(editor).Nodes.Cast<TreeNode>().SelectMany(item => new[] { item }.Concat(item.Nodes.Cast<TreeNode>()).Concat(item.Nodes.Cast<TreeNode>().SelectMany(child => child.Nodes.Cast<TreeNode>())))
				.First(item => item.Text.StartsWith(text));
		}

		static void Select(Form editor, string text)
		{
			Tree(editor).SelectedNode = Item(editor, text);
		}

		static ToolStripItem Button(Form editor, string text)
		{
			// Matches the toolbar item by its exact text; Single throws if there is no such item
			// or more than one.
			return ViewerSession.Field<ToolStrip>(editor, "toolStrip").Items.Cast<ToolStripItem>().Single(item => item.Text == text);
		}

		/// <summary>Opens the drop-down button (which fills it for the selection) and clicks its item starting with the text.</summary>
		static void Choose(Form editor, string button, string item)
		{
			ToolStripDropDownItem dropDown = (ToolStripDropDownItem)Button(editor, button);
			// The drop-down has to be shown before its items are searched, because showing it
			// fills them for the current selection.
			dropDown.ShowDropDown();
			dropDown.DropDownItems.Cast<ToolStripItem>().First(i => i.Text.StartsWith(item)).PerformClick();
			dropDown.HideDropDown();
		}

		static void Press(Form editor, Keys keys)
		{
			// Calls Form.ProcessCmdKey with an empty Message, so the editor's shortcut handling
			// runs without a real key event.
			typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { new Message(), keys });
		}

		/// <summary>Sets a property of what the grid shows, as the grid does.</summary>
		static void Edit(Form editor, string property, object value)
		{
			PropertyGrid grid = ViewerSession.Field<PropertyGridEx>(editor, "propertyGrid");
			// Sets the value through TypeDescriptor, as the grid itself does. The protected
			// OnPropertyValueChanged is then raised so the editor reacts to the change; its event
			// args carry null item and value.
			TypeDescriptor.GetProperties(grid.SelectedObject)[property].SetValue(grid.SelectedObject, value);
			typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new PropertyValueChangedEventArgs(null, null) });
		}

		static void Save(Form editor)
		{
			((ToolStripSaveButton)Button(editor, "Save")).PerformButtonClick();
		}

		[Fact]
		public void AnAnimationGraphOpensByItsExtensionShowingItsNodesSocketsAndLinksReadOnly()
		{
			WriteDge();
			Form editor = Launch(Dge);

			Assert.IsType<AnimGraphForm>(editor);
			Assert.True(editor.Visible);
			Assert.Equal(new[]
			{
				"Pose Output (1) at 0, 30", "  in Pose out <- Blend (4) Pose",
				"Walk (2) at 20, 30", "  out Pose",
				"Run (3) at 40, 30", "  out Pose",
				"Blend (4) at 60, 30", "  in Pose A <- Walk (2) Pose", "  in Pose B", "  in Weight", "  in Track Mask", "  out Pose",
			}, Texts(Tree(editor).Nodes));
			// ToolStripSourceControlFile.EnableEdit is not called in this test, so Link stays
			// disabled.
			Assert.False(Button(editor, "Link").Enabled);
			// The opened editor is registered in the asset manager under the file's path.
			Assert.Same(editor, Context.Get<IAssetManager>().Assets.FindByAsset(Dge));
		}

		[Fact]
		public void AnAnimationGraphsEditedValueMovedNodeAndChangedLinksAreSavedAndReloaded()
		{
			WriteDge();
			Form editor = Launch(Dge);
			// Without this call the editing buttons stay disabled, as the previous test shows for
			// Link.
			ToolStripSourceControlFile.EnableEdit((IAssetProvider)editor);

			Select(editor, "Walk (2)");
			Edit(editor, "Speed", 2.5f);
			// Each Ctrl+arrow press moves the selected node by 10. Walk goes from 20, 30 to 30,
			// 40, which the reload asserts below.
			Press(editor, Keys.Control | Keys.Right);
			Press(editor, Keys.Control | Keys.Down);
			Select(editor, "Pose Output (1)");
			// The same move on Pose Output is expected to leave it at 0, 30 after the reload.
			Press(editor, Keys.Control | Keys.Right);
			Select(editor, "in Weight");
			((ToolStripDropDownItem)Button(editor, "Link")).ShowDropDown();
			// The Weight input has no output to offer, so its Link drop-down stays empty.
			Assert.Empty(((ToolStripDropDownItem)Button(editor, "Link")).DropDownItems);
			Select(editor, "in Pose B");
			// Links Pose B to Run's output. The Unlink below then cuts Pose A from Walk.
			Choose(editor, "Link", "Run (3) Pose");
			Select(editor, "in Pose A");
			Button(editor, "Unlink").PerformClick();
			Assert.True(((IAssetProvider)editor).Modified);
			Save(editor);

			Assert.False(((IAssetProvider)editor).Modified);
			// The reloaded nodes keep the file's order, so nodes[1] is Walk and nodes[3] is Blend.
			List<IFlowGraphNode> nodes = m_Granny.LoadAnimationGraph(Dge, new Telterex.Tests.Granny.NameServices(EmptyGrannyNameProvider.Empty)).Nodes.Cast<IFlowGraphNode>().ToList();
			Assert.Equal(2.5f, Get(nodes[1], "Speed"));
			Assert.Equal("30, 40", nodes[1].Location.ToString());
			Assert.Equal("0, 30", nodes[0].Location.ToString());
			// InputSockets[0] is Pose A, now empty; InputSockets[1] is Pose B, now fed by Run
			// (nodes[2]).
			Assert.Null(((IFlowGraphSocket)nodes[3].InputSockets[0]).Node);
			Assert.Same(nodes[2], ((IFlowGraphSocket)nodes[3].InputSockets[1]).Node);
		}

		[Fact]
		public void AStateMachineOpensByItsExtensionShowingItsStatesDefaultTransitionsAndConditions()
		{
			WriteFsm();
			Form editor = Launch(Fsm);

			Assert.IsType<StateGraphForm>(editor);
			Assert.Equal(new[] { "Idle (1) at 0, 0 [default]", "  -> Walk (2)", "    state time >= 1.50", "Walk (2) at 0, 0", "Run (3) at 0, 0" }, Texts(Tree(editor).Nodes));
			// Selecting the condition item puts the condition into the property grid, where its
			// Value reads 1.5.
			Select(editor, "state time");
			Assert.Equal(1.5f, Get(ViewerSession.Field<PropertyGridEx>(editor, "propertyGrid").SelectedObject, "Value"));
		}

		[Fact]
		public void TheStateGraphButtonsEditorOpensAStateMachineFromTheAssetPaths()
		{
			WriteFsm();
			// Refreshing the virtual space lets the asset-path dialog list the file just written.
			Context.Get<IVirtualSpace>().Refresh();
			new StateGraphModule().OnClickedModule();
			// The module's click opens a new editor, which is taken as the last open form.
			Form editor = Application.OpenForms.Cast<Form>().Last();
			using (Timer answer = new Timer { Interval = 50 })
			{
				// The click below opens a modal dialog and does not return until the dialog
				// closes. This timer runs inside that modal loop and answers the dialog every 50
				// ms: it selects the first listed file and closes with OK.
				answer.Tick += (sender, e) =>
				{
					foreach (OpenVirtualFileForm form in Application.OpenForms.OfType<OpenVirtualFileForm>().Where(f => f.Visible).ToArray())
					{
						ViewerSession.Field<ListBox>(form, "files").SelectedIndex = 0;
						form.DialogResult = DialogResult.OK;
					}
				};
				answer.Start();
				((ToolStripDropDownItem)Button(editor, "Open")).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("Open from Asset Paths")).PerformClick();
			}

			// The editor's Asset is now the chosen file, and its tree matches the one launched by
			// extension.
			Assert.Equal(Fsm, ((IAssetProvider)editor).Asset);
			Assert.Equal(new[] { "Idle (1) at 0, 0 [default]", "  -> Walk (2)", "    state time >= 1.50", "Walk (2) at 0, 0", "Run (3) at 0, 0" }, Texts(Tree(editor).Nodes));
		}

		[Fact]
		public void AStateMachinesAddedStateDefaultMovedStateTransitionsAndEditsAreSavedAndReloaded()
		{
			WriteFsm();
			Form editor = Launch(Fsm);
			ToolStripSourceControlFile.EnableEdit((IAssetProvider)editor);

			// The new state becomes what the grid shows, so the Text edit renames it to Jump. Set
			// Default and the Add Transition and Add Condition choices then apply to Jump.
			Button(editor, "Add State").PerformClick();
			Edit(editor, "Text", "Jump");
			Button(editor, "Set Default").PerformClick();
			Choose(editor, "Add Transition", "Run (3)");
			Choose(editor, "Add Condition", "True");
			Select(editor, "Run (3)");
			// Ctrl+Up moves Run by 10, from 0, 0 to 0, -10.
			Press(editor, Keys.Control | Keys.Up);
			Select(editor, "-> Walk (2)");
			Button(editor, "Remove").PerformClick();
			Save(editor);
			// The editor is closed and the file launched again, so the tree below reflects only
			// what was saved.
			editor.Close();

			editor = Launch(Fsm);
			Assert.Equal(new[] { "Idle (1) at 0, 0", "Walk (2) at 0, 0", "Run (3) at 0, -10", "Jump (4) at 300, 0 [default]", "  -> Run (3)", "    True" }, Texts(Tree(editor).Nodes));
		}

		[Fact]
		public void RemovingAStateCutsTheTransitionsIntoItAndRemovingTheDefaultLeavesNone()
		{
			WriteFsm();
			Form editor = Launch(Fsm);
			ToolStripSourceControlFile.EnableEdit((IAssetProvider)editor);

			Select(editor, "Walk (2)");
			// Removing Walk also removes Idle's transition into it. Removing Idle next removes the
			// default state.
			Button(editor, "Remove").PerformClick();
			Select(editor, "Idle (1)");
			Button(editor, "Remove").PerformClick();
			Save(editor);

			Assert.Equal(new[] { "Run (3) at 0, 0" }, Texts(Tree(editor).Nodes));
			// The reloaded graph has no default state left.
			Assert.Null(((IStateGraph)m_Granny.LoadStateGraph(Fsm, null)).DefaultState);
		}

		[Fact]
		public void EachButtonOpensANewEditorWhoseNewGraphIsSavedToTheFileChosen()
		{
			Form anim = NewGraph(new AnimGraphModule(), Path.Combine(m_Session.AssetPath, "new.dge"));
			Form state = NewGraph(new StateGraphModule(), Path.Combine(m_Session.AssetPath, "new.fsmxml"));

			Assert.IsType<AnimGraphForm>(anim);
			// Cast<IGrannyRootNode> throws if any node is not a root, and Single requires exactly
			// one node. Together they check that a new anim graph holds only a root at 200, 0.
			Assert.Equal("200, 0", m_Granny.LoadAnimationGraph(Path.Combine(m_Session.AssetPath, "new.dge"), null).Nodes.Cast<IGrannyRootNode>().Cast<IGraphNode>().Single().Location.ToString());
			Assert.Empty(m_Granny.LoadStateGraph(Path.Combine(m_Session.AssetPath, "new.fsmxml"), null).Nodes);
			// The title is the file name followed by " - State Machine".
			Assert.Equal("new.fsmxml - State Machine", state.Text);
		}

		/// <summary>Clicks the button twice; in the second editor New, then Save As to the file.</summary>
		static Form NewGraph(Telterex.Nexus.Launcher.INexusModule module, string file)
		{
			int open = Application.OpenForms.Count;
			module.OnClickedModule();
			module.OnClickedModule();
			// Each of the two clicks opens its own editor, so the open form count grows by 2.
			Assert.Equal(open + 2, Application.OpenForms.Count);
			Form editor = Application.OpenForms.Cast<Form>().Last();
			((ToolStripDropDownItem)Button(editor, "Open")).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "New").PerformClick();
			// A new graph can be edited without EnableEdit, so Move is enabled.
			Assert.True(Button(editor, "Move").Enabled);
			((IAssetProvider)editor).SaveAs(file);
			Assert.True(File.Exists(file));
			return editor;
		}

		[Fact]
		public void ClosingAModifiedEditorAsksToSaveAndCancelKeepsItOpen()
		{
			WriteFsm();
			Form editor = Launch(Fsm);
			ToolStripSourceControlFile.EnableEdit((IAssetProvider)editor);
			// Adding a state marks the editor modified, so closing it asks to save.
			Button(editor, "Add State").PerformClick();

			using (ViewerSession.AnswerMessageBoxes(DialogResult.Cancel, m_Texts))
				editor.Close();
			Assert.True(editor.Visible);
			using (ViewerSession.AnswerMessageBoxes(DialogResult.No, m_Texts))
				editor.Close();

			Assert.Equal(new[] { "unit.fsmxml has been modified. Save changes?", "unit.fsmxml has been modified. Save changes?" }, m_Texts);
			// The closed editor is gone from the asset manager, and the file still holds its three
			// states.
			Assert.Null(Context.Get<IAssetManager>().Assets.FindByAsset(Fsm));
			Assert.Equal(3, m_Granny.LoadStateGraph(Fsm, null).Nodes.Count);
		}

		[Fact]
		public void AFileThatDoesNotLoadIsReportedInTheErrorLog()
		{
			File.WriteAllText(Dge, "not a graph");
			File.WriteAllText(Fsm, "<statemachine fsm='Other' />");

			// The load failures raise message boxes, which are answered OK. Each launch still
			// returns an editor, but its Asset is empty.
			using (ViewerSession.AnswerMessageBoxes(DialogResult.OK, m_Texts))
			{
				Assert.Equal("", ((IAssetProvider)Launch(Dge)).Asset);
				Assert.Equal("", ((IAssetProvider)Launch(Fsm)).Asset);
			}

			Assert.Contains(ErrorHandling.Log, entry => entry.Details.Contains("Failed to load graph: blend.dge"));
			Assert.Contains(ErrorHandling.Log, entry => entry.Details.Contains("Failed to load graph: unit.fsmxml"));
		}
	}
}
