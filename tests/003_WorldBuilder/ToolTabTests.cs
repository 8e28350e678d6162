/*
 * Tests each tool tab of the World Builder's build screen by running its real controls inside the
 * running program. Open builds a blank test map through undoable commands, gives it its players,
 * makes it the active document and reselects the tab so that its tool is the active one; the test
 * then works that tool's controls and clicks plots through the map view's private mouse handlers.
 * Each test checks the map through its getters and then walks the map's command manager back with
 * Undo, so every user action is also checked as an undo step. All work on controls runs inside
 * m_Session.Ui, and Dispose closes the map tab if it is still active.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WorldBuilderEngine;
using WorldBuilderEngine.Commands;
using Xunit;
using static WorldBuilder.Tests.WorldBuilderSession;

namespace WorldBuilder.Tests
{
	/// <summary>
	/// The tool tabs of the build screen on a fresh 10x8 map in the running program's MapEditorUI:
	/// column 0 is coast, the rest grassland; two players (Northmen, Southlanders) and one city state.
	/// Plots are clicked through the map view's mouse handlers; controls are set as a user sets them.
	/// </summary>
	[Collection("WorldBuilder")]
	public class ToolTabTests : IDisposable
	{
		/// <summary>
		/// Land and Land2 lie on the same row of grassland, two plots apart; Water is in column 0,
		/// which Open turns to coast.
		/// </summary>
		static readonly MapLocation Land = new MapLocation(5, 4), Land2 = new MapLocation(7, 4), Water = new MapLocation(0, 4);
		readonly WorldBuilderSession m_Session;
		/// <summary>
		/// Set by Open; Dispose closes its tab only if this map is still the active one.
		/// </summary>
		Map m_Map;
		MapView m_View;

		public ToolTabTests(WorldBuilderSession session)
		{
			m_Session = session;
		}

		/// <summary>Closes the test's map tab (its save prompt is answered No).</summary>
		public void Dispose()
		{
			m_Session.Ui(() =>
			{
				if (m_Map != null && UI.MapEditor.ActiveMap == m_Map)
					UI.MapEditor.ActiveDocument.Close();
			});
		}

		/// <summary>
		/// The value is the name's index in the mod's list. An unknown name gives -1, which the
		/// cast turns into uint.MaxValue instead of failing.
		/// </summary>
		static uint Id(string name, string[] names) { return (uint)Array.IndexOf(names, name); }
		static uint Terrain(string name) { return Id(name, Program.Mod.TerrainTypes.Select(t => t.Name).ToArray()); }
		static uint Feature(string name) { return Id(name, Program.Mod.FeatureTypes.Select(t => t.Name).ToArray()); }
		static uint Resource(string name) { return Id(name, Program.Mod.ResourceTypes.Select(t => t.Name).ToArray()); }

		/// <summary>Opens the test map as the active document, selects the tab and returns its tool.</summary>
		T Open<T>(string tab, string tool, bool players = true)
		{
			m_Map = new Map(Program.Mod);
			m_Map.GenerateBlankMap(10, 8);
			for (uint y = 0; y < 8; ++y)
				m_Map.CommandManager.Do(new ChangeTerrainType(new MapLocation(0, y), Terrain("Coast")));
			if (players)
			{
				foreach (string civ in new[] { "CIV_NORTH", "CIV_SOUTH", "CS_HARBOR" })
				{
					PlayerCreationInfo info = new PlayerCreationInfo { CivType = civ, Era = "ERA_ANCIENT", Handicap = "HANDICAP_NORMAL", Playable = true };
					// The CS_ prefix makes HARBOR a city state, so it is numbered apart from the
					// two players; the owner and start lists below depend on this order.
					m_Map.CommandManager.Do(new AddPlayer(ref info, civ.StartsWith("CS_")));
				}
			}
			UI.MapEditor.AddMap(m_Map);
			Assert.Same(m_Map, UI.MapEditor.ActiveMap);
			m_View = UI.MapEditor.ActiveMapView;
			object tools = Get(UI.MapEditor, "m_Tools");
			TabControl tabs = (TabControl)Get(tools, "m_TabControl");
			TabPage page = (TabPage)Get(tools, tab);
			// Leave the tab first if it is already up, so that selecting it activates its tool.
			if (tabs.SelectedTab == page)
				tabs.SelectedIndex = tabs.SelectedIndex == 0 ? 1 : 0;
			tabs.SelectedTab = page;
			return (T)Get(tools, tool);
		}

		void Mouse(string handler, MapLocation plot)
		{
			Point p = m_View.PlotToClient(plot);
			MapLocation hit;
			// Before any handler runs, checks that the computed client point hits the intended
			// plot.
			Assert.True(m_View.PlotAt(p, out hit) && hit.X == plot.X && hit.Y == plot.Y);
			typeof(MapView).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_View, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
		}

		void Click(MapLocation plot)
		{
			Mouse("OnMouseDown", plot);
			Mouse("OnMouseUp", plot);
			// Raises down, up and click in the order WinForms does, because some tools act on the
			// press and others on the click.
			Mouse("OnMouseClick", plot);
		}

		static T Control<T>(object tool, string name) { return (T)Get(tool, name); }
		/// <summary>
		/// The item is found by its display text; an unknown text gives index -1, which clears the
		/// selection instead of failing.
		/// </summary>
		static void Select(object tool, string combo, string item) { ComboBox box = Control<ComboBox>(tool, combo); box.SelectedIndex = box.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(item); }
		static string[] Items(object tool, string combo) { return Control<ComboBox>(tool, combo).Items.Cast<object>().Select(i => i.ToString()).ToArray(); }

		/// <summary>Once a dialog of type T is up and ready, act on it (the test's "user"), then it closes with OK.</summary>
		static void WhenShown<T>(Func<T, bool> ready, Action<T> act) where T : Form
		{
			// The timer polls until the dialog opened by the following Call is visible and passes
			// ready.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null || !ready(form))
					return;
				// Disposed before acting so the dialog is handled only once; setting DialogResult
				// then closes the modal dialog and lets the blocked Call return.
				timer.Dispose();
				act(form);
				form.DialogResult = DialogResult.OK;
			};
			timer.Start();
		}

		void Undo() { m_Map.CommandManager.Undo(); }

		#region Edit Plot
		[Fact]
		public void EditPlotChangesTerrainAndHeight()
		{
			m_Session.Ui(() =>
			{
				PlotEditor tool = Open<PlotEditor>("m_PlotEditorTab", "m_PlotEditor");
				Click(Land);
				Select(tool, "m_cmbTerrainType", "Desert");
				Select(tool, "m_cmbTerrainHeight", "Hills");
				// Each of the two combo changes is its own undo step, so two Undo calls are needed
				// to get back to grassland.
				Assert.Equal(Terrain("Desert"), m_Map.GetTerrainType(Land));
				// Hills gives a plot height of 1; Mountains gives 2 (see the paint modes test).
				Assert.Equal(1u, m_Map.GetPlotHeight(Land));
				Undo();
				Undo();
				Assert.Equal(Terrain("Grassland"), m_Map.GetTerrainType(Land));
				Assert.Equal(0u, m_Map.GetPlotHeight(Land));
				// The combo follows the map back after the undos, not only the map itself.
				Assert.Equal("Grassland", Control<ComboBox>(tool, "m_cmbTerrainType").SelectedItem);
			});
		}

		[Fact]
		public void EditPlotSetsAFeatureOrANaturalWonder()
		{
			m_Session.Ui(() =>
			{
				PlotEditor tool = Open<PlotEditor>("m_PlotEditorTab", "m_PlotEditor");
				Click(Land);
				Select(tool, "m_cmbFeatureType", "Forest");
				Assert.Equal(Feature("Forest"), m_Map.GetFeatureType(Land));
				Undo();
				Assert.Equal(Map.None, m_Map.GetFeatureType(Land));

				// The natural wonders follow the features in the list; the crater needs desert.
				m_Map.CommandManager.Do(new ChangeTerrainType(Land, Terrain("Desert")));
				Select(tool, "m_cmbFeatureType", "Great Crater");
				// Selecting the wonder in the feature list stores a natural wonder type rather
				// than a feature; the crater is set only after the plot was made desert.
				Assert.Equal(0u, m_Map.GetNaturalWonderType(Land));
				Undo();
				Assert.Equal(Map.None, m_Map.GetNaturalWonderType(Land));

				// Remove Feature and "No Feature" take a natural wonder off too.
				Select(tool, "m_cmbFeatureType", "Great Crater");
				// Calling the click handler directly stands in for pressing the button.
				Call(tool, "m_btnRemoveFeature_Click", null, EventArgs.Empty);
				Assert.Equal(Map.None, m_Map.GetNaturalWonderType(Land));
				Undo();
				Select(tool, "m_cmbFeatureType", "No Feature");
				Assert.Equal(Map.None, m_Map.GetNaturalWonderType(Land));
			});
		}

		[Fact]
		public void EditPlotSetsResourceAmountAndImprovement()
		{
			m_Session.Ui(() =>
			{
				PlotEditor tool = Open<PlotEditor>("m_PlotEditorTab", "m_PlotEditor");
				Click(Land);
				Select(tool, "m_cmbResourceType", "Iron");
				Control<TextBox>(tool, "m_txtResourceAmount").Text = "3";
				Select(tool, "m_cmbImprovementType", "Mine");
				Assert.Equal(Resource("Iron"), m_Map.GetResourceType(Land));
				// Resource, amount and improvement are three undo steps: two undos clear the
				// improvement and the amount, and the third clears the resource.
				Assert.Equal(3u, m_Map.GetResourceAmount(Land));
				Assert.Equal(1u, m_Map.GetImprovementType(Land));
				Undo();
				Undo();
				Assert.Equal(Map.None, m_Map.GetImprovementType(Land));
				Assert.Equal(0u, m_Map.GetResourceAmount(Land));
				Undo();
				Assert.Equal(Map.None, m_Map.GetResourceType(Land));
			});
		}

		[Fact]
		public void EditPlotChangingARailroadsOwnerKeepsItARailroad()
		{
			m_Session.Ui(() =>
			{
				PlotEditor tool = Open<PlotEditor>("m_PlotEditorTab", "m_PlotEditor");
				Click(Land);
				Select(tool, "m_cmbRouteType", "Rail Road");
				Assert.Equal(1, m_Map.GetRouteType(Land));
				// A new railroad starts with no owner; the next assertions show that choosing
				// owner 1 changes the owner and leaves the route type at 1.
				Assert.Equal(Map.NoRouteOwner, m_Map.GetRouteOwner(Land));
				Control<ComboBox>(tool, "m_cmbRouteOwner").SelectedIndex = 1;
				Assert.Equal(1, m_Map.GetRouteType(Land));
				Assert.Equal(1u, m_Map.GetRouteOwner(Land));
				Undo();
				Assert.Equal(Map.NoRouteOwner, m_Map.GetRouteOwner(Land));
				Undo();
				Assert.Equal(-1, m_Map.GetRouteType(Land));
			});
		}

		[Fact]
		public void EditPlotSetsStartPositions()
		{
			m_Session.Ui(() =>
			{
				PlotEditor tool = Open<PlotEditor>("m_PlotEditorTab", "m_PlotEditor");
				Click(Land);
				ComboBox starts = Control<ComboBox>(tool, "m_cmbStartPosition");
				// Six entries, for the three players added by Open and other choices.
				Assert.Equal(6, starts.Items.Count);
				starts.SelectedIndex = 4;
				Assert.Equal(Land.X, m_Map.GetPlayer(1).StartPosition.X);
				starts.SelectedIndex = 1;
				Assert.True(m_Map.IsStartPosition(Land));
				// Choosing index 1 takes player 1's start position away (X becomes uint.MaxValue)
				// and still marks the plot as a start position.
				Assert.Equal(uint.MaxValue, m_Map.GetPlayer(1).StartPosition.X);
				Undo();
				Assert.False(m_Map.IsStartPosition(Land));
				Assert.Equal(Land.Y, m_Map.GetPlayer(1).StartPosition.Y);
				// A single Undo restores player 1's start, clears the plot's mark and moves the
				// combo back to index 4.
				Assert.Equal(4, starts.SelectedIndex);
			});
		}

		[Fact]
		public void EditPlotRemoveButtonsClearPlotAndDeleteKey()
		{
			m_Session.Ui(() =>
			{
				PlotEditor tool = Open<PlotEditor>("m_PlotEditorTab", "m_PlotEditor");
				m_Map.CommandManager.Do(new ChangePlotHeight(Land, 1));
				m_Map.CommandManager.Do(new ChangeFeatureType(Land, Feature("Forest")));
				m_Map.CommandManager.Do(new ChangeResourceType(Land, Resource("Iron")));
				m_Map.CommandManager.Do(new EditRoute(Land, 0, false));
				Click(Land);
				Call(tool, "m_btnRemoveMountain_Click", null, EventArgs.Empty);
				Call(tool, "m_btnRemoveFeature_Click", null, EventArgs.Empty);
				Assert.Equal(0u, m_Map.GetPlotHeight(Land));
				Assert.Equal(Map.None, m_Map.GetFeatureType(Land));
				Call(tool, "m_btnClearPlot_Click", null, EventArgs.Empty);
				Assert.Equal(Map.None, m_Map.GetResourceType(Land));
				Assert.Equal(-1, m_Map.GetRouteType(Land));
				Undo();
				Assert.Equal(0, m_Map.GetRouteType(Land));
				// The Delete key on the main form clears the plot again, the same as the clear
				// button did.
				Call(UI.MainForm, "MainForm_KeyDown", null, new KeyEventArgs(Keys.Delete));
				Assert.Equal(-1, m_Map.GetRouteType(Land));
				Undo();
				Undo();
				// The clear button's step was already undone, so these three undos take back the
				// Delete key, Remove Feature and Remove Mountain, in that order.
				Undo();
				Assert.Equal(Feature("Forest"), m_Map.GetFeatureType(Land));
				Assert.Equal(1u, m_Map.GetPlotHeight(Land));
			});
		}
		#endregion

		#region Plopper
		[Fact]
		public void PlopperPlacesTheChosenFeatureOnTheClickedPlot()
		{
			m_Session.Ui(() =>
			{
				Plopper tool = Open<Plopper>("m_PlopperTab", "m_Plopper");
				Control<RadioButton>(tool, "m_radFeatures").Checked = true;
				Select(tool, "m_cmbFeatures", "Marsh");
				Click(Land);
				Assert.Equal(Feature("Marsh"), m_Map.GetFeatureType(Land));
				// Placing the feature leaves the view's plot selection empty.
				Assert.Equal(0, m_View.Selection.Size);
				Undo();
				Assert.Equal(Map.None, m_Map.GetFeatureType(Land));
			});
		}

		[Fact]
		public void PlopperRefusesARouteOnWater()
		{
			m_Session.Ui(() =>
			{
				Plopper tool = Open<Plopper>("m_PlopperTab", "m_Plopper");
				Control<RadioButton>(tool, "m_radRoutes").Checked = true;
				Select(tool, "m_cmbRoutes", "Rail Road");
				Control<ComboBox>(tool, "m_cmbRouteOwner").SelectedIndex = 0;
				uint steps = m_Map.CommandManager.UndoStackSize;
				Click(Water);
				Assert.Equal(-1, m_Map.GetRouteType(Water));
				// An unchanged stack size shows that nothing was recorded for the water plot, not
				// even an empty step.
				Assert.Equal(steps, m_Map.CommandManager.UndoStackSize);
				Click(Land);
				Assert.Equal(1, m_Map.GetRouteType(Land));
				Assert.Equal(0u, m_Map.GetRouteOwner(Land));
				Undo();
				Assert.Equal(-1, m_Map.GetRouteType(Land));
			});
		}
		#endregion

		#region Paint
		[Fact]
		public void PaintStrokeIsOneUndoStep()
		{
			m_Session.Ui(() =>
			{
				TerrainPainting tool = Open<TerrainPainting>("m_PaintTab", "m_TerrainPaintTool");
				Control<RadioButton>(tool, "m_radTerrain").Checked = true;
				Select(tool, "m_cmbBrushShape", "Hexagon");
				Select(tool, "m_cmbBrushSize", "3");
				Select(tool, "m_cmbTerrain", "Desert");
				uint steps = m_Map.CommandManager.UndoStackSize;
				Mouse("OnMouseDown", Land);
				Mouse("OnMouseMove", Land2);
				Mouse("OnMouseUp", Land2);
				MapLocation[] painted = { Land, Land2 };
				Assert.All(painted, loc => Assert.Equal(Terrain("Desert"), m_Map.GetTerrainType(loc)));
				// The drag from Land to Land2 paints both plots yet adds exactly one command to
				// the undo stack.
				Assert.Equal(steps + 1, m_Map.CommandManager.UndoStackSize);
				Undo();
				Assert.All(painted, loc => Assert.Equal(Terrain("Grassland"), m_Map.GetTerrainType(loc)));
			});
		}

		[Fact]
		public void PaintModesPaintHeightFeatureContinentCultureAndRevealedState()
		{
			m_Session.Ui(() =>
			{
				TerrainPainting tool = Open<TerrainPainting>("m_PaintTab", "m_TerrainPaintTool");
				Select(tool, "m_cmbBrushShape", "Square");
				Select(tool, "m_cmbBrushSize", "1x1");
				// A press and a release on one plot, with a 1x1 brush, paint just that plot in the
				// current mode.
				Action stroke = () => { Mouse("OnMouseDown", Land); Mouse("OnMouseUp", Land); };
				Control<RadioButton>(tool, "m_radTerrain").Checked = true;
				Select(tool, "m_cmbTerrain", "Mountains");
				stroke();
				Control<RadioButton>(tool, "m_radFeatures").Checked = true;
				Select(tool, "m_cmbFeatures", "Forest");
				stroke();
				Control<RadioButton>(tool, "m_radContinentTypes").Checked = true;
				Select(tool, "m_cmbContinentTypes", "Asia");
				stroke();
				Control<RadioButton>(tool, "m_radCultureBorders").Checked = true;
				Control<ComboBox>(tool, "m_cmbPlayers").SelectedIndex = 3;
				stroke();
				Control<RadioButton>(tool, "m_radVisibility").Checked = true;
				Control<ComboBox>(tool, "m_cmbVisiblityTeam").SelectedIndex = 1;
				Control<CheckBox>(tool, "m_chkVisible").Checked = true;
				stroke();
				bool cityState;
				Assert.Equal(2u, m_Map.GetPlotHeight(Land));
				Assert.Equal(Feature("Forest"), m_Map.GetFeatureType(Land));
				Assert.Equal(2, m_Map.GetContinentType(Land));
				// Culture combo index 3 gives owner 0 marked as a city state, so the culture list
				// orders its entries differently from the two-player ordering.
				Assert.Equal(0u, m_Map.GetCultureOwner(Land, out cityState));
				Assert.True(cityState);
				Assert.True(m_Map.IsRevealed(Land, 1));
				// The revealed state is per team: team 1 sees the plot and team 0 still does not.
				Assert.False(m_Map.IsRevealed(Land, 0));
				// Undo(5) takes back the five strokes in one call.
				m_Map.CommandManager.Undo(5);
				Assert.Equal(0u, m_Map.GetPlotHeight(Land));
				Assert.Equal(Map.None, m_Map.GetFeatureType(Land));
				Assert.Equal(0, m_Map.GetContinentType(Land));
				Assert.Equal(Map.None, m_Map.GetCultureOwner(Land, out cityState));
				Assert.False(m_Map.IsRevealed(Land, 1));
			});
		}
		#endregion

		[Fact]
		public void RiversToggleAnEdgeOfTheSelectedPlot()
		{
			m_Session.Ui(() =>
			{
				RiverEditor tool = Open<RiverEditor>("m_RiverTab", "m_RiverEditor");
				Click(Land);
				CheckBox east = ((CheckBox[])Get(tool, "m_chkEdges"))[1];
				Assert.True(east.Enabled);
				east.Checked = true;
				// Checkbox 1 in m_chkEdges is bit 1 of the edge mask, so ticking it gives the
				// value 2.
				Assert.Equal(1 << 1, m_Map.GetRiverEdges(Land));
				Undo();
				Assert.False(m_Map.HasRiver(Land));
				Assert.False(east.Checked);
			});
		}

		[Fact]
		public void ContinentsAssignTheChosenTypeToTheClickedPlot()
		{
			m_Session.Ui(() =>
			{
				ContinentTypeEditor tool = Open<ContinentTypeEditor>("m_ContinentTab", "m_ContinentTypeEditor");
				Select(tool, "m_cmbContinentType", "Asia");
				Click(Land);
				Assert.Equal(2, m_Map.GetContinentType(Land));
				Undo();
				Assert.Equal(0, m_Map.GetContinentType(Land));
			});
		}

		#region Units
		[Fact]
		public void UnitsCreateAUnitForTheChosenOwner()
		{
			m_Session.Ui(() =>
			{
				UnitEditor tool = Open<UnitEditor>("m_UnitTab", "m_UnitEditor");
				Control<RadioButton>(tool, "m_radCreate").Checked = true;
				// The owner list holds the two players, then the city state, then the barbarian,
				// so index 2 is city state 0 and index 3 is the barbarian.
				Assert.Equal(new[] { UI.TeamEditor.GetPlayerName(0), UI.TeamEditor.GetPlayerName(1), UI.TeamEditor.GetCityStateName(0), "Barbarian Player" }, Items(tool, "m_cmbOwner"));
				Select(tool, "m_cmbUnitType", "Warrior");
				Control<ComboBox>(tool, "m_cmbOwner").SelectedIndex = 2;
				Click(Land);
				Control<ComboBox>(tool, "m_cmbOwner").SelectedIndex = 3;
				Click(Land2);
				UnitInfo cityStateUnit = m_Map.GetUnits(Land).Single(), barbarian = m_Map.GetUnits(Land2).Single();
				Assert.Equal("Warrior", m_Map.GetUnit(cityStateUnit.ID).Name);
				Assert.True(cityStateUnit.OwnerCityState);
				Assert.Equal(0u, cityStateUnit.Owner);
				Assert.True(barbarian.Barbarian);
				Undo();
				Undo();
				Assert.Empty(m_Map.GetUnits(Land));
			});
		}

		/// <summary>
		/// Adds a unit of type 0 at plot through the command manager, then clicks the plot in edit
		/// mode so the view selects it; the map's record of the selected unit is returned.
		/// </summary>
		UnitInfo SelectUnit(UnitEditor tool, MapLocation plot, uint owner, bool cityState)
		{
			m_Map.CommandManager.Do(new AddUnit(plot, 0, owner, cityState));
			Control<RadioButton>(tool, "m_radEdit").Checked = true;
			Click(plot);
			Assert.NotNull(m_View.SelectedUnit);
			return m_Map.GetUnit(m_View.SelectedUnit.UnitID);
		}

		[Fact]
		public void UnitsEditTheSelectedUnit()
		{
			m_Session.Ui(() =>
			{
				UnitEditor tool = Open<UnitEditor>("m_UnitTab", "m_UnitEditor");
				UnitInfo unit = SelectUnit(tool, Land, 0, false);
				uint steps = m_Map.CommandManager.UndoStackSize;
				Control<TextBox>(tool, "m_txtCustomName").Text = "Scout";
				Control<TextBox>(tool, "m_txtHealth").Text = "50";
				Control<TextBox>(tool, "m_txtExperience").Text = "12";
				Control<CheckBox>(tool, "m_chkFortified").Checked = true;
				Control<ComboBox>(tool, "m_cmbFacingDirection").SelectedIndex = 3;
				Control<ComboBox>(tool, "m_cmbEditOwner").SelectedIndex = 1;
				unit = m_Map.GetUnit(unit.ID);
				Assert.Equal("Scout", unit.CustomName);
				// The health box takes a percentage and the unit stores a fraction: 50 becomes
				// 0.5.
				Assert.Equal(0.5f, unit.Health);
				Assert.Equal(12u, unit.Experience);
				Assert.True(unit.Fortified);
				Assert.Equal(3u, unit.FacingDirection);
				Assert.Equal(1u, unit.Owner);
				// Undoing the difference in stack size takes back every edit made after the
				// baseline, however many steps each control produced.
				m_Map.CommandManager.Undo(m_Map.CommandManager.UndoStackSize - steps);
				unit = m_Map.GetUnit(unit.ID);
				Assert.Equal("", unit.CustomName);
				Assert.Equal(1f, unit.Health);
				Assert.False(unit.Fortified);
				Assert.Equal(0u, unit.Owner);
				Assert.Equal("0", Control<TextBox>(tool, "m_txtExperience").Text);
			});
		}

		[Fact]
		public void UnitsPromotionsAndDelete()
		{
			m_Session.Ui(() =>
			{
				UnitEditor tool = Open<UnitEditor>("m_UnitTab", "m_UnitEditor");
				UnitInfo unit = SelectUnit(tool, Land, 0, false);
				// m_bActive is checked so the test does not touch the promotion list before the
				// dialog is active.
				WhenShown<PromotionEditor>(form => (bool)Get(form, "m_bActive"), form =>
					((ListView)Get(form, "m_List")).Items.Cast<ListViewItem>().Single(i => i.Text == "Shock").Checked = true);
				Call(tool, "m_btnEditPromotions_Click", null, EventArgs.Empty);
				Assert.True(m_Map.GetUnit(unit.ID).HasPromotion(1));
				Call(tool, "m_btnDelete_Click", null, EventArgs.Empty);
				Assert.Null(m_Map.GetUnit(unit.ID));
				Undo();
				Undo();
				// The two undos bring the deleted unit back without the promotion.
				Assert.False(m_Map.GetUnit(unit.ID).HasPromotion(1));
			});
		}

		[Fact]
		public void UnitsEmbarkOnlyOnWaterAndGarrisonOnlyInTheirOwnersCity()
		{
			m_Session.Ui(() =>
			{
				UnitEditor tool = Open<UnitEditor>("m_UnitTab", "m_UnitEditor");
				// The city at Land belongs to city state 0 and the city at Land2 to player 0; the
				// test's unit, owned by player 0, can only be garrisoned at Land2.
				m_Map.CommandManager.Do(new AddCity(Land, "Harbor", 0, true));
				m_Map.CommandManager.Do(new AddCity(Land2, "Skerry", 0, false));
				SelectUnit(tool, Water, 0, false);
				Assert.True(Control<CheckBox>(tool, "m_chkEmbarked").Enabled);
				SelectUnit(tool, Land, 0, false);
				Assert.False(Control<CheckBox>(tool, "m_chkEmbarked").Enabled);
				Assert.False(Control<CheckBox>(tool, "m_chkGarrisoned").Enabled);
				UnitInfo unit = SelectUnit(tool, Land2, 0, false);
				Assert.True(Control<CheckBox>(tool, "m_chkGarrisoned").Enabled);
				Control<CheckBox>(tool, "m_chkGarrisoned").Checked = true;
				Assert.True(m_Map.GetUnit(unit.ID).Garrisoned);
			});
		}
		#endregion

		#region Cities
		[Fact]
		public void CitiesAreNamedFromTheirCivsUnusedNames()
		{
			m_Session.Ui(() =>
			{
				CityEditor tool = Open<CityEditor>("m_CityTab", "m_CityEditor");
				Control<RadioButton>(tool, "m_radCreate").Checked = true;
				Control<ComboBox>(tool, "m_cmbOwner").SelectedIndex = 0;
				Click(Land);
				Click(Land2);
				// The first two city names come from player 0's civ, in order; a name already used
				// is skipped.
				Assert.Equal("CITY_FJORDHAVEN", m_Map.GetCity(Land).Name);
				Assert.Equal("CITY_SKERRY", m_Map.GetCity(Land2).Name);
				Assert.False(m_Map.GetCity(Land2).CityState);
				Undo();
				Assert.False(m_Map.GetCity(Land2).Valid);
			});
		}

		[Fact]
		public void CitiesEditTheSelectedCity()
		{
			m_Session.Ui(() =>
			{
				CityEditor tool = Open<CityEditor>("m_CityTab", "m_CityEditor");
				m_Map.CommandManager.Do(new AddCity(Land, "CITY_FJORDHAVEN", 0, false));
				Control<RadioButton>(tool, "m_radEdit").Checked = true;
				Click(Land);
				uint steps = m_Map.CommandManager.UndoStackSize;
				// Typing a plain name stores it as a CITY_ key and sets NameLocalized.
				Control<ComboBox>(tool, "m_cmbCityName").Text = "Skerry";
				Control<CheckBox>(tool, "m_chkPuppet").Checked = true;
				// Making the city a puppet disables the Occupied checkbox.
				Assert.False(Control<CheckBox>(tool, "m_chkOccupied").Enabled);
				Control<TextBox>(tool, "m_txtPopulation").Text = "5";
				Control<TextBox>(tool, "m_txtHealth").Text = "40";
				WhenShown<BuildingEditor>(form => (bool)Get(form, "m_bActive"), form =>
					((ListView)Get(form, "m_BuildingList")).Items.Cast<ListViewItem>().Single(i => i.Text == "Walls").Checked = true);
				Call(tool, "m_btnEditBuildings_Click", null, EventArgs.Empty);
				CityInfo city = m_Map.GetCity(Land);
				Assert.Equal("CITY_SKERRY", city.Name);
				Assert.True(city.NameLocalized);
				Assert.True(city.PuppetState);
				Assert.Equal(5u, city.Population);
				Assert.Equal(0.4f, city.Health);
				Assert.True(city.HasBuilding(1));
				m_Map.CommandManager.Undo(m_Map.CommandManager.UndoStackSize - steps);
				city = m_Map.GetCity(Land);
				Assert.Equal("CITY_FJORDHAVEN", city.Name);
				Assert.False(city.PuppetState || city.HasBuilding(1));
				// Undoing back to the baseline also returns the population to 1.
				Assert.Equal(1u, city.Population);

				Call(tool, "m_btnDelete_Click", null, EventArgs.Empty);
				Assert.False(m_Map.GetCity(Land).Valid);
				Undo();
				Assert.True(m_Map.GetCity(Land).Valid);
			});
		}

		[Fact]
		public void CitiesWithoutPlayersOfferTheScenarioEditor()
		{
			// Opened without players, the city tool cannot create cities.
			m_Session.Ui(() => Control<RadioButton>(Open<CityEditor>("m_CityTab", "m_CityEditor", false), "m_radCreate").Checked = true);
			// Boxes that appear after this count are the ones this click raised.
			int boxes = m_Session.Boxes.Count;
			m_Session.Ui(() => Click(Land));
			Assert.Contains("add at least one player", m_Session.Boxes[boxes]);
			Assert.False(m_Session.Ui(() => m_Map.GetCity(Land).Valid));
		}
		#endregion

		#region Misc
		[Fact]
		public void MiscSetsWorldOptionsAndClearsResources()
		{
			m_Session.Ui(() =>
			{
				MiscMapTools tool = Open<MiscMapTools>("m_MiscTab", "m_MiscMapTools");
				m_Map.CommandManager.Do(new ChangeResourceType(Land, Resource("Wheat")));
				uint steps = m_Map.CommandManager.UndoStackSize;
				Control<CheckBox>(tool, "m_chkWorldWrap").Checked = true;
				Control<CheckBox>(tool, "m_chkRandomResources").Checked = true;
				Control<CheckBox>(tool, "m_chkRandomGoodies").Checked = true;
				Select(tool, "m_cmbWorldType", "Small");
				Call(tool, "m_btnClearResources_Click", null, EventArgs.Empty);
				Assert.True(m_Map.WorldWrap && m_Map.RandomResources && m_Map.RandomGoodies);
				Assert.Equal("WORLDSIZE_SMALL", m_Map.WorldType);
				Assert.Equal(Map.None, m_Map.GetResourceType(Land));
				// Loading the mod data again initialises the tools; the open map keeps its world type.
				UI.MapEditor.Init();
				Assert.Equal("WORLDSIZE_SMALL", m_Map.WorldType);
				m_Map.CommandManager.Undo(m_Map.CommandManager.UndoStackSize - steps);
				Assert.False(m_Map.WorldWrap || m_Map.RandomResources || m_Map.RandomGoodies);
				Assert.Equal("", m_Map.WorldType);
				Assert.Equal(Resource("Wheat"), m_Map.GetResourceType(Land));
				// After the undos the map's world type is empty, and the combo shows that as
				// Automatic.
				Assert.Equal("Automatic", Control<ComboBox>(tool, "m_cmbWorldType").SelectedItem.ToString());
			});
		}

		[Fact]
		public void MiscScattersResourcesThroughTheGame()
		{
			// Checks all 80 plots of the 10x8 map: i = 23 is plot (3, 2).
			Func<bool> any = () => Enumerable.Range(0, 80).Any(i => m_Map.GetResourceType(new MapLocation((uint)i % 10, (uint)i / 10)) != Map.None);
			m_Session.Ui(() => Call(Open<MiscMapTools>("m_MiscTab", "m_MiscMapTools"), "m_btnScatterResources_Click", null, EventArgs.Empty));
			// The scatter completes outside this UI call, so the test waits outside Ui until a
			// resource shows up.
			m_Session.WaitFor(any);
			m_Session.Ui(() =>
			{
				Undo();
				// The whole scatter is undone with one Undo.
				Assert.False(any());
			});
		}
		#endregion

		[Fact]
		public void ModDataFormatReachesTheSelectedPlots()
		{
			m_Session.Ui(() =>
			{
				PlotModDataEditor tool = Open<PlotModDataEditor>("m_ModTab", "plotModDataEditor1");
				Click(Land);
				// The warning stays visible while the mod data format has no fields.
				Assert.True(Control<Label>(tool, "m_lblWarning").Visible);
				WhenShown<ModDataForm>(form => true, form => form.ModData.AddField(new CustomField(typeof(float), "Fertility", 3f)));
				Call(tool, "m_btnEditDataFormat_Click", null, EventArgs.Empty);
				object data = Control<PropertyGrid>(tool, "m_PropertyGrid").SelectedObject;
				// The grid edits the map's own mod data object for the plot, and the new Fertility
				// field holds its default of 3.
				Assert.Same(m_Map.GetModDataForPlot(Land), data);
				Assert.Equal(3f, data.GetType().GetProperty("Fertility").GetValue(data));
				Assert.False(Control<Label>(tool, "m_lblWarning").Visible);
			});
		}
	}
}
