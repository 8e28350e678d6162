/*
 * Exercises the asset editors by opening files through the asset manager held in the shared
 * Context, reaching their private controls by name through Field and pressing them with
 * PerformClick. Results are checked as tree text, as message boxes recorded by AssetSession, as
 * log entries and as the XML written to disk. Tree, Selected, Select and Click turn a form's
 * TreeView and tool-strip items into strings and actions, and AssetValidatorTests reuses Field and
 * Selected. The script tests go through RunScript, which drives the Script Browser form itself and
 * swaps the synchronization context only for the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using FireGraphics.Tests;
using Civ5NexusModes.AssetViewer;
using Telterex.Framework;
using Telterex.Framework.FirePlace;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;
using Telterex.Nexus.Launcher;
using Telterex.Nexus.Tests;
using Xunit;

namespace Civ5NexusModes.Tests
{
	/// <summary>
	/// The Asset View (.fxsxml), the model-file viewer (.gr2) and 007's two scripts over the test asset folder
	/// (see AssetSession), the editors opened through the asset manager as the Asset Browser and the command line do.
	/// </summary>
	[Collection("Launcher")]
	public sealed class AssetViewTests : IDisposable
	{
		/// <summary>
		/// Non-public instance members reached by reflection here: AddAsset, RebuildScriptList and
		/// the protected OnDoubleClick.
		/// </summary>
		const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
		/// <summary>
		/// xUnit builds a new instance for every test, so each test gets its own session, and
		/// Dispose tears it down.
		/// </summary>
		readonly AssetSession m_Session = new AssetSession();

		public void Dispose()
		{
			m_Session.Dispose();
		}

		/// <summary>
		/// Reads a private field by name as T through ViewerSession.Field; it is internal so the
		/// validator tests can use it too.
		/// </summary>
		internal static T Field<T>(object o, string name)
		{
			return ViewerSession.Field<T>(o, name);
		}

		/// <summary>The tree of an Asset View, model-file viewer or results form: "group: child, child".</summary>
		internal static IEnumerable<string> Tree(Form view, string field = "treeView")
		{
			// Reads only two levels, the top-level groups and their direct children, so deeper
			// nodes such as skeleton bones are left out. A group "Mesh" with one child
			// "knight.gr2" gives "Mesh: knight.gr2", and a child with empty text gives "Texture:
			// ".
			return Field<TreeView>(view, field).Nodes.Cast<TreeNode>().Select(group => group.Text + ": " + string.Join(", ", group.Nodes.Cast<TreeNode>().Select(child => child.Text)));
		}

		internal static string Selected(Form view)
		{
			TreeNode node = Field<TreeView>(view, "treeView").SelectedNode;
			// Returns null when nothing is selected, which keeps that case apart from a selected
			// entry whose text is empty, such as a Texture entry naming no file.
			return node == null ? null : node.Text;
		}

		static void Select(Form view, string entry)
		{
			TreeView tree = Field<TreeView>(view, "treeView");
			// Searches only the children of groups and matches by prefix, so "knight_attack.gr2"
			// finds "knight_attack.gr2 (Attack, ec 1010)". Single throws when no entry or more
			// than one entry matches, so a prefix such as "knight" would fail.
			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(group => group.Nodes.Cast<TreeNode>()).Single(node => node.Text.StartsWith(entry));
		}

		static void Click(Form view, string button)
		{
			Field<ToolStripItem>(view, button).PerformClick();
		}


		/// <summary>
		/// Runs a script the way the Script Browser lists and runs it, over the plug-ins in bin/, with the
		/// launcher thread's Windows Forms context (which the scripts' progress posts go to) in place of the test's.
		/// </summary>
		static void RunScript(string name)
		{
			// Keeps the test's context so the finally block can restore it even when the script
			// throws.
			System.Threading.SynchronizationContext test = System.Threading.SynchronizationContext.Current;
			System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			try
			{
				RunScriptFromTheBrowser(name);
			}
			finally
			{
				System.Threading.SynchronizationContext.SetSynchronizationContext(test);
			}
		}

		static void RunScriptFromTheBrowser(string name)
		{
			ScriptBrowserForm browser = null;
			// The browser is created inside AnsweringBoxes, and the lambda assigns it to browser
			// so it can be used after that call returns.
			Telterex.Tests.Launcher.LauncherTests.AnsweringBoxes(() => browser = new ScriptBrowserForm());
			using (browser)
			{
				browser.OnClickedModule();
				Field<PluginFactory>(browser, "scriptFactory").ScanDirectory(Path.GetDirectoryName(StandInSession.StandIn), "FireGraphics.dll");
				// The list is rebuilt through the private RebuildScriptList so that it shows what
				// the scan just found.
				typeof(ScriptBrowserForm).GetMethod("RebuildScriptList", Hidden).Invoke(browser, null);
				ListView list = Field<ListView>(browser, "listView");
				// Checks that the scan listed scripts whatever name is being run. Single on the
				// next line then throws if that name is missing or listed twice.
				Assert.Contains(list.Items.Cast<ListViewItem>(), item => item.Text == "Check State to fxsxml references");
				list.Items.Cast<ListViewItem>().Single(item => item.Text == name).Selected = true;
				Field<ToolStripButton>(browser, "btnRunScript").PerformClick();
			}
		}

		[Fact]
		public void AnAssetFileOpensThroughTheAssetManagerReadOnlyWithItsEntriesByType()
		{
			Form view = (Form)m_Session.Open("knight.fxsxml");

			Assert.Equal(new[] { "Mesh: knight.gr2", "Animation: knight_idle.gr2 (Idle, ec 1000), knight_attack.gr2 (Attack, ec 1010)", "Animation Graph: knight.dge",
				"State Machine: knight.fsmxml", "Animation Triggers: knight.ftsxml", "Texture: knight.dds" }, Tree(view));
			// The document holds three animations, but the tree shows only two Animation entries,
			// so the list and the tree are checked separately.
			Assert.Equal(new[] { "Idle", "Attack", "Stand" }, ((AssetDocument)((IAssetProvider)view).AssetContents).Animations.Select(animation => animation.Name));
			Assert.Equal("knight.fxsxml - Asset View", view.Text);
			// A disabled Add button shows that the file opened read-only.
			Assert.False(Field<ToolStripItem>(view, "buttonAdd").Enabled);
			// The manager indexes the view by the asset's full path, and a second Open returns the
			// same form instead of a new one.
			Assert.Same(view, Context.Get<IAssetManager>().Assets.FindByAsset(m_Session.File("knight.fxsxml")));
			Assert.Same(view, m_Session.Open("knight.fxsxml"));
		}

		[Fact]
		public void FindGivesTheAnimationOfAnEventCodeAndNoneForACodeNotListed()
		{
			AssetDocument document = (AssetDocument)m_Session.Open("knight.fxsxml").AssetContents;

			// 1010 and 1000 are the event codes shown in the tree labels. Codes 0 and 1020 are not
			// listed and give null rather than throwing.
			Assert.Equal("Attack", document.Find(1010).Name);
			Assert.Equal("Idle", document.Find(1000).Name);
			Assert.Null(document.Find(0));
			Assert.Null(document.Find(1020));
		}

		[Fact]
		public void TheAssetViewButtonOpensAnEmptyAssetViewToEdit()
		{
			INexusModule module = new AssetViewModule();
			module.OnClickedModule();

			// Single assumes that the new view is the only asset the manager holds at this point.
			IAssetProvider view = Context.Get<IAssetManager>().Assets.Single();
			Assert.Equal("Asset View", module.Button.Text);
			// An empty Asset path means the view has no file yet.
			Assert.Equal("", view.Asset);
			Assert.Empty(Tree((Form)view));
			Assert.True(view.EnableEdit);
		}

		[Fact]
		public void AnAddedAndARemovedEntryAreSavedToTheFile()
		{
			Form view = (Form)m_Session.Open("knight.fxsxml");
			// Raises the double-click of the source-control status item through the protected
			// OnDoubleClick, as a user would, before any edit is made.
			typeof(ToolStripItem).GetMethod("OnDoubleClick", Hidden).Invoke(Field<ToolStripSourceControlFile>(view, "stripSourceStatus"), new object[] { EventArgs.Empty });
			MethodInfo add = typeof(AssetViewForm).GetMethod("AddAsset", Hidden);

			// AddAsset returns true when the file is added, and the new entry becomes the
			// selection.
			Assert.True((bool)add.Invoke(view, new object[] { m_Session.File("extra.ftsxml"), AssetResourceType.AnimationTrigger }));
			Assert.Equal("extra.ftsxml", Selected(view));
			Select(view, "knight.dds");
			Click(view, "buttonRemove");
			Assert.Null(Field<PropertyGrid>(view, "propertyGrid").SelectedObject);
			Assert.Equal("knight.fxsxml - Asset View (Modified)", view.Text);
			Field<ToolStripSaveButton>(view, "buttonSave").PerformButtonClick();

			// The removal asks for confirmation, and the session records the prompt's text.
			Assert.Contains("Remove knight.dds from the asset?", m_Session.Boxes);
			Assert.True(File.Exists(m_Session.File("extra.ftsxml")));
			// An element with no file attribute casts to a null string, which concatenates as
			// empty and gives "BoneUsage ". knight.dds is gone and extra.ftsxml comes last.
			Assert.Equal(new[] { "Mesh knight.gr2", "Animation knight_idle.gr2", "Animation knight_attack.gr2", "AnimGraph knight.dge", "StateMachine knight.fsmxml", "TimedTrigger knight.ftsxml", "BoneUsage ", "TimedTrigger extra.ftsxml" },
				XDocument.Load(m_Session.File("knight.fxsxml")).Root.Elements().Select(e => e.Name + " " + (string)e.Attribute("file")));
			Assert.False(((IAssetProvider)view).Modified);
		}

		[Fact]
		public void ASecondStateMachineAndAFileAlreadyListedAreNotAdded()
		{
			Form view = (Form)m_Session.Open("knight.fxsxml");
			MethodInfo add = typeof(AssetViewForm).GetMethod("AddAsset", Hidden);

			// A refused add returns false, shows a box explaining why and leaves the view
			// unmodified.
			Assert.False((bool)add.Invoke(view, new object[] { m_Session.File("stray.fsmxml"), AssetResourceType.StateMachine }));
			Assert.False((bool)add.Invoke(view, new object[] { m_Session.File("knight.dge"), AssetResourceType.AnimationGraph }));
			Assert.Equal(new[] { "The asset already has a State Machine.", "knight.dge is already listed." }, m_Session.Boxes);
			Assert.False(((IAssetProvider)view).Modified);
		}

		[Fact]
		public void AListedFileOpensInItsEditorLinkedToTheAssetView()
		{
			Form view = (Form)m_Session.Open("knight.fxsxml");
			Select(view, "knight.gr2");
			Click(view, "buttonOpenAsset");
			Select(view, "knight.fsmxml");
			Click(view, "buttonOpenAsset");
			Select(view, "knight.ftsxml");
			Click(view, "buttonOpenAsset");

			IAssetProvider model = Context.Get<IAssetManager>().Assets.FindByAsset(m_Session.File("knight.gr2"));
			Assert.Equal("GrannyFileViewerForm", model.GetType().Name);
			Assert.Same(view, model.ParentAsset);
			// The state machine opens in a GraphItemEditor, so it is checked through that editor's
			// record of opened editors rather than through the manager.
			Assert.Equal(m_Session.File("knight.fsmxml"), GraphItemEditor.Opened.Last().Asset);
			Assert.Same(view, GraphItemEditor.Opened.Last().ParentAsset);
			IAssetProvider triggers = Context.Get<IAssetManager>().Assets.FindByAsset(m_Session.File("knight.ftsxml"));
			Assert.Equal("TriggerViewForm", triggers.GetType().Name);
			Assert.Same(view, triggers.ParentAsset);
		}

		[Fact]
		public void AnAssetNamingAFileThatIsNotThereOpensAndReportsIt()
		{
			Form view = (Form)m_Session.Open("missing.fxsxml");
			Select(view, "nothere.gr2");
			Click(view, "buttonOpenAsset");

			// "Texture: " is an entry whose file name is empty.
			Assert.Equal(new[] { "Mesh: nothere.gr2", "Texture: " }, Tree(view));
			Assert.Contains(ErrorHandling.Log.ToArray(), entry => entry.Message == "Error loading mesh: nothere.gr2");
			Assert.Equal(new[] { "nothere.gr2 was not found under the asset paths." }, m_Session.Boxes);
		}

		[Fact]
		public void ViewShowsTheAssetInTheViewerWhileTheViewerCategoryRuns()
		{
			Form view = (Form)m_Session.Open("knight.fxsxml");
			Click(view, "buttonView");
			// A click while no viewer runs only shows this box.
			Assert.Equal(new[] { "The viewer is not running: start it from the Viewer tab." }, m_Session.Boxes);

			ViewerSession.LoadPlugin();
			using (ViewerSession viewer = new ViewerSession())
			{
				Click(view, "buttonView");
				IAssetViewerManager viewers = Context.Get<IAssetViewerManager>();
				// The viewer gets the asset some time after the click returns, so Until polls for
				// it.
				ViewerSession.Until(() => viewers.AssetViewers.Count > 0 && viewers.AssetViewers[0].Asset != null);

				Assert.Equal(m_Session.File("knight.fxsxml"), viewers.AssetViewers[0].Asset.Name);
				// The viewer holds the document's own asset object, not a second one loaded from
				// disk.
				Assert.Same(((AssetDocument)((IAssetProvider)view).AssetContents).Asset, viewers.AssetViewers[0].Asset);
				Assert.Same(view, viewers.AssetViewers[0].GetType().GetProperty("ParentAsset").GetValue(viewers.AssetViewers[0]));
			}
		}

		[Fact]
		public void TheModelFileViewerShowsMeshesModelsBonesAnimationsAndMaterials()
		{
			Form viewer = (Form)m_Session.Open("knight.gr2");

			Assert.Equal(new[] { "Meshes: Body", "Models: Knight", "Skeleton Bones: KnightSkeleton", "Animations: Stand", "Materials: Armor" }, Tree(viewer));
			// Nodes[2] is the "Skeleton Bones" group, and its first child is the skeleton. The
			// bones sit one level deeper than Tree reads.
			TreeNode skeleton = Field<TreeView>(viewer, "treeView").Nodes[2].Nodes[0];
			Assert.Equal(new[] { "Bip01", "Bip01_Sword" }, skeleton.Nodes.Cast<TreeNode>().Select(node => node.Text));
			Assert.Equal("knight.gr2 - Model File Viewer", viewer.Text);
			Assert.Equal("Body", ((IGrannyFile)((IAssetProvider)viewer).AssetContents).Meshes.Single().Name);
		}

		[Fact]
		public void ValidateEverythingReportsExactlyTheBrokenItemsAndInspectGoesToEach()
		{
			RunScript("Validate Everything");
			Assert.Empty(m_Session.Boxes);

			ValidateForm report = Application.OpenForms.OfType<ValidateForm>().Single(form => form.ReportMode && form.Visible);
			// Names are sorted ordinally so the check does not depend on the order of the
			// validators.
			Assert.Equal(new[] { "Action Cleared After Test", "Anim Graph", "Exist Asset", "In Use Animation", "State Animations", "State Conditions", "Triggers", "Unknown Method" },
				report.ValidatorProvider.Validators.Select(validator => validator.GetDisplayName()).OrderBy(name => name, StringComparer.Ordinal));
			// Info results are successes and are dropped, which leaves the nine listed below.
			List<ValidationResult> results = report.ValidatorProvider.Results.Where(r => r.Level != ValidationResultLevel.Info).ToList();
			Assert.Equal(new[] {
				"Error Anim Graph: badgraph.fxsxml: badgraph.dge: node 'Attack' plays event code 1050, which no animation of the asset has",
				"Error Exist Asset: missing.fxsxml: Mesh file nothere.gr2 is missing",
				"Error State Animations: stray.fxsxml: stray.fsmxml: state 'Idle' plays knight.dge, which the asset does not list",
				"Error State Conditions: badcondition.fxsxml: badcondition.fsmxml: transition Idle -> Rest: 'Complete: EC(1020)' waits for event code 1020, which no animation of the asset has",
				"Error Unknown Method: badmethod.fxsxml: badmethod.fsmxml: transition Idle -> Rest: 'Check State Time' compares with unknown method 9",
				"Warning Action Cleared After Test: noclear.fxsxml: noclear.fsmxml: transition Idle -> Rest tests the action but does not set it back to 0",
				"Warning Exist Asset: missing.fxsxml: a Texture entry names no file",
				"Warning In Use Animation: idle.fxsxml: animation 'Attack' (event code 1010) is played by no anim graph",
				"Warning State Animations: stray.fxsxml: stray.fsmxml: state 'Rest' plays no anim graph" },
				results.Select(r => r.Level + " " + r.Validator.GetDisplayName() + ": " + r.Message).OrderBy(text => text, StringComparer.Ordinal));

			List<string> inspected = new List<string>();
			foreach (ValidationResult result in results)
			{
				result.Validator.Inspect(null, result.Context);
				// Every message starts with its asset file, so "missing.fxsxml: Mesh file ..."
				// gives "missing.fxsxml".
				string asset = result.Message.Substring(0, result.Message.IndexOf(':'));
				// Inspect has opened or reused that asset's view, and the manager finds it by
				// path.
				Form view = (Form)Context.Get<IAssetManager>().Assets.FindByAsset(m_Session.File(asset));
				inspected.Add(view.GetType().Name + " " + asset + " at " + Selected(view));
			}
			// Nine results give nine lines. missing.fxsxml appears twice, once with an empty
			// selection for its Texture entry, and stray.fxsxml appears twice.
			Assert.Equal(new[] {
				"AssetViewForm badcondition.fxsxml at badcondition.fsmxml", "AssetViewForm badgraph.fxsxml at badgraph.dge", "AssetViewForm badmethod.fxsxml at badmethod.fsmxml",
				"AssetViewForm idle.fxsxml at knight_attack.gr2 (Attack, ec 1010)", "AssetViewForm missing.fxsxml at ", "AssetViewForm missing.fxsxml at nothere.gr2",
				"AssetViewForm noclear.fxsxml at noclear.fsmxml", "AssetViewForm stray.fxsxml at stray.fsmxml", "AssetViewForm stray.fxsxml at stray.fsmxml" },
				inspected.OrderBy(text => text, StringComparer.Ordinal));
			// Six of the nine results select an item in a graph editor: Anim Graph, both State
			// Animations results, State Conditions, Unknown Method and Action Cleared After Test.
			// The last six editors opened are therefore theirs, which holds only if each of those
			// results opens exactly one editor.
			Assert.Equal(new[] { "Attack", "Idle", "Idle", "Idle", "Idle", "Rest" },
				GraphItemEditor.Opened.Skip(GraphItemEditor.Opened.Count - 6).Select(editor => Owner(editor.Selected.Single())).OrderBy(text => text, StringComparer.Ordinal));
		}

		[Fact]
		public void CheckStateListsTheMissingAndExtraGraphEntriesAndFixWritesThem()
		{
			List<string> listed = new List<string>();
			// The timer ticks on this thread while the script's results form is shown. It reads
			// the tree once, because listed is filled on the first pass, and then presses Fix.
			using (Timer fixer = new Timer { Interval = 50 })
			{
				fixer.Tick += (sender, e) =>
				{
					Form results = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "ResultsForm" && form.Visible);
					if (results == null || listed.Count > 0)
						return;
					// This results form's tree control is named treeView1, not treeView.
					listed.AddRange(Tree(results, "treeView1"));
					Field<Button>(results, "btnFix").PerformClick();
				};
				fixer.Start();
				RunScript("Check State to fxsxml references");
			}

			Assert.Equal(new[] { "stray.fxsxml: Asset: 'knight.dge' Action: Add, Asset: 'stray_unused.dge' Action: Remove" }, listed);
			// After the fix, knight.dge is appended and stray_unused.dge is gone.
			Assert.Equal(new[] { "Animation knight_idle.gr2", "StateMachine stray.fsmxml", "AnimGraph knight.dge" },
				XDocument.Load(m_Session.File("stray.fxsxml")).Root.Elements().Select(e => e.Name + " " + (string)e.Attribute("file")));
		}

		/// <summary>The state a state-machine item belongs to, or the name of an anim graph node.</summary>
		static string Owner(object item)
		{
			IGraphNub condition = item as IGraphNub;
			// A condition belongs to a transition, and a transition belongs to a state. An item
			// that is neither is cast to IGraphNode, which throws if it is not a node.
			IGraphSocket transition = condition != null ? condition.Owner : item as IGraphSocket;
			return transition != null ? transition.Owner.Text : ((IGraphNode)item).Text;
		}
	}
}
