using System;

namespace Telterex.Framework.Layout
{
	/// <summary>The name under which the layout manager keeps a window type.</summary>
	[AttributeUsage( AttributeTargets.Class )]
	public class LayoutWindowAttribute : Attribute
	{
		public LayoutWindowAttribute( string name )
		{
			Name = name;
		}

		public string Name { get; private set; }
	}
}
