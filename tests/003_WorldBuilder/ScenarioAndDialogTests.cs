/*
 * Exercises the build screen's scenario, mod-data, description, resize, scale, display, world-view
 * and mini-map controls. Before each test, a fresh 24 by 20 blank map is placed in one shared tab.
 * OpenModal posts handlers that show modal dialogs to the main form with BeginInvoke and waits for
 * the dialog to appear. CloseModal closes the dialog and waits until the posted handler has
 * returned, so any changes the handler makes after its dialog closes are in place before the
 * asserts. Edits are checked on m_Map and rolled back through its CommandManager, which also shows
 * that each edit went in as an undoable command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WorldBuilderEngine;
using Xunit;
using static WorldBuilder.Tests.WorldBuilderSession;

namespace WorldBuilder.Tests
{
	/// <summary>
	/// The build screen's Scenario Editor, Mod Data, Description, Resize, Scale, display options,
	/// World View and Mini Map, each opened as its toolbar button opens it, on a new blank map.
	/// </summary>
	[Collection("WorldBuilder")]
	public class ScenarioAndDialogTests : IDisposable
	{
		readonly WorldBuilderSession S;
		/// <summary>
		/// The blank map the constructor gave this test; resize and scale must leave it at 24 by
		/// 20.
		/// </summary>
		readonly Map m_Map;

		/// <summary>One tab serves the whole class: each test hands it a new blank map.</summary>
		static MapDocument s_Document;

		/// <summary>
		/// xUnit builds a new instance for each test, so this runs before every test.
		/// </summary>
		public ScenarioAndDialogTests(WorldBuilderSession session)
		{
			S = session;
			m_Map = S.Ui(() =>
			{
				// Without this, a test that ended on the resize or scale screen would leave the
				// build screen hidden.
				UI.MainForm.Screen = UI.BuildScreen;
				Map map = new Map(Program.Mod);
				map.GenerateBlankMap(24, 20);
				// A new tab is opened only when the shared one is not there: never made, disposed,
				// or no longer docked.
				if (s_Document == null || s_Document.IsDisposed || s_Document.DockPanel == null)
				{
					UI.MapEditor.AddMap(map);
					s_Document = UI.MapEditor.ActiveDocument;
				}
				else
				{
					// Otherwise the new map replaces the old one in the same view, and the tab is
					// brought to the front so that ActiveMap returns it.
					s_Document.MapView.Map = map;
					if (UI.MapEditor.ActiveDocument != s_Document)
						s_Document.Activate();
				}
				return map;
			});
			// Every test relies on m_Map being the map the editor is working on.
			Assert.Same(m_Map, S.Ui(() => UI.MapEditor.ActiveMap));
		}

		/// <summary>
		/// Runs after each test, whether it passed or failed.
		/// </summary>
		public void Dispose()
		{
			// Dialogs a failed test left open go first (innermost first), then the tabs a test
			// added (unsaved changes: the prompt is answered No).
			foreach (Form form in m_Returned.Keys.Reverse())
			{
				// Only dialogs still showing need closing; CloseModal then waits for each one's
				// handler to finish.
				if (S.Ui(() => form.Visible))
					CloseModal(form);
			}
			S.Ui(() =>
			{
				UI.MainForm.Screen = UI.BuildScreen;
				// At most three tabs are closed, and the loop stops at the shared tab or at the
				// startup map's tab. The bound keeps a tab that will not close from looping
				// forever.
				for (int i = 0; i < 3 && UI.MapEditor.ActiveDocument != null && UI.MapEditor.ActiveDocument != s_Document && UI.MapEditor.ActiveMapFileName != S.StartupMap; ++i)
					UI.MapEditor.ActiveDocument.Close();
				// The shared tab is left with an unchanged map, so later closes ask nothing.
				Map blank = new Map(Program.Mod);
				blank.GenerateBlankMap(24, 20);
				s_Document.MapView.Map = blank;
			});
		}

		/// <summary>
		/// For each dialog opened through OpenModal, a check of whether the handler that showed it
		/// has returned; opening the same dialog again replaces its entry.
		/// </summary>
		readonly Dictionary<Form, Func<bool>> m_Returned = new Dictionary<Form, Func<bool>>();

		/// <summary>Runs a toolbar handler that shows a modal dialog and returns the dialog once it is up.</summary>
		T OpenModal<T>(Action click) where T : Form
		{
			// Set only after click returns, that is, after the modal dialog it showed has closed.
			bool returned = false;
			// BeginInvoke posts the click, so Ui returns at once instead of blocking inside the
			// dialog.
			S.Ui(() => UI.MainForm.BeginInvoke((Action)(() => { click(); returned = true; })));
			T form = null;
			// The dialog is the first visible open form of type T; a dialog instance that is shown
			// again is found again here.
			S.WaitFor(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null);
			m_Returned[form] = () => returned;
			return form;
		}

		/// <summary>Closes the dialog (with its OK button, if named) and waits until the handler that showed it has returned.</summary>
		void CloseModal(Form form, string okButton = null)
		{
			S.Ui(() =>
			{
				if (okButton != null)
					((Button)Get(form, okButton)).PerformClick();
				else
					form.Close();
			});
			// Waiting for the handler as well as for the hidden form means any work the handler
			// does after its dialog closes has finished before the caller asserts.
			S.WaitFor(() => !form.Visible && m_Returned[form]());
		}

		/// <summary>A click on a check box, as the box itself handles it (toggle, then its events).</summary>
		static void Click(object checkBox)
		{
			// Control.OnClick is protected, so it is reached by reflection; setting Checked
			// directly would not raise the Click event.
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(checkBox, new object[] { EventArgs.Empty });
		}

		static void Undo(Map map)
		{
			// Undoes UndoStackSize commands, taking the map back to how the constructor handed it
			// over.
			map.CommandManager.Undo(map.CommandManager.UndoStackSize);
		}

		[Fact]
		public void ScenarioEditorAddsEditsMovesAndRemovesPlayers()
		{
			// ChangeEditor shows the scenario editor modally, hence OpenModal.
			TeamEditorForm form = OpenModal<TeamEditorForm>(() => UI.BuildScreen.ChangeEditor());
			TeamEditor editor = (TeamEditor)Get(form, "m_Editor");
			ListView players = (ListView)Get(editor, "m_lstPlayers");
			S.Ui(() =>
			{
				// Two players are added, and the editor selects the newest, at index 1.
				Call(editor, "m_btnAddPlayer_Click", null, EventArgs.Empty);
				Call(editor, "m_btnAddPlayer_Click", null, EventArgs.Empty);
			});
			// The first player takes its civilization's team colour, ERA_ANCIENT and
			// HANDICAP_NORMAL, and the second gets a different civilization.
			PlayerInfo first = m_Map.GetPlayer(0);
			CivilizationInfo civ = Program.Mod.CivilizationTypes.Single(c => c.Type == first.CivType);
			Assert.Equal(civ.TeamColor, first.TeamColor);
			Assert.Equal("ERA_ANCIENT", first.Era);
			Assert.Equal("HANDICAP_NORMAL", first.Handicap);
			Assert.NotEqual(first.CivType, m_Map.GetPlayer(1).CivType);
			// Displayed player names are numbered from 1 and carry the civilization's name.
			Assert.Equal("Player 1 (" + civ.Name + ")", S.Ui(() => UI.TeamEditor.GetPlayerName(0)));
			Assert.Equal(new[] { 1 }, S.Ui(() => players.SelectedIndices.Cast<int>().ToArray()));

			// These edits apply to the selected player at index 1; Up then moves it to index 0.
			S.Ui(() =>
			{
				((TextBox)Get(editor, "m_txtGold")).Text = "250";
				((ComboBox)Get(editor, "m_cmbStartingEra")).SelectedIndex = 2;
				((TextBox)Get(editor, "m_txtLeaderName")).Text = "Olaf";
				((CheckBox)Get(editor, "m_chkPlayable")).Checked = false;
				Call(editor, "m_btnUp_Click", null, EventArgs.Empty);
			});
			PlayerInfo moved = m_Map.GetPlayer(0);
			Assert.Equal(250u, moved.Gold);
			// Era index 2 stores ERA_MODERN.
			Assert.Equal("ERA_MODERN", moved.Era);
			Assert.Equal("Olaf", moved.LeaderName);
			Assert.False(moved.Playable);
			Assert.Equal(first.CivType, m_Map.GetPlayer(1).CivType);

			// Delete removes the selected, moved player and leaves the first one alone at index 0.
			S.Ui(() => Call(editor, "m_btnDeletePlayer_Click", null, EventArgs.Empty));
			Assert.Equal(1u, m_Map.PlayerCount);
			Assert.Equal(first.CivType, m_Map.GetPlayer(0).CivType);
			CloseModal(form);

			// Undoing everything leaves no players, so the adds, edits, move and delete were all
			// commands.
			S.Ui(() => Undo(m_Map));
			Assert.Equal(0u, m_Map.PlayerCount);
		}

		[Fact]
		public void ScenarioEditorReopenedSelectsTheNextAddedPlayer()
		{
			// Closing and reopening gives back the same form instance.
			TeamEditorForm form = OpenModal<TeamEditorForm>(() => UI.BuildScreen.ChangeEditor());
			CloseModal(form);
			Assert.Same(form, OpenModal<TeamEditorForm>(() => UI.BuildScreen.ChangeEditor()));
			TeamEditor editor = (TeamEditor)Get(form, "m_Editor");
			S.Ui(() => Call(editor, "m_btnAddPlayer_Click", null, EventArgs.Empty));
			// On the empty map, the first added player is selected at index 0 rather than at an
			// index left over from earlier.
			Assert.Equal(new[] { 0 }, S.Ui(() => ((ListView)Get(editor, "m_lstPlayers")).SelectedIndices.Cast<int>().ToArray()));
			CloseModal(form);
		}

		[Fact]
		public void TeamColourListDrawsAnItemsSwatchAndNothingPastItsItems()
		{
			// The editor is reached without showing its form; only its drawing handler is called.
			TeamEditor editor = (TeamEditor)Get(S.Ui(() => UI.TeamEditor), "m_Editor");
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(100, 17))
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
			{
				ComboBox colours = (ComboBox)Get(editor, "m_cmbTeamColors");
				// Draws one item into the 100 by 17 bitmap and reads the pixel at (8, 8), which
				// lies inside the swatch.
				Func<int, int> draw = index =>
				{
					S.Ui(() => Call(editor, "m_cmbTeamColors_DrawItem", colours, new DrawItemEventArgs(graphics, colours.Font, new System.Drawing.Rectangle(0, 0, 100, 17), index, DrawItemState.None)));
					return bitmap.GetPixel(8, 8).ToArgb();
				};
				int count = S.Ui(() => colours.Items.Count);
				// Index count is one past the last item. Drawing it first, on the untouched
				// bitmap, must leave the pixel at zero; drawing the last item first would leave
				// its colour there and hide a stray draw.
				Assert.Equal(0, draw(count));
				object last = S.Ui(() => colours.Items[count - 1]);
				// The last item's PrimaryColor field, read by reflection, must match the pixel
				// drawn for it.
				Assert.Equal(((System.Drawing.Color)last.GetType().GetField("PrimaryColor").GetValue(last)).ToArgb(), draw(count - 1));
			}
		}

		[Fact]
		public void CityStateInfluenceIsOneUndoableValuePerCityState()
		{
			TeamEditorForm form = OpenModal<TeamEditorForm>(() => UI.BuildScreen.ChangeEditor());
			TeamEditor editor = (TeamEditor)Get(form, "m_Editor");
			S.Ui(() =>
			{
				// City states are added from their own tab, then the player tab is selected again
				// before a player is added.
				TabControl tabs = (TabControl)Get(editor, "m_PlayerTabControl");
				tabs.SelectedTab = (TabPage)Get(editor, "m_CityStateTab");
				Call(editor, "m_btnAddCityState_Click", null, EventArgs.Empty);
				Call(editor, "m_btnAddCityState_Click", null, EventArgs.Empty);
				tabs.SelectedTab = (TabPage)Get(editor, "m_PlayerTab");
				Call(editor, "m_btnAddPlayer_Click", null, EventArgs.Empty);
			});
			Assert.Equal(2u, m_Map.CityStateCount);
			// The two city states get different civilizations.
			Assert.NotEqual(m_Map.GetCityState(0).CivType, m_Map.GetCityState(1).CivType);
			Assert.Equal(Program.Mod.CityStateTypes.Single(c => c.Type == m_Map.GetCityState(1).CivType).Name, S.Ui(() => UI.TeamEditor.GetCityStateName(1)));

			CityStateInfluenceEditor influence = OpenModal<CityStateInfluenceEditor>(() => Call(editor, "m_btnCityStateInfluence_Click", null, EventArgs.Empty));
			S.Ui(() =>
			{
				// The dialog shows one number box per city state.
				NumericUpDown[] values = ((Control)Get(influence, "m_Panel")).Controls.OfType<NumericUpDown>().ToArray();
				Assert.Equal(2, values.Length);
				values[1].Value = 35;
			});
			CloseModal(influence);
			CloseModal(form);
			// Only the changed box is stored: (0, 1) holds 35 and (0, 0) stays 0.
			Assert.Equal(35, m_Map.GetCityStateInfluence(0, 1));
			Assert.Equal(0, m_Map.GetCityStateInfluence(0, 0));

			// One undo resets the value, so the dialog's change went in as a single command.
			S.Ui(() => m_Map.CommandManager.Undo());
			Assert.Equal(0, m_Map.GetCityStateInfluence(0, 1));
		}

		[Fact]
		public void TeamNamesTeamsAndTheDiplomacyMatrixSkipTheSelectedTeam()
		{
			TeamEditorForm form = OpenModal<TeamEditorForm>(() => UI.BuildScreen.ChangeEditor());
			TeamEditor editor = (TeamEditor)Get(form, "m_Editor");
			S.Ui(() =>
			{
				// Three players on teams 0 to 2; player 1 is then selected, and its team is
				// edited.
				for (int i = 0; i < 3; ++i)
					Call(editor, "m_btnAddPlayer_Click", null, EventArgs.Empty);
				ListView players = (ListView)Get(editor, "m_lstPlayers");
				players.SelectedIndices.Clear();
				players.SelectedIndices.Add(1);
				((TextBox)Get(editor, "m_txtTeamName")).Text = "Raiders";
				((ComboBox)Get(editor, "m_cmbDiplomacy")).SelectedIndex = (int)DiplomacyType.AT_WAR_WITH;
				ListView diplomacy = (ListView)Get(editor, "m_lstDiplomacy");
				// The diplomacy list leaves out the selected team and numbers teams from 1, so its
				// items are team indices 0 and 2.
				Assert.Equal(new[] { "Team 1", "Team 3" }, diplomacy.Items.Cast<ListViewItem>().Select(item => item.Text));
				// Checking the second item puts team 1 at war with team 2.
				diplomacy.Items[1].Checked = true;
				((ComboBox)Get(editor, "m_cmbTeam")).SelectedIndex = 0;
			});
			CloseModal(form);
			Assert.Equal("Raiders", m_Map.GetTeam(1).Name);
			Assert.True(m_Map.GetDiplomacy(DiplomacyType.AT_WAR_WITH, 1, 2));
			// Setting war does not also set contact.
			Assert.False(m_Map.GetDiplomacy(DiplomacyType.IN_CONTACT_WITH, 1, 2));
			// Choosing entry 0 in the team combo moved player 1 onto team 0.
			Assert.Equal(0u, m_Map.GetPlayer(1).Team);

			// Two undos take back the team move and the war entry.
			S.Ui(() => m_Map.CommandManager.Undo(2));
			Assert.False(m_Map.GetDiplomacy(DiplomacyType.AT_WAR_WITH, 1, 2));
			Assert.Equal(1u, m_Map.GetPlayer(1).Team);
		}

		[Fact]
		public void TechsPerTeamAndPoliciesPerPlayerAreCheckedOffAsCommands()
		{
			TeamEditorForm form = OpenModal<TeamEditorForm>(() => UI.BuildScreen.ChangeEditor());
			TeamEditor editor = (TeamEditor)Get(form, "m_Editor");
			S.Ui(() => Call(editor, "m_btnAddPlayer_Click", null, EventArgs.Empty));
			// Counted after the player is added, so that only the tech and policy changes are
			// measured.
			uint undoBefore = m_Map.CommandManager.UndoStackSize;

			// Techs are edited for the player's team, and policies for the player.
			TechEditor techs = OpenModal<TechEditor>(() => Call(editor, "m_btnEditTechs_Click", null, EventArgs.Empty));
			S.Ui(() => ((ListView)Get(techs, "m_TechList")).Items.Cast<ListViewItem>().Single(item => item.Text == "Engines").Checked = true);
			CloseModal(techs);
			PolicyEditor policies = OpenModal<PolicyEditor>(() => Call(editor, "m_btnEditPolicies_Click", null, EventArgs.Empty));
			S.Ui(() => ((ListView)Get(policies, "m_PolicyList")).Items.Cast<ListViewItem>().Single(item => item.Text == "Liberty").Checked = true);
			CloseModal(policies);
			CloseModal(form);

			// Each dialog adds exactly one command.
			Assert.Equal(undoBefore + 2, m_Map.CommandManager.UndoStackSize);
			// Engines is tech index 2 and Liberty is policy index 1 in the loaded tables; tech 0
			// stays unset.
			Assert.True(m_Map.GetTeam(0).HasTech(2));
			Assert.False(m_Map.GetTeam(0).HasTech(0));
			Assert.True(m_Map.GetPlayer(0).HasPolicy(1));
			S.Ui(() => m_Map.CommandManager.Undo(2));
			Assert.False(m_Map.GetTeam(0).HasTech(2));
			Assert.False(m_Map.GetPlayer(0).HasPolicy(1));
		}

		[Fact]
		public void ScenarioSettingsSignTheStartYearByEraAndSetSpeedTurnsVictoriesAndOptions()
		{
			// Kept so a full undo can be checked against it.
			int startYear = m_Map.StartYear;
			TeamEditorForm form = OpenModal<TeamEditorForm>(() => UI.BuildScreen.ChangeEditor());
			TeamEditor editor = (TeamEditor)Get(form, "m_Editor");
			S.Ui(() =>
			{
				((ComboBox)Get(editor, "m_cmbStartYear")).SelectedIndex = 0;
				((TextBox)Get(editor, "m_txtStartYear")).Text = "3000";
			});
			// With the first choice in the start-year combo, the typed 3000 is stored as -3000.
			Assert.Equal(-3000, m_Map.StartYear);
			S.Ui(() =>
			{
				((ComboBox)Get(editor, "m_cmbStartYear")).SelectedIndex = 1;
				((TextBox)Get(editor, "m_txtMaxTurns")).Text = "330";
				((ComboBox)Get(editor, "m_cmbDefaultSpeed")).SelectedIndex = 0;
				// Runs the editor's Enter handler before the victory and option lists are read.
				Call(editor, "TeamEditor_Enter", null, EventArgs.Empty);
				ListView victories = (ListView)Get(editor, "m_lstVictoryTypes");
				// Domination is set to the opposite of its current state, so the change shows
				// whatever the default is.
				victories.Items.Cast<ListViewItem>().Single(item => item.Text == "Domination").Checked = !m_Map.IsVictoryTypeEnabled("VICTORY_DOMINATION");
				((ListView)Get(editor, "m_lstGameOptions")).Items.Cast<ListViewItem>().Single(item => item.Text == "Raging Barbarians").Checked = true;
			});
			CloseModal(form);
			// The second choice in the combo stores the same year as a positive number.
			Assert.Equal(3000, m_Map.StartYear);
			Assert.Equal(330u, m_Map.MaxTurns);
			// Speed index 0 stores SPEED_QUICK.
			Assert.Equal("SPEED_QUICK", m_Map.DefaultGameSpeed);
			Assert.True(m_Map.IsGameOptionOn("OPTION_RAGING_BARBARIANS"));
			bool domination = m_Map.IsVictoryTypeEnabled("VICTORY_DOMINATION");

			// Two undos take back the victory and option changes; a full undo then restores the
			// start year.
			S.Ui(() => m_Map.CommandManager.Undo(2));
			Assert.False(m_Map.IsGameOptionOn("OPTION_RAGING_BARBARIANS"));
			Assert.NotEqual(domination, m_Map.IsVictoryTypeEnabled("VICTORY_DOMINATION"));
			S.Ui(() => Undo(m_Map));
			Assert.Equal(startYear, m_Map.StartYear);
		}

		[Fact]
		public void ModDataDefinesPlotAndGlobalsFormatsAndTheGlobalsValues()
		{
			ModDataManager manager = OpenModal<ModDataManager>(() => Call(UI.BuildScreen, "m_btnModData_Click", null, EventArgs.Empty));
			// Type numbers follow AddField. Treasure is a Number defaulting to 5, Climate is an
			// Enumeration of Cold and Warm defaulting to Cold, and Haunted is a Boolean defaulting
			// to true.
			AddField((ModDataEditor)Get(manager, "m_GlobalsFormatEditor"), "Treasure", 0, "5");
			AddField((ModDataEditor)Get(manager, "m_PlotFormatEditor"), "Climate", 2, "Cold", "Warm", "Cold");
			AddField((ModDataEditor)Get(manager, "m_PlotFormatEditor"), "Haunted", 1, "true");
			// OK applies the formats to the map; the refusal test below shows that closing without
			// it leaves no globals format.
			CloseModal(manager, "m_btnOK");

			Assert.Equal(new[] { "Treasure" }, m_Map.ModGlobalsDataFormat.FieldNames);
			// Fields are exposed as properties on the globals object, so they are read by
			// reflection; a Number comes back as a float.
			Assert.Equal(5f, m_Map.ModGlobals.GetType().GetProperty("Treasure").GetValue(m_Map.ModGlobals, null));
			// The plot at (3, 4) carries the plot format's default values.
			object plot = m_Map.GetModDataForPlot(new MapLocation(3, 4));
			Assert.Equal("Cold", plot.GetType().GetProperty("Climate").GetValue(plot, null).ToString());
			Assert.Equal(true, plot.GetType().GetProperty("Haunted").GetValue(plot, null));
		}

		[Fact]
		public void ChangingTheGlobalsFormatKeepsTheValuesOfFieldsThatStay()
		{
			ModDataManager manager = OpenModal<ModDataManager>(() => Call(UI.BuildScreen, "m_btnModData_Click", null, EventArgs.Empty));
			ModDataEditor globals = (ModDataEditor)Get(manager, "m_GlobalsFormatEditor");
			AddField(globals, "Treasure", 0, "5");
			AddField(globals, "Motto", 3, "none");
			// Treasure is set to 42 before the format changes twice more.
			S.Ui(() => manager.MapGlobals.GetType().GetProperty("Treasure").SetValue(manager.MapGlobals, 42f, null));
			AddField(globals, "Cursed", 1, "false");
			S.Ui(() =>
			{
				((ListBox)Get(globals, "m_lstFields")).SelectedItem = "Motto";
				Call(globals, "m_btnRemove_Click", null, EventArgs.Empty);
			});
			CloseModal(manager, "m_btnOK");

			Assert.Equal(new[] { "Treasure", "Cursed" }, m_Map.ModGlobalsDataFormat.FieldNames);
			// The kept field holds its value across both changes, and the removed one no longer
			// has a property.
			Assert.Equal(42f, m_Map.ModGlobals.GetType().GetProperty("Treasure").GetValue(m_Map.ModGlobals, null));
			Assert.Null(m_Map.ModGlobals.GetType().GetProperty("Motto"));
		}

		[Fact]
		public void FieldBuilderRefusesMissingOrUsedNamesEmptyEnumerationsAndBadDefaults()
		{
			ModDataManager manager = OpenModal<ModDataManager>(() => Call(UI.BuildScreen, "m_btnModData_Click", null, EventArgs.Empty));
			ModDataEditor globals = (ModDataEditor)Get(manager, "m_GlobalsFormatEditor");
			AddField(globals, "Treasure", 0, "5");
			// One field builder is opened and kept open while each bad input is tried.
			FieldBuilderForm builder = OpenModal<FieldBuilderForm>(() => Call(globals, "m_btnAdd_Click", null, EventArgs.Empty));
			// The box count before the attempts, so the loop can wait for one new message per
			// attempt.
			int boxes = S.Boxes.Count;
			foreach (Action fill in new Action[]
			{
				() => Fill(builder, "", 0, "1"),
				() => Fill(builder, "Treasure", 0, "1"),
				() => Fill(builder, "Loot", 0, "lots"),
				() => Fill(builder, "Loot", 2, null),
			})
			{
				S.Ui(fill);
				S.Ui(() => Call(builder, "m_btnOk_Click", null, EventArgs.Empty));
				// Each refusal adds a message box, and the builder must still be showing
				// afterwards.
				S.WaitFor(() => S.Boxes.Count > boxes);
				boxes = S.Boxes.Count;
				Assert.True(S.Ui(() => builder.Visible));
			}
			// The last four messages, in the order the inputs were tried: empty name, a name
			// already used, a non-numeric default for a Number, and an Enumeration with no
			// members.
			Assert.Equal(new[] { "Cannot add field: Missing name", "Cannot add field: Name already used", "Cannot add field: Invalid default value",
				"Cannot add field: Enumerations require at least one value." }, S.Boxes.Skip(S.Boxes.Count - 4));
			CloseModal(builder);
			CloseModal(manager);
			// Closing without OK leaves the map with no globals format.
			Assert.Null(m_Map.ModGlobalsDataFormat);
		}

		/// <summary>Add in a format editor: name, type (0 Number, 1 Boolean, 2 Enumeration, 3 Text), default, enumeration members.</summary>
		void AddField(ModDataEditor editor, string name, int type, string defaultValue, params string[] members)
		{
			// Each field gets a new field builder. Enumeration members are added one dialog at a
			// time before the name and default are filled in.
			FieldBuilderForm builder = OpenModal<FieldBuilderForm>(() => Call(editor, "m_btnAdd_Click", null, EventArgs.Empty));
			// The type is set before members are added, and Fill sets it again.
			S.Ui(() => ((ComboBox)Get(builder, "m_cmbType")).SelectedIndex = type);
			EnumBuilderControl enumBuilder = (EnumBuilderControl)Get(builder, "m_EnumBuilder");
			foreach (string member in members)
			{
				EnumMemberDialog dialog = OpenModal<EnumMemberDialog>(() => Call(enumBuilder, "m_btnAdd_Click", null, EventArgs.Empty));
				S.Ui(() => dialog.ValueName = member);
				CloseModal(dialog, "m_btnOk");
			}
			S.Ui(() => Fill(builder, name, type, defaultValue));
			CloseModal(builder, "m_btnOk");
		}

		static void Fill(FieldBuilderForm builder, string name, int type, string defaultValue)
		{
			((ComboBox)Get(builder, "m_cmbType")).SelectedIndex = type;
			builder.FieldName = name;
			// A null default leaves the builder's default value as it is.
			if (defaultValue != null)
				builder.DefaultValue = defaultValue;
		}

		[Fact]
		public void DescriptionChangesNameAndDescriptionOneCommandEachOnlyWhenChanged()
		{
			// Only the name changes here, which gives one command.
			MapDescriptionEditor dialog = OpenModal<MapDescriptionEditor>(() => Call(UI.BuildScreen, "m_btnDescription_Click", null, EventArgs.Empty));
			S.Ui(() => dialog.MapName = "Archipelago");
			CloseModal(dialog, "m_btnOk");
			Assert.Equal("Archipelago", m_Map.MapName);
			Assert.Equal(1u, m_Map.CommandManager.UndoStackSize);

			dialog = OpenModal<MapDescriptionEditor>(() => Call(UI.BuildScreen, "m_btnDescription_Click", null, EventArgs.Empty));
			S.Ui(() => dialog.Description = "Many small islands.");
			CloseModal(dialog, "m_btnOk");
			Assert.Equal("Many small islands.", m_Map.Description);
			// The second dialog changed only the description and added one more command; the
			// unchanged name added none.
			Assert.Equal(2u, m_Map.CommandManager.UndoStackSize);

			S.Ui(() => Undo(m_Map));
			Assert.Equal("", m_Map.MapName);
			Assert.Equal("", m_Map.Description);
		}

		[Fact]
		public void ResizeMovesEdgesWithinTheLimitsIntoANewMapDocument()
		{
			// Resize replaces the build screen with the resizer screen.
			S.Ui(() => Call(UI.BuildScreen, "m_btnResizeMap_Click", null, EventArgs.Empty));
			MapResizerUI ui = S.Ui(() => (MapResizerUI)UI.MainForm.Screen);
			// On the 24 by 20 map, the bottom minus button starts disabled while the left one is
			// enabled.
			Assert.False(S.Ui(() => ((Button)Get(ui, "m_btnBottomMinus")).Enabled));
			Assert.True(S.Ui(() => ((Button)Get(ui, "m_btnLeftMinus")).Enabled));
			S.Ui(() =>
			{
				// Width is 24 + 2 on the left - 1 on the right = 25. Height is 20 + 1 at the
				// bottom - 1 at the top = 20.
				Call(ui, "m_btnLeftPlus_Click", null, EventArgs.Empty);
				Call(ui, "m_btnLeftPlus_Click", null, EventArgs.Empty);
				Call(ui, "m_btnBottomPlus_Click", null, EventArgs.Empty);
				Call(ui, "m_btnTopMinus_Click", null, EventArgs.Empty);
				Call(ui, "m_btnRightMinus_Click", null, EventArgs.Empty);
			});
			Map resized = S.Ui(() => ui.Destination);
			Assert.Equal(new[] { 25u, 20u }, new[] { resized.MapWidth, resized.MapHeight });
			// After one step in at the top, the top minus button is disabled.
			Assert.False(S.Ui(() => ((Button)Get(ui, "m_btnTopMinus")).Enabled));
			S.Ui(() => Call(ui, "m_btnAccept_Click", null, EventArgs.Empty));

			Assert.Same(UI.BuildScreen, S.Ui(() => UI.MainForm.Screen));
			Assert.Same(resized, S.Ui(() => UI.MapEditor.ActiveMap));
			// Accept opens the result in a new document, and the source map keeps its size.
			Assert.Equal(new[] { 24u, 20u }, new[] { m_Map.MapWidth, m_Map.MapHeight });
		}

		[Fact]
		public void ScaleResamplesTheSourceToTheChosenSizeIntoANewMapDocument()
		{
			S.Ui(() => Call(UI.BuildScreen, "m_btnScaleMap_Click", null, EventArgs.Empty));
			MapScalerUI ui = S.Ui(() => (MapScalerUI)UI.MainForm.Screen);
			// The destination starts at the source size.
			Assert.Equal(new[] { 24u, 20u }, S.Ui(() => new[] { ui.DestinationWidth, ui.DestinationHeight }));
			S.Ui(() =>
			{
				// Both sides are doubled, to 48 by 40.
				ui.DestinationWidth = 48;
				ui.DestinationHeight = 40;
			});
			Map scaled = S.Ui(() => ui.Destination);
			Assert.Equal(new[] { 48u, 40u }, new[] { scaled.MapWidth, scaled.MapHeight });
			S.Ui(() => ((Button)Get(ui, "m_btnAccept")).PerformClick());

			Assert.Same(scaled, S.Ui(() => UI.MapEditor.ActiveMap));
			Assert.Equal(new[] { 24u, 20u }, new[] { m_Map.MapWidth, m_Map.MapHeight });
		}

		[Fact]
		public void DisplayOptionsSetTheViewsRenderFilterWorldWrapAndLargeIcons()
		{
			MapDisplayControls display = S.Ui(() => (MapDisplayControls)Get(UI.MapEditor, "m_DisplayContols"));
			MapView view = S.Ui(() => UI.MapEditor.ActiveMapView);
			// The world-wrap box is disabled while the map does not wrap.
			Assert.False(S.Ui(() => ((CheckBox)Get(display, "m_chkWorldWrap")).Enabled));
			S.Ui(() =>
			{
				// Clicking turns the grid on and rivers off; the natural-wonder and
				// continent-border flags are left alone.
				Click(Get(display, "m_chkGrid"));
				Click(Get(display, "m_chkRivers"));
				Click(Get(display, "m_chkLargeIcons"));
				// The map is made to wrap first, which enables the world-wrap box.
				m_Map.CommandManager.Do(new WorldBuilderEngine.Commands.SetWorldWrap(true));
				Click(Get(display, "m_chkWorldWrap"));
			});
			MapRenderFilter filter = view.MapRenderFilter;
			Assert.True(filter.RenderGrid);
			Assert.False(filter.RenderRivers);
			Assert.True(filter.RenderNaturalWonders);
			Assert.False(filter.RenderContinentBorders);
			Assert.True(view.LargeIcons);
			Assert.True(view.WorldWrap);

			// Undoing the wrap command clears both the box and the view's setting.
			S.Ui(() => m_Map.CommandManager.Undo());
			Assert.False(S.Ui(() => ((CheckBox)Get(display, "m_chkWorldWrap")).Checked));
			Assert.False(view.WorldWrap);
		}

		[Fact]
		public void WorldViewAndTheMiniMapsBoxClicksAndWheelDriveTheMainView()
		{
			MapView view = S.Ui(() => UI.MapEditor.ActiveMapView);
			// ToolStripCheckBox hosts a CheckBox, which is clicked as a user would click it.
			S.Ui(() => Click(((Telterex.Framework.ToolStripCheckBox)Get(UI.BuildScreen, "m_chkWorldView")).CheckBox));
			Assert.True(view.WorldView);
			S.Ui(() => Click(((Telterex.Framework.ToolStripCheckBox)Get(UI.BuildScreen, "m_chkMiniMap")).CheckBox));
			try
			{
				MiniMap miniMap = S.Ui(() => (MiniMap)Get(UI.MapEditor, "m_MiniMap"));
				MapView miniView = (MapView)Get(miniMap, "m_MiniMapView");
				Assert.Same(m_Map, miniView.Map);
				S.Ui(() =>
				{
					// With this mini-map size and a main zoom of 2, the visible box on the mini
					// map is 6, 5, 12, 10.
					miniView.Size = new System.Drawing.Size(245, 200);
					view.Zoom = 2;
					miniView.Refresh();
				});
				Assert.Equal(new System.Drawing.RectangleF(6, 5, 12, 10), miniView.VisibilityBox);

				S.Ui(() =>
				{
					System.Drawing.Point point = miniView.PlotToClient(new MapLocation(20, 3));
					// A click at plot (20, 3) centres the main view there. The wheel delta of
					// -240, two notches down, takes the zoom from 2 to 1.8.
					Call(miniView, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
					Call(miniView, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
					Call(miniView, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, -240));
				});
				Assert.Equal(new[] { 20u, 3u }, new[] { (uint)Math.Floor(view.CameraTarget.X - 0.5), (uint)view.CameraTarget.Y });
				Assert.Equal(1.8f, view.Zoom, 3);
			}
			finally
			{
				// The mini map is turned off again even when an assert fails, so later tests start
				// without it.
				S.Ui(() => Click(((Telterex.Framework.ToolStripCheckBox)Get(UI.BuildScreen, "m_chkMiniMap")).CheckBox));
			}
			Assert.False(S.Ui(() => UI.MapEditor.MiniMap));
		}

		[Fact]
		public void ChangeModsStopsWhenAMapRefusesToClose()
		{
			// Cancelling FormClosing makes the tab refuse to close.
			FormClosingEventHandler cancel = (sender, e) => e.Cancel = true;
			S.Ui(() =>
			{
				UI.MapEditor.ActiveDocument.FormClosing += cancel;
				Call(UI.BuildScreen, "m_btnChangeMods_Click", null, EventArgs.Empty);
				// The handler is removed in the same step, so the shared tab closes normally
				// afterwards.
				UI.MapEditor.ActiveDocument.FormClosing -= cancel;
			});
			// Change Mods stops: the build screen and the map both stay.
			Assert.Same(UI.BuildScreen, S.Ui(() => UI.MainForm.Screen));
			Assert.Same(m_Map, S.Ui(() => UI.MapEditor.ActiveMap));
		}
	}
}
