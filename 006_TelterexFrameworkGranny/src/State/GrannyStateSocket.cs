/*
 * Represents one transition socket on a state node, pointing at the target state and carrying the
 * condition nubs that govern it. The target is set by Connect or restored from a stored node ID.
 * New conditions are drawn from the typed nub factory held by the shared GrannyContext.
 */
using System;
using Telterex.Framework.Graph;
using System.ComponentModel;

namespace Telterex.Framework.Granny.State
{
    class GrannyStateSocket : IGraphSocket, IStateGraphSocket
    {
        public GrannyStateSocket(IGraphNode owner)
        {
            Owner = owner;
            // Each socket starts with an empty set of nubs.
            Nubs = new GraphNubCollection();
        }

        #region IGraphSocket

        [Browsable(false)]
        public GraphNubCollection Nubs { get; private set; }
        [Browsable(false)]
        public IGraphNode Owner { get; private set; }
        [ReadOnly(true)]
        [Category("Data")]
        public int ID { get; set; }

        #endregion

        #region IGraphStateSocket

        [Description("Evaluation order of this connection (lower numbers get executed first)")]
        [Category("Behavior")]
        public int Order { get; set; }

        #endregion

        #region ITagProvider

        [NoSerialize]
        [Browsable(false)]
        public object Tag { get; set; }

        #endregion

        #region IGraphFlowSocket

        [Browsable(false)]
        public int ConnectNodeID
        {
            get { return (Node == null) ? 0 : Node.ID; }
            set
            {
                // Resolves the ID among the nodes of the graph that owns this socket's node; the
                // getter reports 0 while unconnected.
                Node = Owner.Owner.Nodes.Find(value);
            }
        }

        [Category("Behavior")]
        [Description("Set to true for the connection to support flow in both directions")]
        public bool Bidirectional { get; set; }

        public void Connect(IGraphNode node)
        {
            Node = node;
        }

        public void Disconnect()
        {
            Node = null;
        }

        [Browsable(false)]
        public IGraphNode Node { get; private set; }

        #endregion

        public IGraphNub CreateNub()
        {
            // Only typed conditions from NubFactory can be created, so this untyped path always
            // throws.
            throw new NotSupportedException("Creation of untyped conditons not supported");
        }

        /// <summary>
        /// The factory is fetched from the context on each read rather than held by the socket.
        /// </summary>
        [Browsable(false)]
        public Factory<IGraphNub> NubFactory { get { return Context.Get<GrannyContext>().NubFactory; } }
    }
}
