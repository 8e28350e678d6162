using System.Collections.Generic;

namespace Telterex.Framework.Layout
{
	public class LayoutManager : ILayoutManager
	{
		public LayoutManager()
		{
			LayoutFactory = new List<IMaker>();
		}

		public List<IMaker> LayoutFactory { get; private set; }
	}
}
