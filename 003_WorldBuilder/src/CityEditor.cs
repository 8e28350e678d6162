/*
 * Provides the map tool for placing and editing cities. Init records the editor and takes its
 * current map; Activate then hooks the map view's selection events and the map's command manager,
 * and Deactivate unhooks them. With Create checked, a clicked plot gets a new city for the owner
 * chosen in the owner list. With Edit checked, a clicked city becomes m_Selection, and each
 * control change is sent to the map as an EditCity command. UpdateUI rewrites the controls from
 * the map while m_bUpdatingUI is set, and the change handlers check that flag so a refresh does
 * not issue commands.
 */
using System;
using System.Windows.Forms;
using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

namespace WorldBuilder
{
	/// <summary>
	/// Editor for cities.
	/// </summary>
	public partial class CityEditor : UserControl, IMapEditorTool
	{
		MapEditorUI m_Editor;
		MapView m_MapView;
		Map m_Map;
		/// <summary>
		/// True between Activate and Deactivate, even when no map is loaded; it decides whether
		/// handlers need unhooking and whether a map change should reactivate the tool.
		/// </summary>
		bool m_bActive = false;
		/// <summary>
		/// Set only while UpdateUI runs, so the control handlers can tell a programmatic refresh
		/// from a user edit.
		/// </summary>
		bool m_bUpdatingUI = false;
		SelectionStyle m_SelectionStyle = new ClickSelectionStyle();
		/// <summary>
		/// Plot of the city being edited in Edit mode; null when nothing is selected and cleared on
		/// switching to Create.
		/// </summary>
		MapLocation? m_Selection = null;
		/// <summary>
		/// One dialog instance is reused for every city; it is given the map and plot before each
		/// showing.
		/// </summary>
		BuildingEditor m_BuildingEditor = new BuildingEditor();

		public CityEditor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Removing the handler before adding it keeps a single subscription if Init is called more
		/// than once.
		/// </summary>
		public void Init(MapEditorUI editor)
		{
			m_Editor = editor;
			m_Editor.MapChanged -= m_Editor_MapChanged;
			m_Editor.MapChanged += m_Editor_MapChanged;

			// Called directly so m_MapView and m_Map point at the current map before any Activate.
			m_Editor_MapChanged(null, EventArgs.Empty);
		}

		public void Activate()
		{
			// Subscriptions are only added when not already active and a map exists, so repeated
			// Activate calls do not hook the handlers twice.
			if (!m_bActive && m_Map != null)
			{
				m_MapView.SelectionStyle = m_SelectionStyle;
				m_MapView.Selection.Updated += OnPlotSelectionChanged;
				m_MapView.SelectionStyleChanged += OnSelectionStyleChanged;
				m_Map.CommandManager.CommandRun += OnCommandRun;

				if (!m_MapView.MapRenderFilter.RenderCities)
				{
					// The filter is read, changed and assigned back so the view receives the new
					// setting through its setter.
					MapRenderFilter filter = m_MapView.MapRenderFilter;
					filter.RenderCities = true;
					m_MapView.MapRenderFilter = filter;
				}

				// The owner list is rebuilt because the players and city states may have changed
				// while the tool was inactive.
				UpdatePlayerList();
			}
			m_bActive = true;
			UpdateUI();
		}

		public void Deactivate()
		{
			if (m_bActive && m_Map != null)
			{
				m_MapView.Selection.Updated -= OnPlotSelectionChanged;
				m_MapView.SelectionStyleChanged -= OnSelectionStyleChanged;
				m_Map.CommandManager.CommandRun -= OnCommandRun;
				m_MapView.SelectedUnit = null;

				// The style is only reset if it is still this tool's, so a style set by another
				// tool is left in place.
				if (m_MapView.SelectionStyle == m_SelectionStyle)
				{
					m_MapView.SelectionStyle = null;
				}
				m_Selection = null;
			}
			m_bActive = false;
			UpdateUI();
		}

