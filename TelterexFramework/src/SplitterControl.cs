using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>Two panels with a movable splitter.</summary>
	public class SplitterControl : SplitContainer
	{
	}
}
