/*
 * A tab of the map editor for the active map's players, city states, teams and scenario settings.
 * Init reads the current mod (Program.Mod) into lookup tables and pickers, and hooks the editor's
 * MapChanged event so m_Map follows the active map. While active, the control listens to the map's
 * CommandManager, and every command that runs triggers UpdateUI, which reloads all controls from
 * the map. Each user edit is sent as a command object through m_Map.CommandManager.Do rather than
 * written to the map directly, so the next refresh is what brings it back to the screen. The
 * m_bUpdating* flags are raised while UpdateX methods fill controls, so the change handlers those
 * assignments fire don't issue commands. Expected call order is constructor, then Init, then
 * Activate; Deactivate drops the listener.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WorldBuilderEngine;
using WorldBuilderEngine.Commands;
using Telterex.Framework;

namespace WorldBuilder
{
    public class TeamEditor : UserControl, IMapEditorTool
    {
        /// <summary>
        /// Display text for each diplomacy kind, indexed by the DiplomacyType value; its order sets
        /// the order of m_cmbDiplomacy's items, so every DiplomacyType value used in the
        /// constructor must be below 5.
        /// </summary>
        private readonly string[] m_DiplomacyStrings = new string[5];

        private IContainer components;

        private ListView m_lstPlayers;
        private GroupBox m_grpTeam;
        private GroupBox m_grpPlayer;
        private Button m_btnAddPlayer;
        private Button m_btnDeletePlayer;
        private ComboBox m_cmbCivilizations;
        private Label m_lblCivilizations;
        private Label m_lblTeamColor;
        private ComboBox m_cmbTeamColors;
        private TextBox m_txtGold;
        private Label m_lblGold;
        private CheckBox m_chkPlayable;
        private Label m_lblStartingEra;
        private ComboBox m_cmbStartingEra;
        private Label m_lblHandicap;
        private ComboBox m_cmbHandicap;
        private Label m_lblTeam;
        private ComboBox m_cmbTeam;
        private ComboBox m_cmbDiplomacy;
        private ListView m_lstDiplomacy;
        private Label m_lblDiplomacy;
        private TextBox m_txtTeamName;
        /// <summary>
        /// The selected tab decides whether the shared player and team panels act on players or on
        /// city states (see EditingCityStates).
        /// </summary>
        private TabControl m_PlayerTabControl;
        private TabPage m_PlayerTab;
        private TabPage m_CityStateTab;
        private ListView m_lstCityStates;
        private Button m_btnDeleteCityState;
        private Button m_btnAddCityState;
        private ColumnHeader columnHeader1;

        /// <summary>
        /// Keyed by civilization Type. The same instances fill m_cmbCivilizations, so looking up a
        /// player's CivType here gives the exact object to assign as SelectedItem; the entries
        /// don't override Equals, so a fresh copy would not match.
        /// </summary>
        private Dictionary<string, CivilizationEntry> m_CivilizationEntries = new Dictionary<string, CivilizationEntry>();
        /// <summary>
        /// Filled in Init but only copied into m_cmbCivilizations when the City States tab is
        /// chosen.
        /// </summary>
        private Dictionary<string, CivilizationEntry> m_CityStateEntries = new Dictionary<string, CivilizationEntry>();
        /// <summary>
        /// These tables map a stored Type string back to the instance shown in the matching picker,
        /// so UpdatePlayerInfo and UpdateGameOptions can reselect it.
        /// </summary>
        private Dictionary<string, GameSpeedEntry> m_GameSpeedEntries = new Dictionary<string, GameSpeedEntry>();
        private Dictionary<string, TeamColorEntry> m_TeamColorEntries = new Dictionary<string, TeamColorEntry>();
        private Dictionary<string, EraEntry> m_EraEntries = new Dictionary<string, EraEntry>();
        private Dictionary<string, HandicapEntry> m_HandicapEntries = new Dictionary<string, HandicapEntry>();

        /// <summary>
        /// One generator shared by the add-player and add-city-state buttons for picking a random,
        /// ideally unused, civilization type.
        /// </summary>
        private Random m_RandomCivPicker = new Random();

        private Button m_btnUp;
        private Button m_btnDown;
        private Button m_btnEditTechs;
        private Button m_btnEditPolicies;
        private GroupBox m_grpScenario;
        private Label m_lblDefaultSpeed;
        private ComboBox m_cmbDefaultSpeed;
        private Label m_lblStartYear;
        private ComboBox m_cmbStartYear;
        private TextBox m_txtStartYear;
        private Label m_lblVictoryTypes;
        private ListView m_lstVictoryTypes;
        private ListView m_lstGameOptions;
        private Label m_lblGameOptions;
        /// <summary>
        /// The three dialogs are built once and reused; each button click first points them at the
        /// map and team or player, then shows them modally.
        /// </summary>
        private TechEditor m_TechEditor = new TechEditor();
        private PolicyEditor m_PolicyEditor = new PolicyEditor();
        private TextBox m_txtMaxTurns;
        private Label m_lblMaxTurns;
        private Label m_lblCulture;
        private TextBox m_txtCulture;
        private Button m_btnCityStateInfluence;
        private CityStateInfluenceEditor m_CityStateInfluenceEditor = new CityStateInfluenceEditor();
        private Label m_lblCivName;
        private TextBox m_txtCivName;
        private Label m_lblLeaderName;
        private TextBox m_txtLeaderName;
        private GroupBox m_grpCustomNames;
        /// <summary>
        /// Releases the components container only on an explicit dispose; the base Control.Dispose
        /// then disposes the child controls in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out every child control and wires each event to its handler. The Player
        /// and Team group boxes start disabled until a valid selection exists, and the scenario
        /// controls start disabled until UpdateGameOptions sees a map. The civilization and team
        /// color pickers are Sorted, so their indices don't follow insertion order; code selects by
        /// item object, not by index. The team color picker is owner drawn through
        /// m_cmbTeamColors_DrawItem. m_cmbStartYear holds "BC" at index 0 and "AD" at index 1,
        /// which the start year handlers rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lstPlayers = new System.Windows.Forms.ListView();
            this.m_grpTeam = new System.Windows.Forms.GroupBox();
            this.m_btnEditTechs = new System.Windows.Forms.Button();
            this.m_txtTeamName = new System.Windows.Forms.TextBox();
            this.m_lblDiplomacy = new System.Windows.Forms.Label();
            this.m_lstDiplomacy = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.m_cmbDiplomacy = new System.Windows.Forms.ComboBox();
            this.m_grpPlayer = new System.Windows.Forms.GroupBox();
            this.m_btnCityStateInfluence = new System.Windows.Forms.Button();
            this.m_grpCustomNames = new System.Windows.Forms.GroupBox();
            this.m_txtLeaderName = new System.Windows.Forms.TextBox();
            this.m_lblCivName = new System.Windows.Forms.Label();
            this.m_lblLeaderName = new System.Windows.Forms.Label();
            this.m_txtCivName = new System.Windows.Forms.TextBox();
            this.m_lblCulture = new System.Windows.Forms.Label();
            this.m_txtCulture = new System.Windows.Forms.TextBox();
            this.m_btnEditPolicies = new System.Windows.Forms.Button();
            this.m_lblTeam = new System.Windows.Forms.Label();
            this.m_cmbTeam = new System.Windows.Forms.ComboBox();
            this.m_lblHandicap = new System.Windows.Forms.Label();
            this.m_cmbHandicap = new System.Windows.Forms.ComboBox();
            this.m_lblStartingEra = new System.Windows.Forms.Label();
            this.m_cmbStartingEra = new System.Windows.Forms.ComboBox();
            this.m_chkPlayable = new System.Windows.Forms.CheckBox();
            this.m_lblGold = new System.Windows.Forms.Label();
            this.m_txtGold = new System.Windows.Forms.TextBox();
            this.m_lblTeamColor = new System.Windows.Forms.Label();
            this.m_cmbTeamColors = new System.Windows.Forms.ComboBox();
            this.m_lblCivilizations = new System.Windows.Forms.Label();
            this.m_cmbCivilizations = new System.Windows.Forms.ComboBox();
            this.m_btnAddPlayer = new System.Windows.Forms.Button();
            this.m_btnDeletePlayer = new System.Windows.Forms.Button();
            this.m_PlayerTabControl = new System.Windows.Forms.TabControl();
            this.m_PlayerTab = new System.Windows.Forms.TabPage();
            this.m_btnDown = new System.Windows.Forms.Button();
            this.m_btnUp = new System.Windows.Forms.Button();
            this.m_CityStateTab = new System.Windows.Forms.TabPage();
            this.m_btnAddCityState = new System.Windows.Forms.Button();
            this.m_lstCityStates = new System.Windows.Forms.ListView();
            this.m_btnDeleteCityState = new System.Windows.Forms.Button();
            this.m_grpScenario = new System.Windows.Forms.GroupBox();
            this.m_txtMaxTurns = new System.Windows.Forms.TextBox();
            this.m_lblMaxTurns = new System.Windows.Forms.Label();
            this.m_lstGameOptions = new System.Windows.Forms.ListView();
            this.m_lblGameOptions = new System.Windows.Forms.Label();
            this.m_lstVictoryTypes = new System.Windows.Forms.ListView();
            this.m_lblVictoryTypes = new System.Windows.Forms.Label();
            this.m_cmbStartYear = new System.Windows.Forms.ComboBox();
            this.m_txtStartYear = new System.Windows.Forms.TextBox();
            this.m_lblStartYear = new System.Windows.Forms.Label();
            this.m_cmbDefaultSpeed = new System.Windows.Forms.ComboBox();
            this.m_lblDefaultSpeed = new System.Windows.Forms.Label();
            this.m_grpTeam.SuspendLayout();
            this.m_grpPlayer.SuspendLayout();
            this.m_grpCustomNames.SuspendLayout();
            this.m_PlayerTabControl.SuspendLayout();
            this.m_PlayerTab.SuspendLayout();
            this.m_CityStateTab.SuspendLayout();
            this.m_grpScenario.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lstPlayers
            // 
            this.m_lstPlayers.Location = new System.Drawing.Point(6, 35);
            this.m_lstPlayers.MultiSelect = false;
            this.m_lstPlayers.Name = "m_lstPlayers";
            this.m_lstPlayers.Size = new System.Drawing.Size(205, 369);
            this.m_lstPlayers.TabIndex = 0;
            this.m_lstPlayers.UseCompatibleStateImageBehavior = false;
            this.m_lstPlayers.View = System.Windows.Forms.View.List;
            this.m_lstPlayers.SelectedIndexChanged += new System.EventHandler(this.m_lstPlayers_SelectedIndexChanged);
            // 
            // m_grpTeam
            // 
            this.m_grpTeam.Controls.Add(this.m_btnEditTechs);
            this.m_grpTeam.Controls.Add(this.m_txtTeamName);
            this.m_grpTeam.Controls.Add(this.m_lblDiplomacy);
            this.m_grpTeam.Controls.Add(this.m_lstDiplomacy);
            this.m_grpTeam.Controls.Add(this.m_cmbDiplomacy);
            this.m_grpTeam.Enabled = false;
            this.m_grpTeam.Location = new System.Drawing.Point(543, 184);
            this.m_grpTeam.Name = "m_grpTeam";
            this.m_grpTeam.Size = new System.Drawing.Size(256, 442);
            this.m_grpTeam.TabIndex = 3;
            this.m_grpTeam.TabStop = false;
            this.m_grpTeam.Text = "Team";
            // 
            // m_btnEditTechs
            // 
            this.m_btnEditTechs.Location = new System.Drawing.Point(16, 411);
            this.m_btnEditTechs.Name = "m_btnEditTechs";
            this.m_btnEditTechs.Size = new System.Drawing.Size(113, 21);
            this.m_btnEditTechs.TabIndex = 3;
            this.m_btnEditTechs.Text = "Edit Techs";
            this.m_btnEditTechs.UseVisualStyleBackColor = true;
            this.m_btnEditTechs.Click += new System.EventHandler(this.m_btnEditTechs_Click);
            // 
            // m_txtTeamName
            // 
            this.m_txtTeamName.Location = new System.Drawing.Point(21, 29);
            this.m_txtTeamName.MaxLength = 30;
            this.m_txtTeamName.Name = "m_txtTeamName";
            this.m_txtTeamName.Size = new System.Drawing.Size(185, 20);
            this.m_txtTeamName.TabIndex = 0;
            this.m_txtTeamName.TextChanged += new System.EventHandler(this.m_txtTeamName_TextChanged);
            // 
            // m_lblDiplomacy
            // 
            this.m_lblDiplomacy.AutoSize = true;
            this.m_lblDiplomacy.Location = new System.Drawing.Point(13, 66);
            this.m_lblDiplomacy.Name = "m_lblDiplomacy";
            this.m_lblDiplomacy.Size = new System.Drawing.Size(59, 13);
            this.m_lblDiplomacy.TabIndex = 13;
            this.m_lblDiplomacy.Text = "Diplomacy:";
            // 
            // m_lstDiplomacy
            // 
            this.m_lstDiplomacy.CheckBoxes = true;
            this.m_lstDiplomacy.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.m_lstDiplomacy.GridLines = true;
            this.m_lstDiplomacy.Location = new System.Drawing.Point(19, 117);
            this.m_lstDiplomacy.MultiSelect = false;
            this.m_lstDiplomacy.Name = "m_lstDiplomacy";
            this.m_lstDiplomacy.Size = new System.Drawing.Size(187, 288);
            this.m_lstDiplomacy.TabIndex = 2;
            this.m_lstDiplomacy.UseCompatibleStateImageBehavior = false;
            this.m_lstDiplomacy.View = System.Windows.Forms.View.List;
            this.m_lstDiplomacy.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_lstDiplomacy_ItemChecked);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 200;
            // 
            // m_cmbDiplomacy
            // 
            this.m_cmbDiplomacy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbDiplomacy.FormattingEnabled = true;
            this.m_cmbDiplomacy.Location = new System.Drawing.Point(16, 82);
            this.m_cmbDiplomacy.Name = "m_cmbDiplomacy";
            this.m_cmbDiplomacy.Size = new System.Drawing.Size(190, 21);
            this.m_cmbDiplomacy.TabIndex = 1;
            this.m_cmbDiplomacy.SelectedIndexChanged += new System.EventHandler(this.m_cmbDiplomacy_SelectedIndexChanged);
            // 
            // m_grpPlayer
            // 
            this.m_grpPlayer.Controls.Add(this.m_btnCityStateInfluence);
            this.m_grpPlayer.Controls.Add(this.m_grpCustomNames);
            this.m_grpPlayer.Controls.Add(this.m_lblCulture);
            this.m_grpPlayer.Controls.Add(this.m_txtCulture);
            this.m_grpPlayer.Controls.Add(this.m_btnEditPolicies);
            this.m_grpPlayer.Controls.Add(this.m_lblTeam);
            this.m_grpPlayer.Controls.Add(this.m_cmbTeam);
            this.m_grpPlayer.Controls.Add(this.m_lblHandicap);
            this.m_grpPlayer.Controls.Add(this.m_cmbHandicap);
            this.m_grpPlayer.Controls.Add(this.m_lblStartingEra);
            this.m_grpPlayer.Controls.Add(this.m_cmbStartingEra);
            this.m_grpPlayer.Controls.Add(this.m_chkPlayable);
            this.m_grpPlayer.Controls.Add(this.m_lblGold);
            this.m_grpPlayer.Controls.Add(this.m_txtGold);
            this.m_grpPlayer.Controls.Add(this.m_lblTeamColor);
            this.m_grpPlayer.Controls.Add(this.m_cmbTeamColors);
            this.m_grpPlayer.Controls.Add(this.m_lblCivilizations);
            this.m_grpPlayer.Controls.Add(this.m_cmbCivilizations);
            this.m_grpPlayer.Enabled = false;
            this.m_grpPlayer.Location = new System.Drawing.Point(281, 184);
            this.m_grpPlayer.Name = "m_grpPlayer";
            this.m_grpPlayer.Size = new System.Drawing.Size(256, 442);
            this.m_grpPlayer.TabIndex = 2;
            this.m_grpPlayer.TabStop = false;
            this.m_grpPlayer.Text = "Player";
            // 
            // m_btnCityStateInfluence
            // 
            this.m_btnCityStateInfluence.Location = new System.Drawing.Point(128, 335);
            this.m_btnCityStateInfluence.Name = "m_btnCityStateInfluence";
            this.m_btnCityStateInfluence.Size = new System.Drawing.Size(113, 21);
            this.m_btnCityStateInfluence.TabIndex = 9;
            this.m_btnCityStateInfluence.Text = "City State Influence";
            this.m_btnCityStateInfluence.UseVisualStyleBackColor = true;
            this.m_btnCityStateInfluence.Click += new System.EventHandler(this.m_btnCityStateInfluence_Click);
            // 
            // m_grpCustomNames
            // 
            this.m_grpCustomNames.Controls.Add(this.m_txtLeaderName);
            this.m_grpCustomNames.Controls.Add(this.m_lblCivName);
            this.m_grpCustomNames.Controls.Add(this.m_lblLeaderName);
            this.m_grpCustomNames.Controls.Add(this.m_txtCivName);
            this.m_grpCustomNames.Location = new System.Drawing.Point(9, 362);
            this.m_grpCustomNames.Name = "m_grpCustomNames";
            this.m_grpCustomNames.Size = new System.Drawing.Size(241, 70);
            this.m_grpCustomNames.TabIndex = 10;
            this.m_grpCustomNames.TabStop = false;
            this.m_grpCustomNames.Text = "Custom Names";
            // 
            // m_txtLeaderName
            // 
            this.m_txtLeaderName.Location = new System.Drawing.Point(57, 16);
            this.m_txtLeaderName.Name = "m_txtLeaderName";
            this.m_txtLeaderName.Size = new System.Drawing.Size(141, 20);
            this.m_txtLeaderName.TabIndex = 0;
            this.m_txtLeaderName.TextChanged += new System.EventHandler(this.m_txtLeaderName_TextChanged);
            // 
            // m_lblCivName
            // 
            this.m_lblCivName.AutoSize = true;
            this.m_lblCivName.Location = new System.Drawing.Point(26, 45);
            this.m_lblCivName.Name = "m_lblCivName";
            this.m_lblCivName.Size = new System.Drawing.Size(25, 13);
            this.m_lblCivName.TabIndex = 20;
            this.m_lblCivName.Text = "Civ:";
            // 
            // m_lblLeaderName
            // 
            this.m_lblLeaderName.AutoSize = true;
            this.m_lblLeaderName.Location = new System.Drawing.Point(8, 19);
            this.m_lblLeaderName.Name = "m_lblLeaderName";
            this.m_lblLeaderName.Size = new System.Drawing.Size(43, 13);
            this.m_lblLeaderName.TabIndex = 18;
            this.m_lblLeaderName.Text = "Leader:";
            // 
            // m_txtCivName
            // 
            this.m_txtCivName.Location = new System.Drawing.Point(57, 38);
            this.m_txtCivName.Name = "m_txtCivName";
            this.m_txtCivName.Size = new System.Drawing.Size(141, 20);
            this.m_txtCivName.TabIndex = 1;
            this.m_txtCivName.TextChanged += new System.EventHandler(this.m_txtCivName_TextChanged);
            // 
            // m_lblCulture
            // 
            this.m_lblCulture.AutoSize = true;
            this.m_lblCulture.Location = new System.Drawing.Point(4, 293);
            this.m_lblCulture.Name = "m_lblCulture";
            this.m_lblCulture.Size = new System.Drawing.Size(43, 13);
            this.m_lblCulture.TabIndex = 16;
            this.m_lblCulture.Text = "Culture:";
            // 
            // m_txtCulture
            // 
            this.m_txtCulture.Location = new System.Drawing.Point(53, 290);
            this.m_txtCulture.Name = "m_txtCulture";
            this.m_txtCulture.Size = new System.Drawing.Size(98, 20);
            this.m_txtCulture.TabIndex = 6;
            this.m_txtCulture.TextChanged += new System.EventHandler(this.m_txtCulture_TextChanged);
            // 
            // m_btnEditPolicies
            // 
            this.m_btnEditPolicies.Location = new System.Drawing.Point(9, 335);
            this.m_btnEditPolicies.Name = "m_btnEditPolicies";
            this.m_btnEditPolicies.Size = new System.Drawing.Size(113, 21);
            this.m_btnEditPolicies.TabIndex = 8;
            this.m_btnEditPolicies.Text = "Edit Policies";
            this.m_btnEditPolicies.UseVisualStyleBackColor = true;
            this.m_btnEditPolicies.Click += new System.EventHandler(this.m_btnEditPolicies_Click);
            // 
            // m_lblTeam
            // 
            this.m_lblTeam.AutoSize = true;
            this.m_lblTeam.Location = new System.Drawing.Point(6, 211);
            this.m_lblTeam.Name = "m_lblTeam";
            this.m_lblTeam.Size = new System.Drawing.Size(37, 13);
            this.m_lblTeam.TabIndex = 12;
            this.m_lblTeam.Text = "Team:";
            // 
            // m_cmbTeam
            // 
            this.m_cmbTeam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTeam.FormattingEnabled = true;
            this.m_cmbTeam.Location = new System.Drawing.Point(9, 227);
            this.m_cmbTeam.Name = "m_cmbTeam";
            this.m_cmbTeam.Size = new System.Drawing.Size(126, 21);
            this.m_cmbTeam.TabIndex = 4;
            this.m_cmbTeam.SelectedIndexChanged += new System.EventHandler(this.m_cmbTeam_SelectedIndexChanged);
            // 
            // m_lblHandicap
            // 
            this.m_lblHandicap.AutoSize = true;
            this.m_lblHandicap.Location = new System.Drawing.Point(6, 163);
            this.m_lblHandicap.Name = "m_lblHandicap";
            this.m_lblHandicap.Size = new System.Drawing.Size(56, 13);
            this.m_lblHandicap.TabIndex = 10;
            this.m_lblHandicap.Text = "Handicap:";
            // 
            // m_cmbHandicap
            // 
            this.m_cmbHandicap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbHandicap.FormattingEnabled = true;
            this.m_cmbHandicap.Location = new System.Drawing.Point(9, 179);
            this.m_cmbHandicap.Name = "m_cmbHandicap";
            this.m_cmbHandicap.Size = new System.Drawing.Size(126, 21);
            this.m_cmbHandicap.TabIndex = 3;
            this.m_cmbHandicap.SelectedIndexChanged += new System.EventHandler(this.m_cmbHandicap_SelectedIndexChanged);
            // 
            // m_lblStartingEra
            // 
            this.m_lblStartingEra.AutoSize = true;
            this.m_lblStartingEra.Location = new System.Drawing.Point(6, 110);
            this.m_lblStartingEra.Name = "m_lblStartingEra";
            this.m_lblStartingEra.Size = new System.Drawing.Size(65, 13);
            this.m_lblStartingEra.TabIndex = 8;
            this.m_lblStartingEra.Text = "Starting Era:";
            // 
            // m_cmbStartingEra
            // 
            this.m_cmbStartingEra.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbStartingEra.FormattingEnabled = true;
            this.m_cmbStartingEra.Location = new System.Drawing.Point(9, 126);
            this.m_cmbStartingEra.Name = "m_cmbStartingEra";
            this.m_cmbStartingEra.Size = new System.Drawing.Size(126, 21);
            this.m_cmbStartingEra.TabIndex = 2;
            this.m_cmbStartingEra.SelectedIndexChanged += new System.EventHandler(this.m_cmbStartingEra_SelectedIndexChanged);
            // 
            // m_chkPlayable
            // 
            this.m_chkPlayable.AutoSize = true;
            this.m_chkPlayable.Location = new System.Drawing.Point(9, 316);
            this.m_chkPlayable.Name = "m_chkPlayable";
            this.m_chkPlayable.Size = new System.Drawing.Size(66, 17);
            this.m_chkPlayable.TabIndex = 7;
            this.m_chkPlayable.Text = "Playable";
            this.m_chkPlayable.UseVisualStyleBackColor = true;
            this.m_chkPlayable.CheckedChanged += new System.EventHandler(this.m_chkPlayable_CheckedChanged);
            // 
            // m_lblGold
            // 
            this.m_lblGold.AutoSize = true;
            this.m_lblGold.Location = new System.Drawing.Point(15, 267);
            this.m_lblGold.Name = "m_lblGold";
            this.m_lblGold.Size = new System.Drawing.Size(32, 13);
            this.m_lblGold.TabIndex = 5;
            this.m_lblGold.Text = "Gold:";
            // 
            // m_txtGold
            // 
            this.m_txtGold.Location = new System.Drawing.Point(53, 264);
            this.m_txtGold.Name = "m_txtGold";
            this.m_txtGold.Size = new System.Drawing.Size(98, 20);
            this.m_txtGold.TabIndex = 5;
            this.m_txtGold.TextChanged += new System.EventHandler(this.m_txtGold_TextChanged);
            this.m_txtGold.Leave += new System.EventHandler(this.m_txtGold_Leave);
            // 
            // m_lblTeamColor
            // 
            this.m_lblTeamColor.AutoSize = true;
            this.m_lblTeamColor.Location = new System.Drawing.Point(6, 66);
            this.m_lblTeamColor.Name = "m_lblTeamColor";
            this.m_lblTeamColor.Size = new System.Drawing.Size(64, 13);
            this.m_lblTeamColor.TabIndex = 3;
            this.m_lblTeamColor.Text = "Team Color:";
            // 
            // m_cmbTeamColors
            // 
            this.m_cmbTeamColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_cmbTeamColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTeamColors.FormattingEnabled = true;
            this.m_cmbTeamColors.Location = new System.Drawing.Point(9, 82);
            this.m_cmbTeamColors.Name = "m_cmbTeamColors";
            this.m_cmbTeamColors.Size = new System.Drawing.Size(175, 21);
            this.m_cmbTeamColors.Sorted = true;
            this.m_cmbTeamColors.TabIndex = 1;
            this.m_cmbTeamColors.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.m_cmbTeamColors_DrawItem);
            this.m_cmbTeamColors.SelectedIndexChanged += new System.EventHandler(this.m_cmbTeamColors_SelectedIndexChanged);
            // 
            // m_lblCivilizations
            // 
            this.m_lblCivilizations.AutoSize = true;
            this.m_lblCivilizations.Location = new System.Drawing.Point(6, 20);
            this.m_lblCivilizations.Name = "m_lblCivilizations";
            this.m_lblCivilizations.Size = new System.Drawing.Size(59, 13);
            this.m_lblCivilizations.TabIndex = 1;
            this.m_lblCivilizations.Text = "Civilization:";
            // 
            // m_cmbCivilizations
            // 
            this.m_cmbCivilizations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbCivilizations.FormattingEnabled = true;
            this.m_cmbCivilizations.Location = new System.Drawing.Point(9, 36);
            this.m_cmbCivilizations.Name = "m_cmbCivilizations";
            this.m_cmbCivilizations.Size = new System.Drawing.Size(126, 21);
            this.m_cmbCivilizations.Sorted = true;
            this.m_cmbCivilizations.TabIndex = 0;
            this.m_cmbCivilizations.SelectedIndexChanged += new System.EventHandler(this.m_cmbCivilizations_SelectedIndexChanged);
            // 
            // m_btnAddPlayer
            // 
            this.m_btnAddPlayer.Location = new System.Drawing.Point(146, 4);
            this.m_btnAddPlayer.Name = "m_btnAddPlayer";
            this.m_btnAddPlayer.Size = new System.Drawing.Size(31, 28);
            this.m_btnAddPlayer.TabIndex = 1;
            this.m_btnAddPlayer.Text = "+";
            this.m_btnAddPlayer.UseVisualStyleBackColor = true;
            this.m_btnAddPlayer.Click += new System.EventHandler(this.m_btnAddPlayer_Click);
            // 
            // m_btnDeletePlayer
            // 
            this.m_btnDeletePlayer.Location = new System.Drawing.Point(183, 4);
            this.m_btnDeletePlayer.Name = "m_btnDeletePlayer";
            this.m_btnDeletePlayer.Size = new System.Drawing.Size(28, 28);
            this.m_btnDeletePlayer.TabIndex = 2;
            this.m_btnDeletePlayer.Text = "-";
            this.m_btnDeletePlayer.UseVisualStyleBackColor = true;
            this.m_btnDeletePlayer.Click += new System.EventHandler(this.m_btnDeletePlayer_Click);
            // 
            // m_PlayerTabControl
            // 
            this.m_PlayerTabControl.Controls.Add(this.m_PlayerTab);
            this.m_PlayerTabControl.Controls.Add(this.m_CityStateTab);
            this.m_PlayerTabControl.Location = new System.Drawing.Point(19, 184);
            this.m_PlayerTabControl.Name = "m_PlayerTabControl";
            this.m_PlayerTabControl.SelectedIndex = 0;
            this.m_PlayerTabControl.Size = new System.Drawing.Size(256, 442);
            this.m_PlayerTabControl.TabIndex = 1;
            this.m_PlayerTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.m_PlayerTabControl_Selected);
            // 
            // m_PlayerTab
            // 
            this.m_PlayerTab.Controls.Add(this.m_btnDown);
            this.m_PlayerTab.Controls.Add(this.m_btnUp);
            this.m_PlayerTab.Controls.Add(this.m_lstPlayers);
            this.m_PlayerTab.Controls.Add(this.m_btnDeletePlayer);
            this.m_PlayerTab.Controls.Add(this.m_btnAddPlayer);
            this.m_PlayerTab.Location = new System.Drawing.Point(4, 22);
            this.m_PlayerTab.Name = "m_PlayerTab";
            this.m_PlayerTab.Padding = new System.Windows.Forms.Padding(3);
            this.m_PlayerTab.Size = new System.Drawing.Size(248, 416);
            this.m_PlayerTab.TabIndex = 0;
            this.m_PlayerTab.Text = "Players";
            this.m_PlayerTab.UseVisualStyleBackColor = true;
            // 
            // m_btnDown
            // 
            this.m_btnDown.Enabled = false;
            this.m_btnDown.Location = new System.Drawing.Point(60, 7);
            this.m_btnDown.Name = "m_btnDown";
            this.m_btnDown.Size = new System.Drawing.Size(45, 24);
            this.m_btnDown.TabIndex = 4;
            this.m_btnDown.Text = "Down";
            this.m_btnDown.UseVisualStyleBackColor = true;
            this.m_btnDown.Click += new System.EventHandler(this.m_btnDown_Click);
            // 
            // m_btnUp
            // 
            this.m_btnUp.Enabled = false;
            this.m_btnUp.Location = new System.Drawing.Point(6, 7);
            this.m_btnUp.Name = "m_btnUp";
            this.m_btnUp.Size = new System.Drawing.Size(48, 24);
            this.m_btnUp.TabIndex = 3;
            this.m_btnUp.Text = "Up";
            this.m_btnUp.UseVisualStyleBackColor = true;
            this.m_btnUp.Click += new System.EventHandler(this.m_btnUp_Click);
            // 
            // m_CityStateTab
            // 
            this.m_CityStateTab.Controls.Add(this.m_btnAddCityState);
            this.m_CityStateTab.Controls.Add(this.m_lstCityStates);
            this.m_CityStateTab.Controls.Add(this.m_btnDeleteCityState);
            this.m_CityStateTab.Location = new System.Drawing.Point(4, 22);
            this.m_CityStateTab.Name = "m_CityStateTab";
            this.m_CityStateTab.Padding = new System.Windows.Forms.Padding(3);
            this.m_CityStateTab.Size = new System.Drawing.Size(248, 416);
            this.m_CityStateTab.TabIndex = 1;
            this.m_CityStateTab.Text = "City States";
            this.m_CityStateTab.UseVisualStyleBackColor = true;
            // 
            // m_btnAddCityState
            // 
            this.m_btnAddCityState.Location = new System.Drawing.Point(146, 6);
            this.m_btnAddCityState.Name = "m_btnAddCityState";
            this.m_btnAddCityState.Size = new System.Drawing.Size(31, 28);
            this.m_btnAddCityState.TabIndex = 1;
            this.m_btnAddCityState.Text = "+";
            this.m_btnAddCityState.UseVisualStyleBackColor = true;
            this.m_btnAddCityState.Click += new System.EventHandler(this.m_btnAddCityState_Click);
            // 
            // m_lstCityStates
            // 
            this.m_lstCityStates.Location = new System.Drawing.Point(6, 36);
            this.m_lstCityStates.MultiSelect = false;
            this.m_lstCityStates.Name = "m_lstCityStates";
            this.m_lstCityStates.Size = new System.Drawing.Size(205, 318);
            this.m_lstCityStates.TabIndex = 0;
            this.m_lstCityStates.UseCompatibleStateImageBehavior = false;
            this.m_lstCityStates.View = System.Windows.Forms.View.List;
            this.m_lstCityStates.SelectedIndexChanged += new System.EventHandler(this.m_lstCityStates_SelectedIndexChanged);
            // 
            // m_btnDeleteCityState
            // 
            this.m_btnDeleteCityState.Location = new System.Drawing.Point(183, 6);
            this.m_btnDeleteCityState.Name = "m_btnDeleteCityState";
            this.m_btnDeleteCityState.Size = new System.Drawing.Size(28, 28);
            this.m_btnDeleteCityState.TabIndex = 2;
            this.m_btnDeleteCityState.Text = "-";
            this.m_btnDeleteCityState.UseVisualStyleBackColor = true;
            this.m_btnDeleteCityState.Click += new System.EventHandler(this.m_btnDeleteCityState_Click);
            // 
            // m_grpScenario
            // 
            this.m_grpScenario.Controls.Add(this.m_txtMaxTurns);
            this.m_grpScenario.Controls.Add(this.m_lblMaxTurns);
            this.m_grpScenario.Controls.Add(this.m_lstGameOptions);
            this.m_grpScenario.Controls.Add(this.m_lblGameOptions);
            this.m_grpScenario.Controls.Add(this.m_lstVictoryTypes);
            this.m_grpScenario.Controls.Add(this.m_lblVictoryTypes);
            this.m_grpScenario.Controls.Add(this.m_cmbStartYear);
            this.m_grpScenario.Controls.Add(this.m_txtStartYear);
            this.m_grpScenario.Controls.Add(this.m_lblStartYear);
            this.m_grpScenario.Controls.Add(this.m_cmbDefaultSpeed);
            this.m_grpScenario.Controls.Add(this.m_lblDefaultSpeed);
            this.m_grpScenario.Location = new System.Drawing.Point(20, 11);
            this.m_grpScenario.Name = "m_grpScenario";
            this.m_grpScenario.Size = new System.Drawing.Size(780, 167);
            this.m_grpScenario.TabIndex = 0;
            this.m_grpScenario.TabStop = false;
            this.m_grpScenario.Text = "Scenario";
            // 
            // m_txtMaxTurns
            // 
            this.m_txtMaxTurns.Enabled = false;
            this.m_txtMaxTurns.Location = new System.Drawing.Point(16, 136);
            this.m_txtMaxTurns.Name = "m_txtMaxTurns";
            this.m_txtMaxTurns.Size = new System.Drawing.Size(136, 20);
            this.m_txtMaxTurns.TabIndex = 3;
            this.m_txtMaxTurns.TextChanged += new System.EventHandler(this.m_txtMaxTurns_TextChanged);
            this.m_txtMaxTurns.Leave += new System.EventHandler(this.m_txtMaxTurns_Leave);
            // 
            // m_lblMaxTurns
            // 
            this.m_lblMaxTurns.AutoSize = true;
            this.m_lblMaxTurns.Location = new System.Drawing.Point(13, 120);
            this.m_lblMaxTurns.Name = "m_lblMaxTurns";
            this.m_lblMaxTurns.Size = new System.Drawing.Size(60, 13);
            this.m_lblMaxTurns.TabIndex = 17;
            this.m_lblMaxTurns.Text = "Max Turns:";
            // 
            // m_lstGameOptions
            // 
            this.m_lstGameOptions.CheckBoxes = true;
            this.m_lstGameOptions.Enabled = false;
            this.m_lstGameOptions.Location = new System.Drawing.Point(164, 37);
            this.m_lstGameOptions.Name = "m_lstGameOptions";
            this.m_lstGameOptions.Size = new System.Drawing.Size(420, 119);
            this.m_lstGameOptions.TabIndex = 4;
            this.m_lstGameOptions.UseCompatibleStateImageBehavior = false;
            this.m_lstGameOptions.View = System.Windows.Forms.View.List;
            this.m_lstGameOptions.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_lstGameOptions_ItemChecked);
            // 
            // m_lblGameOptions
            // 
            this.m_lblGameOptions.AutoSize = true;
            this.m_lblGameOptions.Location = new System.Drawing.Point(162, 16);
            this.m_lblGameOptions.Name = "m_lblGameOptions";
            this.m_lblGameOptions.Size = new System.Drawing.Size(77, 13);
            this.m_lblGameOptions.TabIndex = 15;
            this.m_lblGameOptions.Text = "Game Options:";
            // 
            // m_lstVictoryTypes
            // 
            this.m_lstVictoryTypes.CheckBoxes = true;
            this.m_lstVictoryTypes.Enabled = false;
            this.m_lstVictoryTypes.Location = new System.Drawing.Point(590, 37);
            this.m_lstVictoryTypes.Name = "m_lstVictoryTypes";
            this.m_lstVictoryTypes.Size = new System.Drawing.Size(179, 119);
            this.m_lstVictoryTypes.TabIndex = 5;
            this.m_lstVictoryTypes.UseCompatibleStateImageBehavior = false;
            this.m_lstVictoryTypes.View = System.Windows.Forms.View.List;
            this.m_lstVictoryTypes.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_lstVictoryTypes_ItemChecked);
            // 
            // m_lblVictoryTypes
            // 
            this.m_lblVictoryTypes.AutoSize = true;
            this.m_lblVictoryTypes.Location = new System.Drawing.Point(587, 16);
            this.m_lblVictoryTypes.Name = "m_lblVictoryTypes";
            this.m_lblVictoryTypes.Size = new System.Drawing.Size(74, 13);
            this.m_lblVictoryTypes.TabIndex = 13;
            this.m_lblVictoryTypes.Text = "Victory Types:";
            // 
            // m_cmbStartYear
            // 
            this.m_cmbStartYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbStartYear.Enabled = false;
            this.m_cmbStartYear.FormattingEnabled = true;
            this.m_cmbStartYear.Items.AddRange(new object[] {
            "BC",
            "AD"});
            this.m_cmbStartYear.Location = new System.Drawing.Point(112, 85);
            this.m_cmbStartYear.Name = "m_cmbStartYear";
            this.m_cmbStartYear.Size = new System.Drawing.Size(40, 21);
            this.m_cmbStartYear.TabIndex = 2;
            this.m_cmbStartYear.SelectedIndexChanged += new System.EventHandler(this.m_cmbStartYear_SelectedIndexChanged);
            // 
            // m_txtStartYear
            // 
            this.m_txtStartYear.Enabled = false;
            this.m_txtStartYear.Location = new System.Drawing.Point(16, 86);
            this.m_txtStartYear.Name = "m_txtStartYear";
            this.m_txtStartYear.Size = new System.Drawing.Size(93, 20);
            this.m_txtStartYear.TabIndex = 1;
            this.m_txtStartYear.TextChanged += new System.EventHandler(this.m_txtStartYear_TextChanged);
            this.m_txtStartYear.Leave += new System.EventHandler(this.m_txtStartYear_Leave);
            // 
            // m_lblStartYear
            // 
            this.m_lblStartYear.AutoSize = true;
            this.m_lblStartYear.Location = new System.Drawing.Point(13, 70);
            this.m_lblStartYear.Name = "m_lblStartYear";
            this.m_lblStartYear.Size = new System.Drawing.Size(57, 13);
            this.m_lblStartYear.TabIndex = 10;
            this.m_lblStartYear.Text = "Start Year:";
            // 
            // m_cmbDefaultSpeed
            // 
            this.m_cmbDefaultSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbDefaultSpeed.Enabled = false;
            this.m_cmbDefaultSpeed.FormattingEnabled = true;
            this.m_cmbDefaultSpeed.Location = new System.Drawing.Point(16, 35);
            this.m_cmbDefaultSpeed.Name = "m_cmbDefaultSpeed";
            this.m_cmbDefaultSpeed.Size = new System.Drawing.Size(136, 21);
            this.m_cmbDefaultSpeed.TabIndex = 0;
            this.m_cmbDefaultSpeed.SelectedIndexChanged += new System.EventHandler(this.m_cmbDefaultSpeed_SelectedIndexChanged);
            // 
            // m_lblDefaultSpeed
            // 
            this.m_lblDefaultSpeed.AutoSize = true;
            this.m_lblDefaultSpeed.Location = new System.Drawing.Point(13, 19);
            this.m_lblDefaultSpeed.Name = "m_lblDefaultSpeed";
            this.m_lblDefaultSpeed.Size = new System.Drawing.Size(78, 13);
            this.m_lblDefaultSpeed.TabIndex = 8;
            this.m_lblDefaultSpeed.Text = "Default Speed:";
            // 
            // TeamEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grpScenario);
            this.Controls.Add(this.m_PlayerTabControl);
            this.Controls.Add(this.m_grpTeam);
            this.Controls.Add(this.m_grpPlayer);
            this.Name = "TeamEditor";
            this.Size = new System.Drawing.Size(980, 658);
            this.Leave += new System.EventHandler(this.TeamEditor_Leave);
            this.Enter += new System.EventHandler(this.TeamEditor_Enter);
            this.m_grpTeam.ResumeLayout(false);
            this.m_grpTeam.PerformLayout();
            this.m_grpPlayer.ResumeLayout(false);
            this.m_grpPlayer.PerformLayout();
            this.m_grpCustomNames.ResumeLayout(false);
            this.m_grpCustomNames.PerformLayout();
            this.m_PlayerTabControl.ResumeLayout(false);
            this.m_PlayerTab.ResumeLayout(false);
            this.m_CityStateTab.ResumeLayout(false);
            this.m_grpScenario.ResumeLayout(false);
            this.m_grpScenario.PerformLayout();
            this.ResumeLayout(false);

        }
        public TeamEditor()
        {
            InitializeComponent();
            // Each string is stored at its enum slot, so the loop below adds the combo items in
            // enum order and a combo SelectedIndex can be cast straight back to DiplomacyType.
            m_DiplomacyStrings[(int)DiplomacyType.IN_CONTACT_WITH] = "In Contact With:";
            m_DiplomacyStrings[(int)DiplomacyType.AT_WAR_WITH] = "At War With:";
            m_DiplomacyStrings[(int)DiplomacyType.PERMANENT_WAR_OR_PEACE_WITH] = "Permanent War or Peace With:";
            m_DiplomacyStrings[(int)DiplomacyType.OPEN_BORDERS_WITH] = "Open Borders With:";
            m_DiplomacyStrings[(int)DiplomacyType.DEFENSIVE_PACT_WITH] = "Defensive Pact With:";
            // A slot left empty still gets a placeholder item so the later slots keep the same
            // index as their enum value.
            foreach (string s in m_DiplomacyStrings)
            {
                if (string.IsNullOrEmpty(s))
                {
                    m_cmbDiplomacy.Items.Add("Unknown Diplomacy Type:");
                }
                else
                {
                    m_cmbDiplomacy.Items.Add(s);
                }
            }
            // Starting with a diplomacy type selected keeps UpdateTeamInfo from disabling the
            // diplomacy picker on its -1 branch.
            m_cmbDiplomacy.SelectedIndex = 0;
            // Defaults the era picker to BC until UpdateGameOptions sets it from the map.
            m_cmbStartYear.SelectedIndex = 0;
        }

        /// <summary>
        /// Binds the control to the editor and rebuilds every lookup table and picker from the
        /// current mod. Calling it again clears and refills everything.
        /// </summary>
        public void Init(MapEditorUI editor)
        {
            m_Editor = editor;
            // Removing before adding keeps a repeated Init from leaving two subscriptions;
            // removing an equal delegate that isn't attached does nothing.
            m_Editor.MapChanged -= new EventHandler(m_Editor_MapChanged);
            m_Editor.MapChanged += new EventHandler(m_Editor_MapChanged);
            // Called directly so m_Map and m_MapView pick up the map that is already open, not
            // only later changes.
            m_Editor_MapChanged(null, new EventArgs());
            m_CivilizationEntries.Clear();
            m_CityStateEntries.Clear();
            m_cmbCivilizations.BeginUpdate();
            m_cmbCivilizations.Items.Clear();
            if (Program.Mod.CivilizationTypes != null)
            {
                foreach (CivilizationInfo info in Program.Mod.CivilizationTypes)
                {
                    CivilizationEntry entry = new CivilizationEntry();
                    entry.Type = info.Type;
                    entry.Name = info.Name;
                    entry.TeamColor = info.TeamColor;
                    // With a duplicate Type the dictionary keeps the later entry, while both are
                    // added to the combo.
                    m_CivilizationEntries[info.Type] = entry;
                    m_cmbCivilizations.Items.Add(entry);
                }
            }
            m_cmbCivilizations.EndUpdate();
            m_GameSpeedEntries.Clear();
            m_cmbDefaultSpeed.BeginUpdate();
            m_cmbDefaultSpeed.Items.Clear();
            if (Program.Mod.GameSpeeds != null)
            {
                foreach (GameSpeedType gameSpeed in Program.Mod.GameSpeeds)
                {
                    GameSpeedEntry entry = new GameSpeedEntry();
                    entry.Type = gameSpeed.Type;
                    entry.Name = gameSpeed.Name;
                    m_GameSpeedEntries[entry.Type] = entry;
                    m_cmbDefaultSpeed.Items.Add(entry);
                }
            }
            m_cmbDefaultSpeed.EndUpdate();
            // City state types only go into their dictionary here; m_PlayerTabControl_Selected
            // puts them into the combo when that tab is chosen.
            if (Program.Mod.CityStateTypes != null)
            {
                foreach (CivilizationInfo info in Program.Mod.CityStateTypes)
                {
                    CivilizationEntry entry = new CivilizationEntry();
                    entry.Type = info.Type;
                    entry.Name = info.Name;
                    entry.TeamColor = info.TeamColor;
                    m_CityStateEntries[info.Type] = entry;
                }
            }
            m_lstVictoryTypes.BeginUpdate();
            m_lstVictoryTypes.Items.Clear();
            if (Program.Mod.VictoryTypes != null)
            {
                // Each row is a VictoryTypeEntry ListViewItem carrying the Type key, with the
                // display name as its text; UpdateGameOptions later sets its check state from the
                // map.
                foreach (VictoryType victoryType in Program.Mod.VictoryTypes)
                {
                    VictoryTypeEntry entry = new VictoryTypeEntry();
                    entry.Type = victoryType.Type;
                    entry.Text = victoryType.Name;
                    m_lstVictoryTypes.Items.Add(entry);
                }
            }
            m_lstVictoryTypes.EndUpdate();
            m_lstGameOptions.BeginUpdate();
            m_lstGameOptions.Items.Clear();
            if (Program.Mod.GameOptions != null)
            {
                foreach (GameOption gameOption in Program.Mod.GameOptions)
                {
                    GameOptionEntry entry = new GameOptionEntry();
                    entry.Type = gameOption.Type;
                    entry.Text = gameOption.Name;
                    m_lstGameOptions.Items.Add(entry);
                }
            }
            m_lstGameOptions.EndUpdate();
            // Team color entries are built first so the combo can be filled from the dictionary's
            // values; the Sorted combo then orders them by display name.
            BuildTeamColorEntries();
            m_cmbTeamColors.BeginUpdate();
            m_cmbTeamColors.Items.Clear();
            foreach (TeamColorEntry colors in m_TeamColorEntries.Values)
            {
                m_cmbTeamColors.Items.Add(colors);
            }
            m_cmbTeamColors.EndUpdate();
            m_EraEntries.Clear();
            m_cmbStartingEra.BeginUpdate();
            m_cmbStartingEra.Items.Clear();
            if (Program.Mod.Eras != null)
            {
                foreach (Era era in Program.Mod.Eras)
                {
                    EraEntry entry = new EraEntry();
                    entry.Type = era.Type;
                    entry.Name = era.Name;
                    m_EraEntries[era.Type] = entry;
                    m_cmbStartingEra.Items.Add(entry);
                }
            }
            m_cmbStartingEra.EndUpdate();
            m_HandicapEntries.Clear();
            m_cmbHandicap.BeginUpdate();
            m_cmbHandicap.Items.Clear();
            if (Program.Mod.HandicapTypes != null)
            {
                foreach (HandicapType handicapType in Program.Mod.HandicapTypes)
                {
                    HandicapEntry entry = new HandicapEntry();
                    entry.Type = handicapType.Type;
                    entry.Name = handicapType.Name;
                    m_HandicapEntries[handicapType.Type] = entry;
                    m_cmbHandicap.Items.Add(entry);
                }
            }
            m_cmbHandicap.EndUpdate();
        }
        /// <summary>
        /// The civilization combo is shared by both tabs, so it is refilled from the table matching
        /// the newly chosen tab before UpdateUI reselects the current item from it.
        /// </summary>
        private void m_PlayerTabControl_Selected(object sender, TabControlEventArgs e)
        {
            m_cmbCivilizations.BeginUpdate();
            m_cmbCivilizations.Items.Clear();
            if (EditingCityStates)
            {
                foreach (CivilizationEntry entry in m_CityStateEntries.Values)
                {
                    m_cmbCivilizations.Items.Add(entry);
                }
            }
            else
            {
                foreach (CivilizationEntry entry in m_CivilizationEntries.Values)
                {
                    m_cmbCivilizations.Items.Add(entry);
                }
            }
            m_cmbCivilizations.EndUpdate();
            UpdateUI();
        }
        /// <summary>
        /// Listens for commands only when going from inactive to active with a map present.
        /// m_bActive is set even with no map, so a later MapChanged will run Deactivate and
        /// Activate and subscribe then.
        /// </summary>
        public void Activate()
        {
            if (!m_bActive && m_Map != null)
            {
                m_Map.CommandManager.CommandRun += new WorldBuilderEngine.CommandManager.CommandRunListener(OnCommandRun);
                // Always reopens on the Players tab; if this changes the tab, the Selected handler
                // runs and refreshes as well.
                m_PlayerTabControl.SelectedTab = m_PlayerTab;
                UpdateUI();
            }
            m_bActive = true;
        }

        /// <summary>
        /// Unsubscribing with a new delegate instance works because delegates compare equal when
        /// target and method match.
        /// </summary>
        public void Deactivate()
        {
            if (m_bActive)
            {
                if (m_Map != null)
                {
                    m_Map.CommandManager.CommandRun -= new WorldBuilderEngine.CommandManager.CommandRunListener(OnCommandRun);
                }
            }
            m_bActive = false;
        }

        /// <summary>
        /// Deactivates before swapping maps so the unsubscribe reaches the old map's
        /// CommandManager, then reactivates so the listener is attached to the new one.
        /// </summary>
        private void m_Editor_MapChanged(object sender, EventArgs e)
        {
            bool bWasActive = m_bActive;
            if (bWasActive)
            {
                Deactivate();
            }
            m_MapView = m_Editor.ActiveMapView;
            m_Map = m_Editor.ActiveMap;
            if (bWasActive)
            {
                Activate();
            }
        }
        /// <summary>
        /// The list that the Player panel edits: the city state list on the City States tab,
        /// otherwise the player list.
        /// </summary>
        private ListView ActivePlayerList
        {
            get
            {
                if (EditingCityStates)
                {
                    return m_lstCityStates;
                }
                else
                {
                    return m_lstPlayers;
                }
            }
        }

        private bool EditingCityStates
        {
            get
            {
                return (m_PlayerTabControl.SelectedTab == m_CityStateTab);
            }
        }

        /// <summary>
        /// Every command run on the map, including ones this control issues, leads to a full
        /// refresh; this is how edits made through commands show up here.
        /// </summary>
        private void OnCommandRun(CommandManager manager)
        {
            UpdateUI();
        }

        /// <summary>
        /// Order matters: the list is refreshed first because UpdatePlayerInfo reads its selection,
        /// and UpdatePlayerInfo sets m_cmbTeam's selection, which UpdateTeamInfo then reads.
        /// </summary>
        private void UpdateUI()
        {
            UpdatePlayerList();
            UpdatePlayerInfo();
            UpdateTeamInfo();
            UpdateGameOptions();
        }
        /// <summary>
        /// Refreshes only the list for the current tab. A change in count rebuilds the list; with
        /// the same count only changed names are rewritten, so the selection survives renames.
        /// </summary>
        private void UpdatePlayerList()
        {
            if (m_Map == null)
            {
                m_lstPlayers.Clear();
                m_lstCityStates.Clear();
            }
            else
            {
                if (EditingCityStates)
                {
                    // Adding stays enabled only while the map holds fewer entries than the mod's
                    // limit.
                    m_btnAddCityState.Enabled = m_Map.CityStateCount < Program.Mod.MaxCityStates;
                    if (m_lstCityStates.Items.Count != m_Map.CityStateCount)
                    {
                        m_lstCityStates.BeginUpdate();
                        m_lstCityStates.Items.Clear();
                        for (uint i = 0; i < m_Map.CityStateCount; ++i)
                        {
                            m_lstCityStates.Items.Add(GetCityStateName(i));
                        }
                        m_lstCityStates.EndUpdate();
                    }
                    else
                    {
                        for (uint i = 0; i < m_Map.CityStateCount; ++i)
                        {
                            string sName = GetCityStateName(i);
                            if (m_lstCityStates.Items[(int)i].Text != sName)
                            {
                                m_lstCityStates.Items[(int)i].Text = sName;
                            }
                        }
                    }
                }
                else
                {
                    m_btnAddPlayer.Enabled = m_Map.PlayerCount < Program.Mod.MaxPlayers;
                    if (m_lstPlayers.Items.Count != m_Map.PlayerCount)
                    {
                        m_lstPlayers.BeginUpdate();
                        m_lstPlayers.Items.Clear();
                        for (uint i = 0; i < m_Map.PlayerCount; ++i)
                        {
                            m_lstPlayers.Items.Add(GetPlayerName(i));
                        }
                        m_lstPlayers.EndUpdate();
                    }
                    else
                    {
                        for (uint i = 0; i < m_Map.PlayerCount; ++i)
                        {
                            string sName = GetPlayerName(i);
                            if (m_lstPlayers.Items[(int)i].Text != sName)
                            {
                                m_lstPlayers.Items[(int)i].Text = sName;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Numbers players from 1 for display and adds the civilization name when its type is
        /// known. Example: index 0 with a known civ named "Rome" gives "Player 1 (Rome)"; an
        /// unknown or empty CivType gives "Player 1".
        /// </summary>
        public string GetPlayerName(uint uiPlayer)
        {
            if (m_Map == null || uiPlayer >= m_Map.PlayerCount)
            {
                return "<Invalid Player>";
            }
            PlayerInfo player = m_Map.GetPlayer(uiPlayer);
            CivilizationEntry civEntry;
            if (m_CivilizationEntries.TryGetValue(player.CivType, out civEntry))
            {
                return string.Format("Player {0} ({1})", uiPlayer + 1, civEntry.Name);
            }
            else
            {
                return string.Format("Player {0}", uiPlayer + 1);
            }
        }

        /// <summary>
        /// A known type shows just its name; an unknown or empty type falls back to the generic
        /// label.
        /// </summary>
        public string GetCityStateName(uint uiPlayer)
        {
            if (m_Map == null || uiPlayer >= m_Map.CityStateCount)
            {
                return "<Invalid City State>";
            }
            PlayerInfo player = m_Map.GetCityState(uiPlayer);
            CivilizationEntry civEntry;
            if (m_CityStateEntries.TryGetValue(player.CivType, out civEntry))
            {
                return civEntry.Name;
            }
            else
            {
                return string.Format("City State");
            }
        }
        /// <summary>
        /// Loads the selected entry's values into the Player panel. m_bUpdatingPlayerInfo stays
        /// raised the whole time, so the picker and text box handlers it triggers don't send
        /// EditPlayer commands back to the map.
        /// </summary>
        private void UpdatePlayerInfo()
        {
            m_bUpdatingPlayerInfo = true;
            // Culture, Playable, policies, influence and custom names are only shown for players,
            // not city states.
            m_lblCulture.Visible = !EditingCityStates;
            m_txtCulture.Visible = !EditingCityStates;
            m_chkPlayable.Visible = !EditingCityStates;
            m_btnEditPolicies.Visible = !EditingCityStates;
            m_btnCityStateInfluence.Visible = !EditingCityStates;
            m_grpCustomNames.Visible = !EditingCityStates;

            bool bValidSelection = false;
            if (m_Map != null && ActivePlayerList.SelectedIndices.Count > 0)
            {
                // A list row index is used directly as the player or city state index, because
                // UpdatePlayerList adds rows in map order.
                uint uiPlayer = (uint)ActivePlayerList.SelectedIndices[0];
                // The bound check uses the collection for the current tab, so a selection from a
                // stale list is treated as no selection.
                if ((EditingCityStates && uiPlayer < m_Map.CityStateCount) || (!EditingCityStates && uiPlayer < m_Map.PlayerCount))
                {
                    bValidSelection = true;
                    PlayerInfo info;
                    if (EditingCityStates)
                    {
                        info = m_Map.GetCityState(uiPlayer);
                    }
                    else
                    {
                        info = m_Map.GetPlayer(uiPlayer);
                    }
                    m_grpPlayer.Text = ActivePlayerList.SelectedItems[0].Text;
                    m_grpPlayer.Enabled = true;

                    CivilizationEntry civEntry;
                    if (EditingCityStates)
                    {
                        if (m_CityStateEntries.TryGetValue(info.CivType, out civEntry))
                        {
                            m_cmbCivilizations.SelectedItem = civEntry;
                        }
                        else
                        {
                            m_cmbCivilizations.SelectedIndex = -1;
                        }
                    }
                    else
                    {
                        if (m_CivilizationEntries.TryGetValue(info.CivType, out civEntry))
                        {
                            m_cmbCivilizations.SelectedItem = civEntry;
                        }
                        else
                        {
                            m_cmbCivilizations.SelectedIndex = -1;
                        }
                    }

                    TeamColorEntry teamColorEntry;
                    if (m_TeamColorEntries.TryGetValue(info.TeamColor, out teamColorEntry))
                    {
                        m_cmbTeamColors.SelectedItem = teamColorEntry;
                    }
                    else
                    {
                        m_cmbTeamColors.SelectedIndex = -1;
                    }

                    EraEntry eraEntry;
                    if (m_EraEntries.TryGetValue(info.Era, out eraEntry))
                    {
                        m_cmbStartingEra.SelectedItem = eraEntry;
                    }
                    else
                    {
                        m_cmbStartingEra.SelectedIndex = -1;
                    }

                    HandicapEntry handicapEntry;
                    if (m_HandicapEntries.TryGetValue(info.Handicap, out handicapEntry))
                    {
                        m_cmbHandicap.SelectedItem = handicapEntry;
                    }
                    else
                    {
                        m_cmbHandicap.SelectedIndex = -1;
                    }

                    // The team list is rebuilt when the team count changes; otherwise each name is
                    // replaced in place so renamed teams show their new name.
                    if (m_cmbTeam.Items.Count != m_Map.TeamCount)
                    {
                        m_cmbTeam.BeginUpdate();
                        m_cmbTeam.Items.Clear();
                        for (uint i = 0; i < m_Map.TeamCount; ++i)
                        {
                            m_cmbTeam.Items.Add(m_Map.GetTeam(i).Name);
                        }
                        m_cmbTeam.EndUpdate();
                    }
                    else
                    {
                        m_cmbTeam.BeginUpdate();
                        for (uint i = 0; i < m_Map.TeamCount; ++i)
                        {
                            m_cmbTeam.Items[(int)i] = m_Map.GetTeam(i).Name;
                        }
                        m_cmbTeam.EndUpdate();
                    }
                    // A team index beyond the list leaves the previous team selection as it was.
                    if (info.Team < m_cmbTeam.Items.Count)
                    {
                        m_cmbTeam.SelectedIndex = (int)info.Team;
                    }

                    m_txtGold.Text = info.Gold.ToString();
                    m_txtCulture.Text = info.Culture.ToString();
                    m_chkPlayable.Checked = info.Playable;
                    m_chkPlayable.Enabled = !EditingCityStates;
                    m_txtCulture.Enabled = !EditingCityStates;
                    // The influence dialog is only offered when the map has at least one city
                    // state.
                    m_btnCityStateInfluence.Enabled = m_Map.CityStateCount > 0;

                    m_txtLeaderName.Text = info.LeaderName;
                    m_txtCivName.Text = info.CivName;
                }
            }
            // With no map, no selection or an out of range row, the panel is disabled and every
            // field is cleared.
            if (!bValidSelection)
            {
                m_grpPlayer.Text = "Player";
                m_grpPlayer.Enabled = false;
                m_cmbCivilizations.SelectedIndex = -1;
                m_cmbTeamColors.SelectedIndex = -1;
                m_cmbStartingEra.SelectedIndex = -1;
                m_cmbHandicap.SelectedIndex = -1;
                m_cmbTeam.SelectedIndex = -1;
                m_txtGold.Text = String.Empty;
                m_txtCulture.Text = String.Empty;
                m_chkPlayable.Checked = false;
                m_txtLeaderName.Text = String.Empty;
                m_txtCivName.Text = String.Empty;
            }
            m_bUpdatingPlayerInfo = false;
        }

        /// <summary>
        /// Shows the team picked in the Player panel's team combo. m_lstDiplomacy has one checkable
        /// row for every other team, and the boxes show whether the chosen diplomacy relation holds
        /// between the selected team and that team.
        /// </summary>
        private void UpdateTeamInfo()
        {
            m_bUpdatingTeamInfo = true;
            if (m_Map != null && m_cmbTeam.SelectedIndex >= 0 && m_cmbTeam.SelectedIndex < m_Map.TeamCount)
            {
                int iTeam = m_cmbTeam.SelectedIndex;
                TeamInfo teamInfo = m_Map.GetTeam((uint)m_cmbTeam.SelectedIndex);
                m_txtTeamName.Text = m_cmbTeam.SelectedItem.ToString();
                m_grpTeam.Enabled = true;

                // Guards the unsigned subtraction: with zero teams, TeamCount - 1 would wrap
                // around to a huge count.
                uint uiOtherTeamCount = (m_Map.TeamCount == 0 ? 0 : (m_Map.TeamCount - 1));
                if (m_lstDiplomacy.Items.Count != uiOtherTeamCount)
                {
                    m_lstDiplomacy.BeginUpdate();
                    m_lstDiplomacy.Items.Clear();
                    for (uint i = 0; i < uiOtherTeamCount; ++i)
                    {
                        m_lstDiplomacy.Items.Add("Team");
                    }
                    m_lstDiplomacy.EndUpdate();
                }
                // Without a chosen diplomacy type there is nothing to show, so the picker is
                // disabled and the rows keep their old state.
                if (m_cmbDiplomacy.SelectedIndex == -1)
                {
                    m_cmbDiplomacy.Enabled = false;
                }
                else
                {
                    DiplomacyType DiploType = (DiplomacyType)m_cmbDiplomacy.SelectedIndex;
                    for (int iIndex = 0; iIndex < m_lstDiplomacy.Items.Count; ++iIndex)
                    {
                        uint uiActualOtherTeam = 0;
                        // Row r stands for team r when r is below the selected team, and r + 1
                        // otherwise. Example with 4 teams and team 1 selected: rows 0, 1 and 2 map
                        // to teams 0, 2 and 3.
                        for (int iItem = 0; iItem < m_lstDiplomacy.Items.Count; ++iItem)
                        {
                            if (uiActualOtherTeam == iTeam)
                            {
                                ++uiActualOtherTeam;
                            }
                            ListViewItem item = m_lstDiplomacy.Items[iItem];
                            string sName = m_Map.GetTeam(uiActualOtherTeam).Name;
                            if (item.Text != sName)
                            {
                                item.Text = sName;
                            }
                            // Setting Checked fires ItemChecked; m_bUpdatingTeamInfo keeps that
                            // handler from sending ChangeDiplomacy.
                            item.Checked = m_Map.GetDiplomacy(DiploType, (uint)iTeam, uiActualOtherTeam);
                            ++uiActualOtherTeam;
                        }
                    }
                }
            }
            else
            {
                m_txtTeamName.Text = String.Empty;
                m_grpTeam.Enabled = false;
                m_lstDiplomacy.Items.Clear();
            }
            m_bUpdatingTeamInfo = false;
        }

        /// <summary>
        /// Loads the scenario-wide settings from the map, with m_bUpdatingGameOptions raised so the
        /// handlers don't echo values back as commands.
        /// </summary>
        private void UpdateGameOptions()
        {
            m_bUpdatingGameOptions = true;
            if (m_Map != null)
            {
                m_cmbDefaultSpeed.Enabled = true;
                GameSpeedEntry gameSpeedEntry;
                if (m_GameSpeedEntries.TryGetValue(m_Map.DefaultGameSpeed, out gameSpeedEntry))
                {
                    m_cmbDefaultSpeed.SelectedItem = gameSpeedEntry;
                }
                else
                {
                    m_cmbDefaultSpeed.SelectedIndex = -1;
                }
                m_lstGameOptions.Enabled = true;
                // Setting Checked fires ItemChecked for each row, which the raised flag turns into
                // a no-op.
                foreach (GameOptionEntry entry in m_lstGameOptions.Items)
                {
                    entry.Checked = m_Map.IsGameOptionOn(entry.Type);
                }
                m_lstVictoryTypes.Enabled = true;
                foreach (VictoryTypeEntry entry in m_lstVictoryTypes.Items)
                {
                    entry.Checked = m_Map.IsVictoryTypeEnabled(entry.Type);
                }
                int startYear = m_Map.StartYear;
                m_txtStartYear.Enabled = true;
                m_txtStartYear.ForeColor = SystemColors.ControlText;
                // The map stores the year signed, with negative meaning BC. The text shows the
                // magnitude and the combo shows the era. Example: -4000 shows "4000" with BC; 0
                // and positive years show AD.
                m_txtStartYear.Text = Math.Abs(startYear).ToString();
                m_cmbStartYear.Enabled = true;
                if (startYear >= 0)
                {
                    m_cmbStartYear.SelectedIndex = 1;
                }
                else
                {
                    m_cmbStartYear.SelectedIndex = 0;
                }
                m_txtMaxTurns.Enabled = true;
                m_txtMaxTurns.ForeColor = SystemColors.ControlText;
                m_txtMaxTurns.Text = m_Map.MaxTurns.ToString();
            }
            else
            {
                m_cmbDefaultSpeed.Enabled = false;
                m_cmbTeamColors.SelectedIndex = -1;
                m_lstGameOptions.Enabled = false;
                m_lstVictoryTypes.Enabled = false;
                m_txtStartYear.Enabled = false;
                m_txtMaxTurns.Enabled = false;
                m_cmbStartYear.Enabled = false;
                m_txtStartYear.Text = string.Empty;
                m_txtMaxTurns.Text = string.Empty;
            }
            m_bUpdatingGameOptions = false;
        }

        /// <summary>
        /// Adds a player through an AddPlayer command, with defaults taken from the mod. The start
        /// location of uint.MaxValue on both axes serves as the "not placed" value.
        /// </summary>
        private void m_btnAddPlayer_Click(object sender, EventArgs e)
        {
            if (m_Map != null)
            {
                PlayerCreationInfo playerCreationInfo;
                playerCreationInfo.LeaderName = string.Empty;
                playerCreationInfo.CivName = string.Empty;
                playerCreationInfo.CivType = string.Empty;
                playerCreationInfo.TeamColor = string.Empty;
                playerCreationInfo.Era = string.Empty;
                playerCreationInfo.Handicap = string.Empty;
                playerCreationInfo.Gold = 0;
                playerCreationInfo.Culture = 0;
                playerCreationInfo.StartLocation = new MapLocation(uint.MaxValue, uint.MaxValue);
                playerCreationInfo.Playable = true;
                CivilizationInfo[] civInfos = Program.Mod.CivilizationTypes;
                if ((civInfos != null) && (civInfos.Length > 0))
                {
                    try
                    {
                        int iLoop = 1;
                        // Picks random civilization types until one is unused by any player,
                        // trying at most 32 times; after the 32nd draw the last pick is kept even
                        // if already taken. Example: when every type is in use, a duplicate
                        // civilization is added.
                        int iNewSelection = m_RandomCivPicker.Next(civInfos.Length);
                        for (; CivUsed(iNewSelection) && iLoop < 32; ++iLoop)
                        {
                            iNewSelection = m_RandomCivPicker.Next(civInfos.Length);
                        }
                        CivilizationInfo civInfo = civInfos[iNewSelection];
                        playerCreationInfo.CivType = civInfo.Type;
                        playerCreationInfo.TeamColor = civInfo.TeamColor;
                    }
                    catch (Exception ex)
                    {
                        ErrorHandling.Error(ex, ErrorLevel.RECOVERABLE);
                    }
                }
                // New players start in the mod's first era.
                if (Program.Mod.Eras != null && Program.Mod.Eras.Length > 0)
                {
                    playerCreationInfo.Era = Program.Mod.Eras[0].Type;
                }
                if (Program.Mod.HandicapTypes != null && Program.Mod.HandicapTypes.Length > 0)
                {
                    HandicapEntry entry;
                    // Uses the mod's StandardHandicap when it names a known handicap; otherwise
                    // falls back to the first handicap type.
                    if (!string.IsNullOrEmpty(Program.Mod.StandardHandicap) && m_HandicapEntries.TryGetValue(Program.Mod.StandardHandicap, out entry))
                    {
                        playerCreationInfo.Handicap = entry.Type;
                    }
                    else
                    {
                        playerCreationInfo.Handicap = Program.Mod.HandicapTypes[0].Type;
                    }
                }
                m_Map.CommandManager.Do(new AddPlayer(ref playerCreationInfo));
                // Do triggers OnCommandRun, and that refresh appends the new row while the control
                // is active on this tab; the last row is therefore the new player, and it is
                // selected.
                m_lstPlayers.SelectedIndices.Add(m_lstPlayers.Items.Count - 1);
            }
        }

        /// <summary>
        /// Scans every player on the map for the given civilization type; the cost grows with the
        /// player count.
        /// </summary>
        private bool CivUsed(int iCiv)
        {
            string sCivAbbr = Program.Mod.CivilizationTypes[iCiv].Type;
            for (uint i = 0; i < m_Map.PlayerCount; ++i)
            {
                if (m_Map.GetPlayer(i).CivType == sCivAbbr)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the selected player by command; the refresh that follows shrinks and rebuilds
        /// the list.
        /// </summary>
        private void m_btnDeletePlayer_Click(object sender, EventArgs e)
        {
            if (m_Map != null && m_lstPlayers.SelectedIndices.Count > 0)
            {
                uint uiPlayer = (uint)m_lstPlayers.SelectedIndices[0];
                if (uiPlayer < m_Map.PlayerCount)
                {
                    m_Map.CommandManager.Do(new RemovePlayer(uiPlayer));
                }
            }
        }

        /// <summary>
        /// Swaps the selected player with the one above. The Up button is enabled only when the
        /// index is above 0, so the new index is never negative. The selection is then moved so it
        /// stays on the same player.
        /// </summary>
        private void m_btnUp_Click(object sender, EventArgs e)
        {
            if (m_Map != null && m_lstPlayers.SelectedIndices.Count > 0)
            {
                int iIndex = m_lstPlayers.SelectedIndices[0];
                int iNewIndex = iIndex - 1;
                m_Map.CommandManager.Do(new SwapPlayers((uint)iIndex, (uint)iNewIndex));
                m_lstPlayers.SelectedIndices.Clear();
                m_lstPlayers.SelectedIndices.Add(iNewIndex);
            }
        }

        /// <summary>
        /// Swaps with the player below and keeps the selection on it; Down is enabled only when the
        /// row isn't the last.
        /// </summary>
        private void m_btnDown_Click(object sender, EventArgs e)
        {
            if (m_Map != null && m_lstPlayers.SelectedIndices.Count > 0)
            {
                int iIndex = m_lstPlayers.SelectedIndices[0];
                int iNewIndex = iIndex + 1;
                m_Map.CommandManager.Do(new SwapPlayers((uint)iIndex, (uint)iNewIndex));
                m_lstPlayers.SelectedIndices.Clear();
                m_lstPlayers.SelectedIndices.Add(iNewIndex);
            }
        }

        /// <summary>
        /// Same steps as adding a player, except that city states draw from CityStateTypes, start
        /// not playable, and pass true to AddPlayer to mark the city state list.
        /// </summary>
        private void m_btnAddCityState_Click(object sender, EventArgs e)
        {
            if (m_Map != null)
            {
                PlayerCreationInfo playerCreationInfo;
                playerCreationInfo.LeaderName = string.Empty;
                playerCreationInfo.CivName = string.Empty;
                playerCreationInfo.CivType = string.Empty;
                playerCreationInfo.TeamColor = string.Empty;
                playerCreationInfo.Era = string.Empty;
                playerCreationInfo.Handicap = string.Empty;
                playerCreationInfo.Gold = 0;
                playerCreationInfo.Culture = 0;
                playerCreationInfo.StartLocation = new MapLocation(uint.MaxValue, uint.MaxValue);
                playerCreationInfo.Playable = false;
                CivilizationInfo[] civInfos = Program.Mod.CityStateTypes;
                if ((civInfos != null) && (civInfos.Length > 0))
                {
                    try
                    {
                        int iLoop = 1;
                        int iNewSelection = m_RandomCivPicker.Next(civInfos.Length);
                        for (; CityStateUsed(iNewSelection) && iLoop < 32; ++iLoop)
                        {
                            iNewSelection = m_RandomCivPicker.Next(civInfos.Length);
                        }
                        CivilizationInfo civInfo = civInfos[iNewSelection];
                        playerCreationInfo.CivType = civInfo.Type;
                        playerCreationInfo.TeamColor = civInfo.TeamColor;
                    }
                    catch (Exception ex)
                    {
                        ErrorHandling.Error(ex, ErrorLevel.RECOVERABLE);
                    }
                }
                if (Program.Mod.Eras != null && Program.Mod.Eras.Length > 0)
                {
                    playerCreationInfo.Era = Program.Mod.Eras[0].Type;
                }
                if (Program.Mod.HandicapTypes != null && Program.Mod.HandicapTypes.Length > 0)
                {
                    HandicapEntry entry;
                    if (!string.IsNullOrEmpty(Program.Mod.StandardHandicap) && m_HandicapEntries.TryGetValue(Program.Mod.StandardHandicap, out entry))
                    {
                        playerCreationInfo.Handicap = entry.Type;
                    }
                    else
                    {
                        playerCreationInfo.Handicap = Program.Mod.HandicapTypes[0].Type;
                    }
                }
                m_Map.CommandManager.Do(new AddPlayer(ref playerCreationInfo, true));
                m_lstCityStates.SelectedIndices.Add(m_lstCityStates.Items.Count - 1);
            }
        }

        /// <summary>
        /// Scans the map's city states for the given type; the add-city-state loop uses it to avoid
        /// repeats.
        /// </summary>
        private bool CityStateUsed(int iType)
        {
            string sType = Program.Mod.CityStateTypes[iType].Type;
            for (uint i = 0; i < m_Map.CityStateCount; ++i)
            {
                if (m_Map.GetCityState(i).CivType == sType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the selected city state; the true argument tells RemovePlayer to act on the city
        /// state list.
        /// </summary>
        private void m_btnDeleteCityState_Click(object sender, EventArgs e)
        {
            if (m_Map != null && m_lstCityStates.SelectedIndices.Count > 0)
            {
                uint uiPlayer = (uint)m_lstCityStates.SelectedIndices[0];
                if (uiPlayer < m_Map.CityStateCount)
                {
                    m_Map.CommandManager.Do(new RemovePlayer(uiPlayer, true));
                }
            }
        }

        /// <summary>
        /// Besides the panel refresh, the up and down arrows are enabled only when the selected row
        /// has a neighbour in that direction.
        /// </summary>
        private void m_lstPlayers_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePlayerInfo();
            UpdateTeamInfo();
            if (m_lstPlayers.SelectedIndices.Count > 0)
            {
                m_btnUp.Enabled = (m_lstPlayers.SelectedIndices[0] > 0);
                m_btnDown.Enabled = (m_lstPlayers.SelectedIndices[0] < (m_lstPlayers.Items.Count - 1));
            }
            else
            {
                m_btnUp.Enabled = false;
                m_btnDown.Enabled = false;
            }
        }

        private void m_lstCityStates_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePlayerInfo();
            UpdateTeamInfo();
        }
        /// <summary>
        /// Changing civilization copies the entry's current values into a PlayerCreationInfo, swaps
        /// in the new type and that civilization's default team color, and sends the whole record
        /// as one EditPlayer command; true marks a city state.
        /// </summary>
        private void m_cmbCivilizations_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The -1 check ignores the clearing done when nothing valid is selected;
            // m_bUpdatingPlayerInfo ignores selections made by UpdatePlayerInfo itself.
            if (!m_bUpdatingPlayerInfo && m_Map != null && ActivePlayerList.SelectedIndices.Count > 0 && m_cmbCivilizations.SelectedIndex != -1)
            {
                uint uiPlayer = (uint)ActivePlayerList.SelectedIndices[0];
                CivilizationEntry entry = m_cmbCivilizations.SelectedItem as CivilizationEntry;
                if (entry != null)
                {
                    if (EditingCityStates && uiPlayer < m_Map.CityStateCount)
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetCityState(uiPlayer));
                        info.CivType = entry.Type;
                        info.TeamColor = entry.TeamColor;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info, true));
                    }
                    else if (!EditingCityStates && uiPlayer < m_Map.PlayerCount)
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetPlayer(uiPlayer));
                        info.CivType = entry.Type;
                        info.TeamColor = entry.TeamColor;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info));
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the civilization change, with only the team color replaced.
        /// </summary>
        private void m_cmbTeamColors_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlayerInfo && m_Map != null && ActivePlayerList.SelectedIndices.Count > 0 && m_cmbTeamColors.SelectedIndex != -1)
            {
                uint uiPlayer = (uint)ActivePlayerList.SelectedIndices[0];
                TeamColorEntry entry = m_cmbTeamColors.SelectedItem as TeamColorEntry;
                if (entry != null)
                {
                    if (EditingCityStates && uiPlayer < m_Map.CityStateCount)
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetCityState(uiPlayer));
                        info.TeamColor = entry.Type;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info, true));
                    }
                    else if (!EditingCityStates && uiPlayer < m_Map.PlayerCount)
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetPlayer(uiPlayer));
                        info.TeamColor = entry.Type;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info));
                    }

                }
            }
        }
        /// <summary>
        /// Draws each team color row with two color swatches and the name. Highlight brushes are
        /// used for selected rows in the drop-down list, but not for the closed box's edit area.
        /// </summary>
        private void m_cmbTeamColors_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= m_cmbTeamColors.Items.Count)
            {
                return;
            }
            // The four brushes are created on first draw and cached in fields, so their colors
            // come from the settings at that moment.
            if (m_cmbTeamColors_TextBrush == null)
            {
                m_cmbTeamColors_TextBrush = new System.Drawing.SolidBrush(m_cmbTeamColors.ForeColor);
            }
            if (m_cmbTeamColors_BackcolorBrush == null)
            {
                m_cmbTeamColors_BackcolorBrush = new System.Drawing.SolidBrush(m_cmbTeamColors.BackColor);
            }
            if (m_cmbTeamColors_HighlightTextBrush == null)
            {
                m_cmbTeamColors_HighlightTextBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.HighlightText);
            }
            if (m_cmbTeamColors_HighlightBackcolorBrush == null)
            {
                m_cmbTeamColors_HighlightBackcolorBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Highlight);
            }
            System.Drawing.Brush TextBrush = m_cmbTeamColors_TextBrush;
            System.Drawing.Brush BackcolorBrush = m_cmbTeamColors_BackcolorBrush;
            if ((e.State & DrawItemState.Selected) != 0 && (e.State & DrawItemState.ComboBoxEdit) == 0)
            {
                TextBrush = m_cmbTeamColors_HighlightTextBrush;
                BackcolorBrush = m_cmbTeamColors_HighlightBackcolorBrush;
            }
            TeamColorEntry entry = m_cmbTeamColors.Items[e.Index] as TeamColorEntry;
            if (entry != null)
            {
                e.Graphics.FillRectangle(BackcolorBrush, e.Bounds);
                // Swatches are squares 4 pixels shorter than the row, at least 2. Example: a row
                // 21 high gives 17 pixel squares at X+2 and X+21, and text that starts at X+40 and
                // is 40 pixels narrower than the row.
                int iRectangleHeight = Math.Max(2, e.Bounds.Height - 4);
                Rectangle primarySwatch;
                primarySwatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, iRectangleHeight, iRectangleHeight);
                e.Graphics.FillRectangle(entry.PrimaryColorBrush, primarySwatch);
                e.Graphics.DrawRectangle(Pens.Black, primarySwatch);
                Rectangle secondarySwatch = new Rectangle(primarySwatch.X + iRectangleHeight + 2, primarySwatch.Y, iRectangleHeight, iRectangleHeight);
                e.Graphics.FillRectangle(entry.SecondaryColorBrush, secondarySwatch);
                e.Graphics.DrawRectangle(Pens.Black, secondarySwatch);
                Rectangle textBounds = new Rectangle(secondarySwatch.X + iRectangleHeight + 2, e.Bounds.Y, e.Bounds.Width - (iRectangleHeight * 2 + 6), e.Bounds.Height);
                e.Graphics.DrawString(entry.Name, e.Font, TextBrush, textBounds, System.Drawing.StringFormat.GenericDefault);
            }
        }

        /// <summary>
        /// Builds the team color lookup and derives a display name from each Type: the
        /// "PLAYERCOLOR_" prefix is dropped, underscores become spaces, and each run of letters is
        /// title cased. Example: "PLAYERCOLOR_DARK_GREEN" gives "Dark Green".
        /// </summary>
        private void BuildTeamColorEntries()
        {
            m_TeamColorEntries.Clear();
            if (Program.Mod.TeamColors != null)
            {
                foreach (TeamColor teamColor in Program.Mod.TeamColors)
                {
                    string sName = teamColor.Type.Replace("PLAYERCOLOR_", String.Empty);
                    sName = sName.Replace('_', ' ');
                    char[] cName = sName.ToCharArray();
                    sName = String.Empty;
                    bool bFirst = true;
                    for (int i = 0; i < cName.Length; ++i)
                    {
                        char c = cName[i];
                        // A letter is upper case only if it follows a non-letter or starts the
                        // name; any non-letter, digits included, starts a new word.
                        if (Char.IsLetter(c))
                        {
                            if (bFirst)
                            {
                                sName += Char.ToUpper(c);
                            }
                            else
                            {
                                sName += Char.ToLower(c);
                            }
                            bFirst = false;
                        }
                        else
                        {
                            sName += c;
                            bFirst = true;
                        }
                    }
                    TeamColorEntry entry = new TeamColorEntry();
                    entry.Type = teamColor.Type;
                    entry.Name = sName;
                    entry.PrimaryColor = teamColor.PrimaryColor;
                    entry.SecondaryColor = teamColor.SecondaryColor;
                    // Brushes are made once for each color so the DrawItem handler can reuse them
                    // on every repaint.
                    entry.PrimaryColorBrush = new System.Drawing.SolidBrush(entry.PrimaryColor);
                    entry.SecondaryColorBrush = new System.Drawing.SolidBrush(entry.SecondaryColor);
                    m_TeamColorEntries[teamColor.Type] = entry;
                }
            }
        }

        /// <summary>
        /// Same pattern as the civilization change, with only the starting era replaced.
        /// </summary>
        private void m_cmbStartingEra_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlayerInfo && m_Map != null && ActivePlayerList.SelectedIndices.Count > 0 && m_cmbStartingEra.SelectedIndex != -1)
            {
                uint uiPlayer = (uint)ActivePlayerList.SelectedIndices[0];
                EraEntry entry = m_cmbStartingEra.SelectedItem as EraEntry;
                if (entry != null)
                {
                    if (EditingCityStates && uiPlayer < m_Map.CityStateCount)
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetCityState(uiPlayer));
                        info.Era = entry.Type;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info, true));
                    }
                    else if (!EditingCityStates && uiPlayer < m_Map.PlayerCount)
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetPlayer(uiPlayer));
                        info.Era = entry.Type;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info));
                    }

                }
            }
        }

        /// <summary>
        /// Same pattern, with only the handicap replaced.
        /// </summary>
        private void m_cmbHandicap_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlayerInfo && m_Map != null && ActivePlayerList.SelectedIndices.Count > 0 && m_cmbHandicap.SelectedIndex != -1)
            {
                uint uiPlayer = (uint)ActivePlayerList.SelectedIndices[0];
                HandicapEntry entry = m_cmbHandicap.SelectedItem as HandicapEntry;
                if (entry != null)
                {
                    if (EditingCityStates && uiPlayer < m_Map.CityStateCount)
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetCityState(uiPlayer));
                        info.Handicap = entry.Type;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info, true));
                    }
                    else if (!EditingCityStates && uiPlayer < m_Map.PlayerCount)
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetPlayer(uiPlayer));
                        info.Handicap = entry.Type;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info));
                    }

                }
            }
        }

        /// <summary>
        /// Team membership goes through a ChangeTeam command, not EditPlayer; the second argument
        /// tells it whether the index refers to a city state.
        /// </summary>
        private void m_cmbTeam_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlayerInfo && m_Map != null && ActivePlayerList.SelectedIndices.Count > 0 && m_cmbTeam.SelectedIndex != -1)
            {
                uint uiPlayer = (uint)ActivePlayerList.SelectedIndices[0];
                uint uiTeam = (uint)m_cmbTeam.SelectedIndex;
                if (uiTeam < m_Map.TeamCount)
                {
                    if (EditingCityStates && uiPlayer < m_Map.CityStateCount)
                    {
                        m_Map.CommandManager.Do(new ChangeTeam(uiPlayer, true, uiTeam));
                    }
                    else if (!EditingCityStates && uiPlayer < m_Map.PlayerCount)
                    {
                        m_Map.CommandManager.Do(new ChangeTeam(uiPlayer, false, uiTeam));
                    }

                }
            }
        }

        /// <summary>
        /// Only text that parses as an unsigned integer is applied; anything else, including
        /// negatives and an empty box, turns the text red and sends no command. Each valid
        /// keystroke sends its own EditPlayer command.
        /// </summary>
        private void m_txtGold_TextChanged(object sender, EventArgs e)
        {
            uint uiGold;
            if (uint.TryParse(m_txtGold.Text, out uiGold))
            {
                m_txtGold.ForeColor = System.Drawing.SystemColors.ControlText;
                if (!m_bUpdatingPlayerInfo && m_Map != null && ActivePlayerList.SelectedIndices.Count > 0)
                {
                    uint uiPlayer = (uint)ActivePlayerList.SelectedIndices[0];
                    if (EditingCityStates && uiPlayer < m_Map.CityStateCount)
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetCityState(uiPlayer));
                        info.Gold = uiGold;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info, true));
                    }
                    else if (!EditingCityStates && uiPlayer < m_Map.PlayerCount)
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetPlayer(uiPlayer));
                        info.Gold = uiGold;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info));
                    }
                }
            }
            else
            {
                m_txtGold.ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Same parsing and red marking as gold; the box is hidden and disabled on the City States
        /// tab.
        /// </summary>
        private void m_txtCulture_TextChanged(object sender, EventArgs e)
        {
            uint uiCulture;
            if (uint.TryParse(m_txtCulture.Text, out uiCulture))
            {
                m_txtCulture.ForeColor = System.Drawing.SystemColors.ControlText;
                if (!m_bUpdatingPlayerInfo && m_Map != null && ActivePlayerList.SelectedIndices.Count > 0)
                {
                    uint uiPlayer = (uint)ActivePlayerList.SelectedIndices[0];
                    if (EditingCityStates)
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetCityState(uiPlayer));
                        info.Culture = uiCulture;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info, true));
                    }
                    else
                    {
                        PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetPlayer(uiPlayer));
                        info.Culture = uiCulture;
                        m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info));
                    }
                }
            }
            else
            {
                m_txtCulture.ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// On leaving the box, the text is rewritten from the map's stored gold, so an invalid
        /// entry is discarded. The flag stops that rewrite from sending a command, and its
        /// TextChanged resets the red color because the new text parses.
        /// </summary>
        private void m_txtGold_Leave(object sender, EventArgs e)
        {
            if (m_Map != null && ActivePlayerList.SelectedIndices.Count > 0)
            {
                uint uiPlayer = (uint)ActivePlayerList.SelectedIndices[0];
                m_bUpdatingPlayerInfo = true;
                if (EditingCityStates)
                {
                    m_txtGold.Text = m_Map.GetCityState(uiPlayer).Gold.ToString();
                }
                else
                {
                    m_txtGold.Text = m_Map.GetPlayer(uiPlayer).Gold.ToString();
                }
                m_bUpdatingPlayerInfo = false;
            }
        }
        /// <summary>
        /// Playable, leader and civilization names exist only for players, so these handlers always
        /// use the player list and the player collection.
        /// </summary>
        private void m_chkPlayable_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlayerInfo && m_Map != null && m_lstPlayers.SelectedIndices.Count > 0)
            {
                uint uiPlayer = (uint)m_lstPlayers.SelectedIndices[0];
                PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetPlayer(uiPlayer));
                info.Playable = m_chkPlayable.Checked;
                m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info));
            }
        }

        /// <summary>
        /// Each keystroke sends a separate EditPlayer command carrying the full record with the new
        /// leader name.
        /// </summary>
        private void m_txtLeaderName_TextChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlayerInfo && m_Map != null && m_lstPlayers.SelectedIndices.Count > 0)
            {
                uint uiPlayer = (uint)m_lstPlayers.SelectedIndices[0];
                PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetPlayer(uiPlayer));
                info.LeaderName = m_txtLeaderName.Text;
                m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info));
            }
        }

        private void m_txtCivName_TextChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingPlayerInfo && m_Map != null && m_lstPlayers.SelectedIndices.Count > 0)
            {
                uint uiPlayer = (uint)m_lstPlayers.SelectedIndices[0];
                PlayerCreationInfo info = new PlayerCreationInfo(m_Map.GetPlayer(uiPlayer));
                info.CivName = m_txtCivName.Text;
                m_Map.CommandManager.Do(new EditPlayer(uiPlayer, ref info));
            }
        }

        /// <summary>
        /// Renames the team chosen in the team combo; UpdateTeamInfo raises m_bUpdatingTeamInfo
        /// while it fills the box, so its own fill isn't taken as a rename.
        /// </summary>
        private void m_txtTeamName_TextChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingTeamInfo && m_Map != null && m_cmbTeam.SelectedIndex != -1)
            {
                uint uiTeam = (uint)m_cmbTeam.SelectedIndex;
                m_Map.CommandManager.Do(new RenameTeam(uiTeam, m_txtTeamName.Text));
            }
        }

        /// <summary>
        /// Switching the diplomacy type only changes which relation the check boxes show, so a team
        /// refresh is enough.
        /// </summary>
        private void m_cmbDiplomacy_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTeamInfo();
        }

        /// <summary>
        /// Converts the row index back to a team index by skipping the selected team. Example: with
        /// team 1 selected, row 1 is team 2, and checking it sends ChangeDiplomacy for teams 1 and
        /// 2 with the new state.
        /// </summary>
        private void m_lstDiplomacy_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!m_bUpdatingTeamInfo && m_Map != null && m_cmbTeam.SelectedIndex != -1 && m_cmbDiplomacy.SelectedIndex != -1)
            {
                uint uiTeam1 = (uint)m_cmbTeam.SelectedIndex;
                uint uiTeam2 = (uint)e.Item.Index;
                if (uiTeam2 >= uiTeam1)
                {
                    ++uiTeam2;
                }
                DiplomacyType DiploType = (DiplomacyType)m_cmbDiplomacy.SelectedIndex;
                m_Map.CommandManager.Do(new ChangeDiplomacy(DiploType, uiTeam1, uiTeam2, e.Item.Checked));
            }
        }

        /// <summary>
        /// Tech editing is done per team, using the team chosen in the team combo.
        /// </summary>
        private void m_btnEditTechs_Click(object sender, EventArgs e)
        {
            if (m_Map != null && m_cmbTeam.SelectedIndex >= 0 && m_cmbTeam.SelectedIndex < m_Map.TeamCount)
            {
                m_TechEditor.SetTeam(m_Map, (uint)m_cmbTeam.SelectedIndex);
                m_TechEditor.ShowDialog();
            }
        }

        /// <summary>
        /// Policy editing is done per player; the dialog gets the row index of the active list.
        /// </summary>
        private void m_btnEditPolicies_Click(object sender, EventArgs e)
        {
            if (m_Map != null && ActivePlayerList.SelectedIndices.Count > 0)
            {
                uint uiPlayer = (uint)ActivePlayerList.SelectedIndices[0];
                m_PolicyEditor.SetPlayer(m_Map, uiPlayer);
                m_PolicyEditor.ShowDialog();
            }
        }

        private void m_btnCityStateInfluence_Click(object sender, EventArgs e)
        {
            if (m_Map != null && ActivePlayerList.SelectedIndices.Count > 0)
            {
                uint uiPlayer = (uint)ActivePlayerList.SelectedIndices[0];
                m_CityStateInfluenceEditor.SetPlayer(m_Map, uiPlayer);
                m_CityStateInfluenceEditor.ShowDialog();
            }
        }

        /// <summary>
        /// m_bActiveControl is true while focus is inside this control; the game option and victory
        /// type handlers send commands only then.
        /// </summary>
        private void TeamEditor_Enter(object sender, EventArgs e)
        {
            m_bActiveControl = true;
        }

        private void TeamEditor_Leave(object sender, EventArgs e)
        {
            m_bActiveControl = false;
        }

        /// <summary>
        /// e.Item is already checked or unchecked by the time this runs, so its Checked value is
        /// the new setting to store.
        /// </summary>
        private void m_lstGameOptions_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!m_bUpdatingGameOptions && m_bActiveControl && m_Map != null)
            {
                GameOptionEntry entry = e.Item as GameOptionEntry;
                if (entry != null)
                {
                    m_Map.CommandManager.Do(new SetGameOption(entry.Type, entry.Checked));
                }
            }
        }

        private void m_lstVictoryTypes_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!m_bUpdatingGameOptions && m_bActiveControl && m_Map != null)
            {
                VictoryTypeEntry entry = e.Item as VictoryTypeEntry;
                if (entry != null)
                {
                    m_Map.CommandManager.Do(new SetVictoryType(entry.Type, entry.Checked));
                }
            }
        }

        /// <summary>
        /// Sets the default game speed by its Type key; a cleared selection gives a null entry and
        /// is ignored.
        /// </summary>
        private void m_cmbDefaultSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingGameOptions && m_Map != null)
            {
                GameSpeedEntry entry = m_cmbDefaultSpeed.SelectedItem as GameSpeedEntry;
                if (entry != null)
                {
                    m_Map.CommandManager.Do(new SetDefaultGameSpeed(entry.Type));
                }
            }
        }

        /// <summary>
        /// The typed magnitude is combined with the era combo: index 0, BC, makes it negative.
        /// Example: "500" with BC gives -500. A command is sent only when the result differs from
        /// the stored year.
        /// </summary>
        private void m_txtStartYear_TextChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingGameOptions && m_Map != null)
            {
                uint uiStartYear;
                if (uint.TryParse(m_txtStartYear.Text, out uiStartYear))
                {
                    m_txtStartYear.ForeColor = System.Drawing.SystemColors.ControlText;
                    int iStartYear = (int)uiStartYear;
                    if (m_cmbStartYear.SelectedIndex == 0)
                    {
                        iStartYear *= -1;
                    }
                    if (iStartYear != m_Map.StartYear)
                    {
                        m_Map.CommandManager.Do(new SetStartYear(iStartYear));
                    }
                }
                else
                {
                    m_txtStartYear.ForeColor = System.Drawing.Color.Red;
                }
            }
        }

        /// <summary>
        /// On leaving the box, invalid text is replaced by the magnitude of the stored year, under
        /// the flag so no command follows.
        /// </summary>
        private void m_txtStartYear_Leave(object sender, EventArgs e)
        {
            uint uiStartYear;
            if (!uint.TryParse(m_txtStartYear.Text, out uiStartYear))
            {
                m_bUpdatingGameOptions = true;
                m_txtStartYear.ForeColor = System.Drawing.SystemColors.ControlText;
                if (m_Map != null)
                {
                    m_txtStartYear.Text = Math.Abs(m_Map.StartYear).ToString();
                }
                else
                {
                    m_txtStartYear.Text = string.Empty;
                }
                m_bUpdatingGameOptions = false;
            }
        }

        /// <summary>
        /// Flips the stored year's sign only when it disagrees with the chosen era. Example: 300
        /// with BC chosen becomes -300. A year of 0 is left unchanged either way.
        /// </summary>
        private void m_cmbStartYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingGameOptions && m_Map != null)
            {
                int iStartYear = m_Map.StartYear;
                if (m_cmbStartYear.SelectedIndex == 0)
                {
                    if (iStartYear > 0)
                    {
                        m_Map.CommandManager.Do(new SetStartYear(iStartYear * -1));
                    }
                }
                else if (m_cmbStartYear.SelectedIndex == 1)
                {
                    if (iStartYear < 0)
                    {
                        m_Map.CommandManager.Do(new SetStartYear(iStartYear * -1));
                    }
                }
            }
        }

        /// <summary>
        /// Only a parsed value that differs from the stored limit sends SetMaxTurns; unparseable
        /// text turns red.
        /// </summary>
        private void m_txtMaxTurns_TextChanged(object sender, EventArgs e)
        {
            if (!m_bUpdatingGameOptions && m_Map != null)
            {
                uint uiMaxTurns;
                if (uint.TryParse(m_txtMaxTurns.Text, out uiMaxTurns))
                {
                    m_txtMaxTurns.ForeColor = System.Drawing.SystemColors.ControlText;
                    if (uiMaxTurns != m_Map.MaxTurns)
                    {
                        m_Map.CommandManager.Do(new SetMaxTurns(uiMaxTurns));
                    }
                }
                else
                {
                    m_txtMaxTurns.ForeColor = System.Drawing.Color.Red;
                }
            }
        }

        /// <summary>
        /// On leaving the box, invalid text is replaced by the stored value, under the flag so no
        /// command follows.
        /// </summary>
        private void m_txtMaxTurns_Leave(object sender, EventArgs e)
        {
            uint uiMaxTurns;
            if (!uint.TryParse(m_txtMaxTurns.Text, out uiMaxTurns))
            {
                m_bUpdatingGameOptions = true;
                m_txtMaxTurns.ForeColor = System.Drawing.SystemColors.ControlText;
                if (m_Map != null)
                {
                    m_txtMaxTurns.Text = m_Map.MaxTurns.ToString();
                }
                else
                {
                    m_txtMaxTurns.Text = string.Empty;
                }
                m_bUpdatingGameOptions = false;
            }
        }

        /// <summary>
        /// ToString gives the text shown in the combo. Instances are matched by reference when
        /// selected, which is why they come from the lookup tables.
        /// </summary>
        private class CivilizationEntry
        {
            public string Type;
            public string Name;
            public string TeamColor;
            public override string ToString()
            {
                return this.Name;
            }
        }

        private class GameSpeedEntry
        {
            public string Type;
            public string Name;
            public override string ToString()
            {
                return this.Name;
            }
        }

        private class TeamColorEntry
        {
            public string Type;
            public string Name;
            public System.Drawing.Color PrimaryColor;
            public System.Drawing.SolidBrush PrimaryColorBrush;
            public System.Drawing.Color SecondaryColor;
            public System.Drawing.SolidBrush SecondaryColorBrush;
            public override string ToString()
            {
                return this.Name;
            }
        }

        private class EraEntry
        {
            public string Type;
            public string Name;
            public override string ToString()
            {
                return this.Name;
            }
        }

        private class HandicapEntry
        {
            public string Type;
            public string Name;
            public override string ToString()
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Subclasses ListViewItem so each row carries its Type key, while Text and Checked come
        /// from the base class.
        /// </summary>
        private class VictoryTypeEntry : ListViewItem
        {
            public string Type;
        }

        private class GameOptionEntry : ListViewItem
        {
            public string Type;
        }

        private MapEditorUI m_Editor;
        private MapView m_MapView;
        /// <summary>
        /// Null when the editor has no active map; every handler checks this before sending a
        /// command.
        /// </summary>
        private Map m_Map;
        /// <summary>
        /// True between Activate and Deactivate; it decides whether a map change re-subscribes the
        /// command listener.
        /// </summary>
        private bool m_bActive;
        /// <summary>
        /// Raised while UpdatePlayerInfo or m_txtGold_Leave write to the Player panel, so change
        /// handlers skip sending EditPlayer commands.
        /// </summary>
        private bool m_bUpdatingPlayerInfo;
        private bool m_bUpdatingTeamInfo;
        private bool m_bUpdatingGameOptions;
        /// <summary>
        /// Cached by the team color DrawItem handler and created on first draw.
        /// </summary>
        private System.Drawing.Brush m_cmbTeamColors_TextBrush;
        private System.Drawing.Brush m_cmbTeamColors_BackcolorBrush;
        private System.Drawing.Brush m_cmbTeamColors_HighlightTextBrush;
        private System.Drawing.Brush m_cmbTeamColors_HighlightBackcolorBrush;
        private bool m_bActiveControl;
    }
}