		void m_Editor_MapChanged(object sender, EventArgs e)
		{
			// Deactivating first unhooks the handlers from the old map and view; reactivating
			// hooks them to the new ones.
			bool bPrevActive = m_bActive;
			if (bPrevActive)
			{
				Deactivate();
			}

			m_MapView = m_Editor.ActiveMapView;
			m_Map = m_Editor.ActiveMap;

			if (bPrevActive)
			{
				Activate();
			}
		}

		void OnPlotSelectionChanged(object sender, EventArgs args)
		{
			// Only the first selected plot is used; an empty selection does nothing.
			if (m_Map != null && m_MapView.Selection.Size > 0)
			{
				MapLocation plot = m_MapView.Selection.GetAt(0);
				if (m_radCreate.Checked)
				{
					// The selection is cleared after placing, so each click places at most one
					// city.
					Plop(plot);
					m_MapView.Selection.Clear();
				}
				else
				{
					// A click on a plot without a city drops the current selection instead of
					// keeping a stale one.
					if (m_Map.GetCity(plot).Valid)
					{
						m_Selection = plot;
						UpdateCityNameList();
						UpdateUI();
					}
					else
					{
						m_MapView.Selection.Clear();
						m_Selection = null;
						UpdateUI();
					}
				}
			}
		}

		/// <summary>
		/// Another tool has replaced the selection style, so this tool stops listening.
		/// </summary>
		void OnSelectionStyleChanged(object sender, EventArgs args)
		{
			Deactivate();
		}

		/// <summary>
		/// Any command may add or remove players or change the selected city, so both the owner
		/// list and the controls are refreshed.
		/// </summary>
		void OnCommandRun(CommandManager sender)
		{
			UpdatePlayerList();
			UpdateUI();
		}

		void Plop(MapLocation plot)
		{
			if (m_Map != null)
			{
				// The owner index runs over players first and then city states, matching the order
				// built in UpdatePlayerList.
				int nOwner = m_cmbOwner.SelectedIndex;
				if (nOwner >= 0)
				{
					bool bIsCityState = false;
					uint nCivilizationOrCityState;
					if (nOwner < m_Map.PlayerCount)
					{
						bIsCityState = false;
						nCivilizationOrCityState = (uint)nOwner;
					}
					else
					{
						bIsCityState = true;
						// With 4 players, index 6 becomes city state 2.
						nCivilizationOrCityState = (uint)nOwner - m_Map.PlayerCount;
					}

					string cityName = string.Empty;

					string civType = string.Empty;
					string[] civCityNames = null;
					if (bIsCityState){
						PlayerInfo cityStatePlayer = m_Map.GetCityState(nCivilizationOrCityState);
						civType = cityStatePlayer.CivType;
						foreach (CivilizationInfo cityStateInfo in Program.Mod.CityStateTypes){
							if (cityStateInfo.Type == civType){
								civCityNames = cityStateInfo.CityLocNames;
								break;
							}
						}
					} else{
						PlayerInfo civPlayer = m_Map.GetPlayer(nCivilizationOrCityState);
						civType = civPlayer.CivType;
						foreach (CivilizationInfo civInfo in Program.Mod.CivilizationTypes){
							if (civInfo.Type == civType){
								civCityNames = civInfo.CityLocNames;
								break;
							}
						}
					}

					// The first localized name not yet used on the map is taken; if the owner's
					// type is not found or has no names, the name stays empty.
					if (civCityNames != null && civCityNames.Length > 0)
					{
						foreach (string name in civCityNames)
						{
							if (!m_Map.IsCityNameUsed(name))
							{
								cityName = name;
								break;
							}
						}

						// Every listed name is already in use, so a fixed fallback name is used.
						if(cityName == string.Empty)
						{
							string americanCityNameOverriden = "Severna Park";
							if(civType == "CIVILIZATION_AMERICA" && !m_Map.IsCityNameUsed(americanCityNameOverriden))
							{
								cityName = americanCityNameOverriden;
							}
							else
							{
								cityName = "City";
							}							
						}
					}
					m_Map.CommandManager.Do(new AddCity(plot, cityName, nCivilizationOrCityState, bIsCityState));
				}
				else
				{
					// With owners present but none selected, nothing happens; with none at all the
					// user is offered the scenario editor.
					if (m_cmbOwner.Items.Count == 0)
					{
						string message 
							= "You need to add at least one player or city state before\n"
							+ "you can start adding cities.  You can do this in the scenario\n"
							+ "editor.  Would you like to go there now?";
						DialogResult result = MessageBox.Show(message, "No Players", MessageBoxButtons.YesNo);
						if (result == DialogResult.Yes)
							WorldBuilder.UI.BuildScreen.ChangeEditor();
					}
				}
			}
		}

