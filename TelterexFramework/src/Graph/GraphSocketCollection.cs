using System.Collections.Generic;

namespace Telterex.Framework.Graph
{
	public class GraphSocketCollection : List<IGraphSocket>
	{
		/// <summary>The item with that ID, or null.</summary>
		public IGraphSocket Find( int id )
		{
			return Find( item => item.ID == id );
		}
	}
}
