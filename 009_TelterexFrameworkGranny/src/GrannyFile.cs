/*
 * Wraps a loaded or new granny_file_info. The list properties build fresh lists of wrappers on
 * each read, through the wrappers' Of methods so each native object maps to one wrapper, while the
 * Add and Remove methods edit the native lists directly. Save writes the whole info to Filename,
 * which can be changed first to save elsewhere.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telterex.Framework.Granny
{
    class GrannyFile : IGrannyFile
    {
        internal readonly granny_file_info info;

        public GrannyFile(granny_file_info info, string file)
        {
            this.info = info;
            Filename = file;
        }

        public string Filename { get; set; }
        public string Source { get; set; }

        public void Save()
        {
            GrannyWriteFileInfo(info, Filename);
        }

        /// <summary>
        /// Changing a returned list does not change the file; the Add and Remove methods do that.
        /// </summary>
        public List<IGrannyMesh> Meshes { get { return info.Meshes.Select(m => GrannyMesh.Of(m)).ToList<IGrannyMesh>(); } }
        public List<IGrannyModel> Models { get { return info.Models.Select(m => GrannyModel.Of(m)).ToList<IGrannyModel>(); } }
        public List<IGrannyAnimation> Animations { get { return info.Animations.Select(a => GrannyAnimation.Of(a)).ToList<IGrannyAnimation>(); } }
        public List<IGrannyMaterial> Materials { get { return info.Materials.Select(m => GrannyMaterial.Of(m)).ToList<IGrannyMaterial>(); } }
        /// <summary>
        /// Bones of all skeletons, each name once with case-sensitive matching: two skeletons that
        /// both have a "Root" bone give one "Root".
        /// </summary>
        public List<string> BoneNames { get { return info.Skeletons.SelectMany(s => s.Bones).Select(b => b.Name).Distinct().ToList(); } }
        /// <summary>
        /// Unlike the lists above, this returns info.TrackMaskNames as info holds it, without
        /// building a new list.
        /// </summary>
        public List<string> TrackMaskNames { get { return info.TrackMaskNames; } }

        public IGrannyMaterial AddMaterial()
        {
            // The name counts materials before the add: a file holding 2 gives "Material2".
            granny_material material = new granny_material { Name = "Material" + info.Materials.Count };
            info.Materials.Add(material);
            return GrannyMaterial.Of(material);
        }

        public void RemoveMaterial(IGrannyMaterial material)
        {
            granny_material native = ((GrannyMaterial)material).native;
            info.Materials.Remove(native);
            // The material is also unbound from every mesh in this file's mesh list; the cast
            // above throws for a wrapper not made by this assembly.
            info.Meshes.ForEach(m => m.MaterialBindings.Remove(native));
        }

        public void AddArtToolAndExporterReference(IGrannyFile file)
        {
            info.ArtToolInfo = ((GrannyFile)file).info.ArtToolInfo;
            info.ExporterInfo = ((GrannyFile)file).info.ExporterInfo;
        }

        static void AddUnique<T>(List<T> list, T item)
        {
            // Keeps each native object at most once, so repeating an Add*Reference call changes
            // nothing.
            if (!list.Contains(item))
                list.Add(item);
        }

        public void AddMeshReference(IGrannyMesh mesh) { AddUnique(info.Meshes, ((GrannyMesh)mesh).native); }
        public void AddModelReference(IGrannyModel model) { AddUnique(info.Models, ((GrannyModel)model).native); }
        public void AddMaterialReference(IGrannyMaterial material) { AddUnique(info.Materials, ((GrannyMaterial)material).native); }
        public void AddAnimationReference(IGrannyAnimation animation) { AddUnique(info.Animations, ((GrannyAnimation)animation).native); }

        public void Dispose()
        {
        }
    }
}
