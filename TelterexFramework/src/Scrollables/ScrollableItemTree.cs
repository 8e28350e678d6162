using System.Drawing;

namespace Telterex.Framework.Scrollables
{
	/// <summary>
	/// A tree row showing an image and Text; on a timeline its Keys are drawn across the row, with
	/// a marker line at MarkTime while ShowMarkTime is set.
	/// </summary>
	public class ScrollableItemTree : IScrollableItem
	{
		public ScrollableItemTree( string text, Font font )
		{
			Text = text;
			Font = font;
			Keys = new ListEvent<IKey>();
		}

		public string Text { get; set; }
		public Font Font { get; set; }
		public Image Image { get; set; }

		/// <summary>Its children are shown until the user expands or collapses its row.</summary>
		public bool Visible { get; set; }

		public ListEvent<IKey> Keys { get; private set; }
		public float MarkTime { get; set; }
		public bool ShowMarkTime { get; set; }

		public virtual void Draw( Graphics g, Rectangle bounds )
		{
			ScrollableItemText.DrawRow( g, bounds, Image, Text, Font, SystemColors.WindowText );
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
