/*
 * Builds the editor model of a Granny animation flow graph: it owns the node collection, a factory
 * of makers for every flow node kind, and the optional service provider that nodes reach through
 * their graph. CreateNode asks the factory for a node of the named kind, passing this graph as the
 * creation argument, and then stamps the requested ID on the result. RemoveLinks keeps links
 * consistent when a node goes away by cutting both the node's own inputs and any input on another
 * node that points at it.
 */
using System;
using System.Windows.Forms;
using Telterex.Framework.Graph;
using Telterex.Framework;

namespace Telterex.Framework.Granny.Flow
{
    public class GrannyFlowGraph : IGraph, IUniqueID, ITagProvider, IServiceProviderProvider, IFlowGraph
    {
        public GrannyFlowGraph()
        {
            Nodes = new GraphNodeCollection();

            // Setup factory
            NodeFactory = new Factory<IGraphNode>();
            // Each maker captures this graph, so nodes built through its parameterless Make
            // receive it as their owner.
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeSubgraph>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeBlend>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeAnimation>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeScalar>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeScaleOffset>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeTimeShift>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeSelection>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeSequence>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeOutput>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeInput>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeTrackMask>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeScalarCallback>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeLayer>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeScalarSelect>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeBlockCurve>(this));
            NodeFactory.Add(new NodeMaker<Nodes.GrannyFlowNodeScalarSwitch>(this));

            // Orders the makers alphabetically by the display name ReflectionHelper reports for
            // each node type, using culture-sensitive String.Compare, so listings come out sorted
            // rather than in registration order.
            NodeFactory.Sort((a, b) => { return String.Compare(ReflectionHelper.GetDisplayName(a.Type), ReflectionHelper.GetDisplayName(b.Type)); });
        }
         
        /// <summary>
        /// Wraps one node type T for the factory. Make() forwards the captured owner as the only
        /// constructor argument, and Make(args) hands args straight to Activator.CreateInstance, so
        /// T needs a public constructor matching them, such as the (IGraph owner) constructor the
        /// node classes declare.
        /// </summary>
        class NodeMaker<T> : IMaker where T : IGraphNode
        {
            IGraph owner;
            public NodeMaker(IGraph owner) { this.owner = owner; }
            public object Make() { return Make(owner); }
            public object Make(params object[] args) { return Activator.CreateInstance(typeof(T), args); }
            public string Name
            {
                get
                {
                    // Name prefers the DataName attribute: GrannyFlowNodeBlend yields
                    // "TypeMarker_NodeDataBlend", while GrannyFlowNodeSubgraph, which has none,
                    // yields its class name "GrannyFlowNodeSubgraph".
                    DataNameAttribute attrib = ReflectionHelper.GetAttribute<DataNameAttribute>(Type);
                    return (attrib != null) ? attrib.Name : typeof(T).Name;
                }
            }
            public Type Type { get { return typeof(T); } }
        }

        #region IGraph Members

        public GraphNodeCollection Nodes { get; private set; }

        /// <summary>
        /// Called to remove all links involving the node
        /// </summary>
        public void RemoveLinks(IGraphNode node)
        {
            // The cast throws InvalidCastException if the node is not a flow node.
            IFlowGraphNode fnode = (IFlowGraphNode)node;
            // Disconnect all input sockets
            foreach (IFlowGraphSocket socket in fnode.InputSockets)
            {
                // Cuts everything that feeds the removed node itself.
                socket.Disconnect();
            }
            // Find all links at input sockets of all nodes
            foreach (IFlowGraphNode rnode in Nodes)
            {
                // Input sockets record the node that feeds them, so finding every consumer of the
                // removed node means scanning each node's inputs. For example, if B feeds A, A's
                // input socket has Node == B and is cleared here.
                foreach (IFlowGraphSocket socket in rnode.InputSockets)
                {
                    if (socket.Node == node)
                    {
                        // Ensure all connections to this node are cut
                        socket.Disconnect();
                    }
                }
            }
        }

        /// <summary>
        /// ID of this graph
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Tag information
        /// </summary>
        public object Tag { get; set; }

        public Factory<IGraphNode> NodeFactory { get; private set; }

        /// <summary>
        /// Called to create an instance of a node
        /// </summary>
        public IGraphNode CreateNode(string type)
        {
            // Passes 0 as the ID.
            return CreateNode(type, 0);
        }

        /// <summary>
        /// Create a node with a specific ID
        /// </summary>
        public IGraphNode CreateNode(string type, int id)
        {
            // Make and set ID
            IGraphNode node = (IGraphNode)NodeFactory.Make(type, this);
            // A null result from the factory is returned as is, without an ID.
            if (node != null) node.ID = id;
            return node;
        }

        public System.IServiceProvider ServiceProvider { get; set; }

        public T GetService<T>()
        {
            if (ServiceProvider != null)
            {
                // Returns default(T) when no provider is set; otherwise the provider's result is
                // cast to T.
                return (T)ServiceProvider.GetService(typeof(T));
            }
            return default(T);
        }
   
        #endregion

    }
}
