using System.Windows.Forms;

namespace Telterex.Framework.Layout
{
	/// <summary>A window the layout manager keeps: its form.</summary>
	public interface ILayoutWindow
	{
		Form LayoutForm { get; }
	}
}
