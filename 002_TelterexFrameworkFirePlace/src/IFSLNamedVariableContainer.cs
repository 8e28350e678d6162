/*
 * The common shape of constant and sampler sets: a name plus a list of variables.
 */
using System.Collections.Generic;

namespace Telterex.Framework.FirePlace
{
	public interface IFSLNamedVariableContainer
	{
		string Name { get; set; }
		List<FSLVariable> Variables { get; set; }
	}
}
