// Stand-in for the map engine and renderer of the game's world builder: the map view control.
// Instead of the game's 3D renderer it draws a plain GDI+ hex grid (cells coloured by terrain,
// small marks for features, resources, cities and units) and turns mouse input into plots for
// the selection style. Camera and render settings are only stored.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WorldBuilderEngine
{
	public class MapView : UserControl
	{
		Map m_Map;
		SelectionStyle m_SelectionStyle;
		SelectedUnitInfo m_SelectedUnit;
		MapRenderFilter m_Filter;
		bool m_bWorldView;

		public MapView()
		{
			DoubleBuffered = true;
			Selection = new MapSelection();
			Selection.Updated += (s, e) => Invalidate();
			Zoom = 1;
			RenderTeamVisibility = uint.MaxValue;
			m_Filter = new MapRenderFilter { RenderCities = true, RenderCultureBorders = true, RenderFeatures = true, RenderImprovements = true, RenderMountains = true,
				RenderNaturalWonders = true, RenderResources = true, RenderRivers = true, RenderRoutes = true, RenderUnits = true };
			MouseOverPlot = new MapLocation(uint.MaxValue, uint.MaxValue);
		}

		public event EventHandler MapChanged;
		/// <summary>Raised at the start of every paint.</summary>
		public event EventHandler PreDraw;
		public event EventHandler RenderFilterChanged;
		public event EventHandler SelectedUnitChanged;
		public event EventHandler SelectionStyleChanged;
		public event EventHandler WorldViewStateChanged;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MapSelection Selection { get; private set; }

		[DefaultValue(null)]
		public Map Map
		{
			get { return m_Map; }
			set
			{
				if (m_Map == value)
					return;
				if (m_Map != null)
					m_Map.CommandManager.CommandRun -= OnCommandRun;
				m_Map = value;
				if (m_Map != null)
					m_Map.CommandManager.CommandRun += OnCommandRun;
				Selection.Clear();
				SelectedUnit = null;
				ResetView();
				MapChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		void OnCommandRun(CommandManager sender)
		{
			if (m_SelectedUnit != null && m_Map.FindUnit(m_SelectedUnit.UnitID) == null)
				SelectedUnit = null;
			Invalidate();
		}

		/// <summary>Setting another style clears the selection and raises SelectionStyleChanged.</summary>
		[DefaultValue(null)]
		public SelectionStyle SelectionStyle
		{
			get { return m_SelectionStyle; }
			set
			{
				if (m_SelectionStyle == value)
					return;
				m_SelectionStyle = value;
				Selection.Clear();
				SelectionStyleChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[DefaultValue(null)]
		public SelectedUnitInfo SelectedUnit
		{
			get { return m_SelectedUnit; }
			set
			{
				if (m_SelectedUnit == value)
					return;
				m_SelectedUnit = value;
				Invalidate();
				SelectedUnitChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>Picks the first unit on the first selected plot (none: no unit).</summary>
		public void SelectUnit()
		{
			UnitInfo unit = null;
			if (m_Map != null && Selection.Size > 0)
				unit = m_Map.GetUnits(Selection.GetAt(0)).FirstOrDefault();
			SelectedUnit = unit == null ? null : new SelectedUnitInfo(unit.ID, unit.Plot);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MapRenderFilter MapRenderFilter
		{
			get { return m_Filter; }
			set
			{
				m_Filter = value;
				Invalidate();
				RenderFilterChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		[DefaultValue(false)]
		public bool WorldView
		{
			get { return m_bWorldView; }
			set
			{
				if (m_bWorldView == value)
					return;
				m_bWorldView = value;
				WorldViewStateChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool AllowClickCameraControls { get; set; }
		public bool FixedDisplay { get; set; }
		public bool LargeIcons { get; set; }
		public bool WorldWrap { get; set; }
		public bool RenderContinentType { get; set; }
		/// <summary>Team whose revealed plots are shown (uint.MaxValue = off).</summary>
		public uint RenderTeamVisibility { get; set; }
		public float Zoom { get; set; }
		/// <summary>A box drawn over the map, in plot units (the mini map shows the main view's region).</summary>
		public RectangleF? VisibilityBox { get; set; }
		/// <summary>The point the camera looks at, in plot units.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PointF CameraTarget { get; private set; }

		/// <summary>The part of the map in view: the map's size divided by Zoom, around the camera target.</summary>
		[Browsable(false)]
		public RectangleF VisibleRegion
		{
			get
			{
				if (m_Map == null)
					return RectangleF.Empty;
				float zoom = Zoom > 0 ? Zoom : 1;
				float w = m_Map.MapWidth / zoom, h = m_Map.MapHeight / zoom;
				return new RectangleF(CameraTarget.X - w / 2, CameraTarget.Y - h / 2, w, h);
			}
		}

		[Browsable(false)]
		public MapLocation MouseOverPlot { get; private set; }
		/// <summary>The mouse position in plot units (x across, y up).</summary>
		[Browsable(false)]
		public PointF MouseOverWorld { get; private set; }

		/// <summary>Makes this the view the engine draws to (nothing to do here).</summary>
		public void Activate() { }

		public void ResetView()
		{
			Zoom = 1;
			CameraTarget = m_Map == null ? PointF.Empty : new PointF(m_Map.MapWidth / 2f, m_Map.MapHeight / 2f);
			Invalidate();
		}

		public void CenterCamera(PointF worldPosition)
		{
			CameraTarget = worldPosition;
			Invalidate();
		}

		#region Layout and hit-testing
		float CellSize
		{
			get
			{
				if (m_Map == null || m_Map.MapWidth == 0 || m_Map.MapHeight == 0)
					return 1;
				return Math.Max(1, Math.Min(ClientSize.Width / (m_Map.MapWidth + 0.5f), ClientSize.Height / (float)m_Map.MapHeight));
			}
		}

		PointF ToWorld(Point p)
		{
			float cell = CellSize;
			return new PointF(p.X / cell, m_Map.MapHeight - p.Y / cell);
		}

		/// <summary>The plot under a client point, if any.</summary>
		public bool PlotAt(Point p, out MapLocation plot)
		{
			plot = new MapLocation(uint.MaxValue, uint.MaxValue);
			if (m_Map == null)
				return false;
			PointF w = ToWorld(p);
			int y = (int)Math.Floor(w.Y);
			int x = (int)Math.Floor(w.X - ((y & 1) == 1 ? 0.5f : 0));
			if (x < 0 || y < 0 || x >= m_Map.MapWidth || y >= m_Map.MapHeight)
				return false;
			plot = new MapLocation((uint)x, (uint)y);
			return true;
		}

		/// <summary>The client point at the centre of a plot.</summary>
		public Point PlotToClient(MapLocation plot)
		{
			RectangleF r = CellBounds(plot);
			return new Point((int)(r.X + r.Width / 2), (int)(r.Y + r.Height / 2));
		}

		RectangleF CellBounds(MapLocation plot)
		{
			float cell = CellSize;
			float x = (plot.X + ((plot.Y & 1) == 1 ? 0.5f : 0)) * cell;
			float y = (m_Map.MapHeight - 1 - plot.Y) * cell;
			return new RectangleF(x, y, cell, cell);
		}

		/// <summary>Tracks the mouse and hands the plot under it to the selection style (a release also off the map).</summary>
		void HandleMouse(MouseEventArgs e, Action<SelectionStyle, MapLocation> action, bool offMapToo = false)
		{
			if (m_Map == null)
				return;
			MapLocation plot;
			bool onMap = PlotAt(e.Location, out plot);
			MouseOverWorld = ToWorld(e.Location);
			MouseOverPlot = plot;
			if ((onMap || offMapToo) && m_SelectionStyle != null)
				action(m_SelectionStyle, plot);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			HandleMouse(e, (s, plot) => s.MouseDown(this, plot, e));
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			HandleMouse(e, (s, plot) => s.MouseMove(this, plot, e));
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			HandleMouse(e, (s, plot) => s.MouseUp(this, plot, e), true);
			base.OnMouseUp(e);
		}
		#endregion

		#region Drawing
		static readonly Color[] s_LandColors = { Color.YellowGreen, Color.Khaki, Color.SandyBrown, Color.DarkKhaki, Color.White, Color.OliveDrab, Color.Tan };

		protected override void OnPaint(PaintEventArgs e)
		{
			PreDraw?.Invoke(this, EventArgs.Empty);
			base.OnPaint(e);
			if (m_Map == null)
				return;
			Graphics g = e.Graphics;
			Mod mod = m_Map.Mod;
			for (uint y = 0; y < m_Map.MapHeight; ++y)
			{
				for (uint x = 0; x < m_Map.MapWidth; ++x)
				{
					MapLocation loc = new MapLocation(x, y);
					RectangleF r = CellBounds(loc);
					uint terrain = m_Map.GetTerrainType(loc);
					bool water = terrain < mod.TerrainTypes.Length && mod.TerrainTypes[terrain].Water;
					Color color = water ? (terrain == mod.Coast ? Color.SteelBlue : Color.Navy) : s_LandColors[terrain % s_LandColors.Length];
					if (RenderContinentType && m_Map.GetContinentType(loc) < mod.ContinentTypes.Length && m_Map.GetContinentType(loc) > 0)
						color = mod.ContinentTypes[m_Map.GetContinentType(loc)].Color;
					if (RenderTeamVisibility != uint.MaxValue && !m_Map.IsRevealed(loc, RenderTeamVisibility))
						color = ControlPaint.Dark(color);
					using (Brush b = new SolidBrush(color))
						g.FillRectangle(b, r);
					if (m_Map.GetPlotHeight(loc) > 0 && m_Filter.RenderMountains)
						g.FillPolygon(m_Map.GetPlotHeight(loc) == 2 ? Brushes.DimGray : Brushes.Peru, new[] { new PointF(r.Left + r.Width / 2, r.Top + 1), new PointF(r.Left + 1, r.Bottom - 1), new PointF(r.Right - 1, r.Bottom - 1) });
					if ((m_Map.GetFeatureType(loc) < mod.FeatureTypes.Length && m_Filter.RenderFeatures) || (m_Map.GetNaturalWonderType(loc) < mod.NaturalWonderTypes.Length && m_Filter.RenderNaturalWonders))
						g.FillEllipse(Brushes.DarkGreen, r.Left + r.Width / 4, r.Top + r.Height / 4, r.Width / 2, r.Height / 2);
					if (m_Map.GetResourceType(loc) < mod.ResourceTypes.Length && m_Filter.RenderResources)
						g.FillRectangle(Brushes.Gold, r.Right - r.Width / 3, r.Top, r.Width / 3, r.Height / 3);
					if (m_Map.GetRouteType(loc) >= 0 && m_Filter.RenderRoutes)
						g.DrawLine(Pens.SaddleBrown, r.Left, r.Top + r.Height / 2, r.Right, r.Top + r.Height / 2);
					if (m_Map.HasRiver(loc) && m_Filter.RenderRivers)
						g.DrawRectangle(Pens.DeepSkyBlue, r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
					if (m_Map.FindCity(loc) != null && m_Filter.RenderCities)
						g.FillRectangle(Brushes.White, r.Left + r.Width / 3, r.Top + r.Height / 3, r.Width / 3, r.Height / 3);
					if (m_Filter.RenderGrid)
						g.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height);
					if (Selection.Contains(loc))
						g.DrawRectangle(Pens.Yellow, r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
				}
			}
			if (m_Filter.RenderUnits)
			{
				foreach (UnitInfo unit in m_Map.P.Units)
				{
					RectangleF r = CellBounds(unit.Plot);
					bool selected = m_SelectedUnit != null && m_SelectedUnit.UnitID == unit.ID;
					g.FillEllipse(selected ? Brushes.Magenta : Brushes.Red, r.Left, r.Bottom - r.Height / 3, r.Width / 3, r.Height / 3);
				}
			}
			if (VisibilityBox.HasValue)
			{
				float cell = CellSize;
				RectangleF box = VisibilityBox.Value;
				g.DrawRectangle(Pens.White, box.X * cell, (m_Map.MapHeight - box.Bottom) * cell, box.Width * cell, box.Height * cell);
			}
		}
		#endregion
	}
}
