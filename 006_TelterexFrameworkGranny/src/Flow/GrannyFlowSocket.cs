/*
 * Represents a socket on a Granny flow node and records which node, and which output socket on
 * that node, feeds it. The connection can be set directly through Connect and Disconnect, or
 * rebuilt from stored IDs through ConnectNodeID and ConnectSocketID. Those IDs are resolved
 * against the graph that owns this socket's node.
 */
using System;
using Telterex.Framework.Graph;
using System.ComponentModel;

namespace Telterex.Framework.Granny.Flow
{
    class GrannyFlowSocket : IGraphSocket, IFlowGraphSocket
    {
        /// <summary>
        /// The node feeding this socket, null while unconnected.
        /// </summary>
        IGraphNode node;
        /// <summary>
        /// The socket on that node that supplies the value; it is only meaningful together with
        /// node.
        /// </summary>
        IGraphSocket outputSocket;

        public GrannyFlowSocket(IGraphNode owner, Type type, string name, FlowGraphSocketType flowType)
        {
            Owner = owner;
            SocketType = type;
            Name = name;
            FlowType = flowType;
        }

        #region IGraphSocket Members

        public GraphNubCollection Nubs { get; private set; }

        /// <summary>
        /// Backpointer to node owner
        /// </summary>
        public IGraphNode Owner { get; private set; }
        /// <summary>
        /// Unique identifier
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Type of sockets based on flow
        /// </summary>
        public FlowGraphSocketType FlowType { get; private set; }
        /// <summary>
        /// User data
        /// </summary>
        [NoSerialize]
        public object Tag { get; set; }

        #endregion

        /// <summary>
        /// Name of this socket
        /// </summary>
        public string Name { get; set; }

        #region IFlowGraphSocket Members

        [Browsable(false)]
        public int ConnectNodeID
        {
            // Reports 0 while unconnected.
            get { return (node == null) ? 0 : node.ID; }
            set
            {
                // Resolves the ID among the nodes of the graph that owns this socket's node.
                node = Owner.Owner.Nodes.Find(value);
            }
        }

        [Browsable(false)]
        public int ConnectSocketID
        {
            get { return (outputSocket == null) ? 0 : outputSocket.ID; }
            // Resolves within the node chosen by ConnectNodeID, so ConnectNodeID must be set
            // first; while no node is connected, the socket reference becomes null.
            set { outputSocket = (node != null) ? node.Sockets.Find(value) : null; }
        }

        public void Connect(IGraphNode node, IGraphSocket socket)
        {
            this.node = node;
            this.outputSocket = socket;
        }

        /// <summary>
        /// Clears both references together so Node and OutputSocket stay in step.
        /// </summary>
        public void Disconnect()
        {
            this.node = null;
            this.outputSocket = null;
        }

        public IGraphNode Node { get { return node; } }
        public IGraphSocket OutputSocket { get { return outputSocket; } }
        public Type SocketType { get; private set; }

        #endregion
    }
}
