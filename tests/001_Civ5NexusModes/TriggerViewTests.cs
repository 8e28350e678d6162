/*
 * Drives the Trigger View through its private handlers, as a user would with mouse, keys, menus
 * and the property grid, and checks both what its timeline shows and what its trigger system
 * holds. Each test writes its own trigger file with WriteTriggers, opens it with Open, or with
 * OpenLinked through an Asset View, then reads the timeline back through Rows, Row, Keys and
 * Times. Most editing tests call EnableEdit first, because a view opened on a file starts
 * read-only. Message boxes are answered No and their texts collected. The Granny context and any
 * forms the test leaves open are removed again in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Civ5NexusModes.AssetViewer;
using FireGraphics.Tests;
using Telterex.Framework;
using Telterex.Framework.Controls;
using Telterex.Framework.Granny;
using Telterex.Framework.Scrollables;
using Telterex.Framework.Trigger;
using Telterex.Tests.Granny;
using Xunit;

namespace Civ5NexusModes.Tests
{
	/// <summary>
	/// The Trigger View opened as its module does, over trigger files made through 006 in the session's asset
	/// folder, alone or linked to an Asset View of two animations (event codes 12 and 1000).
	/// </summary>
	[Collection("Launcher")]
	public sealed class TriggerViewTests : IDisposable
	{
		/// <summary>
		/// Used to reach the non-public instance members of the view, its controls and the WinForms
		/// base classes.
		/// </summary>
		const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
		readonly GameSession m_Session;
		readonly GrannyContext m_Granny;
		readonly ITriggerHandler m_Sounds;
		/// <summary>
		/// Receives the text of each message box that m_Answerer closes with No, so a test can
		/// check which prompts came up.
		/// </summary>
		readonly List<string> m_Texts = new List<string>();
		readonly Timer m_Answerer;
		/// <summary>
		/// Forms already open before the test; Dispose disposes only the forms that were added
		/// since.
		/// </summary>
		readonly Form[] m_Forms = Application.OpenForms.Cast<Form>().ToArray();

		public TriggerViewTests()
		{
			m_Session = new GameSession(false);
			// As the Assets category does; taken out again so that later tests get their own.
			Context.Add(m_Granny = new GrannyContext());
			// Taken after the Granny context is added, so Dispose can remove exactly this handler
			// from Context.
			m_Sounds = Context.Get<ITriggerHandler>();
			m_Answerer = ViewerSession.AnswerMessageBoxes(DialogResult.No, m_Texts);
		}

		public void Dispose()
		{
			m_Answerer.Dispose();
			m_Session.Dispose();
			Context.Remove(m_Sounds);
			Context.Remove(m_Granny);
			// The editor's validate and warning windows only hide; an open form would turn later errors into boxes.
			foreach (Form form in Application.OpenForms.Cast<Form>().Except(m_Forms).ToArray())
				form.Dispose();
		}

		string Asset(string name)
		{
			return Path.Combine(m_Session.AssetPath, name);
		}

		/// <summary>
		/// A trigger file made through 006: on event code 12 a sound at 0.25 and an effect without an event at
		/// 0.5, on 1000 an action at 0.1, on 7 a sound at 0.2; each code's track has the four usual sub tracks.
		/// </summary>
		string WriteTriggers(string name = "unit.ftsxml")
		{
			// Code 7 appears only in the file, not in the linked asset, so the unlinked view shows
			// three rows and the linked view shows two.
			GrannyContext loader = m_Granny;
			ITriggerSystem triggers = loader.CreateTriggerSystem(null);
			foreach (int code in new[] { 7, 12, 1000 })
			{
				TriggerTrack track = new TriggerTrack(code);
				// Sub track IDs 1 to 4 are the values that AddTrigger's subTrack argument refers
				// to: 1 is Sound, 2 Effect, 3 Transfer and 4 Action.
				track.SubTracks.AddRange(new[] { new TriggerTrack.SubTrack("Sound", 1), new TriggerTrack.SubTrack("Effect", 2), new TriggerTrack.SubTrack("Transfer", 3), new TriggerTrack.SubTrack("Action", 4) });
				triggers.Tracks.Add(track);
			}
			GrannyTestContext.Set(AddTrigger(triggers, "FTimedTriggerSound", 12, 1, 0.25f), "Event", "SND_SWING");
			// This effect gets no Event set, and that is what the validate test expects to be
			// reported.
			AddTrigger(triggers, "FTimedTriggerEffect", 12, 2, 0.5f);
			AddTrigger(triggers, "FTimedTriggerAction", 1000, 4, 0.1f);
			GrannyTestContext.Set(AddTrigger(triggers, "FTimedTriggerSound", 7, 1, 0.2f), "Event", "SND_OLD");
			loader.SaveTriggerSystem(triggers, Asset(name), null);
			return Asset(name);
		}

		static ITrigger AddTrigger(ITriggerSystem triggers, string type, int code, int subTrack, float time)
		{
			// The factory makes the trigger from its type name; the casts then place it on the
			// track of event code `code` and on the sub track with ID subTrack.
			ITrigger trigger = triggers.TriggerFactory.Make(type, triggers);
			((ITriggerTrackInfo)trigger).TrackID = code;
			((ITriggerTrackInfo)trigger).SubTrackID = subTrack;
			trigger.Time = time;
			triggers.Triggers.Add(trigger);
			return trigger;
		}

		/// <summary>The Trigger View as its module opens it, with file (when given) opened in it.</summary>
		Form Open(string file = null)
		{
			new TriggerViewModule().OnClickedModule();
			// OnClickedModule registers the new view with the asset manager, so the last
			// registered asset is that view.
			Form view = (Form)Context.Get<IAssetManager>().Assets.Last();
			if (file != null)
				((IAssetProvider)view).SetAsset(file, null);
			return view;
		}

		/// <summary>
		/// The Asset View of unit.fxsxml (animations Swing, ec 12, and Idle, ec 1000, and the trigger file), whose
		/// trigger entry opens the Trigger View linked to it; the makers are those the Assets category registers.
		/// </summary>
		Form OpenLinked()
		{
			GrannyFileTests.WriteModelFile(Asset("swing.gr2"));
			GrannyFileTests.WriteModelFile(Asset("idle.gr2"));
			File.WriteAllText(Asset("unit.fxsxml"), "<Asset><Animation file='swing.gr2' ec='12' name='Swing' /><Animation file='idle.gr2' ec='1000' name='Idle' /><TimedTrigger file='unit.ftsxml' /></Asset>");
			WriteTriggers();
			IAssetManager assets = Context.Get<IAssetManager>();
			assets.Factory.Add(new Maker<AssetViewForm>());
			assets.Factory.Add(new Maker<TriggerViewForm>());
			Context.Get<IVirtualSpace>().Refresh();
			// LaunchAsset can build an AssetViewForm, and OpenAsset a TriggerViewForm, only
			// because both makers were added to the factory above.
			AssetViewForm asset = (AssetViewForm)assets.LaunchAsset(Asset("unit.fxsxml"));
			return (Form)asset.OpenAsset("unit.ftsxml");
		}

		static T Field<T>(object o, string name)
		{
			return ViewerSession.Field<T>(o, name);
		}

		static TimeLineControl TimeLine(Form view)
		{
			return Field<TimeLineControl>(view, "timeLineControl");
		}

		/// <summary>Each row: its name, then each sub track with the times of its keys.</summary>
		static List<string> Rows(Form view)
		{
			// Rows can be compared as plain strings, for example "12: Action, Effect 0.5, Sound
			// 0.25, Transfer"; the expected strings list the sub tracks alphabetically, not in the
			// order WriteTriggers adds them.
			return TimeLine(view).ScrollableTree.Root.Select(node => node.Item + ": " + string.Join(", ", node.Children.Select(child =>
				child.Item + string.Concat(((ScrollableItemTree)child.Item).Keys.Select(key => " " + key.Time))))).ToList();
		}

		static ScrollableTree.TreeNode Row(Form view, int code, string subTrack = null)
		{
			// Matches on the digits of the code anywhere in the row text, so the code must appear
			// in exactly one row, or Single throws; 12 and 1000 satisfy this.
			ScrollableTree.TreeNode row = TimeLine(view).ScrollableTree.Root.Single(node => node.Item.ToString().Contains(code.ToString()));
			return subTrack == null ? row : row.Children.Single(node => node.Item.ToString() == subTrack);
		}

		static ListEvent<IKey> Keys(Form view, int code, string subTrack)
		{
			return ((ScrollableItemTree)Row(view, code, subTrack).Item).Keys;
		}

		/// <summary>The middle of the row of node, every row expanded.</summary>
		static int RowY(Form view, ScrollableTree.TreeNode node)
		{
			ScrollableTree tree = TimeLine(view).ScrollableTree;
			tree.Root.ForEach(row => tree.ExpandNode(row, true));
			// Assumes every row is 20 pixels tall and counts from the top of the expanded tree, so
			// the node at index 2 gets y = 50. The expansion comes first so that the index matches
			// what is drawn.
			return ((List<ScrollableTree.TreeNode>)typeof(ScrollableTree).GetProperty("Rows", Hidden).GetValue(tree)).IndexOf(node) * 20 + 10;
		}

		/// <summary>Clicks the row in the tree (beside its expander box).</summary>
		static void Select(Form view, ScrollableTree.TreeNode node)
		{
			// x = 100 lies past the expander box, so the press selects the row rather than
			// toggling it.
			typeof(Control).GetMethod("OnMouseDown", Hidden).Invoke(TimeLine(view).ScrollableTree, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, RowY(view, node), 0) });
		}

		/// <summary>A mouse event on the key track at time (seconds) on the row of node.</summary>
		static void Mouse(Form view, string name, MouseButtons button, ScrollableTree.TreeNode node, float time)
		{
			TimeRulerControl ruler = TimeLine(view).TimeRuler;
			// Inverts the ruler's linear pixel-to-time mapping: with XToTime(0) = 0 and XToTime(1)
			// = 0.01, a time of 0.25 gives x = 25.
			Point point = new Point((int)Math.Round((time - ruler.XToTime(0)) / (ruler.XToTime(1) - ruler.XToTime(0))), RowY(view, node));
			Control track = TimeLine(view).TimeTrack;
			// The cursor is also moved there, for handlers that read Cursor.Position rather than
			// the event's coordinates.
			Cursor.Position = track.PointToScreen(point);
			typeof(Control).GetMethod(name, Hidden).Invoke(track, new object[] { new MouseEventArgs(button, 1, point.X, point.Y, 0) });
		}

		static void Key(Form view, Keys keys)
		{
			// The hotkeys are handled in ProcessCmdKey, which is given an empty Message here, so
			// only the keys argument carries the command.
			view.GetType().GetMethod("ProcessCmdKey", Hidden).Invoke(view, new object[] { new Message(), keys });
		}

		static void EnableEdit(Form view)
		{
			// Double-clicking the source status item switches the view into edit mode; without it,
			// EnableEdit stays false (see the unlinked test).
			typeof(ToolStripItem).GetMethod("OnDoubleClick", Hidden).Invoke(Field<ToolStripSourceControlFile>(view, "stripSourceStatus"), new object[] { EventArgs.Empty });
		}

		/// <summary>Opens the track menu on the sub track at time and clicks the Keys menu's item of that trigger type.</summary>
		static void AddFromKeysMenu(Form view, int code, string subTrack, float time, string type)
		{
			// The right click sets the time of the key that the menu item then adds; the tests
			// assert that the key lands at the clicked time.
			Mouse(view, "OnMouseDown", MouseButtons.Right, Row(view, code, subTrack), time);
			ContextMenuStrip menu = Field<ContextMenuStrip>(view, "popupTrack");
			Field<ToolStripMenuItem>(view, "menuKeys").DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == type).PerformClick();
			menu.Close();
		}

		/// <summary>Answers each open dialog of the type named until the timer is disposed.</summary>
		static Timer AnswerDialog(string type, Action<Form> answer)
		{
			// A WinForms timer ticks on the UI thread while a modal dialog pumps messages, so it
			// can answer a dialog that PerformClick is blocked on.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				// Checking for DialogResult.None skips a form that has already been answered but
				// has not yet closed, so a form is not answered twice.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == type && f.Visible && f.DialogResult == DialogResult.None).ToArray())
					answer(form);
			};
			timer.Start();
			return timer;
		}

		/// <summary>Sets a property of the selected keys' triggers as an edit in the property grid does.</summary>
		static void EditInGrid(Form view, string label, object value)
		{
			// Walks the grid's item tree from its private root, depth first, and edits the first
			// item with that label, the same path a typed edit takes.
			GridItem item = GridItems((GridItem)typeof(PropertyGrid).GetField("root_grid_item", Hidden).GetValue(Field<PropertyGrid>(view, "propertyGrid"))).First(i => i.Label == label);
			// Reflection picks the SetValue(object, out string) overload; null fills the out slot.
			item.GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() }).Invoke(item, new object[] { value, null });
		}

		static IEnumerable<GridItem> GridItems(GridItem item)
		{
			return new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(GridItems));
		}

		static float[] Times(Form view, int code, string subTrack)
		{
			// Rounds to three decimals so that times such as 0.25f compare exactly against the
			// expected arrays.
			return Keys(view, code, subTrack).Select(key => (float)Math.Round(key.Time, 3)).ToArray();
		}

		static void Undo(Form view) { Key(view, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z); }
		static void Redo(Form view) { Key(view, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y); }

		[Fact]
		public void LinkedTheTimelineShowsARowPerEventCodeOfTheAssetWithItsSubTracksAndKeys()
		{
			Form view = OpenLinked();

			Assert.Equal(new[]
			{
				"(12) Swing: Action, Effect 0.5, Sound 0.25, Transfer",
				"(1000) Idle: Action 0.1, Effect, Sound, Transfer",
			}, Rows(view));
			// The status bar names the linked asset.
			Assert.Equal("unit.fxsxml", Field<ToolStripStatusLabel>(view, "stripLinkedAsset").Text);
		}

		[Fact]
		public void UnlinkedTheTimelineShowsTheFilesOwnTracksReadOnly()
		{
			Form view = Open(WriteTriggers());

			// Unlinked, the rows are titled by the bare event code and include code 7, which the
			// linked view left out.
			Assert.Equal(new[] { "7: Action, Effect, Sound 0.2, Transfer", "12: Action, Effect 0.5, Sound 0.25, Transfer", "1000: Action 0.1, Effect, Sound, Transfer" }, Rows(view));
			Assert.False(((IAssetProvider)view).EnableEdit);
			Assert.Same(view, Context.Get<IAssetManager>().Assets.FindByAsset(Asset("unit.ftsxml")));
		}

		[Fact]
		public void KeysAreAddedFromTheKeysMenuAndTheHotkeysAndEachIsUndoneAndRedone()
		{
			Form view = Open(WriteTriggers());
			EnableEdit(view);

			AddFromKeysMenu(view, 1000, "Transfer", 0.5f, "Transfer");
			Assert.Equal(0.5f, Keys(view, 1000, "Transfer").Single().Time, 2);

			Select(view, Row(view, 12));
			TimeLine(view).TimeRuler.CurrentTime = 0.75f;
			Key(view, System.Windows.Forms.Keys.E);
			// At current time 0.75 on row 12, E, A and T each add one key, to Effect, Sound and
			// Transfer, as the next assertion shows.
			Key(view, System.Windows.Forms.Keys.A);
			Key(view, System.Windows.Forms.Keys.T);
			Assert.Equal("12: Action, Effect 0.5 0.75, Sound 0.25 0.75, Transfer 0.75", Rows(view)[1]);
			Assert.True(((IAssetProvider)view).Modified);

			Undo(view);
			// Two undos remove the last two additions, Transfer and then Sound, and leave Effect's
			// key at 0.75.
			Undo(view);
			Assert.Equal("12: Action, Effect 0.5 0.75, Sound 0.25, Transfer", Rows(view)[1]);
			Redo(view);
			Assert.Equal("12: Action, Effect 0.5 0.75, Sound 0.25 0.75, Transfer", Rows(view)[1]);
			// 4 triggers from the file + the Transfer key from the menu + the Effect and Sound
			// keys (Transfer was undone) = 7, each with its own ID.
			Assert.Equal(7, ((ITriggerSystem)((IAssetProvider)view).AssetContents).Triggers.Select(t => t.ID).Distinct().Count());
		}

		[Fact]
		public void AKeyDraggedOnTheTrackMovesInTimeAndTheMoveIsUndoneAndRedone()
		{
			Form view = Open(WriteTriggers());
			EnableEdit(view);
			ScrollableTree.TreeNode sound = Row(view, 12, "Sound");

			Mouse(view, "OnMouseDown", MouseButtons.Left, sound, 0.25f);
			Mouse(view, "OnMouseMove", MouseButtons.Left, sound, 0.5f);
			// A press, move and release on the key is one undo step, as the single Undo below
			// shows.
			Mouse(view, "OnMouseUp", MouseButtons.Left, sound, 0.5f);
			Assert.Equal(new[] { 0.5f }, Times(view, 12, "Sound"));
			Assert.True(((IAssetProvider)view).Modified);

			Undo(view);
			Assert.Equal(new[] { 0.25f }, Times(view, 12, "Sound"));
			Redo(view);
			Assert.Equal(new[] { 0.5f }, Times(view, 12, "Sound"));
		}

		[Fact]
		public void ASelectedKeyIsEditedInThePropertyGridAndTheEditIsUndoneAndRedone()
		{
			Form view = Open(WriteTriggers());
			EnableEdit(view);
			Mouse(view, "OnMouseDown", MouseButtons.Left, Row(view, 12, "Sound"), 0.25f);
			// Pressing and releasing on the key selects it, and the grid then shows its trigger.
			Mouse(view, "OnMouseUp", MouseButtons.Left, Row(view, 12, "Sound"), 0.25f);
			Assert.Equal("Sound", Field<PropertyGrid>(view, "propertyGrid").SelectedObject.GetDisplayName());

			EditInGrid(view, "Time", 0.4f);
			Assert.Equal(new[] { 0.4f }, Times(view, 12, "Sound"));

			Undo(view);
			Assert.Equal(new[] { 0.25f }, Times(view, 12, "Sound"));
			Redo(view);
			Assert.Equal(new[] { 0.4f }, Times(view, 12, "Sound"));

			// Keys of different times edited together each get their own time back.
			TimeLine(view).TimeTrack.SelectedKeys.Clear();
			TimeLine(view).TimeTrack.SelectedKeys.AddRange(Keys(view, 12, "Sound").Concat(Keys(view, 12, "Effect")).ToArray());
			// Both keys move to 0.7; Sound's times are not checked at that point.
			EditInGrid(view, "Time", 0.7f);
			Assert.Equal(new[] { 0.7f }, Times(view, 12, "Effect"));
			Undo(view);
			Assert.Equal(new[] { 0.4f }, Times(view, 12, "Sound"));
			// A single Undo restores each key to its own earlier time, 0.4 and 0.5, not to one
			// shared value.
			Assert.Equal(new[] { 0.5f }, Times(view, 12, "Effect"));
		}

		[Fact]
		public void KeysAreCopiedPastedOnAnotherTrackAndCutAndEachIsUndoneAndRedone()
		{
			Form view = Open(WriteTriggers());
			EnableEdit(view);
			Mouse(view, "OnMouseDown", MouseButtons.Left, Row(view, 12, "Sound"), 0.25f);
			Key(view, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C);

			// The paste lands at 0.25, not at the clicked 0.9, because the pasted key keeps its
			// copied time.
			Mouse(view, "OnMouseDown", MouseButtons.Right, Row(view, 1000, "Sound"), 0.9f);
			Field<ToolStripMenuItem>(view, "menuPasteKey").PerformClick();
			Field<ContextMenuStrip>(view, "popupTrack").Close();
			Assert.Equal(new[] { 0.25f }, Times(view, 1000, "Sound"));
			Assert.Equal(new[] { 0.25f }, Times(view, 12, "Sound"));
			// 4 triggers from the file + 1 pasted copy = 5 distinct IDs, so the paste makes a new
			// trigger instead of sharing the original's ID.
			Assert.Equal(5, ((ITriggerSystem)((IAssetProvider)view).AssetContents).Triggers.Select(t => t.ID).Distinct().Count());
			Undo(view);
			Assert.Empty(Times(view, 1000, "Sound"));
			Redo(view);
			Assert.Equal(new[] { 0.25f }, Times(view, 1000, "Sound"));

			// The pasted key is selected by hand before the cut, so Ctrl+X removes only that key.
			TimeLine(view).TimeTrack.SelectedKeys.Add(Keys(view, 1000, "Sound").Single());
			Key(view, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X);
			Assert.Empty(Times(view, 1000, "Sound"));
			Undo(view);
			Assert.Equal(new[] { 0.25f }, Times(view, 1000, "Sound"));
			Redo(view);
			Assert.Empty(Times(view, 1000, "Sound"));
		}

		[Fact]
		public void SelectedKeysAreDeletedTogetherAndEachDeletionIsUndoneAndRedone()
		{
			Form view = Open(WriteTriggers());
			EnableEdit(view);
			TimeLine(view).TimeTrack.SelectedKeys.AddRange(Keys(view, 12, "Sound").Concat(Keys(view, 12, "Effect")).ToArray());

			// Deleting the two selected keys also clears the selection.
			Key(view, System.Windows.Forms.Keys.Delete);
			Assert.Equal("12: Action, Effect, Sound, Transfer", Rows(view)[1]);
			Assert.Empty(TimeLine(view).TimeTrack.SelectedKeys);

			// The deletion of the two keys is undone one key at a time: Effect comes back first,
			// then Sound.
			Undo(view);
			Assert.Equal("12: Action, Effect 0.5, Sound, Transfer", Rows(view)[1]);
			Undo(view);
			Assert.Equal("12: Action, Effect 0.5, Sound 0.25, Transfer", Rows(view)[1]);
			Redo(view);
			Assert.Equal("12: Action, Effect 0.5, Sound, Transfer", Rows(view)[1]);
		}

		[Fact]
		public void ACustomEventCodeTrackIsAddedWithTheFourSubTracks()
		{
			Form view = Open(WriteTriggers());
			EnableEdit(view);
			using (AnswerDialog("NewEventCodeForm", form => { ((NewEventCodeForm)form).EventCode = 42; form.DialogResult = DialogResult.OK; }))
				Field<ToolStripButton>(view, "btnAddEntry").PerformClick();

			Assert.Equal("42: Action, Effect, Sound, Transfer", Rows(view)[2]);
			Assert.True(((IAssetProvider)view).Modified);
		}

		/// <summary>Records the triggers that playback activates (the sound provider would play them in the viewer).</summary>
		sealed class TriggerRecorder : ITriggerHandler
		{
			public readonly List<string> Activated = new List<string>();
			/// <summary>
			/// Each entry is the trigger's display name and its time, for example "Sound 0.25".
			/// </summary>
			public void ActivateTrigger(ITrigger trigger) { Activated.Add(trigger.GetDisplayName() + " " + trigger.Time); }
		}

		[Fact]
		public void PlaybackMovesTheRulerAndActivatesTheTriggersItPasses()
		{
			Form view = Open(WriteTriggers());
			TriggerRecorder recorder = new TriggerRecorder();
			Context.Add(recorder);
			try
			{
				// Selecting row 12 decides which track plays: the sound at 0.2 on code 7 and the
				// action at 0.1 on code 1000 are not activated.
				Select(view, Row(view, 12));
				Key(view, System.Windows.Forms.Keys.Space);
				System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
				// The view advances playback on the launcher's idle event, so the test calls that
				// handler until the ruler passes 0.6 s or 5 s have passed.
				while (TimeLine(view).TimeRuler.CurrentTime < 0.6f && watch.ElapsedMilliseconds < 5000)
					view.GetType().GetMethod("launcher_IdleProcess", Hidden).Invoke(view, new object[] { m_Session.Launcher, EventArgs.Empty });
				// A second Space stops playback before the assertions.
				Key(view, System.Windows.Forms.Keys.Space);

				Assert.Equal(new[] { "Sound 0.25", "Effect 0.5" }, recorder.Activated);
				Assert.NotEqual("0:00:00:00", Field<ToolStripStatusLabel>(view, "labelCurrentTime").Text);
			}
			finally
			{
				Context.Remove(recorder);
			}
		}

		[Fact]
		public void ValidateListsTheUndefinedEffectAndInspectSelectsItsKey()
		{
			Form view = Open(WriteTriggers());
			Field<ToolStripButton>(view, "buttonValidate").PerformClick();
			ValidateForm validate = Field<ValidateForm>(view, "validateForm");

			// Only the effect without an Event is reported: one Warning, naming its event code and
			// time.
			Assert.Equal(new[] { "Warning Triggers: Effect event not defined: event code 12 at 0.50s" }, validate.ValidatorProvider.Results.Select(r => r.Level + " " + r.Validator.GetDisplayName() + ": " + r.Message));

			ListView results = ViewerSession.Field<ListView>(validate.ValidatePanel, "list");
			results.Items[0].Selected = true;
			// Double-clicking the selected result selects the key it refers to and moves the ruler
			// to its time.
			typeof(Control).GetMethod("OnMouseDoubleClick", Hidden).Invoke(results, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
			Assert.Same(Keys(view, 12, "Effect").Single(), TimeLine(view).TimeTrack.SelectedKeys.Single());
			Assert.Equal(0.5f, TimeLine(view).TimeRuler.CurrentTime);
		}

		[Fact]
		public void SaveWritesTheFileAndAReloadShowsTheSameKeys()
		{
			string file = WriteTriggers();
			Form view = Open(file);
			EnableEdit(view);
			AddFromKeysMenu(view, 1000, "Transfer", 0.5f, "Transfer");
			List<string> rows = Rows(view);
			List<string> warnings = new List<string>();

			// The save shows a "No Linked Asset" warning because this view is not linked to an
			// asset; the timer answers it with OK.
			using (AnswerDialog("DontShowAgainPopup", form => { warnings.Add(form.Text); form.DialogResult = DialogResult.OK; }))
				Field<ToolStripSaveButton>(view, "buttonSave").PerformButtonClick();
			Assert.Equal(new[] { "No Linked Asset" }, warnings);
			Assert.False(((IAssetProvider)view).Modified);
			// 4 triggers from WriteTriggers + 1 added Transfer key = 5 in the saved file.
			Assert.Equal(5, m_Granny.LoadTriggerSystem(file, null).Triggers.Count);

			view.Close();
			Assert.Equal(rows, Rows(Open(file)));
		}

		[Fact]
		public void ClosingWithChangesAsksToSave()
		{
			Form view = Open(WriteTriggers());
			EnableEdit(view);
			Select(view, Row(view, 12));
			// A change made in edit mode marks the view as modified, so closing it prompts to
			// save; m_Answerer answers that prompt No.
			Key(view, System.Windows.Forms.Keys.A);

			view.Close();

			Assert.Equal(new[] { "unit.ftsxml has been modified. Save changes?" }, m_Texts);
			// After the No answer the view still closes and leaves the asset manager.
			Assert.DoesNotContain((IAssetProvider)view, Context.Get<IAssetManager>().Assets);
		}

		[Fact]
		public void TheWindowsSettingsComeBackOnTheNextOpen()
		{
			Form view = Open();
			view.Bounds = new Rectangle(120, 80, 820, 460);
			Field<ToolStripButton>(view, "butShowProperties").PerformClick();
			Field<ToolStripButton>(view, "butTrackLoop").PerformClick();
			// Closing the view stores its bounds and the states of the two toggle buttons, and the
			// next open reads them back.
			view.Close();

			view = Open();
			Assert.Equal(new Rectangle(120, 80, 820, 460), view.Bounds);
			Assert.True(Field<ToolStripButton>(view, "butShowProperties").Checked);
			Assert.True(Field<ToolStripButton>(view, "butTrackLoop").Checked);
		}

		[Fact]
		public void AFileThatIsNotATriggerSystemIsReportedInTheErrorLog()
		{
			Form view = Open(WriteTriggers("good.ftsxml"));
			// The bad content is written to unit.ftsxml while the view still shows good.ftsxml.
			File.WriteAllText(Asset("unit.ftsxml"), "<Asset />");
			((IAssetProvider)view).SetAsset(Asset("unit.ftsxml"), null);

			Assert.Contains(ErrorHandling.Log, entry => entry.Details.Contains("Failed to load trigger file: unit.ftsxml"));
			Assert.Contains("Error loading animation trigger file file check error log", m_Texts);
			// The file open before stays, and can still be edited.
			EnableEdit(view);
			Select(view, Row(view, 12));
			Key(view, System.Windows.Forms.Keys.A);
			// The key added with A lands at 0 because the ruler is still at its start.
			Assert.Equal("12: Action, Effect 0.5, Sound 0.25 0, Transfer", Rows(view)[1]);
		}

		[Fact]
		public void AnUndoneActionIsRedoneOnlyUntilTheNextAction()
		{
			Form view = Open(WriteTriggers());
			EnableEdit(view);
			Select(view, Row(view, 12));
			Key(view, System.Windows.Forms.Keys.A);
			Undo(view);
			Assert.True(Field<ToolStripButton>(view, "butRedo").Enabled);

			Key(view, System.Windows.Forms.Keys.E);
			// Adding a new key after an undo clears the redo history.
			Assert.False(Field<ToolStripButton>(view, "butRedo").Enabled);
			Redo(view);
			// Redo therefore does nothing: the Effect key at 0 stays and no Sound key comes back.
			Assert.Equal("12: Action, Effect 0.5 0, Sound 0.25, Transfer", Rows(view)[1]);
		}

		[Fact]
		public void TriggersOnSubTracksTheFileLacksGetSubTracksOfTheirOwn()
		{
			GrannyContext loader = m_Granny;
			ITriggerSystem triggers = loader.CreateTriggerSystem(null);
			TriggerTrack track = new TriggerTrack(5);
			track.SubTracks.Add(new TriggerTrack.SubTrack("Sound", 1));
			triggers.Tracks.Add(track);
			// Sub track IDs 9 and 8 are not in the file; only sub track 1 (Sound) is.
			AddTrigger(triggers, "FTimedTriggerStopSound", 5, 9, 0.2f);
			AddTrigger(triggers, "FTimedTriggerEffect", 5, 8, 0.3f);
			loader.SaveTriggerSystem(triggers, Asset("lacking.ftsxml"), null);

			Form view = Open(Asset("lacking.ftsxml"));

			Assert.Equal(new[] { "5: Effect 0.3, Sound, Stop Sound 0.2" }, Rows(view));
			// The track ends with three sub tracks whose IDs are 1, 2 and 3, even though the
			// triggers were placed on sub tracks 9 and 8.
			Assert.Equal(new[] { 1, 2, 3 }, ((ITriggerSystem)((IAssetProvider)view).AssetContents).Tracks.Single().SubTracks.Select(s => s.ID).OrderBy(id => id));
		}
	}
}
