/*
 * Parses one shader variable from a single comma-separated definition into its name, type, type
 * index, semantic, element size, usage strings and vertex and pixel shader registers. After
 * construction, only Name can be changed from outside.
 */
using System;
using System.Collections.Generic;

namespace Telterex.Framework.FirePlace
{
	public class FSLVariable
	{
        public string Name { get; set; }
        public string Type { get; private set; }
        public int TypeIndex { get; private set; }
        public string Semantic { get; private set; }
        public int ElementSize { get; private set; }
        /// <summary>
        /// Counts ElementSize in four-byte units: an ElementSize of 4 gives 16 bytes.
        /// </summary>
        public int ByteSize { get { return ElementSize * 4; } }
        public int VSRegister { get; private set; }
        public int PSRegister { get; private set; }
        public List<string> UsageStrings { get { return m_kUsageStrings; } private set { m_kUsageStrings = value; } }

        private List<string> m_kUsageStrings = new List<string>();

		/// <summary>
		/// Needs exactly eight comma-separated fields in this order: name, type, type index,
		/// semantic, element size, usages, VS register, PS register. Any other count throws
		/// ArgumentException, and non-numeric numeric fields make Convert.ToInt32 throw. A field
		/// cannot contain a comma, since commas are the separators.
		/// </summary>
		public FSLVariable( string szDefinition )
        {
            string[] szParameters = szDefinition.Split( ',' );
            if ( szParameters.Length != 8 )
                throw new System.ArgumentException( "Expected 8 parameters for a FSLVariable." );

            Name = szParameters[0].Trim();
            Type = szParameters[1].Trim();
            TypeIndex = Convert.ToInt32( szParameters[2].Trim() );
            Semantic = szParameters[3].Trim();
            ElementSize = Convert.ToInt32( szParameters[4].Trim() );
            // Usages are split on '|' and each part is trimmed, e.g. "uniform | const" gives
            // "uniform" and "const"; an empty usage field still yields one empty string.
            string[] usageStrings = szParameters[5].Split( '|' );
            UsageStrings.Clear();
            foreach ( string usage in usageStrings )
            {
                UsageStrings.Add( usage.Trim() );
            }
            VSRegister = Convert.ToInt32( szParameters[6].Trim() );
            PSRegister = Convert.ToInt32( szParameters[7].Trim() );
		}
	}
}
