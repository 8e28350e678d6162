/*
 * Hosts a map view and eight plus/minus buttons that change the destination map's expansion on
 * each edge. Each edge handler edits one expansion count in the resizer's options and assigns the
 * options back to the resizer. The resizer's OptionsChanged event then resets the view and
 * refreshes which buttons are enabled. Destination must be set before the view shows a map or the
 * button states change. The accept button only raises MapAccepted.
 */
using System;
using System.Windows.Forms;

using WorldBuilderEngine;

namespace WorldBuilder
{
    /// <summary>
    /// This user control is a very specialized control used to resize maps.
    /// It is intended for embedding in a dockable docking window (DockContent) to resize maps. It has no
    /// intrinsic editing capabilities. You can set the source map and the destination map and then use the
    /// control to resize the destination map properly graphically. You can accept the map and that data
    /// will be stored in the DestinationMap.
    /// </summary>
    public partial class MapResizerUI : UserControl
    {
        /// <summary>
        /// Raised with EventArgs.Empty when the accept button is clicked; the null check skips
        /// raising it when nobody has subscribed.
        /// </summary>
        public event EventHandler MapAccepted;

        /// <summary>
        /// Passes straight through to the resizer; button states are refreshed here even though
        /// they depend only on the destination map's size.
        /// </summary>
        public Map Source
        {
            get { return m_Resizer.SourceMap; }
            set
            {
                m_Resizer.SourceMap = value;
                UpdateButtonStates();
            }
        }
        /// <summary>
        /// Stores the map in the resizer, refreshes the buttons from its size, then shows it in the
        /// view and resets the view for the new map; a null map leaves the buttons as they were and
        /// clears the view's map.
        /// </summary>
        public Map Destination
        {
            get { return m_Resizer.DestinationMap; }
            set
            {
                m_Resizer.DestinationMap = value;
                UpdateButtonStates();
                m_MapView.Map = value;
                m_MapView.ResetView();
            }
        }

        /// <summary>
        /// Created once per control; all size state lives in its Options, SourceMap and
        /// DestinationMap.
        /// </summary>
        private MapResizer m_Resizer = new MapResizer();

        public MapResizerUI()
        {
            InitializeComponent();

            // A struct filled field by field without new, so every field must be assigned before
            // the assignment below will compile; grid, continent borders and routes are left out
            // of this preview.
            MapRenderFilter filter;
            filter.RenderGrid = false;
            filter.RenderRivers = true;
            filter.RenderMountains = true;
            filter.RenderNaturalWonders = true;
            filter.RenderFeatures = true;
            filter.RenderResources = true;
            filter.RenderContinentBorders = false;
            filter.RenderUnits = true;
            filter.RenderCities = true;
            filter.RenderCultureBorders = true;
            filter.RenderImprovements = true;
            filter.RenderRoutes = false;
            m_MapView.MapRenderFilter = filter;

            // Every options change, whatever sets it, comes back through OnOptionsChanged; the
            // button handlers never refresh the view themselves.
            m_Resizer.OptionsChanged += new EventHandler(OnOptionsChanged);
        }


        /// <summary>
        /// Redraws the preview and re-checks the size limits after the resizer's options change.
        /// </summary>
        private void OnOptionsChanged(object sender, EventArgs e)
        {
            m_MapView.ResetView();
            UpdateButtonStates();
        }

        /// <summary>
        /// A plus button stays enabled while its dimension is below the maximum, and a minus button
        /// while it is above the minimum. For example, when the width equals
        /// GenerateMapScreen.MaxMapWidth, both horizontal plus buttons grey out. Both edges of an
        /// axis are checked against the same limits. With no destination map, every button keeps
        /// its previous state.
        /// </summary>
        private void UpdateButtonStates()
        {
            Map map = m_Resizer.DestinationMap;
            if (map != null)
            {
                uint width = map.MapWidth;
                uint height = map.MapHeight;

                // Set the enabled/disabled states on the horizontal buttons.
                m_btnLeftPlus.Enabled = (width < GenerateMapScreen.MaxMapWidth);
                m_btnLeftMinus.Enabled = (width > GenerateMapScreen.MinMapWidth);
                m_btnRightPlus.Enabled = (width < GenerateMapScreen.MaxMapWidth);
                m_btnRightMinus.Enabled = (width > GenerateMapScreen.MinMapWidth);

                // Set the enabled/disabled states on the vertical buttons.
                m_btnTopPlus.Enabled = (height < GenerateMapScreen.MaxMapHeight);
                m_btnTopMinus.Enabled = (height > GenerateMapScreen.MinMapHeight);
                m_btnBottomPlus.Enabled = (height < GenerateMapScreen.MaxMapHeight);
                m_btnBottomMinus.Enabled = (height > GenerateMapScreen.MinMapHeight);
            }
        }

        private void m_btnAccept_Click(object sender, EventArgs e)
        {
            if (MapAccepted != null) MapAccepted(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the options, bumps one edge count and assigns the options back; that assignment is
        /// what hands the change to the resizer.
        /// </summary>
        private void m_btnLeftPlus_Click(object sender, EventArgs e)
        {
            MapResizer.ResizeOptions options = m_Resizer.Options;
            ++options.LeftExpansion;
            m_Resizer.Options = options;
        }

        /// <summary>
        /// Decrements with no bound check of its own; only the disabled button at minimum width
        /// stops further shrinking.
        /// </summary>
        private void m_btnLeftMinus_Click(object sender, EventArgs e)
        {
            MapResizer.ResizeOptions options = m_Resizer.Options;
            --options.LeftExpansion;
            m_Resizer.Options = options;
        }

        private void m_btnRightPlus_Click(object sender, EventArgs e)
        {
            MapResizer.ResizeOptions options = m_Resizer.Options;
            ++options.RightExpansion;
            m_Resizer.Options = options;
        }

        private void m_btnRightMinus_Click(object sender, EventArgs e)
        {
            MapResizer.ResizeOptions options = m_Resizer.Options;
            --options.RightExpansion;
            m_Resizer.Options = options;
        }

        private void m_btnTopPlus_Click(object sender, EventArgs e)
        {
            MapResizer.ResizeOptions options = m_Resizer.Options;
            ++options.TopExpansion;
            m_Resizer.Options = options;
        }

        private void m_btnTopMinus_Click(object sender, EventArgs e)
        {
            MapResizer.ResizeOptions options = m_Resizer.Options;
            --options.TopExpansion;
            m_Resizer.Options = options;
        }

        private void m_btnBottomPlus_Click(object sender, EventArgs e)
        {
            MapResizer.ResizeOptions options = m_Resizer.Options;
            ++options.BottomExpansion;
            m_Resizer.Options = options;
        }

        private void m_btnBottomMinus_Click(object sender, EventArgs e)
        {
            MapResizer.ResizeOptions options = m_Resizer.Options;
            --options.BottomExpansion;
            m_Resizer.Options = options;
        }
    }
}
