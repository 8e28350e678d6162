/*
 * Drives the Asset Importer form the way a user would, through its private controls, which are
 * looked up by field name. The constructor points GAMESTANDIN_LOG at a per-instance temp file,
 * loads the viewer plugin, makes Civ5NexusModes resolvable, starts a ViewerSession, makes sure a
 * GrannyContext exists, answers message boxes with OK, and only then opens the importer. The
 * import's document and its model and animation managers are reached by reflection on the form's
 * "context" field. Output() writes into the viewer's asset folder and refreshes the virtual space,
 * and Got() reads back what the viewer logged. Dispose closes the forms, then tears down the
 * answerer and the viewer, and removes the log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using FireGraphics.Tests;
using Civ5NexusModes.AssetImporter;
using Civ5NexusModes.AssetViewer;
using Telterex.Framework;
using Telterex.Framework.Controls;
using Telterex.Framework.Export;
using Telterex.Framework.FirePlace;
using Telterex.Framework.Granny;
using Telterex.Nexus.Tests;
using Xunit;

namespace Civ5NexusModes.Tests
{
	/// <summary>
	/// The Asset Importer opened from its module (as the Assets tab's button opens it), with the "Viewer" category
	/// and its stand-in running (its log is read from the file GAMESTANDIN_LOG names), the animation library
	/// registered as the Assets category registers it, on Data/Warrior.fbx: meshes Body and Shield (materials Skin
	/// and Metal), bones Root, Spine, Arm, takes Idle (frames 0-30) and Attack (30-60) at 30 fps. Output goes into
	/// the viewer's asset folder, so 006 reads it back through the virtual space.
	/// </summary>
	[Collection("Launcher")]
	public sealed class AssetImporterTests : IDisposable
	{
		/// <summary>
		/// Used to call protected On… methods, which raise the same events that real focus changes
		/// and edits would raise.
		/// </summary>
		const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
		static readonly string Fbx = Path.Combine(Path.GetDirectoryName(GameSession.Sample), "Warrior.fbx");
		/// <summary>
		/// A fresh file name per test instance keeps one test from reading another's log lines;
		/// Got() treats a missing file as nothing received.
		/// </summary>
		readonly string m_Log = Path.Combine(Path.GetTempPath(), "importer-log-" + Guid.NewGuid().ToString("N") + ".txt");
		readonly ViewerSession m_Viewer;
		/// <summary>
		/// Texts of the message boxes the answerer closed, in order.
		/// </summary>
		readonly List<string> m_Boxes = new List<string>();
		readonly Timer m_Answerer;
		readonly Form m_Importer;

		public AssetImporterTests()
		{
			// Set before the viewer session is created and cleared again in Dispose.
			Environment.SetEnvironmentVariable("GAMESTANDIN_LOG", m_Log);
			ViewerSession.LoadPlugin();
			// Answers only requests for Civ5NexusModes, loading it from the directory of
			// StandInSession.StandIn; returning null lets every other name resolve as usual.
			AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => new AssemblyName(e.Name).Name == "Civ5NexusModes"
				? Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(StandInSession.StandIn), "Civ5NexusModes.dll")) : null;
			m_Viewer = new ViewerSession();
			// Context is shared between tests, so a GrannyContext is added only when none is
			// registered yet.
			if (Context.GetService<GrannyContext>() == null)
				Context.Add(new GrannyContext());
			m_Answerer = ViewerSession.AnswerMessageBoxes(DialogResult.OK, m_Boxes);
			// Opened last, after the viewer, the context and the box answerer are in place.
			m_Importer = Open();
		}

		public void Dispose()
		{
			// The importer, the material editor and the 3D view it opened.
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Namespace.StartsWith("Civ5NexusModes") || f.GetType().Namespace.StartsWith("FireGraphics")).ToArray())
			{
				form.Close();
				form.Dispose();
			}
			m_Answerer.Dispose();
			m_Viewer.Dispose();
			Environment.SetEnvironmentVariable("GAMESTANDIN_LOG", null);
			File.Delete(m_Log);
		}

		static Form Open()
		{
			new AssetImporterModule().OnClickedModule();
			// Last() picks the importer the click just opened, even if other importers are still
			// open.
			return Application.OpenForms.OfType<AssetImporterForm>().Last();
		}

		T Field<T>(string name)
		{
			// Reads the importer's private field of that name and casts it to T.
			return ViewerSession.Field<T>(m_Importer, name);
		}

		static object Property(object o, string name)
		{
			// Throws if o has no public property of that name, since GetProperty then returns
			// null.
			return o.GetType().GetProperty(name).GetValue(o);
		}

		object ImportContext
		{
			get { return Field<object>("context"); }
		}

		/// <summary>The import's AssetDocument (typed object: no signature here names a Civ5NexusModes type, see GameSession).</summary>
		object Document
		{
			get { return Property(ImportContext, "Document"); }
		}

		IModelManagerToolInterface Models
		{
			get { return (IModelManagerToolInterface)Property(ImportContext, "ModelManagerInterface"); }
		}

		IAnimationManagerToolInterface Animations
		{
			get { return (IAnimationManagerToolInterface)Property(ImportContext, "AnimationManagerInterface"); }
		}

		void Click(string button)
		{
			// Presses the button held in that private field.
			Field<Button>(button).PerformClick();
		}

		void Import(string fbx)
		{
			Field<TextBox>("fbxFile").Text = fbx;
			Click("import");
		}

		AnimationEntry AddEntry(string name, int code, int start, int end)
		{
			Click("addAnimation");
			// addAnimation adds an entry and selects it, so the new entry is read back from the
			// list's selection before it is filled in.
			AnimationEntry entry = (AnimationEntry)Field<ListBox>("animations").SelectedItem;
			entry.AnimationName = name;
			entry.EventCode = code;
			entry.StartFrame = start;
			entry.EndFrame = end;
			return entry;
		}

		/// <summary>Writes the output into the asset folder; the status line it ends with.</summary>
		string Output()
		{
			// Points the output at the asset folder before clicking, so 006 can load the results.
			Field<TextBox>("outputFolder").Text = m_Viewer.AssetPath;
			Click("output");
			// Without the refresh, the virtual space would not list the files just written.
			Context.Get<IVirtualSpace>().Refresh();
			return Field<Label>("status").Text;
		}

		string Out(string name)
		{
			return Path.Combine(m_Viewer.AssetPath, name);
		}

		/// <summary>What the viewer stand-in logged it got, without the client prefix.</summary>
		List<string> Got()
		{
			// A line such as "x: got ShaderAdd(Material0000)" yields "ShaderAdd(Material0000)";
			// lines without ": got " are dropped.
			return File.Exists(m_Log) ? File.ReadAllLines(m_Log).Where(line => line.Contains(": got ")).Select(line => line.Substring(line.IndexOf("got ") + 4)).ToList() : new List<string>();
		}

		static IEnumerable<string> Items(ListBox list)
		{
			return list.Items.Cast<object>().Select(item => item.ToString());
		}

		[Fact]
		public void ImportShowsTheScenesMeshesGroupAndAnimationsAndPreviewsItInTheViewer()
		{
			Import(Fbx);

			Assert.Equal(new[] { "Body", "Shield" }, Field<CheckedListBox>("meshes").Items.Cast<string>());
			// "$(FILENAME)" is the default group name, which file names later replace with the
			// import file's name.
			Assert.Equal(new[] { "$(FILENAME)" }, Items(Field<ListBox>("groups")));
			Assert.Equal(2, Field<CheckedListBox>("meshes").CheckedItems.Count);
			Assert.Equal("Scene: Idle (30 frames), Attack (30 frames)", Field<Label>("sceneAnimations").Text);
			// The frame range starts on the first take, Idle (0 to 30).
			Assert.Equal(new[] { 0m, 30m }, new[] { Field<NumericUpDown>("startFrame").Value, Field<NumericUpDown>("endFrame").Value });
			Assert.Equal(new[] { "Root", "Spine", "Arm" }, Animations.BoneList);
			AssetDocument document = (AssetDocument)Document;
			Assert.Equal(new[] { "Skin", "Metal" }, document.Files.SelectMany(f => f.Materials).Select(m => m.Name));
			IFireAsset preview = document.Asset;
			// The preview loads asynchronously, so the test waits until it leaves Pending before
			// checking that it completed.
			ViewerSession.Until(() => preview.Status != AssetStatus.Pending);
			Assert.Equal(AssetStatus.Complete, preview.Status);
		}

		[Fact]
		public void OneGroupPerMeshMakesTwoGroupsWhoseMeshesTheChecksEdit()
		{
			Import(Fbx);
			Click("groupPerMesh");

			Assert.Equal(new[] { "Body", "Shield" }, Items(Field<ListBox>("groups")));
			// Selecting group 1 (Shield) makes the mesh checks show that group's meshes.
			Field<ListBox>("groups").SelectedIndex = 1;
			Assert.Equal(new[] { "Shield" }, Field<CheckedListBox>("meshes").CheckedItems.Cast<string>());
			Field<CheckedListBox>("meshes").SetItemChecked(0, true);
			// Checking Body adds it after Shield in group 1, while group 0 keeps Body alone.
			Assert.Equal(new[] { "Shield", "Body" }, Models.ModelGroupList[1].Meshes);
			Assert.Equal(new[] { "Body" }, Models.ModelGroupList[0].Meshes);

			// defaultGroup collapses the groups back to the single "$(FILENAME)" group.
			Click("defaultGroup");
			Assert.Equal(new[] { "$(FILENAME)" }, Items(Field<ListBox>("groups")));
		}

		[Fact]
		public void PlaySetsTheTempAnimationAndTheStartTimeInTheViewer()
		{
			Import(Fbx);
			IFireAsset preview = ((AssetDocument)Document).Asset;
			ViewerSession.Until(() => preview.Status != AssetStatus.Pending);
			// Frame 15 at 30 fps is 15 / 30 = 0.5 s, the local clock expected below.
			Field<NumericUpDown>("startFrame").Value = 15;
			Click("play");

			// The test waits for the clock message before checking both it and the event code 1000
			// message in the log.
			ViewerSession.Until(() => Got().Any(line => line.StartsWith("SetAssetLocalClock")));
			Assert.Contains("SetPlaybackEventCode(" + preview.ID + ", 1000)", Got());
			Assert.Contains("SetAssetLocalClock(" + preview.ID + ", 0.5)", Got());
		}

		[Fact]
		public void OutputWritesTheModelOneFilePerAnimationAndTheDescriptionWhich006ReadsBack()
		{
			Import(Fbx);
			// Frames 0 to 30 and 30 to 60 are 30 frames each, so at 30 fps each written animation
			// lasts 1 s ("Idle 1000 1").
			AddEntry("Idle", 1000, 0, 30);
			AddEntry("Attack", 1010, 30, 60);

			Assert.Equal("Written to " + m_Viewer.AssetPath, Output());
			// The bar counts as full when Value * 100 / Maximum reaches 100.
			Assert.Equal(100, Field<ProgressBar>("progress").Value * 100 / Field<ProgressBar>("progress").Maximum);
			// The group file is named after the import (Warrior), and each animation file joins
			// the import name and the animation name with "_".
			Assert.Equal(new[] { "Warrior.fxsxml", "Warrior.gr2", "Warrior_Attack.gr2", "Warrior_Idle.gr2" }, Directory.GetFiles(m_Viewer.AssetPath).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
			using (AssetDocument written = new AssetDocument(new XmlDoc(Out("Warrior.fxsxml"))))
			{
				Assert.Equal(new[] { "Body", "Shield" }, written.Meshes.Select(m => m.Name));
				Assert.Equal(new[] { "Warrior" }, written.Models.Select(m => m.Name));
				Assert.Equal(new[] { "Idle 1000 1", "Attack 1010 1" }, written.Animations.Select(a => a.Name + " " + string.Join(",", a.EventCodes) + " " + a.Duration));
				Assert.Equal(new[] { "Skin", "Metal" }, written.Files.Last().Materials.Select(m => m.Name));
			}
			IGrannyFile idle = Context.Get<GrannyContext>().LoadGrannyFile(Out("Warrior_Idle.gr2"));
			Assert.Equal(new[] { "Idle" }, idle.Animations.Select(a => a.Name));
			Assert.Empty(idle.Meshes);
			// The preview the viewer reloads stays the import's, not the animation export's.
			Assert.Equal("Warrior.fxsxml", Path.GetFileName(((IAssetProvider)ImportContext).Asset));
		}

		[Fact]
		public void OutputOfOneGroupPerMeshGivesEachGroupItsMeshModelAndMaterial()
		{
			Import(Fbx);
			Click("groupPerMesh");
			// With animations off for the Shield group, Shield.fxsxml lists only its mesh, while
			// Body.fxsxml also lists Warrior_Idle.gr2.
			Models.ModelGroupList[1].UsesAnimations = false;
			AddEntry("Idle", 1000, 0, 30);

			Output();
			// With one group per mesh there is no Warrior.fxsxml, only one description per group,
			// but Warrior.gr2 is still written.
			Assert.Equal(new[] { "Body.fxsxml", "Body.gr2", "Shield.fxsxml", "Shield.gr2", "Warrior.gr2", "Warrior_Idle.gr2" }, Directory.GetFiles(m_Viewer.AssetPath).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
			IGrannyFile body = Context.Get<GrannyContext>().LoadGrannyFile(Out("Body.gr2"));
			Assert.Equal(new[] { "Body" }, body.Meshes.Select(m => m.Name));
			Assert.Equal(new[] { "Body" }, body.Models.Single().MeshBindings.Select(m => m.Name));
			Assert.Equal(new[] { "Skin" }, body.Materials.Select(m => m.Name));
			Assert.Equal(new[] { "Shield" }, Context.Get<GrannyContext>().LoadGrannyFile(Out("Shield.gr2")).Meshes.Select(m => m.Name));
			// The scene's own file keeps both meshes on its model.
			Assert.Equal(new[] { "Body", "Shield" }, Context.Get<GrannyContext>().LoadGrannyFile(Out("Warrior.gr2")).Models.Single().MeshBindings.Select(m => m.Name));
			Assert.Equal(new[] { "Mesh Body.gr2", "Animation Warrior_Idle.gr2" }, XDocument.Load(Out("Body.fxsxml")).Root.Elements().Select(e => e.Name + " " + e.Attribute("file").Value));
			Assert.Equal(new[] { "Mesh Shield.gr2" }, XDocument.Load(Out("Shield.fxsxml")).Root.Elements().Select(e => e.Name + " " + e.Attribute("file").Value));
		}

		[Fact]
		public void FileNamesComeFromTheImportFileTheGroupAndTheAnimation()
		{
			// The trailing "_" in the file name checks the join: the expected animation file is
			// Archer_Walk.gr2, not Archer__Walk.gr2.
			string archer = Path.Combine(m_Viewer.AssetPath, "Archer_.fbx");
			File.Copy(Fbx, archer);
			Import(archer);
			// "$(FILENAME)lod" becomes Archer_lod, the import name without its extension followed
			// by "lod".
			Models.ModelGroupList[0].ModelGroupName = "$(FILENAME)lod";
			AnimationEntry walk = AddEntry("Walk", 1020, 0, 15);

			Assert.Equal(new[] { "Archer_lod.gr2", "Archer_lod.fxsxml" }, new[] { Models.ModelGroupList[0].ModelFilename, Models.ModelGroupList[0].DataFilename });
			Assert.Equal("Archer_Walk.gr2", walk.AnimationFilename);
			Click("groupPerMesh");
			// After one group per mesh, group 1 is named after its mesh, so its model file is
			// Shield.gr2.
			Assert.Equal("Shield.gr2", Models.ModelGroupList[1].ModelFilename);
		}

		[Fact]
		public void CancelStopsTheOutputBeforeTheAnimationFiles()
		{
			Import(Fbx);
			AddEntry("Idle", 1000, 0, 30);
			// "Re-filtering Animation" is the status shown after the description is written but
			// before the animation files, so cancelling there should leave only Warrior.fxsxml.
			Field<Label>("status").TextChanged += (sender, e) =>
			{
				if (((Label)sender).Text == "Re-filtering Animation")
					Click("cancel");
			};

			Assert.Equal("Canceled", Output());
			Assert.True(File.Exists(Out("Warrior.fxsxml")));
			Assert.False(File.Exists(Out("Warrior_Idle.gr2")));
			// After a cancel, the output button is enabled again and the exporter's progress
			// callback is cleared.
			Assert.True(Field<Button>("output").Enabled);
			Assert.Null(GrannyExporterFBX.ProgressUpdate);
		}

		[Fact]
		public void AMissingOrUnreadableFbxFileIsReportedAndTheImportKept()
		{
			// A missing file leaves no document and keeps output disabled.
			Import(Path.Combine(m_Viewer.AssetPath, "nothere.fbx"));
			Assert.StartsWith("There is no FBX file", Field<Label>("status").Text);
			Assert.Null(Document);
			Assert.False(Field<Button>("output").Enabled);

			Import(Fbx);
			File.WriteAllText(Out("notascene.fbx"), "this { is not");
			// An unreadable file after a good import reports the error but keeps the previous
			// scene's meshes.
			Import(Out("notascene.fbx"));
			Assert.EndsWith("could not be read as an FBX scene.", Field<Label>("status").Text);
			Assert.Equal(new[] { "Body", "Shield" }, Models.MeshList);
			// One box per failed import: the missing file first, then the unreadable one.
			ViewerSession.Until(() => m_Boxes.Count == 2);
			Assert.StartsWith("There is no FBX file", m_Boxes[0]);
		}

		/// <summary>A grid item of the material editor's property grid, for its PropertyValueChanged.</summary>
		sealed class Item : GridItem
		{
			/// <summary>
			/// The label given here is the changed property's name, as "ShaderName" is below.
			/// </summary>
			readonly string m_Label;
			public Item(string label) { m_Label = label; }
			public override GridItemCollection GridItems { get { return null; } }
			public override GridItemType GridItemType { get { return GridItemType.Property; } }
			public override string Label { get { return m_Label; } }
			public override GridItem Parent { get { return null; } }
			public override PropertyDescriptor PropertyDescriptor { get { return null; } }
			public override object Value { get { return null; } }
			public override bool Select() { return false; }
		}

		[Fact]
		public void TheMaterialEditorAddsEditsRenamesAssignsAndDeletesMaterialsWithTheViewersPreview()
		{
			Import(Fbx);
			AssetDocument document = (AssetDocument)Document;
			Click("materialEditor");
			// The material editor is found by type name among the open forms, taking the most
			// recently opened one.
			Form editor = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "TelterexMaterialEditor");
			object preview = ViewerSession.Field<object>(editor, "PreviewMode");
			// Adding waits until the preview has a client and the status reads Ready, so the
			// shader messages checked at the end reach the viewer.
			ViewerSession.Until(() => Property(preview, "Client") != null && ViewerSession.Field<ToolStripLabel>(editor, "statusLabel").Text == "Ready");
			ListView list = ViewerSession.Field<ListView>(editor, "MaterialList");
			Assert.Equal(new[] { "Skin", "Metal" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

			// Add: a new material on the first shader of the viewer's definitions, its parameter editors shown.
			ViewerSession.Field<ToolStripButton>(editor, "Add").PerformClick();
			// The new material is appended to the first file, and the editor names it Material0000
			// on the Skinned shader.
			IGrannyMaterial added = document.Files[0].Materials.Last();
			Assert.Equal("Material0000 Skinned", added.Name + " " + added.ShaderSet);
			FlowLayoutPanel parameters = ViewerSession.Field<FlowLayoutPanel>(editor, "MaterialParameters");
			Assert.Equal(new[] { "ColorParameterEditor DiffuseColor", "FloatParameterEditor SpecularPower", "TextureParameterEditor DiffuseMap" }, parameters.Controls.Cast<Control>().Select(c => c.GetType().Name + " " + c.Name));

			// Parameters: a number and a texture, written into the material and sent to the preview.
			parameters.Controls.OfType<FloatParameterEditor>().Single().Controls.OfType<NumericUpDown>().Single().Value = 8;
			TextBox texture = parameters.Controls.OfType<TextureParameterEditor>().Single().Controls.OfType<TextBox>().Single();
			texture.Text = "textures/cape.dds";
			// The texture path is committed when the box is left, so OnLeave is raised directly
			// without moving focus.
			typeof(Control).GetMethod("OnLeave", Hidden).Invoke(texture, new object[] { EventArgs.Empty });
			Assert.Equal(new[] { 8f }, (float[])added.FindParameterSet("PerObject").GetParameterValue("SpecularPower"));
			Assert.Equal("textures/cape.dds", added.FindParameterSet("Textures").GetParameterValue("DiffuseMap"));

			// Rename in the list, then choose the other shader in the grid.
			typeof(ListView).GetMethod("OnAfterLabelEdit", Hidden).Invoke(list, new object[] { new LabelEditEventArgs(2, "Cape") });
			PropertyGrid grid = ViewerSession.Field<PropertyGrid>(editor, "MaterialTypeProperty");
			MaterialEntry entry = (MaterialEntry)grid.SelectedObject;
			Assert.Equal("Cape", entry.Name);
			TypeDescriptor.GetProperties(entry)["ShaderName"].SetValue(entry, "Standard");
			// The value is changed through its descriptor and then PropertyValueChanged is raised
			// with the old value, "Skinned"; the editor then updates the list row and rebuilds the
			// parameter editors for Standard, which has DiffuseColor only.
			typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", Hidden).Invoke(grid, new object[] { new PropertyValueChangedEventArgs(new Item("ShaderName"), "Skinned") });
			Assert.Equal("Cape Standard", list.Items[2].Text + " " + list.Items[2].SubItems[1].Text);
			Assert.Equal(new[] { "ColorParameterEditor DiffuseColor" }, parameters.Controls.Cast<Control>().Select(c => c.GetType().Name + " " + c.Name));

			// Assign to the shield: it is bound to the new material alone, which the output then carries with its texture.
			ToolStripDropDownButton assign = ViewerSession.Field<ToolStripDropDownButton>(editor, "Assign");
			assign.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Shield").PerformClick();
			// Assigning replaces the shield's binding, so Metal is no longer bound to any mesh and
			// the written Warrior.gr2 holds Skin and Cape.
			Assert.Equal(new[] { "Cape" }, document.Meshes.Single(m => m.Name == "Shield").MaterialBindings.Select(m => m.Name));
			Output();
			Assert.Equal(new[] { "Skin", "Cape" }, Context.Get<GrannyContext>().LoadGrannyFile(Out("Warrior.gr2")).Materials.Select(m => m.Name));
			// The description names the texture by its file name only, without the "textures/"
			// folder.
			Assert.Contains("<Texture file=\"cape.dds\" />", File.ReadAllText(Out("Warrior.fxsxml")));

			// Deletes the selected material, Cape, from both the list and the document.
			ViewerSession.Field<ToolStripButton>(editor, "Delete").PerformClick();
			Assert.Equal(new[] { "Skin", "Metal" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Equal(new[] { "Skin", "Metal" }, document.Files[0].Materials.Select(m => m.Name));

			// The test waits for the last message, then checks the whole sequence; bare
			// "ShaderSelected()" lines are filtered out, since selection clears may come in
			// between.
			ViewerSession.Until(() => Got().Contains("ShaderDelete(Cape)"));
			Assert.Equal(new[] { "ShaderAdd(Material0000)", "ShaderSelected(Material0000)", "ShaderDataFloat(Material0000, SpecularPower, 1, [8])",
				"ShaderDataTexture(Material0000, DiffuseMap, textures/cape.dds)", "ShaderRename(Material0000, Cape)", "ShaderNameChange(Cape, Standard)", "ShaderDelete(Cape)" },
				Got().Where(line => line.StartsWith("Shader") && !line.StartsWith("ShaderSelected()")));
		}
	}
}
