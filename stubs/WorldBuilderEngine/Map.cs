// Stand-in for the map engine and renderer of the game's world builder: the in-memory map
// (plots, players, teams, cities, units, scenario settings, per-plot mod data). Changes go
// through the commands in WorldBuilderEngine.Commands; this class answers the queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WorldBuilderEngine
{
	public partial class Map
	{
		/// <summary>The id of "no feature/resource/improvement/wonder/owner": past the end of every table.</summary>
		public const uint None = uint.MaxValue;
		/// <summary>Route owner meaning "nobody".</summary>
		public const uint NoRouteOwner = 255;

		/// <summary>One plot. A struct, so commands keep the old value of a plot by copying it.</summary>
		internal struct Plot
		{
			public uint Terrain, Height, Feature, Wonder, Resource, Amount, Improvement, RouteOwner, CultureOwner;
			public int Route;
			public bool CultureCityState;
			public byte Continent, StartFlags, Rivers;
			public ulong Revealed;

			public static Plot Blank(uint terrain)
			{
				return new Plot { Terrain = terrain, Feature = None, Wonder = None, Resource = None, Improvement = None, Route = -1, RouteOwner = NoRouteOwner, CultureOwner = None };
			}
		}

		internal const byte RandomPlayerStart = 1, RandomCityStateStart = 2;

		/// <summary>Scenario settings; copied whole by the commands that change them.</summary>
		internal class Settings
		{
			public string MapName = "", Description = "", WorldType = "", DefaultGameSpeed = "";
			public bool WorldWrap, RandomResources, RandomGoodies;
			public int StartYear = -4000;
			public uint MaxTurns = 500;
			public HashSet<string> GameOptions = new HashSet<string>(), Victories = new HashSet<string>();

			public Settings Clone()
			{
				Settings s = (Settings)MemberwiseClone();
				s.GameOptions = new HashSet<string>(GameOptions);
				s.Victories = new HashSet<string>(Victories);
				return s;
			}
		}

		/// <summary>Players, city states, teams, diplomacy, cities and units; copied whole by the commands that change them.</summary>
		internal class People
		{
			public List<PlayerInfo> Players = new List<PlayerInfo>(), CityStates = new List<PlayerInfo>();
			public List<TeamInfo> Teams = new List<TeamInfo>();
			/// <summary>(type, team, team) entries, kept both ways round.</summary>
			public HashSet<Tuple<DiplomacyType, uint, uint>> Diplomacy = new HashSet<Tuple<DiplomacyType, uint, uint>>();
			public List<CityInfo> Cities = new List<CityInfo>();
			public List<UnitInfo> Units = new List<UnitInfo>();
			public uint NextUnitID;

			public People Clone()
			{
				People p = (People)MemberwiseClone();
				p.Players = Players.Select(x => x.Clone()).ToList();
				p.CityStates = CityStates.Select(x => x.Clone()).ToList();
				p.Teams = Teams.Select(x => x.Clone()).ToList();
				p.Diplomacy = new HashSet<Tuple<DiplomacyType, uint, uint>>(Diplomacy);
				p.Cities = Cities.Select(x => x.Clone()).ToList();
				p.Units = Units.Select(x => x.Clone()).ToList();
				return p;
			}
		}

		internal Plot[] Plots = new Plot[0];
		internal object[] ModData = new object[0];
		internal Settings S = new Settings();
		internal People P = new People();
		CustomType m_PlotModDataFormat;
		Type m_PlotModDataType;

		public Map(Mod mod)
		{
			Mod = mod;
			CommandManager = new CommandManager(this);
		}

		public Mod Mod { get; private set; }
		public CommandManager CommandManager { get; private set; }
		/// <summary>"" until the map is loaded or saved.</summary>
		public string FileName { get; set; } = "";
		public uint MapWidth { get; private set; }
		public uint MapHeight { get; private set; }

		public event EventHandler Loaded;
		public event EventHandler Saved;
		public event EventHandler PlotModDataFormatChanged;

		/// <summary>Replaces everything with a w x h map of terrain 0.</summary>
		public void GenerateBlankMap(uint width, uint height)
		{
			Resize(width, height);
			for (int i = 0; i < Plots.Length; ++i)
				Plots[i] = Plot.Blank(0);
			S = new Settings();
			P = new People();
			CommandManager.Reset();
		}

		internal void Resize(uint width, uint height)
		{
			MapWidth = width;
			MapHeight = height;
			Plots = new Plot[width * height];
			ModData = new object[width * height];
		}

		/// <summary>Default game speed from the mod, its default game options, every victory type.</summary>
		public void SetupDefaultOptions()
		{
			S.DefaultGameSpeed = Mod.StandardGameSpeed ?? "";
			S.GameOptions = new HashSet<string>(Mod.GameOptions.Where(o => o.Default).Select(o => o.Type));
			S.Victories = new HashSet<string>(Mod.VictoryTypes.Select(v => v.Type));
		}

		#region Plots
		internal bool Contains(MapLocation loc) { return loc.X < MapWidth && loc.Y < MapHeight; }
		internal int Index(MapLocation loc)
		{
			if (!Contains(loc))
				throw new ArgumentOutOfRangeException("loc", "Plot " + loc + " is off the map.");
			return (int)(loc.Y * MapWidth + loc.X);
		}
		internal MapLocation At(int index) { return new MapLocation((uint)index % MapWidth, (uint)index / MapWidth); }
		internal Plot this[MapLocation loc] { get { return Plots[Index(loc)]; } }

		public uint GetTerrainType(MapLocation loc) { return this[loc].Terrain; }
		public uint GetPlotHeight(MapLocation loc) { return this[loc].Height; }
		public uint GetFeatureType(MapLocation loc) { return this[loc].Feature; }
		public uint GetNaturalWonderType(MapLocation loc) { return this[loc].Wonder; }
		public uint GetResourceType(MapLocation loc) { return this[loc].Resource; }
		public uint GetResourceAmount(MapLocation loc) { return this[loc].Amount; }
		public uint GetImprovementType(MapLocation loc) { return this[loc].Improvement; }
		/// <summary>-1 none, 0 road, 1 railroad.</summary>
		public int GetRouteType(MapLocation loc) { return this[loc].Route; }
		/// <summary>Player index, or 255 for none.</summary>
		public uint GetRouteOwner(MapLocation loc) { return this[loc].RouteOwner; }
		/// <summary>Index into Mod.ContinentTypes (0 = none).</summary>
		public byte GetContinentType(MapLocation loc) { return this[loc].Continent; }
		/// <summary>Owner of the plot's culture (None when nobody); cityState tells which list the owner is in.</summary>
		public uint GetCultureOwner(MapLocation loc, out bool cityState)
		{
			cityState = this[loc].CultureCityState;
			return this[loc].CultureOwner;
		}
		public bool IsRevealed(MapLocation loc, uint team) { return team < 64 && (this[loc].Revealed & (1UL << (int)team)) != 0; }
		/// <summary>A start position for a random player.</summary>
		public bool IsStartPosition(MapLocation loc) { return (this[loc].StartFlags & RandomPlayerStart) != 0; }
		/// <summary>A start position for a random city state.</summary>
		public bool IsMinorCivStartPosition(MapLocation loc) { return (this[loc].StartFlags & RandomCityStateStart) != 0; }

		/// <summary>River edges of the plot: bit d set = river on the edge toward direction d (0..5 = NE, E, SE, SW, W, NW).</summary>
		public byte GetRiverEdges(MapLocation loc) { return this[loc].Rivers; }
		public bool HasRiver(MapLocation loc) { return this[loc].Rivers != 0; }

		/// <summary>The neighbouring plot in direction 0..5 (NE, E, SE, SW, W, NW) on the hex grid (odd rows shifted east; x wraps with world wrap).</summary>
		public bool GetNeighbor(MapLocation loc, int direction, out MapLocation neighbor)
		{
			long x = loc.X, y = loc.Y;
			bool odd = (loc.Y & 1) == 1;
			switch (direction)
			{
				case 0: y++; if (odd) x++; break;
				case 1: x++; break;
				case 2: y--; if (odd) x++; break;
				case 3: y--; if (!odd) x--; break;
				case 4: x--; break;
				default: y++; if (!odd) x--; break;
			}
			if (S.WorldWrap && MapWidth > 0)
				x = (x + MapWidth) % MapWidth;
			neighbor = new MapLocation((uint)x, (uint)y);
			return x >= 0 && y >= 0 && x < MapWidth && y < MapHeight;
		}

		public IEnumerable<MapLocation> GetNeighbors(MapLocation loc)
		{
			for (int d = 0; d < 6; ++d)
			{
				MapLocation n;
				if (GetNeighbor(loc, d, out n))
					yield return n;
			}
		}
		#endregion

		#region People
		public uint PlayerCount { get { return (uint)P.Players.Count; } }
		public uint CityStateCount { get { return (uint)P.CityStates.Count; } }
		public uint TeamCount { get { return (uint)P.Teams.Count; } }
		public PlayerInfo GetPlayer(uint player) { return P.Players[(int)player]; }
		public PlayerInfo GetCityState(uint cityState) { return P.CityStates[(int)cityState]; }
		public TeamInfo GetTeam(uint team) { return P.Teams[(int)team]; }
		internal PlayerInfo GetPlayer(uint index, bool cityState) { return (cityState ? P.CityStates : P.Players)[(int)index]; }

		public bool GetDiplomacy(DiplomacyType type, uint team1, uint team2)
		{
			return P.Diplomacy.Contains(Tuple.Create(type, team1, team2));
		}

		/// <summary>The city on the plot; an invalid CityInfo when there is none.</summary>
		public CityInfo GetCity(MapLocation loc)
		{
			return FindCity(loc) ?? new CityInfo { Location = loc };
		}
		internal CityInfo FindCity(MapLocation loc) { return P.Cities.Find(c => c.Location.X == loc.X && c.Location.Y == loc.Y); }

		public bool IsCityNameUsed(string name) { return P.Cities.Exists(c => c.Name == name); }

		/// <summary>The unit with this id (its Name is the unit type's name), or null.</summary>
		public UnitInfo GetUnit(uint unitID)
		{
			UnitInfo unit = FindUnit(unitID);
			if (unit != null)
				unit.Name = unit.UnitType < Mod.UnitTypes.Length ? Mod.UnitTypes[unit.UnitType].Name : "Unit";
			return unit;
		}
		internal UnitInfo FindUnit(uint unitID) { return P.Units.Find(u => u.ID == unitID); }

		/// <summary>The units standing on a plot.</summary>
		public IEnumerable<UnitInfo> GetUnits(MapLocation loc)
		{
			return P.Units.Where(u => u.Plot.X == loc.X && u.Plot.Y == loc.Y).ToList();
		}

		/// <summary>A major player's influence with a city state (0 when never set).</summary>
		public int GetCityStateInfluence(uint player, uint cityState)
		{
			int value;
			return GetPlayer(player).Influence.TryGetValue(cityState, out value) ? value : 0;
		}
		#endregion

		#region Scenario
		public string MapName { get { return S.MapName; } }
		public string Description { get { return S.Description; } }
		public bool WorldWrap { get { return S.WorldWrap; } }
		public bool RandomResources { get { return S.RandomResources; } }
		public bool RandomGoodies { get { return S.RandomGoodies; } }
		/// <summary>"" = automatic.</summary>
		public string WorldType { get { return S.WorldType; } }
		public string DefaultGameSpeed { get { return S.DefaultGameSpeed; } }
		/// <summary>Negative = BC.</summary>
		public int StartYear { get { return S.StartYear; } }
		public uint MaxTurns { get { return S.MaxTurns; } }
		public bool IsGameOptionOn(string option) { return S.GameOptions.Contains(option); }
		public bool IsVictoryTypeEnabled(string victory) { return S.Victories.Contains(victory); }
		#endregion

		#region Mod data
		/// <summary>The format of every plot's mod data (null = none). Setting it converts the plots' values to the new format.</summary>
		public CustomType PlotModDataFormat
		{
			get { return m_PlotModDataFormat; }
			set
			{
				CustomType old = m_PlotModDataFormat;
				m_PlotModDataFormat = value == null ? null : new CustomType(value);
				m_PlotModDataType = null;
				for (int i = 0; i < ModData.Length; ++i)
				{
					object oldData = ModData[i];
					ModData[i] = null;
					if (oldData != null && m_PlotModDataFormat != null && old != null)
						m_PlotModDataFormat.Convert(old, oldData, ModData[i] = NewPlotModData());
				}
				PlotModDataFormatChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public CustomType ModGlobalsDataFormat { get; set; }
		public object ModGlobals { get; set; }

		internal object NewPlotModData()
		{
			if (m_PlotModDataType == null)
				m_PlotModDataType = m_PlotModDataFormat.GenerateType();
			object data = Activator.CreateInstance(m_PlotModDataType);
			m_PlotModDataFormat.Initialize(data);
			return data;
		}

		/// <summary>The plot's mod data object (made with the format's defaults on first use); null without a format.</summary>
		public object GetModDataForPlot(MapLocation loc)
		{
			if (m_PlotModDataFormat == null)
				return null;
			int i = Index(loc);
			return ModData[i] ?? (ModData[i] = NewPlotModData());
		}
		#endregion
	}
}
