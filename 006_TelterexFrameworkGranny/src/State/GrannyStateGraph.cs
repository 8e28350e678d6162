/*
 * Models a Granny state machine graph: it owns the states, creates new state nodes bound to
 * itself, records the default state and hands out services from an optional provider. RemoveLinks
 * drops a state's transitions in both directions, deleting the sockets rather than only
 * disconnecting them.
 */
using System;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny.State
{
    public class GrannyStateGraph : IGraph, IUniqueID, ITagProvider, IServiceProviderProvider, IStateGraph
    {
        public GrannyStateGraph()
        {
            Nodes = new GraphNodeCollection();
        }

        #region IGraph

        public GraphNodeCollection Nodes { get; private set; }

        #endregion

        #region IUniqueID

        public int ID { get; set; }

        #endregion

        #region ITagProvider

        public object Tag { get; set; }

        #endregion

        #region IStateGraph

        public IGraphNode CreateNode()
        {
            // The new node points back at this graph but is not added to Nodes here.
            return new GrannyStateNode(this);
        }

        public IGraphNode DefaultState { get; set; }

        #endregion

        public System.IServiceProvider ServiceProvider { get; set; }

        public T GetService<T>()
        {
            if (ServiceProvider != null)
            {
                return (T)ServiceProvider.GetService(typeof(T));
            }
            return default(T);
        }

        public void RemoveLinks(IGraphNode node)
        {
            if (node != null)
            {
                // Disconnect all input sockets
                foreach (IStateGraphSocket socket in node.Sockets)
                {
                    socket.Disconnect();
                }
                // Clear all sockets for this node
                node.Sockets.Clear();

                // Find all links to this node throughout graph
                foreach (var other in node.Owner.Nodes)
                {
                    if (other != node)
                    {
                        // Matches are collected first and removed after the loop, since removing
                        // them inside the foreach would change the collection being enumerated.
                        var remove = new System.Collections.Generic.List<IGraphSocket>();
                        foreach (IStateGraphSocket otherSocket in other.Sockets)
                        {
                            if (otherSocket.Node == node)
                            {
                                otherSocket.Disconnect();
                                remove.Add((IGraphSocket)otherSocket);
                            }
                        }
                        other.Sockets.RemoveAll(acc => remove.Contains(acc));
                    }
                }
            }
        }
    }
}
