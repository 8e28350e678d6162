// The game side of the link tests' own mode (005's tests open it as "ProbeMode"), built with the game stand-in's
// link into bin/ProbeGame.exe: it declares one message per argument type the tool can write and answers each
// with what it was sent.
using Telterex.Framework;

namespace GameStandIn
{
	class ProbeMode : GameMode
	{
		public override string[][] Table
		{
			get
			{
				return new[]
				{
					new[] { "Values", "bool", "int", "uint", "float", "string" },
					new[] { "Words", "word", "dword", "Color", "HWND" },
					new[] { "Floats", "FGXVector3", "FGXMatrixRow" },
					new[] { "Ask", "string" },
					new[] { "Answer", "int" },
				};
			}
		}

		protected override void OnMessage(string name, object[] args)
		{
			switch (name)
			{
				case "Floats":
					// The vector comes back as a Vec3, the matrix as a counted array.
					float[] vector = (float[])args[0];
					Send(name, new Vec3(vector[0], vector[1], vector[2]), args[1]);
					break;
				case "Ask":
					// The game asks the user; a Yes calls Answer with the length of the question.
					string question = (string)args[0];
					Send("MessageBoxNexusUtility", "ShowYesNoMessageBox", question, "Probe", "Answer", question.Length);
					break;
				default:
					Send(name, args);
					break;
			}
		}
	}
}
