// Stands in for the game side of 001's Unit Viewer (NexusUnitViewer and its formation panel). It answers from its
// own data file UnitViewerData.txt beside the stand-in (read once per game process): the unit types, the
// animation-code presets, the team colours, the background colour and the formations with their properties.
// Choosing a unit makes its members (new ids) enter the start state; an event code moves them to that code's state
// and reports its path option values; ResetUnit sends them back to the start state. Formations can be chosen per
// unit, created as copies and edited, and are written to the file SaveFormationData names. Every message is logged;
// the window handle is only kept. It renders nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GameStandIn
{
	class NexusUnitViewer : GameMode
	{
		static uint s_NextMember = 1;
		// The game's data, read once per game process; formations created or edited stay until it ends.
		static readonly Dictionary<string, List<string[]>> s_Data = new Dictionary<string, List<string[]>>();
		static readonly Dictionary<string, float[]> s_Formations = new Dictionary<string, float[]>();
		static readonly Dictionary<string, string> s_UnitFormations = new Dictionary<string, string>();
		static Color s_Background;

		readonly Dictionary<uint, string> m_States = new Dictionary<uint, string>();
		string m_Unit;

		static NexusUnitViewer()
		{
			List<string[]> rows = null;
			foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UnitViewerData.txt")).Select(l => l.Trim()))
			{
				if (line.StartsWith("["))
					s_Data[line.Trim('[', ']')] = rows = new List<string[]>();
				else if (line.Length > 0 && !line.StartsWith("#"))
					rows.Add(line.Split('|'));
			}
			foreach (string[] row in s_Data["Formations"])
				s_Formations[row[0]] = row[1].Split(',').Select(Number).ToArray();
			foreach (string[] row in s_Data["Units"])
				s_UnitFormations[row[0]] = row[2];
			s_Background = ParseColor(Global("Background"));
		}

		public override string[][] Table
		{
			get
			{
				return new[]
				{
					new[] { "SendBackgroundColor" }, new[] { "SendUnitTypes" }, new[] { "SendAnimCodePresets" }, new[] { "SendTeamColor" },
					new[] { "SetWindow", "HWND" }, new[] { "SetBackgroundColor", "float", "float", "float" },
					new[] { "SetPrimaryTeamColor", "float", "float", "float" }, new[] { "SetSecondaryTeamColor", "float", "float", "float" },
					new[] { "WindowResizing" }, new[] { "WindowResized" }, new[] { "MouseMove", "int", "int" }, new[] { "MiddleMouseButton", "bool" },
					new[] { "MouseWheel", "int" }, new[] { "ResetCamera" }, new[] { "ResetUnit" }, new[] { "SetTimeScale", "float" },
					new[] { "SetUnitType", "string" }, new[] { "SetAnimationCode", "float" }, new[] { "SetPathOption", "int", "float" },
					new[] { "ReloadEffects" }, new[] { "ReloadUnitAsset" }, new[] { "ReloadUnitLibrary" },
					new[] { "SendFormationTypes" }, new[] { "SendFormationProperties" }, new[] { "CreateUnitFormation", "string", "string" },
					new[] { "SaveFormationData", "string" }, new[] { "SetUnitFormation", "string" }, new[] { "SetUnitFormationProperty", "uint", "float" },
				};
			}
		}

		protected override void OnMessage(string name, object[] args)
		{
			switch (name)
			{
				case "SendBackgroundColor":
					Send("UpdateBackgroundColor", s_Background.R / 255f, s_Background.G / 255f, s_Background.B / 255f);
					break;
				case "SetBackgroundColor":
					s_Background = Color.FromArgb((int)Math.Round((float)args[0] * 255), (int)Math.Round((float)args[1] * 255), (int)Math.Round((float)args[2] * 255));
					break;
				case "SendUnitTypes":
					Send("UpdateUnitTypes", (object)s_Data["Units"].Select(r => r[0]).ToArray());
					break;
				case "SendAnimCodePresets":
					Send("UpdateAnimCodePresets", (object)s_Data["AnimCodes"].Select(r => r[0] + " (" + r[1] + ")").ToArray());
					break;
				case "SendTeamColor":
					foreach (string[] row in s_Data["TeamColors"])
						Send("AddTeamColor", row[0], ParseColor(row[1]), ParseColor(row[2]));
					break;
				case "SetUnitType":
					SetUnit((string)args[0]);
					break;
				case "ResetUnit":
					EnterState(Global("StartState"));
					break;
				case "SetAnimationCode":
					string[] code = s_Data["AnimCodes"].FirstOrDefault(r => Number(r[1]) == (float)args[0]);
					if (code == null)
						break;
					EnterState(code[2]);
					foreach (string[] path in code[3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')))
						foreach (uint member in m_States.Keys)
							Send("PathValueUpdate", member, uint.Parse(path[0]), Number(path[1]));
					break;
				case "SetPathOption":
					foreach (uint member in m_States.Keys)
						Send("PathValueUpdate", member, (uint)(int)args[0], (float)args[1]);
					break;
				case "SendFormationTypes":
					foreach (string formation in s_Formations.Keys)
						Send("AddFormation", formation);
					break;
				case "SendFormationProperties":
					foreach (string[] row in s_Data["FormationProperties"])
						Send("AddFormationProperty", row[0], row[1], Number(row[2]), Number(row[3]));
					break;
				case "CreateUnitFormation":
					float[] copy;
					s_Formations[(string)args[0]] = s_Formations.TryGetValue((string)args[1], out copy) ? (float[])copy.Clone() : s_Data["FormationProperties"].Select(r => Number(r[2])).ToArray();
					Send("AddFormation", (string)args[0]);
					SetFormation((string)args[0]);
					break;
				case "SetUnitFormation":
					if (s_Formations.ContainsKey((string)args[0]))
						SetFormation((string)args[0]);
					break;
				case "SetUnitFormationProperty":
					if (m_Unit != null && (uint)args[0] < s_Formations[s_UnitFormations[m_Unit]].Length)
						s_Formations[s_UnitFormations[m_Unit]][(uint)args[0]] = (float)args[1];
					break;
				case "SaveFormationData":
					string[] properties = s_Data["FormationProperties"].Select(r => r[0]).ToArray();
					new XElement("UnitFormations", s_Formations.Select(f => new XElement("Formation", new XAttribute("Name", f.Key),
						properties.Select((p, i) => new XElement("Property", new XAttribute("Name", p), new XAttribute("Value", f.Value[i]))))))
						.Save((string)args[0]);
					break;
			}
		}

		/// <summary>The unit's old members leave their states; its new members enter the start state; its formation is reported.</summary>
		void SetUnit(string unit)
		{
			foreach (KeyValuePair<uint, string> member in m_States)
				Send("OnStateLeft", member.Value, member.Key);
			m_States.Clear();
			string[] row = s_Data["Units"].FirstOrDefault(r => r[0] == unit);
			m_Unit = row == null ? null : unit;
			if (row == null)
				return;
			for (int i = 0; i < int.Parse(row[1]); i++)
			{
				m_States[s_NextMember] = Global("StartState");
				Send("OnStateEntered", m_States[s_NextMember], s_NextMember++);
			}
			SetFormation(s_UnitFormations[unit]);
		}

		void EnterState(string state)
		{
			foreach (uint member in m_States.Keys.ToArray())
			{
				Send("OnStateLeft", m_States[member], member);
				Send("OnStateEntered", m_States[member] = state, member);
			}
		}

		/// <summary>The chosen unit takes the formation; the tool is told it and its property values.</summary>
		void SetFormation(string formation)
		{
			if (m_Unit == null)
				return;
			s_UnitFormations[m_Unit] = formation;
			Send("SetFormation", formation);
			string[][] properties = s_Data["FormationProperties"].ToArray();
			for (int i = 0; i < properties.Length; i++)
				Send("UpdateFormationProperty", properties[i][0], s_Formations[formation][i]);
		}

		static string Global(string name)
		{
			return s_Data["Globals"].First(r => r[0] == name)[1];
		}

		static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		static Color ParseColor(string text)
		{
			return Color.FromArgb(255, Color.FromArgb(Convert.ToInt32(text.TrimStart('#'), 16)));
		}
	}
}
