// Stands in for the viewer's side of 001's material editor preview (TelterexMaterialEditor.MaterialEditorPreviewMode,
// on the "Viewer" category's link, port 4320): it keeps the materials it is told of (added, deleted, renamed, their
// shader), logs each change with the materials it then has and answers a new window or shader with the shader build's progress
// (ShaderCallback "stage,file,value,max") and ShaderComplete. It renders nothing.
using System.Collections.Generic;
using System.Linq;

namespace GameStandIn
{
	class MaterialEditorPreviewMode : GameMode
	{
		readonly Dictionary<string, string> m_Shaders = new Dictionary<string, string>();

		public override string[][] Table
		{
			get
			{
				return new[]
				{
					new[] { "SetWindow", "HWND" }, new[] { "SetPreviewAsset", "int" },
					new[] { "ShaderAdd", "string" }, new[] { "ShaderDelete", "string" }, new[] { "ShaderSelected", "string" },
					new[] { "ShaderRename", "string", "string" }, new[] { "ShaderNameChange", "string", "string" },
					new[] { "ShaderDataFloat", "string", "string", "int", "float buffer" }, new[] { "ShaderDataTexture", "string", "string", "string" },
				};
			}
		}

		protected override void OnMessage(string name, object[] args)
		{
			switch (name)
			{
				case "SetWindow":
					Build("Shaders/Preview.fsl");
					break;
				case "ShaderAdd":
					m_Shaders[(string)args[0]] = "";
					break;
				case "ShaderDelete":
					m_Shaders.Remove((string)args[0]);
					break;
				case "ShaderRename":
					string shader;
					if (m_Shaders.TryGetValue((string)args[0], out shader))
					{
						m_Shaders.Remove((string)args[0]);
						m_Shaders[(string)args[1]] = shader;
					}
					break;
				case "ShaderNameChange":
					m_Shaders[(string)args[0]] = (string)args[1];
					Build("Shaders/" + args[1] + ".fsl");
					break;
			}
			Program.Log("client " + ID + ": materials " + string.Join(", ", m_Shaders.Select(m => m.Key + " (" + m.Value + ")")));
		}

		void Build(string file)
		{
			Send("ShaderCallback", "Compiling," + file + ",1,1");
			Send("ShaderComplete");
		}
	}
}
