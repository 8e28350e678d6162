using System.Collections.Generic;

namespace Telterex.Framework.Layout
{
	public interface ILayoutManager
	{
		/// <summary>Makers of the windows a layout can hold.</summary>
		List<IMaker> LayoutFactory { get; }
	}
}
