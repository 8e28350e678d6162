using System;

namespace Telterex.Framework
{
	/// <summary>A lower bound (e.g. the count of required parameters).</summary>
	[AttributeUsage( AttributeTargets.All )]
	public class MinValueAttribute : Attribute
	{
		public MinValueAttribute( int value )
		{
			Value = value;
		}

		public int Value { get; private set; }
	}
}
