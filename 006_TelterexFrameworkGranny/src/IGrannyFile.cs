using System;
using System.Collections.Generic;

namespace Telterex.Framework.Granny
{
	/// <summary>
	/// A loaded or new .gr2 file. The Add*Reference calls put objects of other files into this one,
	/// so Save writes them here too.
	/// </summary>
	public interface IGrannyFile : IDisposable
	{
		string Filename { get; set; }
		string Source { get; set; }
		void Save();

		List<IGrannyMesh> Meshes { get; }
		List<IGrannyModel> Models { get; }
		List<IGrannyAnimation> Animations { get; }
		List<IGrannyMaterial> Materials { get; }
		List<string> BoneNames { get; }
		List<string> TrackMaskNames { get; }

		IGrannyMaterial AddMaterial();
		void RemoveMaterial(IGrannyMaterial material);

		void AddArtToolAndExporterReference(IGrannyFile file);
		void AddMeshReference(IGrannyMesh mesh);
		void AddModelReference(IGrannyModel model);
		void AddMaterialReference(IGrannyMaterial material);
		void AddAnimationReference(IGrannyAnimation animation);
	}
}
