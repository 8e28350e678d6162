/*
 * Exercises the Assets tab as the launcher attaches it, on the session's asset folder. One test
 * selects the "Assets" page, clicks each of its buttons and checks which editor forms appear. The
 * other opens three files, closes the launcher, then shows a new launcher and expects the same
 * editors back with the same bounds. Editors() turns every visible Civ5NexusModes form into an
 * ordinally sorted "type file bounds" string, so both snapshots compare regardless of the order in
 * which forms opened.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telterex.Framework;
using Telterex.Nexus.Launcher;
using Xunit;

namespace Civ5NexusModes.Tests
{
	/// <summary>The "Assets" tab (AssetCategory) as the launcher attaches it: its buttons, its openers by file type, its windows' layout.</summary>
	[Collection("Launcher")]
	public sealed class AssetCategoryTests : IDisposable
	{
		/// <summary>
		/// false keeps GraphItemEditor out of the factory, so .dge and .fsmxml files open in the
		/// real graph editors and the restore test sees an AnimGraphForm.
		/// </summary>
		readonly AssetSession m_Session = new AssetSession(false);

		public void Dispose()
		{
			m_Session.Dispose();
		}

		/// <summary>The open editors of 001, "type file bounds" (file empty for a new one).</summary>
		static string[] Editors()
		{
			// A form that is not an IAssetProvider yields an empty file name, as for a newly
			// opened editor; the bounds part reads like "{X=40,Y=50,Width=600,Height=400}".
			return Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Namespace.StartsWith("Civ5NexusModes"))
				.Select(f => f.GetType().Name + " " + Path.GetFileName((f as IAssetProvider)?.Asset ?? "") + " " + f.Bounds).OrderBy(text => text, StringComparer.Ordinal).ToArray();
		}

		[Fact]
		public void TheLauncherShowsTheAssetsTabWhoseFiveButtonsEachOpenTheirEditor()
		{
			// The tab control is taken as the launcher's first control, and the buttons are taken
			// from the first control of the selected page.
			TabControl tabs = (TabControl)m_Session.Launcher.Controls[0];
			tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(page => page.Text == "Assets");
			Button[] buttons = tabs.SelectedTab.Controls[0].Controls.OfType<Button>().ToArray();
			Assert.Equal(new[] { "Anim Graph", "Asset Importer", "Asset View", "State Graph", "Trigger View" }, buttons.Select(button => button.Text));

			foreach (Button button in buttons)
				button.PerformClick();
			// Editors() is sorted, so the expected type names are in ordinal order rather than
			// button order.
			Assert.Equal(new[] { "AnimGraphForm", "AssetImporterForm", "AssetViewForm", "StateGraphForm", "TriggerViewForm" }, Editors().Select(editor => editor.Split(' ')[0]));
		}

		[Fact]
		public void EditorsOpenWhenTheLauncherClosesComeBackWhereTheyWereOnItsNextStart()
		{
			((Form)m_Session.Open("knight.dge")).Bounds = new Rectangle(40, 50, 600, 400);
			m_Session.Open("knight.fxsxml");
			m_Session.Open("knight.gr2");
			// The Granny file viewer opened by knight.gr2 is left out, since only the other
			// editors are expected to come back.
			string[] open = Editors().Where(editor => !editor.StartsWith("GrannyFileViewerForm")).ToArray();
			// The launcher is closed while the editors are still open, so the layout it keeps
			// includes them; they are disposed afterwards so that the next Editors() sees only
			// what the new launcher restores.
			m_Session.Launcher.Close();
			foreach (Form editor in Application.OpenForms.OfType<IAssetProvider>().OfType<Form>().ToArray())
				editor.Dispose();

			using (NexusLauncher next = new NexusLauncher())
			{
				AssetSession.Show(next);
				// Checks that the snapshot taken before closing really holds the bounds set on the
				// anim graph editor.
				Assert.Equal(new[] { "AnimGraphForm knight.dge {X=40,Y=50,Width=600,Height=400}" }, open.Take(1));
				Assert.Equal(open, Editors());
				foreach (Form editor in Application.OpenForms.OfType<IAssetProvider>().OfType<Form>().ToArray())
					editor.Dispose();
				next.Close();
			}
		}
	}
}
