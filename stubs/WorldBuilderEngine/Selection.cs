// Stand-in for the map engine and renderer of the game's world builder: the plot selection of a
// map view, the selection styles (what a mouse click or drag on the view selects) and the paint
// brushes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace WorldBuilderEngine
{
	/// <summary>The plots selected on a view.</summary>
	public class MapSelection
	{
		readonly List<MapLocation> m_Plots = new List<MapLocation>();

		/// <summary>Raised after every change.</summary>
		public event EventHandler Updated;

		public int Size { get { return m_Plots.Count; } }
		public MapLocation GetAt(int index) { return m_Plots[index]; }
		internal MapLocation[] ToArray() { return m_Plots.ToArray(); }
		internal bool Contains(MapLocation loc) { return m_Plots.Exists(p => p.X == loc.X && p.Y == loc.Y); }

		public void Clear()
		{
			if (m_Plots.Count == 0)
				return;
			m_Plots.Clear();
			Updated?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Selects exactly these plots (what a click does).</summary>
		public void Set(params MapLocation[] plots)
		{
			m_Plots.Clear();
			m_Plots.AddRange(plots.Distinct());
			Updated?.Invoke(this, EventArgs.Empty);
		}

		internal void Toggle(MapLocation loc)
		{
			if (Contains(loc))
				m_Plots.RemoveAll(p => p.X == loc.X && p.Y == loc.Y);
			else
				m_Plots.Add(loc);
			Updated?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>The unit picked on a view.</summary>
	public class SelectedUnitInfo
	{
		public SelectedUnitInfo(uint unitID, MapLocation plot)
		{
			UnitID = unitID;
			Plot = plot;
		}

		public uint UnitID { get; private set; }
		public MapLocation Plot { get; private set; }
	}

	/// <summary>How mouse input on a view turns into a selection.</summary>
	public abstract class SelectionStyle
	{
		internal virtual void MouseDown(MapView view, MapLocation plot, MouseEventArgs e) { }
		internal virtual void MouseMove(MapView view, MapLocation plot, MouseEventArgs e) { }
		internal virtual void MouseUp(MapView view, MapLocation plot, MouseEventArgs e) { }
	}

	/// <summary>A left click selects the plot; with MultiSelect, Ctrl+click adds or removes it.</summary>
	public class ClickSelectionStyle : SelectionStyle
	{
		public bool MultiSelect { get; set; }

		internal override void MouseDown(MapView view, MapLocation plot, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			if (MultiSelect && (Control.ModifierKeys & Keys.Control) != 0)
				view.Selection.Toggle(plot);
			else
				view.Selection.Set(plot);
		}
	}

	/// <summary>A left click selects the connected land (or water) the plot belongs to.</summary>
	public class ContinentSelectionStyle : SelectionStyle
	{
		MapView m_View;
		MapLocation? m_Seed;

		internal override void MouseDown(MapView view, MapLocation plot, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			m_View = view;
			m_Seed = plot;
			Refresh();
		}

		/// <summary>Selects the area again (after the map changed).</summary>
		public void Refresh()
		{
			if (m_View == null || m_View.Map == null || !m_Seed.HasValue || !m_View.Map.Contains(m_Seed.Value) || m_View.SelectionStyle != this)
				return;
			Map map = m_View.Map;
			Func<MapLocation, bool> water = loc => { uint t = map.GetTerrainType(loc); return t < map.Mod.TerrainTypes.Length && map.Mod.TerrainTypes[t].Water; };
			bool seedWater = water(m_Seed.Value);
			HashSet<int> seen = new HashSet<int> { map.Index(m_Seed.Value) };
			List<MapLocation> area = new List<MapLocation>();
			Queue<MapLocation> open = new Queue<MapLocation>();
			open.Enqueue(m_Seed.Value);
			while (open.Count > 0)
			{
				MapLocation loc = open.Dequeue();
				area.Add(loc);
				foreach (MapLocation n in map.GetNeighbors(loc))
				{
					if (water(n) == seedWater && seen.Add(map.Index(n)))
						open.Enqueue(n);
				}
			}
			m_View.Selection.Set(area.ToArray());
		}
	}

	/// <summary>Left-drag paints: BeginPaint, then per plot under the mouse the brush's plots are selected and Paint raised, EndPaint on release.</summary>
	public class PaintSelectionStyle : SelectionStyle
	{
		public delegate void PaintEventHandler(PaintSelectionStyle sender, EventArgs args);
		public event PaintEventHandler BeginPaint;
		public event PaintEventHandler Paint;
		public event PaintEventHandler EndPaint;

		bool m_bPainting;
		MapLocation m_Last;

		public IMapBrush MapBrush { get; set; }

		internal override void MouseDown(MapView view, MapLocation plot, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left || MapBrush == null)
				return;
			m_bPainting = true;
			BeginPaint?.Invoke(this, EventArgs.Empty);
			PaintAt(view, plot);
		}

		internal override void MouseMove(MapView view, MapLocation plot, MouseEventArgs e)
		{
			if (m_bPainting && (plot.X != m_Last.X || plot.Y != m_Last.Y))
				PaintAt(view, plot);
		}

		internal override void MouseUp(MapView view, MapLocation plot, MouseEventArgs e)
		{
			if (!m_bPainting)
				return;
			m_bPainting = false;
			EndPaint?.Invoke(this, EventArgs.Empty);
		}

		void PaintAt(MapView view, MapLocation plot)
		{
			m_Last = plot;
			view.Selection.Set(MapBrush.GetPlots(view.Map, plot).ToArray());
			Paint?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>A paint brush shape. Every non-abstract class implementing it in this assembly is offered.</summary>
	public interface IMapBrush
	{
		public class SizeDescriptor
		{
			public SizeDescriptor(uint size, string name)
			{
				Size = size;
				Name = name;
			}

			public uint Size { get; private set; }
			public string Name { get; private set; }
			public override string ToString() { return Name; }
		}

		SizeDescriptor[] GetDefaultSizes();
		/// <summary>Index of the default entry of GetDefaultSizes().</summary>
		uint DefaultSize { get; }
		uint Size { get; set; }
		/// <summary>The plots the brush covers when centred on a plot.</summary>
		IEnumerable<MapLocation> GetPlots(Map map, MapLocation center);
	}

	/// <summary>All plots within Size - 1 steps of the centre.</summary>
	[DisplayName("Hexagon")]
	public class HexBrush : IMapBrush
	{
		public uint Size { get; set; } = 1;
		public uint DefaultSize { get { return 0; } }

		public IMapBrush.SizeDescriptor[] GetDefaultSizes()
		{
			return new[] { 1u, 2u, 3u, 4u, 5u }.Select(s => new IMapBrush.SizeDescriptor(s, (2 * s - 1).ToString())).ToArray();
		}

		public IEnumerable<MapLocation> GetPlots(Map map, MapLocation center)
		{
			List<MapLocation> plots = new List<MapLocation> { center };
			HashSet<int> seen = new HashSet<int> { map.Index(center) };
			for (int ring = 1, start = 0; ring < Size; ++ring)
			{
				int end = plots.Count;
				for (int i = start; i < end; ++i)
				{
					foreach (MapLocation n in map.GetNeighbors(plots[i]))
					{
						if (seen.Add(map.Index(n)))
							plots.Add(n);
					}
				}
				start = end;
			}
			return plots;
		}
	}

	/// <summary>A Size x Size square of plots around the centre.</summary>
	[DisplayName("Square")]
	public class SquareBrush : IMapBrush
	{
		public uint Size { get; set; } = 1;
		public uint DefaultSize { get { return 0; } }

		public IMapBrush.SizeDescriptor[] GetDefaultSizes()
		{
			return new[] { 1u, 2u, 3u, 5u, 7u }.Select(s => new IMapBrush.SizeDescriptor(s, s + "x" + s)).ToArray();
		}

		public IEnumerable<MapLocation> GetPlots(Map map, MapLocation center)
		{
			long half = (Size - 1) / 2;
			for (long y = center.Y - half; y < center.Y - half + Size; ++y)
			{
				for (long x = center.X - half; x < center.X - half + Size; ++x)
				{
					if (x >= 0 && y >= 0 && x < map.MapWidth && y < map.MapHeight)
						yield return new MapLocation((uint)x, (uint)y);
				}
			}
		}
	}
}