		private void m_radCreate_CheckedChanged(object sender, EventArgs e)
		{
			// Leaving Edit mode drops the edited city so later clicks place cities instead.
			m_Selection = null;
			m_MapView.Selection.Clear();
			UpdateUI();
		}

		private void m_radEdit_CheckedChanged(object sender, EventArgs e)
		{
			UpdateUI();
		}

		/// <summary>
		/// Fills the name box with the CityNames of the selected city's owner type; if no names are
		/// found the previous items are kept.
		/// </summary>
		void UpdateCityNameList()
		{
			string[] cityNames = null;
			if (m_Map != null && m_Selection.HasValue)
			{
				CityInfo city = m_Map.GetCity(m_Selection.Value);
				if (city.Valid)
				{
					string civType;
					if (city.CityState)
					{
						PlayerInfo cityStateInfo = m_Map.GetCityState(city.Owner);
						civType = cityStateInfo.CivType;
						foreach(CivilizationInfo info in Program.Mod.CityStateTypes){
							if(info.Type == civType){
								cityNames = info.CityNames;
								break;
							}
						}
					}
					else
					{
						PlayerInfo civInfo = m_Map.GetPlayer(city.Owner);
						civType = civInfo.CivType;						
						foreach(CivilizationInfo info in Program.Mod.CivilizationTypes){
							if(info.Type == civType){
								cityNames = info.CityNames;
								break;
							}
						}
						
					}
				}
			}

			if (cityNames != null)
			{
				m_cmbCityName.BeginUpdate();
				m_cmbCityName.Items.Clear();
				foreach (string name in cityNames)
				{
					m_cmbCityName.Items.Add(name);
				}
				m_cmbCityName.EndUpdate();
			}
		}

		void UpdateUI()
		{
			m_bUpdatingUI = true;
			if (m_bActive && m_Map != null)
			{
				m_radCreate.Enabled = true;
				m_radEdit.Enabled = true;				

				// In Create mode the owner box is only usable when it has entries, and the edit
				// group is cleared.
				if (m_radCreate.Checked){
					m_grpCreate.Enabled = true;					
					m_cmbOwner.Enabled = m_cmbOwner.Items.Count > 0;
					DisableEditCityControls();
				}else{
					if (m_Selection.HasValue && m_Map.GetCity(m_Selection.Value).Valid){
						CityInfo city = m_Map.GetCity(m_Selection.Value);
						EnableEditCityControls(city);
					}else{
						DisableEditCityControls();
						// Set while m_bUpdatingUI is true, so the name handler does not treat this
						// text as a rename.
						m_cmbCityName.Text = "No Selected City";
					}
					
					m_grpCreate.Enabled = false;
				}
			}
			else
			{
				m_radCreate.Enabled = false;
				m_radEdit.Enabled = false;
				m_grpCreate.Enabled = false;
				DisableEditCityControls();
			}
			m_bUpdatingUI = false;
		}

		private void EnableEditCityControls(CityInfo city){
			m_grpEdit.Enabled = true;
			m_cmbCityName.Text = city.Name;
			m_chkCityNameLocalized.Checked = city.NameLocalized;
			m_chkPuppet.Checked = city.PuppetState;
			m_chkOccupied.Checked = city.Occupied;
			m_txtPopulation.Text = city.Population.ToString();
			// Health is held as a fraction and shown as a percentage; 0.75 shows as 75.
			m_txtHealth.Text = (city.Health * 100.0f).ToString();
			// A flag's box is disabled only when the other flag is set and this one is not, so
			// both cannot be turned on; with Occupied true and Puppet false, Puppet is disabled.
			m_chkPuppet.Enabled = !city.Occupied || city.PuppetState;
			m_chkOccupied.Enabled = !city.PuppetState || city.Occupied;
		}

