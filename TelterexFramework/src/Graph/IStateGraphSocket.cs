namespace Telterex.Framework.Graph
{
	/// <summary>A transition from its owner state to Node, guarded by its nubs.</summary>
	public interface IStateGraphSocket : IGraphSocket
	{
		IGraphNode Node { get; }
		int ConnectNodeID { get; set; }
		bool Bidirectional { get; set; }
		Factory<IGraphNub> NubFactory { get; }

		void Connect( IGraphNode node );
		void Disconnect();
		IGraphNub CreateNub();
	}
}
