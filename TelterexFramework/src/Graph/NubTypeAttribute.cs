/*
 * Attaches a NubType to a nub class: condition, control or event.
 */
using System;

namespace Telterex.Framework.Graph
{
	[AttributeUsage( AttributeTargets.Class )]
	public class NubTypeAttribute : Attribute
	{
		public NubTypeAttribute( NubType type )
		{
			Type = type;
		}

		public NubType Type { get; private set; }
	}
}
