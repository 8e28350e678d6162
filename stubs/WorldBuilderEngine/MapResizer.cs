// Stand-in for the map engine and renderer of the game's world builder: growing or shrinking a
// map at its edges, and resampling it to a new size. Both fill a destination map from a source
// map; plots, mod data, cities, units and start positions move with them.
using System;
using System.Linq;

namespace WorldBuilderEngine
{
	public class MapResizer
	{
		/// <summary>Plots added (negative: removed) at each edge; the top is the high-y edge.</summary>
		public struct ResizeOptions
		{
			public int LeftExpansion, RightExpansion, TopExpansion, BottomExpansion;
		}

		Map m_Source, m_Destination;
		ResizeOptions m_Options;

		public event EventHandler OptionsChanged;

		public Map SourceMap
		{
			get { return m_Source; }
			set { m_Source = value; Rebuild(); }
		}

		/// <summary>The map that is filled with the resized source (rebuilt on every change).</summary>
		public Map DestinationMap
		{
			get { return m_Destination; }
			set { m_Destination = value; Rebuild(); }
		}

		public ResizeOptions Options
		{
			get { return m_Options; }
			set
			{
				m_Options = value;
				Rebuild();
				OptionsChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		void Rebuild()
		{
			if (m_Source == null || m_Destination == null)
				return;
			int dx = m_Options.LeftExpansion, dy = m_Options.BottomExpansion;
			uint width = (uint)(m_Source.MapWidth + dx + m_Options.RightExpansion);
			uint height = (uint)(m_Source.MapHeight + dy + m_Options.TopExpansion);
			m_Destination.CopyFrom(m_Source, width, height,
				loc => new MapLocation((uint)(loc.X - dx), (uint)(loc.Y - dy)),
				loc => new MapLocation((uint)(loc.X + dx), (uint)(loc.Y + dy)));
		}
	}

	/// <summary>Resamples a map to another size (nearest plot).</summary>
	public static class MapScaler
	{
		public static void Scale(Map source, Map destination, uint width, uint height)
		{
			uint sw = source.MapWidth, sh = source.MapHeight;
			destination.CopyFrom(source, width, height,
				loc => new MapLocation((uint)((ulong)loc.X * sw / width), (uint)((ulong)loc.Y * sh / height)),
				loc => new MapLocation((uint)((ulong)loc.X * width / sw), (uint)((ulong)loc.Y * height / sh)));
		}
	}

	public partial class Map
	{
		/// <summary>
		/// Becomes a width x height copy of source: each plot is taken from source at fromSource(plot)
		/// (new water where that is off the source map); cities, units and start positions go to
		/// toDestination(their plot), or are dropped where that is off this map. The history is cleared.
		/// </summary>
		internal void CopyFrom(Map source, uint width, uint height, Func<MapLocation, MapLocation> fromSource, Func<MapLocation, MapLocation> toDestination)
		{
			uint water = (uint)Array.FindIndex(Mod.TerrainTypes, t => t.Water && t.ID != Mod.Coast);
			Resize(width, height);
			CustomType format = source.m_PlotModDataFormat;
			m_PlotModDataFormat = format == null ? null : new CustomType(format);
			m_PlotModDataType = null;
			for (int i = 0; i < Plots.Length; ++i)
			{
				MapLocation from = fromSource(At(i));
				Plots[i] = source.Contains(from) ? source[from] : Plot.Blank(water == uint.MaxValue ? 0 : water);
				object data = source.Contains(from) ? source.ModData[source.Index(from)] : null;
				if (data != null)
					m_PlotModDataFormat.Convert(format, data, ModData[i] = NewPlotModData());
			}
			S = source.S.Clone();
			P = source.P.Clone();
			foreach (PlayerInfo player in P.Players.Concat(P.CityStates))
			{
				MapLocation to = toDestination(player.StartPosition);
				player.StartPosition = source.Contains(player.StartPosition) && Contains(to) ? to : new MapLocation(uint.MaxValue, uint.MaxValue);
			}
			P.Cities = P.Cities.Where(c => Contains(toDestination(c.Location))).GroupBy(c => Index(toDestination(c.Location))).Select(g => g.First()).ToList();
			P.Cities.ForEach(c => c.Location = toDestination(c.Location));
			P.Units.RemoveAll(u => !Contains(toDestination(u.Plot)));
			P.Units.ForEach(u => u.Plot = toDestination(u.Plot));
			ModGlobalsDataFormat = source.ModGlobalsDataFormat;
			ModGlobals = source.ModGlobals;
			CommandManager.Reset();
		}
	}
}
