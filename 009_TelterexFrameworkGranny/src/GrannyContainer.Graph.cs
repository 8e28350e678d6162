/*
 * Owns a native dag and its memory arena and converts between them and an editor flow graph. Load
 * must run before PopulateGraph, which reads the dag it creates. PopulateGraph makes three passes:
 * it creates the editor nodes, then numbers their sockets and adds them to the graph, then wires
 * the input edges. StoreGraph replaces the dag with a new one and maps each editor node to a
 * native node. It then connects edges by socket position.
 */
using System.Collections.Generic;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny
{
    /// <summary>
    /// Editor graph to native dag and back. Editor node IDs are native node indices + 1; the root
    /// subgraph node stands for both the "Pose Output" node (its input slots, its editor position)
    /// and the "Pose Input" node (its output slots; position in InputXPos/InputYPos), which gets ID
    /// node count + 1. A node without a DataName (a nested subgraph) is stored as a subgraph node.
    /// </summary>
    partial class GrannyContainer
    {
        internal unsafe granny_dag2* get_dag()
        {
            return m_dag;
        }

        internal unsafe granny_dag2_node* get_node(int id)
        {
            // Editor IDs start at one, so id 1 maps to native node 0.
            return GrannyGetDag2Node(get_dag(), id - 1);
        }

        internal unsafe void Load(granny_dag2_info* info)
        {
            m_arena = GrannyNewMemoryArena();
            m_dag = GrannyNewDag2FromInfo(info, m_arena);
        }

        public virtual unsafe void PopulateGraph(IGraph graph)
        {
            IFlowGraph flow = (IFlowGraph)graph;
            granny_dag2* dag = get_dag();
            GrannyGraph gg = new GrannyGraph(dag, m_arena);
            gg.root = GrannyGetDag2Root(dag);
            // The extra slot at index NodeCount holds the Pose Input node. It stays null when the
            // root has no output slots.
            IGraphNode[] nodes = new IGraphNode[dag->NodeCount + 1];

            for (int i = 0; i < dag->NodeCount; i++)
            {
                granny_dag2_node* dnode = GrannyGetDag2Node(dag, i);
                string marker = GrannyGetDag2NodeTypeMarker(dnode);
                bool root = (dnode == gg.root);
                // A marker with no entry in m_dagmap becomes a generic subgraph node. The root
                // keeps its own marker.
                IGraphNode node = flow.CreateNode((root || m_dagmap.ContainsKey(marker)) ? marker : "GrannyFlowNodeSubgraph", i + 1);
                if (!root)
                    build_sockets(node, dnode);
                node.Location = new Vec2(dnode->EditorX, dnode->EditorY);
                string name = GrannyGetDag2NodeName(dnode);
                if (!string.IsNullOrEmpty(name))
                    node.Text = name;
                ((IGrannyNode)node).AcquireValues(new GrannyContainerNode(this, gg, dnode));
                nodes[i] = node;

                // For example, a root with 2 output slots in a 5-node dag gives an input node with
                // ID 6, stored in nodes[5].
                if (root && dnode->OutputSlotCount > 0)
                {
                    GrannyContainerNode values = new GrannyContainerNode(this, gg, dnode);
                    IGraphNode input = flow.CreateNode("GrannyFlowNodeInput", dag->NodeCount + 1);
                    input.Location = new Vec2(values.GetValue<int>("InputXPos"), values.GetValue<int>("InputYPos"));
                    ((IGrannyNode)input).AcquireValues(values);
                    nodes[dag->NodeCount] = input;
                }
            }

            foreach (IGraphNode node in nodes)
            {
                if (node == null)
                    continue;
                // Socket IDs are renumbered 1..Count in socket order on every node.
                for (int s = 0; s < node.Sockets.Count; s++)
                    node.Sockets[s].ID = s + 1;
                graph.Nodes.Add(node);
            }

            for (int i = 0; i < dag->NodeCount; i++)
            {
                granny_dag2_node* dnode = GrannyGetDag2Node(dag, i);
                GraphSocketCollection inputs = ((IFlowGraphNode)nodes[i]).InputSockets;
                for (int j = 0; j < dnode->InputSlotCount && j < inputs.Count; j++)
                {
                    granny_dag2_input_edge* edge = dnode->InputSlots + j;
                    // Input slots with a negative source node get no connection.
                    if (edge->SourceNode < 0)
                        continue;
                    // Edges from the root come out of its output slots, which the editor shows on
                    // the Pose Input node. So the source is redirected to nodes[NodeCount].
                    IGraphNode source = (GrannyGetDag2Node(dag, edge->SourceNode) == gg.root) ? nodes[dag->NodeCount] : nodes[edge->SourceNode];
                    GraphSocketCollection outputs = (source != null) ? ((IFlowGraphNode)source).OutputSockets : null;
                    // An edge whose source has no editor node, or whose output index is past the
                    // source's output sockets, is dropped.
                    if (outputs != null && edge->SourceOutput < outputs.Count)
                        ((IFlowGraphSocket)inputs[j]).Connect(source, outputs[edge->SourceOutput]);
                }
            }
        }

        public virtual unsafe void StoreGraph(IGraph graph)
        {
            // m_arena and m_dag are replaced here, so pointers taken earlier from get_dag or
            // get_node refer to the old dag.
            Free();
            m_arena = GrannyNewMemoryArena();
            m_dag = GrannyNewDagInPlace(GrannyMemoryArenaPush(m_arena, 32));
            GrannyGraph gg = new GrannyGraph(m_dag, m_arena);
            gg.root = GrannyNewSubgraphNode(m_dag, m_arena);
            GrannySetDag2Root(m_dag, gg.root);

            foreach (IGraphNode node in graph.Nodes)
            {
                // The root is the default, so both the input and output nodes write onto it,
                // matching how PopulateGraph splits the root.
                granny_dag2_node* dnode = gg.root;
                GrannyContainerNode values;
                // The input node keeps only its position and output slots on the root.
                if (IsInputNode(node))
                {
                    values = new GrannyContainerNode(this, gg, dnode);
                    values.SetValue<int>("InputXPos", (int)node.Location.X);
                    values.SetValue<int>("InputYPos", (int)node.Location.Y);
                    values.SyncOutputs(node);
                }
                else
                {
                    if (!IsOutputNode(node))
                    {
                        DataNameAttribute attr = ReflectionHelper.GetAttribute<DataNameAttribute>(node);
                        // The DataName picks the m_dagmap factory. A node without one becomes a
                        // subgraph node.
                        dnode = (attr != null) ? m_dagmap[attr.Name](m_dag, m_arena) : GrannyNewSubgraphNode(m_dag, m_arena);
                    }
                    GrannySetDag2NodeEditorData(dnode, node.Text, node.Location.X, node.Location.Y);
                    values = new GrannyContainerNode(this, gg, dnode);
                    values.SyncInputs(node);
                    // The root's output slots belong to the input node, so the output node syncs
                    // only inputs.
                    if (!IsOutputNode(node))
                        values.SyncOutputs(node);
                }
                ((IGrannyNode)node).ApplyValues(values);
                // Both the input and output nodes map to the root handle, so edges from the input
                // node start at the root.
                gg.nodeMap[node] = new GrannyGraph.NodeHandle(dnode);
            }

            foreach (IGraphNode node in graph.Nodes)
            {
                GraphSocketCollection inputs = ((IFlowGraphNode)node).InputSockets;
                for (int j = 0; j < inputs.Count; j++)
                {
                    IFlowGraphSocket socket = (IFlowGraphSocket)inputs[j];
                    GrannyGraph.NodeHandle source;
                    // Unconnected inputs are skipped, and so are sources not among this graph's
                    // nodes.
                    if (socket.Node == null || !gg.nodeMap.TryGetValue(socket.Node, out source))
                        continue;
                    // The native output slot is the source socket's position in its OutputSockets
                    // list, not its ID.
                    int output = ((IFlowGraphNode)socket.Node).OutputSockets.IndexOf(socket.OutputSocket);
                    // Input slot j is the socket's position among this node's InputSockets.
                    GrannyConnectDag2Input(gg.nodeMap[node].node, j, source.node, output);
                }
            }
        }
    }
}
