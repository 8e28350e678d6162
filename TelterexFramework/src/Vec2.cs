/*
 * A mutable vector of two floats; ToString gives "X, Y" in the current culture, and Empty is zero.
 */
namespace Telterex.Framework
{
	public struct Vec2
	{
		public float X;
		public float Y;

		public Vec2( float x, float y )
		{
			X = x;
			Y = y;
		}

		public static Vec2 Empty { get { return new Vec2( 0, 0 ); } }

		public override string ToString()
		{
			return string.Format( "{0}, {1}", X, Y );
		}
	}
}
