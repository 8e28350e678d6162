using System.Drawing;
using System.Drawing.Imaging;

namespace Telterex.Framework
{
	public static class DrawingHelper
	{
		/// <summary>Draws an image at its own size; a null image draws nothing.</summary>
		public static void DrawImage( Graphics g, Image image, float x, float y )
		{
			if ( image != null )
				g.DrawImage( image, x, y, image.Width, image.Height );
		}

		/// <summary>Draws an image at its own size with each pixel's colour multiplied by tint (alpha kept).</summary>
		public static void DrawImage( Graphics g, Image image, int x, int y, Color tint )
		{
			if ( image == null )
				return;
			ColorMatrix matrix = new ColorMatrix();
			matrix.Matrix00 = tint.R / 255f;
			matrix.Matrix11 = tint.G / 255f;
			matrix.Matrix22 = tint.B / 255f;
			using ( ImageAttributes attributes = new ImageAttributes() )
			{
				attributes.SetColorMatrix( matrix );
				g.DrawImage( image, new Rectangle( x, y, image.Width, image.Height ), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes );
			}
		}
	}
}
