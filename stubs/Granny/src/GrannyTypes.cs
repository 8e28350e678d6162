// Stand-in for the native animation SDK's blend-graph (dag2) structures, as the 009 proxy reads them.
// They live in unmanaged memory pushed on a granny_memory_arena (see GrannyNative).
public struct granny_memory_arena { public int BlockCount; }

public struct granny_dag2_instance { public int Unused; }

public unsafe struct granny_file { public int Size; public byte* Bytes; }

/// <summary>Header of a .dge image inside a granny_file: magic "GDG2", version, total length.</summary>
public struct granny_dag2_info { public int Magic; public int Version; public int Length; }

/// <summary>Fits in the 32 bytes the proxy pushes for GrannyNewDagInPlace (64-bit).</summary>
public unsafe struct granny_dag2
{
	public int NodeCount;
	public int SourceCount;
	public granny_dag2_node** Nodes;
	public granny_dag2_source* Sources;
	public granny_memory_arena* Arena;
}

public unsafe struct granny_dag2_node
{
	public int InputSlotCount;
	public granny_dag2_input_edge* InputSlots;
	public int OutputSlotCount;
	public granny_dag2_output_edge* OutputSlots;
	public int Index;
	public int IsRoot;
	public sbyte* TypeMarker;
	public sbyte* Name;
	public float EditorX, EditorY;
	public int ParameterCount;
	public granny_dag2_parameter* Parameters;
	public granny_dag2_nodedata_sequence* Sequence;
	public granny_dag2_nodedata_poseanimsource* PoseAnimSource;
	public granny_memory_arena* Arena;
}

/// <summary>Type: 0 scalar, 1 pose, 2 track mask. SourceNode is the feeding node's index, -1 if none.</summary>
public unsafe struct granny_dag2_input_edge { public sbyte* Name; public int Type; public int SourceNode; public int SourceOutput; }

public unsafe struct granny_dag2_output_edge { public sbyte* Name; public int Type; }

/// <summary>Kind: 0 int, 1 float, 2 string.</summary>
public unsafe struct granny_dag2_parameter { public sbyte* Name; public int Kind; public int Int; public float Float; public sbyte* String; }

public struct granny_dag2_source { public int EventCode; }

public unsafe struct granny_dag2_nodedata_sequence { public int SequenceLength; public granny_dag2_nodedata_sequence_edge* Sequence; }

/// <summary>12 bytes, as the proxy pushes count * 12.</summary>
public struct granny_dag2_nodedata_sequence_edge { public int SourceIndex; public float Speed; public int CheckCallbacks; }

public unsafe struct granny_dag2_nodedata_poseanimsource { public int SourceIndexCount; public granny_dag2_nodedata_poseanimsource_edge* SourceIndices; }

/// <summary>An index into the dag's sources (-1 = none), read and written as an int.</summary>
public struct granny_dag2_nodedata_poseanimsource_edge
{
	public int Index;
	public static implicit operator int(granny_dag2_nodedata_poseanimsource_edge e) { return e.Index; }
	public static implicit operator granny_dag2_nodedata_poseanimsource_edge(int i) { return new granny_dag2_nodedata_poseanimsource_edge { Index = i }; }
}
