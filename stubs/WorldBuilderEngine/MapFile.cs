// Stand-in for the map engine and renderer of the game's world builder: map files. The stand-in
// writes its own plain text format under the program's file names (UTF-8, one record per line,
// fields separated by tabs; see Write), not the game's binary map format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace WorldBuilderEngine
{
	public partial class Map
	{
		const string FileMagic = "WorldBuilderEngineMap";

		/// <summary>Reads a map file written by Save; on success the map is replaced, FileName set, history cleared and Loaded raised.</summary>
		public bool Load(string file)
		{
			Map loaded = new Map(Mod);
			try
			{
				using (StreamReader reader = new StreamReader(file, Encoding.UTF8))
					loaded.Read(reader);
			}
			catch (Exception e) when (e is IOException || e is FormatException || e is UnauthorizedAccessException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
			{
				return false;
			}
			Adopt(loaded);
			FileName = file;
			CommandManager.Reset();
			Loaded?.Invoke(this, EventArgs.Empty);
			return true;
		}

		/// <summary>Writes the map; on success FileName is set, the command manager is clean and Saved is raised. (The flag's meaning is the game's; the stand-in always writes everything.)</summary>
		public bool Save(string file, bool flag)
		{
			if (!SilentSave(file, flag))
				return false;
			FileName = file;
			CommandManager.MarkClean();
			Saved?.Invoke(this, EventArgs.Empty);
			return true;
		}

		/// <summary>Writes a copy of the map to a file, changing nothing on the map.</summary>
		public bool SilentSave(string file, bool flag)
		{
			try
			{
				using (StreamWriter writer = new StreamWriter(file, false, new UTF8Encoding(false)))
					Write(writer);
				return true;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
			{
				return false;
			}
		}

		/// <summary>Takes over another map's contents (its command manager and events stay).</summary>
		internal void Adopt(Map other)
		{
			MapWidth = other.MapWidth;
			MapHeight = other.MapHeight;
			Plots = other.Plots;
			ModData = other.ModData;
			S = other.S;
			P = other.P;
			m_PlotModDataFormat = other.m_PlotModDataFormat;
			m_PlotModDataType = other.m_PlotModDataType;
			ModGlobalsDataFormat = other.ModGlobalsDataFormat;
			ModGlobals = other.ModGlobals;
		}

		#region Writing
		static string Text(object value)
		{
			switch (value)
			{
				case null: return "";
				case bool b: return b ? "1" : "0";
				case string s: return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
				case IEnumerable<uint> ids: return string.Join(",", ids);
				case Enum e: return e.ToString();
				case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
				default: return Text(value.ToString());
			}
		}

		static void Line(TextWriter writer, params object[] fields)
		{
			writer.WriteLine(string.Join("\t", fields.Select(Text)));
		}

		/// <summary>
		/// Records: the header (magic, version); Size w h; Scenario name description worldType speed wrap
		/// randomResources randomGoodies startYear maxTurns; GameOption type; Victory type; Team name techs;
		/// Diplomacy type team team; Player cityState civType teamColor era handicap leader civName team gold
		/// culture playable startX startY policies influence(cs:value,...); Plot (one per plot, row by row from
		/// y = 0) terrain height feature wonder resource amount improvement route routeOwner continent
		/// cultureOwner cultureCityState revealed startFlags rivers; City x y name localized owner cityState
		/// population health puppet occupied buildings; Unit id x y type owner cityState name health
		/// experience fortified embarked garrisoned facing promotions; NextUnit id; PlotField/GlobalField
		/// name kind(bool|float|string|enum) default enumMembers; PlotData plot field value; Global field value.
		/// </summary>
		void Write(TextWriter w)
		{
			Line(w, FileMagic, Engine.MapVersion);
			Line(w, "Size", MapWidth, MapHeight);
			Line(w, "Scenario", S.MapName, S.Description, S.WorldType, S.DefaultGameSpeed, S.WorldWrap, S.RandomResources, S.RandomGoodies, S.StartYear, S.MaxTurns);
			foreach (string option in S.GameOptions)
				Line(w, "GameOption", option);
			foreach (string victory in S.Victories)
				Line(w, "Victory", victory);
			foreach (TeamInfo team in P.Teams)
				Line(w, "Team", team.Name, team.Techs);
			foreach (Tuple<DiplomacyType, uint, uint> d in P.Diplomacy)
				Line(w, "Diplomacy", d.Item1, d.Item2, d.Item3);
			foreach (PlayerInfo p in P.Players.Concat(P.CityStates))
			{
				Line(w, "Player", P.CityStates.Contains(p), p.CivType, p.TeamColor, p.Era, p.Handicap, p.LeaderName, p.CivName, p.Team, p.Gold, p.Culture, p.Playable,
					p.StartPosition.X, p.StartPosition.Y, p.Policies, string.Join(",", p.Influence.Select(kv => kv.Key + ":" + kv.Value)));
			}
			foreach (Plot p in Plots)
				Line(w, "Plot", p.Terrain, p.Height, p.Feature, p.Wonder, p.Resource, p.Amount, p.Improvement, p.Route, p.RouteOwner, p.Continent, p.CultureOwner, p.CultureCityState, p.Revealed, p.StartFlags, p.Rivers);
			foreach (CityInfo c in P.Cities)
				Line(w, "City", c.Location.X, c.Location.Y, c.Name, c.NameLocalized, c.Owner, c.CityState, c.Population, c.Health, c.PuppetState, c.Occupied, c.Buildings);
			foreach (UnitInfo u in P.Units)
				Line(w, "Unit", u.ID, u.Plot.X, u.Plot.Y, u.UnitType, u.Owner, u.OwnerCityState, u.CustomName, u.Health, u.Experience, u.Fortified, u.Embarked, u.Garrisoned, u.FacingDirection, u.Promotions);
			Line(w, "NextUnit", P.NextUnitID);
			WriteFormat(w, "PlotField", m_PlotModDataFormat);
			WriteFormat(w, "GlobalField", ModGlobalsDataFormat);
			for (int i = 0; i < ModData.Length; ++i)
			{
				if (ModData[i] != null)
				{
					foreach (CustomField field in m_PlotModDataFormat.Fields)
						Line(w, "PlotData", i, field.Name, ValueText(ModData[i], field));
				}
			}
			if (ModGlobals != null && ModGlobalsDataFormat != null)
			{
				foreach (CustomField field in ModGlobalsDataFormat.Fields)
					Line(w, "Global", field.Name, ValueText(ModGlobals, field));
			}
		}

		static void WriteFormat(TextWriter w, string record, CustomType format)
		{
			if (format == null)
				return;
			foreach (CustomField f in format.Fields)
			{
				string kind = f.FieldType.IsEnum ? "enum" : f.FieldType == typeof(bool) ? "bool" : f.FieldType == typeof(float) ? "float" : "string";
				Line(w, record, f.Name, kind, f.DefaultValue, f.FieldType.IsEnum ? string.Join(",", Enum.GetNames(f.FieldType)) : "");
			}
		}

		static string ValueText(object data, CustomField field)
		{
			return Text(data.GetType().GetProperty(field.Name)?.GetValue(data, null));
		}
		#endregion

		#region Reading
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; ++i)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
				{
					b.Append(s[i]);
				}
			}
			return b.ToString();
		}

		/// <summary>One record's fields, read in order.</summary>
		class Record
		{
			readonly string[] m_Fields;
			int m_Next = 1;

			public Record(string line) { m_Fields = line.Split('\t'); }
			public string Kind { get { return m_Fields[0]; } }
			public string Str() { return Unescape(m_Fields[m_Next++]); }
			public uint UInt() { return uint.Parse(m_Fields[m_Next++], CultureInfo.InvariantCulture); }
			public int Int() { return int.Parse(m_Fields[m_Next++], CultureInfo.InvariantCulture); }
			public ulong ULong() { return ulong.Parse(m_Fields[m_Next++], CultureInfo.InvariantCulture); }
			public byte Byte() { return byte.Parse(m_Fields[m_Next++], CultureInfo.InvariantCulture); }
			public float Float() { return float.Parse(m_Fields[m_Next++], CultureInfo.InvariantCulture); }
			public bool Bool() { return m_Fields[m_Next++] == "1"; }
			public MapLocation Loc() { return new MapLocation(UInt(), UInt()); }
			public HashSet<uint> Ids()
			{
				string s = m_Fields[m_Next++];
				return new HashSet<uint>(s.Length == 0 ? new uint[0] : s.Split(',').Select(x => uint.Parse(x, CultureInfo.InvariantCulture)));
			}
		}

		void Read(TextReader reader)
		{
			string header = reader.ReadLine();
			if (header == null || !header.StartsWith(FileMagic + "\t"))
				throw new FormatException("Not a map file.");
			int plot = 0;
			List<Record> plotFields = new List<Record>(), globalFields = new List<Record>(), plotData = new List<Record>(), globals = new List<Record>();
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				Record r = new Record(line);
				switch (r.Kind)
				{
					case "Size":
						Resize(r.UInt(), r.UInt());
						break;
					case "Scenario":
						S = new Settings { MapName = r.Str(), Description = r.Str(), WorldType = r.Str(), DefaultGameSpeed = r.Str(), WorldWrap = r.Bool(), RandomResources = r.Bool(), RandomGoodies = r.Bool(), StartYear = r.Int(), MaxTurns = r.UInt() };
						break;
					case "GameOption":
						S.GameOptions.Add(r.Str());
						break;
					case "Victory":
						S.Victories.Add(r.Str());
						break;
					case "Team":
						P.Teams.Add(new TeamInfo { Name = r.Str(), Techs = r.Ids() });
						break;
					case "Diplomacy":
						P.Diplomacy.Add(Tuple.Create((DiplomacyType)Enum.Parse(typeof(DiplomacyType), r.Str()), r.UInt(), r.UInt()));
						break;
					case "Player":
						bool cityState = r.Bool();
						PlayerInfo p = new PlayerInfo { CivType = r.Str(), TeamColor = r.Str(), Era = r.Str(), Handicap = r.Str(), LeaderName = r.Str(), CivName = r.Str(), Team = r.UInt(), Gold = r.UInt(), Culture = r.UInt(), Playable = r.Bool(), StartPosition = r.Loc(), Policies = r.Ids() };
						foreach (string entry in r.Str().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
							p.Influence[uint.Parse(entry.Split(':')[0], CultureInfo.InvariantCulture)] = int.Parse(entry.Split(':')[1], CultureInfo.InvariantCulture);
						(cityState ? P.CityStates : P.Players).Add(p);
						break;
					case "Plot":
						Plots[plot++] = new Plot { Terrain = r.UInt(), Height = r.UInt(), Feature = r.UInt(), Wonder = r.UInt(), Resource = r.UInt(), Amount = r.UInt(), Improvement = r.UInt(), Route = r.Int(), RouteOwner = r.UInt(), Continent = r.Byte(), CultureOwner = r.UInt(), CultureCityState = r.Bool(), Revealed = r.ULong(), StartFlags = r.Byte(), Rivers = r.Byte() };
						break;
					case "City":
						P.Cities.Add(new CityInfo { Valid = true, Location = r.Loc(), Name = r.Str(), NameLocalized = r.Bool(), Owner = r.UInt(), CityState = r.Bool(), Population = r.UInt(), Health = r.Float(), PuppetState = r.Bool(), Occupied = r.Bool(), Buildings = r.Ids() });
						break;
					case "Unit":
						P.Units.Add(new UnitInfo { ID = r.UInt(), Plot = r.Loc(), UnitType = r.UInt(), Owner = r.UInt(), OwnerCityState = r.Bool(), CustomName = r.Str(), Health = r.Float(), Experience = r.UInt(), Fortified = r.Bool(), Embarked = r.Bool(), Garrisoned = r.Bool(), FacingDirection = r.UInt(), Promotions = r.Ids() });
						break;
					case "NextUnit":
						P.NextUnitID = r.UInt();
						break;
					case "PlotField": plotFields.Add(r); break;
					case "GlobalField": globalFields.Add(r); break;
					case "PlotData": plotData.Add(r); break;
					case "Global": globals.Add(r); break;
				}
			}
			if (plot != Plots.Length)
				throw new FormatException("The file holds " + plot + " plots, not " + Plots.Length + ".");
			m_PlotModDataFormat = ReadFormat(plotFields);
			ModGlobalsDataFormat = ReadFormat(globalFields);
			foreach (Record r in plotData)
			{
				int i = r.Int();
				SetFieldText(ModData[i] ?? (ModData[i] = NewPlotModData()), r.Str(), r.Str());
			}
			if (ModGlobalsDataFormat != null)
			{
				ModGlobals = Activator.CreateInstance(ModGlobalsDataFormat.GenerateType());
				ModGlobalsDataFormat.Initialize(ModGlobals);
				foreach (Record r in globals)
					SetFieldText(ModGlobals, r.Str(), r.Str());
			}
		}

		CustomType ReadFormat(List<Record> fields)
		{
			if (fields.Count == 0)
				return null;
			CustomType format = new CustomType(Mod.ModuleBuilder);
			foreach (Record r in fields)
			{
				string name = r.Str(), kind = r.Str(), value = r.Str(), members = r.Str();
				switch (kind)
				{
					case "bool": format.AddField(new CustomField(typeof(bool), name, value == "1")); break;
					case "float": format.AddField(new CustomField(typeof(float), name, float.Parse(value, CultureInfo.InvariantCulture))); break;
					case "enum":
						CustomEnum e = new CustomEnum(Mod.ModuleBuilder);
						e.Members.AddRange(members.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
						format.AddField(new CustomField(e.GenerateType(), name, int.Parse(value, CultureInfo.InvariantCulture)));
						break;
					default: format.AddField(new CustomField(typeof(string), name, value)); break;
				}
			}
			return format;
		}

		static void SetFieldText(object data, string name, string text)
		{
			Type type = data.GetType().GetProperty(name)?.PropertyType;
			if (type == null)
				return;
			object value = type.IsEnum ? Enum.Parse(type, text) : type == typeof(bool) ? text == "1" : type == typeof(float) ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
			CustomType.SetValue(data, name, value);
		}
		#endregion
	}
}
