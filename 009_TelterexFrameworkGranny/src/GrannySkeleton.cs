/*
 * Read-only wrappers for a skeleton, its bones and a transform, exposing the native fields as they
 * stand.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telterex.Framework.Granny
{
    class GrannySkeleton : IGrannySkeleton
    {
        readonly granny_skeleton native;
        GrannySkeleton(granny_skeleton native) { this.native = native; }
        internal static GrannySkeleton Of(granny_skeleton s) { return GrannyFileLoader.Wrap(s, () => new GrannySkeleton(s)); }

        public string Name { get { return native.Name; } }
        /// <summary>
        /// GrannyBone has no Of method, so bones are wrapped here directly through Wrap, still one
        /// wrapper per native bone; the list itself is new on each read.
        /// </summary>
        public List<IGrannyBone> Bones { get { return native.Bones.Select(b => GrannyFileLoader.Wrap(b, () => new GrannyBone(b))).ToList<IGrannyBone>(); } }
        public int LODType { get { return native.LODType; } }
    }

    class GrannyBone : IGrannyBone
    {
        readonly granny_bone native;
        internal GrannyBone(granny_bone native) { this.native = native; }
        public string Name { get { return native.Name; } }
    }

    class GrannyTransform : IGrannyTransform
    {
        readonly granny_transform native;
        /// <summary>
        /// Made anew by each caller, outside the wrapper table, so two reads give wrappers that are
        /// not the same object.
        /// </summary>
        internal GrannyTransform(granny_transform native) { this.native = native; }
        public ETransformFlags Flags { get { return (ETransformFlags)native.Flags; } }
        /// <summary>
        /// The arrays are returned as the native transform holds them, without copying here.
        /// </summary>
        public float[] Position { get { return native.Position; } }
        public float[] Orientation { get { return native.Orientation; } }
        public float[] ScaleShear { get { return native.ScaleShear; } }
    }
}
