using System.Drawing;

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
	}
}
