/*
 * Edits a state machine through the shared tree-and-grid editor. Top-level items are states, under
 * each is one transition item per socket naming its target, and under those are the transition's
 * conditions. Each edit button changes the graph, calls Changed to mark it modified and rebuild
 * the tree, and then selects the new object by reference. The graph is a Granny state graph,
 * created, loaded and saved through the context's IGrannyLoader with this form as its service
 * provider.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;
using Telterex.Framework.Granny.State;

namespace Civ5NexusModes.GraphViewer
{
    /// <summary>
    /// Editor window for state machines (.fsmxml): each state, marked when it is the default, with
    /// its transitions and their conditions. States, transitions and conditions are added and
    /// removed, the default state is set, a state is moved, and the selected item is edited in the
    /// property grid.
    /// </summary>
    [AssetType(".fsmxml")]
    [DisplayName("StateGraph")]
    [ImageProvider(typeof(Resources.ResourceTag), "stategraph.png")]
    [Filter("State Machines (*.fsmxml)|*.fsmxml|All Files (*.*)|*.*")]
    [Telterex.Framework.Layout.LayoutWindow("StateGraph")]
    public class StateGraphForm : GraphEditorForm
    {
        /// <summary>
        /// Both drop-downs rebuild their items each time they open, from the selection at that
        /// moment.
        /// </summary>
        readonly ToolStripDropDownButton buttonTransition = new ToolStripDropDownButton("Add Transition");
        readonly ToolStripDropDownButton buttonCondition = new ToolStripDropDownButton("Add Condition");

        public StateGraphForm()
            : base("State Machine")
        {
            AddEditItem(new ToolStripButton("Add State", null, buttonAddState_Click));
            AddEditItem(new ToolStripButton("Set Default", null, buttonSetDefault_Click) { ToolTipText = "Make the selected state the default state" });
            buttonTransition.ToolTipText = "Add a transition from the selected state";
            buttonTransition.DropDownOpening += buttonTransition_DropDownOpening;
            AddEditItem(buttonTransition);
            buttonCondition.ToolTipText = "Add a condition to the selected transition";
            buttonCondition.DropDownOpening += buttonCondition_DropDownOpening;
            AddEditItem(buttonCondition);
            AddEditItem(new ToolStripButton("Remove", null, buttonRemove_Click) { ToolTipText = "Remove the selected state, transition or condition" });
        }

        /// <summary>
        /// The graph seen as a state graph, for its default state and its node factory.
        /// </summary>
        IStateGraph StateGraph
        {
            get { return (IStateGraph)Graph; }
        }

        protected override IGraph CreateGraph()
        {
            return new GrannyStateGraph { ServiceProvider = this };
        }

        protected override IGraph LoadGraph(string path)
        {
            return Context.Get<IGrannyLoader>().LoadStateGraph(path, this);
        }

        protected override void SaveGraph(string path)
        {
            Context.Get<IGrannyLoader>().SaveStateGraph(Graph, path);
        }

        protected override string NodeText(IGraphNode node)
        {
            // The default state's item ends in " [default]", so rebuilding the tree after Set
            // Default moves the marker.
            return base.NodeText(node) + ((node == StateGraph.DefaultState) ? " [default]" : "");
        }

        protected override void AddBranch(TreeNode item, IGraphNode node)
        {
            foreach (IStateGraphSocket socket in node.Sockets)
            {
                // An unconnected transition reads "-> (none)". The socket is the item's tag, so
                // Remove and Add Condition can find it.
                TreeNode transition = item.Nodes.Add("-> " + ((socket.Node != null) ? NodeName(socket.Node) : "(none)"));
                transition.Tag = socket;
                foreach (IGraphNub nub in socket.Nubs)
                {
                    transition.Nodes.Add(nub.Text).Tag = nub;
                }
            }
        }

        /// <summary>The transition selected, or the one whose condition is selected.</summary>
        IStateGraphSocket SelectedTransition
        {
            get
            {
                IGraphNub nub = SelectedTag as IGraphNub;
                // A condition's owner is its transition, so Add Condition works whether the
                // transition or one of its conditions is selected.
                return (nub != null) ? (IStateGraphSocket)nub.Owner : SelectedTag as IStateGraphSocket;
            }
        }

        /// <summary>IDs count up from 1: 0 stands for no state in the file.</summary>
        void buttonAddState_Click(object sender, EventArgs e)
        {
            IGraphNode state = StateGraph.CreateNode();
            // With states 1, 2 and 5 the new ID is 6, and an empty graph starts at 1.
            state.ID = (Graph.Nodes.Count == 0) ? 1 : Graph.Nodes.Max(n => n.ID) + 1;
            state.Text = "State " + state.ID;
            // States are placed by count, not by ID: with two states already present, the new one
            // goes to (200, 0).
            state.Location = new Vec2(100 * Graph.Nodes.Count, 0);
            Graph.Nodes.Add(state);
            Changed();
            // The new state is selected after Changed, once the rebuilt tree has an item for it.
            Select(state);
        }

        void buttonSetDefault_Click(object sender, EventArgs e)
        {
            // SelectedNode walks up the tree, so a selected transition or condition sets the state
            // it belongs to as the default.
            if (SelectedNode != null)
            {
                StateGraph.DefaultState = SelectedNode;
                Changed();
            }
        }

        /// <summary>Offers every state as the target of a new transition from the selected state.</summary>
        void buttonTransition_DropDownOpening(object sender, EventArgs e)
        {
            buttonTransition.DropDownItems.Clear();
            IGraphNode from = SelectedNode;
            if (from == null)
                return;
            // The source state is listed too, so a transition may lead back to it.
            foreach (IGraphNode target in Graph.Nodes)
            {
                buttonTransition.DropDownItems.Add(NodeName(target), null, delegate
                {
                    // The new socket is connected to the target before it is added to the source
                    // state's sockets.
                    IStateGraphSocket socket = (IStateGraphSocket)((IStateGraphNode)from).CreateSocket();
                    socket.Connect(target);
                    from.Sockets.Add(socket);
                    Changed();
                    Select(socket);
                });
            }
        }

        /// <summary>Offers each condition type of the transition's nub factory.</summary>
        void buttonCondition_DropDownOpening(object sender, EventArgs e)
        {
            buttonCondition.DropDownItems.Clear();
            IStateGraphSocket socket = SelectedTransition;
            if (socket == null)
                return;
            // Each maker's ToString is the menu text, and the chosen maker makes a condition for
            // this transition.
            foreach (IMaker maker in socket.NubFactory)
            {
                buttonCondition.DropDownItems.Add(maker.ToString(), null, delegate
                {
                    IGraphNub nub = (IGraphNub)maker.Make(socket);
                    // Order is the count before adding: on a transition with two conditions, the
                    // new one gets order 2.
                    nub.Order = socket.Nubs.Count;
                    socket.Nubs.Add(nub);
                    Changed();
                    Select(nub);
                });
            }
        }

        void buttonRemove_Click(object sender, EventArgs e)
        {
            object tag = SelectedTag;
            // The tag's type decides what is removed: a condition, a transition or a whole state.
            if (tag is IGraphNub)
            {
                IGraphNub nub = (IGraphNub)tag;
                nub.Owner.Nubs.Remove(nub);
            }
            else if (tag is IStateGraphSocket)
            {
                IStateGraphSocket socket = (IStateGraphSocket)tag;
                // The transition is disconnected before it leaves its state.
                socket.Disconnect();
                socket.Owner.Sockets.Remove(socket);
            }
            else if (tag is IGraphNode)
            {
                IGraphNode state = (IGraphNode)tag;
                // The graph's links for the state are removed before the state itself.
                Graph.RemoveLinks(state);
                Graph.Nodes.Remove(state);
                // Removing the default state leaves the graph with no default.
                if (StateGraph.DefaultState == state)
                    StateGraph.DefaultState = null;
            }
            else
            {
                // With nothing removable selected, the graph is neither marked modified nor
                // rebuilt.
                return;
            }
            Changed();
        }
    }
}
