// Stand-in for the native animation SDK's C functions (memory arenas and dag2 blend graphs) that the
// 009 proxy calls unqualified (it says `global using static GrannyNative;`). Plain managed code over
// unmanaged memory: every block pushed on an arena is freed with it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

public static unsafe partial class GrannyNative
{
	static readonly Dictionary<IntPtr, List<IntPtr>> arenas = new Dictionary<IntPtr, List<IntPtr>>();

	public static granny_memory_arena* GrannyNewMemoryArena()
	{
		IntPtr a = Marshal.AllocHGlobal(sizeof(granny_memory_arena));
		((granny_memory_arena*)a)->BlockCount = 0;
		lock (arenas) arenas.Add(a, new List<IntPtr>());
		return (granny_memory_arena*)a;
	}

	public static void* GrannyMemoryArenaPush(granny_memory_arena* arena, int size)
	{
		IntPtr block = Marshal.AllocHGlobal(Math.Max(size, 1));
		byte* p = (byte*)block;
		for (int i = 0; i < size; i++)
			p[i] = 0;
		lock (arenas) arenas[(IntPtr)arena].Add(block);
		arena->BlockCount++;
		return p;
	}

	public static void GrannyFreeMemoryArena(granny_memory_arena* arena)
	{
		List<IntPtr> blocks;
		lock (arenas)
		{
			if (!arenas.TryGetValue((IntPtr)arena, out blocks))
				return;
			arenas.Remove((IntPtr)arena);
		}
		foreach (IntPtr b in blocks)
			Marshal.FreeHGlobal(b);
		Marshal.FreeHGlobal((IntPtr)arena);
	}

	static granny_memory_arena* ArenaOf(void* memory)
	{
		lock (arenas)
			foreach (var a in arenas)
				if (a.Value.Contains((IntPtr)memory))
					return (granny_memory_arena*)a.Key;
		throw new ArgumentException("memory was not pushed on an arena");
	}

