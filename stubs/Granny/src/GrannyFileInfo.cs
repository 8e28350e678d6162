// Stand-in for the native animation SDK's file contents (granny_file_info and what hangs off it):
// plain managed objects that GrannyNative reads from and writes to the stand-in's own .gr2 format.
using System.Collections.Generic;

public class granny_transform
{
	public int Flags; // 1 position, 2 orientation, 4 scale/shear
	public float[] Position = { 0, 0, 0 };
	public float[] Orientation = { 0, 0, 0, 1 };
	public float[] ScaleShear = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
}

public class granny_bone
{
	public string Name;
	public int ParentIndex = -1;
	public granny_transform LocalTransform = new granny_transform();
}

public class granny_skeleton
{
	public string Name;
	public int LODType;
	public List<granny_bone> Bones = new List<granny_bone>();
}

/// <summary>Value is a string, int, float, bool or float[].</summary>
public class granny_parameter
{
	public string Name;
	public int Type;
	public object Value;
}

public class granny_parameter_set
{
	public string Block;
	public bool Active = true;
	public List<granny_parameter> Parameters = new List<granny_parameter>();
}

public class granny_material
{
	public string Name;
	public string ShaderSet;
	public int SkinBoneCount, AlphaMode, ZMode, AlphaRef;
	public List<granny_parameter_set> ParameterSets = new List<granny_parameter_set>();
}

public class granny_mesh
{
	public string Name;
	public int VertexCount, IndexCount;
	public List<granny_material> MaterialBindings = new List<granny_material>();
	public List<string> BoneBindings = new List<string>();
}

public class granny_model
{
	public string Name;
	public granny_skeleton Skeleton;
	public granny_transform InitialPlacement = new granny_transform();
	public List<granny_mesh> MeshBindings = new List<granny_mesh>();
}

/// <summary>Key values at the knot times: Controls holds Dimension floats per knot.</summary>
public class granny_curve
{
	public int Dimension;
	public float[] Knots = new float[0];
	public float[] Controls = new float[0];
}

/// <summary>The animation of one bone (by name).</summary>
public class granny_transform_track
{
	public string Name;
	public int Flags;
	public granny_curve PositionCurve, OrientationCurve, ScaleShearCurve;
}

public class granny_track_group
{
	public string Name;
	public List<granny_transform_track> TransformTracks = new List<granny_transform_track>();
}

public class granny_animation
{
	public string Name;
	public float Duration, TimeStep, Oversampling = 1;
	public List<granny_track_group> TrackGroups = new List<granny_track_group>();
}

public class granny_file_info
{
	public string ArtToolInfo = "", ExporterInfo = "";
	public List<granny_material> Materials = new List<granny_material>();
	public List<granny_skeleton> Skeletons = new List<granny_skeleton>();
	public List<granny_mesh> Meshes = new List<granny_mesh>();
	public List<granny_model> Models = new List<granny_model>();
	public List<granny_animation> Animations = new List<granny_animation>();
	public List<string> TrackMaskNames = new List<string>();
}

/// <summary>Strings that file strings "#n" stand for.</summary>
public class granny_string_database
{
	public List<string> Strings = new List<string>();
}
