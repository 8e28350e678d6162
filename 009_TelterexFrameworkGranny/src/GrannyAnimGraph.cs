/*
 * Wraps a native dag2 animation graph so editor flow-graph nodes can be built and edited against
 * it. GrannyContainer owns a loaded file, its dag info and an arena, and releases them in Free,
 * either from Dispose or from its finalizer. BuildSockets reads a node's DataNameAttribute, uses
 * that name to pick a factory from m_dagmap, builds a throwaway native node in a scratch arena,
 * copies that node's input and output slots onto the flow-graph node as sockets, and then frees
 * the scratch arena. GrannyContainerNode views one native node and reads or writes its sequence
 * and animation-source event codes through whichever dag and arena its owner supplies. GrannyGraph
 * bundles a dag, its arena, a root, an instance and a map from editor nodes to native node
 * handles.
 */
using System;
using System.Collections.Generic;

using Telterex.Framework;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny
{
    /// <summary>
    /// Holds the native pointers it is given; root and instance start as null.
    /// </summary>
    class GrannyGraph
    {
        public unsafe granny_dag2* dag;
        public unsafe granny_memory_arena* arena;
        public unsafe granny_dag2_node* root;
        public unsafe granny_dag2_instance* instance;

        /// <summary>
        /// Maps each editor graph node to the native node built for it; it starts empty.
        /// </summary>
        public Dictionary<IGraphNode, NodeHandle> nodeMap;

        public unsafe GrannyGraph(granny_dag2* d, granny_memory_arena* a)
        {
            dag = d;
            arena = a;
            root = null;
            instance = null;

            nodeMap = new Dictionary<IGraphNode, NodeHandle>();
        }

        /// <summary>
        /// Pointer types cannot be generic type arguments in C#, so this struct wraps the native
        /// node pointer so it can be stored as a dictionary value.
        /// </summary>
        public struct NodeHandle
        {
            public unsafe granny_dag2_node* node;
            public unsafe NodeHandle(granny_dag2_node* n) { node = n; }
        }

    }

    partial class GrannyContainer : IGrannyAnimGraph
    {
        /// <summary>
        /// Keyed by the DataNameAttribute name of an editor node; each handler builds a fresh
        /// native node of the matching kind in the dag and arena it is given. A duplicate key
        /// passed to Add would throw in the constructor.
        /// </summary>
        Dictionary<string, CreateDag2NodeHandler>  m_dagmap;

        unsafe delegate granny_dag2_node* CreateDag2NodeHandler(granny_dag2* dag, granny_memory_arena* arena);

        unsafe granny_file*        m_file;
        unsafe granny_dag2_info*   m_info;
        /// <summary>
        /// Free clears m_dag at the same time as it releases m_arena, so the dag pointer is never
        /// kept once its arena is gone.
        /// </summary>
        unsafe granny_memory_arena* m_arena;
        unsafe granny_dag2* m_dag;


        /// <summary>
        /// m_arena and m_dag are not assigned here and keep their default null, so get_arena throws
        /// until they are set.
        /// </summary>
        public unsafe GrannyContainer() 
        {
            m_file = null;
            m_info = null;

            m_dagmap = new Dictionary<string, CreateDag2NodeHandler>();

            m_dagmap.Add("TypeMarker_NodeDataPoseAnimSource",   Create_NodeDataPoseAnimSource);
            m_dagmap.Add("TypeMarker_NodeDataBlend",            Create_NodeDataBlend);
            m_dagmap.Add("TypeMarker_NodeDataBlockCurve",       Create_NodeDataBlockCurve);
            m_dagmap.Add("TypeMarker_NodeDataLayer",            Create_NodeDataLayer);
            m_dagmap.Add("TypeMarker_NodeDataScalarSource",     Create_NodeDataScalarSource);
            m_dagmap.Add("TypeMarker_NodeDataScalarCallback",   Create_NodeDataScalarCallback);
            m_dagmap.Add("TypeMarker_NodeDataScalarSelect",     Create_NodeDataScalarSelect);
            m_dagmap.Add("TypeMarker_NodeDataScaleOffset",      Create_NodeDataScaleOffset);
            m_dagmap.Add("TypeMarker_NodeDataSelection",        Create_NodeDataSelection);
            m_dagmap.Add("TypeMarker_NodeDataSequence",         Create_NodeDataSequence);
            m_dagmap.Add("TypeMarker_TimeShift",                Create_TimeShift);
            m_dagmap.Add("TypeMarker_NodeDataTrackmask",        Create_NodeDataTrackmask);
            m_dagmap.Add("TypeMarker_NodeDataScalarSwitch",     Create_NodeDataScalarSwitch);
        }

        /// <summary>
        /// The finalizer calls Free, so the native file and arena are released even when Dispose is
        /// never called.
        /// </summary>
        ~GrannyContainer()
        {
            Free();
        }

        /// <summary>
        /// Each pointer is set to null after it is released, so a second call to Free does nothing.
        /// m_info is only cleared and never passed to a free call.
        /// </summary>
        unsafe void Free()
        {
            if (m_file != null)
            {
                GrannyFreeFile(m_file);
                m_file = null;
            }

            if (m_arena != null)
            {
                GrannyFreeMemoryArena(m_arena);
                m_arena = null;
                m_dag = null;

            }
            m_info = null;
        }

        /// <summary>
        /// A new wrapper is created on every call and the id is not checked here; the native node
        /// is looked up by the wrapper's constructor.
        /// </summary>
        public virtual IGrannyAnimGraphNode GetNode(int id)
        {
            return new GrannyContainerNode(this, id);
        }

        /// <summary>
        /// Returns zero when no dag is available instead of dereferencing a null pointer.
        /// </summary>
        public virtual unsafe int GetNodeCount()
        {
            granny_dag2* d = get_dag();
            return d == null ? 0 : (*d).NodeCount;
        }

        /// <summary>
        /// Throws ArgumentException when the node has no DataNameAttribute or when the attribute's
        /// name has no entry in m_dagmap.
        /// </summary>
        public virtual unsafe void BuildSockets(IGraphNode node)
        { 
            DataNameAttribute attr = null;
            attr = ReflectionHelper.GetAttribute<DataNameAttribute>(node);

            if (attr == null)
                throw new ArgumentException("Node requires DataNameAttribute");

            // Builds a scratch arena and places a dag in 32 bytes pushed from it. The handler
            // allocates the node from the same arena, so freeing the arena at the end releases
            // everything built here.
            granny_memory_arena* arena = GrannyNewMemoryArena();
            granny_dag2* dag = GrannyNewDagInPlace(GrannyMemoryArenaPush(arena, 32));

            CreateDag2NodeHandler handler = null;

            if (!m_dagmap.TryGetValue(attr.Name, out handler))
                throw new ArgumentException("Unable to find dag2node handler for type: " + attr.Name);

            granny_dag2_node* dnode = handler(dag, arena);

            // Sockets must be read before the arena is freed, because the slot names point into
            // arena memory. build_sockets copies each name into a managed string, so the sockets
            // stay valid after the arena is released.
            build_sockets(node, dnode);

            GrannyFreeMemoryArena(arena);
        }

        /// <summary>
        /// Stores the pointers as given. From then on, Free releases the file with GrannyFreeFile.
        /// </summary>
        internal unsafe void Attach(granny_file* file, granny_dag2_info* info)
        {
            m_file = file;
            m_info = info;
        }

        internal unsafe granny_file* get_file() { return m_file; }
        internal unsafe granny_dag2_info* get_info() { return m_info; }

        /// <summary>
        /// The cast throws InvalidCastException if the node does not implement IUniqueID.
        /// </summary>
        internal unsafe granny_dag2_node* get_node(IGraphNode node)
        {
            return get_node(((IUniqueID)node).ID);
        }

        /// <summary>
        /// Throws ArgumentNullException when the container has no arena, rather than returning
        /// null.
        /// </summary>
        internal unsafe granny_memory_arena* get_arena()
        {
            if (m_arena == null)
                throw new ArgumentNullException("arena");

            return m_arena;
        }

        /// <summary>
        /// Adds one socket per native slot, inputs first and then outputs. Each slot name is copied
        /// from its null-terminated bytes into a managed string, and its type number is mapped
        /// through GetSocketType. The node must implement IFlowGraphNode, or the cast throws.
        /// </summary>
        internal unsafe void build_sockets(IGraphNode node, granny_dag2_node* dagnode)
        {

            int i;
            FlowGraphNodeStyleAttribute style = null;
            granny_dag2_node*                gnode = (granny_dag2_node*)dagnode;
            IFlowGraphNode  fnode = null;

            style = ReflectionHelper.GetAttribute<FlowGraphNodeStyleAttribute>(node);
            // Each flag is tested on its own. A node with no style attribute gets both input and
            // output sockets.
            bool    omit_input = ((style != null) && ((style.Style & FlowGraphNodeStyle.OmitInputSockets) == FlowGraphNodeStyle.OmitInputSockets));
            bool    omit_output = ((style != null) && ((style.Style & FlowGraphNodeStyle.OmitOutputSockets) == FlowGraphNodeStyle.OmitOutputSockets));

            fnode = (IFlowGraphNode)node;

            if (omit_input != true)
            {
                for (i = 0; i < gnode->InputSlotCount; i++)
                {
                    granny_dag2_input_edge* input = gnode->InputSlots + i;
                    sbyte* sname = input->Name;
                    string pin = new string(sname);
                    int type = input->Type;

                    fnode.Add(pin, GetSocketType(type), FlowGraphSocketType.Input);
                }
            }

            if (omit_output != true)
            {
                for (i = 0; i < gnode->OutputSlotCount; i++)
                {
                    granny_dag2_output_edge* output = gnode->OutputSlots + i;
                    sbyte* sname = output->Name;
                    string pin = new string(sname);
                    int type = output->Type;

                    fnode.Add(pin, GetSocketType(type), FlowGraphSocketType.Output);
                }

            }

        }

        internal unsafe void build_sockets(IGraphNode node)
        {
            build_sockets(node, get_node(((IUniqueID)node).ID));
        }

        /// <summary>
        /// Depth-first search through nested graphs. A match that is itself a container returns its
        /// inner graph, not the graph holding it. For example, if id 7 is a container holding G2,
        /// the result is G2; if id 9 is a plain node inside G2, the recursion also returns G2.
        /// Returns null when no node has the id.
        /// </summary>
        IGraph FindOwnerGraph(IGraph graph, int id)
        {
            IGraphContainer cont = null;
            IGraph o = null;

            cont = null; 
            o = null;
            
            foreach (IGraphNode n in graph.Nodes)
            {

                cont = n as IGraphContainer;

                if (((IUniqueID)n).ID == id)
                {
                    return (cont != null) ? cont.Graph : graph;
                }

                if (cont != null)
                {
                    o = FindOwnerGraph(cont.Graph, id);
                    if (o != null)
                    {
                        return o;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unknown id. inNode is chosen only when it
        /// is set and has the same owner as the given node; otherwise the builder's own node is
        /// returned.
        /// </summary>
        IGraphNode GetOutNode(IGraphNode node, int id, SocketBuilderMap sbmap)
        {

            SocketBuilder   sb = null;
            IGraphNode      n = null;

            sb = sbmap[id];
            n = (sb.inNode != null) && (node.Owner == sb.inNode.Owner) ? sb.inNode : sb.node;

            return n;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to the scalar, pose and track-mask socket types. Any other value yields
        /// null, and build_sockets passes that null straight to Add.
        /// </summary>
        System.Type GetSocketType(int type)
        {
            switch (type)
            {
            case 0:
                return typeof(GrannySocketTypeScalar);
            case 1:
                return typeof(GrannySocketTypePose);
            case 2:
                return typeof(GrannySocketTypeTrackMask);
            }

            return null;
        }
        
        /// <summary>
        /// A node counts as external when it is an input node or a root node.
        /// </summary>
        bool IsExternalNode(IGraphNode node)
        {
            return IsInputNode(node) || IsOutputNode(node);
        }

        bool IsInputNode(IGraphNode node)
        {
            return (node is IGrannyInputNode);
        }

        bool IsOutputNode(IGraphNode node)
        {
            return (node is IGrannyRootNode);
        }

        /// <summary>
        /// Each Create_ method only forwards to the matching native constructor, allocating in the
        /// dag and arena passed in by BuildSockets.
        /// </summary>
        private unsafe granny_dag2_node* Create_NodeDataPoseAnimSource(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewPoseAnimSourceNode(dag, arena);
        }

        private unsafe granny_dag2_node* Create_NodeDataBlend(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewBlendNode(dag, arena);
        }

        private unsafe granny_dag2_node* Create_NodeDataBlockCurve(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewBlockCurveNode(dag, arena);
        }
        
        private unsafe granny_dag2_node* Create_NodeDataLayer(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewLayerNode(dag, arena);
        }

        private unsafe granny_dag2_node* Create_NodeDataScalarSource(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewScalarSourceNode(dag, arena, 1);
        }

        private unsafe granny_dag2_node* Create_NodeDataScalarCallback(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewScalarCallbackNode(dag, arena);
        }

        private unsafe granny_dag2_node* Create_NodeDataScalarSwitch(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewScalarSwitchNode(dag, arena);
        }

        private unsafe granny_dag2_node* Create_NodeDataScalarSelect(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewScalarSelectNode(dag, arena);
        }
        
        private unsafe granny_dag2_node* Create_NodeDataScaleOffset(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewScaleOffsetNode(dag, arena);
        }

        private unsafe granny_dag2_node* Create_NodeDataSelection(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewSelectionNode(dag, arena);
        }

        private unsafe granny_dag2_node* Create_NodeDataSequence(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewSequenceNode(dag, arena);
        }

        private unsafe granny_dag2_node* Create_TimeShift(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewTimeShift(dag, 1, arena);
        }

        private unsafe granny_dag2_node* Create_NodeDataTrackmask(granny_dag2* dag, granny_memory_arena* arena)
        {
            return GrannyNewTrackmaskNode(dag, arena);
        }

        /// <summary>
        /// Records an editor node together with optional related in and out nodes. GetOutNode uses
        /// inNode and node from it.
        /// </summary>
        class SocketBuilder
        {
            
            public SocketBuilder(IGraphNode n)
            {
                node = n;
            }

            public SocketBuilder()
            {
            }

            public IGraphNode node;
            public IGraphNode inNode;
            public IGraphNode outNode;

        }

        /// <summary>
        /// Keyed by node id, as GetOutNode's lookup by id shows.
        /// </summary>
        class SocketBuilderMap : Dictionary<int, SocketBuilder> { }

        /// <summary>
        /// Both branches call Free, so the native file and arena are released whether the call
        /// comes from Dispose or from elsewhere.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // get rid of managed resources
                Free();
            }
            else
            {
                // get rid of unmanaged resources
                Free();
            }
        }

        public void Dispose()
        {
            // Dispose of resources held by this instance.
            Dispose(true);

            // Suppress finalization of this disposed instance.
            GC.SuppressFinalize(this);
        }
    }

    partial class GrannyContainerNode : IGrannyAnimGraphNode, IGrannyNodeSequence, IGrannyNodeAnimation, IGrannyNodeTrackMask,
      IGrannyNodeScalarCallback, IGrannyNodeSelection, IGrannyNodeScalarSwitch
    {
        //------------------------------------------------------------------

        public unsafe GrannyContainerNode(GrannyContainer container, GrannyGraph gg, granny_dag2_node* node)
        {
            // This constructor sets gg, so get_dag and get_arena use the graph's dag and arena; id
            // stays 0.
            this.container = container;
            this.gg = gg;
            this.node = node;
            // gnode is the same pointer as node.
            this.gnode = (granny_dag2_node*)this.node;
        }

        /// <summary>
        /// This constructor leaves gg null, so the dag and arena come from the container.
        /// </summary>
        public unsafe GrannyContainerNode(GrannyContainer container, int id)
        {
            this.container = container;
            this.id = id;
            node = container.get_node(id);
            gnode = (granny_dag2_node*)node;
        }

        /// <summary>
        /// Returns null when the node has no sequence data. Edges with a negative SourceIndex are
        /// skipped, and each remaining edge yields an EventCodeType with an empty name. For
        /// example, edges with source indices 2, -1 and 5 produce two codes.
        /// </summary>
        public virtual unsafe List<EventCodeType> EventCodes 
        { 
            get 
            {
                List<EventCodeType> codes = null;
                granny_dag2_nodedata_sequence* node_sequence = GrannyGetDag2Sequence(gnode);
                if (node_sequence != null)
                {
                    codes = new List<EventCodeType>();
                    int count = node_sequence->SequenceLength;
                    for (int i = 0; i < count; i++)
                    {
                        granny_dag2_nodedata_sequence_edge* edge = node_sequence->Sequence + i;
                        granny_dag2_source* source;

                        if (edge->SourceIndex < 0)
                            continue;

                        source = (granny_dag2_source*)GrannyGetDag2Source(get_dag(), edge->SourceIndex);
                        codes.Add(new EventCodeType("", source->EventCode));
                    }
                    return codes;
                }
                return null;
            } 
        }

        /// <summary>
        /// Replaces the edge array with count*12 bytes pushed from the arena; the earlier array is
        /// not freed separately. Every edge gets CheckCallbacks -1, the same speed and the source
        /// index found for its code. An empty list sets the length to 0.
        /// </summary>
        public virtual unsafe void ApplySequence(IGraphNode node, List<EventCodeType> eventCodes, float speed)
        {
            IFlowGraphNode n = null;
            n = (IFlowGraphNode)node;
            int count = eventCodes.Count;

            granny_dag2_nodedata_sequence* seq = GrannyGetDag2Sequence(gnode);
            seq->Sequence = (granny_dag2_nodedata_sequence_edge*)GrannyMemoryArenaPush(get_arena(),  count * 12);
            seq->SequenceLength = count;

            for (int i = 0; i < count; i++)
            {
                granny_dag2_nodedata_sequence_edge* e = seq->Sequence + i;
                e->CheckCallbacks = -1;
                e->Speed = speed;
                e->SourceIndex = GrannyFindDag2SourceIndex(get_dag(), eventCodes[i].Code);
            }
        }

        /// <summary>
        /// The hint is kept through GetValue and SetValue under the key "CallbackStringHint", not
        /// in native memory.
        /// </summary>
        public virtual string CallbackHint
        {
            get
            {
                return this.GetValue<string>("CallbackStringHint");
            }
            set { this.SetValue<string>("CallbackStringHint", value); }
        }

        /// <summary>
        /// Only the first source index is used. The getter returns 0 when there is no node, no
        /// pose-anim data, an empty index list, a negative index or no source at that index.
        /// </summary>
        public virtual unsafe int EventCode
        {
            get { 
                if (gnode == null)
                    return 0;
                granny_dag2_nodedata_poseanimsource* anim = GrannyGetDag2PoseAnimSource(gnode);
                if (anim==null || anim->SourceIndexCount <= 0)
                    return 0;
                granny_dag2_nodedata_poseanimsource_edge* s = anim->SourceIndices;
                if (*s < 0)
                    return 0;
                granny_dag2_source* source = (granny_dag2_source*)GrannyGetDag2Source(get_dag(), *s);
                return (source != null) ? source->EventCode : 0;
            }
            set { 

                int  n;

                if (gnode == null)    
                    return;

                granny_dag2_nodedata_poseanimsource* anim = GrannyGetDag2PoseAnimSource(gnode);
                // A node with no source slot is left unchanged; the setter never allocates one.
                if (anim == null || anim->SourceIndexCount <= 0)
                    return;

                granny_dag2_nodedata_poseanimsource_edge* s = anim->SourceIndices;

                granny_dag2* dag = get_dag();

                // Writing 0 stores -1, which the getter reads as no source, so 0 round-trips. For
                // example, setting 0 writes -1, and the getter then returns 0.
                if (value == 0)
                    n = -1;
                else
                    n = GrannyFindDag2SourceIndex(dag, value);
                
                *s = n;
                
            }
        }

        /// <summary>
        /// Reports zero edges when the wrapper has no native node.
        /// </summary>
        public virtual unsafe int InputEdgeCount 
        { 
            get { return (gnode != null) ? gnode->InputSlotCount : 0; } 
        }

        public virtual unsafe int OutputEdgeCount 
        { 
            get { return (gnode != null) ? gnode->OutputSlotCount : 0; } 
        }
        
        //------------------------------------------------------------------

        private unsafe granny_dag2* get_dag()
        {
            // Graph-backed nodes use the GrannyGraph's dag, and nodes built by id use the
            // container's dag.
            return (gg != null) ? gg.dag : container.get_dag();
        }

        private unsafe granny_memory_arena* get_arena()
        {
            // Without a graph this goes through the container, which throws when it has no arena.
            return (gg != null) ? gg.arena : container.get_arena();
        }

        /// <summary>
        /// id is set only by the id-based constructor, and gg only by the graph-based one.
        /// </summary>
        GrannyContainer container;
        GrannyGraph     gg;
        int             id;
        
        unsafe  granny_dag2_node*       node;
        unsafe  granny_dag2_node*       gnode;
    }

}
