/*
 * Tests the Unit Viewer while the game runs alongside the Nexus session. Each test opens the
 * viewer by clicking UnitViewerModule and reads what the game received from the log file named by
 * GAMESTANDIN_LOG. The constructor clears the module's saved registry settings and the macro file,
 * writes the units and empty formations files into the asset folder, and answers every message box
 * with No while recording its text. Replies arrive asynchronously, so the tests poll with
 * ViewerSession.Until and WaitFor instead of asserting at once. The formation tests then reload
 * the two XML files to check what was saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using FireGraphics.Tests;
using Microsoft.Win32;
using Civ5NexusModes.UnitViewer;
using Telterex.Framework;
using Telterex.Framework.Granny;
using Telterex.Nexus.Launcher;
using Xunit;

namespace Civ5NexusModes.Tests
{
	/// <summary>
	/// The Unit Viewer opened from its button on the game tab, on the game stand-in (its mode NexusUnitViewer answers
	/// from bin/UnitViewerData.txt; its log is read from the file GAMESTANDIN_LOG names), with the asset folder holding
	/// the two formation files and the ActionValueProvider registered as the "Assets" category registers it.
	/// </summary>
	[Collection("Launcher")]
	public sealed class UnitViewerTests : IDisposable
	{
		const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
		/// <summary>
		/// Three units. GREAT_GENERAL has no Formation element, which UnitFormations reads as null.
		/// </summary>
		const string Units = "<UnitArtInfos><UnitArtInfo><Type>ART_DEF_UNIT_WARRIOR</Type><Formation>Melee</Formation></UnitArtInfo>"
			+ "<UnitArtInfo><Type>ART_DEF_UNIT_ARCHER</Type><Formation>Ranged</Formation></UnitArtInfo>"
			+ "<UnitArtInfo><Type>ART_DEF_UNIT_GREAT_GENERAL</Type></UnitArtInfo></UnitArtInfos>";
		/// <summary>
		/// A fresh GUID gives each test instance its own log file in the temp folder.
		/// </summary>
		readonly string m_Log = Path.Combine(Path.GetTempPath(), "unitviewer-log-" + Guid.NewGuid().ToString("N") + ".txt");
		readonly ActionValueProvider m_Actions = new ActionValueProvider();
		readonly GameSession m_Session;
		readonly List<string> m_Texts = new List<string>();
		/// <summary>
		/// A test that needs a different answer disposes this answerer and replaces it.
		/// </summary>
		Timer m_Answerer;

		public UnitViewerTests()
		{
			// Names the log that Got reads. It is set before the session is created and cleared in
			// Dispose.
			Environment.SetEnvironmentVariable("GAMESTANDIN_LOG", m_Log);
			// Passing false skips the exception when the key is absent. Removing the key makes
			// each test start from default settings, which the close-and-reopen test depends on.
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\Telterex\Nexus\Modules\Unit Viewer", false);
			// The macro test later reads this file and expects only the macro it creates.
			File.Delete(Path.Combine(ApplicationHelper.LocalUserCommonAppDataPath, "macroevents.xml"));
			Context.Add(m_Actions);
			m_Session = new GameSession();
			Directory.CreateDirectory(Path.Combine(m_Session.AssetPath, "Units"));
			File.WriteAllText(UnitsFile, Units);
			// A formations file with no formations; the formation names come from the game.
			File.WriteAllText(FormationsFile, "<UnitFormations />");
			// Refreshing lets the viewer find the two files just written.
			Context.Get<IVirtualSpace>().Refresh();
			// Tests that expect no message box assert that m_Texts is empty at the end.
			m_Answerer = ViewerSession.AnswerMessageBoxes(DialogResult.No, m_Texts);
		}

		public void Dispose()
		{
			m_Answerer.Dispose();
			m_Session.Dispose();
			Context.Remove(m_Actions);
			Environment.SetEnvironmentVariable("GAMESTANDIN_LOG", null);
			File.Delete(m_Log);
		}

		string UnitsFile { get { return Path.Combine(m_Session.AssetPath, "Units", "Civ5ArtDefines_Units.xml"); } }
		string FormationsFile { get { return Path.Combine(m_Session.AssetPath, "Units", "UnitFormations.xml"); } }

		/// <summary>The messages the game stand-in got, in order.</summary>
		List<string> Got()
		{
			// OpenOrCreate makes an early read return an empty list instead of throwing. The
			// sharing flags let the file be read while it is open for writing elsewhere.
			using (StreamReader reader = new StreamReader(new FileStream(m_Log, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
				return reader.ReadToEnd().Split('\n').Where(line => line.Contains(": got ")).Select(line => line.Substring(line.IndexOf(": got ") + 6).Trim()).ToList();
		}

		void WaitFor(params string[] messages)
		{
			// Re-reads the log on each poll until every message has appeared at least once; the
			// order is not checked.
			ViewerSession.Until(() => messages.All(Got().Contains));
		}

		/// <summary>Clicks "Unit Viewer" and waits for the form and the units the game sent (no signature here names a 001 type).</summary>
		Form Open()
		{
			INexusModule module = m_Session.Module(typeof(UnitViewerModule));
			// Waits until the module's button is enabled before clicking it.
			ViewerSession.Until(() => module.Button.Enabled);
			module.OnClickedModule();
			Form viewer = null;
			// The form is matched by its type name. It counts only once it is visible and its unit
			// list has been filled.
			ViewerSession.Until(() => (viewer = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "NexusUnitViewer" && f.Visible)) != null
				&& Field<ToolStripComboBox>(viewer, "cmbUnitTypes").Items.Count > 0);
			return viewer;
		}

		static T Field<T>(object o, string name)
		{
			return ViewerSession.Field<T>(o, name);
		}

		static void Pick(ToolStripComboBox box, string text)
		{
			// Compares the displayed text exactly; Single throws if the item is missing or appears
			// twice.
			box.SelectedItem = box.Items.Cast<object>().Single(item => item.ToString() == text);
		}

		static List<string> States(Form viewer)
		{
			// One "member state" line per state watcher row, such as one ending in " Idle".
			return Field<ListView>(Field<Control>(viewer, "stateWatcherPanel"), "states").Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + " " + i.SubItems[1].Text).ToList();
		}

		static Control Formations(Form viewer)
		{
			return Field<Control>(viewer, "m_FormationPanel");
		}

		/// <summary>Runs act once on the first visible form of that type name to show (also inside a modal loop).</summary>
		static Timer OnShown(string type, Action<Form> act)
		{
			Timer timer = new Timer { Interval = 50 };
			// Stopping before act means act runs only once, even though act may click a button
			// that blocks. The caller wraps the triggering click in a using, so the timer is
			// disposed once that click returns.
			timer.Tick += (sender, e) =>
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == type && f.Visible);
				if (form == null)
					return;
				timer.Stop();
				act(form);
			};
			timer.Start();
			return timer;
		}

		static void Click(Form form, string text)
		{
			form.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
		}

		/// <summary>Picks a unit and waits for the formation the game reports for it.</summary>
		static void PickUnit(Form viewer, string unit, string formation)
		{
			Pick(Field<ToolStripComboBox>(viewer, "cmbUnitTypes"), unit);
			// Waits until the formation box shows what the game reports for the unit.
			ViewerSession.Until(() => (string)Field<ToolStripComboBox>(Formations(viewer), "m_cmbFormation").SelectedItem == formation);
		}

		static void NewFormation(Form viewer, string name, string copyFrom)
		{
			using (OnShown("NewUnitFormationForm", form =>
			{
				Field<TextBox>(form, "name").Text = name;
				Field<ComboBox>(form, "copyFrom").SelectedItem = copyFrom;
				Click(form, "OK");
			}))
				Field<ToolStripButton>(Formations(viewer), "m_btnNewFormation").PerformClick();
		}

		static void ChooseFormation(Form viewer, string formation)
		{
			Field<ToolStripComboBox>(Formations(viewer), "m_cmbFormation").SelectedItem = formation;
		}

		void Save(Form viewer)
		{
			Field<ToolStripButton>(Formations(viewer), "m_btnSave").PerformClick();
			// Waits both for the game's save message for the formations file and for that file to
			// contain a Formation element.
			WaitFor("SaveFormationData(" + FormationsFile + ")");
			ViewerSession.Until(() => File.ReadAllText(FormationsFile).Contains("<Formation "));
		}

		static Dictionary<string, string> UnitFormations(string file)
		{
			// An entry without a Type is keyed "" and a missing Formation gives null. A duplicate
			// Type makes ToDictionary throw.
			return XDocument.Load(file).Root.Elements("UnitArtInfo").ToDictionary(e => (string)e.Element("Type") ?? "", e => (string)e.Element("Formation"));
		}

		[Fact]
		public void TheButtonOpensTheViewerWithTheGamesUnitsAndPresets()
		{
			Form viewer = Open();
			ToolStripComboBox codes = Field<ToolStripComboBox>(viewer, "cmbEventCodes");
			ViewerSession.Until(() => codes.Items.Count > 0);

			// The units are listed without their ART_DEF_UNIT_ prefix.
			Assert.Equal(new[] { "WARRIOR", "ARCHER", "GREAT_GENERAL" }, Field<ToolStripComboBox>(viewer, "cmbUnitTypes").Items.Cast<object>().Select(i => i.ToString()));
			// Filtered (the start), the list holds the action values; unfiltered, the game's presets and "Custom...".
			Assert.Equal(m_Actions.ActionValues.Select(a => a.Name), codes.Items.Cast<object>().Select(i => i.ToString()));
			// A right-click on the list shows its filter menu, the list not left dropped (Mono drops it on any button).
			typeof(Control).GetMethod("OnMouseDown", Hidden).Invoke(codes.ComboBox, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
			Assert.True(Field<ContextMenuStrip>(viewer, "menuEventCodeFilter").Visible && !codes.ComboBox.DroppedDown);
			// Turns the filter off. The list then holds the game's presets and "Custom..." instead
			// of the action values.
			Field<ToolStripMenuItem>(viewer, "menufilterEventCodes").PerformClick();
			Assert.Equal(new[] { "None (0)", "Attack 1 (1)", "Attack 2 (2)", "Attack 3 (3)", "Attack 4 (4)", "Run (1001)", "Death (1002)", "Reset (1000)", "Custom..." },
				codes.Items.Cast<object>().Select(i => i.ToString()));
			WaitFor("SendUnitTypes()", "SendAnimCodePresets()", "SendTeamColor()", "SendFormationTypes()", "SendFormationProperties()");
			// SetWindow is matched only by its start.
			Assert.Contains(Got(), m => m.StartsWith("SetWindow("));
			Assert.Empty(m_Texts);
		}

		[Fact]
		public void PickingAUnitAndAnEventCodeSendsThemAndTheStateWatcherShowsTheStatesAndPathValuesSentBack()
		{
			Form viewer = Open();
			DataGridView paths = Field<DataGridView>(Field<Control>(viewer, "stateWatcherPanel"), "paths");

			Pick(Field<ToolStripComboBox>(viewer, "cmbUnitTypes"), "WARRIOR");
			WaitFor("SetUnitType(ART_DEF_UNIT_WARRIOR)");
			// The warrior has three members, each starting in Idle.
			ViewerSession.Until(() => States(viewer).Count == 3);
			Assert.All(States(viewer), state => Assert.EndsWith(" Idle", state));

			// "Attack3" is an action value name from the filtered list; the game receives its code
			// 3.
			Pick(Field<ToolStripComboBox>(viewer, "cmbEventCodes"), "Attack3");
			WaitFor("SetAnimationCode(3)");
			// Waits for row 7 to show 0.5 before checking the members' states and row 4's value.
			ViewerSession.Until(() => (string)paths.Rows[7].Cells[1].Value == "0.5");
			Assert.All(States(viewer), state => Assert.EndsWith(" Attack Charge", state));
			Assert.Equal("3", paths.Rows[4].Cells[1].Value);

			// A value typed for a path option goes to the game, which reports it for each member.
			paths.Rows[8].Cells[1].Value = "45";
			// The cell is edited at column 1, row 8, and the edit is committed through
			// OnCellEndEdit, which sends SetPathOption(8, 45).
			typeof(DataGridView).GetMethod("OnCellEndEdit", Hidden).Invoke(paths, new object[] { new DataGridViewCellEventArgs(1, 8) });
			WaitFor("SetPathOption(8, 45)");
			ViewerSession.Until(() => (string)paths.Rows[8].Cells[1].Value == "45");
		}

		[Fact]
		public void CustomizeEditsAndKeepsAMacroWhichRunsItsCodesAtItsRate()
		{
			Form viewer = Open();
			ToolStripSplitButton macros = Field<ToolStripSplitButton>(viewer, "btnMacroEvents");
			Pick(Field<ToolStripComboBox>(viewer, "cmbUnitTypes"), "ARCHER");
			using (OnShown("MacroEventDialog", dialog =>
			{
				// The macro is built in the dialog: name Combo, rate 300, then Attack1 and Attack3
				// added in that order and saved on Close.
				Click(dialog, "New");
				Field<TextBox>(dialog, "name").Text = "Combo";
				Field<NumericUpDown>(dialog, "rate").Value = 300;
				foreach (string code in new[] { "Attack1", "Attack3" })
				{
					Field<ComboBox>(dialog, "actions").SelectedItem = m_Actions.ActionValues.Single(a => a.Name == code);
					Click(dialog, "Add");
				}
				Click(dialog, "Close");
			}))
			{
				macros.ShowDropDown();
				macros.DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "Customize...").PerformClick();
			}
			macros.HideDropDown();

			XElement saved = XDocument.Load(Path.Combine(ApplicationHelper.LocalUserCommonAppDataPath, "macroevents.xml")).Root.Element("macroevent");
			Assert.Equal(new[] { "Combo", "300" }, new[] { (string)saved.Attribute("name"), (string)saved.Attribute("rate") });
			// The file stores the codes by value, so Attack1 and Attack3 are kept as 1 and 3.
			Assert.Equal(new[] { "1", "3" }, saved.Element("codes").Elements("code").Select(c => (string)c.Attribute("value")));

			Stopwatch watch = new Stopwatch();
			List<long> picked = new List<long>();
			// Records the time of each event code selection, so the gap between the macro's picks
			// can be measured.
			Field<ToolStripComboBox>(viewer, "cmbEventCodes").SelectedIndexChanged += (sender, e) => picked.Add(watch.ElapsedMilliseconds);
			int before = Got().Count;
			macros.ShowDropDown();
			watch.Start();
			macros.DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "Combo").PerformClick();

			// Waits for three new messages and for the event code list to be enabled again.
			ViewerSession.Until(() => Got().Count >= before + 3 && Field<ToolStripComboBox>(viewer, "cmbEventCodes").Enabled);
			// Mouse and Window messages are left out, so only the macro's own messages are
			// compared.
			Assert.Equal(new[] { "ResetUnit()", "SetAnimationCode(1)", "SetAnimationCode(3)" }, Got().Skip(before).Where(m => !m.StartsWith("Mouse") && !m.StartsWith("Window")));
			Assert.Equal("Combo", macros.Text);
			// The reset value is not among the filtered codes, so only the macro's two codes are picked, a rate apart.
			Assert.Equal(2, picked.Count);
			// The two picks must come 200 to 5000 ms apart, a range around the 300 ms rate.
			Assert.InRange(picked[1] - picked[0], 200, 5000);
		}

		[Fact]
		public void PauseTimeScaleResetAndRefreshSendTheirMessages()
		{
			Form viewer = Open();
			ToolStripTextBox scale = Field<ToolStripTextBox>(viewer, "txtTimeScale");

			Field<ToolStripButton>(viewer, "btnPause").PerformClick();
			WaitFor("SetTimeScale(0)");
			// A second click on Pause resumes.
			Field<ToolStripButton>(viewer, "btnPause").PerformClick();
			Field<ToolStripButton>(viewer, "btnResetUnit").PerformClick();
			scale.Text = "2.5";
			// Calls the box's KeyDown handler with Return, which is how a typed scale is applied.
			viewer.GetType().GetMethod("txtTimeScale_KeyDown", Hidden).Invoke(viewer, new object[] { scale, new KeyEventArgs(Keys.Return) });
			WaitFor("ResetUnit()", "SetTimeScale(2.5)");
			// The button shows the applied scale with two decimals.
			Assert.Equal("2.50", Field<ToolStripSplitButton>(viewer, "btnTimeScale").Text);

			// The slider that the time scale button pops up sends each value it is moved to.
			int scales = Got().Count(m => m.StartsWith("SetTimeScale("));
			Field<ToolStripSplitButton>(viewer, "btnTimeScale").PerformButtonClick();
			TrackBar slider = null;
			// The slider is searched for in every open form, because it pops up in its own form.
			ViewerSession.Until(() => (slider = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<TrackBar>()).FirstOrDefault()) != null);
			slider.Value = slider.Maximum;
			slider.FindForm().Close();
			ViewerSession.Until(() => Got().Count(m => m.StartsWith("SetTimeScale(")) > scales);
			// Substring(13) drops "SetTimeScale(", and the value is parsed in the invariant
			// culture. The slider's maximum has to arrive as 4, within three decimals.
			Assert.Equal(4f, float.Parse(Got().Last(m => m.StartsWith("SetTimeScale(")).Substring(13).TrimEnd(')'), System.Globalization.CultureInfo.InvariantCulture), 3);

			int before = Got().Count;
			Field<ToolStripMenuItem>(viewer, "m_btnReloadUnitAsset").PerformClick();
			Field<ToolStripSplitButton>(viewer, "m_btnRefresh").PerformButtonClick();
			Field<ToolStripMenuItem>(viewer, "m_btnRefreshAll").PerformClick();
			ViewerSession.Until(() => Got().Count >= before + 5);
			// The menu item sends ReloadUnitAsset and becomes the refresh button's choice, so the
			// button click repeats it. Refresh All sends three reloads and makes "All" the
			// button's text.
			Assert.Equal(new[] { "ReloadUnitAsset()", "ReloadUnitAsset()", "ReloadEffects()", "ReloadUnitAsset()", "ReloadUnitLibrary()" }, Got().Skip(before).Where(m => m.StartsWith("Reload")));
			Assert.Equal("All", Field<ToolStripSplitButton>(viewer, "m_btnRefresh").Text);
		}

		[Fact]
		public void AnEmptyOrUnreadableTimeScaleIsRefusedAndTheBoxShowsTheCurrentScale()
		{
			Form viewer = Open();
			ToolStripTextBox scale = Field<ToolStripTextBox>(viewer, "txtTimeScale");
			MethodInfo keyDown = viewer.GetType().GetMethod("txtTimeScale_KeyDown", Hidden);
			// A valid scale is applied first, so there is a current value for the refused entries
			// to fall back to.
			scale.Text = "1.5";
			keyDown.Invoke(viewer, new object[] { scale, new KeyEventArgs(Keys.Return) });
			WaitFor("SetTimeScale(1.5)");
			int before = Got().Count;

			foreach (string text in new[] { "", "fast" })
			{
				scale.Text = text;
				keyDown.Invoke(viewer, new object[] { scale, new KeyEventArgs(Keys.Return) });
				// An empty or unreadable entry is refused, and the box goes back to the current
				// scale, "1.50".
				Assert.Equal("1.50", scale.Text);
			}

			Field<ToolStripButton>(viewer, "btnResetUnit").PerformClick();
			// ResetUnit is sent after the refused entries. Waiting for it gives any SetTimeScale
			// from them time to reach the log before the check.
			WaitFor("ResetUnit()");
			Assert.DoesNotContain(Got().Skip(before), m => m.StartsWith("SetTimeScale"));
		}

		[Fact]
		public void TheTeamColourAndBackgroundPickersSendTheColourChosen()
		{
			Form viewer = Open();
			ColorDialog background = Field<ColorDialog>(viewer, "m_BackgroundColorPicker");
			// Waits for the team colour list to hold its three entries.
			ViewerSession.Until(() => Field<ListView>(Field<Form>(viewer, "m_TeamColorDialog"), "list").Items.Count == 3);

			using (OnShown("TeamColorPicker", picker =>
			{
				Field<ListView>(picker, "list").Items[1].Selected = true;
				Click(picker, "OK");
			}))
				Field<ToolStripButton>(viewer, "m_btnPrimaryTeamColor").PerformClick();
			WaitFor("SetPrimaryTeamColor(0, 0.2509804, 0.7529412)", "SetSecondaryTeamColor(1, 0.8431373, 0)");

			// The colour dialog starts at the viewer's background colour (black at first, then the one chosen).
			List<Color> seeds = new List<Color>();
			// Each chosen colour is sent with its components divided by 255. For 0, 128, 255 the
			// message is SetBackgroundColor(0, 0.5019608, 1).
			foreach (Color chosen in new[] { Color.FromArgb(0, 128, 255), Color.FromArgb(255, 0, 0) })
			{
				using (OnShown("DialogForm", form =>
				{
					// Records the dialog's colour at the moment it opens, before the new one is
					// set.
					seeds.Add(background.Color);
					background.Color = chosen;
					Field<Button>(background, "okButton").PerformClick();
				}))
					Field<ToolStripButton>(viewer, "m_btnBackgroundColor").PerformClick();
			}
			WaitFor("SetBackgroundColor(0, 0.5019608, 1)", "SetBackgroundColor(1, 0, 0)");
			Assert.Equal(new[] { Color.Black.ToArgb(), Color.FromArgb(0, 128, 255).ToArgb() }, seeds.Select(c => c.ToArgb()));
		}

		[Fact]
		public void TheFormationEditorListsNewFormationCreatesOneAndSavingWritesBothFiles()
		{
			Form viewer = Open();
			Control panel = Formations(viewer);
			ToolStripComboBox formations = Field<ToolStripComboBox>(panel, "m_cmbFormation");
			// Waits for the three formations and the two property rows the game reports.
			ViewerSession.Until(() => formations.Items.Count == 3 && Field<FlowLayoutPanel>(panel, "m_FormationPropertiesPanel").Controls.Count == 2);
			Assert.Equal(new[] { "Melee", "Ranged", "Single" }, formations.Items.Cast<string>());
			// Turns on editing, which the new-formation and save steps need.
			Field<ToolStripMenuItem>(panel, "menuEnableEdit").PerformClick();

			PickUnit(viewer, "WARRIOR", "Melee");
			// Creating Wedge from Melee sends CreateUnitFormation(Wedge, Melee), and Wedge becomes
			// the selected formation.
			NewFormation(viewer, "Wedge", "Melee");
			WaitFor("CreateUnitFormation(Wedge, Melee)");
			ViewerSession.Until(() => (string)formations.SelectedItem == "Wedge");
			// Row 1 holds Rows and row 0 holds Spacing, as the saved property names below show.
			Control rows = Field<FlowLayoutPanel>(panel, "m_FormationPropertiesPanel").Controls[1];
			// Typing 3 into Rows sends SetUnitFormationProperty(1, 3).
			Field<TextBox>(rows, "m_txtValue").Text = "3";
			WaitFor("SetUnitFormationProperty(1, 3)");
			// Typed a character at a time, a decimal stays in the box of the float property.
			TextBox spacing = Field<TextBox>(Field<FlowLayoutPanel>(panel, "m_FormationPropertiesPanel").Controls[0], "m_txtValue");
			spacing.Text = "";
			foreach (char c in "2.0")
				spacing.Text += c;
			Assert.Equal("2.0", spacing.Text);
			// The text colour stays WindowText, meaning "2.0" was accepted.
			Assert.Equal(SystemColors.WindowText, spacing.ForeColor);
			PickUnit(viewer, "GREAT_GENERAL", "Single");
			// The general is reported in Single and is given Ranged here; the warrior keeps Wedge.
			ChooseFormation(viewer, "Ranged");
			Save(viewer);

			XElement wedge = XDocument.Load(FormationsFile).Root.Elements("Formation").Single(f => (string)f.Attribute("Name") == "Wedge");
			// The typed "2.0" is saved as "2".
			Assert.Equal(new[] { "Spacing=2", "Rows=3" }, wedge.Elements("Property").Select(p => (string)p.Attribute("Name") + "=" + (string)p.Attribute("Value")));
			Dictionary<string, string> units = UnitFormations(UnitsFile);
			// The warrior keeps Wedge, the archer is unchanged, and the general gets Ranged.
			Assert.Equal(new[] { "Wedge", "Ranged", "Ranged" }, new[] { units["ART_DEF_UNIT_WARRIOR"], units["ART_DEF_UNIT_ARCHER"], units["ART_DEF_UNIT_GREAT_GENERAL"] });
			// After saving, the Save button is disabled again.
			Assert.False(Field<ToolStripButton>(panel, "m_btnSave").Enabled);
			Assert.Empty(m_Texts);
		}

		[Fact]
		public void ClosingSavesTheSettingsAndRemovesTheClientAndASecondOpenBringsThemBack()
		{
			Form viewer = Open();
			Field<ToolStripButton>(viewer, "btnToggleInspector").PerformClick();
			// Reloading the library also makes "Library" the refresh button's text, which the
			// second viewer has to restore.
			Field<ToolStripMenuItem>(viewer, "m_btnReloadUnitLibrary").PerformClick();
			viewer.Bounds = new Rectangle(50, 60, 900, 600);

			viewer.Close();
			// Waits until closing the viewer has removed its client from the Nexus session.
			ViewerSession.Until(() => m_Session.Nexus.FindClients(typeof(NexusUnitViewer)).Length == 0);
			Form second = Open();

			Assert.NotSame(viewer, second);
			// The second viewer reads back the settings that the first one saved on close.
			Assert.True(Field<ToolStripButton>(second, "btnToggleInspector").Checked);
			Assert.Equal("Library", Field<ToolStripSplitButton>(second, "m_btnRefresh").Text);
			Assert.Equal(new Rectangle(50, 60, 900, 600), second.Bounds);
			Assert.Single(m_Session.Nexus.FindClients(typeof(NexusUnitViewer)));
		}

		[Fact]
		public void ClosingWithUnsavedFormationsAsksCancelKeepsTheViewerOpenAndYesSaves()
		{
			Form viewer = Open();
			PickUnit(viewer, "ARCHER", "Ranged");
			ChooseFormation(viewer, "Single");
			// The No answerer is disposed before the Cancel one takes its place.
			m_Answerer.Dispose();

			m_Answerer = ViewerSession.AnswerMessageBoxes(DialogResult.Cancel, m_Texts);
			viewer.Close();
			Assert.True(viewer.Visible);
			// Changing the archer's formation leaves unsaved formations, so closing asks with this
			// text.
			Assert.Equal("Unit Formations has been modified. Save changes?", m_Texts.Single());

			m_Answerer.Dispose();
			m_Answerer = ViewerSession.AnswerMessageBoxes(DialogResult.Yes, m_Texts);
			// Yes saves and the close goes on, so the viewer is disposed and the archer now has
			// Single.
			viewer.Close();
			Assert.True(viewer.IsDisposed);
			Assert.Equal("Single", UnitFormations(UnitsFile)["ART_DEF_UNIT_ARCHER"]);
		}

		[Fact]
		public void SavingRewritesTheFormationOfChangedUnitsOnlyAndLeavesEntriesWithoutATypeAlone()
		{
			// Adds an entry without a Type, which UnitFormations keys as "".
			File.WriteAllText(UnitsFile, Units.Replace("</UnitArtInfos>", "<UnitArtInfo><Formation>Single</Formation></UnitArtInfo></UnitArtInfos>"));
			Form viewer = Open();
			PickUnit(viewer, "WARRIOR", "Melee");
			ChooseFormation(viewer, "Single");

			Save(viewer);

			Dictionary<string, string> units = UnitFormations(UnitsFile);
			// Only the warrior changes. The general still has no Formation, and the entry without
			// a Type keeps Single.
			Assert.Equal(new[] { "Single", "Ranged", null, "Single" }, new[] { units["ART_DEF_UNIT_WARRIOR"], units["ART_DEF_UNIT_ARCHER"], units["ART_DEF_UNIT_GREAT_GENERAL"], units[""] });
		}

		[Fact]
		public void AUnitsFileWhoseRootIsNotUnitArtInfosIsNotRewritten()
		{
			// The replace changes both the opening and the closing tag, so the root becomes Units.
			string other = Units.Replace("UnitArtInfos>", "Units>");
			File.WriteAllText(UnitsFile, other);
			Form viewer = Open();
			PickUnit(viewer, "WARRIOR", "Melee");
			ChooseFormation(viewer, "Ranged");

			Save(viewer);

			// The file is left exactly as written, and the Save button is disabled afterwards.
			Assert.Equal(other, File.ReadAllText(UnitsFile));
			Assert.False(Field<ToolStripButton>(Formations(viewer), "m_btnSave").Enabled);
		}

		[Fact]
		public void WithoutTheFormationFilesTheViewerSaysSoAndAFormationCanStillBeChosen()
		{
			// Without the Units folder the viewer shows a box that starts "Cannot find formation
			// files.", answered No.
			Directory.Delete(Path.Combine(m_Session.AssetPath, "Units"), true);
			Context.Get<IVirtualSpace>().Refresh();
			Form viewer = Open();
			ViewerSession.Until(() => m_Texts.Count > 0);
			Assert.StartsWith("Cannot find formation files.", m_Texts.Single());

			PickUnit(viewer, "WARRIOR", "Melee");
			ChooseFormation(viewer, "Ranged");

			// A chosen formation is still sent to the game.
			WaitFor("SetUnitFormation(Ranged)");
			Assert.False(Field<ToolStripButton>(Formations(viewer), "m_btnSave").Enabled);
			viewer.Close();
			Assert.True(viewer.IsDisposed);
			// With nothing saved to ask about, closing shows no further message box.
			Assert.Single(m_Texts);
		}
	}
}
