// Stands in for the game side of WorldBuilder's NexusMapGenerator: GenerateMap runs a built-in "map script" named
// by the script file (Islands: scattered islands, Pangaea: one land mass) at the size and options it was sent,
// prints its progress as MapGenerationOutput, saves the map with the engine stand-in and answers
// MapGenerationComplete with the file; ScatterResources places resources where the rules allow them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WorldBuilderEngine;
using WorldBuilderEngine.Commands;

namespace GameStandIn
{
	class NexusMapGenerator : GameMode
	{
		readonly Dictionary<string, int> m_Options = new Dictionary<string, int>();

		public override string[][] Table
		{
			get
			{
				return new[]
				{
					new[] { "SetMapOption", "string", "int" },
					new[] { "GenerateMap", "string", "int", "int" },
					new[] { "ScatterResources", "string" },
				};
			}
		}

		protected override void OnMessage(string name, object[] args)
		{
			switch (name)
			{
				case "SetMapOption":
					m_Options[(string)args[0]] = (int)args[1];
					break;
				case "GenerateMap":
					GenerateMap((string)args[0], (int)args[1], (int)args[2]);
					break;
				case "ScatterResources":
					ScatterResources((string)args[0]);
					break;
			}
		}

		int Option(string id, int fallback)
		{
			int value;
			return m_Options.TryGetValue(id, out value) ? value : fallback;
		}

		void GenerateMap(string script, int width, int height)
		{
			WorldBuilderRules rules = WorldBuilderRules.Current;
			if (!rules.Column("MapScripts", 1).Contains(script))
			{
				Send("MapGenerationOutput", "Unknown map script " + script);
				return;
			}
			Send("MapGenerationOutput", "Running " + script + " for a " + width + "x" + height + " map");
			Mod mod = rules.BuildMod();
			string[] terrains = rules.Column("Terrains", 0);
			uint ocean = (uint)Array.IndexOf(terrains, "OCEAN");
			// Climate 0 temperate, 1 arid, 2 cold: the land terrain near the middle rows and toward the poles.
			string[][] climates = { new[] { "GRASS", "PLAINS" }, new[] { "DESERT", "PLAINS" }, new[] { terrains.Contains("TUNDRA") ? "TUNDRA" : "PLAINS", "SNOW" } };
			string[] climate = climates[Math.Max(0, Math.Min(2, Option("Climate", 0)))];
			// Sea level 0 low, 1 medium, 2 high: the radius of land around each centre, as a share of the map.
			double radius = new[] { 0.45, 0.35, 0.25 }[Math.Max(0, Math.Min(2, Option("SeaLevel", 1)))];

			// Land centres: Pangaea one in the middle; Islands one per 8x8 block, placed by a generator seeded with the size.
			Random random = new Random(width * 1000 + height);
			List<double[]> centres = new List<double[]>();
			if (script.EndsWith("Pangaea.lua"))
				centres.Add(new[] { width / 2.0, height / 2.0, radius * 2 });
			else
				for (int i = 0; i < Math.Max(1, width * height / 64); i++)
					centres.Add(new[] { random.Next(width), random.Next(height), radius / 2 });

			Map map = new Map(mod);
			map.GenerateBlankMap((uint)width, (uint)height);
			bool[,] land = new bool[width, height];
			for (uint y = 0; y < height; y++)
				for (uint x = 0; x < width; x++)
					land[x, y] = centres.Any(c => Math.Pow((x - c[0]) / (width * c[2]), 2) + Math.Pow((y - c[1]) / (height * c[2]), 2) < 1);
			for (uint y = 0; y < height; y++)
			{
				bool polar = y < height / 6 || y >= height - height / 6;
				for (uint x = 0; x < width; x++)
				{
					MapLocation loc = new MapLocation(x, y);
					uint terrain = land[x, y] ? (uint)Array.IndexOf(terrains, climate[polar ? 1 : 0])
						: map.GetNeighbors(loc).Any(n => land[n.X, n.Y]) ? mod.Coast : ocean;
					map.CommandManager.Do(new ChangeTerrainType(loc, terrain));
				}
			}
			Send("MapGenerationOutput", land.Cast<bool>().Count(l => l) + " land plots, " + centres.Count + " land masses");

			string file = Path.Combine(Path.GetTempPath(), "GeneratedMap_" + Guid.NewGuid().ToString("N") + ".Civ5Map");
			map.Save(file, false);
			Send("MapGenerationComplete", file);
		}

		/// <summary>Every plot whose index is a multiple of 4 gets the first resource its rules allow there (amount 2 for strategic ones).</summary>
		void ScatterResources(string file)
		{
			Map map = new Map(WorldBuilderRules.Current.BuildMod());
			map.Load(file);
			for (uint y = 0; y < map.MapHeight; y++)
			{
				for (uint x = 0; x < map.MapWidth; x++)
				{
					MapLocation loc = new MapLocation(x, y);
					ResourceInfo resource = map.Mod.ResourceTypes.FirstOrDefault(r => r.Compatible(map, loc));
					if ((y * map.MapWidth + x) % 4 != 0 || resource == null)
						continue;
					map.CommandManager.Do(new ChangeResourceType(loc, resource.ID));
					if (resource.ClassType == ResourceInfo.ResourceClass.RESOURCECLASS_STRATEGIC)
						map.CommandManager.Do(new ChangeResourceAmount(loc, 2));
				}
			}
			map.Save(file, false);
			Send("ScatterResourcesComplete", file);
		}
	}
}
