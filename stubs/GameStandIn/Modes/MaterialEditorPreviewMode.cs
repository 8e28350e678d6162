// Stands in for the viewer's side of 001's material editor preview (TelterexMaterialEditor.MaterialEditorPreviewMode,
// on the "Viewer" category's link, port 4320): its message log shows each message it gets; it answers a new window
// (SetWindow) or shader (ShaderNameChange) with the shader build's progress (ShaderCallback "stage,file,value,max")
// and ShaderComplete. It renders nothing.
namespace GameStandIn
{
	class MaterialEditorPreviewMode : GameMode
	{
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
				case "ShaderNameChange":
					Build("Shaders/" + args[1] + ".fsl");
					break;
			}
		}

		void Build(string file)
		{
			Send("ShaderCallback", "Compiling," + file + ",1,1");
			Send("ShaderComplete");
		}
	}
}
