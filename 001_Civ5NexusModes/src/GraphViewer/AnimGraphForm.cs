using System;
using System.ComponentModel;
using System.Windows.Forms;

using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;
using Telterex.Framework.Granny.Flow;

namespace Civ5NexusModes.GraphViewer
{
    /// <summary>
    /// Editor window for animation graphs (.dge): each node with its input and output sockets and
    /// the link into each input. A node is moved, an input linked to an output of the same type on
    /// another node or unlinked, and a node's values are edited in the property grid.
    /// </summary>
    [AssetType(".dge")]
    [DisplayName("AnimGraph")]
    [ImageProvider(typeof(Resources.ResourceTag), "animgraph.png")]
    [Filter("Animation Graphs (*.dge)|*.dge|All Files (*.*)|*.*")]
    [Telterex.Framework.Layout.LayoutWindow("AnimGraph")]
    public class AnimGraphForm : GraphEditorForm
    {
        readonly ToolStripDropDownButton buttonLink = new ToolStripDropDownButton("Link");

        public AnimGraphForm()
            : base("Animation Graph")
        {
            buttonLink.ToolTipText = "Link the selected input to an output";
            buttonLink.DropDownOpening += buttonLink_DropDownOpening;
            AddEditItem(buttonLink);
            AddEditItem(new ToolStripButton("Unlink", null, buttonUnlink_Click) { ToolTipText = "Cut the link into the selected input" });
        }

        /// <summary>As 006 makes an empty .dge: the pose output alone, at (200, 0).</summary>
        protected override IGraph CreateGraph()
        {
            GrannyFlowGraph graph = new GrannyFlowGraph { ServiceProvider = this };
            IGraphNode output = graph.CreateNode("TypeMarker_NodeDataSubgraph");
            output.Location = new Vec2(200, 0);
            graph.Nodes.Add(output);
            return graph;
        }

        protected override IGraph LoadGraph(string path)
        {
            return Context.Get<IGrannyLoader>().LoadAnimationGraph(path, this);
        }

        protected override void SaveGraph(string path)
        {
            Context.Get<IGrannyLoader>().SaveAnimationGraph(Graph, path);
        }

        protected override void AddBranch(TreeNode item, IGraphNode node)
        {
            foreach (IFlowGraphSocket socket in ((IFlowGraphNode)node).InputSockets)
            {
                IFlowGraphSocket output = socket.OutputSocket as IFlowGraphSocket;
                string link = (socket.Node != null) ? " <- " + NodeName(socket.Node) + " " + (output != null ? output.Name : "") : "";
                item.Nodes.Add("in " + socket.Name + link).Tag = socket;
            }
            foreach (IFlowGraphSocket socket in ((IFlowGraphNode)node).OutputSockets)
            {
                item.Nodes.Add("out " + socket.Name).Tag = socket;
            }
        }

        /// <summary>A socket's node is shown, since the node holds the values.</summary>
        protected override object GridObject(object tag)
        {
            return (tag is IGraphSocket) ? ((IGraphSocket)tag).Owner : tag;
        }

        /// <summary>The node's style may forbid moving it, or moving it up and down.</summary>
        protected override bool CanMove(IGraphNode node, ref float dx, ref float dy)
        {
            FlowGraphNodeStyleAttribute attribute = ReflectionHelper.GetAttribute<FlowGraphNodeStyleAttribute>(node);
            FlowGraphNodeStyle style = (attribute != null) ? attribute.Style : FlowGraphNodeStyle.Default;
            if ((style & FlowGraphNodeStyle.DragNoVert) != 0)
                dy = 0;
            return (style & FlowGraphNodeStyle.Unmoveable) == 0 && (dx != 0 || dy != 0);
        }

        IFlowGraphSocket SelectedInput
        {
            get
            {
                IFlowGraphSocket socket = SelectedTag as IFlowGraphSocket;
                return (socket != null && socket.FlowType == FlowGraphSocketType.Input) ? socket : null;
            }
        }

        /// <summary>Offers every output of another node whose type matches the selected input.</summary>
        void buttonLink_DropDownOpening(object sender, EventArgs e)
        {
            buttonLink.DropDownItems.Clear();
            IFlowGraphSocket input = SelectedInput;
            if (input == null)
                return;
            foreach (IFlowGraphNode node in Graph.Nodes)
            {
                if (node == input.Owner)
                    continue;
                foreach (IFlowGraphSocket output in node.OutputSockets)
                {
                    if (output.SocketType == input.SocketType)
                        buttonLink.DropDownItems.Add(NodeName(node) + " " + output.Name, null, delegate { input.Connect(node, output); Changed(); });
                }
            }
        }

        void buttonUnlink_Click(object sender, EventArgs e)
        {
            IFlowGraphSocket input = SelectedInput;
            if (input != null && input.Node != null)
            {
                input.Disconnect();
                Changed();
            }
        }
    }
}
