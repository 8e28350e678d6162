using System.Drawing;

namespace Telterex.Framework.Graph
{
	/// <summary>A node that paints its own value in the node body.</summary>
	public interface IFlowGraphCustomValue
	{
		void PaintCustomValue( Graphics g, RectangleF bounds, Font font, StringFormat sf );
	}
}
