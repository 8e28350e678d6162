using System.Drawing;

namespace Telterex.Framework.Scrollables
{
	/// <summary>A row of a ScrollableTree or ScrollableList; it draws its own content.</summary>
	public interface IScrollableItem
	{
		void Draw( Graphics g, Rectangle bounds );
	}
}
