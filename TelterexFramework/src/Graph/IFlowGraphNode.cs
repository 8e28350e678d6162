/*
 * A flow graph node keeping its sockets in separate input and output collections, with adding,
 * finding by name and removing by index per direction.
 */
using System;

namespace Telterex.Framework.Graph
{
	public interface IFlowGraphNode : IGraphNode
	{
		GraphSocketCollection InputSockets { get; }
		GraphSocketCollection OutputSockets { get; }

		IGraphSocket Add( string name, Type socketType, FlowGraphSocketType type );
		IGraphSocket Add( string name, Type socketType, FlowGraphSocketType type, int id );
		bool IsOfType( IGraphSocket socket, FlowGraphSocketType type );
		IGraphSocket Find( string name );
		void RemoveSocketIndex( int index, FlowGraphSocketType type );
	}
}
