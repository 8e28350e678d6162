/*
 * Draws a caption bar entirely in OnPaint: changing Caption, Image or Transparent invalidates the
 * control, and painting places the image at the left, vertically centred, then the caption in bold
 * in the remaining width, cut with an ellipsis when it doesn't fit.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>A caption bar: an image (Transparent is its key colour) followed by bold text.</summary>
	public class CaptionControl : UserControl
	{
		string caption = "";
		Image image;
		Color transparent = Color.Magenta;

		public CaptionControl()
		{
			// Double-buffered user painting avoids flicker, and ResizeRedraw repaints on resize so
			// the trimming follows the width.
			SetStyle( ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true );
		}

		[Category( "Appearance" )]
		public string Caption
		{
			get { return caption; }
			// Null is stored as empty text so OnPaint always has a string to draw.
			set { caption = value ?? ""; Invalidate(); }
		}

		[Category( "Appearance" )]
		public Image Image
		{
			get { return image; }
			set { image = value; Invalidate(); }
		}

		[Category( "Appearance" )]
		public Color Transparent
		{
			get { return transparent; }
			set { transparent = value; Invalidate(); }
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			Rectangle area = ClientRectangle;
			int x = area.Left + 4;
			if ( image != null )
			{
				// The image is copied for each paint so MakeTransparent changes only the copy, not
				// the caller's Image.
				using ( Bitmap bitmap = new Bitmap( image ) )
				{
					bitmap.MakeTransparent( transparent );
					e.Graphics.DrawImage( bitmap, x, area.Top + ( area.Height - bitmap.Height ) / 2, bitmap.Width, bitmap.Height );
					x += bitmap.Width + 4;
				}
			}
			using ( Font font = new Font( Font, FontStyle.Bold ) )
			using ( StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter } )
			using ( Brush brush = new SolidBrush( ForeColor ) )
				e.Graphics.DrawString( caption, font, brush, new RectangleF( x, area.Top, area.Right - x, area.Height ), format );
		}
	}
}
