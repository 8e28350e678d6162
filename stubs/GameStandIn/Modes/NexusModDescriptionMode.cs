// Stands in for the game side of WorldBuilder's NexusModDescriptionMode: each "Send..." request is answered with
// the rule table it names, computed from WorldBuilderRules (WorldBuilderRules.txt and the active mods); the mod
// list is listed, enabled and activated on request.
using System;
using System.Drawing;
using System.Linq;

namespace GameStandIn
{
	class NexusModDescriptionMode : GameMode
	{
		static readonly string[] s_Requests =
		{
			"ActiveEnabledMods", "GetMapVersion", "SendGlobals", "SendTerrainData", "SendFeatureData", "SendFeatureRestrictions",
			"SendResourceData", "SendResourceRestrictions", "SendImprovementData", "SendImprovementRestrictions", "SendUnitTypes",
			"SendBuildingTypes", "SendCivilizationTypes", "SendCivilizationCityNames", "SendEras", "SendHandicaps", "SendGameSpeeds",
			"SendTeamColors", "SendTechs", "SendPolicies", "SendPromotions", "SendVictoryTypes", "SendGameOptions", "SendWorldTypes",
			"SendMapScripts", "SendCompletionMessage", "SendMods",
		};

		public override string[][] Table
		{
			get { return s_Requests.Select(name => new[] { name }).Concat(new[] { new[] { "EnableMod", "string", "bool" } }).ToArray(); }
		}

