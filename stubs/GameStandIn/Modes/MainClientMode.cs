// Stands in for the viewer's side of 007's MainClientMode (the "Viewer" category's link, port 4320): it keeps the
// asset search paths it is sent, answers them (or RequestShaderState) with its shader catalogue, render-state lists
// and shader-complete state, and answers LoadAsset with LoadedAsset(id, file found under those paths or the working
// directory). It renders and plays nothing.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameStandIn
{
	class MainClientMode : GameMode
	{
		/// <summary>The loaded assets' files by id, shared with the 3D Views (RenderForm) of this viewer.</summary>
		public static readonly Dictionary<int, string> Assets = new Dictionary<int, string>();

		static readonly string[] s_AlphaModes = { "Opaque", "AlphaTest", "AlphaBlend", "Additive" };
		static readonly string[] s_ZModes = { "ZTestWrite", "ZTestOnly", "ZOff" };

		readonly List<string> m_BasePaths = new List<string>();

		public override string[][] Table
		{
			get
			{
				return new[]
				{
					new[] { "AssetPathBegin" }, new[] { "AssetPathBase", "string" }, new[] { "AssetPathPakFile", "string" },
					new[] { "AssetPathEnd" }, new[] { "RequestShaderState" }, new[] { "LoadAsset", "string", "int" },
					new[] { "SetAssetLocalClock", "int", "float" }, new[] { "SetPlaybackEventCode", "int", "int" },
					new[] { "SetPlaybackTrackMask", "int", "string" }, new[] { "ResetPlayback", "int" },
					new[] { "SetActionValue", "int", "int" }, new[] { "SetPlaybackAnimationGraph", "int", "string" },
					new[] { "SetTrackingMode", "int", "int" }, new[] { "StopAllSounds" }, new[] { "PlayScriptSound", "string" },
					new[] { "Play2DSound", "string" }, new[] { "Play3DSound", "string" }, new[] { "StopTrackedSound", "string" },
					new[] { "RemoveAsset", "int" },
				};
			}
		}

		protected override void OnMessage(string name, object[] args)
		{
			switch (name)
			{
				case "AssetPathBegin":
					m_BasePaths.Clear();
					break;
				case "AssetPathBase":
					m_BasePaths.Add((string)args[0]);
					break;
				case "AssetPathEnd":
				case "RequestShaderState":
					SendShaderState();
					break;
				case "LoadAsset":
					string file = Resolve((string)args[0]);
					if (file != null)
						Assets[(int)args[1]] = file;
					Send("LoadedAsset", (int)args[1], file != null);
					break;
				case "RemoveAsset":
					Assets.Remove((int)args[0]);
					break;
			}
		}

		/// <summary>The file as given if rooted, else under the first base path (then the working directory) that has it; null if none.</summary>
		string Resolve(string file)
		{
			return m_BasePaths.Concat(new[] { Directory.GetCurrentDirectory() }).Select(root => Path.Combine(root, file)).FirstOrDefault(File.Exists);
		}

		void SendShaderState()
		{
			Send("ShaderDefinitionsStart");
			Send("ShaderDefinitionBegin", "Skinned, 75");
			Send("ConstantSetBegin", "PerObject");
			SendVariable("World,float4x4,0,WORLD,64,USAGE_ROW|USAGE_DYNAMIC,0,-1");
			SendVariable("DiffuseColor,float,0,COLOR,4,COLOR|MUTABLE,4,0");
			SendVariable("SpecularPower,float,0,POWER,1,MUTABLE,5,1");
			Send("ConstantSetEnd", "PerObject");
			Send("SamplerSetBegin", "Textures");
			SendVariable("DiffuseMap,texture2D,6,DIFFUSE,0,UNIFORM,-1,0");
			Send("SamplerSetEnd", "Textures");
			Send("ShaderDefinitionEnd", "Skinned");
			Send("ShaderDefinitionBegin", "Standard, 0");
			Send("ConstantSetBegin", "PerMaterial");
			SendVariable("DiffuseColor,float,0,COLOR,4,COLOR|MUTABLE,0,0");
			Send("ConstantSetEnd", "PerMaterial");
			Send("ShaderDefinitionEnd", "Standard");
			Send("ShaderDefinitionsComplete");
			SendOptions("AlphaMode", s_AlphaModes);
			SendOptions("ZMode", s_ZModes);
			Send("ShaderCompleteStatus", true);
		}

		void SendVariable(string definition)
		{
			Send("VariableBegin", definition);
			Send("VariableEnd", definition.Split(',')[0]);
		}

		void SendOptions(string kind, string[] options)
		{
			Send(kind + "Begin");
			foreach (string option in options)
				Send(kind + "Option", option);
			Send(kind, 0);
		}
	}
}
