using System;

namespace Telterex.Framework.Graph
{
	/// <summary>An input socket linked to one output socket (OutputSocket) of another node (Node).</summary>
	public interface IFlowGraphSocket : IGraphSocket
	{
		string Name { get; set; }
		FlowGraphSocketType FlowType { get; }
		int ConnectNodeID { get; set; }
		int ConnectSocketID { get; set; }
		IGraphNode Node { get; }
		IGraphSocket OutputSocket { get; }
		Type SocketType { get; }

		void Connect( IGraphNode node, IGraphSocket socket );
		void Disconnect();
	}
}
