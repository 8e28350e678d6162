/*
 * Two named containers of shader variables, one for constant sets and one for sampler sets, with
 * the same shape. Both implement IFSLNamedVariableContainer, so code can walk either through Name
 * and Variables, and FSLShaderPackage keeps one list of each.
 */
using System.Collections.Generic;

namespace Telterex.Framework.FirePlace
{
    public class FSLConstantSet : IFSLNamedVariableContainer
    {
        public string Name { get; set; }
        public List<FSLVariable> Variables { get; set; }

		/// <summary>
		/// Starts with an empty variable list that the caller fills, so Variables is not null
		/// unless a caller assigns null.
		/// </summary>
		public FSLConstantSet(string szName)
        {
            Name = szName;
            Variables = new List<FSLVariable>();
        }
    }

    /// <summary>
    /// Same layout as FSLConstantSet; only the type tells the two apart.
    /// </summary>
    public class FSLSamplerSet : IFSLNamedVariableContainer
    {
        public string Name { get; set; }
        public List<FSLVariable> Variables { get; set; }

		public FSLSamplerSet(string szName)
        {
            Name = szName;
            Variables = new List<FSLVariable>();
        }
    }
}
