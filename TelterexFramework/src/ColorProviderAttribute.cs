using System;
using System.Drawing;

namespace Telterex.Framework
{
	/// <summary>The colour a type is drawn with.</summary>
	[AttributeUsage( AttributeTargets.All )]
	public class ColorProviderAttribute : Attribute
	{
		public ColorProviderAttribute( int r, int g, int b )
		{
			Color = Color.FromArgb( r, g, b );
		}

		public Color Color { get; private set; }
	}
}
