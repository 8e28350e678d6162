using System;

namespace Telterex.Framework.Graph
{
	/// <summary>Marks a node with editable entries; Minimum is the fewest entries it may keep.</summary>
	[AttributeUsage( AttributeTargets.Class )]
	public class DynamicEntriesAttribute : Attribute
	{
		public DynamicEntriesAttribute( DynamicEntriesStyle style, int minimum = 0 )
		{
			Style = style;
			Minimum = minimum;
		}

		public DynamicEntriesStyle Style { get; private set; }
		public int Minimum { get; private set; }
	}
}
