// Stand-in for the map engine and renderer of the game's world builder: the value types of its
// map model and the rule tables the game reports (filled in place, so the rule types are structs).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace WorldBuilderEngine
{
	public struct MapLocation
	{
		public uint X;
		public uint Y;

		public MapLocation(uint x, uint y)
		{
			X = x;
			Y = y;
		}

		public override string ToString()
		{
			return "(" + X + ", " + Y + ")";
		}
	}

	/// <summary>What a view draws; the stand-in only stores it.</summary>
	public struct MapRenderFilter
	{
		public bool RenderCities, RenderContinentBorders, RenderCultureBorders, RenderFeatures, RenderGrid, RenderImprovements;
		public bool RenderMountains, RenderNaturalWonders, RenderResources, RenderRivers, RenderRoutes, RenderUnits;
	}

	public enum DiplomacyType
	{
		IN_CONTACT_WITH,
		AT_WAR_WITH,
		PERMANENT_WAR_OR_PEACE_WITH,
		OPEN_BORDERS_WITH,
		DEFENSIVE_PACT_WITH
	}

	public struct TerrainCreationInfo { public string Type, Name, Texture; public bool Water; }

	public struct FeatureCreationInfo
	{
		public string Type, Name, Texture;
		public bool[] TerrainBooleans;
		public bool bNoCoast, bRequiresFlatLand, bNoAdjacent, bNoRiver, bRequiresRiver;
	}

	public struct ResourceCreationInfo
	{
		public string Type, Name, Texture;
		public int ResourceClass;
		public bool[] TerrainBooleans, FeatureBooleans, FeatureTerrainBooleans;
	}

	public struct ImprovementCreationInfo
	{
		public string Type, Name, Texture;
		public bool WaterImprovement;
		public bool[] ResourceBooleans, TerrainBooleans;
	}

	public struct UnitTypeCreationInfo { public string Type, Name, Texture; public bool Military, LandUnit; }
	public struct BuildingType { public string Type, Name; }
	public struct CivilizationInfo { public string Type, Name, TeamColor; public string[] CityNames, CityLocNames; }
	public struct TeamColor { public string Type; public Color PrimaryColor, SecondaryColor; }
	public struct Era { public string Type, Name; }
	public struct HandicapType { public string Type, Name; }
	public struct GameSpeedType { public string Type, Name; }
	public struct TechType { public string Type, Name; public int Era; }
	public struct PolicyType { public string Type, Name; }
	public struct PromotionType { public string Type, Name; }
	public struct VictoryType { public string Type, Name; }
	public struct GameOption { public string Type, Name; public bool Default; }
	public struct WorldType { public string Type, Name; }

	/// <summary>A rule-table entry with its id (= its index in the table).</summary>
	public class TypeInfo
	{
		public uint ID { get; internal set; }
		public string Type { get; internal set; }
		public string Name { get; internal set; }
		public string Texture { get; internal set; }
	}

	public class TerrainInfo : TypeInfo
	{
		public bool Water { get; internal set; }
	}

	public class UnitTypeInfo : TypeInfo
	{
		public bool Military { get; internal set; }
		public bool LandUnit { get; internal set; }
	}

	public class FeatureInfo : TypeInfo
	{
		internal FeatureCreationInfo Rules;
		internal bool NaturalWonder;

		/// <summary>The placement rules: allowed terrain, no coast beside it, flat land, not beside the same feature, river.</summary>
		public bool Compatible(Map map, MapLocation loc)
		{
			uint terrain = map.GetTerrainType(loc);
			if (!Mod.Allows(Rules.TerrainBooleans, terrain))
				return false;
			if (Rules.bRequiresFlatLand && map.GetPlotHeight(loc) != 0)
				return false;
			bool river = map.HasRiver(loc);
			if ((Rules.bNoRiver && river) || (Rules.bRequiresRiver && !river))
				return false;
			foreach (MapLocation n in map.GetNeighbors(loc))
			{
				if (Rules.bNoCoast && map.GetTerrainType(n) == map.Mod.Coast)
					return false;
				if (Rules.bNoAdjacent && (NaturalWonder ? map.GetNaturalWonderType(n) : map.GetFeatureType(n)) == ID)
					return false;
			}
			return true;
		}
	}

	public class ResourceInfo : TypeInfo
	{
		/// <summary>The game's resource class number, as this enum.</summary>
		public enum ResourceClass { RESOURCECLASS_BONUS, RESOURCECLASS_STRATEGIC, RESOURCECLASS_LUXURY }

		internal ResourceCreationInfo Rules;
		public ResourceClass ClassType { get; internal set; }

		/// <summary>Allowed on the plot's terrain, or on its feature where the feature and terrain allow it.</summary>
		public bool Compatible(Map map, MapLocation loc)
		{
			uint terrain = map.GetTerrainType(loc);
			uint feature = map.GetFeatureType(loc);
			if (feature < map.Mod.FeatureTypes.Length)
				return Mod.Allows(Rules.FeatureBooleans, feature) && Mod.Allows(Rules.FeatureTerrainBooleans, terrain);
			return Mod.Allows(Rules.TerrainBooleans, terrain);
		}
	}

	public class ImprovementInfo : TypeInfo
	{
		internal ImprovementCreationInfo Rules;

		/// <summary>Water improvements on water only (and land ones on land); then the terrain or the plot's resource must allow it.</summary>
		public bool Compatible(Map map, MapLocation loc)
		{
			uint terrain = map.GetTerrainType(loc);
			bool water = terrain < map.Mod.TerrainTypes.Length && map.Mod.TerrainTypes[terrain].Water;
			if (water != Rules.WaterImprovement)
				return false;
			return Mod.Allows(Rules.TerrainBooleans, terrain) || Mod.Allows(Rules.ResourceBooleans, map.GetResourceType(loc));
		}
	}

	public class ContinentTypeInfo
	{
		public string Name { get; internal set; }
		public Color Color { get; internal set; }
	}

	public class PlayerInfo
	{
		public string CivType = "", TeamColor = "", Era = "", Handicap = "", LeaderName = "", CivName = "";
		public uint Team, Gold, Culture;
		public bool Playable;
		public MapLocation StartPosition = new MapLocation(uint.MaxValue, uint.MaxValue);
		internal HashSet<uint> Policies = new HashSet<uint>();
		/// <summary>Influence with each city state, by city-state index (major players only).</summary>
		internal Dictionary<uint, int> Influence = new Dictionary<uint, int>();

		public bool HasPolicy(uint policy) { return Policies.Contains(policy); }

		internal PlayerInfo Clone()
		{
			PlayerInfo p = (PlayerInfo)MemberwiseClone();
			p.Policies = new HashSet<uint>(Policies);
			p.Influence = new Dictionary<uint, int>(Influence);
			return p;
		}
	}

	/// <summary>The fields a new or edited player is given.</summary>
	public struct PlayerCreationInfo
	{
		public bool Playable;
		public MapLocation StartLocation;
		public string CivName, CivType, Era, Handicap, LeaderName, TeamColor;
		public uint Culture, Gold;

		public PlayerCreationInfo(PlayerInfo info)
		{
			Playable = info.Playable;
			StartLocation = info.StartPosition;
			CivName = info.CivName;
			CivType = info.CivType;
			Era = info.Era;
			Handicap = info.Handicap;
			LeaderName = info.LeaderName;
			TeamColor = info.TeamColor;
			Culture = info.Culture;
			Gold = info.Gold;
		}

		internal void ApplyTo(PlayerInfo p)
		{
			p.Playable = Playable;
			p.StartPosition = StartLocation;
			p.CivName = CivName ?? "";
			p.CivType = CivType ?? "";
			p.Era = Era ?? "";
			p.Handicap = Handicap ?? "";
			p.LeaderName = LeaderName ?? "";
			p.TeamColor = TeamColor ?? "";
			p.Culture = Culture;
			p.Gold = Gold;
		}
	}

	public class TeamInfo
	{
		public string Name = "";
		internal HashSet<uint> Techs = new HashSet<uint>();

		public bool HasTech(uint tech) { return Techs.Contains(tech); }

		internal TeamInfo Clone()
		{
			TeamInfo t = (TeamInfo)MemberwiseClone();
			t.Techs = new HashSet<uint>(Techs);
			return t;
		}
	}

	/// <summary>A city, or (Valid false) the answer for a plot without one.</summary>
	public class CityInfo
	{
		public bool Valid, CityState, NameLocalized, Occupied, PuppetState;
		public string Name = "";
		public uint Owner, Population = 1;
		public float Health = 1;
		public MapLocation Location;
		internal HashSet<uint> Buildings = new HashSet<uint>();

		public bool HasBuilding(uint building) { return Buildings.Contains(building); }

		internal CityInfo Clone()
		{
			CityInfo c = (CityInfo)MemberwiseClone();
			c.Buildings = new HashSet<uint>(Buildings);
			return c;
		}
	}

	public class UnitInfo
	{
		/// <summary>The owner number of the barbarians.</summary>
		public const uint BarbarianOwner = 96;

		public uint ID, UnitType, Owner, Experience;
		/// <summary>0 random, 1..6 NE, E, SE, SW, W, NW.</summary>
		public uint FacingDirection;
		public bool OwnerCityState, Fortified, Embarked, Garrisoned;
		public float Health = 1;
		public string CustomName = "";
		public MapLocation Plot;
		internal HashSet<uint> Promotions = new HashSet<uint>();

		/// <summary>The unit type's name (from the map's mod).</summary>
		public string Name = "";
		public bool Barbarian { get { return Owner == BarbarianOwner && !OwnerCityState; } }

		public bool HasPromotion(uint promotion) { return Promotions.Contains(promotion); }

		internal UnitInfo Clone()
		{
			UnitInfo u = (UnitInfo)MemberwiseClone();
			u.Promotions = new HashSet<uint>(Promotions);
			return u;
		}
	}
}
