// Stand-in for the native animation SDK's file reading and dag2 conversion: reads and writes the
// stand-in's own .dge format (see Write below), little-endian, strings length-prefixed UTF-8.
using System;
using System.IO;
using System.Runtime.InteropServices;

public static unsafe partial class GrannyNative
{
	const int DagMagic = 0x32474447; // "GDG2"

	/// <summary>Copies the bytes into a file block that GrannyFreeFile frees.</summary>
	public static granny_file* GrannyReadEntireFileFromMemory(int size, void* memory)
	{
		// Unlike the SDK's reader, which parses the file and gives null for data it cannot read,
		// this stub only copies the bytes and never fails, so a bad image is first caught when
		// GrannyGetDag2Info checks the magic, version and length.
		granny_file* file = (granny_file*)Marshal.AllocHGlobal(sizeof(granny_file));
		file->Size = size;
		file->Bytes = (byte*)Marshal.AllocHGlobal(Math.Max(size, 1));
		Buffer.MemoryCopy(memory, file->Bytes, size, size);
		return file;
	}

	public static void GrannyFreeFile(granny_file* file)
	{
		Marshal.FreeHGlobal((IntPtr)file->Bytes);
		Marshal.FreeHGlobal((IntPtr)file);
	}

	/// <summary>The dag image in the file, or null when the file holds none.</summary>
	public static granny_dag2_info* GrannyGetDag2Info(granny_file* file)
	{
		if (file->Size < sizeof(granny_dag2_info))
			return null;
		granny_dag2_info* info = (granny_dag2_info*)file->Bytes;
		return (info->Magic == DagMagic && info->Version == 1 && info->Length <= file->Size) ? info : null;
	}