		private void DisableEditCityControls(){
			m_grpEdit.Enabled = false;
			m_cmbCityName.Text = string.Empty;
			m_chkCityNameLocalized.Checked = false;
			m_chkPuppet.Checked = false;
			m_chkOccupied.Checked = false;
			m_txtPopulation.Text = string.Empty;
			m_txtHealth.Text = string.Empty;
		}

		void UpdatePlayerList()
		{
			if (m_Map != null)
			{
				m_cmbOwner.BeginUpdate();
				// The previous choice is remembered by its displayed name so it survives
				// rebuilding the list.
				string prevSelection = m_cmbOwner.SelectedItem as string;
				m_cmbOwner.Items.Clear();

				uint civAndCityStateCount = m_Map.PlayerCount
					+ m_Map.CityStateCount;
				
				for (int i = 0; i < civAndCityStateCount; ++i)
				{					
					string name = string.Empty;

					// Indices below PlayerCount are players; the rest are city states numbered
					// from zero.
					if (i < m_Map.PlayerCount)
					{
						//get civ name
						name = UI.TeamEditor.GetPlayerName((uint)i);
					}
					else
					{
						//get city state name
						name = UI.TeamEditor.GetCityStateName((uint)i - m_Map.PlayerCount);
					}

					m_cmbOwner.Items.Add(name);
				}

				if (m_cmbOwner.Items.Count == 0)
				{
					m_cmbOwner.Enabled = false;
				}
				else
				{
					m_cmbOwner.Enabled = m_radCreate.Checked;
					// If the previous name is no longer listed, selection falls back to the first
					// entry.
					m_cmbOwner.SelectedItem = prevSelection;
					if (m_cmbOwner.SelectedIndex == -1)
						m_cmbOwner.SelectedIndex = 0;
				}
				m_cmbOwner.EndUpdate();
			}
		}

		private void m_cmbCityName_TextChanged(object sender, EventArgs e)
		{
			if (m_Map != null && !m_bUpdatingUI && m_Selection.HasValue)
			{
				CityInfo city = m_Map.GetCity(m_Selection.Value);
				if (city.Valid)
				{
					WorldBuilderEngine.Commands.EditCity.Data data 
						= new WorldBuilderEngine.Commands.EditCity.Data(city);

					// If the mod returns a non-empty result for the typed text, that result is
					// stored and marked localized; otherwise the raw text is stored unlocalized.
					// Each text change issues its own EditCity command.
					string locName = Program.Mod.GetLocName(m_cmbCityName.Text);
					if (!string.IsNullOrEmpty(locName))
					{
						data.Name = locName;
						data.NameLocalized = true;
					}
					else
					{
						data.Name = m_cmbCityName.Text;
						data.NameLocalized = false;
					}
					
					m_Map.CommandManager.Do(new WorldBuilderEngine.Commands.EditCity(m_Selection.Value, data));
				}
			}
		}

