// Stand-in for the map engine and renderer of the game's world builder: the map edit commands.
// Each is done through Map.CommandManager; it keeps the old value of what it changed (plots one
// by one, the people part or the scenario settings as a copy) so that Undo restores it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace WorldBuilderEngine.Commands
{
	internal delegate void PlotChange(ref Map.Plot plot);

	public abstract class Command
	{
		readonly Action<Command, Map> m_Apply;
		internal Dictionary<int, Map.Plot> OldPlots = new Dictionary<int, Map.Plot>();
		Map.People m_OldPeople;
		Map.Settings m_OldSettings;

		internal Command(Action<Command, Map> apply)
		{
			m_Apply = apply;
		}

		/// <summary>The text the undo and redo lists show ("ChangeTerrainType" → "Change Terrain Type").</summary>
		public virtual string Description
		{
			get { return Regex.Replace(GetType().Name, "(?<=[a-z])(?=[A-Z])", " "); }
		}

		internal virtual void Execute(Map map)
		{
			OldPlots.Clear();
			m_OldPeople = null;
			m_OldSettings = null;
			m_Apply(this, map);
		}

		internal void Undo(Map map)
		{
			foreach (KeyValuePair<int, Map.Plot> old in OldPlots)
				map.Plots[old.Key] = old.Value;
			if (m_OldPeople != null)
				map.P = m_OldPeople;
			if (m_OldSettings != null)
				map.S = m_OldSettings;
		}

		/// <summary>Changes one plot, keeping its value from before the command.</summary>
		internal void Plot(Map map, MapLocation loc, PlotChange change)
		{
			int i = map.Index(loc);
			if (!OldPlots.ContainsKey(i))
				OldPlots[i] = map.Plots[i];
			change(ref map.Plots[i]);
		}

		/// <summary>The people part, to be changed (a copy is kept first).</summary>
		internal Map.People People(Map map)
		{
			if (m_OldPeople == null)
				m_OldPeople = map.P.Clone();
			return map.P;
		}

		internal Map.Settings Settings(Map map)
		{
			if (m_OldSettings == null)
				m_OldSettings = map.S.Clone();
			return map.S;
		}

		internal static Action<Command, Map> OnPlot(MapLocation loc, PlotChange change)
		{
			return (c, m) => c.Plot(m, loc, change);
		}

		internal static Action<Command, Map> OnPlots(MapLocation[] locs, PlotChange change)
		{
			return (c, m) => { foreach (MapLocation loc in locs) c.Plot(m, loc, change); };
		}

		internal static Action<Command, Map> OnEveryPlot(Func<Map, MapLocation, PlotChange> change)
		{
			return (c, m) => { for (int i = 0; i < m.Plots.Length; ++i) c.Plot(m, m.At(i), change(m, m.At(i))); };
		}

		internal static Action<Command, Map> OnSettings(Action<Map.Settings> change)
		{
			return (c, m) => change(c.Settings(m));
		}

		internal static Action<Command, Map> OnPeople(Action<Map.People, Command, Map> change)
		{
			return (c, m) => change(c.People(m), c, m);
		}

		internal static Action<Command, Map> OnUnit(uint unitID, Action<UnitInfo> change)
		{
			return OnPeople((p, c, m) => change(p.Units.First(u => u.ID == unitID)));
		}

		internal static Action<Command, Map> OnCity(MapLocation loc, Action<CityInfo> change)
		{
			return OnPeople((p, c, m) => change(m.FindCity(loc)));
		}

		internal static bool Same(MapLocation a, MapLocation b) { return a.X == b.X && a.Y == b.Y; }
	}

	#region Plots
	public class ChangeTerrainType : Command
	{
		public ChangeTerrainType(MapLocation loc, uint type) : base(OnPlot(loc, (ref Map.Plot p) => p.Terrain = type)) { }
	}

	/// <summary>0 flat, 1 hills, 2 mountain.</summary>
	public class ChangePlotHeight : Command
	{
		public ChangePlotHeight(MapLocation loc, uint height) : base(OnPlot(loc, (ref Map.Plot p) => p.Height = height)) { }
	}

	/// <summary>A plot holds a feature or a natural wonder: setting one clears the other.</summary>
	public class ChangeFeatureType : Command
	{
		public ChangeFeatureType(MapLocation loc) : this(loc, Map.None) { }
		public ChangeFeatureType(MapLocation loc, uint type) : base(OnPlot(loc, (ref Map.Plot p) => { p.Feature = type; if (type != Map.None) p.Wonder = Map.None; })) { }
		public ChangeFeatureType(MapLocation loc, uint type, bool plopped) : this(loc, type) { }
	}

	public class ChangeNaturalWonderType : Command
	{
		public ChangeNaturalWonderType(MapLocation loc) : this(loc, Map.None) { }
		public ChangeNaturalWonderType(MapLocation loc, uint type) : base(OnPlot(loc, (ref Map.Plot p) => { p.Wonder = type; if (type != Map.None) p.Feature = Map.None; })) { }
		public ChangeNaturalWonderType(MapLocation loc, uint type, bool plopped) : this(loc, type) { }
	}

	public class ChangeResourceType : Command
	{
		public ChangeResourceType(MapLocation loc) : this(loc, Map.None) { }
		public ChangeResourceType(MapLocation loc, uint type) : base(OnPlot(loc, (ref Map.Plot p) => { p.Resource = type; if (type == Map.None) p.Amount = 0; })) { }
		public ChangeResourceType(MapLocation loc, uint type, bool plopped) : this(loc, type) { }
	}

	public class ChangeResourceAmount : Command
	{
		public ChangeResourceAmount(MapLocation loc, uint amount) : base(OnPlot(loc, (ref Map.Plot p) => p.Amount = amount)) { }
	}

	public class ChangeImprovementType : Command
	{
		public ChangeImprovementType(MapLocation loc) : this(loc, Map.None) { }
		public ChangeImprovementType(MapLocation loc, uint type) : base(OnPlot(loc, (ref Map.Plot p) => p.Improvement = type)) { }
		public ChangeImprovementType(MapLocation loc, uint type, bool plopped) : this(loc, type) { }
	}

	/// <summary>Removes the route, or lays a road (railRoad false) or railroad with its owner (255 = none).</summary>
	public class EditRoute : Command
	{
		public EditRoute(MapLocation loc) : base(OnPlot(loc, (ref Map.Plot p) => { p.Route = -1; p.RouteOwner = Map.NoRouteOwner; })) { }
		public EditRoute(MapLocation loc, uint owner, bool railRoad) : base(OnPlot(loc, (ref Map.Plot p) => { p.Route = railRoad ? 1 : 0; p.RouteOwner = owner; })) { }
	}

	/// <summary>Removes feature, natural wonder, resource, improvement and route; terrain and height stay.</summary>
	public class ClearPlot : Command
	{
		public ClearPlot(MapLocation loc) : base(OnPlot(loc, (ref Map.Plot p) =>
		{
			p.Feature = p.Wonder = p.Resource = p.Improvement = Map.None;
			p.Amount = 0;
			p.Route = -1;
			p.RouteOwner = Map.NoRouteOwner;
		})) { }
	}

	public class ChangeContinentType : Command
	{
		public ChangeContinentType(MapSelection selection, byte continentType) : base(OnPlots(selection.ToArray(), (ref Map.Plot p) => p.Continent = continentType)) { }
	}

	public class ClearResources : Command
	{
		public ClearResources() : base(OnEveryPlot((m, loc) => (ref Map.Plot p) => { p.Resource = Map.None; p.Amount = 0; })) { }
	}

	/// <summary>Takes every plot's resource and amount from another map (where the two overlap).</summary>
	public class ReplaceResources : Command
	{
		public ReplaceResources(Map source) : base(OnEveryPlot((m, loc) =>
		{
			bool inside = source.Contains(loc);
			Map.Plot from = inside ? source[loc] : Map.Plot.Blank(0);
			return (ref Map.Plot p) => { p.Resource = from.Resource; p.Amount = from.Amount; };
		})) { }
	}

	/// <summary>Switches river edges of a plot (bits as in Map.GetRiverEdges); the neighbour across each edge gets the same river.</summary>
	public class ToggleRiver : Command
	{
		public ToggleRiver(MapLocation loc, byte edges) : base((c, m) =>
		{
			for (int d = 0; d < 6; ++d)
			{
				if ((edges & (1 << d)) == 0)
					continue;
				int dir = d;
				c.Plot(m, loc, (ref Map.Plot p) => p.Rivers ^= (byte)(1 << dir));
				MapLocation n;
				if (m.GetNeighbor(loc, d, out n))
					c.Plot(m, n, (ref Map.Plot p) => p.Rivers ^= (byte)(1 << ((dir + 3) % 6)));
			}
		}) { }
	}

	/// <summary>No start position on the plot; a random player's (cityState false) or random city state's; or one player's own.</summary>
	public class ChangeStartPositionStatus : Command
	{
		public ChangeStartPositionStatus(MapLocation loc) : base(Set(loc, 0, null, false)) { }
		public ChangeStartPositionStatus(MapLocation loc, bool cityState) : base(Set(loc, cityState ? Map.RandomCityStateStart : Map.RandomPlayerStart, null, false)) { }
		public ChangeStartPositionStatus(MapLocation loc, uint player, bool cityState) : base(Set(loc, 0, player, cityState)) { }

		static Action<Command, Map> Set(MapLocation loc, byte flags, uint? player, bool cityState)
		{
			return (c, m) =>
			{
				c.Plot(m, loc, (ref Map.Plot p) => p.StartFlags = flags);
				Map.People people = c.People(m);
				foreach (PlayerInfo info in people.Players.Concat(people.CityStates))
				{
					if (Same(info.StartPosition, loc))
						info.StartPosition = new MapLocation(uint.MaxValue, uint.MaxValue);
				}
				if (player.HasValue)
					m.GetPlayer(player.Value, cityState).StartPosition = loc;
			};
		}
	}

	/// <summary>A brush stroke: Paint changes the plots of each selection; the whole stroke is one undo step.</summary>
	public abstract class PaintCommand : Command
	{
		Map m_Map;
		readonly PlotChange m_Change;
		readonly List<MapLocation> m_Painted = new List<MapLocation>();

		internal PaintCommand(PlotChange change) : base(null)
		{
			m_Change = change;
		}

		internal bool Changed { get { return m_Painted.Count > 0; } }

		internal void Begin(Map map)
		{
			m_Map = map;
			OldPlots.Clear();
			m_Painted.Clear();
		}

		public void Paint(MapSelection selection)
		{
			if (m_Map == null)
				return;
			foreach (MapLocation loc in selection.ToArray())
			{
				if (!OldPlots.ContainsKey(m_Map.Index(loc)))
					m_Painted.Add(loc);
				Plot(m_Map, loc, m_Change);
			}
		}

		internal override void Execute(Map map)
		{
			foreach (MapLocation loc in m_Painted)
				Plot(map, loc, m_Change);
		}
	}

	public class PaintTerrain : PaintCommand
	{
		public PaintTerrain(byte terrain) : base((ref Map.Plot p) => p.Terrain = terrain) { }
	}

	public class PaintPlotHeight : PaintCommand
	{
		public PaintPlotHeight(byte height) : base((ref Map.Plot p) => p.Height = height) { }
	}

	/// <summary>255 clears the feature.</summary>
	public class PaintFeatures : PaintCommand
	{
		public PaintFeatures(byte feature) : base((ref Map.Plot p) => { p.Feature = feature == 255 ? Map.None : feature; if (feature != 255) p.Wonder = Map.None; }) { }
	}

	public class PaintContinentType : PaintCommand
	{
		public PaintContinentType(byte continentType) : base((ref Map.Plot p) => p.Continent = continentType) { }
	}

	public class PaintCulture : PaintCommand
	{
		public PaintCulture() : base((ref Map.Plot p) => { p.CultureOwner = Map.None; p.CultureCityState = false; }) { }
		public PaintCulture(uint player, bool cityState) : base((ref Map.Plot p) => { p.CultureOwner = player; p.CultureCityState = cityState; }) { }
	}

	/// <summary>Reveals (or hides) the plots to a team.</summary>
	public class PaintVisibility : PaintCommand
	{
		public PaintVisibility(uint team, bool visible) : base((ref Map.Plot p) =>
		{
			ulong bit = team < 64 ? 1UL << (int)team : 0;
			p.Revealed = visible ? p.Revealed | bit : p.Revealed & ~bit;
		}) { }
	}
	#endregion

	#region Scenario
	public class ChangeMapName : Command
	{
		public ChangeMapName(string name) : base(OnSettings(s => s.MapName = name ?? "")) { }
	}

	public class ChangeMapDescription : Command
	{
		public ChangeMapDescription(string description) : base(OnSettings(s => s.Description = description ?? "")) { }
	}

	public class SetWorldWrap : Command
	{
		public SetWorldWrap(bool on) : base(OnSettings(s => s.WorldWrap = on)) { }
	}

	public class SetRandomResources : Command
	{
		public SetRandomResources(bool on) : base(OnSettings(s => s.RandomResources = on)) { }
	}

	public class SetRandomGoodies : Command
	{
		public SetRandomGoodies(bool on) : base(OnSettings(s => s.RandomGoodies = on)) { }
	}

	public class SetWorldType : Command
	{
		public SetWorldType(string worldType) : base(OnSettings(s => s.WorldType = worldType ?? "")) { }
	}

	public class SetDefaultGameSpeed : Command
	{
		public SetDefaultGameSpeed(string speed) : base(OnSettings(s => s.DefaultGameSpeed = speed ?? "")) { }
	}

	public class SetStartYear : Command
	{
		public SetStartYear(int year) : base(OnSettings(s => s.StartYear = year)) { }
	}

	public class SetMaxTurns : Command
	{
		public SetMaxTurns(uint turns) : base(OnSettings(s => s.MaxTurns = turns)) { }
	}

	public class SetGameOption : Command
	{
		public SetGameOption(string option, bool on) : base(OnSettings(s => { if (on) s.GameOptions.Add(option); else s.GameOptions.Remove(option); })) { }
	}

	public class SetVictoryType : Command
	{
		public SetVictoryType(string victory, bool on) : base(OnSettings(s => { if (on) s.Victories.Add(victory); else s.Victories.Remove(victory); })) { }
	}
	#endregion

	#region Players and teams
	/// <summary>Adds a major player (or a city state) on a new team of its own.</summary>
	public class AddPlayer : Command
	{
		public AddPlayer(ref PlayerCreationInfo info) : this(ref info, false) { }
		public AddPlayer(ref PlayerCreationInfo info, bool cityState) : base(Add(info, cityState)) { }

		static Action<Command, Map> Add(PlayerCreationInfo info, bool cityState)
		{
			return OnPeople((p, c, m) =>
			{
				PlayerInfo player = new PlayerInfo { Team = (uint)p.Teams.Count };
				info.ApplyTo(player);
				p.Teams.Add(new TeamInfo { Name = "Team " + (p.Teams.Count + 1) });
				(cityState ? p.CityStates : p.Players).Add(player);
			});
		}
	}

	/// <summary>Removes a player with its cities, units, culture and routes; later players move down one place; its team goes when nobody is left on it.</summary>
	public class RemovePlayer : Command
	{
		public RemovePlayer(uint player) : this(player, false) { }
		public RemovePlayer(uint player, bool cityState) : base((c, m) => Remove(c, m, player, cityState)) { }

		static uint Shift(uint owner, uint removed) { return owner > removed ? owner - 1 : owner; }

		static void Remove(Command c, Map m, uint index, bool cityState)
		{
			Map.People p = c.People(m);
			List<PlayerInfo> list = cityState ? p.CityStates : p.Players;
			uint team = list[(int)index].Team;
			list.RemoveAt((int)index);
			p.Cities.RemoveAll(x => x.CityState == cityState && x.Owner == index);
			p.Units.RemoveAll(u => u.OwnerCityState == cityState && u.Owner == index && !u.Barbarian);
			foreach (CityInfo city in p.Cities.Where(x => x.CityState == cityState))
				city.Owner = Shift(city.Owner, index);
			foreach (UnitInfo unit in p.Units.Where(u => u.OwnerCityState == cityState && !u.Barbarian))
				unit.Owner = Shift(unit.Owner, index);
			if (cityState)
			{
				foreach (PlayerInfo player in p.Players)
				{
					player.Influence = player.Influence.Where(kv => kv.Key != index).ToDictionary(kv => Shift(kv.Key, index), kv => kv.Value);
				}
			}
			for (int i = 0; i < m.Plots.Length; ++i)
			{
				Map.Plot plot = m.Plots[i];
				if (plot.CultureOwner != Map.None && plot.CultureCityState == cityState && plot.CultureOwner >= index)
					c.Plot(m, m.At(i), (ref Map.Plot x) => x.CultureOwner = x.CultureOwner == index ? Map.None : x.CultureOwner - 1);
				if (!cityState && plot.RouteOwner != Map.NoRouteOwner && plot.RouteOwner >= index)
					c.Plot(m, m.At(i), (ref Map.Plot x) => x.RouteOwner = x.RouteOwner == index ? Map.NoRouteOwner : x.RouteOwner - 1);
			}
			if (!p.Players.Concat(p.CityStates).Any(x => x.Team == team) && team < p.Teams.Count)
			{
				p.Teams.RemoveAt((int)team);
				foreach (PlayerInfo player in p.Players.Concat(p.CityStates))
					player.Team = Shift(player.Team, team);
				p.Diplomacy = new HashSet<Tuple<DiplomacyType, uint, uint>>(p.Diplomacy
					.Where(d => d.Item2 != team && d.Item3 != team)
					.Select(d => Tuple.Create(d.Item1, Shift(d.Item2, team), Shift(d.Item3, team))));
			}
		}
	}

	/// <summary>Swaps two major players' places; their cities, units, culture and routes follow them.</summary>
	public class SwapPlayers : Command
	{
		public SwapPlayers(uint player1, uint player2) : base((c, m) =>
		{
			Map.People p = c.People(m);
			Func<uint, uint> swap = o => o == player1 ? player2 : o == player2 ? player1 : o;
			PlayerInfo first = p.Players[(int)player1];
			p.Players[(int)player1] = p.Players[(int)player2];
			p.Players[(int)player2] = first;
			foreach (CityInfo city in p.Cities.Where(x => !x.CityState))
				city.Owner = swap(city.Owner);
			foreach (UnitInfo unit in p.Units.Where(u => !u.OwnerCityState && !u.Barbarian))
				unit.Owner = swap(unit.Owner);
			for (int i = 0; i < m.Plots.Length; ++i)
			{
				Map.Plot plot = m.Plots[i];
				if ((!plot.CultureCityState && swap(plot.CultureOwner) != plot.CultureOwner) || swap(plot.RouteOwner) != plot.RouteOwner)
				{
					c.Plot(m, m.At(i), (ref Map.Plot x) =>
					{
						if (!x.CultureCityState)
							x.CultureOwner = swap(x.CultureOwner);
						x.RouteOwner = swap(x.RouteOwner);
					});
				}
			}
		}) { }
	}

	public class EditPlayer : Command
	{
		public EditPlayer(uint player, ref PlayerCreationInfo info) : this(player, ref info, false) { }
		public EditPlayer(uint player, ref PlayerCreationInfo info, bool cityState) : base(Edit(player, info, cityState)) { }

		static Action<Command, Map> Edit(uint player, PlayerCreationInfo info, bool cityState)
		{
			return OnPeople((p, c, m) => info.ApplyTo(m.GetPlayer(player, cityState)));
		}
	}

	public class ChangeTeam : Command
	{
		public ChangeTeam(uint player, bool cityState, uint team) : base(OnPeople((p, c, m) => m.GetPlayer(player, cityState).Team = team)) { }
	}

	public class RenameTeam : Command
	{
		public RenameTeam(uint team, string name) : base(OnPeople((p, c, m) => p.Teams[(int)team].Name = name ?? "")) { }
	}

	/// <summary>Sets a relation between two teams (both ways round).</summary>
	public class ChangeDiplomacy : Command
	{
		public ChangeDiplomacy(DiplomacyType type, uint team1, uint team2, bool on) : base(OnPeople((p, c, m) =>
		{
			foreach (Tuple<DiplomacyType, uint, uint> entry in new[] { Tuple.Create(type, team1, team2), Tuple.Create(type, team2, team1) })
			{
				if (on)
					p.Diplomacy.Add(entry);
				else
					p.Diplomacy.Remove(entry);
			}
		})) { }
	}

	public class SetHasTech : Command
	{
		public SetHasTech(uint team, uint tech, bool on) : base(OnPeople((p, c, m) => Set(p.Teams[(int)team].Techs, tech, on))) { }
		internal static void Set(HashSet<uint> set, uint id, bool on)
		{
			if (on)
				set.Add(id);
			else
				set.Remove(id);
		}
	}

	public class SetHasPolicy : Command
	{
		public SetHasPolicy(uint player, uint policy, bool on) : base(OnPeople((p, c, m) => SetHasTech.Set(p.Players[(int)player].Policies, policy, on))) { }
	}

	/// <summary>A major player's influence with a city state.</summary>
	public class SetCityStateInfluence : Command
	{
		public SetCityStateInfluence(uint player, uint cityState, int influence) : base(OnPeople((p, c, m) => p.Players[(int)player].Influence[cityState] = influence)) { }
	}
	#endregion

	#region Cities
	/// <summary>Founds a city (replacing one already on the plot).</summary>
	public class AddCity : Command
	{
		public AddCity(MapLocation loc, string name, uint owner, bool cityState) : base(OnPeople((p, c, m) =>
		{
			p.Cities.RemoveAll(x => Same(x.Location, loc));
			p.Cities.Add(new CityInfo { Valid = true, Location = loc, Name = name ?? "", Owner = owner, CityState = cityState });
		})) { }
	}

	public class RemoveCity : Command
	{
		public RemoveCity(MapLocation loc) : base(OnPeople((p, c, m) => p.Cities.RemoveAll(x => Same(x.Location, loc)))) { }
	}

	public class EditCity : Command
	{
		/// <summary>The editable fields of a city, read from it and changed by the caller.</summary>
		public class Data
		{
			public string Name;
			public bool NameLocalized, Occupied, PuppetState;
			public float Health;
			public uint Population;

			public Data(CityInfo city)
			{
				Name = city.Name;
				NameLocalized = city.NameLocalized;
				Occupied = city.Occupied;
				PuppetState = city.PuppetState;
				Health = city.Health;
				Population = city.Population;
			}
		}

		public EditCity(MapLocation loc, Data data) : base(OnCity(loc, city =>
		{
			city.Name = data.Name ?? "";
			city.NameLocalized = data.NameLocalized;
			city.Occupied = data.Occupied;
			city.PuppetState = data.PuppetState;
			city.Health = data.Health;
			city.Population = data.Population;
		})) { }
	}

	public class SetCityBuilding : Command
	{
		public SetCityBuilding(MapLocation loc, uint building, bool on) : base(OnCity(loc, city => SetHasTech.Set(city.Buildings, building, on))) { }
	}
	#endregion

	#region Units
	/// <summary>Places a new unit (owner 96 = barbarians).</summary>
	public class AddUnit : Command
	{
		public AddUnit(MapLocation loc, uint unitType, uint owner, bool cityState) : base(OnPeople((p, c, m) =>
		{
			m.Index(loc);
			p.Units.Add(new UnitInfo { ID = p.NextUnitID++, Plot = loc, UnitType = unitType, Owner = owner, OwnerCityState = cityState });
		})) { }
	}

	public class RemoveUnit : Command
	{
		public RemoveUnit(MapLocation loc, uint unitID) : base(OnPeople((p, c, m) => p.Units.RemoveAll(u => u.ID == unitID && Same(u.Plot, loc)))) { }
	}

	public class EditUnit : Command
	{
		public class Data
		{
			public bool Embarked, Fortified, Garrisoned;
			public float Health;
			public uint Experience, FacingDirection;

			public Data(UnitInfo unit)
			{
				Embarked = unit.Embarked;
				Fortified = unit.Fortified;
				Garrisoned = unit.Garrisoned;
				Health = unit.Health;
				Experience = unit.Experience;
				FacingDirection = unit.FacingDirection;
			}
		}

		public EditUnit(uint unitID, Data data) : base(OnUnit(unitID, unit =>
		{
			unit.Embarked = data.Embarked;
			unit.Fortified = data.Fortified;
			unit.Garrisoned = data.Garrisoned;
			unit.Health = data.Health;
			unit.Experience = data.Experience;
			unit.FacingDirection = data.FacingDirection;
		})) { }
	}

	public class EditUnitOwner : Command
	{
		public EditUnitOwner(uint unitID, uint owner, bool cityState) : base(OnUnit(unitID, unit => { unit.Owner = owner; unit.OwnerCityState = cityState; })) { }
	}

	public class SetUnitName : Command
	{
		public SetUnitName(uint unitID, string name) : base(OnUnit(unitID, unit => unit.CustomName = name ?? "")) { }
	}

	public class SetUnitPromotion : Command
	{
		public SetUnitPromotion(uint unitID, uint promotion, bool on) : base(OnUnit(unitID, unit => SetHasTech.Set(unit.Promotions, promotion, on))) { }
	}
	#endregion
}
