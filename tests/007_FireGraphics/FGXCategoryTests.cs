/*
 * Tests for the FireGraphics plugin's category, each run against a ViewerSession that is made
 * after ViewerSession.LoadPlugin and disposed after the test. FGXCategoryTests works with a viewer
 * that is up and linked. Its helpers build a fresh module from the category's factory, open the 3D
 * view by clicking its module, and load assets, waiting at each step through ViewerSession.Until.
 * FireGraphicsBeforeTheViewerTests builds its session with false and checks Graphics before any
 * viewer exists.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FireGraphics.RenderView;
using Telterex.Framework;
using Telterex.Framework.FirePlace;
using Telterex.Nexus.Launcher;
using Telterex.Nexus.Tests;
using Xunit;

namespace FireGraphics.Tests
{
	[Collection("Launcher")]
	public sealed class FGXCategoryTests : System.IDisposable
	{
		readonly ViewerSession m_Session;
		/// <summary>
		/// Set only by the restart test, which keeps a box answerer running; it stays null in the
		/// other tests, so Dispose uses ?. on it.
		/// </summary>
		Timer m_Answerer;

		public FGXCategoryTests()
		{
			ViewerSession.LoadPlugin();
			m_Session = new ViewerSession();
		}

		public void Dispose()
		{
			m_Session.Dispose();
			m_Answerer?.Dispose();
		}

		INexusModule Module<T>()
		{
			// Single throws unless exactly one maker in the category has type T. Each call makes a
			// new module, so two calls return two instances.
			return (INexusModule)m_Session.Category.ModuleFactory.Single(maker => maker.Type == typeof(T)).Make();
		}

		IAssetViewerProvider OpenView()
		{
			INexusModule module = Module<RenderFormModule>();
			// The module is clicked only after its button is enabled, because clicking earlier
			// does nothing useful.
			ViewerSession.Until(() => module.Button.Enabled);
			module.OnClickedModule();
			// The view is taken from the first viewer in the manager's list once that list is
			// non-empty.
			ViewerSession.Until(() => Context.Get<IAssetViewerManager>().AssetViewers.Count > 0);
			return Context.Get<IAssetViewerManager>().AssetViewers[0];
		}

		IFireAsset Load(string file)
		{
			IFireAsset asset = m_Session.Graphics.LoadAsset(file);
			// Waiting until the status leaves Pending means the caller sees Complete or Failed, as
			// the next test expects.
			ViewerSession.Until(() => asset.Status != AssetStatus.Pending);
			return asset;
		}

		[Fact]
		public void AttachStartsAndLinksTheViewerWhichSendsItsShaderState()
		{
			Assert.True(m_Session.Graphics.ShaderDefinitionsLoaded);
			// Each render-state option maps to its place in its list.
			Assert.Equal(Enumerable.Range(0, m_Session.Graphics.ZModes.Count), m_Session.Graphics.ZModes.Select(mode => m_Session.Graphics.ZModesDict[mode]));
			Assert.True(Module<RestartViewer>().Button.Enabled);
		}

		[Fact]
		public void LoadAssetIsCompleteForAFileInTheAssetFolderAndFailedOtherwise()
		{
			// An empty file is enough for a load from the asset folder to end Complete.
			File.WriteAllText(Path.Combine(m_Session.AssetPath, "unit.gr2"), "");

			Assert.Equal(AssetStatus.Complete, Load("unit.gr2").Status);
			Assert.Equal(AssetStatus.Failed, Load("missing.gr2").Status);
		}

		[Fact]
		public void TheThreeDViewGetsTheViewersStateAndTheBoundsOfItsAsset()
		{
			// The two rows are the asset's corner points, so the expected camera target (1, 2, 3)
			// is their midpoint: (0+2)/2, (0+4)/2, (0+6)/2.
			File.WriteAllText(Path.Combine(m_Session.AssetPath, "box.gr2"), "0 0 0\n2 4 6\n");
			IFireAsset asset = Load("box.gr2");
			IAssetViewerProvider view = OpenView();

			ViewerSession.Until(() => ViewerSession.Field<ToolStripStatusLabel>(view, "statusLabel").Text == "Ready");
			Context.Get<IAssetViewerManager>().LaunchViewer(asset, null);

			// A red tripod X colour shows that the viewer's state has reached the view.
			ViewerSession.Until(() => ViewerSession.Field<Color[]>(view, "akColorTypes")[(int)EColorType.COLORTYPE_TRIPOD_X].ToArgb() == Color.Red.ToArgb());
			Telterex.Framework.Camera.CameraState camera = ViewerSession.Field<Telterex.Framework.Camera.CameraState>(view, "CameraState");
			ViewerSession.Until(() => camera.Target.Equals(new Vec3(1, 2, 3)));
			Assert.True(ViewerSession.Field<ToolStripMenuItem>(view, "BoneShowPoints").Checked);

			// A shader build's progress past the bar's maximum so far.
			typeof(RenderForm).GetMethod("ShaderCallback", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(view, new object[] { "Compiling,Shaders/Skinned.fsl,150,200" });
			// The third field of the progress string, 150 of 200, becomes the bar's value.
			Assert.Equal(150, ViewerSession.Field<ToolStripProgressBar>(view, "statusProgress").Value);
		}

		[Fact]
		public void BoneAndColourChoicesOfTheThreeDViewReachTheViewer()
		{
			File.WriteAllText(Path.Combine(m_Session.AssetPath, "unit.gr2"), "");
			IFireAsset asset = Load("unit.gr2");
			IAssetViewerProvider view = OpenView();
			ToolStripMenuItem axes = ViewerSession.Field<ToolStripMenuItem>(view, "BoneShowAxis");

			view.SetAsset(asset, null);
			ViewerSession.Until(() => ViewerSession.Field<ToolStripMenuItem>(view, "BoneShowPoints").Checked);
			axes.Checked = true;
			typeof(RenderForm).GetMethod("kBDOF_ColorTypeChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(view, new object[] { null, new ColorTypeChangedEventArgs(EColorType.COLORTYPE_POINTS, Color.Purple) });
			// The asset is cleared and the axes and points colour are reset by hand. Setting the
			// asset again must bring back the earlier choices from the view's own state.
			view.SetAsset(null, null);
			axes.Checked = false;
			ViewerSession.Field<Color[]>(view, "akColorTypes")[(int)EColorType.COLORTYPE_POINTS] = Color.Empty;
			view.SetAsset(asset, null);

			ViewerSession.Until(() => axes.Checked && ViewerSession.Field<Color[]>(view, "akColorTypes")[(int)EColorType.COLORTYPE_POINTS].ToArgb() == Color.Purple.ToArgb());
		}

		[Fact]
		public void ChangingTheExecutableInTheSettingsRestartsTheViewer()
		{
			int first = m_Session.Viewer.Id;
			using (NexusSettingsForm form = new NexusSettingsForm())
			{
				form.SelectedObject(m_Session.Category);
				GridItem root = ViewerSession.Field<PropertyGrid>(form, "propertyGridEx").SelectedGridItem;
				while (root.Parent != null)
					root = root.Parent;
				// Two levels are flattened, categories under the root and then their items, and
				// exactly one item may be labelled Executable.
				GridItem executable = root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>()).Single(item => item.Label == "Executable");

				// The path of Mono's grid for an edit by the user (its event's OldValue holds the new value).
				executable.GetType().GetMethod("SetValue").Invoke(executable, new object[] { Path.Combine(Path.GetDirectoryName(StandInSession.StandIn), "..", "bin", "GameStandIn.exe"), null });

				// A restart counts as done once the game is connected again through a process with
				// a new Id.
				ViewerSession.Until(() => m_Session.Nexus.GameConnected && m_Session.Viewer.Id != first);
				form.Close();
				Context.Remove(form);
			}
		}

		[Fact]
		public void RestartsRightAfterTheStartBringNoPromptAndAViewerThatEndsBringsItAndYesStartsItAgain()
		{
			System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
			m_Answerer = ViewerSession.AnswerMessageBoxes(DialogResult.Yes, texts);
			// Five restarts in a row, each waited for. None of them may show a box, as the
			// assertion after the loop checks.
			for (int i = 0; i < 5; i++)
			{
				int before = m_Session.Viewer.Id;
				Module<RestartViewer>().OnClickedModule();
				ViewerSession.Until(() => m_Session.Nexus.GameConnected && m_Session.Viewer.Id != before);
			}
			ViewerSession.Until(() => m_Session.Graphics.Initalized);
			Assert.Empty(texts);
			int restarted = m_Session.Viewer.Id;

			// Killing the process ends the viewer outside the tool, which should lead to a prompt.
			m_Session.Viewer.Kill();

			ViewerSession.Until(() => texts.Count > 0);
			// The lost link and the exit race; either prompt offers the restart.
			Assert.Contains("restart", texts[0]);
			ViewerSession.Until(() => m_Session.Nexus.GameConnected && m_Session.Viewer.Id != restarted);
		}

		[Fact]
		public void ClosingTheLauncherShutsTheViewerDown()
		{
			System.Diagnostics.Process viewer = m_Session.Viewer;

			m_Session.Launcher.Close();

			// WaitForExit returns false if the process is still running after the timeout.
			Assert.True(viewer.WaitForExit(StandInSession.Timeout));
		}
	}

	[Collection("Launcher")]
	public sealed class FireGraphicsBeforeTheViewerTests : System.IDisposable
	{
		readonly ViewerSession m_Session;

		public FireGraphicsBeforeTheViewerTests()
		{
			ViewerSession.LoadPlugin();
			m_Session = new ViewerSession(false);
		}

		public void Dispose()
		{
			m_Session.Dispose();
		}

		[Fact]
		public void RenderStateListsAreEmptyAndLoadAssetIsNullUntilTheViewerIsUp()
		{
			// Before the viewer is up, the list is null, the Z mode is -1 and LoadAsset returns
			// null.
			Assert.Null(m_Session.Graphics.AlphaModes);
			Assert.Equal(-1, m_Session.Graphics.CurrentZMode);
			Assert.Null(m_Session.Graphics.LoadAsset("unit.gr2"));
		}
	}
}
