/*
 * Drives map files through the editor's own screens and handlers. It covers a blank new map, a
 * map-script map, opening, editing, saving, closing, a file that fails to load, a converted older
 * save, and the undo and redo drop-down lists. Each test does its UI work inside m_Session.Ui and
 * reaches private handlers and controls by name through WorldBuilderSession.Call and Get. Dialog
 * answers come from the session: SaveAsName gives the file a save asks for, NextAnswer gives the
 * reply to a yes/no prompt, and Boxes keeps the text of each message shown. Test files are written
 * to the session's Folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WorldBuilderEngine;
using WorldBuilderEngine.Commands;
using Xunit;

namespace WorldBuilder.Tests
{
	/// <summary>New, generate, open, convert, save and undo, each through the program's own screens.</summary>
	[Collection("WorldBuilder")]
	public class MapFileTests
	{
		/// <summary>
		/// Shared by every class in the WorldBuilder collection, so the program and its open tabs
		/// carry over from test to test, and xUnit runs that collection's tests one at a time.
		/// </summary>
		readonly WorldBuilderSession m_Session;

		public MapFileTests(WorldBuilderSession session)
		{
			m_Session = session;
		}

		[Fact]
		public void NewMapFromTheMainMenuIsABlankMapAcceptedAsAnUnsavedTab()
		{
			m_Session.Ui(() =>
			{
				// Choosing New Map from the main menu must switch to the generate screen, whose
				// map starts 32 plots wide.
				WorldBuilderSession.Call(UI.MainForm, "OnOptionSelected", MainMenuScreen.Option.NewMap);
				Assert.Same(UI.GenerateMapScreen, UI.MainForm.Screen);
				Assert.Equal(32u, UI.GenerateMapScreen.Map.MapWidth);

				// Width 40 is set before Generate so that the accepted map shows the change;
				// Accept then moves the map into a new tab on the build screen.
				UI.GenerateMapScreen.MapWidth = 40;
				WorldBuilderSession.Call(UI.GenerateMapScreen, "m_btnGenerate_Click", null, EventArgs.Empty);
				WorldBuilderSession.Call(UI.GenerateMapScreen, "m_btnAccept_Click", null, EventArgs.Empty);

				Assert.Same(UI.BuildScreen, UI.MainForm.Screen);
				// A map that has never been saved gets the "New Map" title, with no trailing *
				// since nothing has been changed yet.
				Assert.Equal("New Map", UI.MapEditor.ActiveDocument.Text);
				Assert.Equal(40u, UI.MapEditor.ActiveMap.MapWidth);
				Assert.Equal("SPEED_NORMAL", UI.MapEditor.ActiveMap.DefaultGameSpeed);
			});
		}

		[Fact]
		public void GenerateWithAMapScriptLoadsTheMapTheGameMade()
		{
			// The map-script generator is set some time after start-up, so the test waits for it
			// before opening the generate screen.
			m_Session.WaitFor(() => Program.NexusMapGenerator != null);
			Map map = m_Session.Ui(() =>
			{
				WorldBuilderSession.Call(UI.BuildScreen, "m_btnNew_Click", null, EventArgs.Empty);
				ComboBox scripts = (ComboBox)WorldBuilderSession.Get(UI.GenerateMapScreen, "m_cmbMapScripts");
				// Selects the Pangaea script by name rather than by position in the list.
				scripts.SelectedIndex = scripts.Items.Cast<NexusModDescriptionMode.MapScript>().ToList().FindIndex(s => s.Name == "Pangaea");
				FlowLayoutPanel options = (FlowLayoutPanel)WorldBuilderSession.Get(UI.GenerateMapScreen, "m_MapScriptOptionsPanel");
				// The Climate row of the script's options panel; setting its combo to index 1
				// picks the climate that the later assert expects.
				MapScriptOption climate = options.Controls.Cast<MapScriptOption>().Single(o => o.Option.ID == "Climate");
				((ComboBox)WorldBuilderSession.Get(climate, "m_cmbOption")).SelectedIndex = 1;
				// The game fills the map outside this call, so the screen's map is handed back now
				// and watched below.
				WorldBuilderSession.Call(UI.GenerateMapScreen, "m_btnTestMapScript_Click", null, EventArgs.Empty);
				return UI.GenerateMapScreen.Map;
			});
			// A nonzero terrain type at plot (16, 10) is taken as the sign that the game has
			// filled the map.
			m_Session.WaitFor(() => map.GetTerrainType(new MapLocation(16, 10)) != 0);

			m_Session.Ui(() =>
			{
				// The arid climate chosen above reached the game.
				Assert.Equal("DESERT", Program.Mod.TerrainTypes[map.GetTerrainType(new MapLocation(16, 10))].Type);
				// A generated map has no file behind it yet.
				Assert.Equal("", map.FileName);
			});
		}

		[Fact]
		public void OpenThenEditMarksTheTabAndSaveWritesTheFileAndClearsTheMark()
		{
			// Works on a copy so that the session's command-line map is left as it was.
			string file = Path.Combine(m_Session.Folder, "Edited.Civ5Map");
			File.Copy(m_Session.CommandLineMap, file);
			m_Session.Ui(() =>
			{
				Assert.True(UI.MapEditor.Open(file));
				MapDocument doc = UI.MapEditor.ActiveDocument;
				Map map = UI.MapEditor.ActiveMap;
				Assert.Equal("Edited", doc.Text);

				// A command run through the map's CommandManager marks the tab changed with *.
				// Saving clears the mark, and undoing past the saved state sets it again.
				map.CommandManager.Do(new ChangeTerrainType(new MapLocation(3, 4), 2));
				Assert.Equal("Edited*", doc.Text);
				Assert.True(doc.Save());
				Assert.Equal("Edited", doc.Text);
				map.CommandManager.Undo();
				Assert.Equal("Edited*", doc.Text);

				// Reloading from disk shows that the save wrote terrain 2 at (3, 4), and that the
				// later undo changed only the map in memory.
				Map saved = new Map(Program.Mod);
				Assert.True(saved.Load(file));
				Assert.Equal(2u, saved.GetTerrainType(new MapLocation(3, 4)));
			});
		}

		[Fact]
		public void SavingANewMapAsksForAFileAndNamesTheTabAfterIt()
		{
			string file = Path.Combine(m_Session.Folder, "Named.Civ5Map");
			m_Session.Ui(() =>
			{
				// The map from NewMap is added with no file, so Save has to ask for one; the
				// session answers with SaveAsName.
				UI.MapEditor.AddMap(NewMap());
				UI.MapEditor.ActiveMap.CommandManager.Do(new SetWorldWrap(true));
				Assert.Equal("New Map*", UI.MapEditor.ActiveDocument.Text);
				m_Session.SaveAsName = file;
				Assert.True(UI.MapEditor.Save());
				Assert.Equal("Named", UI.MapEditor.ActiveDocument.Text);
				// The tab title is the file name without its extension.
				Assert.Equal(file, UI.MapEditor.ActiveMapFileName);
			});
			Assert.True(File.Exists(file));
		}

		[Fact]
		public void ClosingAChangedMapKeepsItsTabWhenYesIsAnsweredButNoFileChosen()
		{
			m_Session.Ui(() =>
			{
				UI.MapEditor.AddMap(NewMap());
				UI.MapEditor.ActiveMap.CommandManager.Do(new SetWorldWrap(true));
				MapDocument doc = UI.MapEditor.ActiveDocument;
				// The answer is Yes to the save prompt, then an empty file name for the save-as
				// request. The save therefore does not happen, and the close is called off.
				m_Session.NextAnswer = DialogResult.Yes;
				m_Session.SaveAsName = "";
				doc.Close();
				Assert.Same(doc, UI.MapEditor.ActiveDocument);
				Assert.Equal("New Map*", doc.Text);
				doc.Close();
			});
			// The prompt text is read from the session's record of message boxes once the UI work
			// has finished.
			Assert.Contains("You have not yet saved this map.\nWould you like to save before closing?", m_Session.Boxes);
		}

		[Fact]
		public void OpeningAFileThatIsNoMapReportsItAndOpensNothing()
		{
			string file = Path.Combine(m_Session.Folder, "Broken.Civ5Map");
			// Plain text under the map extension, so opening it must fail.
			File.WriteAllText(file, "not a map");
			m_Session.Ui(() =>
			{
				MapDocument before = UI.MapEditor.ActiveDocument;
				Assert.False(UI.MapEditor.Open(file));
				// A failed open leaves the previously active tab in place.
				Assert.Same(before, UI.MapEditor.ActiveDocument);
			});
			Assert.Contains("Broken.Civ5Map failed to load", m_Session.Boxes);
		}

		[Fact]
		public void AnOlderGamesSaveIsConvertedIntoANewTab()
		{
			string file = Path.Combine(m_Session.Folder, "Old.CivBeyondSwordWBSave");
			// A minimal older-format save: a grid 4 wide and 3 high between the BeginMap and
			// EndMap markers.
			File.WriteAllLines(file, new[] { "BeginMap", "\tgrid width=4", "\tgrid height=3", "EndMap" });
			m_Session.Ui(() =>
			{
				Assert.True(UI.MapEditor.Open(file));
				// The converted map opens as a new map, not as a file of this name, so its tab
				// reads "New Map".
				Assert.Equal("New Map", UI.MapEditor.ActiveDocument.Text);
				Assert.Equal(new[] { 4u, 3u }, new[] { UI.MapEditor.ActiveMap.MapWidth, UI.MapEditor.ActiveMap.MapHeight });
			});
		}

		[Fact]
		public void UndoAndRedoListsUndoAndRedoUpToTheChosenEntry()
		{
			m_Session.Ui(() =>
			{
				UI.MapEditor.AddMap(NewMap());
				Map map = UI.MapEditor.ActiveMap;
				BuildScreen build = UI.BuildScreen;
				// Three commands, so the undo list holds three entries, newest first.
				map.CommandManager.Do(new ChangeMapName("A"));
				map.CommandManager.Do(new ChangeMapDescription("B"));
				map.CommandManager.Do(new SetWorldWrap(true));

				ToolStripSplitButton undo = (ToolStripSplitButton)WorldBuilderSession.Get(build, "m_btnUndo");
				ToolStripSplitButton redo = (ToolStripSplitButton)WorldBuilderSession.Get(build, "m_btnRedo");
				Assert.True(undo.Enabled);
				Assert.False(redo.Enabled);
				WorldBuilderSession.Call(build, "m_btnUndo_DropDownOpening", null, EventArgs.Empty);
				Assert.Equal(new[] { "Set World Wrap", "Change Map Description", "Change Map Name" }, undo.DropDown.Items.Cast<ToolStripItem>().Select(i => i.Text));

				// Picking the second entry undoes it and every newer one. World wrap and the
				// description are undone, and the name "A" stays.
				WorldBuilderSession.Call(build, "UndoListItemSelected", undo.DropDown.Items[1], EventArgs.Empty);
				Assert.Equal("A", map.MapName);
				Assert.Equal("", map.Description);
				Assert.True(redo.Enabled);

				WorldBuilderSession.Call(build, "m_btnRedo_DropDownOpening", null, EventArgs.Empty);
				// The redo list starts with the next command to redo, so entry 0 redoes only the
				// description and world wrap stays off.
				Assert.Equal(new[] { "Change Map Description", "Set World Wrap" }, redo.DropDown.Items.Cast<ToolStripItem>().Select(i => i.Text));
				WorldBuilderSession.Call(build, "RedoListItemSelected", redo.DropDown.Items[0], EventArgs.Empty);
				Assert.Equal("B", map.Description);
				Assert.False(map.WorldWrap);
			});
		}

		/// <summary>
		/// A 20 by 20 blank map for a tab of its own; it has no file name.
		/// </summary>
		static Map NewMap()
		{
			Map map = new Map(Program.Mod);
			map.GenerateBlankMap(20, 20);
			return map;
		}
	}
}
