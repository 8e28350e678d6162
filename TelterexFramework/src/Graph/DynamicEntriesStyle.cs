using System;

namespace Telterex.Framework.Graph
{
	/// <summary>Where entries of a dynamic-entries node can be edited: its context menu, or by the user on the node.</summary>
	[Flags]
	public enum DynamicEntriesStyle
	{
		Context = 0x1,
		User = 0x2
	}
}