	/// <summary>Builds the dag of a .dge image in the arena.</summary>
	public static granny_dag2* GrannyNewDag2FromInfo(granny_dag2_info* info, granny_memory_arena* arena)
	{
		granny_dag2* dag = GrannyNewDagInPlace(GrannyMemoryArenaPush(arena, sizeof(granny_dag2)));
		using (var reader = new BinaryReader(new UnmanagedMemoryStream((byte*)info, info->Length)))
		{
			reader.ReadBytes(sizeof(granny_dag2_info));
			int sources = reader.ReadInt32();
			for (int i = 0; i < sources; i++)
				GrannyFindDag2SourceIndex(dag, reader.ReadInt32());
			int nodes = reader.ReadInt32();
			for (int n = 0; n < nodes; n++)
			{
				granny_dag2_node* node = NewNode(dag, arena, reader.ReadString(), none, none);
				GrannySetDag2NodeEditorData(node, reader.ReadString(), reader.ReadSingle(), reader.ReadSingle());
				node->IsRoot = reader.ReadInt32();
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					GrannySetDag2NodeInput(node, i, reader.ReadString(), reader.ReadInt32());
					node->InputSlots[i].SourceNode = reader.ReadInt32();
					node->InputSlots[i].SourceOutput = reader.ReadInt32();
				}
				count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
					GrannySetDag2NodeOutput(node, i, reader.ReadString(), reader.ReadInt32());
				count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					string name = reader.ReadString();
					int kind = reader.ReadInt32();
					GrannySetDag2NodeValue(node, name, kind == 0 ? (object)reader.ReadInt32() : kind == 1 ? (object)reader.ReadSingle() : reader.ReadString());
				}
				count = reader.ReadInt32();
				if (count >= 0)
				{
					node->Sequence = (granny_dag2_nodedata_sequence*)GrannyMemoryArenaPush(arena, sizeof(granny_dag2_nodedata_sequence));
					node->Sequence->SequenceLength = count;
					node->Sequence->Sequence = (granny_dag2_nodedata_sequence_edge*)GrannyMemoryArenaPush(arena, count * sizeof(granny_dag2_nodedata_sequence_edge));
					for (int i = 0; i < count; i++)
					{
						node->Sequence->Sequence[i].SourceIndex = reader.ReadInt32();
						node->Sequence->Sequence[i].Speed = reader.ReadSingle();
						node->Sequence->Sequence[i].CheckCallbacks = reader.ReadInt32();
					}
				}
				count = reader.ReadInt32();
				if (count >= 0)
				{
					node->PoseAnimSource = (granny_dag2_nodedata_poseanimsource*)GrannyMemoryArenaPush(arena, sizeof(granny_dag2_nodedata_poseanimsource));
					node->PoseAnimSource->SourceIndexCount = count;
					node->PoseAnimSource->SourceIndices = (granny_dag2_nodedata_poseanimsource_edge*)GrannyMemoryArenaPush(arena, count * sizeof(int));
					for (int i = 0; i < count; i++)
						node->PoseAnimSource->SourceIndices[i] = reader.ReadInt32();
				}
			}
		}
		return dag;
	}

	/// <summary>
	/// Writes a .dge: header (magic "GDG2", version 1, length); source count and each event code;
	/// node count and per node: type marker, name, editor x, y, root flag; inputs (name, type,
	/// source node, source output); outputs (name, type); parameters (name, kind 0 int / 1 float /
	/// 2 string, value); sequence edges (count or -1; source, speed, check callbacks); pose-anim
	/// source indices (count or -1; index).
	/// </summary>
	public static bool GrannyWriteDag2ToFile(granny_dag2* dag, string fileName)
	{
		using (var stream = new MemoryStream())
		using (var writer = new BinaryWriter(stream))
		{
			writer.Write(DagMagic);
			writer.Write(1);
			writer.Write(0);
			writer.Write(dag->SourceCount);
			for (int i = 0; i < dag->SourceCount; i++)
				writer.Write(dag->Sources[i].EventCode);
			writer.Write(dag->NodeCount);
			for (int n = 0; n < dag->NodeCount; n++)
			{
				granny_dag2_node* node = dag->Nodes[n];
				writer.Write(ReadString(node->TypeMarker));
				writer.Write(ReadString(node->Name) ?? "");
				writer.Write(node->EditorX);
				writer.Write(node->EditorY);
				writer.Write(node->IsRoot);
				writer.Write(node->InputSlotCount);
				for (int i = 0; i < node->InputSlotCount; i++)
				{
					writer.Write(ReadString(node->InputSlots[i].Name));
					writer.Write(node->InputSlots[i].Type);
					writer.Write(node->InputSlots[i].SourceNode);
					writer.Write(node->InputSlots[i].SourceOutput);
				}
				writer.Write(node->OutputSlotCount);
				for (int i = 0; i < node->OutputSlotCount; i++)
				{
					writer.Write(ReadString(node->OutputSlots[i].Name));
					writer.Write(node->OutputSlots[i].Type);
				}
				writer.Write(node->ParameterCount);
				for (int i = 0; i < node->ParameterCount; i++)
				{
					granny_dag2_parameter* p = node->Parameters + i;
					writer.Write(ReadString(p->Name));
					writer.Write(p->Kind);
					if (p->Kind == 0) writer.Write(p->Int);
					else if (p->Kind == 1) writer.Write(p->Float);
					else writer.Write(ReadString(p->String));
				}
				int count = node->Sequence != null ? node->Sequence->SequenceLength : -1;
				writer.Write(count);
				for (int i = 0; i < count; i++)
				{
					writer.Write(node->Sequence->Sequence[i].SourceIndex);
					writer.Write(node->Sequence->Sequence[i].Speed);
					writer.Write(node->Sequence->Sequence[i].CheckCallbacks);
				}
				count = node->PoseAnimSource != null ? node->PoseAnimSource->SourceIndexCount : -1;
				writer.Write(count);
				for (int i = 0; i < count; i++)
					writer.Write((int)node->PoseAnimSource->SourceIndices[i]);
			}
			writer.Flush();
			byte[] bytes = stream.ToArray();
			BitConverter.GetBytes(bytes.Length).CopyTo(bytes, 8);
			File.WriteAllBytes(fileName, bytes);
		}
		// This stub always returns true, and a failed write throws from File.WriteAllBytes,
		// whereas the SDK's function reports failure by returning false.
		return true;
	}
}
