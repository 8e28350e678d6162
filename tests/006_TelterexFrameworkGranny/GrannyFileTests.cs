/*
 * Writes a small model file through the native writer and opens it with the shared GrannyContext.
 * It then builds a second file only from references into the first and loads that back.
 * WriteModelFile is also used by the trigger tests for its animated hand bone. The checks cover
 * bone names resolved through the string database, animation duration, track mask names, shared
 * material instances and material parameters after the copy.
 */
using System.Linq;
using Telterex.Framework.Granny;
using Xunit;
using static Telterex.Tests.Granny.GrannyTestContext;

namespace Telterex.Tests.Granny
{
	[Collection("Granny")]
	public class GrannyFileTests
	{
		/// <summary>
		/// A model file as an exporter leaves it: a skeleton (root, a hand 1 unit up, a head named
		/// through the string database), a mesh with a material, a model and a one-second animation
		/// moving the hand 3 units along x.
		/// </summary>
		internal static void WriteModelFile(string file)
		{
			var skeleton = new granny_skeleton { Name = "Skel" };
			skeleton.Bones.Add(new granny_bone { Name = "Bip01" });
			skeleton.Bones.Add(new granny_bone { Name = "Bip01_Hand", ParentIndex = 0, LocalTransform = new granny_transform { Position = new float[] { 0, 1, 0 } } });
			// The name #0 refers to entry 0 of the string database that GrannyTestContext writes,
			// so the loaded bone is named Bip01_Head.
			skeleton.Bones.Add(new granny_bone { Name = "#0", ParentIndex = 0 });
			var material = new granny_material { Name = "Skin", ShaderSet = "Unit" };
			// The parameter type is stored as the enum's int value and read back as DT_2D_TEXTURE.
			material.ParameterSets.Add(new granny_parameter_set { Block = "Textures", Parameters = { new granny_parameter { Name = "Diffuse", Type = (int)Telterex.Framework.FirePlace.DATA_TYPE.DT_2D_TEXTURE, Value = "skin.dds" } } });
			var mesh = new granny_mesh { Name = "Body", VertexCount = 3, IndexCount = 3, MaterialBindings = { material }, BoneBindings = { "Bip01" } };
			var model = new granny_model { Name = "Unit", Skeleton = skeleton, MeshBindings = { mesh } };
			// There are two knots, at times 0 and 1, with three floats each, so the hand goes from
			// (0, 1, 0) to (3, 1, 0).
			var track = new granny_transform_track { Name = "Bip01_Hand", PositionCurve = new granny_curve { Dimension = 3, Knots = new float[] { 0, 1 }, Controls = new float[] { 0, 1, 0, 3, 1, 0 } } };
			var animation = new granny_animation { Name = "Swing", Duration = 1, TimeStep = 1 / 30f, TrackGroups = { new granny_track_group { Name = "Unit", TransformTracks = { track } } } };
			var info = new granny_file_info { ArtToolInfo = "Max", Meshes = { mesh }, Models = { model }, Animations = { animation }, TrackMaskNames = { "Upper" } };
			GrannyNative.GrannyWriteFileInfo(info, file);
		}

		[Fact]
		public void ModelFileOpensAndSavesWithReferences()
		{
			string source = TempFile("unit.gr2");
			WriteModelFile(source);
			IGrannyFile file = Loader.LoadGrannyFile(source);
			Assert.Equal(new[] { "Bip01", "Bip01_Hand", "Bip01_Head" }, file.BoneNames);
			Assert.Equal(1f, file.Animations.Single().Duration);
			Assert.Equal("Upper", file.TrackMaskNames.Single());
			IGrannyMesh mesh = file.Meshes.Single();
			// The mesh's material binding is the same object as the file's only material, not a
			// second instance.
			Assert.Same(file.Materials.Single(), mesh.MaterialBindings.Single());

			// The copy starts empty and gets its art tool info, mesh, model, material and
			// animation by reference from the loaded file before Save writes it.
			IGrannyFile copy = Loader.CreateEmptyGrannyFile(TempFile("copy.gr2"));
			copy.AddArtToolAndExporterReference(file);
			copy.AddMeshReference(mesh);
			copy.AddModelReference(file.Models[0]);
			copy.AddMaterialReference(mesh.MaterialBindings[0]);
			copy.AddAnimationReference(file.Animations[0]);
			copy.Save();

			// Loading the copy shows that the references were written: the model still binds the
			// Body mesh, and the material keeps its texture parameter with its type.
			IGrannyFile loaded = Loader.LoadGrannyFile(TempFile("copy.gr2"));
			Assert.Equal("Body", loaded.Models.Single().MeshBindings.Single().Name);
			Assert.Equal("Swing", loaded.Animations.Single().Name);
			IFGXParameterSet textures = loaded.Materials.Single().FindParameterSet("Textures");
			Assert.Equal("skin.dds", textures.GetParameterValue("Diffuse"));
			Assert.Equal(Telterex.Framework.FirePlace.DATA_TYPE.DT_2D_TEXTURE, textures.GetParameterType(0));
		}
	}
}
