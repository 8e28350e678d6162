/*
 * Renders a reduced overview of the map shown in a main MapView, and lets the user steer that view
 * from it. Setting MainView moves the map-change subscription to the new view and copies its map.
 * Before each draw of the overview, the main view's visible region becomes the overview's
 * visibility box. Pressing the left or right button centres the main camera on the world point
 * under the mouse. It also hooks the main view's PreDraw, so each redraw recentres until the
 * button is released, which gives dragging. The wheel changes the main view's zoom.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WorldBuilderEngine;

namespace WorldBuilder
{
    public partial class MiniMap : UserControl
    {
        /// <summary>
        /// The view this overview mirrors and steers; while null, the overview draws no visibility
        /// box and ignores mouse input.
        /// </summary>
        MapView m_MainView;

        public MapView MainView
        {
            get { return m_MainView; }
            set
            {
                // Unhooks the old view first, and also removes a drag handler that may still be
                // attached from a held button.
                if (m_MainView != null)
                {
                    m_MiniMapView.Map = null;

                    m_MainView.MapChanged -= new EventHandler(MainView_MapChanged);
                    m_MainView.PreDraw -= new EventHandler(UpdateMouseDrag);
                }

                m_MainView = value;

                if (m_MainView != null)
                {
                    // The new view's map is copied at once, since MapChanged only reports later
                    // changes.
                    m_MiniMapView.Map = m_MainView.Map;
                    m_MainView.MapChanged += new EventHandler(MainView_MapChanged);
                }
            }
        }

        public MiniMap()
        {
            InitializeComponent();

            // Only features, mountains and natural wonders are drawn at this scale; all other
            // layers are off.
            MapRenderFilter filter = new MapRenderFilter();
            filter.RenderCities = false;
            filter.RenderCultureBorders = false;
            filter.RenderContinentBorders = false;
            filter.RenderFeatures = true;
            filter.RenderGrid = false;
            filter.RenderImprovements = false;
            filter.RenderMountains = true;
            filter.RenderNaturalWonders = true;
            filter.RenderResources = false;
            filter.RenderRivers = false;
            filter.RenderRoutes = false;
            filter.RenderUnits = false;
            m_MiniMapView.MapRenderFilter = filter;

            // The designer wires only MouseDown and MouseUp, so the wheel and pre-draw hooks are
            // added here.
            m_MiniMapView.MouseWheel += new MouseEventHandler(MiniMapView_MouseWheel);
            m_MiniMapView.PreDraw += new EventHandler(MiniMapView_PreDraw);
        }

        void MainView_MapChanged(object sender, EventArgs e)
        {
            if (m_MainView != null)
            {
                m_MiniMapView.Map = m_MainView.Map;
            }
        }

        /// <summary>
        /// Updates visibility box render. Ties in with the main view camera range.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        void MiniMapView_PreDraw(object sender, EventArgs e)
        {
            if (m_MainView != null)
            {
                // Copies the main view's current visible region each draw, so the box follows
                // panning and zooming in the main view.
                m_MiniMapView.VisibilityBox = new RectangleF?(m_MainView.VisibleRegion);
            }
            else
            {
                m_MiniMapView.VisibilityBox = null;
            }
        }

        void MiniMapView_MouseWheel(object sender, MouseEventArgs e)
        {
            if (m_MainView != null && m_MainView.Map != null)
            {
                // One wheel notch is 120 delta units and changes zoom by 0.1; for example a Delta
                // of -240 lowers Zoom by 0.2.
                m_MainView.Zoom += 0.1f * (e.Delta / 120.0f);
            }
        }

        /// <summary>
        /// Respond to mouse clicks by moving the map center to our position.
        /// </summary>
        void MiniMapView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                if (m_MainView != null && m_MainView.Map != null)
                {
                    // Centres once on the press, so a plain click moves the camera even without
                    // any drag.
                    m_MainView.CenterCamera(m_MiniMapView.MouseOverWorld);

                    // Every time we draw we need to update our center position, this processes mouse drags.
                    m_MainView.PreDraw += new EventHandler(UpdateMouseDrag);
                }
            }
        }

        /// <summary>
        /// Stop with the mouse drags.
        /// </summary>
        void MiniMapView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                if (m_MainView != null && m_MainView.Map != null)
                {
                    // Ends the drag by unhooking the recentring handler from the main view's
                    // PreDraw.
                    m_MainView.PreDraw -= new EventHandler(UpdateMouseDrag);
                }
            }
        }

        void UpdateMouseDrag(object sender, EventArgs e)
        {
            if (m_MainView != null && m_MainView.Map != null)
            {
                // Reads the overview's current mouse-over world point, so moving the mouse with
                // the button held pans the main view.
                m_MainView.CenterCamera(m_MiniMapView.MouseOverWorld);
            }
        }
    }
}