		private void m_chkPuppet_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Map != null && !m_bUpdatingUI && m_Selection.HasValue)
			{
				CityInfo city = m_Map.GetCity(m_Selection.Value);
				// A command is only issued when the box differs from the city, so setting it to
				// the city's own value adds none.
				if (city.Valid && city.PuppetState != m_chkPuppet.Checked)
				{
					WorldBuilderEngine.Commands.EditCity.Data data
						= new WorldBuilderEngine.Commands.EditCity.Data(city);

					data.PuppetState = m_chkPuppet.Checked;

					m_Map.CommandManager.Do(new WorldBuilderEngine.Commands.EditCity(m_Selection.Value, data));
				}
			}
		}

		private void m_chkOccupied_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Map != null && !m_bUpdatingUI && m_Selection.HasValue)
			{
				CityInfo city = m_Map.GetCity(m_Selection.Value);
				if (city.Valid && city.Occupied != m_chkOccupied.Checked)
				{
					WorldBuilderEngine.Commands.EditCity.Data data
						= new WorldBuilderEngine.Commands.EditCity.Data(city);

					data.Occupied = m_chkOccupied.Checked;

					m_Map.CommandManager.Do(new WorldBuilderEngine.Commands.EditCity(m_Selection.Value, data));
				}
			}
		}

		private void m_txtHealth_TextChanged(object sender, EventArgs e)
		{
			if (m_Map != null && !m_bUpdatingUI && m_Selection.HasValue)
			{
				float health;
				// Only values from 0 to 100 inclusive are accepted; other text turns red and sends
				// nothing. Entering 50 stores 0.5.
				if (float.TryParse(m_txtHealth.Text, out health) && health >= 0 && health <= 100.0f)
				{
					m_txtHealth.ForeColor = System.Drawing.SystemColors.ControlText;
					CityInfo city = m_Map.GetCity(m_Selection.Value);
					if (city.Valid)
					{
						WorldBuilderEngine.Commands.EditCity.Data data
							= new WorldBuilderEngine.Commands.EditCity.Data(city);

						data.Health = health / 100.0f;

						m_Map.CommandManager.Do(new WorldBuilderEngine.Commands.EditCity(m_Selection.Value, data));
					}
				}
				else
				{
					m_txtHealth.ForeColor = System.Drawing.Color.Red;
				}
			}
		}

		/// <summary>
		/// On leaving, the text is rewritten from the city, discarding any invalid entry and its
		/// red colour.
		/// </summary>
		private void m_txtHealth_Leave(object sender, EventArgs e)
		{
			m_txtHealth.ForeColor = System.Drawing.SystemColors.ControlText;
			if (m_Map != null && m_Selection.HasValue && m_txtHealth.Enabled)
			{
				CityInfo city = m_Map.GetCity(m_Selection.Value);
				m_txtHealth.Text = (city.Health * 100.0f).ToString();
			}
		}

		private void m_txtPopulation_TextChanged(object sender, EventArgs e)
		{
			if (m_Map != null && !m_bUpdatingUI && m_Selection.HasValue)
			{
				uint population;
				// Negative or non-numeric text fails the unsigned parse, turns red and sends
				// nothing.
				if (uint.TryParse(m_txtPopulation.Text, out population))
				{
					m_txtPopulation.ForeColor = System.Drawing.SystemColors.ControlText;
					CityInfo city = m_Map.GetCity(m_Selection.Value);
					if (city.Valid)
					{
						WorldBuilderEngine.Commands.EditCity.Data data
							= new WorldBuilderEngine.Commands.EditCity.Data(city);

						data.Population = population;

						m_Map.CommandManager.Do(new WorldBuilderEngine.Commands.EditCity(m_Selection.Value, data));
					}
				}
				else
				{
					m_txtPopulation.ForeColor = System.Drawing.Color.Red;
				}
			}
		}

		private void m_txtPopulation_Leave(object sender, EventArgs e)
		{
			// On leaving, the box shows the city's stored population again, or empty if the plot
			// no longer has a city.
			if (m_Map != null && m_Selection.HasValue && m_txtPopulation.Enabled)
			{
				m_txtPopulation.ForeColor = System.Drawing.SystemColors.ControlText;
				CityInfo city = m_Map.GetCity(m_Selection.Value);
				if (city.Valid)
				{
					m_txtPopulation.Text = city.Population.ToString();
				}
				else
				{
					m_txtPopulation.Text = String.Empty;
				}
			}
		}

		private void m_btnEditBuildings_Click(object sender, EventArgs e)
		{
			if (m_Map != null && m_Selection.HasValue)
			{
				m_BuildingEditor.SetCity(m_Map, m_Selection.Value);
				// The dialog is modal, so editing here waits until it closes.
				m_BuildingEditor.ShowDialog();
			}
		}

		private void m_btnDelete_Click(object sender, EventArgs e)
		{
			if (m_Map != null && !m_bUpdatingUI && m_Selection.HasValue)
			{
				CityInfo city = m_Map.GetCity(m_Selection.Value);
				if (city.Valid)
				{
					// The selection is cleared after removal because the plot no longer holds a
					// city.
					m_Map.CommandManager.Do(new WorldBuilderEngine.Commands.RemoveCity(m_Selection.Value));
					m_Selection = null;
					m_MapView.Selection.Clear();
				}
			}
		}
	}
}
