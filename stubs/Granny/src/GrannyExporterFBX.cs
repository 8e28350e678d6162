// Stand-in for the animation SDK's FBX exporter (GrannyExporterFBX and its progress_window): reads an
// ASCII FBX scene (7.x layout: GlobalSettings, Objects, Connections) and writes a .gr2 in the stand-in's
// own format (see GrannyNative.FileInfo). It takes the meshes (named after their models, with vertex and
// index counts, their materials and the bones of their skin clusters), the bones (LimbNode models, their
// parents and local transforms) with one model over them all named after the file, and the frame rate and
// takes (animation stacks) of the scene. Animation curves are not read: each animation holds one rest-pose
// track per bone. With an animation settings file (see ExportFBXFile) the animations are its entries.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

/// <summary>The exporter's progress: steps done of the total, the current task; Canceled stops an export.</summary>
public class progress_window
{
	public int TotalSteps;
	public int CurrentStep;
	public string TaskName = "";
	public bool Canceled;
}

public static class GrannyExporterFBX
{
	public delegate void progress_callback(progress_window progress);

	/// <summary>Called after each step of an export.</summary>
	public static progress_callback ProgressUpdate;

	const double KTimePerSecond = 46186158000.0;

	/// <summary>
	/// Exports the FBX scene into gr2. settingsXml names an animation settings file, or is null: its root's
	/// "settings" attribute goes into the exporter info, and each Animation element (name, start and end
	/// frame) becomes one animation; without any, each take of the scene does (or, with no takes, the whole
	/// time span, named after the file). False when the FBX can't be read or the export was canceled.
	/// </summary>
	public static bool ExportFBXFile(string fbx, string gr2, string settingsXml)
	{
		try
		{
			return Export(fbx, gr2, settingsXml);
		}
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is FormatException || e is InvalidCastException || e is ArgumentException || e is XmlException)
		{
			return false;
		}
	}

	static bool Export(string fbx, string gr2, string settingsXml)
	{
		progress_window progress = new progress_window { TotalSteps = 2, TaskName = "Reading " + Path.GetFileName(fbx) };
		FbxNode scene = FbxNode.Parse(File.ReadAllText(fbx));
		if (scene.Child("Objects") == null)
			return false;
		string name = Path.GetFileNameWithoutExtension(fbx);
		var info = new granny_file_info { ArtToolInfo = (string)scene.Child("Creator")?.Props.FirstOrDefault() ?? "FBX" };
		var objects = scene.Child("Objects").Children.ToDictionary(o => Convert.ToInt64(o.Props[0], CultureInfo.InvariantCulture));
		var links = (scene.Child("Connections")?.Children ?? new List<FbxNode>()).Where(c => c.Props.Count >= 3)
			.Select(c => new { Child = Convert.ToInt64(c.Props[1], CultureInfo.InvariantCulture), Parent = Convert.ToInt64(c.Props[2], CultureInfo.InvariantCulture) }).ToList();
		Func<long, string, IEnumerable<FbxNode>> parents = (id, kind) => links.Where(l => l.Child == id && objects.ContainsKey(l.Parent) && objects[l.Parent].Name == kind).Select(l => objects[l.Parent]);
		Func<long, string, IEnumerable<FbxNode>> children = (id, kind) => links.Where(l => l.Parent == id && objects.ContainsKey(l.Child) && objects[l.Child].Name == kind).Select(l => objects[l.Child]);

		// Bones, parents before children.
		var skeleton = new granny_skeleton { Name = name };
		var boneNodes = objects.Values.Where(o => o.Name == "Model" && o.Class == "LimbNode").ToList();
		var pending = new List<FbxNode>(boneNodes);
		while (pending.Count > 0)
		{
			FbxNode bone = pending.FirstOrDefault(b => !parents(b.Id, "Model").Any(p => pending.Contains(p))) ?? pending[0];
			pending.Remove(bone);
			FbxNode parent = parents(bone.Id, "Model").FirstOrDefault(boneNodes.Contains);
			skeleton.Bones.Add(new granny_bone { Name = bone.ObjectName, ParentIndex = parent == null ? -1 : skeleton.Bones.FindIndex(b => b.Name == parent.ObjectName), LocalTransform = Transform(bone) });
		}

		var materials = new Dictionary<FbxNode, granny_material>();
		foreach (FbxNode geometry in objects.Values.Where(o => o.Name == "Geometry" && o.Class == "Mesh"))
		{
			FbxNode model = parents(geometry.Id, "Model").FirstOrDefault();
			var mesh = new granny_mesh
			{
				Name = (model ?? geometry).ObjectName,
				VertexCount = (geometry.Child("Vertices")?.Values.Count ?? 0) / 3,
				IndexCount = geometry.Child("PolygonVertexIndex")?.Values.Count ?? 0
			};
			foreach (FbxNode material in model == null ? Enumerable.Empty<FbxNode>() : children(model.Id, "Material"))
			{
				if (!materials.ContainsKey(material))
					materials[material] = new granny_material { Name = material.ObjectName };
				mesh.MaterialBindings.Add(materials[material]);
			}
			foreach (FbxNode skin in children(geometry.Id, "Deformer"))
				foreach (FbxNode cluster in children(skin.Id, "Deformer"))
					mesh.BoneBindings.AddRange(children(cluster.Id, "Model").Select(b => b.ObjectName).Where(b => !mesh.BoneBindings.Contains(b)));
			info.Meshes.Add(mesh);
		}
		info.Materials.AddRange(materials.Values);
		info.Skeletons.Add(skeleton);
		info.Models.Add(new granny_model { Name = name, Skeleton = skeleton, MeshBindings = new List<granny_mesh>(info.Meshes) });

		// Frame rate and takes.
		FbxNode global = scene.Child("GlobalSettings")?.Child("Properties70");
		double[] rates = { 30, 120, 100, 60, 50, 48, 30, 30, 29.97, 29.97, 25, 24, 1000, 23.976, 0, 96, 72, 59.94 };
		int mode = (int)Property(global, "TimeMode", 0);
		double fps = mode >= 0 && mode < rates.Length && rates[mode] > 0 ? rates[mode] : Property(global, "CustomFrameRate", 30);
		var ranges = new List<Tuple<string, double, double>>();
		string settings = "";
		if (settingsXml != null && File.Exists(settingsXml))
		{
			XmlDocument xml = new XmlDocument();
			xml.Load(settingsXml);
			settings = xml.DocumentElement.GetAttribute("settings");
			foreach (XmlElement entry in xml.DocumentElement.SelectNodes("Animation"))
				ranges.Add(Tuple.Create(entry.GetAttribute("name"), double.Parse(entry.GetAttribute("start"), CultureInfo.InvariantCulture) / fps, double.Parse(entry.GetAttribute("end"), CultureInfo.InvariantCulture) / fps));
		}
		if (ranges.Count == 0)
		{
			foreach (FbxNode stack in objects.Values.Where(o => o.Name == "AnimationStack"))
			{
				FbxNode p = stack.Child("Properties70");
				ranges.Add(Tuple.Create(stack.ObjectName, Property(p, "LocalStart", Property(p, "ReferenceStart", 0)) / KTimePerSecond, Property(p, "LocalStop", Property(p, "ReferenceStop", 0)) / KTimePerSecond));
			}
		}
		if (ranges.Count == 0 && Property(global, "TimeSpanStop", 0) > Property(global, "TimeSpanStart", 0))
			ranges.Add(Tuple.Create(name, Property(global, "TimeSpanStart", 0) / KTimePerSecond, Property(global, "TimeSpanStop", 0) / KTimePerSecond));
		info.ExporterInfo = "FBX exporter stand-in" + (settings.Length > 0 ? " (" + settings + ")" : "");

		progress.TotalSteps += ranges.Count;
		if (Step(progress, "Exporting animations"))
			return false;
		foreach (var range in ranges)
		{
			var group = new granny_track_group { Name = name };
			group.TransformTracks.AddRange(skeleton.Bones.Select(b => new granny_transform_track { Name = b.Name }));
			info.Animations.Add(new granny_animation { Name = range.Item1, Duration = (float)(range.Item3 - range.Item2), TimeStep = (float)(1 / fps), TrackGroups = { group } });
			if (Step(progress, "Exporting " + range.Item1))
				return false;
		}
		GrannyNative.GrannyWriteFileInfo(info, gr2);
		return !Step(progress, "Written " + Path.GetFileName(gr2));
	}

	/// <summary>Counts a step done and reports it; true when the export is to stop.</summary>
	static bool Step(progress_window progress, string task)
	{
		progress.CurrentStep++;
		progress.TaskName = task;
		ProgressUpdate?.Invoke(progress);
		return progress.Canceled;
	}

	/// <summary>The number value of the P: entry named name in a Properties70 node, or fallback.</summary>
	static double Property(FbxNode properties, string name, double fallback)
	{
		FbxNode p = properties?.Children.FirstOrDefault(c => c.Props.Count > 4 && (c.Props[0] as string) == name);
		return p == null ? fallback : Convert.ToDouble(p.Props[4], CultureInfo.InvariantCulture);
	}

	/// <summary>Lcl Translation, Rotation (degrees, XYZ order) and Scaling of a model as a transform.</summary>
	static granny_transform Transform(FbxNode model)
	{
		var t = new granny_transform();
		FbxNode p = model.Child("Properties70");
		Func<string, int, double> value = (property, i) => Convert.ToDouble(p?.Children.FirstOrDefault(c => c.Props.Count > 4 + i && (c.Props[0] as string) == property)?.Props[4 + i] ?? 0.0, CultureInfo.InvariantCulture);
		t.Position = new[] { (float)value("Lcl Translation", 0), (float)value("Lcl Translation", 1), (float)value("Lcl Translation", 2) };
		double[] half = Enumerable.Range(0, 3).Select(i => value("Lcl Rotation", i) * Math.PI / 360).ToArray();
		double cx = Math.Cos(half[0]), sx = Math.Sin(half[0]), cy = Math.Cos(half[1]), sy = Math.Sin(half[1]), cz = Math.Cos(half[2]), sz = Math.Sin(half[2]);
		t.Orientation = new[] { (float)(sx * cy * cz - cx * sy * sz), (float)(cx * sy * cz + sx * cy * sz), (float)(cx * cy * sz - sx * sy * cz), (float)(cx * cy * cz + sx * sy * sz) };
		bool scaled = p?.Children.Any(c => (c.Props.FirstOrDefault() as string) == "Lcl Scaling") == true;
		for (int i = 0; i < 3; i++)
			t.ScaleShear[i * 4] = scaled ? (float)value("Lcl Scaling", i) : 1;
		t.Flags = (t.Position.Any(v => v != 0) ? 1 : 0) | (half.Any(v => v != 0) ? 2 : 0) | (scaled ? 4 : 0);
		return t;
	}

	/// <summary>
	/// A node of an ASCII FBX file: "Name: prop, prop, ... { children }". Props are strings (quoted) or
	/// numbers (as double); an array "*n { a: v, v, ... }" keeps its values in the child "a".
	/// </summary>
	class FbxNode
	{
		public string Name;
		public List<object> Props = new List<object>();
		public List<FbxNode> Children = new List<FbxNode>();

		public long Id { get { return Convert.ToInt64(Props[0], CultureInfo.InvariantCulture); } }
		public string Class { get { return Props.Count > 2 ? Props[2] as string : null; } }
		/// <summary>"Model::Body" gives "Body".</summary>
		public string ObjectName
		{
			get
			{
				string full = Props.Count > 1 ? Props[1] as string ?? "" : "";
				int at = full.LastIndexOf("::", StringComparison.Ordinal);
				return at < 0 ? full : full.Substring(at + 2);
			}
		}
		public List<object> Values { get { return Child("a")?.Props ?? Props; } }

		public FbxNode Child(string name)
		{
			return Children.FirstOrDefault(c => c.Name == name);
		}

		public static FbxNode Parse(string text)
		{
			List<string> tokens = Tokens(text).ToList();
			int at = 0;
			FbxNode root = new FbxNode();
			ReadChildren(root, tokens, ref at);
			return root;
		}

		static void ReadChildren(FbxNode parent, List<string> tokens, ref int at)
		{
			while (at < tokens.Count && tokens[at] != "}")
			{
				string token = tokens[at++];
				if (!token.EndsWith(":") || token.StartsWith("\""))
					throw new FormatException("FBX: a name was expected, not " + token);
				FbxNode node = new FbxNode { Name = token.Substring(0, token.Length - 1) };
				parent.Children.Add(node);
				while (at < tokens.Count && tokens[at] != "{" && tokens[at] != "}" && !IsName(tokens[at]))
				{
					node.Props.Add(Value(tokens[at++]));
					if (at < tokens.Count && tokens[at] == ",")
						at++;
				}
				if (at < tokens.Count && tokens[at] == "{")
				{
					at++;
					ReadChildren(node, tokens, ref at);
					if (at++ >= tokens.Count)
						throw new FormatException("FBX: a } is missing");
				}
			}
		}

		static bool IsName(string token)
		{
			return token.EndsWith(":") && !token.StartsWith("\"");
		}

		static object Value(string token)
		{
			double number;
			if (token.StartsWith("\""))
				return token.Substring(1, token.Length - 2);
			return double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : token;
		}

		/// <summary>Quoted strings (with their quotes), "{", "}", ",", and bare words; ";" starts a comment.</summary>
		static IEnumerable<string> Tokens(string text)
		{
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				if (char.IsWhiteSpace(c))
					i++;
				else if (c == ';')
					while (i < text.Length && text[i] != '\n')
						i++;
				else if (c == '"')
				{
					int end = text.IndexOf('"', i + 1);
					if (end < 0)
						throw new FormatException("FBX: a string is not closed");
					yield return text.Substring(i, end - i + 1);
					i = end + 1;
				}
				else if (c == '{' || c == '}' || c == ',')
				{
					yield return c.ToString();
					i++;
				}
				else
				{
					int start = i;
					while (i < text.Length && !char.IsWhiteSpace(text[i]) && ",{};\"".IndexOf(text[i]) < 0)
						i++;
					yield return text.Substring(start, i - start);
				}
			}
		}
	}
}
