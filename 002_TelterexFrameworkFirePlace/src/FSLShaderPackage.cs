/*
 * Describes one shader package parsed from a short text definition, holding its name, skin bone
 * count and the constant and sampler sets added later.
 */
using System;
using System.Collections.Generic;

namespace Telterex.Framework.FirePlace
{
	public class FSLShaderPackage
	{
        public string Name { get; set; }
        public int SkinBoneCount { get; private set; }
        public List<FSLConstantSet> ConstantSets { get; set; } 
        public List<FSLSamplerSet> SamplerSets { get; set; }

		/// <summary>
		/// Expects exactly two comma-separated fields, name then bone count; e.g. " Skin , 4" gives
		/// Name "Skin" and SkinBoneCount 4. Any other field count throws ArgumentException, and a
		/// non-numeric count makes Convert.ToInt32 throw.
		/// </summary>
		public FSLShaderPackage( string szDefinition )
        {
            string[] szParameters = szDefinition.Split( ',' );
            if ( szParameters.Length != 2 )
                throw new System.ArgumentException( "Expected 2 parameters for a FSLShaderPackage." );

            Name = szParameters[0].Trim();
            SkinBoneCount = Convert.ToInt32( szParameters[1].Trim() );

            // Both set lists start empty so callers can add to them right after parsing.
            ConstantSets = new List<FSLConstantSet>();
            SamplerSets = new List<FSLSamplerSet>();
		}
	}
}
