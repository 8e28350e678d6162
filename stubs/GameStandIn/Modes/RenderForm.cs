// Stands in for the viewer's side of 007's RenderForm (a "3D View"): it takes the window, camera and render
// settings it is sent and renders nothing; it reports the shader state and one empty frame when given its window,
// and for the asset shown (an id from MainClientMode's LoadAsset) its bone display flags, colours, FPS display and
// bounds. Bounds come from the asset's file: every line of three numbers is a point, the box holds them all.
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Telterex.Framework;

namespace GameStandIn
{
	class RenderForm : GameMode
	{
		static readonly string[] s_BoneFlags = { "Points", "Axes", "Connections", "Labels", "Positions", "Indices" };

		readonly bool[] m_BoneFlags = { true, false, true, false, false, false };
		readonly Color[] m_Colors = { Color.Yellow, Color.Orange, Color.Red, Color.Lime, Color.Blue, Color.White, Color.Cyan };
		string m_BoneFilter = "";
		bool m_FPSEnabled;
		int m_AssetId;

		public override string[][] Table
		{
			get
			{
				return new[]
				{
					new[] { "SetWindow", "HWND" }, new[] { "ProjMatrixUpdate", "FGXMatrixRow" }, new[] { "ViewMatrixUpdate", "FGXMatrixRow" },
					new[] { "SetBackgroundColor", "FGXVector4" }, new[] { "SetAssetId", "int" }, new[] { "RequestBounds", "int" },
					new[] { "SetZMode", "int" }, new[] { "SetAlphaMode", "int" }, new[] { "WindowResized" },
					new[] { "BoneSetFilter", "int", "string" }, new[] { "SetColorOption", "int", "int", "Color" }, new[] { "SetFPSEnable", "int", "bool" },
				}.Concat(s_BoneFlags.Select(flag => new[] { "BoneShow" + flag, "int", "bool" })).ToArray();
			}
		}

		protected override void OnMessage(string name, object[] args)
		{
			// The bone, colour and FPS choices name the asset they are for; those for no asset (0) or another are dropped.
			if (name.StartsWith("Bone") || name.StartsWith("SetColor") || name.StartsWith("SetFPS"))
			{
				if ((int)args[0] == 0 || (int)args[0] != m_AssetId)
					return;
			}
			switch (name)
			{
				case "SetWindow":
					Send("ShaderCallback", "Compiling,Shaders/Skinned.fsl,1,1");
					Send("ShaderComplete");
					Send("BeginRender");
					Send("EndRender");
					break;
				case "SetAssetId":
					m_AssetId = (int)args[0];
					if (m_AssetId != 0)
						SendAssetState();
					break;
				case "RequestBounds":
					if ((int)args[0] != 0 && (int)args[0] == m_AssetId)
						SendBounds();
					break;
				case "BoneSetFilter":
					m_BoneFilter = (string)args[1];
					break;
				case "SetColorOption":
					m_Colors[(int)args[1]] = (Color)args[2];
					break;
				case "SetFPSEnable":
					m_FPSEnabled = (bool)args[1];
					break;
				default:
					if (name.StartsWith("BoneShow"))
						m_BoneFlags[System.Array.IndexOf(s_BoneFlags, name.Substring("BoneShow".Length))] = (bool)args[1];
					break;
			}
		}

		void SendAssetState()
		{
			for (int i = 0; i < s_BoneFlags.Length; i++)
				Send("BoneShow" + s_BoneFlags[i] + "Enabled", m_AssetId, m_BoneFlags[i]);
			Send("BoneSetFilter", m_AssetId, m_BoneFilter);
			for (int i = 0; i < m_Colors.Length; i++)
				Send("ColorType", m_AssetId, i, m_Colors[i]);
			Send("FPSEnable", m_AssetId, m_FPSEnabled);
		}

		void SendBounds()
		{
			string file;
			float[][] points = MainClientMode.Assets.TryGetValue(m_AssetId, out file)
				? File.ReadAllLines(file).Select(line => line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries))
					.Where(words => words.Length == 3 && words.All(word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out _)))
					.Select(words => words.Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray()).ToArray()
				: new float[0][];
			if (points.Length == 0)
				points = new[] { new[] { -1f, -1f, -1f }, new[] { 1f, 1f, 1f } };
			Vec3 min = new Vec3(points.Min(p => p[0]), points.Min(p => p[1]), points.Min(p => p[2]));
			Vec3 max = new Vec3(points.Max(p => p[0]), points.Max(p => p[1]), points.Max(p => p[2]));
			Send("BoundCenter", m_AssetId, new Vec3((min.X + max.X) / 2, (min.Y + max.Y) / 2, (min.Z + max.Z) / 2));
			Send("BoundMin", m_AssetId, min);
			Send("BoundMax", m_AssetId, max);
		}
	}
}
