using System;

namespace Telterex.Framework
{
	/// <summary>The name shown to users for a type or enum value.</summary>
	[AttributeUsage( AttributeTargets.All )]
	public class FriendlyNameAttribute : Attribute
	{
		public FriendlyNameAttribute( string name )
		{
			Name = name;
		}

		public string Name { get; private set; }
	}
}
