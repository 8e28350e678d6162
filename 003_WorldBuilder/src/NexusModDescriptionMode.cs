/*
 * Collects game rule data over an INexusClient: the public request methods send named messages
 * through the client, and the private methods tagged with NexusMessageAttribute take data and
 * store it in the arrays and lists that the read-only properties expose. Init must run first to
 * store the client, and Shutdown drops it. UpdateModData asks for each category in turn and ends
 * with SendCompletionMessage, while ModDataComplete raises FinishedCollectingModInfo. The mod list
 * is built by a BeginMods, AddMod, AddModProperty, ModsComplete sequence that shares m_CurrentMod,
 * and the restriction and city name handlers only fill entries created by an earlier type handler.
 */
using System;
using System.Collections.Generic;
using Telterex.Nexus;
using WorldBuilderEngine;

namespace WorldBuilder
{
    public class NexusModDescriptionMode : INexusMode
    {
        #region Game Info
        /// <summary>
        /// Stores the client that every request method sends through; those methods dereference
        /// m_Client, so Init has to run before any of them.
        /// </summary>
        public void Init(INexusClient client)
        {
            m_Client = client;
        }

        /// <summary>
        /// Clearing the client makes any later request method throw NullReferenceException until
        /// Init is called again; the collected data and event subscribers are left as they are.
        /// </summary>
        public void Shutdown()
        {
            m_Client = null;
        }

        /// <summary>
        /// Sends one request per category, with ActiveEnabledMods and GetMapVersion first and
        /// SendCompletionMessage last, all through the same client. Each type handler replaces its
        /// own array, so calling this again refreshes the data; a handler that reads another array,
        /// such as CoastTerrainType reading the terrain list, only finds it if that data was stored
        /// first.
        /// </summary>
        public void UpdateModData()
        {
            m_Client.SendMessage("ActiveEnabledMods");
            m_Client.SendMessage("GetMapVersion");

            m_Client.SendMessage("SendGlobals");
            m_Client.SendMessage("SendTerrainData");
            m_Client.SendMessage("SendFeatureData");
            m_Client.SendMessage("SendFeatureRestrictions");
            m_Client.SendMessage("SendResourceData");
            m_Client.SendMessage("SendResourceRestrictions");
            m_Client.SendMessage("SendImprovementData");
            m_Client.SendMessage("SendImprovementRestrictions");
            m_Client.SendMessage("SendUnitTypes");
            m_Client.SendMessage("SendBuildingTypes");
            m_Client.SendMessage("SendCivilizationTypes");
            m_Client.SendMessage("SendCivilizationCityNames");
            m_Client.SendMessage("SendEras");
            m_Client.SendMessage("SendHandicaps");
            m_Client.SendMessage("SendGameSpeeds");
            m_Client.SendMessage("SendTeamColors");
            m_Client.SendMessage("SendTechs");
            m_Client.SendMessage("SendPolicies");
            m_Client.SendMessage("SendPromotions");
            m_Client.SendMessage("SendVictoryTypes");
            m_Client.SendMessage("SendGameOptions");
            m_Client.SendMessage("SendWorldTypes");
            m_Client.SendMessage("SendMapScripts");
            m_Client.SendMessage("SendCompletionMessage");
        }

        /// <summary>
        /// Holds the value last given to MapVersion, or 0 before any arrives.
        /// </summary>
        public UInt32 MapFileVersion
        {
            get
            {
                return (m_uiMapFileVersion);
            }
        }

        /// <summary>
        /// Overwrites the stored version on each call; the value is not checked.
        /// </summary>
        [NexusMessageAttribute]
        void MapVersion(UInt32 uiVersion)
        {
            m_uiMapFileVersion = uiVersion;
        }