	internal static sbyte* PushString(granny_memory_arena* arena, string s)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(s ?? "");
		byte* p = (byte*)GrannyMemoryArenaPush(arena, bytes.Length + 1);
		Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
		return (sbyte*)p;
	}

	internal static string ReadString(sbyte* s)
	{
		if (s == null)
			return null;
		int n = 0;
		while (s[n] != 0) n++;
		return Encoding.UTF8.GetString((byte*)s, n);
	}

	static T* Grow<T>(granny_memory_arena* arena, T* old, int count, int newCount) where T : unmanaged
	{
		T* p = (T*)GrannyMemoryArenaPush(arena, newCount * sizeof(T));
		for (int i = 0; i < Math.Min(count, newCount); i++)
			p[i] = old[i];
		return p;
	}

	/// <summary>Makes an empty dag in memory pushed on an arena (at least 32 bytes).</summary>
	public static granny_dag2* GrannyNewDagInPlace(void* memory)
	{
		granny_dag2* dag = (granny_dag2*)memory;
		*dag = default(granny_dag2);
		dag->Arena = ArenaOf(memory);
		return dag;
	}

	public static granny_dag2_node* GrannyGetDag2Node(granny_dag2* dag, int index)
	{
		return (index >= 0 && index < dag->NodeCount) ? dag->Nodes[index] : null;
	}

	public static granny_dag2_node* GrannyGetDag2Root(granny_dag2* dag)
	{
		for (int i = 0; i < dag->NodeCount; i++)
			if (dag->Nodes[i]->IsRoot != 0)
				return dag->Nodes[i];
		return null;
	}

	public static string GrannyGetDag2NodeTypeMarker(granny_dag2_node* node) { return ReadString(node->TypeMarker); }

	public static string GrannyGetDag2NodeName(granny_dag2_node* node) { return ReadString(node->Name); }

	public static void GrannySetDag2NodeEditorData(granny_dag2_node* node, string name, float x, float y)
	{
		node->Name = PushString(node->Arena, name);
		node->EditorX = x;
		node->EditorY = y;
	}

	static granny_dag2_node* NewNode(granny_dag2* dag, granny_memory_arena* arena, string marker, string[] inputs, string[] outputs)
	{
		granny_dag2_node* node = (granny_dag2_node*)GrannyMemoryArenaPush(arena, sizeof(granny_dag2_node));
		node->Arena = arena;
		node->TypeMarker = PushString(arena, marker);
		node->Index = dag->NodeCount;
		dag->Nodes = (granny_dag2_node**)Grow(dag->Arena, (IntPtr*)dag->Nodes, dag->NodeCount, dag->NodeCount + 1);
		dag->Nodes[dag->NodeCount++] = node;
		// Slots are given as "type:name" (0 scalar, 1 pose, 2 track mask).
		for (int i = 0; i < inputs.Length; i++)
			GrannySetDag2NodeInput(node, i, inputs[i].Substring(2), inputs[i][0] - '0');
		for (int i = 0; i < outputs.Length; i++)
			GrannySetDag2NodeOutput(node, i, outputs[i].Substring(2), outputs[i][0] - '0');
		return node;
	}

	static readonly string[] none = new string[0];

	public static granny_dag2_node* GrannyNewPoseAnimSourceNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		var node = NewNode(dag, arena, "TypeMarker_NodeDataPoseAnimSource", none, new[] { "1:Pose" });
		node->PoseAnimSource = (granny_dag2_nodedata_poseanimsource*)GrannyMemoryArenaPush(arena, sizeof(granny_dag2_nodedata_poseanimsource));
		node->PoseAnimSource->SourceIndexCount = 1;
		node->PoseAnimSource->SourceIndices = (granny_dag2_nodedata_poseanimsource_edge*)GrannyMemoryArenaPush(arena, sizeof(int));
		node->PoseAnimSource->SourceIndices[0] = -1;
		GrannySetDag2NodeValue(node, "Speed", 1.0f);
		return node;
	}

	public static granny_dag2_node* GrannyNewBlendNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		return NewNode(dag, arena, "TypeMarker_NodeDataBlend", new[] { "1:Pose A", "1:Pose B", "0:Weight", "2:Track Mask" }, new[] { "1:Pose" });
	}

	public static granny_dag2_node* GrannyNewBlockCurveNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		var node = NewNode(dag, arena, "TypeMarker_NodeDataBlockCurve", new[] { "0:Input" }, new[] { "0:Output" });
		GrannySetDag2NodeValue(node, "Scale", 1.0f);
		return node;
	}

	public static granny_dag2_node* GrannyNewLayerNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		return NewNode(dag, arena, "TypeMarker_NodeDataLayer", new[] { "1:Base", "1:Layer", "0:Weight", "2:Track Mask" }, new[] { "1:Pose" });
	}

	public static granny_dag2_node* GrannyNewScalarSourceNode(granny_dag2* dag, granny_memory_arena* arena, int outputCount)
	{
		var outputs = new string[outputCount];
		for (int i = 0; i < outputCount; i++)
			outputs[i] = i == 0 ? "0:Value" : "0:Value " + i;
		return NewNode(dag, arena, "TypeMarker_NodeDataScalarSource", none, outputs);
	}

	public static granny_dag2_node* GrannyNewScalarCallbackNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		return NewNode(dag, arena, "TypeMarker_NodeDataScalarCallback", none, new[] { "0:Value" });
	}

	public static granny_dag2_node* GrannyNewScalarSwitchNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		return NewNode(dag, arena, "TypeMarker_NodeDataScalarSwitch", new[] { "0:Selector", "0:Value in (0)" }, new[] { "0:Value" });
	}

	public static granny_dag2_node* GrannyNewScalarSelectNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		var node = NewNode(dag, arena, "TypeMarker_NodeDataScalarSelect", new[] { "0:Index" }, new[] { "0:Value" });
		GrannySetDag2NodeValue(node, "MaxItems", 10);
		GrannySetDag2NodeValue(node, "MinItems", 1);
		return node;
	}

	public static granny_dag2_node* GrannyNewScaleOffsetNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		var node = NewNode(dag, arena, "TypeMarker_NodeDataScaleOffset", new[] { "0:Input" }, new[] { "0:Output" });
		GrannySetDag2NodeValue(node, "Scale", 1.0f);
		return node;
	}

	public static granny_dag2_node* GrannyNewSelectionNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		return NewNode(dag, arena, "TypeMarker_NodeDataSelection", new[] { "0:Selector", "1:Pose in (0)" }, new[] { "1:Pose" });
	}

	public static granny_dag2_node* GrannyNewSequenceNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		var node = NewNode(dag, arena, "TypeMarker_NodeDataSequence", none, new[] { "1:Output" });
		node->Sequence = (granny_dag2_nodedata_sequence*)GrannyMemoryArenaPush(arena, sizeof(granny_dag2_nodedata_sequence));
		GrannySetDag2NodeValue(node, "Speed", 1.0f);
		return node;
	}

	public static granny_dag2_node* GrannyNewTimeShift(granny_dag2* dag, int poseCount, granny_memory_arena* arena)
	{
		var inputs = new string[poseCount];
		for (int i = 0; i < poseCount; i++)
			inputs[i] = "1:Pose";
		return NewNode(dag, arena, "TypeMarker_TimeShift", inputs, inputs);
	}

	public static granny_dag2_node* GrannyNewTrackmaskNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		var node = NewNode(dag, arena, "TypeMarker_NodeDataTrackmask", none, new[] { "2:Track Mask" });
		GrannySetDag2NodeValue(node, "DefaultWeight", 1.0f);
		return node;
	}

	/// <summary>A subgraph: its input slots are the graph's results, its output slots the poses it is given.</summary>
	public static granny_dag2_node* GrannyNewSubgraphNode(granny_dag2* dag, granny_memory_arena* arena)
	{
		return NewNode(dag, arena, "TypeMarker_NodeDataSubgraph", new[] { "1:Pose out" }, none);
	}

	public static void GrannySetDag2Root(granny_dag2* dag, granny_dag2_node* root)
	{
		for (int i = 0; i < dag->NodeCount; i++)
			dag->Nodes[i]->IsRoot = (dag->Nodes[i] == root) ? 1 : 0;
	}

	/// <summary>Sets input slot index (index == count appends); a new slot is unconnected.</summary>
	public static void GrannySetDag2NodeInput(granny_dag2_node* node, int index, string name, int type)
	{
		if (index >= node->InputSlotCount)
			GrannySetDag2NodeInputCount(node, index + 1);
		node->InputSlots[index].Name = PushString(node->Arena, name);
		node->InputSlots[index].Type = type;
	}

	public static void GrannySetDag2NodeInputCount(granny_dag2_node* node, int count)
	{
		if (count > node->InputSlotCount)
		{
			node->InputSlots = Grow(node->Arena, node->InputSlots, node->InputSlotCount, count);
			for (int i = node->InputSlotCount; i < count; i++)
			{
				node->InputSlots[i].Name = PushString(node->Arena, "");
				node->InputSlots[i].SourceNode = -1;
			}
		}
		node->InputSlotCount = count;
	}

	public static void GrannySetDag2NodeOutput(granny_dag2_node* node, int index, string name, int type)
	{
		if (index >= node->OutputSlotCount)
		{
			node->OutputSlots = Grow(node->Arena, node->OutputSlots, node->OutputSlotCount, index + 1);
			node->OutputSlotCount = index + 1;
		}
		node->OutputSlots[index].Name = PushString(node->Arena, name);
		node->OutputSlots[index].Type = type;
	}

	/// <summary>Feeds input slot input from output slot output of source (null disconnects).</summary>
	public static void GrannyConnectDag2Input(granny_dag2_node* node, int input, granny_dag2_node* source, int output)
	{
		node->InputSlots[input].SourceNode = (source != null) ? source->Index : -1;
		node->InputSlots[input].SourceOutput = output;
	}

	static granny_dag2_parameter* FindParameter(granny_dag2_node* node, string name)
	{
		for (int i = 0; i < node->ParameterCount; i++)
			if (ReadString(node->Parameters[i].Name) == name)
				return node->Parameters + i;
		return null;
	}

	/// <summary>A named node parameter as int, float or string; null if the node has none by that name.</summary>
	public static object GrannyGetDag2NodeValue(granny_dag2_node* node, string name)
	{
		granny_dag2_parameter* p = FindParameter(node, name);
		if (p == null)
			return null;
		switch (p->Kind)
		{
			case 0: return p->Int;
			case 1: return p->Float;
			default: return ReadString(p->String);
		}
	}

	public static void GrannySetDag2NodeValue(granny_dag2_node* node, string name, object value)
	{
		granny_dag2_parameter* p = FindParameter(node, name);
		if (p == null)
		{
			node->Parameters = Grow(node->Arena, node->Parameters, node->ParameterCount, node->ParameterCount + 1);
			p = node->Parameters + node->ParameterCount++;
			p->Name = PushString(node->Arena, name);
		}
		if (value is int)
		{
			p->Kind = 0;
			p->Int = (int)value;
		}
		else if (value is float)
		{
			p->Kind = 1;
			p->Float = (float)value;
		}
		else
		{
			p->Kind = 2;
			p->String = PushString(node->Arena, Convert.ToString(value));
		}
	}

	public static granny_dag2_nodedata_sequence* GrannyGetDag2Sequence(granny_dag2_node* node) { return node->Sequence; }

	public static granny_dag2_nodedata_poseanimsource* GrannyGetDag2PoseAnimSource(granny_dag2_node* node) { return node->PoseAnimSource; }

	public static granny_dag2_source* GrannyGetDag2Source(granny_dag2* dag, int index)
	{
		return (index >= 0 && index < dag->SourceCount) ? dag->Sources + index : null;
	}

	/// <summary>Index of the source playing eventCode; one is added when there is none yet.</summary>
	public static int GrannyFindDag2SourceIndex(granny_dag2* dag, int eventCode)
	{
		for (int i = 0; i < dag->SourceCount; i++)
			if (dag->Sources[i].EventCode == eventCode)
				return i;
		dag->Sources = Grow(dag->Arena, dag->Sources, dag->SourceCount, dag->SourceCount + 1);
		dag->Sources[dag->SourceCount].EventCode = eventCode;
		return dag->SourceCount++;
	}
}
