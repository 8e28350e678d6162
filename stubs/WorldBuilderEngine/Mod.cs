// Stand-in for the map engine and renderer of the game's world builder: the rule tables of the
// active mods, as the game reported them. Every table is an empty array until data arrives.
using System;
using System.Drawing;
using System.Reflection;
using System.Reflection.Emit;

namespace WorldBuilderEngine
{
	public class Mod
	{
		public Mod()
		{
			AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("WorldBuilderModData"), AssemblyBuilderAccess.Run);
			ModuleBuilder = assembly.DefineDynamicModule("WorldBuilderModData");
		}

		public ModuleBuilder ModuleBuilder { get; private set; }

		public uint MaxPlayers { get; set; }
		public uint MaxCityStates { get; set; }
		/// <summary>Id of the coast terrain (uint.MaxValue when unknown).</summary>
		public uint Coast { get; set; } = uint.MaxValue;
		public string StandardHandicap { get; set; } = "";
		public string StandardGameSpeed { get; set; } = "";

		CivilizationInfo[] m_Civs = new CivilizationInfo[0], m_CityStates = new CivilizationInfo[0];
		BuildingType[] m_Buildings = new BuildingType[0];
		TeamColor[] m_TeamColors = new TeamColor[0];
		Era[] m_Eras = new Era[0];
		HandicapType[] m_Handicaps = new HandicapType[0];
		GameSpeedType[] m_Speeds = new GameSpeedType[0];
		TechType[] m_Techs = new TechType[0];
		PolicyType[] m_Policies = new PolicyType[0];
		PromotionType[] m_Promotions = new PromotionType[0];
		VictoryType[] m_Victories = new VictoryType[0];
		GameOption[] m_Options = new GameOption[0];
		WorldType[] m_WorldTypes = new WorldType[0];

		public CivilizationInfo[] CivilizationTypes { get { return m_Civs; } set { m_Civs = value ?? new CivilizationInfo[0]; } }
		public CivilizationInfo[] CityStateTypes { get { return m_CityStates; } set { m_CityStates = value ?? new CivilizationInfo[0]; } }
		public BuildingType[] BuildingTypes { get { return m_Buildings; } set { m_Buildings = value ?? new BuildingType[0]; } }
		public TeamColor[] TeamColors { get { return m_TeamColors; } set { m_TeamColors = value ?? new TeamColor[0]; } }
		public Era[] Eras { get { return m_Eras; } set { m_Eras = value ?? new Era[0]; } }
		public HandicapType[] HandicapTypes { get { return m_Handicaps; } set { m_Handicaps = value ?? new HandicapType[0]; } }
		public GameSpeedType[] GameSpeeds { get { return m_Speeds; } set { m_Speeds = value ?? new GameSpeedType[0]; } }
		public TechType[] TechTypes { get { return m_Techs; } set { m_Techs = value ?? new TechType[0]; } }
		public PolicyType[] PolicyTypes { get { return m_Policies; } set { m_Policies = value ?? new PolicyType[0]; } }
		public PromotionType[] PromotionTypes { get { return m_Promotions; } set { m_Promotions = value ?? new PromotionType[0]; } }
		public VictoryType[] VictoryTypes { get { return m_Victories; } set { m_Victories = value ?? new VictoryType[0]; } }
		public GameOption[] GameOptions { get { return m_Options; } set { m_Options = value ?? new GameOption[0]; } }
		public WorldType[] WorldTypes { get { return m_WorldTypes; } set { m_WorldTypes = value ?? new WorldType[0]; } }

		public TerrainInfo[] TerrainTypes { get; private set; } = new TerrainInfo[0];
		public FeatureInfo[] FeatureTypes { get; private set; } = new FeatureInfo[0];
		public FeatureInfo[] NaturalWonderTypes { get; private set; } = new FeatureInfo[0];
		public ResourceInfo[] ResourceTypes { get; private set; } = new ResourceInfo[0];
		public ImprovementInfo[] ImprovementTypes { get; private set; } = new ImprovementInfo[0];
		public UnitTypeInfo[] UnitTypes { get; private set; } = new UnitTypeInfo[0];

		/// <summary>Entry 0 is "no continent".</summary>
		public ContinentTypeInfo[] ContinentTypes { get; } = new ContinentTypeInfo[]
		{
			new ContinentTypeInfo { Name = "None", Color = Color.Gray },
			new ContinentTypeInfo { Name = "Americas", Color = Color.Red },
			new ContinentTypeInfo { Name = "Asia", Color = Color.Yellow },
			new ContinentTypeInfo { Name = "Africa", Color = Color.Green },
			new ContinentTypeInfo { Name = "Europe", Color = Color.Blue },
		};

		static T[] Convert<T, C>(C[] source, Func<C, T> make) where T : TypeInfo
		{
			source = source ?? new C[0];
			T[] result = new T[source.Length];
			for (int i = 0; i < source.Length; ++i)
			{
				result[i] = make(source[i]);
				result[i].ID = (uint)i;
			}
			return result;
		}

		public void SetTerrainTypes(TerrainCreationInfo[] types)
		{
			TerrainTypes = Convert(types, c => new TerrainInfo { Type = c.Type, Name = c.Name, Texture = c.Texture, Water = c.Water });
		}

		public void SetFeatureTypes(FeatureCreationInfo[] types)
		{
			FeatureTypes = Convert(types, c => new FeatureInfo { Type = c.Type, Name = c.Name, Texture = c.Texture, Rules = c });
		}

		public void SetNaturalWonderTypes(FeatureCreationInfo[] types)
		{
			NaturalWonderTypes = Convert(types, c => new FeatureInfo { Type = c.Type, Name = c.Name, Texture = c.Texture, Rules = c, NaturalWonder = true });
		}

		public void SetResourceTypes(ResourceCreationInfo[] types)
		{
			ResourceTypes = Convert(types, c => new ResourceInfo { Type = c.Type, Name = c.Name, Texture = c.Texture, Rules = c, ClassType = (ResourceInfo.ResourceClass)c.ResourceClass });
		}

		public void SetImprovementTypes(ImprovementCreationInfo[] types)
		{
			ImprovementTypes = Convert(types, c => new ImprovementInfo { Type = c.Type, Name = c.Name, Texture = c.Texture, Rules = c });
		}

		public void SetUnitTypes(UnitTypeCreationInfo[] types)
		{
			UnitTypes = Convert(types, c => new UnitTypeInfo { Type = c.Type, Name = c.Name, Texture = c.Texture, Military = c.Military, LandUnit = c.LandUnit });
		}

		/// <summary>The localisation key of a city name shown for a civilization or city state; null when unknown.</summary>
		public string GetLocName(string name)
		{
			foreach (CivilizationInfo[] civs in new[] { m_Civs, m_CityStates })
			{
				foreach (CivilizationInfo civ in civs)
				{
					if (civ.CityNames == null || civ.CityLocNames == null)
						continue;
					int i = Array.IndexOf(civ.CityNames, name);
					if (i >= 0 && i < civ.CityLocNames.Length)
						return civ.CityLocNames[i];
				}
			}
			return null;
		}

		/// <summary>Index of a type name in a table, or uint.MaxValue ("none").</summary>
		internal static uint Find(TypeInfo[] table, string type)
		{
			foreach (TypeInfo info in table)
			{
				if (info.Type == type)
					return info.ID;
			}
			return Map.None;
		}

		internal static bool Allows(bool[] flags, uint index)
		{
			return flags != null && index < flags.Length && flags[index];
		}
	}
}
