using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>Two panels with a movable splitter.</summary>
	public class SplitterControl : SplitContainer
	{
		/// <summary>The splitter position; 0 or less (no stored setting yet) keeps the current one.</summary>
		public new int SplitterDistance
		{
			get { return base.SplitterDistance; }
			set { if ( value > 0 ) base.SplitterDistance = value; }
		}
	}
}
