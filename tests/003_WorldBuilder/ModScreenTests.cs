/*
 * Drives the Change Mods screen. Leaving the build screen closes the open tabs, the mod list
 * becomes usable once the game's mods are listed, and OK reloads the game data tables through the
 * loading screen. The test swaps which of two mods is on, then checks the reloaded tables and the
 * map tools' lists. Afterwards it puts back the starting choice through the same screen.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WorldBuilder.Tests
{
	[Collection("WorldBuilder")]
	public class ModScreenTests
	{
		readonly WorldBuilderSession m_Session;

		public ModScreenTests(WorldBuilderSession session)
		{
			m_Session = session;
		}

		[Fact]
		public void ChangeModsListsTheGamesModsAndOkReloadsTheTables()
		{
			// The list control is handed out of Ui so that later steps can wait on it and reuse
			// it.
			ListView list = m_Session.Ui(() =>
			{
				WorldBuilderSession.Call(UI.BuildScreen, "m_btnChangeMods_Click", null, EventArgs.Empty);
				Assert.Null(UI.MapEditor.ActiveDocument);
				Assert.Same(UI.ModScreen, UI.MainForm.Screen);
				return (ListView)WorldBuilderSession.Get(UI.ModScreen, "m_lstMods");
			});
			// Waits until the list is enabled before reading its items.
			m_Session.WaitFor(() => list.Enabled);

			m_Session.Ui(() =>
			{
				ListViewItem[] mods = list.Items.Cast<ListViewItem>().ToArray();
				Assert.Equal(new[] { "Seafarers", "Tundra Lands" }, mods.Select(i => i.Text));
				// At the start only Tundra Lands is on.
				Assert.Equal(new[] { false, true }, mods.Select(i => i.Checked));
				mods[0].Checked = true;
				mods[1].Checked = false;
				WorldBuilderSession.Call(UI.ModScreen, "m_btnOk_Click", null, EventArgs.Empty);
				// OK goes straight to the loading screen, and the wait below lasts until the
				// reload leaves it.
				Assert.Same(UI.LoadingModInfoScreen, UI.MainForm.Screen);
			});
			m_Session.WaitFor(() => UI.MainForm.Screen != UI.LoadingModInfoScreen);

			m_Session.Ui(() =>
			{
				Assert.DoesNotContain("Tundra", Program.Mod.TerrainTypes.Select(t => t.Name));
				Assert.Contains("Trireme", Program.Mod.UnitTypes.Select(t => t.Name));
				// Set-up ran again for the new tables: each tool lists each entry once.
				MapTools tools = (MapTools)WorldBuilderSession.Get(UI.MapEditor, "m_Tools");
				ComboBox terrains = (ComboBox)WorldBuilderSession.Get(WorldBuilderSession.Get(tools, "m_TerrainPaintTool"), "m_cmbTerrain");
				// The terrain list holds three entries beyond the terrain table, so a second
				// set-up that added the table's entries again would show up here.
				Assert.Equal(Program.Mod.TerrainTypes.Length + 3, terrains.Items.Count);
				ComboBox features = (ComboBox)WorldBuilderSession.Get(WorldBuilderSession.Get(tools, "m_Plopper"), "m_cmbFeatures");
				Assert.Equal(Program.Mod.FeatureTypes.Length, features.Items.Count);
			});
			// Puts back Tundra Lands on and Seafarers off, as the game started, for the tests that
			// follow in the shared session.
			SetMods(list, true, false);
		}

		/// <summary>Through the mod screen again: back to the mods the game started with.</summary>
		void SetMods(ListView list, bool tundra, bool seafarers)
		{
			m_Session.Ui(() => WorldBuilderSession.Call(UI.BuildScreen, "m_btnChangeMods_Click", null, EventArgs.Empty));
			m_Session.WaitFor(() => list.Enabled);
			m_Session.Ui(() =>
			{
				// Each mod is found by its text, so the order of the list does not matter.
				list.Items.Cast<ListViewItem>().Single(i => i.Text == "Tundra Lands").Checked = tundra;
				list.Items.Cast<ListViewItem>().Single(i => i.Text == "Seafarers").Checked = seafarers;
				WorldBuilderSession.Call(UI.ModScreen, "m_btnOk_Click", null, EventArgs.Empty);
			});
			m_Session.WaitFor(() => UI.MainForm.Screen != UI.LoadingModInfoScreen);
		}
	}
}
