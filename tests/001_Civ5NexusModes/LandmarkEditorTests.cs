/*
 * Tests the Landmark Editor form, opened by clicking its NexusLandmarkEditor module over the
 * session's LandmarkFile. Open either keeps that file or overwrites it with the given <Landmark>
 * elements wrapped in a Civ5ArtDefines_Landmarks root. The tests reach the list view, toolbar
 * buttons, property grid and validate form through private fields, and raise non-public event
 * methods through reflection to stand for clicks and keys. Results are checked on the list's
 * columns, on the LandmarkResource entries, on the validator result lines, or on the saved XML.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using FireGraphics.Tests;
using Civ5NexusModes.LandmarksEditor;
using Telterex.Framework;
using Xunit;

namespace Civ5NexusModes.Tests
{
	/// <summary>The Landmark Editor opened from its button on the game tab (no game needed), over the sample file.</summary>
	[Collection("Launcher")]
	public sealed class LandmarkEditorTests : System.IDisposable
	{
		/// <summary>
		/// Non-public instance methods, used to raise events such as column clicks, key commands
		/// and double-clicks.
		/// </summary>
		const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
		readonly GameSession m_Session = new GameSession(false);
		readonly List<string> m_Texts = new List<string>();
		/// <summary>
		/// Set only by a test that answers message boxes; Dispose releases it only when it was set.
		/// </summary>
		Timer m_Answerer;

		public void Dispose()
		{
			m_Session.Dispose();
			m_Answerer?.Dispose();
		}

		Form Open(string landmarks = null)
		{
			// With null the file is left as the session wrote it: the entries for NONE, FARM and
			// MINE.
			if (landmarks != null)
				File.WriteAllText(m_Session.LandmarkFile, "<Civ5ArtDefines_Landmarks>" + landmarks + "</Civ5ArtDefines_Landmarks>");
			// The module is itself the editor form, so clicking it shows the same object that is
			// returned.
			NexusLandmarkEditor editor = (NexusLandmarkEditor)m_Session.Module(typeof(NexusLandmarkEditor));
			editor.OnClickedModule();
			return editor;
		}

		static T Field<T>(Form editor, string name)
		{
			return ViewerSession.Field<T>(editor, name);
		}

		/// <summary>The editor's entries in file order (no signature here names a Civ5NexusModes type: see GameSession).</summary>
		static System.Collections.IList Landmarks(Form editor)
		{
			// Indexes here follow the file, not the list view. After a column sort the two orders
			// differ.
			return ((LandmarkResource)((IAssetProvider)editor).AssetContents).Landmarks;
		}

		static IEnumerable<string> Column(Form editor, int column)
		{
			// Column 0 is the improvement type and column 4 the .fxsxml resource, as the first
			// test's row shows.
			return Field<ListView>(editor, "listView").Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text);
		}

		static void EnableEdit(Form editor)
		{
			// Raises a double-click on the source-status item, which turns on editing. Without it
			// Add stays disabled.
			typeof(ToolStripItem).GetMethod("OnDoubleClick", Hidden).Invoke(Field<ToolStripSourceControlFile>(editor, "stripSourceStatus"), new object[] { System.EventArgs.Empty });
		}

		static List<string> Validate(Form editor)
		{
			Field<ToolStripButton>(editor, "buttonValidate").PerformClick();
			// Each result becomes "Level Validator: Message", for example "Error Asset: Missing
			// .fxsxml file: gone.fxsxml".
			return Field<ValidateForm>(editor, "validateForm").ValidatorProvider.Results.Select(r => r.Level + " " + r.Validator.GetDisplayName() + ": " + r.Message).ToList();
		}

		[Fact]
		public void TheButtonOpensTheLandmarkFileOfTheAssetFoldersReadOnlyAndRegistersTheEditor()
		{
			Form editor = Open();

			Assert.Equal(new[] { "ART_DEF_IMPROVEMENT_NONE", "ART_DEF_IMPROVEMENT_FARM", "ART_DEF_IMPROVEMENT_MINE" }, Column(editor, 0));
			// The MINE row in column order: improvement, resource type, state, layout handler,
			// resource file, era and scale.
			Assert.Equal(new[] { "ART_DEF_IMPROVEMENT_MINE", "ART_DEF_RESOURCE_ALL", "Constructed", "SNAPSHOT", "mine.fxsxml", "Ancient", "0.85" },
				Field<ListView>(editor, "listView").Items[2].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text));
			Assert.False(Field<ToolStripButton>(editor, "buttonAddItem").Enabled);
			Assert.Same(editor, Context.Get<IAssetManager>().Assets.FindByAsset(m_Session.LandmarkFile));
		}

		[Fact]
		public void AColumnHeaderSortsTheRowsAndAgainReversesThem()
		{
			Form editor = Open();
			MethodInfo click = typeof(ListView).GetMethod("OnColumnClick", Hidden);

			// A first click on column 4 sorts it ascending, putting mine.fxsxml before the two
			// wheat.fxsxml rows. A second click on the same column reverses the order.
			click.Invoke(Field<ListView>(editor, "listView"), new object[] { new ColumnClickEventArgs(4) });
			Assert.Equal(new[] { "mine.fxsxml", "wheat.fxsxml", "wheat.fxsxml" }, Column(editor, 4));

			click.Invoke(Field<ListView>(editor, "listView"), new object[] { new ColumnClickEventArgs(4) });
			Assert.Equal(new[] { "wheat.fxsxml", "wheat.fxsxml", "mine.fxsxml" }, Column(editor, 4));
		}

		[Fact]
		public void AnAddedEntryEditedInTheGridIsSavedToTheFile()
		{
			Form editor = Open();
			EnableEdit(editor);
			// The added entry becomes the grid's only selected object; Single throws otherwise.
			Field<ToolStripButton>(editor, "buttonAddItem").PerformClick();
			PropertyGrid grid = Field<PropertyGrid>(editor, "propertyGrid");
			ILandmarkInfo added = (ILandmarkInfo)grid.SelectedObjects.Single();

			TypeDescriptor.GetProperties(added)["ImprovementType"].SetValue(added, "ART_DEF_IMPROVEMENT_QUARRY");
			TypeDescriptor.GetProperties(added)["Scale"].SetValue(added, 1.5f);
			// The grid's change event has to be raised for the list row to show the new
			// improvement type.
			typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", Hidden).Invoke(grid, new object[] { new PropertyValueChangedEventArgs(null, null) });
			Assert.Equal("ART_DEF_IMPROVEMENT_QUARRY", Column(editor, 0).Last());
			Field<ToolStripButton>(editor, "buttonSave").PerformClick();

			List<XElement> saved = XDocument.Load(m_Session.LandmarkFile).Root.Elements("Landmark").ToList();
			Assert.Equal(new[] { "ART_DEF_IMPROVEMENT_NONE", "ART_DEF_IMPROVEMENT_FARM", "ART_DEF_IMPROVEMENT_MINE", "ART_DEF_IMPROVEMENT_QUARRY" }, saved.Select(e => (string)e.Attribute("ImprovementType")));
			// MINE keeps its State and Scale through the save. The new entry is written with an
			// empty ResourceType and a Scale of "1.5".
			Assert.Equal(new[] { "Constructed", "0.85", "", "1.5" }, new[] { (string)saved[2].Attribute("State"), (string)saved[2].Attribute("Scale"), (string)saved[3].Attribute("ResourceType"), (string)saved[3].Attribute("Scale") });
			Assert.False(((IAssetProvider)editor).Modified);
		}

		[Fact]
		public void RemoveTakesTheSelectedEntriesOutOnceConfirmed()
		{
			Form editor = Open();
			EnableEdit(editor);
			// Holding the entry object shows that the entry itself was removed, not just its row.
			object farm = Landmarks(editor)[1];
			Field<ListView>(editor, "listView").Items[1].Selected = true;
			// Yes answers the confirmation that Remove asks for.
			m_Answerer = ViewerSession.AnswerMessageBoxes(DialogResult.Yes, m_Texts);

			Field<ToolStripButton>(editor, "buttonRemoveItem").PerformClick();

			Assert.Equal(new[] { "Remove selected items?" }, m_Texts);
			Assert.DoesNotContain(farm, Landmarks(editor).Cast<object>());
			Assert.Equal(new[] { "ART_DEF_IMPROVEMENT_NONE", "ART_DEF_IMPROVEMENT_MINE" }, Column(editor, 0));
		}

		[Fact]
		public void CtrlGGoesToTheEntryOfTheNumberGivenEntryZeroIncluded()
		{
			Form editor = Open();
			// Sorting by column 4 first puts MINE in the top row. Landmarks[0], NONE, is then no
			// longer the first row shown.
			typeof(ListView).GetMethod("OnColumnClick", Hidden).Invoke(Field<ListView>(editor, "listView"), new object[] { new ColumnClickEventArgs(4) });
			using (Timer answer = new Timer { Interval = 50 })
			{
				answer.Tick += (sender, e) =>
				{
					// The go-to dialog is matched by its type name and answered with number 0
					// inside the modal loop that Ctrl+G starts.
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "GotoLandmarkForm").ToArray())
					{
						ViewerSession.Field<NumericUpDown>(form, "number").Value = 0;
						form.DialogResult = DialogResult.OK;
					}
				};
				answer.Start();

				typeof(Form).GetMethod("ProcessCmdKey", Hidden).Invoke(editor, new object[] { new Message(), Keys.Control | Keys.G });
			}

			// Number 0 selects file entry 0 (NONE) and not the top sorted row (MINE).
			Assert.Same(Landmarks(editor)[0], Field<ListView>(editor, "listView").SelectedItems.Cast<ListViewItem>().Single().Tag);
		}

		[Fact]
		public void ValidateReportsEachValidatorsFailuresAndInspectSelectsTheEntry()
		{
			// FARM has no NONE sibling for WHEAT, and the ANIMATED entry's fxsxml file does not
			// exist. The third entry has no ImprovementType.
			Form editor = Open(
				"<Landmark ImprovementType='ART_DEF_IMPROVEMENT_FARM' ResourceType='ART_DEF_RESOURCE_WHEAT' LayoutHandler='SNAPSHOT' Resource='wheat.fxsxml' />" +
				"<Landmark ImprovementType='ART_DEF_IMPROVEMENT_NONE' ResourceType='ART_DEF_RESOURCE_ALL' LayoutHandler='ANIMATED' Resource='gone.fxsxml' />" +
				"<Landmark ResourceType='ART_DEF_RESOURCE_NONE' LayoutHandler='SNAPSHOT' Resource='mine.fxsxml' />");

			Assert.Equal(new[]
			{
				"Error Asset: Missing .fxsxml file: gone.fxsxml",
				"Error Resource Type: Resource type 'ART_DEF_RESOURCE_WHEAT' does not contain 'None' Improvement type",
				"Warning Resource Type: Improvement type not defined",
				"Error Animated: Resource type 'ART_DEF_RESOURCE_ALL' with ANIMATED layout requires exactly two entries for the same Era. Found 1 entries",
			}, Validate(editor));

			// Result row 2 is the warning "Improvement type not defined", raised by the third
			// entry. Double-clicking it selects that entry in the editor's list.
			ListView results = ViewerSession.Field<ListView>(Field<ValidateForm>(editor, "validateForm").ValidatePanel, "list");
			results.Items[2].Selected = true;
			typeof(Control).GetMethod("OnMouseDoubleClick", Hidden).Invoke(results, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
			Assert.Same(Landmarks(editor)[2], Field<ListView>(editor, "listView").SelectedItems.Cast<ListViewItem>().Single().Tag);
		}

		[Fact]
		public void TheSampleFilePassesEveryValidator()
		{
			Assert.Equal(new[] { "Info Asset: All assets seem to be good", "Info Resource Type: All assets seem to be good", "Info Animated: All assets seem to be good" }, Validate(Open()));
		}

		[Fact]
		public void AssetWarnsOfAnEmptyFxsxmlAndFailsAMissingOne()
		{
			// An empty Resource gives a warning. A missing file is named without its folder, so
			// Art/gone.fxsxml is reported as gone.fxsxml. The existing mine.fxsxml gives no
			// result.
			Assert.Equal(new[] { "Warning Asset: .fxsxml not defined", "Error Asset: Missing .fxsxml file: gone.fxsxml" },
				Validate(Open("<Landmark ResourceType='ART_DEF_RESOURCE_ALL' ImprovementType='A' /><Landmark ResourceType='ART_DEF_RESOURCE_ALL' ImprovementType='A' Resource='Art/gone.fxsxml' /><Landmark ResourceType='ART_DEF_RESOURCE_ALL' ImprovementType='A' Resource='mine.fxsxml' />"))
				.Where(r => r.Contains("Asset:")));
		}

		[Fact]
		public void ResourceTypeNeedsANoneSiblingForASpecificResourceAndWarnsOfEmptyTypes()
		{
			// R1 has its NONE sibling and gives no error, while R2 does not. RESOURCE_ALL and
			// RESOURCE_NONE are not checked for a sibling. The warnings come in entry order: R3
			// (no improvement), FARM (no resource), then the empty entry (both).
			Assert.Equal(new[]
			{
				"Error Resource Type: Resource type 'R2' does not contain 'None' Improvement type",
				"Warning Resource Type: Improvement type not defined",
				"Warning Resource Type: Resource type not defined",
				"Warning Resource Type: Improvement type not defined",
				"Warning Resource Type: Resource type not defined",
			}, Validate(Open(
				"<Landmark ImprovementType='FARM' ResourceType='R1' /><Landmark ImprovementType='ART_DEF_IMPROVEMENT_NONE' ResourceType='R1' />" +
				"<Landmark ImprovementType='FARM' ResourceType='R2' /><Landmark ImprovementType='FARM' ResourceType='ART_DEF_RESOURCE_ALL' /><Landmark ImprovementType='FARM' ResourceType='ART_DEF_RESOURCE_NONE' />" +
				"<Landmark ResourceType='R3' /><Landmark ImprovementType='FARM' /><Landmark />")).Where(r => r.Contains("Resource Type:")));
		}

		[Fact]
		public void AnimatedNeedsOnePartnerOfTheSameEraOneOfThemNoneSharingStateScaleAndAsset()
		{
			// R1's two entries have different eras, so each is alone and reported once. R2's pair
			// has no NONE, giving one error per entry. R3's entries differ in State, Scale and
			// resource, and all three errors are reported from each side. R5's ANIMATED pair
			// matches, and its SNAPSHOT entry is not counted.
			Assert.Equal(new[]
			{
				"Error Animated: Resource type 'R1' with ANIMATED layout requires exactly two entries for the same Era. Found 1 entries",
				"Error Animated: Resource type 'R1' with ANIMATED layout requires exactly two entries for the same Era. Found 1 entries",
				"Error Animated: Two matching Resource types 'R2' with ANIMATED can not be the same ART_DEF_IMPROVEMENT_NONE",
				"Error Animated: Two matching Resource types 'R2' with ANIMATED can not be the same ART_DEF_IMPROVEMENT_NONE",
				"Error Animated: Two matching Resource types 'R3' with ANIMATED have mismatching States",
				"Error Animated: Two matching Resource types 'R3' with ANIMATED have mismatching Scales",
				"Error Animated: Two matching Resource types 'R3' with ANIMATED have mismatching fxsxml resources",
				"Error Animated: Two matching Resource types 'R3' with ANIMATED have mismatching States",
				"Error Animated: Two matching Resource types 'R3' with ANIMATED have mismatching Scales",
				"Error Animated: Two matching Resource types 'R3' with ANIMATED have mismatching fxsxml resources",
			}, Validate(Open(
				"<Landmark LayoutHandler='ANIMATED' ResourceType='R1' Era='A' /><Landmark LayoutHandler='ANIMATED' ResourceType='R1' Era='B' ImprovementType='ART_DEF_IMPROVEMENT_NONE' />" +
				"<Landmark LayoutHandler='ANIMATED' ResourceType='R2' ImprovementType='X' /><Landmark LayoutHandler='ANIMATED' ResourceType='R2' ImprovementType='Y' />" +
				"<Landmark LayoutHandler='ANIMATED' ResourceType='R3' ImprovementType='ART_DEF_IMPROVEMENT_NONE' State='S' Scale='2' Resource='a' /><Landmark LayoutHandler='ANIMATED' ResourceType='R3' ImprovementType='X' />" +
				"<Landmark LayoutHandler='ANIMATED' ResourceType='R5' ImprovementType='ART_DEF_IMPROVEMENT_NONE' /><Landmark LayoutHandler='ANIMATED' ResourceType='R5' ImprovementType='X' /><Landmark LayoutHandler='SNAPSHOT' ResourceType='R5' />")).Where(r => r.Contains("Animated:")));
		}
	}
}
