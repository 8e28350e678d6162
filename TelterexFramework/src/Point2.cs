/*
 * A mutable pair of integer coordinates that prints as "X, Y", e.g. "3, 4".
 */
namespace Telterex.Framework
{
	public struct Point2
	{
		public int X;
		public int Y;

		public Point2( int x, int y )
		{
			X = x;
			Y = y;
		}

		public override string ToString()
		{
			return string.Format( "{0}, {1}", X, Y );
		}
	}
}
