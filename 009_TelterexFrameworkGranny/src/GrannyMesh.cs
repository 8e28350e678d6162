/*
 * Wraps a granny_mesh: name and counts are read-only, material bindings change only through
 * AddMaterialBinding and RemoveMaterialBinding, and bone bindings are handed out as the native
 * list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telterex.Framework.Granny
{
    class GrannyMesh : IGrannyMesh
    {
        internal readonly granny_mesh native;
        GrannyMesh(granny_mesh native) { this.native = native; }
        internal static GrannyMesh Of(granny_mesh m) { return GrannyFileLoader.Wrap(m, () => new GrannyMesh(m)); }

        public string Name { get { return native.Name; } }
        public int VertexCount { get { return native.VertexCount; } }
        public int IndexCount { get { return native.IndexCount; } }
        /// <summary>
        /// A fresh list on each read; editing it binds nothing.
        /// </summary>
        public List<IGrannyMaterial> MaterialBindings { get { return native.MaterialBindings.Select(m => GrannyMaterial.Of(m)).ToList<IGrannyMaterial>(); } }
        public List<string> BoneBindings { get { return native.BoneBindings; } }

        public bool AddMaterialBinding(IGrannyMaterial kMaterial)
        {
            granny_material material = ((GrannyMaterial)kMaterial).native;
            // Refuses a duplicate, returning false and leaving the single existing binding.
            if (native.MaterialBindings.Contains(material))
                return false;
            native.MaterialBindings.Add(material);
            return true;
        }

        public bool RemoveMaterialBinding(IGrannyMaterial kMaterial)
        {
            // False when the material was not bound.
            return native.MaterialBindings.Remove(((GrannyMaterial)kMaterial).native);
        }

        public void Dispose()
        {
        }
    }
}
