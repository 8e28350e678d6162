using System;

namespace Telterex.Framework
{
	/// <summary>Marks a property that reflection-based serializers skip.</summary>
	[AttributeUsage( AttributeTargets.All )]
	public class NoSerializeAttribute : Attribute
	{
	}
}
