using System.Collections.Generic;
using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
	/// <summary>The makers of a category's modules.</summary>
	public class ModuleFactory : List<IMaker>
	{
	}
}
