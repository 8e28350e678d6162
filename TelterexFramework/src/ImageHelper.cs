using System.Drawing;

namespace Telterex.Framework
{
	public static class ImageHelper
	{
		/// <summary>An image of the given size filled with one colour.</summary>
		public static Image CreateSolidImage( Color color, int width, int height )
		{
			return CreateSolidImage( color, color, width, height );
		}

		/// <summary>An image of the given size, its left half filled with left and its right half with right.</summary>
		public static Image CreateSolidImage( Color left, Color right, int width, int height )
		{
			Bitmap image = new Bitmap( width, height );
			using ( Graphics g = Graphics.FromImage( image ) )
			using ( SolidBrush leftBrush = new SolidBrush( left ) )
			using ( SolidBrush rightBrush = new SolidBrush( right ) )
			{
				g.FillRectangle( leftBrush, 0, 0, width / 2, height );
				g.FillRectangle( rightBrush, width / 2, 0, width - width / 2, height );
			}
			return image;
		}
	}
}
