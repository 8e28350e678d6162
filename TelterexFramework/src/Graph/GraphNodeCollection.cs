using System.Collections.Generic;

namespace Telterex.Framework.Graph
{
	public class GraphNodeCollection : List<IGraphNode>
	{
		/// <summary>The item with that ID, or null.</summary>
		public IGraphNode Find( int id )
		{
			return Find( item => item.ID == id );
		}
	}
}
