/*
 * Wraps a native granny_animation. Name and timing are read through to the native object, while
 * EventCodes lives only in the wrapper and starts empty.
 */
using System.Collections.Generic;

namespace Telterex.Framework.Granny
{
    class GrannyAnimation : IGrannyAnimation
    {
        internal readonly granny_animation native;
        GrannyAnimation(granny_animation native) { this.native = native; EventCodes = new List<int>(); }
        /// <summary>
        /// The constructor is private, so instances come from Of, which passes
        /// GrannyFileLoader.Wrap a factory for a new wrapper.
        /// </summary>
        internal static GrannyAnimation Of(granny_animation a) { return GrannyFileLoader.Wrap(a, () => new GrannyAnimation(a)); }

        public string Name { get { return native.Name; } set { native.Name = value; } }
        public List<int> EventCodes { get; private set; }
        public float Duration { get { return native.Duration; } }
        public float TimeStep { get { return native.TimeStep; } }
        public float Oversampling { get { return native.Oversampling; } }

        public float[] SampleBone(IGrannyModel model, string bone, float time)
        {
            // The model must be a GrannyModel. Any other IGrannyModel throws InvalidCastException
            // here.
            return GrannySampleBone(native, ((GrannyModel)model).native, bone, time);
        }
    }
}