		protected override void OnMessage(string name, object[] args)
		{
			WorldBuilderRules rules = WorldBuilderRules.Current;
			switch (name)
			{
				case "ActiveEnabledMods":
					rules.ActivateEnabledMods();
					break;
				case "EnableMod":
					foreach (WorldBuilderRules.ModEntry mod in rules.Mods.Where(m => m.ID == (string)args[0]))
						mod.Enabled = (bool)args[1];
					break;
				case "GetMapVersion":
					Send("MapVersion", uint.Parse(rules.Global("MapVersion")));
					break;
				case "SendGlobals":
					Send("MaxPlayerCount", uint.Parse(rules.Global("MaxPlayers")));
					Send("MaxCityStateCount", uint.Parse(rules.Global("MaxCityStates")));
					break;
				case "SendTerrainData":
					// The tool looks the coast up in the terrain list, so it follows the list.
					Send("TerrainTypeInfo", Columns(rules, "Terrains", 3).Concat(new object[] { rules.Flags("Terrains", 3) }).ToArray());
					Send("CoastTerrainType", rules.Global("Coast"));
					break;
				case "SendFeatureData":
					Send("FeatureTypes", Columns(rules, "Features", 3));
					Send("NaturalWonderTypes", Columns(rules, "NaturalWonders", 3));
					break;
				case "SendFeatureRestrictions":
					SendFeatureRestrictions(rules, "Features", "FeatureRestrictions");
					SendFeatureRestrictions(rules, "NaturalWonders", "NaturalWonderRestrictions");
					break;
				case "SendResourceData":
					Send("ResourceTypes", Columns(rules, "Resources", 3).Concat(new object[] { rules.Numbers("Resources", 3) }).ToArray());
					break;
				case "SendResourceRestrictions":
					string[][] resources = rules.Rows("Resources");
					for (int i = 0; i < resources.Length; i++)
						Send("ResourceRestrictions", i, rules.Membership("Terrains", resources[i][4]), rules.Membership("Terrains", resources[i][5]), rules.Membership("Features", resources[i][6]));
					break;
				case "SendImprovementData":
					Send("ImprovementTypes", Columns(rules, "Improvements", 3));
					break;
				case "SendImprovementRestrictions":
					string[][] improvements = rules.Rows("Improvements");
					for (int i = 0; i < improvements.Length; i++)
						Send("ImprovementRestrictions", i, bool.Parse(improvements[i][3]), rules.Membership("Resources", improvements[i][4]), rules.Membership("Terrains", improvements[i][5]));
					break;
				case "SendUnitTypes":
					Send("UnitTypes", Columns(rules, "Units", 3).Concat(new object[] { rules.Flags("Units", 3), rules.Flags("Units", 4) }).ToArray());
					break;
				case "SendBuildingTypes":
					Send("BuildingTypes", Columns(rules, "Buildings", 2));
					break;
				case "SendCivilizationTypes":
					Send("CivilizationTypes", Columns(rules, "Civilizations", 3));
					Send("CityStateTypes", Columns(rules, "CityStates", 3));
					break;
				case "SendCivilizationCityNames":
					SendCityNames(rules, "Civilizations", "CivilizationCityNames");
					SendCityNames(rules, "CityStates", "CityStateCityNames");
					break;
				case "SendEras":
					Send("EraTypes", Columns(rules, "Eras", 2));
					break;
				case "SendHandicaps":
					Send("HandicapTypes", rules.Column("Handicaps", 0), rules.Column("Handicaps", 1), rules.Global("StandardHandicap"));
					break;
				case "SendGameSpeeds":
					Send("GameSpeedTypes", rules.Column("GameSpeeds", 0), rules.Column("GameSpeeds", 1), rules.Global("StandardGameSpeed"));
					break;
				case "SendTeamColors":
					Send("TeamColorTypes", rules.Column("TeamColors", 0), Colors(rules, 1), Colors(rules, 2));
					break;
				case "SendTechs":
					Send("TechTypes", rules.Column("Techs", 0), rules.Column("Techs", 1), rules.Numbers("Techs", 2));
					break;
				case "SendPolicies":
					Send("PolicyTypes", Columns(rules, "Policies", 2));
					break;
				case "SendPromotions":
					Send("PromotionTypes", Columns(rules, "Promotions", 2));
					break;
				case "SendVictoryTypes":
					Send("VictoryTypesInfo", Columns(rules, "VictoryTypes", 2));
					break;
				case "SendGameOptions":
					Send("GameOptions", rules.Column("GameOptions", 0), rules.Column("GameOptions", 1), rules.Flags("GameOptions", 2));
					break;
				case "SendWorldTypes":
					Send("SetWorldTypes", Columns(rules, "WorldTypes", 2));
					break;
				case "SendMapScripts":
					Send("MapScriptFiles", Columns(rules, "MapScripts", 2));
					Send("BeginMapScriptOptions");
					foreach (string[] option in rules.Rows("MapScriptOptions"))
					{
						Send("MapScriptOption", option[0], option[1], option[2], int.Parse(option[3]));
						foreach (string[] value in option[4].Split(',').Select(v => v.Split('=')))
							Send("MapScriptOptionValue", option[0], option[1], value[0], int.Parse(value[1]));
					}
					break;
				case "SendCompletionMessage":
					Send("ModDataComplete");
					break;
				case "SendMods":
					Send("BeginMods");
					foreach (WorldBuilderRules.ModEntry mod in rules.Mods)
					{
						Send("AddMod", mod.ID, mod.Version, mod.Enabled);
						Send("AddModProperty", "Name", mod.Name);
						Send("AddModProperty", "Description", mod.Description);
					}
					Send("ModsComplete");
					break;
			}
		}

		static object[] Columns(WorldBuilderRules rules, string table, int count)
		{
			return Enumerable.Range(0, count).Select(i => (object)rules.Column(table, i)).ToArray();
		}

		static Color[] Colors(WorldBuilderRules rules, int i)
		{
			return rules.Column("TeamColors", i).Select(c => Color.FromArgb(255, Color.FromArgb(Convert.ToInt32(c.TrimStart('#'), 16)))).ToArray();
		}

		void SendFeatureRestrictions(WorldBuilderRules rules, string table, string message)
		{
			string[][] rows = rules.Rows(table);
			for (int i = 0; i < rows.Length; i++)
				Send(message, i, rules.Membership("Terrains", rows[i][3]), bool.Parse(rows[i][4]), bool.Parse(rows[i][5]), bool.Parse(rows[i][6]), bool.Parse(rows[i][7]), bool.Parse(rows[i][8]));
		}

		/// <summary>A city's localisation key is "CITY_" and its name in upper case, spaces as '_'.</summary>
		void SendCityNames(WorldBuilderRules rules, string table, string message)
		{
			string[][] rows = rules.Rows(table);
			for (int i = 0; i < rows.Length; i++)
			{
				string[] names = rows[i][3].Split(',');
				Send(message, (uint)i, names, names.Select(n => "CITY_" + n.ToUpperInvariant().Replace(' ', '_')).ToArray());
			}
		}
	}
}
