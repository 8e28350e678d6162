using System;

namespace Telterex.Framework
{
	/// <summary>Marks an asset type of which a document holds at most one.</summary>
	[AttributeUsage( AttributeTargets.All )]
	public class UniqueAttribute : Attribute
	{
	}
}
