/*
 * Provides a map editor tool panel that places units on clicked plots and edits the selected
 * unit's properties, with every change sent as a command through the map's CommandManager. Init
 * subscribes to MapChanged and fills the unit type list. Activate hooks the active view's
 * selection, selected-unit and selection-style events and the map's CommandRun event, and
 * Deactivate unhooks them. In Create mode a plot click adds a unit of the chosen type and owner;
 * in Edit mode it selects a unit, and UpdateUI copies that unit into the edit controls. The
 * m_bUpdatingUI flag stops the control change handlers from issuing commands while UpdateUI writes
 * values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Timers;
using System.Windows.Forms;

using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

namespace WorldBuilder {
	public class UnitEditor : UserControl, IMapEditorTool {
		/// <summary>
		/// Owner index sent with AddUnit or EditUnitOwner when the last entry of an owner list, the
		/// one after every player and city state, is chosen.
		/// </summary>
		private const uint BarbarianPlayer = 96;

		private MapEditorUI m_Editor;
		private MapView m_MapView = null;
		private Map m_Map = null;
		/// <summary>
		/// Installed on the map view while the tool is active; Deactivate removes it only if the
		/// view still uses this same instance.
		/// </summary>
		private SelectionStyle m_SelectionStyle = new ClickSelectionStyle();
		private bool m_bActive;
		/// <summary>
		/// Set for the duration of UpdateUI, because assigning control values raises their change
		/// events and those handlers would otherwise send edit commands for values that came from
		/// the unit itself.
		/// </summary>
		private bool m_bUpdatingUI;
		/// <summary>
		/// Pairs a unit type name with its ID; ToString returns the name so the combo box shows it,
		/// and the sorted combo orders entries by that name.
		/// </summary>
		private class UnitTypeEntry {
			public string Name;
			public uint ID;
			public override string ToString() {
				return Name;
			}
		}
		PromotionEditor m_PromotionEditor = new PromotionEditor();

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.GroupBox m_grpCreate;
		private System.Windows.Forms.ComboBox m_cmbOwner;
		private System.Windows.Forms.ComboBox m_cmbUnitType;
		private System.Windows.Forms.GroupBox m_grpEdit;
		private System.Windows.Forms.ComboBox m_cmbEditOwner;
		private System.Windows.Forms.Label m_lblCustomName;
		private System.Windows.Forms.TextBox m_txtCustomName;
		private System.Windows.Forms.Button m_btnEditPromotions;
		private System.Windows.Forms.TextBox m_txtExperience;
		private System.Windows.Forms.Label m_lblExperience;
		private System.Windows.Forms.RadioButton m_radCreate;
		private System.Windows.Forms.RadioButton m_radEdit;
		private System.Windows.Forms.CheckBox m_chkGarrisoned;
		private System.Windows.Forms.CheckBox m_chkEmbarked;
		private System.Windows.Forms.Button m_btnDelete;
		private System.Windows.Forms.CheckBox m_chkFortified;
		private System.Windows.Forms.ComboBox m_cmbFacingDirection;
		private System.Windows.Forms.TextBox m_txtHealth;
		private System.Windows.Forms.Label m_lblHealth;

		/// <summary>
		/// The facing combo's item index is used directly as the unit's FacingDirection value in
		/// both directions, so these items must stay in this order with the random entry at index
		/// 0.
		/// </summary>
		public UnitEditor() {
			InitializeComponent();
			m_cmbFacingDirection.Items.Add("Facing Random Direction");
			m_cmbFacingDirection.Items.Add("Facing North East");
			m_cmbFacingDirection.Items.Add("Facing East");
			m_cmbFacingDirection.Items.Add("Facing South East");
			m_cmbFacingDirection.Items.Add("Facing South West");
			m_cmbFacingDirection.Items.Add("Facing West");
			m_cmbFacingDirection.Items.Add("Facing North West");
		}

		/// <summary>
		/// Removing the handler before adding it keeps a repeated Init from subscribing twice;
		/// calling the handler directly picks up the map that is already active. The sorted unit
		/// type list then gets its first entry preselected, if there is one.
		/// </summary>
		public void Init(MapEditorUI editor) {
			m_Editor = editor;
			m_Editor.MapChanged -= m_Editor_MapChanged;
			m_Editor.MapChanged += m_Editor_MapChanged;
			m_Editor_MapChanged(null, EventArgs.Empty);

			UnitTypeEntry uTypeEntry;
			m_cmbUnitType.BeginUpdate();
			m_cmbUnitType.Items.Clear();
			if (Program.Mod.UnitTypes != null) {
				foreach (UnitTypeInfo unitType in Program.Mod.UnitTypes) {
					uTypeEntry = new UnitTypeEntry();
					uTypeEntry.Name = unitType.Name;
					uTypeEntry.ID = unitType.ID;
					m_cmbUnitType.Items.Add(uTypeEntry);
				}
			}
			if (m_cmbUnitType.Items.Count > 0) {
				m_cmbUnitType.SelectedIndex = 0;
			}
			m_cmbUnitType.EndUpdate();
		}

		#region IMapEditorTool Members

		/// <summary>
		/// Events are hooked only on the change from inactive with a map loaded; with no map the
		/// tool still counts as active, but UpdateUI then leaves every control disabled.
		/// </summary>
		public void Activate() {
			if (!m_bActive && m_Map != null) {
				m_MapView.SelectionStyle = m_SelectionStyle;
				m_MapView.Selection.Updated += OnPlotSelectionChanged;
				m_MapView.SelectedUnitChanged += OnSelectedUnitChanged;
				m_MapView.SelectionStyleChanged += OnSelectionStyleChanged;
				m_Map.CommandManager.CommandRun += OnCommandRun;
				// Unit rendering is switched on if it was off, so units the tool places or selects
				// can be seen; the filter is read, changed and assigned back.
				if (!m_MapView.MapRenderFilter.RenderUnits) {
					MapRenderFilter renderFilter = m_MapView.MapRenderFilter;
					renderFilter.RenderUnits = true;
					m_MapView.MapRenderFilter = renderFilter;
				}
				UpdatePlayerList();
			}
			m_bActive = true;
			UpdateUI();
		}

		/// <summary>
		/// Clears the selected unit and gives up the selection style only when it is still this
		/// tool's own, so a style installed by another tool is left in place.
		/// </summary>
		public void Deactivate() {
			if (m_bActive && m_Map != null) {
				m_MapView.Selection.Updated -= OnPlotSelectionChanged;
				m_MapView.SelectedUnitChanged -= OnSelectedUnitChanged;
				m_MapView.SelectionStyleChanged -= OnSelectionStyleChanged;
				m_Map.CommandManager.CommandRun -= OnCommandRun;
				m_MapView.SelectedUnit = null;
				if (m_MapView.SelectionStyle == m_SelectionStyle) {
					m_MapView.SelectionStyle = null;
				}
			}
			m_bActive = false;
			UpdateUI();
		}

		#endregion

		/// <summary>
		/// The tool is deactivated before the fields switch, so handlers come off the old view and
		/// map, and then it is reactivated against the new ones.
		/// </summary>
		private void m_Editor_MapChanged(object sender, EventArgs e) {
			bool wasActive = m_bActive;
			if (wasActive) {
				Deactivate();
			}
			m_MapView = m_Editor.ActiveMapView;
			m_Map = m_Editor.ActiveMap;
			if (wasActive) {
				Activate();
			}
		}

		/// <summary>
		/// Only the first selected plot is used, and the selection is cleared afterwards so the
		/// next click on the same plot is seen again; an empty selection does nothing.
		/// </summary>
		private void OnPlotSelectionChanged(object sender, EventArgs args) {
			if (m_MapView.Selection.Size > 0) {
				if (m_radCreate.Checked) {
					// Create mode: add a unit
					Plop(m_MapView.Selection.GetAt(0));
				}
				else {
					// Edit mode: select a unit
					m_MapView.SelectUnit();
				}
				m_MapView.Selection.Clear();
			}
		}

		private void OnSelectedUnitChanged(object sender, EventArgs args) {
			if (m_radEdit.Checked) {
				UpdateUI();
			}
		}

		/// <summary>
		/// Any other selection style being installed ends this tool's session.
		/// </summary>
		private void OnSelectionStyleChanged(object sender, EventArgs args) {
			Deactivate();
		}

		/// <summary>
		/// Any command run may add players or change the selected unit, so both owner lists and the
		/// edit controls are rebuilt.
		/// </summary>
		private void OnCommandRun(CommandManager sender) {
			UpdatePlayerList();
			UpdateUI();
		}

		/// <summary>
		/// Maps the owner combo index in three ranges: players first, then city states, then the
		/// barbarian entry. With 4 players and 2 city states, index 2 gives player 2, index 5 gives
		/// city state 1 and index 6 gives BarbarianPlayer. With no type or owner selected and an
		/// empty owner list, it offers to switch to the team editor.
		/// </summary>
		private void Plop(MapLocation plot) {
			if (m_Map != null) {
				UnitTypeEntry uTypeEntry = m_cmbUnitType.SelectedItem as UnitTypeEntry;
				int iIndex = m_cmbOwner.SelectedIndex;
				if (uTypeEntry != null && iIndex >= 0) {
					bool bCityState;
					uint ownerIndex;
					if (iIndex < m_Map.PlayerCount) {
						bCityState = false;
						ownerIndex = (uint)iIndex;
					} else if (iIndex < m_Map.PlayerCount + m_Map.CityStateCount) {
						bCityState = true;
						ownerIndex = ((uint)iIndex - m_Map.PlayerCount);
					} else {
						bCityState = false;
						ownerIndex = BarbarianPlayer;
					}
					m_Map.CommandManager.Do(new AddUnit(plot, uTypeEntry.ID,
												ownerIndex, bCityState));
				} else {
					if (m_cmbOwner.Items.Count == 0) {
						string message = "You need to add at least one player or city state before\n" +
								 "you can start adding units.  You can do this in the team\n" +
								 "editor.  Would you like to go there now?";
						DialogResult ret = MessageBox.Show(message, "No Players",
															 MessageBoxButtons.YesNo);
						if (ret == DialogResult.Yes) {
							UI.BuildScreen.ChangeEditor();
						}
					}
				}
			}
		}

		/// <summary>
		/// Leaving Edit mode drops the selected unit, so its edit controls are cleared.
		/// </summary>
		private void m_radCreate_CheckedChanged(object sender, System.EventArgs e) {
			m_MapView.SelectedUnit = null;
			UpdateUI();
		}

		private void m_radEdit_CheckedChanged(object sender, System.EventArgs e) {
			UpdateUI();
		}

		/// <summary>
		/// Sets which group is enabled from the mode and the selected unit; in Edit mode the unit's
		/// current data is read from the map by its ID.
		/// </summary>
		private void UpdateUI() {
			m_bUpdatingUI = true;
			if (m_bActive && m_Map != null) {
				m_radCreate.Enabled = true;
				m_radEdit.Enabled = true;
				if (m_radCreate.Checked) {
					m_grpCreate.Enabled = true;
					m_cmbOwner.Enabled = m_cmbOwner.Items.Count > 0;
					DisableEditUnitControls();
				}
				else {
					if (m_MapView.SelectedUnit != null) {
						UnitInfo unit = m_Map.GetUnit(m_MapView.SelectedUnit.UnitID);
						EnableEditUnitControls(unit, m_MapView.SelectedUnit.Plot);
					}
					else {
						DisableEditUnitControls();
						m_grpEdit.Text = "No Selected Unit";
					}
					m_grpCreate.Enabled = false;
				}
			}
			else {
				m_radCreate.Enabled = false;
				m_radEdit.Enabled = false;
				m_grpCreate.Enabled = false;
				DisableEditUnitControls();
			}
			m_bUpdatingUI = false;
		}

		/// <summary>
		/// Health is stored as a 0–1 fraction and shown as a percent, so 0.75 displays as "75". A
		/// barbarian owner selects the last owner entry, and a city state owner is offset by
		/// PlayerCount. An index the combo rejects is logged and leaves no owner selected.
		/// </summary>
		private void EnableEditUnitControls(UnitInfo unit, MapLocation plot) {
			m_grpEdit.Enabled = true;
			m_grpEdit.Text = unit.Name;
			m_txtCustomName.Text = unit.CustomName;
			m_txtHealth.Text = (unit.Health * 100).ToString();
			m_txtExperience.Text = unit.Experience.ToString();
			m_chkFortified.Checked = unit.Fortified;
			m_chkEmbarked.Checked = unit.Embarked;
			m_chkGarrisoned.Checked = unit.Garrisoned;
			m_cmbFacingDirection.SelectedIndex = (int)unit.FacingDirection;

			if (m_Map != null) {
				try {
					if (unit.Barbarian) {
						m_cmbEditOwner.SelectedIndex = m_cmbEditOwner.Items.Count - 1;
					}
					else if (unit.OwnerCityState) {
						m_cmbEditOwner.SelectedIndex = (int)(unit.Owner + m_Map.PlayerCount);
					}
					else {
						m_cmbEditOwner.SelectedIndex = (int)unit.Owner;
					}
				} catch(Exception exception) {
					Telterex.Framework.ErrorHandling.Error(exception,
							Telterex.Framework.ErrorLevel.HandleInternally);
					m_cmbEditOwner.SelectedIndex = -1;
				}

				// Embarked can be toggled only on a water terrain, or when the unit is already
				// embarked so it can be cleared; a terrain type beyond the mod's table counts as
				// not water.
				bool bCanBeEmbarked = false;
				uint terrainType = m_Map.GetTerrainType(plot);
				if (terrainType < m_Map.Mod.TerrainTypes.Length) {
					bCanBeEmbarked = m_Map.Mod.TerrainTypes[terrainType].Water;
				}
				m_chkEmbarked.Enabled = bCanBeEmbarked || unit.Embarked;

				// Garrisoned is enabled when the plot holds a valid city with the unit's owner and
				// the same city-state flag, or when the unit is already garrisoned.
				CityInfo city = m_Map.GetCity(plot);
				m_chkGarrisoned.Enabled = (city.Valid && city.Owner == unit.Owner && city.CityState == unit.OwnerCityState)
					|| unit.Garrisoned;
			} else {
				m_cmbEditOwner.SelectedIndex = -1;
				m_chkEmbarked.Enabled = false;
				m_chkGarrisoned.Enabled = false;
			}
		}

		private void DisableEditUnitControls() {
			m_grpEdit.Enabled = false;
			m_grpEdit.Text = String.Empty;
			m_txtCustomName.Text = String.Empty;
			m_txtHealth.Text = String.Empty;
			m_txtExperience.Text = String.Empty;
			m_chkFortified.Checked = false;
			m_chkEmbarked.Checked = false;
			m_chkGarrisoned.Checked = false;
			m_cmbEditOwner.SelectedIndex = -1;
			m_cmbFacingDirection.SelectedIndex = -1;
		}

		/// <summary>
		/// Rebuilds the owner list as player names, then city state names, then the barbarian
		/// entry, restoring the previous selection by its text or falling back to index 0. The edit
		/// owner combo gets the same items so both share the index layout used by Plop and
		/// m_cmbEditOwner_SelectedIndexChanged.
		/// </summary>
		private void UpdatePlayerList() {
			if (m_Map != null) {
				m_cmbOwner.BeginUpdate();
				string oldSelectedItem = m_cmbOwner.SelectedItem as string;
				m_cmbOwner.Items.Clear();
				uint totalPlayers = m_Map.PlayerCount + m_Map.CityStateCount;
				for (int i = 0; i < totalPlayers; ++i) {
					string text;
					if (i < m_Map.PlayerCount) {
						text = UI.TeamEditor.GetPlayerName((uint)i);
					} else {
						text = UI.TeamEditor.GetCityStateName((uint)i - m_Map.PlayerCount);
					}
					m_cmbOwner.Items.Add(text);
				}
				m_cmbOwner.Items.Add("Barbarian Player");
				if (m_cmbOwner.Items.Count == 0) {
					m_cmbOwner.Enabled = false;
				} else {
					m_cmbOwner.Enabled = m_radCreate.Checked;
					m_cmbOwner.SelectedItem = oldSelectedItem;
					if (m_cmbOwner.SelectedIndex == -1) {
						m_cmbOwner.SelectedIndex = 0;
					}
				}
				m_cmbOwner.EndUpdate();

				m_cmbEditOwner.BeginUpdate();
				m_cmbEditOwner.Items.Clear();
				for (int i = 0; i < m_cmbOwner.Items.Count; ++i) {
					m_cmbEditOwner.Items.Add(m_cmbOwner.Items[i]);
				}
				m_cmbEditOwner.EndUpdate();
			}
		}

		/// <summary>
		/// Each property handler copies the unit's current data, changes one field and sends it as
		/// a single EditUnit command.
		/// </summary>
		private void m_chkFortified_CheckedChanged(object sender, System.EventArgs e) {
			if (m_Map != null && m_MapView.SelectedUnit != null && !m_bUpdatingUI) {
				uint unitID = m_MapView.SelectedUnit.UnitID;
				EditUnit.Data data = new EditUnit.Data(m_Map.GetUnit(unitID));
				data.Fortified = m_chkFortified.Checked;
				m_Map.CommandManager.Do(new EditUnit(unitID, data));
			}
		}

		private void m_chkEmbarked_CheckedChanged(object sender, System.EventArgs e) {
			if (m_Map != null && m_MapView.SelectedUnit != null && !m_bUpdatingUI) {
				uint unitID = m_MapView.SelectedUnit.UnitID;
				EditUnit.Data data = new EditUnit.Data(m_Map.GetUnit(unitID));
				data.Embarked = m_chkEmbarked.Checked;
				m_Map.CommandManager.Do(new EditUnit(unitID, data));
			}
		}

		private void m_chkGarrisoned_CheckedChanged(object sender, System.EventArgs e) {
			if (m_Map != null && m_MapView.SelectedUnit != null && !m_bUpdatingUI) {
				uint unitID = m_MapView.SelectedUnit.UnitID;
				EditUnit.Data data = new EditUnit.Data(m_Map.GetUnit(unitID));
				data.Garrisoned = m_chkGarrisoned.Checked;
				m_Map.CommandManager.Do(new EditUnit(unitID, data));
			}
		}

		/// <summary>
		/// Index -1 occurs when DisableEditUnitControls clears the combo and is not sent.
		/// </summary>
		private void m_cmbFacingDirection_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (m_Map != null && m_MapView.SelectedUnit != null && !m_bUpdatingUI &&
					m_cmbFacingDirection.SelectedIndex != -1) {
				uint unitID = m_MapView.SelectedUnit.UnitID;
				EditUnit.Data data = new EditUnit.Data(m_Map.GetUnit(unitID));
				data.FacingDirection = (uint)m_cmbFacingDirection.SelectedIndex;
				m_Map.CommandManager.Do(new EditUnit(unitID, data));
			}
		}

		private void m_txtCustomName_TextChanged(object sender, System.EventArgs e) {
			if (m_Map != null && !m_bUpdatingUI && m_MapView.SelectedUnit != null) {
				uint unitID = m_MapView.SelectedUnit.UnitID;
				m_Map.CommandManager.Do(new SetUnitName(unitID, m_txtCustomName.Text));
			}
		}

		/// <summary>
		/// Accepts 0 to 100 and divides by 100, so "50" becomes 0.5; anything else turns the text
		/// red and sends nothing.
		/// </summary>
		private void m_txtHealth_TextChanged(object sender, System.EventArgs e) {
			if (m_Map != null && !m_bUpdatingUI && m_MapView.SelectedUnit != null) {
				float newHealthUnnormalized;
				bool success = float.TryParse(m_txtHealth.Text, out newHealthUnnormalized);
				if (success && newHealthUnnormalized >= 0 && newHealthUnnormalized <= 100) {
					m_txtHealth.ForeColor = SystemColors.ControlText;
					uint unitID = m_MapView.SelectedUnit.UnitID;
					EditUnit.Data data = new EditUnit.Data(m_Map.GetUnit(unitID));
					data.Health = newHealthUnnormalized / 100;
					m_Map.CommandManager.Do(new EditUnit(unitID, data));
				} else {
					m_txtHealth.ForeColor = Color.Red;
				}
			}
		}

		/// <summary>
		/// On leaving, the text is rewritten from the unit's stored health, so an invalid or
		/// partial entry is replaced by the value actually in the map.
		/// </summary>
		private void m_txtHealth_Leave(object sender, System.EventArgs e) {
			m_txtHealth.ForeColor = SystemColors.ControlText;
			if (m_Map != null && m_MapView.SelectedUnit != null && m_txtHealth.Enabled) {
				UnitInfo unitInfo = m_Map.GetUnit(m_MapView.SelectedUnit.UnitID);
				m_txtHealth.Text = (unitInfo.Health * 100).ToString();
			}
		}

		/// <summary>
		/// Only text that parses as an unsigned integer is sent; negative or fractional values turn
		/// red.
		/// </summary>
		private void m_txtExperience_TextChanged(object sender, System.EventArgs e) {
			if (m_Map != null && !m_bUpdatingUI && m_MapView.SelectedUnit != null) {
				uint newXP;
				bool success = uint.TryParse(m_txtExperience.Text, out newXP);
				if (success) {
					m_txtExperience.ForeColor = SystemColors.ControlText;
					uint unitID = m_MapView.SelectedUnit.UnitID;
					EditUnit.Data data = new EditUnit.Data(m_Map.GetUnit(unitID));
					data.Experience = newXP;
					m_Map.CommandManager.Do(new EditUnit(unitID, data));
				} else {
					m_txtExperience.ForeColor = Color.Red;
				}
			}
		}

		/// <summary>
		/// Replaces any rejected experience text with the unit's stored value when focus leaves.
		/// </summary>
		private void m_txtExperience_Leave(object sender, System.EventArgs e) {
			m_txtExperience.ForeColor = SystemColors.ControlText;
			if (m_Map != null && m_MapView.SelectedUnit != null && m_txtExperience.Enabled) {
				UnitInfo unitInfo = m_Map.GetUnit(m_MapView.SelectedUnit.UnitID);
				m_txtExperience.Text = unitInfo.Experience.ToString();
			}
		}

		/// <summary>
		/// Uses the same three-range index mapping as Plop, so a city state index is reduced by
		/// PlayerCount before it is sent.
		/// </summary>
		private void m_cmbEditOwner_SelectedIndexChanged(object sender, EventArgs e) {
			if (m_Map != null && !m_bUpdatingUI && m_MapView.SelectedUnit != null &&
					m_cmbEditOwner.SelectedIndex >= 0) {
				int iIndex = m_cmbEditOwner.SelectedIndex;
				bool bCityState;
				uint ownerIndex;
				if (iIndex < m_Map.PlayerCount) {
					bCityState = false;
					ownerIndex = (uint)iIndex;
				} else if (iIndex < m_Map.PlayerCount + m_Map.CityStateCount) {
					bCityState = true;
					ownerIndex = (uint)iIndex - m_Map.PlayerCount;
				} else {
					bCityState = false;
					ownerIndex = BarbarianPlayer;
				}

				m_Map.CommandManager.Do(new EditUnitOwner(
					m_MapView.SelectedUnit.UnitID, ownerIndex, bCityState));
			}
		}

		/// <summary>
		/// The shared promotion dialog is pointed at the selected unit and shown modally.
		/// </summary>
		private void m_btnEditPromotions_Click(object sender, System.EventArgs e) {
			if (m_Map != null && m_MapView.SelectedUnit != null) {
				m_PromotionEditor.SetUnit(m_Map, m_MapView.SelectedUnit.UnitID);
				m_PromotionEditor.ShowDialog();
			}
		}

		/// <summary>
		/// The selection is cleared after the RemoveUnit command so edit controls no longer refer
		/// to the removed unit.
		/// </summary>
		private void m_btnDelete_Click(object sender, System.EventArgs e) {
			if (m_Map != null && m_MapView.SelectedUnit != null) {
				MapLocation plot = m_MapView.SelectedUnit.Plot;
				uint unitID = m_MapView.SelectedUnit.UnitID;
				m_Map.CommandManager.Do(new RemoveUnit(plot, unitID));
				m_MapView.SelectedUnit = null;
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Builds the layout and wires the change handlers; both groups and both radio buttons
		/// start disabled until UpdateUI runs, and Create starts checked.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_grpCreate = new System.Windows.Forms.GroupBox();
			this.m_cmbOwner = new System.Windows.Forms.ComboBox();
			this.m_cmbUnitType = new System.Windows.Forms.ComboBox();
			this.m_grpEdit = new System.Windows.Forms.GroupBox();
			this.m_cmbEditOwner = new System.Windows.Forms.ComboBox();
			this.m_lblCustomName = new System.Windows.Forms.Label();
			this.m_txtCustomName = new System.Windows.Forms.TextBox();
			this.m_btnEditPromotions = new System.Windows.Forms.Button();
			this.m_txtExperience = new System.Windows.Forms.TextBox();
			this.m_lblExperience = new System.Windows.Forms.Label();
			this.m_chkGarrisoned = new System.Windows.Forms.CheckBox();
			this.m_chkEmbarked = new System.Windows.Forms.CheckBox();
			this.m_btnDelete = new System.Windows.Forms.Button();
			this.m_chkFortified = new System.Windows.Forms.CheckBox();
			this.m_cmbFacingDirection = new System.Windows.Forms.ComboBox();
			this.m_txtHealth = new System.Windows.Forms.TextBox();
			this.m_lblHealth = new System.Windows.Forms.Label();
			this.m_radCreate = new System.Windows.Forms.RadioButton();
			this.m_radEdit = new System.Windows.Forms.RadioButton();
			this.m_grpCreate.SuspendLayout();
			this.m_grpEdit.SuspendLayout();
			this.SuspendLayout();
			//
			// m_grpCreate
			//
			this.m_grpCreate.Controls.Add(this.m_cmbOwner);
			this.m_grpCreate.Controls.Add(this.m_cmbUnitType);
			this.m_grpCreate.Enabled = false;
			this.m_grpCreate.Location = new System.Drawing.Point(13, 39);
			this.m_grpCreate.Name = "m_grpCreate";
			this.m_grpCreate.Size = new System.Drawing.Size(190, 80);
			this.m_grpCreate.TabIndex = 0;
			this.m_grpCreate.TabStop = false;
			//
			// m_cmbOwner
			//
			this.m_cmbOwner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbOwner.FormattingEnabled = true;
			this.m_cmbOwner.Location = new System.Drawing.Point(6, 46);
			this.m_cmbOwner.Name = "m_cmbOwner";
			this.m_cmbOwner.Size = new System.Drawing.Size(171, 21);
			this.m_cmbOwner.TabIndex = 1;
			//
			// m_cmbUnitType
			//
			this.m_cmbUnitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbUnitType.FormattingEnabled = true;
			this.m_cmbUnitType.Location = new System.Drawing.Point(6, 19);
			this.m_cmbUnitType.Name = "m_cmbUnitType";
			this.m_cmbUnitType.Size = new System.Drawing.Size(171, 21);
			this.m_cmbUnitType.Sorted = true;
			this.m_cmbUnitType.TabIndex = 0;
			//
			// m_grpEdit
			//
			this.m_grpEdit.Controls.Add(this.m_cmbEditOwner);
			this.m_grpEdit.Controls.Add(this.m_lblCustomName);
			this.m_grpEdit.Controls.Add(this.m_txtCustomName);
			this.m_grpEdit.Controls.Add(this.m_btnEditPromotions);
			this.m_grpEdit.Controls.Add(this.m_txtExperience);
			this.m_grpEdit.Controls.Add(this.m_lblExperience);
			this.m_grpEdit.Controls.Add(this.m_chkGarrisoned);
			this.m_grpEdit.Controls.Add(this.m_chkEmbarked);
			this.m_grpEdit.Controls.Add(this.m_btnDelete);
			this.m_grpEdit.Controls.Add(this.m_chkFortified);
			this.m_grpEdit.Controls.Add(this.m_cmbFacingDirection);
			this.m_grpEdit.Controls.Add(this.m_txtHealth);
			this.m_grpEdit.Controls.Add(this.m_lblHealth);
			this.m_grpEdit.Enabled = false;
			this.m_grpEdit.Location = new System.Drawing.Point(13, 148);
			this.m_grpEdit.Name = "m_grpEdit";
			this.m_grpEdit.Size = new System.Drawing.Size(190, 291);
			this.m_grpEdit.TabIndex = 1;
			this.m_grpEdit.TabStop = false;
			//
			// m_cmbEditOwner
			//
			this.m_cmbEditOwner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbEditOwner.FormattingEnabled = true;
			this.m_cmbEditOwner.Location = new System.Drawing.Point(17, 97);
			this.m_cmbEditOwner.Name = "m_cmbEditOwner";
			this.m_cmbEditOwner.Size = new System.Drawing.Size(160, 21);
			this.m_cmbEditOwner.TabIndex = 3;
			this.m_cmbEditOwner.SelectedIndexChanged += new System.EventHandler(this.m_cmbEditOwner_SelectedIndexChanged);
			//
			// m_lblCustomName
			//
			this.m_lblCustomName.AutoSize = true;
			this.m_lblCustomName.Location = new System.Drawing.Point(21, 19);
			this.m_lblCustomName.Name = "m_lblCustomName";
			this.m_lblCustomName.Size = new System.Drawing.Size(38, 13);
			this.m_lblCustomName.TabIndex = 11;
			this.m_lblCustomName.Text = "Name:";
			//
			// m_txtCustomName
			//
			this.m_txtCustomName.Location = new System.Drawing.Point(65, 16);
			this.m_txtCustomName.MaxLength = 60;
			this.m_txtCustomName.Name = "m_txtCustomName";
			this.m_txtCustomName.Size = new System.Drawing.Size(96, 20);
			this.m_txtCustomName.TabIndex = 0;
			this.m_txtCustomName.TextChanged += new System.EventHandler(this.m_txtCustomName_TextChanged);
			//
			// m_btnEditPromotions
			//
			this.m_btnEditPromotions.Location = new System.Drawing.Point(17, 225);
			this.m_btnEditPromotions.Name = "m_btnEditPromotions";
			this.m_btnEditPromotions.Size = new System.Drawing.Size(117, 24);
			this.m_btnEditPromotions.TabIndex = 8;
			this.m_btnEditPromotions.Text = "Select Promotions";
			this.m_btnEditPromotions.UseVisualStyleBackColor = true;
			this.m_btnEditPromotions.Click += new System.EventHandler(this.m_btnEditPromotions_Click);
			//
			// m_txtExperience
			//
			this.m_txtExperience.Location = new System.Drawing.Point(85, 71);
			this.m_txtExperience.Name = "m_txtExperience";
			this.m_txtExperience.Size = new System.Drawing.Size(76, 20);
			this.m_txtExperience.TabIndex = 2;
			this.m_txtExperience.TextChanged += new System.EventHandler(this.m_txtExperience_TextChanged);
			this.m_txtExperience.Leave += new System.EventHandler(this.m_txtExperience_Leave);
			//
			// m_lblExperience
			//
			this.m_lblExperience.AutoSize = true;
			this.m_lblExperience.Location = new System.Drawing.Point(21, 74);
			this.m_lblExperience.Name = "m_lblExperience";
			this.m_lblExperience.Size = new System.Drawing.Size(63, 13);
			this.m_lblExperience.TabIndex = 7;
			this.m_lblExperience.Text = "Experience:";
			//
			// m_chkGarrisoned
			//
			this.m_chkGarrisoned.AutoSize = true;
			this.m_chkGarrisoned.Location = new System.Drawing.Point(17, 175);
			this.m_chkGarrisoned.Name = "m_chkGarrisoned";
			this.m_chkGarrisoned.Size = new System.Drawing.Size(77, 17);
			this.m_chkGarrisoned.TabIndex = 6;
			this.m_chkGarrisoned.Text = "Garrisoned";
			this.m_chkGarrisoned.UseVisualStyleBackColor = true;
			this.m_chkGarrisoned.CheckedChanged += new System.EventHandler(this.m_chkGarrisoned_CheckedChanged);
			//
			// m_chkEmbarked
			//
			this.m_chkEmbarked.AutoSize = true;
			this.m_chkEmbarked.Location = new System.Drawing.Point(17, 152);
			this.m_chkEmbarked.Name = "m_chkEmbarked";
			this.m_chkEmbarked.Size = new System.Drawing.Size(74, 17);
			this.m_chkEmbarked.TabIndex = 5;
			this.m_chkEmbarked.Text = "Embarked";
			this.m_chkEmbarked.UseVisualStyleBackColor = true;
			this.m_chkEmbarked.CheckedChanged += new System.EventHandler(this.m_chkEmbarked_CheckedChanged);
			//
			// m_btnDelete
			//
			this.m_btnDelete.Location = new System.Drawing.Point(17, 255);
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Size = new System.Drawing.Size(117, 24);
			this.m_btnDelete.TabIndex = 9;
			this.m_btnDelete.Text = "Delete Selected Unit";
			this.m_btnDelete.UseVisualStyleBackColor = true;
			this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
			//
			// m_chkFortified
			//
			this.m_chkFortified.AutoSize = true;
			this.m_chkFortified.Location = new System.Drawing.Point(17, 131);
			this.m_chkFortified.Name = "m_chkFortified";
			this.m_chkFortified.Size = new System.Drawing.Size(63, 17);
			this.m_chkFortified.TabIndex = 4;
			this.m_chkFortified.Text = "Fortified";
			this.m_chkFortified.UseVisualStyleBackColor = true;
			this.m_chkFortified.CheckedChanged += new System.EventHandler(this.m_chkFortified_CheckedChanged);
			//
			// m_cmbFacingDirection
			//
			this.m_cmbFacingDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbFacingDirection.FormattingEnabled = true;
			this.m_cmbFacingDirection.Location = new System.Drawing.Point(17, 198);
			this.m_cmbFacingDirection.Name = "m_cmbFacingDirection";
			this.m_cmbFacingDirection.Size = new System.Drawing.Size(160, 21);
			this.m_cmbFacingDirection.TabIndex = 7;
			this.m_cmbFacingDirection.SelectedIndexChanged += new System.EventHandler(this.m_cmbFacingDirection_SelectedIndexChanged);
			//
			// m_txtHealth
			//
			this.m_txtHealth.Location = new System.Drawing.Point(85, 45);
			this.m_txtHealth.Name = "m_txtHealth";
			this.m_txtHealth.Size = new System.Drawing.Size(76, 20);
			this.m_txtHealth.TabIndex = 1;
			this.m_txtHealth.TextChanged += new System.EventHandler(this.m_txtHealth_TextChanged);
			this.m_txtHealth.Leave += new System.EventHandler(this.m_txtHealth_Leave);
			//
			// m_lblHealth
			//
			this.m_lblHealth.AutoSize = true;
			this.m_lblHealth.Location = new System.Drawing.Point(21, 48);
			this.m_lblHealth.Name = "m_lblHealth";
			this.m_lblHealth.Size = new System.Drawing.Size(58, 13);
			this.m_lblHealth.TabIndex = 0;
			this.m_lblHealth.Text = "Health (%):";
			//
			// m_radCreate
			//
			this.m_radCreate.AutoSize = true;
			this.m_radCreate.Checked = true;
			this.m_radCreate.Enabled = false;
			this.m_radCreate.Location = new System.Drawing.Point(13, 16);
			this.m_radCreate.Name = "m_radCreate";
			this.m_radCreate.Size = new System.Drawing.Size(56, 17);
			this.m_radCreate.TabIndex = 2;
			this.m_radCreate.TabStop = true;
			this.m_radCreate.Text = "Create";
			this.m_radCreate.UseVisualStyleBackColor = true;
			this.m_radCreate.CheckedChanged += new System.EventHandler(this.m_radCreate_CheckedChanged);
			//
			// m_radEdit
			//
			this.m_radEdit.AutoSize = true;
			this.m_radEdit.Enabled = false;
			this.m_radEdit.Location = new System.Drawing.Point(13, 125);
			this.m_radEdit.Name = "m_radEdit";
			this.m_radEdit.Size = new System.Drawing.Size(43, 17);
			this.m_radEdit.TabIndex = 3;
			this.m_radEdit.Text = "Edit";
			this.m_radEdit.UseVisualStyleBackColor = true;
			this.m_radEdit.CheckedChanged += new System.EventHandler(this.m_radEdit_CheckedChanged);
			//
			// UnitEditor
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_radEdit);
			this.Controls.Add(this.m_radCreate);
			this.Controls.Add(this.m_grpEdit);
			this.Controls.Add(this.m_grpCreate);
			this.Name = "UnitEditor";
			this.Size = new System.Drawing.Size(271, 468);
			this.m_grpCreate.ResumeLayout(false);
			this.m_grpEdit.ResumeLayout(false);
			this.m_grpEdit.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
