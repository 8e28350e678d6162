/*
 * A list row that draws an optional image and one line of text. It shows its text in the window
 * color, or its caption in gray while ShowCaption is set, and can draw a dark line along its
 * bottom edge. DrawRow holds the shared layout, and ScrollableItemTree draws its rows with it too.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework.Scrollables
{
	/// <summary>A list row showing an image and its text, or its caption when ShowCaption is set.</summary>
	public class ScrollableItemText : IScrollableItem
	{
		readonly string caption;
		readonly string text;
		readonly Font font;

		public ScrollableItemText( string caption, string text, Font font )
		{
			this.caption = caption;
			this.text = text;
			this.font = font;
		}

		public bool ShowCaption { get; set; }

		/// <summary>Draws a line under the row.</summary>
		public bool ShowHardLine { get; set; }

		public object Tag { get; set; }
		public Image Image { get; set; }

		public void Draw( Graphics g, Rectangle bounds )
		{
			DrawRow( g, bounds, Image, ShowCaption ? caption : text, font, ShowCaption ? SystemColors.GrayText : SystemColors.WindowText );
			if ( ShowHardLine )
				g.DrawLine( SystemPens.ControlDark, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1 );
		}

		/// <summary>
		/// Text starts 2 pixels in, or 20 pixels in after an image. A null text draws as empty.
		/// NoPrefix keeps '&amp;' literal, and EndEllipsis cuts text that does not fit.
		/// </summary>
		internal static void DrawRow( Graphics g, Rectangle bounds, Image image, string text, Font font, Color color )
		{
			int x = bounds.Left + 2;
			if ( image != null )
			{
				// The image is always scaled to 16x16 and centered vertically. In a 20-pixel row
				// it sits at Top + 2.
				g.DrawImage( image, x, bounds.Top + ( bounds.Height - 16 ) / 2, 16, 16 );
				x += 18;
			}
			TextRenderer.DrawText( g, text ?? "", font, new Rectangle( x, bounds.Top, bounds.Right - x, bounds.Height ), color,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix );
		}
	}
}
