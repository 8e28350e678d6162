/*
 * A plain list of the nubs attached to a socket.
 */
using System.Collections.Generic;

namespace Telterex.Framework.Graph
{
	public class GraphNubCollection : List<IGraphNub>
	{
	}
}
