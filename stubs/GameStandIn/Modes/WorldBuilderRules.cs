// Stands in for the game's rule database and mod list as WorldBuilder's modes see them: the tables come from
// WorldBuilderRules.txt beside the stand-in (its own small data); a "[Section MODID]" table joins its section
// while that mod is active. Mods are enabled by EnableMod and take effect at ActiveEnabledMods.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WorldBuilderEngine;

namespace GameStandIn
{
	class WorldBuilderRules
	{
		public class ModEntry
		{
			public string ID, Name, Description;
			public int Version;
			public bool Enabled;
		}

		static WorldBuilderRules s_Rules;

		/// <summary>The rules of this game process, read once.</summary>
		public static WorldBuilderRules Current
		{
			get { return s_Rules ?? (s_Rules = new WorldBuilderRules(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WorldBuilderRules.txt"))); }
		}

		readonly List<KeyValuePair<string, string[]>> m_Rows = new List<KeyValuePair<string, string[]>>();
		public readonly List<ModEntry> Mods = new List<ModEntry>();
		HashSet<string> m_ActiveMods = new HashSet<string>();

		WorldBuilderRules(string file)
		{
			string section = "";
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				if (line.StartsWith("["))
					section = line.Trim('[', ']');
				else
					m_Rows.Add(new KeyValuePair<string, string[]>(section, line.Split('|')));
			}
			foreach (string[] row in Rows("Mods"))
				Mods.Add(new ModEntry { ID = row[0], Version = int.Parse(row[1]), Enabled = bool.Parse(row[2]), Name = row[3], Description = row[4] });
			ActivateEnabledMods();
		}

		public void ActivateEnabledMods()
		{
			m_ActiveMods = new HashSet<string>(Mods.Where(m => m.Enabled).Select(m => m.ID));
		}

		/// <summary>The rows of a table: its own, then those of each active mod.</summary>
		public string[][] Rows(string table)
		{
			return m_Rows.Where(r => r.Key == table || (r.Key.StartsWith(table + " ") && m_ActiveMods.Contains(r.Key.Substring(table.Length + 1))))
				.Select(r => r.Value).ToArray();
		}

		public string Global(string name)
		{
			return Rows("Globals").First(r => r[0] == name)[1];
		}

		/// <summary>Column i of every row.</summary>
		public string[] Column(string table, int i)
		{
			return Rows(table).Select(r => r[i]).ToArray();
		}

		public bool[] Flags(string table, int i)
		{
			return Rows(table).Select(r => bool.Parse(r[i])).ToArray();
		}

		public int[] Numbers(string table, int i)
		{
			return Rows(table).Select(r => int.Parse(r[i])).ToArray();
		}

		/// <summary>One flag per row of table: is its type in the comma list?</summary>
		public bool[] Membership(string table, string list)
		{
			string[] types = list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			return Column(table, 0).Select(t => types.Contains(t)).ToArray();
		}

		/// <summary>The engine's rule tables as the tool builds them from the same answers.</summary>
		public Mod BuildMod()
		{
			Mod mod = new Mod();
			string[] terrains = Column("Terrains", 0);
			mod.SetTerrainTypes(Rows("Terrains").Select(r => new TerrainCreationInfo { Type = r[0], Name = r[1], Texture = r[2], Water = bool.Parse(r[3]) }).ToArray());
			mod.SetFeatureTypes(Features("Features"));
			mod.SetNaturalWonderTypes(Features("NaturalWonders"));
			mod.SetResourceTypes(Rows("Resources").Select(r => new ResourceCreationInfo { Type = r[0], Name = r[1], Texture = r[2], ResourceClass = int.Parse(r[3]),
				TerrainBooleans = Membership("Terrains", r[4]), FeatureTerrainBooleans = Membership("Terrains", r[5]), FeatureBooleans = Membership("Features", r[6]) }).ToArray());
			mod.SetImprovementTypes(Rows("Improvements").Select(r => new ImprovementCreationInfo { Type = r[0], Name = r[1], Texture = r[2], WaterImprovement = bool.Parse(r[3]),
				ResourceBooleans = Membership("Resources", r[4]), TerrainBooleans = Membership("Terrains", r[5]) }).ToArray());
			mod.Coast = (uint)Array.IndexOf(terrains, Global("Coast"));
			return mod;
		}

		FeatureCreationInfo[] Features(string table)
		{
			return Rows(table).Select(r => new FeatureCreationInfo { Type = r[0], Name = r[1], Texture = r[2], TerrainBooleans = Membership("Terrains", r[3]),
				bNoCoast = bool.Parse(r[4]), bRequiresFlatLand = bool.Parse(r[5]), bNoAdjacent = bool.Parse(r[6]), bNoRiver = bool.Parse(r[7]), bRequiresRiver = bool.Parse(r[8]) }).ToArray();
		}
	}
}
