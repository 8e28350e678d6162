/*
 * Base class for nodes in the Granny flow graph editor. Every socket is kept in Sockets and also
 * in either InputSockets or OutputSockets, so Add and RemoveSocketIndex update both collections
 * together. Derived nodes copy their settings from an IGrannyAnimGraphNode in AcquireValues and
 * write them back in ApplyValues. The base class holds the shared editor state: owner graph,
 * location, text, ID and a Tag marked NoSerialize.
 */
using Telterex.Framework.Graph;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Telterex.Framework.Granny.Flow.Nodes
{
    public abstract class GrannyFlowNode : IGraphNode, IUniqueID, ITagProvider, Telterex.Framework.Graph.IFlowGraphNode, IGrannyNode
    {
        public abstract void AcquireValues(IGrannyAnimGraphNode node);

        public abstract void ApplyValues(IGrannyAnimGraphNode node);

        public GrannyFlowNode(IGraph owner)
        {
            Owner = owner;
            Sockets = new GraphSocketCollection();
            InputSockets = new GraphSocketCollection();
            OutputSockets = new GraphSocketCollection();
            // Text starts as the same display name that TypeID reports; because ToString is
            // virtual, a derived override would run here before the derived constructor body.
            Text = ToString();
        }

        public override string ToString()
        {
            return ReflectionHelper.GetDisplayName(this);
        }

        [Browsable(false)]
        public GraphSocketCollection Sockets { get; private set; }

        [Browsable(false)]
        public Vec2 Location { get; set; }

        [Description("User-defined name of the selected node(s)")]
        [Category("Appearance")]
        public string Text { get; set; }

        [Browsable(false)]
        public IGraph Owner { get; private set; }

        /// <summary>
        /// Read-only in the property grid but still settable from code.
        /// </summary>
        [Category("Appearance")]
        [ReadOnly(true)]
        public int ID
        {
            get;
            set;
        }

        [DisplayName("Type")]
        [Category("Appearance")]
        public string TypeID { get { return ReflectionHelper.GetDisplayName(this); } }

        [Browsable(false)]
        [NoSerialize]
        public object Tag { get; set; }

        #region IFlowGraphNode

        [Browsable(false)]
        public GraphSocketCollection InputSockets { get; private set; }

        [Browsable(false)]
        public GraphSocketCollection OutputSockets { get; private set; }

        public IGraphSocket Add(string name, Type socketType, FlowGraphSocketType type)
        {
            // Sockets added through this overload get ID 0.
            return Add(name, socketType, type, 0);
        }

        public IGraphSocket Add(string name, Type socketType, FlowGraphSocketType type, int id)
        {
            IGraphSocket socket = new GrannyFlowSocket(this, socketType, name, type);

            socket.ID = id;

            Sockets.Add(socket);

            // Any type other than Input is filed among the outputs.
            GraphSocketCollection sockets = (type == FlowGraphSocketType.Input) ? InputSockets : OutputSockets;
            sockets.Add(socket);
            return socket;
        }

        /// <summary>
        /// Check if a socket belongs to the input sockets or, for any other type, the output sockets.
        /// </summary>
        /// <param name="socket">the socket being checked</param>
        /// <param name="type">input or output</param>
        /// <returns>true if the socket is in the matching collection</returns>
        public bool IsOfType(IGraphSocket socket, FlowGraphSocketType type)
        {
            if (type == FlowGraphSocketType.Input)
            {
                return InputSockets.Contains(socket);
            }

            return OutputSockets.Contains(socket);
        }

        /// <summary>
        /// Find a socket with a given name
        /// </summary>
        /// <param name="name">the name to search for</param>
        /// <returns>the socket if found</returns>
        public IGraphSocket Find(string name)
        {
            foreach (IGraphSocket socket in Sockets)
            {
                // string.Compare without options is culture-sensitive and case-sensitive; the
                // first match in Sockets order wins.
                if (string.Compare(((IFlowGraphSocket)socket).Name, name) == 0)
                {
                    return socket;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes a socket at an index
        /// </summary>
        /// <param name="index">the index to remove</param>
        /// <param name="type">input or output</param>
        public void RemoveSocketIndex(int index, FlowGraphSocketType type)
        {
            // The index counts within the input or output collection, not within Sockets; an
            // out-of-range index is ignored without error.
            GraphSocketCollection sockets = (type == FlowGraphSocketType.Input) ? InputSockets : OutputSockets;

            if (index < 0 || index >= sockets.Count)
            {
                return;
            }

            IGraphSocket socket = sockets[index];

            // Removing from both collections keeps Sockets in step with the typed lists.
            sockets.Remove(socket);
            Sockets.Remove(socket);
        }

        #endregion
    }
}
