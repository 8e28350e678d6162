/*
 * Hosts the window that drives a unit preview drawn by a connected game client: toolbar choices,
 * mouse input and key presses are forwarded as named messages through INexusClient, and the client
 * calls back into the methods marked [NexusMessage] to fill the unit list and event code list and
 * to feed the state watcher. Init must follow construction, because most handlers reach the
 * client; it requests unit types, presets and colors, hands the view to the client, then shows the
 * form and restores saved settings. A nested settings object persists window layout, colors and
 * choices, and user-defined macros stored in macroevents.xml replay a sequence of event codes on a
 * timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.IO;

using Telterex.Framework;
using Telterex.Nexus;
using Telterex.Nexus.Launcher;
using Telterex.Framework.Granny;
using Telterex.Framework.Granny.State;

namespace Civ5NexusModes.UnitViewer {
	[DisplayName("Unit Viewer")]
	[ImageProvider(typeof(Civ5NexusModes.Resources.ResourceTag), "unitviewer_icon.png")]
	[NexusRequirement(NexusLaunch.GameExclusive)]
	public partial class NexusUnitViewer : Form, INexusMode {
		#region nested settings object
		/// <summary>
		/// Holds the values stored under the module's registry key; most properties read and write
		/// straight through to the form, so loading them applies each value to the UI and, once a
		/// client is set, sends it to the game.
		/// </summary>
		class UnitViewerSettings {
			NexusUnitViewer form;

			public UnitViewerSettings(NexusUnitViewer form) {
				this.form = form;
				// Defaults used when nothing has been stored yet: a 1000x625 window at (100, 40)
				// and no macro selected.
				Location = new Rectangle(100, 40, 1000, 625);
				macroEvent = string.Empty;
			}

			public void Load() {
				RegistryObject.Load(this, Context.Get<INexusLauncher>().GetModuleSettingsRegkey(form));
				form.Bounds = Location;
				form.splitterControl.SplitterDistance = Split0;
				// Read back after assigning so the stored value matches the distance the splitter
				// actually took.
				Split0 = form.splitterControl.SplitterDistance;
			}

			public void Save() {
				// Layout is captured only in the Normal state, so a minimized or maximized window
				// keeps its last normal-size bounds and split.
				if(form.WindowState == FormWindowState.Normal) {
					Location = form.Bounds;
					Split0 = form.splitterControl.SplitterDistance;
				}
				RegistryObject.Save(this, Context.Get<INexusLauncher>().GetModuleSettingsRegkey(form));

			}

			public Rectangle Location { get; set; }
			public int Split0 { get; set; }
			public bool InspectorVisible { get { return form.InspectorVisible; } set { form.InspectorVisible = value; } }
			public Color BackColor { get { return form.ViewerBackColor; } set { form.ViewerBackColor = value; } }
			public Color TeamColor { get { return form.ViewerTeamColor; } set { form.ViewerTeamColor = value; } }
			public Color TeamColor2 { get { return form.ViewerTeamColor2; } set { form.ViewerTeamColor2 = value; } }
			public RefreshType CurrentRefreshType { get { return form.CurrentRefreshType; } set { form.CurrentRefreshType = value; } }

			string macroEvent;
			public string MacroEvent {
				get {
					return macroEvent;
				}
				set {
					macroEvent = value;
					// Also shows the macro's name on the split button, so a plain click on it runs
					// this macro.
					form.btnMacroEvents.Text = macroEvent;
				}
			}

		}
		#endregion

		#region EventCode

		/// <summary>
		/// Flags, so All is the three bits together (0x7); the DataName text becomes the refresh
		/// button's caption.
		/// </summary>
		[Flags]
		enum RefreshType {
			[DataName("Effects")]
			Effects = 0x1,
			[DataName("Assets")]
			UnitAsset = 0x2,
			[DataName("Library")]
			UnitLibrary = 0x4,
			[DataName("All")]
			All = Effects|UnitAsset|UnitLibrary,
		}

		public class EventCode {
			/// <summary>
			/// A name-only code is marked Custom and keeps Code at 0; the two-argument constructor
			/// leaves Custom false.
			/// </summary>
			public EventCode(string name) {
				Name = name;
				Custom = true;
			}

			public EventCode(string name, float code) {
				Name = name;
				Code = code;
			}

			public bool Custom { get; private set; }
			public string Name { get; private set; }
			public float Code { get; set; }

			public override string ToString() {
				return Name;
			}
		}

		public class MacroEventCode : ISerializableXml {
			public MacroEventCode() : this("Untitled") { }
			public MacroEventCode(string name) {
				ActionValues = new List<ActionValueProvider.ActionValue>();
				Name = name;
				// Rate becomes the macro timer's interval in milliseconds, floored at 10 by
				// RunCurrentMacro.
				Rate = 100;
			}

			public List<ActionValueProvider.ActionValue> ActionValues { get; private set; }
			public string Name { get; set; }
			public int Rate { get; set; }

			public override string ToString() {
				return Name;
			}

			#region ISerializableXml Members

			/// <summary>
			/// Appends to ActionValues without clearing it, so it expects a fresh instance, as
			/// LoadMacroEventCodes supplies; each "code" child under "codes" adds one value in
			/// document order.
			/// </summary>
			public void Load(XmlDoc doc, XmlNode node) {
				Name = doc.GetAttrib(node, "name");
				Rate = doc.GetAttrib<int>(node, "rate");
				XmlNode child = doc.Child(node, "codes");
				if (child != null) {
					child = doc.Child(child, "code");
					while (child != null) {
						int c = doc.GetAttrib<int>(child, "value");
						string n = doc.GetAttrib(child, "name");
						ActionValues.Add(new ActionValueProvider.ActionValue(n, c));
						child = doc.Sibling(child, "code");
					}
				}
			}

			public void Save(XmlDoc doc, XmlNode node) {
				doc.SetAttrib(node, "name", Name);
				doc.SetAttrib<int>(node, "rate", Rate);
				XmlNode codeList = doc.AddNode(node, "codes");
				foreach(ActionValueProvider.ActionValue code in ActionValues) {
					XmlNode codeNode = doc.AddNode(codeList, "code");
					doc.SetAttrib(codeNode, "name", code.Name);
					// Written as an integer attribute, matching the integer that Load reads back.
					doc.SetAttrib<int>(codeNode, "value", (int)code.Value);
				}
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// Step used by the plus and minus keys and as the time scale slider's minimum.
		/// </summary>
		const float m_fTimeScaleStep = 0.1f;
		float timeScale = 1.0f;
		bool paused = false;
		bool inspectorVisible = false;

		bool filterEvents = true;

		/// <summary>
		/// Presets sent by the game, always followed by the Custom entry that UpdateAnimCodePresets
		/// appends.
		/// </summary>
		List<EventCode> gameEventCodes = new List<EventCode>();


		/// <summary>
		/// Set of event codes derived from GR action informaion
		/// </summary>
		List<EventCode> actionEventCodes = new List<EventCode>();
		
		List<MacroEventCode> macroEventCodes = new List<MacroEventCode>();
		/// <summary>
		/// Event codes still to play for the running macro; the top of the stack is the next code.
		/// </summary>
		Stack<int> macroPlayback = new Stack<int>();

		UnitViewerSettings settings;
		Color viewerBackColor;
		Color viewerTeamColor;
		Color viewerTeamColor2;
		RefreshType refreshType;

		TeamColorPicker m_TeamColorDialog = new TeamColorPicker();
		ColorDialog m_PrimaryColorDialog = new ColorDialog();
		ColorDialog m_BackgroundColorPicker = new ColorDialog();
		/// <summary>
		/// Null until Init runs.
		/// </summary>
		INexusClient m_Client;

		INexusClient GameClient { get { return m_Client; } }

		public NexusUnitViewer() {
			// Must come first, because the settings object and the property setters below touch
			// the designer's controls.
			InitializeComponent();

			settings = new UnitViewerSettings(this);
			stateWatcherPanel.BindUnitViewer(this);
			CurrentRefreshType = RefreshType.All;
			// No client exists yet, so these setters only redraw the color button images.
			ViewerBackColor = Color.Black;
			ViewerTeamColor = Color.Black;

			m_UnitView.MouseWheel += new MouseEventHandler(m_UnitView_MouseWheel);

			PopupSlider = new PopupSlider();
			PopupSlider.CurrentValueChanged += new PopupSlider.PopupSliderHandler(PopupSlider_CurrentValueChanged);

			AcquireActionEventCodes();
			LoadMacroEventCodes();

			// Lets unsaved formation edits cancel the launcher's closing too; the handler is
			// removed again in FormClosed.
			Context.Get<INexusLauncher>().NexusLauncherClosing += new FormClosingEventHandler(NexusUnitViewer_FormClosing);
		}

		#region INexusMode Members

		public void Init(INexusClient client) {
			m_Client = client;

			// Requests the data that the game answers through the [NexusMessage] handlers below.
			GameClient.SendMessage("SendBackgroundColor");
			GameClient.SendMessage("SendUnitTypes");
			GameClient.SendMessage("SendAnimCodePresets");
			GameClient.SendMessage("SendTeamColor");
			GameClient.SendMessage("SetWindow", m_UnitView);

			m_FormationPanel.Startup(this, GameClient);
			m_DamageStatePanel.Startup(GameClient);

			m_UnitView.ResizeComplete += new EventHandler(m_UnitView_ResizeComplete);

			Show();
			// Runs after m_Client is set, so restored colors and the inspector state go through
			// their setters to the game as well as to the UI.
			settings.Load();
			// Assigning the property also sends SetTimeScale to the newly connected client.
			TimeScale = TimeScale;		// update any of the UI's time scale value
		}

		public void Shutdown() {
			Hide();
		}
		#endregion

		/// <summary>
		/// Builds the filtered event code list from the ActionValueProvider's values, each shown by
		/// its ToString text.
		/// </summary>
		private void AcquireActionEventCodes() {
			ActionValueProvider provider = Context.Get<ActionValueProvider>();
			foreach(ActionValueProvider.ActionValue value in provider.ActionValues) {
				actionEventCodes.Add(new EventCode(value.ToString(), value.Value));
			}
		}


		[NexusMessage]
		void UpdateUnitTypes(string[] asTypes) {
			this.cmbUnitTypes.BeginUpdate();
			this.cmbUnitTypes.Items.Clear();
			foreach(var sType in asTypes) {
				// The prefix is stripped for display and added back in
				// cmbUnitTypes_SelectedIndexChanged and SelectedUnit; Replace removes every
				// occurrence, not only a leading one.
				cmbUnitTypes.Items.Add(sType.Replace("ART_DEF_UNIT_", ""));
			}
			this.cmbUnitTypes.EndUpdate();
		}

		[NexusMessage]
		void UnitMemberStatesUpdated(string[] asStates, uint uiID) {


		}


		/// <summary>
		/// Each preset must end with a number in parentheses: for "Idle (1.5)" the last '(' and ')'
		/// enclose "1.5", which parses to 1.5 and is kept under the full text. A preset that fails
		/// shows a message box and is skipped, so a bad list can raise one box per entry.
		/// </summary>
		[NexusMessage]
		void UpdateAnimCodePresets(string[] asAnimCodes) {
			this.gameEventCodes.Clear();
			float fCode; string sCode;
			int indexBegin, indexEnd;
			foreach(string code in asAnimCodes) {
				indexBegin = code.LastIndexOf('(');
				indexEnd = code.LastIndexOf(')');
				if(indexBegin != -1 && indexEnd != -1 && indexBegin < indexEnd) {
					indexBegin++;
					sCode = code.Substring(indexBegin, indexEnd - indexBegin);
					// float.TryParse uses the current culture here, so the decimal separator
					// follows the machine's settings.
					if(float.TryParse(sCode, out fCode)) {
						this.gameEventCodes.Add(new EventCode(code, fCode));
					} else {
						MessageBox.Show("Invalid animation code preset");
					}
				} else {
					MessageBox.Show("(<Code>) expected at end of anim code preset");
				}
			}
			// Recreated on every update and kept last; its Code stays 0.
			CustomEventCode = new EventCode("Custom...");
			this.gameEventCodes.Add(CustomEventCode);

			// Rebuilding the combo clears its items and so its selection.
			PopulateEventCodeList();
		}

		Color ViewerBackColor {
			get { return this.viewerBackColor; }
			set {
				viewerBackColor = value;
				// The button image is always redrawn; the game hears of the change only when a
				// valid client is connected.
				m_btnBackgroundColor.Image = ImageHelper.CreateSolidImage(viewerBackColor, 16, 16);
				if(this.GameClient != null && this.GameClient.Valid) {
					// Channels are scaled from 0..255 to 0..1, so R = 128 is sent as about 0.502.
					float R = (float)viewerBackColor.R / 255f;
					float G = (float)viewerBackColor.G / 255f;
					float B = (float)viewerBackColor.B / 255f;
					this.GameClient.SendMessage("SetBackgroundColor", R, G, B);
				}
			}
		}

		Color ViewerTeamColor {
			get { return viewerTeamColor; }
			set {
				viewerTeamColor = value;
				// The swatch shows both team colors, so each team color setter redraws it with the
				// other color's current value.
				m_btnPrimaryTeamColor.Image = ImageHelper.CreateSolidImage(viewerTeamColor, viewerTeamColor2, 16, 16);
				if(this.GameClient != null && this.GameClient.Valid) {
					float R = (float)viewerTeamColor.R / 255f;
					float G = (float)viewerTeamColor.G / 255f;
					float B = (float)viewerTeamColor.B / 255f;
					this.GameClient.SendMessage("SetPrimaryTeamColor", R, G, B);
				}
			}
		}

		Color ViewerTeamColor2 {
			get { return viewerTeamColor2; }
			set {
				viewerTeamColor2 = value;
				m_btnPrimaryTeamColor.Image = ImageHelper.CreateSolidImage(viewerTeamColor, viewerTeamColor2, 16, 16);
				if(this.GameClient != null && this.GameClient.Valid) {
					float R = (float)viewerTeamColor2.R / 255f;
					float G = (float)viewerTeamColor2.G / 255f;
					float B = (float)viewerTeamColor2.B / 255f;
					this.GameClient.SendMessage("SetSecondaryTeamColor", R, G, B);
				}
			}
		}

		[NexusMessage]
		void UpdateBackgroundColor(float fR, float fG, float fB) {
		}

		[NexusMessage]
		void UpdatePrimaryTeamColor(float fR, float fG, float fB) {
		}

		[NexusMessage]
		void AddTeamColor(string sName, Color primaryColor, Color secondaryColor) {
			TeamColorPicker.TeamColorEntry entry;
			entry.Name = sName;
			entry.PrimaryColor = primaryColor;
			entry.SecondaryColor = secondaryColor;
			// Adds one named primary and secondary pair to the team color picker's choices.
			m_TeamColorDialog.AddTeamColor(entry);
		}

		void PopulateEventCodeList() {
			this.cmbEventCodes.BeginUpdate();
			this.cmbEventCodes.Items.Clear();
			// The filtered action codes are shown only if any were acquired; otherwise the game's
			// presets are used.
			if(FilterEvents && actionEventCodes.Count > 0) {
				this.cmbEventCodes.Items.AddRange(this.actionEventCodes.ToArray());
			} else {
				this.cmbEventCodes.Items.AddRange(this.gameEventCodes.ToArray());
			}
			this.cmbEventCodes.EndUpdate();
		}

		[NexusMessage]
		void OnStateEntered(string sState, uint uiID) {
			stateWatcherPanel.OnStateEntered(sState, uiID);
		}

		[NexusMessage]
		void PathValueUpdate(uint uiID, uint index, float value) {
			// The raw index is cast to PathOption for the state watcher.
			stateWatcherPanel.UpdatePathOption((PathOption)index, value, uiID);
		}

		[NexusMessage]
		void OnStateLeft(string sState, uint uiID) {
			stateWatcherPanel.OnStateLeft(sState, uiID);
		}

		#region Unit Viewer Mouse Handlers

		private void m_UnitView_Resize(object sender, EventArgs e) {
			if(this.GameClient != null) {
				// Sent on every resize step; WindowResized follows once ResizeComplete fires.
				this.GameClient.SendMessage("WindowResizing");
			}
		}

		private void m_UnitView_ResizeComplete(object sender, EventArgs e) {
			if(this.GameClient != null) {
				this.GameClient.SendMessage("WindowResized");
			}
		}

		private void m_UnitView_MouseMove(object sender, MouseEventArgs e) {
			if(this.GameClient != null) {
				this.GameClient.SendMessage("MouseMove", e.X, e.Y);
			}
		}

		private void m_UnitView_MouseDown(object sender, MouseEventArgs e) {
			if(this.GameClient != null) {
				// Only the middle button is forwarded, as a pressed or released state.
				if(e.Button == MouseButtons.Middle) {
					this.GameClient.SendMessage("MiddleMouseButton", true);
				}
			}
		}

		private void m_UnitView_MouseUp(object sender, MouseEventArgs e) {
			if(this.GameClient != null) {
				if(e.Button == MouseButtons.Middle) {
					this.GameClient.SendMessage("MiddleMouseButton", false);
				}
			}
		}

		void m_UnitView_MouseWheel(object sender, MouseEventArgs e) {
			if(this.GameClient != null) {
				this.GameClient.SendMessage("MouseWheel", e.Delta);
			}
		}

		void m_UnitView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
			if(this.GameClient != null) {
				switch(e.KeyCode) {
				case Keys.Z: this.GameClient.SendMessage("ResetCamera"); break;
				}
			}
		}

		#endregion

		#region Key handling
		/// <summary>
		/// KeyPreview is set on the form, so these keys arrive here even while a child control has
		/// focus.
		/// </summary>
		private void NexusUnitViewer_KeyDown(object sender, KeyEventArgs e) {
			if(GameClient == null) return;
			// Speed keys are ignored while paused.
			if(!Paused) {
				// Numpad plus works only below 2.0 and numpad minus only at 0.1 or more; the
				// main-row keys have no bound beyond the setter's clamp, so at 0.05 OemMinus gives
				// -0.05, stored as 0.
				if(e.KeyCode == Keys.Oemplus || (e.KeyCode == Keys.Add && this.TimeScale < 2.0f)) {
					TimeScale += m_fTimeScaleStep;
				} else if(e.KeyCode == Keys.OemMinus || (e.KeyCode == Keys.Subtract && this.TimeScale >= m_fTimeScaleStep)) {
					TimeScale -= m_fTimeScaleStep;
				}
			}

			if(e.KeyCode == Keys.Pause || e.KeyCode == Keys.MediaStop || e.KeyCode == Keys.Play || e.KeyCode == Keys.MediaPlayPause) {
				Paused = !Paused;
			} else if(e.KeyCode == Keys.BrowserRefresh || e.KeyCode == Keys.Space) {
				this.ResetUnit();
			} else if(e.KeyCode == Keys.Z) {
				this.ResetCamera();
			}
		}

		#endregion

		private void NexusUnitViewer_FormClosed(object sender, FormClosedEventArgs e) {
			// Clears watched states, persists settings, then detaches the client from its
			// framework.
			stateWatcherPanel.ClearStates();
			settings.Save();
			if(GameClient != null && GameClient.Framework != null) {
				GameClient.Framework.RemoveClient(GameClient);
			}
			Context.Get<INexusLauncher>().NexusLauncherClosing -= new FormClosingEventHandler(NexusUnitViewer_FormClosing);
		}

		private void btnResetUnit_Click(object sender, EventArgs e) {
			ResetUnit();
		}

		public void ResetCamera() {
			GameClient.SendMessage("ResetCamera");
		}

		public void ResetUnit() {
			GameClient.SendMessage("ResetUnit");
		}


		#region Paused
		[Browsable(false)]
		public bool Paused {
			get { return this.paused; }
			set {
				this.paused = value;
				this.btnTimeScale.Enabled = !this.paused;
				btnPause.Image = this.paused ? Properties.Resources.vcr_play : Properties.Resources.vcr_stop;
				btnPause.Text = this.paused ? "Play" : "Pause";
				GameClient.SendMessage("SetTimeScale", this.paused ? 0.0f : this.TimeScale);
			}
		}
		#endregion

		#region TimeScale
		[Browsable(false)]
		public float TimeScale {
			get { return this.timeScale; }
			set {
				// Negative values become 0; the button shows two decimals, e.g. 1.25 as "1.25".
				this.timeScale = Math.Max(value, 0.0f);
				GameClient.SendMessage("SetTimeScale", this.timeScale);
				btnTimeScale.Text = string.Format("{0:f2}", this.timeScale);
			}
		}
		#endregion

		#region Filter Events
		[Browsable(false)]
		public bool FilterEvents {
			get { return this.filterEvents; }
			// Changing the filter immediately rebuilds the event code list.
			set {
				this.filterEvents = value;
				this.PopulateEventCodeList();
			}
		}
		#endregion

		#region Panel Section Toggling
		private void btnPause_Click(object sender, EventArgs e) {
			Paused = !Paused;
		}

		#endregion

		#region Event Code and Unit Selection
		private void cmbUnitTypes_SelectedIndexChanged(object sender, EventArgs e) {
			// Event codes and macros are enabled only while a unit is selected.
			cmbEventCodes.Enabled = (cmbUnitTypes.SelectedIndex != -1);
			btnMacroEvents.Enabled = (cmbUnitTypes.SelectedIndex != -1);
			if(cmbEventCodes.Enabled) {
				string sUnitType = cmbUnitTypes.SelectedItem.ToString();
				GameClient.SendMessage("SetUnitType", "ART_DEF_UNIT_" + sUnitType);
				stateWatcherPanel.UnitName = sUnitType;
			}
			// Watched states are cleared whether or not a unit remains selected.
			stateWatcherPanel.ClearStates();
		}

		public string SelectedUnit {
			get {
				if(cmbUnitTypes.SelectedIndex != -1)
					return "ART_DEF_UNIT_" + cmbUnitTypes.SelectedItem.ToString();
				return string.Empty;
			}
		}

		/// <summary>
		/// Null when nothing is selected.
		/// </summary>
		public EventCode CurrentEventCode { get { return (EventCode)cmbEventCodes.SelectedItem;  } }
		public EventCode CustomEventCode { get; private set; }
		PopupSlider PopupSlider { get; set; }
		public float EventCodeValue {
			get {
				EventCode code = this.CurrentEventCode;
				return code != null ? code.Code : 0;
			}
		}

		/// <summary>
		/// Every selection change sends the code to the game, including those made by macro
		/// playback.
		/// </summary>
		private void cmbEventCodes_SelectedIndexChanged(object sender, EventArgs e) {
			EventCode code = CurrentEventCode;
			if(code != null) {
				GameClient.SendMessage("SetAnimationCode", code.Code);
			}
		}

		#endregion

		public void SetPathOptionValue(PathOption path, float value) {
			GameClient.SendMessage("SetPathOption", (int)path, value);

		}

		/// <summary>
		/// Text that does not parse leaves the scale unchanged; the box is then rewritten from the
		/// current value, so "abc" turns back into "1.00" at scale 1.
		/// </summary>
		private void ApplyCustomTimeScale() {
			float fValue;
			if(float.TryParse(txtTimeScale.Text, out fValue)) {
				TimeScale = fValue;
			}
			txtTimeScale.Text = string.Format("{0:f2}", TimeScale);
		}

		private void btnTimeScale_ButtonClick(object sender, EventArgs e) {
			Point p = toolStrip1.PointToScreen(btnTimeScale.Bounds.Location);
			// Opens the slider just below the button with a range of 0.1 to 4.0, starting at the
			// current scale; each slider change sets TimeScale.
			PopupSlider.ShowPopup(p.X, p.Y + btnTimeScale.Size.Height, m_fTimeScaleStep, 4.0f, TimeScale, 50);
		}

		private void txtTimeScale_KeyDown(object sender, KeyEventArgs e) {
			if(e.KeyCode == Keys.Return) {
				ApplyCustomTimeScale();
				txtTimeScale.SelectAll();
			}
		}

		private void txtTimeScale_Leave(object sender, EventArgs e) { ApplyCustomTimeScale(); }

		private void PopupSlider_CurrentValueChanged(object sender, PopupSlider.PopupSliderEventArgs e) {
			TimeScale = e.Current;
		}

		private void btnTimeScale_DropDownOpening(object sender, EventArgs e) {
			txtTimeScale.Text = string.Format("{0:f2}", TimeScale);
		}

		/// <summary>
		/// Hiding the inspector collapses the splitter's first panel and unchecks the toolbar
		/// button.
		/// </summary>
		private bool InspectorVisible {
			get { return inspectorVisible; }
			set {
				inspectorVisible = value;
				this.splitterControl.Panel1Collapsed = !inspectorVisible;
				btnToggleInspector.Checked = inspectorVisible;
			}
		}

		private void btnToggleInspector_Click(object sender, EventArgs e) {
			InspectorVisible = !InspectorVisible;
		}

		private void cmbEventCodes_MouseDown(object sender, MouseEventArgs e) {
			if(e.Button == MouseButtons.Right) {
				// Right-click opens the filter menu just below the combo box.
				this.menuEventCodeFilter.Show(cmbEventCodes.ComboBox, 0, cmbEventCodes.ComboBox.Height);
			}
		}

		private void menuEventCodeFilter_Opening(object sender, CancelEventArgs e) {
			menufilterEventCodes.Checked = this.FilterEvents;
		}

		private void menufilterEventCodes_Click(object sender, EventArgs e) {
			this.FilterEvents = !FilterEvents;
			// Reopens the list so the rebuilt set of codes is visible at once.
			cmbEventCodes.ComboBox.DroppedDown = true;
		}

		private void m_btnPrimaryTeamColor_Click(object sender, EventArgs e) {
			if(m_TeamColorDialog.ShowDialog(this) == DialogResult.OK) {
				// Primary is applied before secondary; each setter redraws the swatch and sends
				// its own message.
				ViewerTeamColor = m_TeamColorDialog.PrimaryColor;
				ViewerTeamColor2 = m_TeamColorDialog.SecondaryColor;
			}
		}

		private void m_btnBackgroundColor_Click(object sender, EventArgs e) {
			m_BackgroundColorPicker.Color = viewerBackColor;
			if(m_BackgroundColorPicker.ShowDialog() == DialogResult.OK) {
				ViewerBackColor = m_BackgroundColorPicker.Color;
			}
		}

		/// <summary>
		/// Serves both this form and the launcher: if the formation panel's SaveModified returns
		/// false, the close is cancelled.
		/// </summary>
		private void NexusUnitViewer_FormClosing(object sender, FormClosingEventArgs e) {
			if(!m_FormationPanel.SaveModified()) {
				e.Cancel = true;
			}
		}

		private void btnMacroEvents_DropDownOpening(object sender, EventArgs e) {
			// The menu is rebuilt on each opening, so edits from Customize show up; each item's
			// Tag holds its macro.
			btnMacroEvents.DropDownItems.Clear();
			foreach(MacroEventCode macro in macroEventCodes) {
				var item = btnMacroEvents.DropDownItems.Add(macro.Name, null, OnActivateMacroEvent);
				item.Tag = macro;
			}
			// The separator appears only when there are macros above the Customize item.
			if(macroEventCodes.Count > 0) {
				btnMacroEvents.DropDownItems.Add(new ToolStripSeparator());
			}
			btnMacroEvents.DropDownItems.Add("Customize...", null, OnMacroEventCustomize);
		}

		/// <summary>
		/// Writes every macro under one "macroevents" root; a failed write is reported through
		/// ErrorHandling rather than thrown.
		/// </summary>
		private void SaveMacroEventCodes() {
			XmlDoc doc = new XmlDoc();
			XmlNode root = doc.AddRoot("macroevents");
			foreach(MacroEventCode macro in macroEventCodes) {
				XmlNode macroEventNode = doc.AddNode(root, "macroevent");
				macro.Save(doc, macroEventNode);
			}
			try {
				string filename = Path.Combine(ApplicationHelper.LocalUserCommonAppDataPath, "macroevents.xml");
				doc.Save(filename);
			} catch(Exception e) {
				ErrorHandling.Error(e, "Error saving macroevents.xml");
			}
		}

		/// <summary>
		/// A missing file leaves the list empty; macros are sorted by name after loading, which
		/// sets the menu order.
		/// </summary>
		private void LoadMacroEventCodes() {
			string filename = Path.Combine(ApplicationHelper.LocalUserCommonAppDataPath, "macroevents.xml");
			if(File.Exists(filename)) {
				try {
					XmlDoc doc = new XmlDoc(filename);
					XmlNode root = doc.Find("macroevents");
					if(root != null) {
						root = doc.Child(root, "macroevent");
						while(root != null) {
							MacroEventCode macro = new MacroEventCode();
							macro.Load(doc, root);
							macroEventCodes.Add(macro);
							root = doc.Sibling(root, "macroevent");
						}
					}
					macroEventCodes.Sort((a, b) => string.Compare(a.Name, b.Name));
				} catch(Exception e) {
					ErrorHandling.Error(e, "Error loading macroevents.xml");
				}
			}
		}

		private void OnActivateMacroEvent(object sender, EventArgs e) {
			var item = (ToolStripItem)sender;
			MacroEventCode code = (MacroEventCode)item.Tag;
			// Remembers the chosen macro as current, so the split button's plain click reruns it
			// later.
			settings.MacroEvent = code.Name;
			RunCurrentMacro();
		}

		private void btnMacroEvents_ButtonClick(object sender, EventArgs e) {
			RunCurrentMacro();
		}

		private void OnMacroEventCustomize(object sender, EventArgs e) {
			MacroEventDialog dlg = new MacroEventDialog(macroEventCodes);
			// The list is saved after the dialog closes, whatever its result.
			dlg.ShowDialog(this);
			SaveMacroEventCodes();
		}

		private void RunCurrentMacro() {
			if(!string.IsNullOrEmpty(settings.MacroEvent)) {
				// Looks up the remembered macro by name; a renamed or deleted macro ends the run
				// with a warning.
				MacroEventCode macro = macroEventCodes.Find(m => m.Name.CompareTo(settings.MacroEvent) == 0);
				if(macro == null) {
					MessageBox.Show("Unable to execute macro. Check customization.", "Run Macro", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				} else if(macro.ActionValues.Count == 0) {
					MessageBox.Show("Current macro does not have any values. Check customization.", "Run Macro", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				lock(macroPlayback) {
					macroTimer.Enabled = false;

					// select the reset value
					cmbEventCodes.SelectedItem = cmbEventCodes.Items.Find<object>(a => ((EventCode)a).Code==1000f); 
					ResetUnit();

					// Locks the user out of the list during playback; macroTimer_Tick re-enables
					// it when the stack is empty.
					cmbEventCodes.Enabled = false;
					macroPlayback.Clear();
					// Pushed in reverse so the first value ends on top: values 10, 20, 30 are
					// pushed as 30, 20, 10 and popped as 10 first.
					foreach(var code in macro.ActionValues.ReverseIterator()) {
						macroPlayback.Push((int)code.Value);
					}
					// The interval is never below 10 ms.
					macroTimer.Interval = Math.Max(macro.Rate, 10);
					macroTimer.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Each tick pops one code and selects the matching entry, which sends it through
		/// cmbEventCodes_SelectedIndexChanged; with three codes at rate 100, the last is selected
		/// about 300 ms after start and the fourth tick re-enables the list and stops the timer.
		/// </summary>
		private void macroTimer_Tick(object sender, EventArgs e) {
			lock(macroPlayback) {
				if(macroPlayback.Count == 0) {
					cmbEventCodes.Enabled = true;
					macroTimer.Enabled = false;
				} else {
					int code = macroPlayback.Pop();
					cmbEventCodes.SelectedItem = cmbEventCodes.Items.Find<object>(a => ((EventCode)a).Code==code);
				}
			}
		}

		RefreshType CurrentRefreshType {
			get { return refreshType; }
			set {
				refreshType = value;
				// The caption comes from the DataName attribute: All shows "All" with the tooltip
				// "Refresh All".
				string formatted = ReflectionHelper.GetAttribute<DataNameAttribute>(refreshType).Name;
				m_btnRefresh.Text = formatted;
				m_btnRefresh.ToolTipText = "Refresh " + formatted;
			}
		}

		/// <summary>
		/// Sends one message per set flag, in the order effects, unit asset, unit library; All
		/// sends all three.
		/// </summary>
		private void PerformRefresh() {
			if(m_Client != null) {
				RefreshType flag = this.CurrentRefreshType;
				if((flag & RefreshType.Effects) != 0) {
					m_Client.SendMessage("ReloadEffects");
				}
				if((flag & RefreshType.UnitAsset) != 0) {
					m_Client.SendMessage("ReloadUnitAsset");
				}

				if((flag & RefreshType.UnitLibrary)!= 0) {
					m_Client.SendMessage("ReloadUnitLibrary");
				}
			}
		}

		private void m_btnReloadUnitAsset_Click(object sender, EventArgs e) {
			// Each menu item makes its kind the remembered default before refreshing; the plain
			// button click repeats it, and the choice is persisted through the settings object.
			CurrentRefreshType = RefreshType.UnitAsset;
			PerformRefresh();
		}

		private void m_btnReloadUnitLibrary_Click(object sender, EventArgs e) {
			CurrentRefreshType = RefreshType.UnitLibrary;
			PerformRefresh();
		}

		private void m_btnRefreshEffects_Click(object sender, EventArgs e) {
			CurrentRefreshType = RefreshType.Effects;
			PerformRefresh();
		}

		private void m_btnRefreshAll_Click(object sender, EventArgs e) {
			CurrentRefreshType = RefreshType.All;
			PerformRefresh();
		}

		private void m_btnRefresh_ButtonClick(object sender, EventArgs e) {
			PerformRefresh();
		}
	}
}
