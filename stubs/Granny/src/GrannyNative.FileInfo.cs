// Stand-in for the native animation SDK's .gr2 / .gsd reading and writing, bone sampling and string
// remapping. The .gr2 format is the stand-in's own: magic "GGR2", version 1, then (BinaryWriter,
// strings length-prefixed UTF-8) art tool and exporter info; materials (name, shader set, skin bone
// count, alpha mode, z mode, alpha ref, parameter sets: block, active, parameters: name, type,
// tagged value); skeletons (name, LOD type, bones: name, parent, transform); meshes (name, vertex
// and index counts, material indices, bone names); models (name, skeleton index, placement, mesh
// indices); animations (name, duration, time step, oversampling, track groups: name, tracks: name,
// flags, 3 curves: dimension, knots, controls); track mask names. A transform is flags, 3 + 4 + 9
// floats. Objects reachable from the listed ones are written too. A .gsd is magic "GGSD", a count
// and the strings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static partial class GrannyNative
{
	const int FileMagic = 0x32524747; // "GGR2"
	const int StringMagic = 0x44534747; // "GGSD"

	public static bool GrannyWriteFileInfo(granny_file_info info, string fileName)
	{
		var meshes = info.Meshes.Union(info.Models.SelectMany(m => m.MeshBindings)).ToList();
		var materials = info.Materials.Union(meshes.SelectMany(m => m.MaterialBindings)).ToList();
		var skeletons = info.Skeletons.Union(info.Models.Where(m => m.Skeleton != null).Select(m => m.Skeleton)).ToList();
		using (var w = new BinaryWriter(File.Create(fileName)))
		{
			w.Write(FileMagic);
			w.Write(1);
			w.Write(info.ArtToolInfo ?? "");
			w.Write(info.ExporterInfo ?? "");
			w.Write(materials.Count);
			foreach (var m in materials)
			{
				w.Write(m.Name ?? ""); w.Write(m.ShaderSet ?? ""); w.Write(m.SkinBoneCount); w.Write(m.AlphaMode); w.Write(m.ZMode); w.Write(m.AlphaRef);
				w.Write(m.ParameterSets.Count);
				foreach (var s in m.ParameterSets)
				{
					w.Write(s.Block ?? ""); w.Write(s.Active); w.Write(s.Parameters.Count);
					foreach (var p in s.Parameters)
					{
						w.Write(p.Name ?? ""); w.Write(p.Type); WriteValue(w, p.Value);
					}
				}
			}
			w.Write(skeletons.Count);
			foreach (var s in skeletons)
			{
				w.Write(s.Name ?? ""); w.Write(s.LODType); w.Write(s.Bones.Count);
				foreach (var b in s.Bones)
				{
					w.Write(b.Name ?? ""); w.Write(b.ParentIndex); WriteTransform(w, b.LocalTransform);
				}
			}
			w.Write(meshes.Count);
			foreach (var m in meshes)
			{
				w.Write(m.Name ?? ""); w.Write(m.VertexCount); w.Write(m.IndexCount);
				WriteIndices(w, m.MaterialBindings.Select(b => materials.IndexOf(b)));
				w.Write(m.BoneBindings.Count);
				m.BoneBindings.ForEach(w.Write);
			}
			w.Write(info.Models.Count);
			foreach (var m in info.Models)
			{
				w.Write(m.Name ?? ""); w.Write(skeletons.IndexOf(m.Skeleton)); WriteTransform(w, m.InitialPlacement);
				WriteIndices(w, m.MeshBindings.Select(b => meshes.IndexOf(b)));
			}
			w.Write(info.Animations.Count);
			foreach (var a in info.Animations)
			{
				w.Write(a.Name ?? ""); w.Write(a.Duration); w.Write(a.TimeStep); w.Write(a.Oversampling); w.Write(a.TrackGroups.Count);
				foreach (var g in a.TrackGroups)
				{
					w.Write(g.Name ?? ""); w.Write(g.TransformTracks.Count);
					foreach (var t in g.TransformTracks)
					{
						w.Write(t.Name ?? ""); w.Write(t.Flags);
						WriteCurve(w, t.PositionCurve); WriteCurve(w, t.OrientationCurve); WriteCurve(w, t.ScaleShearCurve);
					}
				}
			}
			w.Write(info.TrackMaskNames.Count);
			info.TrackMaskNames.ForEach(w.Write);
		}
		return true;
	}

	/// <summary>Reads a .gr2; throws InvalidDataException when the file is not one.</summary>
	public static granny_file_info GrannyReadFileInfo(string fileName)
	{
		using (var r = new BinaryReader(File.OpenRead(fileName)))
		{
			if (r.ReadInt32() != FileMagic || r.ReadInt32() != 1)
				throw new InvalidDataException("Not a granny file: " + fileName);
			var info = new granny_file_info { ArtToolInfo = r.ReadString(), ExporterInfo = r.ReadString() };
			for (int i = r.ReadInt32(); i > 0; i--)
			{
				var m = new granny_material { Name = r.ReadString(), ShaderSet = r.ReadString(), SkinBoneCount = r.ReadInt32(), AlphaMode = r.ReadInt32(), ZMode = r.ReadInt32(), AlphaRef = r.ReadInt32() };
				for (int j = r.ReadInt32(); j > 0; j--)
				{
					var s = new granny_parameter_set { Block = r.ReadString(), Active = r.ReadBoolean() };
					for (int k = r.ReadInt32(); k > 0; k--)
						s.Parameters.Add(new granny_parameter { Name = r.ReadString(), Type = r.ReadInt32(), Value = ReadValue(r) });
					m.ParameterSets.Add(s);
				}
				info.Materials.Add(m);
			}
			for (int i = r.ReadInt32(); i > 0; i--)
			{
				var s = new granny_skeleton { Name = r.ReadString(), LODType = r.ReadInt32() };
				for (int j = r.ReadInt32(); j > 0; j--)
					s.Bones.Add(new granny_bone { Name = r.ReadString(), ParentIndex = r.ReadInt32(), LocalTransform = ReadTransform(r) });
				info.Skeletons.Add(s);
			}
			for (int i = r.ReadInt32(); i > 0; i--)
			{
				var m = new granny_mesh { Name = r.ReadString(), VertexCount = r.ReadInt32(), IndexCount = r.ReadInt32() };
				m.MaterialBindings.AddRange(ReadIndices(r).Select(x => info.Materials[x]));
				for (int j = r.ReadInt32(); j > 0; j--)
					m.BoneBindings.Add(r.ReadString());
				info.Meshes.Add(m);
			}
			for (int i = r.ReadInt32(); i > 0; i--)
			{
				var m = new granny_model { Name = r.ReadString() };
				int skeleton = r.ReadInt32();
				m.Skeleton = skeleton >= 0 ? info.Skeletons[skeleton] : null;
				m.InitialPlacement = ReadTransform(r);
				m.MeshBindings.AddRange(ReadIndices(r).Select(x => info.Meshes[x]));
				info.Models.Add(m);
			}
			for (int i = r.ReadInt32(); i > 0; i--)
			{
				var a = new granny_animation { Name = r.ReadString(), Duration = r.ReadSingle(), TimeStep = r.ReadSingle(), Oversampling = r.ReadSingle() };
				for (int j = r.ReadInt32(); j > 0; j--)
				{
					var g = new granny_track_group { Name = r.ReadString() };
					for (int k = r.ReadInt32(); k > 0; k--)
						g.TransformTracks.Add(new granny_transform_track { Name = r.ReadString(), Flags = r.ReadInt32(), PositionCurve = ReadCurve(r), OrientationCurve = ReadCurve(r), ScaleShearCurve = ReadCurve(r) });
					a.TrackGroups.Add(g);
				}
				info.Animations.Add(a);
			}
			for (int i = r.ReadInt32(); i > 0; i--)
				info.TrackMaskNames.Add(r.ReadString());
			return info;
		}
	}

	static void WriteIndices(BinaryWriter w, IEnumerable<int> indices)
	{
		var list = indices.ToList();
		w.Write(list.Count);
		list.ForEach(w.Write);
	}

	static List<int> ReadIndices(BinaryReader r)
	{
		var list = new List<int>();
		for (int i = r.ReadInt32(); i > 0; i--)
			list.Add(r.ReadInt32());
		return list;
	}

	static void WriteFloats(BinaryWriter w, float[] values)
	{
		w.Write(values.Length);
		foreach (float f in values)
			w.Write(f);
	}

	static float[] ReadFloats(BinaryReader r)
	{
		var values = new float[r.ReadInt32()];
		for (int i = 0; i < values.Length; i++)
			values[i] = r.ReadSingle();
		return values;
	}

	static void WriteTransform(BinaryWriter w, granny_transform t)
	{
		w.Write(t.Flags);
		WriteFloats(w, t.Position); WriteFloats(w, t.Orientation); WriteFloats(w, t.ScaleShear);
	}

	static granny_transform ReadTransform(BinaryReader r)
	{
		return new granny_transform { Flags = r.ReadInt32(), Position = ReadFloats(r), Orientation = ReadFloats(r), ScaleShear = ReadFloats(r) };
	}

	static void WriteCurve(BinaryWriter w, granny_curve c)
	{
		w.Write(c != null);
		if (c == null)
			return;
		w.Write(c.Dimension);
		WriteFloats(w, c.Knots); WriteFloats(w, c.Controls);
	}

	static granny_curve ReadCurve(BinaryReader r)
	{
		return r.ReadBoolean() ? new granny_curve { Dimension = r.ReadInt32(), Knots = ReadFloats(r), Controls = ReadFloats(r) } : null;
	}

	static void WriteValue(BinaryWriter w, object value)
	{
		if (value is int) { w.Write((byte)1); w.Write((int)value); }
		else if (value is float) { w.Write((byte)2); w.Write((float)value); }
		else if (value is bool) { w.Write((byte)3); w.Write((bool)value); }
		else if (value is float[]) { w.Write((byte)4); WriteFloats(w, (float[])value); }
		else if (value == null) w.Write((byte)5);
		else { w.Write((byte)0); w.Write(Convert.ToString(value)); }
	}

	static object ReadValue(BinaryReader r)
	{
		switch (r.ReadByte())
		{
			case 1: return r.ReadInt32();
			case 2: return r.ReadSingle();
			case 3: return r.ReadBoolean();
			case 4: return ReadFloats(r);
			case 5: return null;
			default: return r.ReadString();
		}
	}

	public static granny_string_database GrannyReadStringDatabase(string fileName)
	{
		using (var r = new BinaryReader(File.OpenRead(fileName)))
		{
			if (r.ReadInt32() != StringMagic)
				throw new InvalidDataException("Not a string database: " + fileName);
			var db = new granny_string_database();
			for (int i = r.ReadInt32(); i > 0; i--)
				db.Strings.Add(r.ReadString());
			return db;
		}
	}

	public static bool GrannyWriteStringDatabase(granny_string_database db, string fileName)
	{
		using (var w = new BinaryWriter(File.Create(fileName)))
		{
			w.Write(StringMagic);
			w.Write(db.Strings.Count);
			db.Strings.ForEach(w.Write);
		}
		return true;
	}

	/// <summary>Replaces every name "#n" in the file by string n of the database (when it has one).</summary>
	public static void GrannyRemapFileStrings(granny_file_info info, granny_string_database db)
	{
		Func<string, string> map = s =>
		{
			int n;
			return s != null && s.StartsWith("#") && int.TryParse(s.Substring(1), out n) && n >= 0 && n < db.Strings.Count ? db.Strings[n] : s;
		};
		info.Materials.ForEach(m => m.Name = map(m.Name));
		info.Meshes.ForEach(m => { m.Name = map(m.Name); m.BoneBindings = m.BoneBindings.Select(map).ToList(); });
		info.Skeletons.ForEach(s => { s.Name = map(s.Name); s.Bones.ForEach(b => b.Name = map(b.Name)); });
		info.Models.ForEach(m => m.Name = map(m.Name));
		info.Animations.ForEach(a => { a.Name = map(a.Name); a.TrackGroups.ForEach(g => g.TransformTracks.ForEach(t => t.Name = map(t.Name))); });
		info.TrackMaskNames = info.TrackMaskNames.Select(map).ToList();
	}

	/// <summary>
	/// The bone's world matrix (4x4, row vectors, 12..14 the translation) at the time, the model
	/// posed by the animation (bones without a track keep their rest transform); null for an
	/// unknown bone.
	/// </summary>
	public static float[] GrannySampleBone(granny_animation animation, granny_model model, string bone, float time)
	{
		List<granny_bone> bones = model.Skeleton.Bones;
		int index = bones.FindIndex(b => b.Name == bone);
		if (index < 0)
			return null;
		float[] world = null;
		for (int i = index; i >= 0; i = bones[i].ParentIndex)
		{
			var track = animation.TrackGroups.SelectMany(g => g.TransformTracks).FirstOrDefault(t => t.Name == bones[i].Name);
			float[] local = Matrix(track != null ? Sample(track, bones[i].LocalTransform, time) : bones[i].LocalTransform);
			world = world == null ? local : Multiply(world, local);
		}
		return Multiply(world, Matrix(model.InitialPlacement));
	}

	static granny_transform Sample(granny_transform_track track, granny_transform rest, float time)
	{
		return new granny_transform
		{
			Position = SampleCurve(track.PositionCurve, time) ?? rest.Position,
			Orientation = SampleCurve(track.OrientationCurve, time) ?? rest.Orientation,
			ScaleShear = SampleCurve(track.ScaleShearCurve, time) ?? rest.ScaleShear
		};
	}

	/// <summary>Linear between the knots around the time, clamped at the ends.</summary>
	static float[] SampleCurve(granny_curve curve, float time)
	{
		if (curve == null || curve.Knots.Length == 0)
			return null;
		int d = curve.Dimension, k = 0;
		while (k < curve.Knots.Length - 1 && curve.Knots[k + 1] <= time)
			k++;
		int next = Math.Min(k + 1, curve.Knots.Length - 1);
		float span = curve.Knots[next] - curve.Knots[k];
		float t = span > 0 ? Math.Max(0, Math.Min(1, (time - curve.Knots[k]) / span)) : 0;
		var values = new float[d];
		for (int i = 0; i < d; i++)
			values[i] = curve.Controls[k * d + i] + (curve.Controls[next * d + i] - curve.Controls[k * d + i]) * t;
		return values;
	}

	/// <summary>Scale/shear times rotation in the upper 3x3, position in the last row.</summary>
	static float[] Matrix(granny_transform t)
	{
		float x = t.Orientation[0], y = t.Orientation[1], z = t.Orientation[2], w = t.Orientation[3];
		float[] r = { 1 - 2 * (y * y + z * z), 2 * (x * y + z * w), 2 * (x * z - y * w),
			2 * (x * y - z * w), 1 - 2 * (x * x + z * z), 2 * (y * z + x * w),
			2 * (x * z + y * w), 2 * (y * z - x * w), 1 - 2 * (x * x + y * y) };
		var m = new float[16];
		for (int i = 0; i < 3; i++)
			for (int j = 0; j < 3; j++)
				for (int k = 0; k < 3; k++)
					m[i * 4 + j] += t.ScaleShear[i * 3 + k] * r[k * 3 + j];
		m[12] = t.Position[0]; m[13] = t.Position[1]; m[14] = t.Position[2]; m[15] = 1;
		return m;
	}

	static float[] Multiply(float[] a, float[] b)
	{
		var m = new float[16];
		for (int i = 0; i < 4; i++)
			for (int j = 0; j < 4; j++)
				for (int k = 0; k < 4; k++)
					m[i * 4 + j] += a[i * 4 + k] * b[k * 4 + j];
		return m;
	}
}