        /// <summary>
        /// Raises FinishedCollectingModInfo with this instance as sender; the null check skips the
        /// raise when nobody has subscribed.
        /// </summary>
        [NexusMessageAttribute]
        void ModDataComplete()
        {
            if (FinishedCollectingModInfo != null)
            {
                FinishedCollectingModInfo(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Mod List
        /// <summary>
        /// Record for one mod: ID, Version and Enabled come from AddMod and the rest from
        /// AddModProperty. Enabled is also the flag ActivateMods sends back, so callers change it
        /// here before activating.
        /// </summary>
        public class Mod
        {
            public Mod(string sID, int iVersion, bool bEnabled)
            {
                ID = sID;
                Version = iVersion;
                Enabled = bEnabled;
                // Holds any property AddModProperty does not map to a field; the setter is
                // private, so callers can edit the dictionary but not replace it.
                Properties = new Dictionary<string, string>();
            }

            public string ID = String.Empty;
            public int Version;
            public bool Enabled;
            public string Name = String.Empty;
            public string Description = String.Empty;
            /// <summary>
            /// Starts true and only changes when a ShowInBrowser property arrives.
            /// </summary>
            public bool Browsable = true;
            public bool Exclusive;
            public Dictionary<string, string> Properties { get; private set; }
        }

        /// <summary>
        /// Returns the live list, not a copy: BeginMods clears it in place, so a reference held by
        /// a caller empties and refills with each new mod list.
        /// </summary>
        public List<Mod> Mods
        {
            get
            {
                return (m_ModList);
            }
        }

        /// <summary>
        /// Only sends the request; the list is rebuilt by BeginMods and AddMod, and ModListReady
        /// fires from ModsComplete.
        /// </summary>
        public void UpdateModList()
        {
            m_Client.SendMessage("SendMods");
        }

        /// <summary>
        /// Sends each mod's ID with its current Enabled flag in list order, then ActiveEnabledMods,
        /// then every request of UpdateModData, which itself begins with ActiveEnabledMods again.
        /// </summary>
        public void ActivateMods()
        {
            foreach (Mod currentMod in Mods)
            {
                m_Client.SendMessage("EnableMod", currentMod.ID, currentMod.Enabled);
            }
            m_Client.SendMessage("ActiveEnabledMods");
            UpdateModData();
        }

        /// <summary>
        /// Starts a new mod list; clearing m_CurrentMod stops an AddModProperty that comes before
        /// the next AddMod from writing to a mod of the old list.
        /// </summary>
        [NexusMessageAttribute]
        void BeginMods()
        {
            m_CurrentMod = null;
            Mods.Clear();
        }

        /// <summary>
        /// Appends a new mod and makes it the target of the following AddModProperty calls; a
        /// repeated ID is not checked, so it yields a second entry.
        /// </summary>
        [NexusMessageAttribute]
        void AddMod(string sID, int iVersion, bool bEnabled)
        {
            m_CurrentMod = new Mod(sID, iVersion, bEnabled);
            Mods.Add(m_CurrentMod);
        }


        /// <summary>
        /// Applies one property to the most recent mod from AddMod; with no current mod (before
        /// AddMod, or after BeginMods or ModsComplete) the property is dropped. Four names go to
        /// fields and any other name goes into Properties, where a repeated name overwrites the
        /// earlier value.
        /// </summary>
        [NexusMessageAttribute]
        void AddModProperty(string sName, string sValue)
        {
            if (m_CurrentMod != null)
            {
                if (sName == "ShowInBrowser")
                {
                    // bool.TryParse sets its out value to false when parsing fails, so a
                    // ShowInBrowser value such as "yes" hides the mod, while "True" or "false"
                    // parse in any letter case.
                    bool.TryParse(sValue, out m_CurrentMod.Browsable);
                }
                else if (sName == "Name")
                {
                    m_CurrentMod.Name = sValue;
                }
                else if (sName == "Description")
                {
                    m_CurrentMod.Description = sValue;
                }
                else if (sName == "Exclusive")
                {
                    // The same parse rule holds here: an Exclusive value that does not parse
                    // leaves the flag false.
                    bool.TryParse(sValue, out m_CurrentMod.Exclusive);
                }
                else
                {
                    m_CurrentMod.Properties[sName] = sValue;
                }
            }
        }

        /// <summary>
        /// Clears the current mod so late properties are ignored, then raises ModListReady if
        /// anyone subscribed.
        /// </summary>
        [NexusMessageAttribute]
        void ModsComplete()
        {
            m_CurrentMod = null;
            if (ModListReady != null)
            {
                ModListReady(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Player Counts
        /// <summary>
        /// Both counts stay 0 until their message arrives, so a caller reading them earlier gets 0.
        /// </summary>
        public UInt32 MaxPlayers
        {
            get
            {
                return (m_uiMaxPlayers);
            }
        }

        public UInt32 MaxCityStates
        {
            get
            {
                return (m_uiMaxCityStates);
            }
        }

        [NexusMessageAttribute]
        void MaxPlayerCount(UInt32 uiCount)
        {
            m_uiMaxPlayers = uiCount;
        }

        [NexusMessageAttribute]
        void MaxCityStateCount(UInt32 uiCount)
        {
            m_uiMaxCityStates = uiCount;
        }
        #endregion

        #region Terrain Flags
        /// <summary>
        /// Null until TerrainTypeInfo arrives; Coast is an index into this array.
        /// </summary>
        public TerrainCreationInfo[] TerrainTypes
        {
            get
            {
                return (m_TerrainTypes);
            }
        }

        /// <summary>
        /// Index of the coast terrain in TerrainTypes, UInt32.MaxValue when CoastTerrainType found
        /// no match, or 5 until CoastTerrainType runs.
        /// </summary>
        public UInt32 Coast
        {
            get
            {
                return (m_uiCoast);
            }
        }

        /// <summary>
        /// Builds a new array sized by asTypes and drops any earlier one; the other three arrays
        /// are read at the same indices, so each must be at least as long as asTypes or the loop
        /// throws IndexOutOfRangeException. Coast is not recomputed here and keeps its old index
        /// until CoastTerrainType runs again.
        /// </summary>
        [NexusMessageAttribute]
        void TerrainTypeInfo(string[] asTypes, string[] asNames, string[] asTextures, bool[] abWater)
        {
            int iNumTerrains = asTypes.Length;
            m_TerrainTypes = new TerrainCreationInfo[iNumTerrains];
            for (int i = 0; i < iNumTerrains; ++i)
            {
                m_TerrainTypes[i].Type = asTypes[i];
                m_TerrainTypes[i].Name = asNames[i];
                m_TerrainTypes[i].Texture = asTextures[i];
                m_TerrainTypes[i].Water = abWater[i];
            }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive type string, where the first match wins. For
        /// terrains ["TERRAIN_GRASS", "TERRAIN_COAST"] and sCoast "TERRAIN_COAST", Coast becomes 1.
        /// With no terrain list yet, or no match, Coast is left at UInt32.MaxValue, so this has to
        /// follow TerrainTypeInfo.
        /// </summary>
        [NexusMessageAttribute]
        void CoastTerrainType(string sCoast)
        {
            m_uiCoast = UInt32.MaxValue;
            if (m_TerrainTypes != null)
            {
                for (int i = 0; i < m_TerrainTypes.Length; ++i)
                {
                    if (m_TerrainTypes[i].Type == sCoast)
                    {
                        m_uiCoast = (uint)i;
                        return;
                    }
                }
            }
        }
        #endregion

        #region Features
        /// <summary>
        /// Null until FeatureTypes arrives; restrictions are filled in per index afterwards.
        /// </summary>
        public FeatureCreationInfo[] Features
        {
            get
            {
                return (m_Features);
            }
        }

        /// <summary>
        /// Replaces the array, so restrictions from an earlier FeatureTypes are lost and must be
        /// sent again; asNames and asTextures must be at least as long as asTypes.
        /// </summary>
        [NexusMessageAttribute]
        void FeatureTypes(string[] asTypes, string[] asNames, string[] asTextures)
        {
            int iNumFeatures = asTypes.Length;
            m_Features = new FeatureCreationInfo[iNumFeatures];
            for (int i = 0; i < iNumFeatures; ++i)
            {
                m_Features[i].Type = asTypes[i];
                m_Features[i].Name = asNames[i];
                m_Features[i].Texture = asTextures[i];
            }
        }

        /// <summary>
        /// Fills the restrictions of one feature created by FeatureTypes; an index at or past the
        /// end, or no feature list yet, makes the call do nothing. The terrain array is stored by
        /// reference, so the all-false rewrite below also changes the stored TerrainBooleans and
        /// the array passed in.
        /// </summary>
        [NexusMessageAttribute]
        void FeatureRestrictions(int iFeature, bool[] abTerrainBooleans, bool bNoCoast, bool bRequiresFlatLand, bool bNoAdjacent, bool bNoRiver, bool bRequiresRiver)
        {
            if (m_Features != null && iFeature < m_Features.Length)
            {
                m_Features[iFeature].TerrainBooleans = abTerrainBooleans;
                m_Features[iFeature].bNoCoast = bNoCoast;
                m_Features[iFeature].bRequiresFlatLand = bRequiresFlatLand;
                m_Features[iFeature].bNoAdjacent = bNoAdjacent;
                m_Features[iFeature].bNoRiver = bNoRiver;
                m_Features[iFeature].bRequiresRiver = bRequiresRiver;
                // An all-false terrain list is read as no terrain restriction: for example [false,
                // false, false] becomes [true, true, true], allowing every terrain. An empty array
                // counts as all false and stays empty.
                bool bAllFalse = true;
                foreach(bool b in abTerrainBooleans)
                {
                    if (b)
                    {
                        bAllFalse = false;
                        break;
                    }
                }
                if (bAllFalse)
                {
                    for (int i = 0; i < abTerrainBooleans.Length; ++i)
                    {
                        abTerrainBooleans[i] = true;
                    }
                }
            }
        }
        #endregion

        #region Natural Wonders
        /// <summary>
        /// Natural wonders share the FeatureCreationInfo shape with features but are kept in their
        /// own array with their own indices.
        /// </summary>
        public FeatureCreationInfo[] NaturalWonders
        {
            get
            {
                return (m_NaturalWonders);
            }
        }

        /// <summary>
        /// Same rules as FeatureTypes: the array is replaced, and the name and texture arrays must
        /// be at least as long as asTypes.
        /// </summary>
        [NexusMessageAttribute]
        void NaturalWonderTypes(string[] asTypes, string[] asNames, string[] asTextures)
        {
            int iNumWonders = asTypes.Length;
            m_NaturalWonders = new FeatureCreationInfo[iNumWonders];
            for (int i = 0; i < iNumWonders; ++i)
            {
                m_NaturalWonders[i].Type = asTypes[i];
                m_NaturalWonders[i].Name = asNames[i];
                m_NaturalWonders[i].Texture = asTextures[i];
            }
        }

        /// <summary>
        /// Same handling as FeatureRestrictions against the wonder array: an index past the end is
        /// ignored and an all-false terrain list becomes all true.
        /// </summary>
        [NexusMessageAttribute]
        void NaturalWonderRestrictions(int iWonder, bool[] abTerrainBooleans, bool bNoCoast, bool bRequiresFlatLand, bool bNoAdjacent, bool bNoRiver, bool bRequiresRiver)
        {

            if (m_NaturalWonders != null && iWonder < m_NaturalWonders.Length)
            {
                m_NaturalWonders[iWonder].TerrainBooleans = abTerrainBooleans;
                m_NaturalWonders[iWonder].bNoCoast = bNoCoast;
                m_NaturalWonders[iWonder].bRequiresFlatLand = bRequiresFlatLand;
                m_NaturalWonders[iWonder].bNoAdjacent = bNoAdjacent;
                m_NaturalWonders[iWonder].bNoRiver = bNoRiver;
                m_NaturalWonders[iWonder].bRequiresRiver = bRequiresRiver;
                bool bAllFalse = true;
                foreach (bool b in abTerrainBooleans)
                {
                    if (b)
                    {
                        bAllFalse = false;
                        break;
                    }
                }
                if (bAllFalse)
                {
                    for (int i = 0; i < abTerrainBooleans.Length; ++i)
                    {
                        abTerrainBooleans[i] = true;
                    }
                }
            }
        }
        #endregion

        #region Resources
        /// <summary>
        /// Null until ResourceTypes arrives.
        /// </summary>
        public ResourceCreationInfo[] Resources
        {
            get
            {
                return(m_Resources);
            }
        }

        /// <summary>
        /// Besides type, name and texture, each entry takes a resource class number from
        /// aiResourceClass, which must be at least as long as asTypes like the other arrays.
        /// </summary>
        [NexusMessageAttribute]
        void ResourceTypes(string[] asTypes, string[] asNames, string[] asTextures, int[] aiResourceClass)
        {
            int iNumResources = asTypes.Length;
            m_Resources = new ResourceCreationInfo[iNumResources];
            for (int i = 0; i < iNumResources; ++i)
            {
                m_Resources[i].Type = asTypes[i];
                m_Resources[i].Name = asNames[i];
                m_Resources[i].Texture = asTextures[i];
                m_Resources[i].ResourceClass = aiResourceClass[i];
            }
        }


        /// <summary>
        /// Stores the three flag arrays by reference for one existing resource; unlike features, an
        /// all-false array is kept as it is. Calls for an index past the end, or before
        /// ResourceTypes, are ignored.
        /// </summary>
        [NexusMessageAttribute]
        void ResourceRestrictions(int iResource, bool[] abTerrainBooleans, bool[] abFeatureTerrainBooleans, bool[] abFeatureBooleans)
        {
            if (m_Resources != null && iResource < m_Resources.Length)
            {
                m_Resources[iResource].TerrainBooleans = abTerrainBooleans;
                m_Resources[iResource].FeatureBooleans = abFeatureBooleans;
                m_Resources[iResource].FeatureTerrainBooleans = abFeatureTerrainBooleans;
            }
        }
        #endregion

        #region Improvements
        public ImprovementCreationInfo[] Improvements
        {
            get
            {
                return (m_Improvements);
            }
        }

        /// <summary>
        /// Replaces the array, discarding restrictions set on the old one.
        /// </summary>
        [NexusMessageAttribute]
        void ImprovementTypes(string[] asTypes, string[] asNames, string[] asTextures)
        {
            int iNumImprovements = asTypes.Length;
            m_Improvements = new ImprovementCreationInfo[iNumImprovements];
            for (int i = 0; i < iNumImprovements; ++i)
            {
                m_Improvements[i].Type = asTypes[i];
                m_Improvements[i].Name = asNames[i];
                m_Improvements[i].Texture = asTextures[i];
            }
        }

        /// <summary>
        /// Sets the water flag and the resource and terrain flag arrays for one improvement; an
        /// index past the end, or no improvement list yet, leaves everything unchanged.
        /// </summary>
        [NexusMessageAttribute]
        void ImprovementRestrictions(int iImprovement, bool bWaterImprovement, bool[] abResourceBooleans, bool[] abTerrainBooleans)
        {
            if (m_Improvements != null && iImprovement < m_Improvements.Length)
            {
                m_Improvements[iImprovement].WaterImprovement = bWaterImprovement;
                m_Improvements[iImprovement].ResourceBooleans = abResourceBooleans;
                m_Improvements[iImprovement].TerrainBooleans = abTerrainBooleans;
            }
        }

        #endregion

        #region Units
        public UnitTypeCreationInfo[] Units
        {
            get
            {
                return (m_Units);
            }
        }

        /// <summary>
        /// Builds the unit array and makes display names distinct where a barbarian unit shares a
        /// name with another unit. UnitNames maps each name already given out to the index of the
        /// unit holding it, so a later duplicate can find the earlier unit.
        /// </summary>
        [NexusMessageAttribute]
        void UnitTypes(string[] asTypes, string[] asNames, string[] asTextures, bool[] abMilitary, bool[] abLandUnit)
        {
            int iNumUnits = asTypes.Length;
            m_Units = new UnitTypeCreationInfo[iNumUnits];
            Dictionary<string, int> UnitNames = new Dictionary<string, int>();
            
            for (int i = 0; i < iNumUnits; ++i)
            {
                m_Units[i].Type = asTypes[i];
                m_Units[i].Texture = asTextures[i];
                m_Units[i].Military = abMilitary[i];
                m_Units[i].LandUnit = abLandUnit[i];
                int otherUnit;
                string unitName = asNames[i];
                // Example: index 0 UNIT_SPEARMAN and index 1 UNIT_BARBARIAN_SPEARMAN, both named
                // Spearman. At index 1 the lookup finds 0, and index 1's own type contains
                // BARBARIAN, so it becomes Barbarian Spearman. In reverse order, index 0 is
                // renamed, its new name maps to 0, and index 1 keeps Spearman. If neither type
                // contains BARBARIAN (a case-sensitive substring test), both keep the name and the
                // map points at the later one.
                if (UnitNames.TryGetValue(unitName, out otherUnit))
                {
                    string barbUnitName = "Barbarian " + unitName;
                    // Okay, we found another unit of the same name. 
                    // Differentiate it by making it a Barbarian unit or if this one isn't, change the other one.
                    if (m_Units[i].Type.Contains("BARBARIAN"))
                    {
                        unitName = barbUnitName;
                    }
                    else if (m_Units[otherUnit].Type.Contains("BARBARIAN"))
                    {
                        m_Units[otherUnit].Name = barbUnitName;
                        UnitNames[barbUnitName] = otherUnit;
                    }
                }
                // Recorded after any renaming, so the map holds the name this unit ended up with.
                m_Units[i].Name = unitName;
                UnitNames[unitName] = i;
                
            }

        }
        #endregion

        #region Buildings
        public BuildingType[] Buildings
        {
            get
            {
                return (m_Buildings);
            }
        }

        /// <summary>
        /// Only type and name are copied; asNames must be at least as long as asTypes.
        /// </summary>
        [NexusMessageAttribute]
        void BuildingTypes(string[] asTypes, string[] asNames)
        {
            int iNumBuildings = asTypes.Length;
            m_Buildings = new BuildingType[iNumBuildings];
            for (int i = 0; i < iNumBuildings; ++i)
            {
                m_Buildings[i].Type = asTypes[i];
                m_Buildings[i].Name = asNames[i];
            }
        }
        #endregion

        #region Civilizations
        /// <summary>
        /// Civilizations and city states share the CivilizationInfo shape but live in separate
        /// arrays, each indexed by the ID their city name messages carry.
        /// </summary>
        public CivilizationInfo[] Civilizations
        {
            get
            {
                return(m_Civilizations);
            }
        }

        public CivilizationInfo[] CityStates
        {
            get
            {
                return (m_CityStates);
            }
        }

        /// <summary>
        /// Replaces the civilization array, so city names from an earlier CivilizationCityNames
        /// call are lost until they are sent again.
        /// </summary>
        [NexusMessageAttribute]
        void CivilizationTypes(string[] asTypes, string[] asNames, string[] asTeamColors)
        {
            int iNumCivs = asTypes.Length;
            m_Civilizations = new CivilizationInfo[iNumCivs];
            for (int i = 0; i < iNumCivs; ++i)
            {
                m_Civilizations[i].Type = asTypes[i];
                m_Civilizations[i].Name = asNames[i];
                m_Civilizations[i].TeamColor = asTeamColors[i];
            }
        }

        [NexusMessageAttribute]
        void CityStateTypes(string[] asTypes, string[] asNames, string[] asTeamColors)
        {
            int iNumCityStates = asTypes.Length;
            m_CityStates = new CivilizationInfo[iNumCityStates];
            for (int i = 0; i < iNumCityStates; ++i)
            {
                m_CityStates[i].Type = asTypes[i];
                m_CityStates[i].Name = asNames[i];
                m_CityStates[i].TeamColor = asTeamColors[i];
            }
        }

        /// <summary>
        /// Attaches city names to one existing civilization. The uint ID compared with the int
        /// length is widened to long, so no value wraps; an ID at or past the end, or a call before
        /// CivilizationTypes, is ignored. Both arrays are stored by reference as given.
        /// </summary>
        [NexusMessageAttribute]
        void CivilizationCityNames(UInt32 uiCivID, string[] asCityNames, string[] asLocNames)
        {
            if (m_Civilizations != null && uiCivID < m_Civilizations.Length)
            {
                m_Civilizations[uiCivID].CityNames = asCityNames;
                m_Civilizations[uiCivID].CityLocNames = asLocNames;
            }
        }

        /// <summary>
        /// Same rule for city states, checked against the array from CityStateTypes.
        /// </summary>
        [NexusMessageAttribute]
        void CityStateCityNames(UInt32 uiCivID, string[] asCityNames, string[] asLocNames)
        {
            if (m_CityStates != null && uiCivID < m_CityStates.Length)
            {
                m_CityStates[uiCivID].CityNames = asCityNames;
                m_CityStates[uiCivID].CityLocNames = asLocNames;
            }
        }
        #endregion

        #region Team Colors
        public TeamColor[] TeamColors
        {
            get
            {
                return (m_TeamColors);
            }
        }

        /// <summary>
        /// Copies one primary and one secondary color per type; both color arrays must be at least
        /// as long as asTypes.
        /// </summary>
        [NexusMessageAttribute]
        void TeamColorTypes(string[] asTypes, System.Drawing.Color[] aPrimaryColors, System.Drawing.Color[] aSecondaryColors)
        {
            int iNumTeamColors = asTypes.Length;
            m_TeamColors = new TeamColor[iNumTeamColors];
            for (int i = 0; i < iNumTeamColors; ++i)
            {
                m_TeamColors[i].Type = asTypes[i];
                m_TeamColors[i].PrimaryColor = aPrimaryColors[i];
                m_TeamColors[i].SecondaryColor = aSecondaryColors[i];
            }
        }
        #endregion

        #region Eras
        public Era[] Eras
        {
            get
            {
                return (m_Eras);
            }
        }

        [NexusMessageAttribute]
        void EraTypes(string[] asTypes, string[] asNames)
        {
            int iNumEras = asTypes.Length;
            m_Eras = new Era[iNumEras];
            for (int i = 0; i < iNumEras; ++i)
            {
                m_Eras[i].Type = asTypes[i];
                m_Eras[i].Name = asNames[i];
            }
        }
        #endregion

        #region Handicap
        public HandicapType[] Handicaps
        {
            get
            {
                return (m_Handicaps);
            }
        }

        /// <summary>
        /// Keeps the standard handicap string as given, without checking that it appears in
        /// asTypes.
        /// </summary>
        [NexusMessageAttribute]
        void HandicapTypes(string[] asTypes, string[] asNames, string sStandardHandicap)
        {
            StandardHandicap = sStandardHandicap;
            int iNumStandardHandicaps = asTypes.Length;
            m_Handicaps = new HandicapType[iNumStandardHandicaps];
            for (int i = 0; i < iNumStandardHandicaps; ++i)
            {
                m_Handicaps[i].Type = asTypes[i];
                m_Handicaps[i].Name = asNames[i];
            }

        }
        #endregion

        #region Game Speeds
        public GameSpeedType[] GameSpeeds
        {
            get
            {
                return (m_GameSpeeds);
            }
        }

        /// <summary>
        /// StandardGameSpeed is stored as given and is not checked against asTypes.
        /// </summary>
        [NexusMessageAttribute]
        void GameSpeedTypes(string[] asTypes, string[] asNames, string sStandardGameSpeed)
        {
            StandardGameSpeed = sStandardGameSpeed;
            int iNumGameSpeeds = asTypes.Length;
            m_GameSpeeds = new GameSpeedType[iNumGameSpeeds];
            for (int i = 0; i < iNumGameSpeeds; ++i)
            {
                m_GameSpeeds[i].Type = asTypes[i];
                m_GameSpeeds[i].Name = asNames[i];
            }
        }
        #endregion

        #region Tech Tree
        public TechType[] Techs
        {
            get
            {
                return (m_Techs);
            }
        }

        /// <summary>
        /// Each tech takes the era value at its own index in aEras, which must be at least as long
        /// as asTypes.
        /// </summary>
        [NexusMessageAttribute]
        void TechTypes(string[] asTypes, string[] asNames, int[] aEras)
        {
            int iNumTechs = asTypes.Length;
            m_Techs = new TechType[iNumTechs];
            for (int i = 0; i < iNumTechs; ++i)
            {
                m_Techs[i].Type = asTypes[i];
                m_Techs[i].Name = asNames[i];
                m_Techs[i].Era = aEras[i];
            }
        }
        #endregion

        #region Policies
        public PolicyType[] Policies
        {
            get
            {
                return (m_Policies);
            }
        }

        [NexusMessageAttribute]
        void PolicyTypes(string[] asTypes, string[] asNames)
        {
           
            int iNumPolicies = asTypes.Length;
            m_Policies = new PolicyType[iNumPolicies];
            for (int i = 0; i < iNumPolicies; ++i)
            {
                m_Policies[i].Type = asTypes[i];
                m_Policies[i].Name = asNames[i];
            }
        }
        #endregion

        #region Promotions
        public PromotionType[] Promotions
        {
            get
            {
                return (m_Promotions);
            }
        }

        [NexusMessageAttribute]
        void PromotionTypes(string[] asTypes, string[] asNames)
        {
            int iNumPromotions = asTypes.Length;
            m_Promotions = new PromotionType[iNumPromotions];
            for (int i = 0; i < iNumPromotions; ++i)
            {
                m_Promotions[i].Type = asTypes[i];
                m_Promotions[i].Name = asNames[i];
            }
        }
        #endregion

        #region Victory Types
        public VictoryType[] VictoryTypes
        {
            get
            {
                return (m_VictoryTypes);
            }
        }

        [NexusMessageAttribute]
        void VictoryTypesInfo(string[] asTypes, string[] asNames)
        {
            int iNumVictoryTypes = asTypes.Length;
            m_VictoryTypes = new VictoryType[iNumVictoryTypes];
            for (int i = 0; i < iNumVictoryTypes; ++i)
            {
                m_VictoryTypes[i].Type = asTypes[i];
                m_VictoryTypes[i].Name = asNames[i];
            }
        }
        #endregion

        #region Game Options
        public GameOption[] GameOptionTypes
        {
            get
            {
                return (m_GameOptions);
            }
        }

        /// <summary>
        /// Each option takes its default from abDefaults at the same index; the results are exposed
        /// through GameOptionTypes.
        /// </summary>
        [NexusMessageAttribute]
        void GameOptions(string[] asTypes, string[] asNames, bool[] abDefaults)
        {
            int iNumGameOptions = asTypes.Length;
            m_GameOptions = new GameOption[iNumGameOptions];
            for (int i = 0; i < iNumGameOptions; ++i)
            {
                m_GameOptions[i].Type = asTypes[i];
                m_GameOptions[i].Name = asNames[i];
                m_GameOptions[i].Default = abDefaults[i];
            }
        }
        #endregion

        #region World Types
        public WorldType[] WorldTypes
        {
            get
            {
                return (m_WorldTypes);
            }
        }

        [NexusMessageAttribute]
        void SetWorldTypes(string[] asTypes, string[] asNames)
        {
            int iNumWorldTypes = asTypes.Length;
            m_WorldTypes = new WorldType[iNumWorldTypes];
            for (int i = 0; i < iNumWorldTypes; ++i)
            {
                m_WorldTypes[i].Type = asTypes[i];
                m_WorldTypes[i].Name = asNames[i];
            }
        }
        #endregion

        #region Map Scripts
        /// <summary>
        /// ToString returns Name, so anything that formats a script as text shows its name and not
        /// its file.
        /// </summary>
        public struct MapScript
        {
            public string Name;
            public string File;
            public override string ToString()
            {
                return (Name);
            }
        }

        public MapScript[] MapScripts
        {
            get
            {
                return(m_MapScripts);
            }
        }

        /// <summary>
        /// Sized by asNames rather than a types array; asFiles must be at least as long.
        /// </summary>
        [NexusMessageAttribute]
        void MapScriptFiles(string[] asNames, string[] asFiles)
        {
            int iNumMapScripts = asNames.Length;
            m_MapScripts = new MapScript[iNumMapScripts];
            for (int i = 0; i < iNumMapScripts; ++i)
            {
                m_MapScripts[i].Name = asNames[i];
                m_MapScripts[i].File = asFiles[i];
            }
        }
        #endregion

        #region Map Options
        /// <summary>
        /// One option of a map script: its ID, display name, default value and the list of named
        /// values it offers.
        /// </summary>
        public struct MapOption
        {
            public string Name;
            public int Default;
            public string ID;
            public struct PossibleValue
            {
                public string Name;
                public int Value;
                public override string ToString()
                {
                    return (Name);
                }
            }
            public List<PossibleValue> PossibleValues;
        }

        /// <summary>
        /// Keyed first by map script name, then by option ID; null until BeginMapScriptOptions or
        /// the first option message creates it.
        /// </summary>
        public Dictionary<string, Dictionary<string, MapOption>> MapScriptOptions { get; private set; }

        /// <summary>
        /// Starts a fresh nested dictionary, so options from an earlier round are dropped rather
        /// than merged.
        /// </summary>
        [NexusMessageAttribute]
        void BeginMapScriptOptions()
        {
            MapScriptOptions = new Dictionary<string, Dictionary<string, MapOption>>();
        }

        /// <summary>
        /// Creates the outer dictionary and the script's inner dictionary on demand. Sending the
        /// same option ID again replaces the stored option with one whose PossibleValues list is
        /// empty, so values sent for it earlier are lost.
        /// </summary>
        [NexusMessageAttribute]
        void MapScriptOption(string sMapScript, string sOptionID, string sOptionName, int iDefault)
        {
            if (MapScriptOptions == null)
            {
                MapScriptOptions = new Dictionary<string, Dictionary<string, MapOption>>();
            }
            if (!MapScriptOptions.ContainsKey(sMapScript))
            {
                MapScriptOptions[sMapScript] = new Dictionary<string, MapOption>();
            }

            MapOption mapOption;
            mapOption.Name = sOptionName;
            mapOption.Default = iDefault;
            mapOption.ID = sOptionID;
            mapOption.PossibleValues = new List<MapOption.PossibleValue>();
            MapScriptOptions[sMapScript][sOptionID] = mapOption;
        }

        /// <summary>
        /// Adds one allowed value to an option that MapScriptOption already created; for an unknown
        /// option the value is ignored, though the script's empty inner dictionary is still
        /// created.
        /// </summary>
        [NexusMessageAttribute]
        void MapScriptOptionValue(string sMapScript, string sOptionID, string sValueName, int iValue)
        {
            if (MapScriptOptions == null)
            {
                MapScriptOptions = new Dictionary<string, Dictionary<string, MapOption>>();
            }
            if (!MapScriptOptions.ContainsKey(sMapScript))
            {
                MapScriptOptions[sMapScript] = new Dictionary<string, MapOption>();
            }
            MapOption mapOption;
            // MapOption is a struct, so TryGetValue hands back a copy; the Add below still reaches
            // the stored option because the copy's PossibleValues refers to the same List.
            if (MapScriptOptions[sMapScript].TryGetValue(sOptionID, out mapOption))
            {
                if (mapOption.PossibleValues == null)
                {
                    mapOption.PossibleValues = new List<MapOption.PossibleValue>(); ;
                }
                MapOption.PossibleValue possibleValue;
                possibleValue.Name = sValueName;
                possibleValue.Value = iValue;
                mapOption.PossibleValues.Add(possibleValue);
            }
        }
        #endregion

        /** PRIVATE **/
        INexusClient m_Client = null;
        UInt32 m_uiMapFileVersion = 0;
        /// <summary>
        /// The mod that AddModProperty writes to; null from BeginMods or ModsComplete until the
        /// next AddMod.
        /// </summary>
        Mod m_CurrentMod = null;
        List<Mod> m_ModList = new List<Mod>();

        UInt32 m_uiMaxPlayers = 0;
        UInt32 m_uiMaxCityStates = 0;

        TerrainCreationInfo[] m_TerrainTypes = null;
        FeatureCreationInfo[] m_Features = null;
        FeatureCreationInfo[] m_NaturalWonders = null;
        ResourceCreationInfo[] m_Resources = null;
        ImprovementCreationInfo[] m_Improvements = null;
        UnitTypeCreationInfo[] m_Units = null;
        BuildingType[] m_Buildings = null;
        CivilizationInfo[] m_Civilizations = null;
        CivilizationInfo[] m_CityStates = null;
        TeamColor[] m_TeamColors = null;
        Era[] m_Eras = null;

        HandicapType[] m_Handicaps = null;
        GameSpeedType[] m_GameSpeeds = null;
        TechType[] m_Techs = null;
        PolicyType[] m_Policies = null;
        PromotionType[] m_Promotions = null;
        VictoryType[] m_VictoryTypes = null;
        GameOption[] m_GameOptions = null;
        WorldType[] m_WorldTypes = null;
        MapScript[] m_MapScripts = null;

        /// <summary>
        /// Coast index reported until CoastTerrainType runs.
        /// </summary>
        UInt32 m_uiCoast = 5;
        /// <summary>
        /// Set by the handicap and game speed handlers, and empty strings until those run.
        /// </summary>
        public String StandardHandicap = String.Empty;
        public String StandardGameSpeed = String.Empty;

        // This event is used to notify other objects that all the game info
        // has been collected for this map.
        public event EventHandler FinishedCollectingModInfo;

        // This event is used to notify other objects that the list of mods
        // can now be used.
        public event EventHandler ModListReady;
    }
}
