// Stand-in for the map engine and renderer of the game's world builder: the converter of the
// older game's world-builder saves (a text file of BeginMap/EndMap and BeginPlot/EndPlot blocks
// of key=value lines). It reads the map size and each plot's terrain, plot type (height),
// feature and resource (bonus) by type name and maps them onto the current mod's tables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace WorldBuilderEngine
{
	public class CivIVWorldBuilderMapLoader
	{
		public class ProgressMessageArgs : EventArgs { public string ProgressMessage { get; internal set; } }
		public class ProgressArgs : EventArgs { public float Progress { get; internal set; } }
		public class LoadCompleteArgs : EventArgs
		{
			public bool Success { get; internal set; }
			public Map Map { get; internal set; }
			public string Error { get; internal set; }
		}

		public delegate void ProgressMessageHandler(CivIVWorldBuilderMapLoader loader, ProgressMessageArgs args);
		public delegate void ProgressHandler(CivIVWorldBuilderMapLoader loader, ProgressArgs args);
		public delegate void LoadCompleteHandler(CivIVWorldBuilderMapLoader loader, LoadCompleteArgs args);

		public event ProgressMessageHandler ProgressMessage;
		public event ProgressHandler ProgressUpdated;
		public event LoadCompleteHandler LoadComplete;

		/// <summary>The control whose thread the events are raised on (none: the loading thread).</summary>
		public Control InvokeTarget { get; set; }

		volatile bool m_bCancel;

		/// <summary>Starts converting the file on a background thread; LoadComplete reports the new (unsaved) map.</summary>
		public void Load(string file, Mod mod)
		{
			m_bCancel = false;
			Thread thread = new Thread(() => Run(file, mod)) { IsBackground = true, Name = "Map conversion" };
			thread.Start();
		}

		/// <summary>Stops a load in progress; no LoadComplete follows.</summary>
		public void CancelLoad()
		{
			m_bCancel = true;
		}

		void Raise(Action raise)
		{
			Control target = InvokeTarget;
			if (target != null && target.IsHandleCreated)
				target.BeginInvoke(raise);
			else
				raise();
		}

		void Run(string file, Mod mod)
		{
			Map map = null;
			string error = null;
			try
			{
				Raise(() => ProgressMessage?.Invoke(this, new ProgressMessageArgs { ProgressMessage = "Reading " + Path.GetFileName(file) }));
				map = Convert(File.ReadAllLines(file), mod);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is FormatException || e is ArgumentException || e is OverflowException)
			{
				error = e.Message;
			}
			if (!m_bCancel)
				Raise(() => LoadComplete?.Invoke(this, new LoadCompleteArgs { Success = map != null, Map = map, Error = error }));
		}

		Map Convert(string[] lines, Mod mod)
		{
			Dictionary<string, string> mapInfo = new Dictionary<string, string>();
			List<Dictionary<string, string>> plots = new List<Dictionary<string, string>>();
			Dictionary<string, string> current = null;
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				if (line == "BeginMap")
					current = mapInfo;
				else if (line == "BeginPlot")
					plots.Add(current = new Dictionary<string, string>());
				else if (line.StartsWith("End"))
					current = null;
				else if (current != null)
				{
					foreach (string pair in line.Split(','))
					{
						int eq = pair.IndexOf('=');
						if (eq > 0)
							current[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
					}
				}
			}
			if (!mapInfo.ContainsKey("grid width") || !mapInfo.ContainsKey("grid height"))
				throw new FormatException("The file has no map size (grid width, grid height).");

			Map map = new Map(mod);
			map.GenerateBlankMap(Number(mapInfo["grid width"]), Number(mapInfo["grid height"]));
			string wrap;
			map.S.WorldWrap = mapInfo.TryGetValue("wrap X", out wrap) && wrap == "1";
			uint firstWater = (uint)Array.FindIndex(mod.TerrainTypes, t => t.Water);
			uint firstLand = (uint)Array.FindIndex(mod.TerrainTypes, t => !t.Water);
			for (int i = 0; i < plots.Count && !m_bCancel; ++i)
			{
				Dictionary<string, string> plot = plots[i];
				string value;
				if (!plot.ContainsKey("x") || !plot.ContainsKey("y"))
					continue;
				MapLocation loc = new MapLocation(Number(plot["x"]), Number(plot["y"]));
				if (!map.Contains(loc))
					continue;
				// Plot types of the older game: 0 peak, 1 hills, 2 flat land, 3 water.
				uint plotType = plot.TryGetValue("PlotType", out value) ? Number(value) : 2;
				uint terrain = plot.TryGetValue("TerrainType", out value) ? Mod.Find(mod.TerrainTypes, value) : Map.None;
				if (terrain == Map.None)
					terrain = plotType == 3 ? firstWater : firstLand;
				uint feature = plot.TryGetValue("FeatureType", out value) ? Mod.Find(mod.FeatureTypes, value) : Map.None;
				uint resource = plot.TryGetValue("BonusType", out value) ? Mod.Find(mod.ResourceTypes, value.Replace("BONUS_", "RESOURCE_")) : Map.None;
				int index = map.Index(loc);
				map.Plots[index].Terrain = terrain == Map.None ? 0 : terrain;
				map.Plots[index].Height = plotType == 0 ? 2u : plotType == 1 ? 1u : 0u;
				map.Plots[index].Feature = feature;
				map.Plots[index].Resource = resource;
				if (i % 64 == 0)
				{
					float progress = (float)i / plots.Count;
					Raise(() => ProgressUpdated?.Invoke(this, new ProgressArgs { Progress = progress }));
				}
			}
			Raise(() => ProgressUpdated?.Invoke(this, new ProgressArgs { Progress = 1 }));
			return map;
		}

		static uint Number(string text)
		{
			return uint.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}
