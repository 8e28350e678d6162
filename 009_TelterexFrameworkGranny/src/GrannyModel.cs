/*
 * Wraps a granny_model whose mesh bindings can be snapshotted with StoreReferences and put back
 * with RestoreReferences; the snapshot lives in the wrapper, which Of keeps unique per native
 * model.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telterex.Framework.Granny
{
    /// <summary>StoreReferences keeps the mesh bindings so RestoreReferences can put them back.</summary>
    class GrannyModel : IGrannyModel
    {
        internal readonly granny_model native;
        /// <summary>
        /// Null when no snapshot is held; otherwise the bindings as they were at the last
        /// StoreReferences.
        /// </summary>
        List<granny_mesh> stored;
        GrannyModel(granny_model native) { this.native = native; }
        internal static GrannyModel Of(granny_model m) { return GrannyFileLoader.Wrap(m, () => new GrannyModel(m)); }

        public string Name { get { return native.Name; } }
        public IGrannySkeleton Skeleton { get { return GrannySkeleton.Of(native.Skeleton); } }
        /// <summary>
        /// A new GrannyTransform on every read, not registered through Wrap.
        /// </summary>
        public IGrannyTransform InitialPlacement { get { return new GrannyTransform(native.InitialPlacement); } }
        public List<IGrannyMesh> MeshBindings { get { return native.MeshBindings.Select(m => GrannyMesh.Of(m)).ToList<IGrannyMesh>(); } }

        public void RemoveMeshBinding(IGrannyMesh kMesh)
        {
            native.MeshBindings.Remove(((GrannyMesh)kMesh).native);
        }

        public bool StoredReferences { get { return stored != null; } }

        public bool StoreReferences()
        {
            // A copy of the list, so later RemoveMeshBinding calls do not reach it, and storing
            // again replaces the earlier snapshot. Example: bindings A, B; store; remove B;
            // restore gives A, B again.
            stored = new List<granny_mesh>(native.MeshBindings);
            return true;
        }

        public bool RestoreReferences()
        {
            if (stored == null)
                return false;
            native.MeshBindings.Clear();
            native.MeshBindings.AddRange(stored);
            // The snapshot is consumed, so a second RestoreReferences returns false.
            stored = null;
            return true;
        }
    }
}
