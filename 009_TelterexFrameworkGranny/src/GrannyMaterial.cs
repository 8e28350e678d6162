/*
 * Wraps a granny_material and its parameter sets for editing. Both wrappers are made through
 * GrannyFileLoader.Wrap, so each native object has one wrapper and a null native gives null.
 * Properties read and write the native fields directly, and sets and parameters are found by their
 * Block and Name strings with ordinal, case-sensitive matching.
 */
using System;
using System.Linq;
using Telterex.Framework.FirePlace;

namespace Telterex.Framework.Granny
{
    class GrannyMaterial : IGrannyMaterial
    {
        internal readonly granny_material native;
        GrannyMaterial(granny_material native) { this.native = native; }
        internal static GrannyMaterial Of(granny_material m) { return GrannyFileLoader.Wrap(m, () => new GrannyMaterial(m)); }

        public string Name { get { return native.Name; } set { native.Name = value; } }
        public string ShaderSet { get { return native.ShaderSet; } set { native.ShaderSet = value; } }
        public int SkinBoneCount { get { return native.SkinBoneCount; } set { native.SkinBoneCount = value; } }
        public int AlphaMode { get { return native.AlphaMode; } set { native.AlphaMode = value; } }
        public int ZMode { get { return native.ZMode; } set { native.ZMode = value; } }
        public int AlphaRef { get { return native.AlphaRef; } set { native.AlphaRef = value; } }

        public int GetParameterSetCount() { return native.ParameterSets.Count; }

        public IFGXParameterSet GetParameterSet(int index) { return GrannyParameterSet.Of(native.ParameterSets[index]); }

        public IFGXParameterSet FindParameterSet(string block)
        {
            // Null when no set has that block, because FirstOrDefault yields null and Wrap maps
            // null to null; with several matches the first wins.
            return GrannyParameterSet.Of(native.ParameterSets.FirstOrDefault(s => s.Block == block));
        }

        public IFGXParameterSet AddParameterSet()
        {
            // A new set starts with an empty block, so FindParameterSet("") returns the first set
            // whose block is still empty.
            granny_parameter_set set = new granny_parameter_set { Block = "" };
            native.ParameterSets.Add(set);
            return GrannyParameterSet.Of(set);
        }
    }

    /// <summary>A shader constant or sampler set of a material; parameter types are DATA_TYPE values.</summary>
    class GrannyParameterSet : IFGXParameterSet
    {
        readonly granny_parameter_set native;
        GrannyParameterSet(granny_parameter_set native) { this.native = native; }
        internal static GrannyParameterSet Of(granny_parameter_set s) { return GrannyFileLoader.Wrap(s, () => new GrannyParameterSet(s)); }

        public string ParamBlock { get { return native.Block; } set { native.Block = value; } }
        public int ParamCount { get { return native.Parameters.Count; } }
        public bool ParamActive { get { return native.Active; } set { native.Active = value; } }

        public void AddParameter(FSLVariable kVar)
        {
            // There is no check for an existing name: after adding two variables called "Color",
            // the by-name methods below only ever reach the first. The type is kept as the
            // variable's integer TypeIndex.
            native.Parameters.Add(new granny_parameter { Name = kVar.Name, Type = kVar.TypeIndex });
        }

        public void SetParameterValue(String szName, Object Value)
        {
            granny_parameter p = native.Parameters.Find(a => a.Name == szName);
            // An unknown name throws here, while GetParameterValue returns null for it.
            if (p == null)
                throw new ArgumentException("No parameter " + szName);
            p.Value = Value;
        }

        public Object GetParameterValue(String szName)
        {
            granny_parameter p = native.Parameters.Find(a => a.Name == szName);
            // Null means either no such parameter or a stored null value.
            return (p != null) ? p.Value : null;
        }

        public Object GetParameterValue(Int32 iIndex) { return native.Parameters[iIndex].Value; }

        /// <summary>
        /// The integer taken from FSLVariable.TypeIndex is cast back to DATA_TYPE; an index outside
        /// the list throws.
        /// </summary>
        public DATA_TYPE GetParameterType(Int32 iIndex) { return (DATA_TYPE)native.Parameters[iIndex].Type; }
    }
}
