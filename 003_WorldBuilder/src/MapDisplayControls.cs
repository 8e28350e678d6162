/*
 * A panel of check boxes that shows and edits a map view's display settings: the render filter
 * layers, world wrap and large icons. Setting MapView moves the event subscriptions from the old
 * view and map to the new ones, then refreshes the boxes. UpdateCheckBoxes copies the view's state
 * into the boxes while m_bUpdatingCheckBoxes is set, so the change handlers do not write that
 * state straight back. When the user changes a box, a handler builds a fresh filter or flag and
 * assigns it to the view. OnCommandRun keeps the world-wrap box enabled only while the map allows
 * wrapping.
 */
using System;
using System.Windows.Forms;

namespace WorldBuilder
{
    public partial class MapDisplayControls : UserControl
    {
        /// <summary>
        /// The view being controlled; while it is null the whole control is disabled and every box
        /// is cleared.
        /// </summary>
        private WorldBuilderEngine.MapView m_MapView;
        /// <summary>
        /// The view's map, cached so the CommandRun handler is removed from the same map it was
        /// attached to.
        /// </summary>
        private WorldBuilderEngine.Map m_Map;

        /// <summary>
        /// True only while UpdateCheckBoxes is writing into the boxes; every change handler returns
        /// early while it is set.
        /// </summary>
        private bool m_bUpdatingCheckBoxes;


        public MapDisplayControls()
        {
            InitializeComponent();

            // Going through the setter with null runs its empty branch, which disables the control
            // and unchecks all boxes.
            MapView = null;
        }


        public WorldBuilderEngine.MapView MapView
        {
            get { return m_MapView; }
            set
            {
                // Detach from the old view and map first, so no events from an object no longer
                // shown reach this control.
                if (m_MapView != null)
                {
                    m_MapView.RenderFilterChanged -= m_MapView_RenderFilterChanged;
                    if (m_Map != null)
                        m_Map.CommandManager.CommandRun -= OnCommandRun;
                }

                m_MapView = value;

                if (m_MapView != null)
                {
                    m_MapView.RenderFilterChanged += m_MapView_RenderFilterChanged;
                    m_Map = m_MapView.Map;
                    if (m_Map != null)
                        m_Map.CommandManager.CommandRun += OnCommandRun;
                }

                // Runs for both a new view and null, so the boxes either match the new view or are
                // cleared.
                UpdateCheckBoxes();
            }
        }

        private void m_MapView_RenderFilterChanged(object sender, EventArgs args)
        {
            UpdateCheckBoxes();
        }

        /// <summary>
        /// Acts only when the map's wrap setting differs from the box's enabled state. If the map
        /// stops wrapping, the box is disabled and unchecked; the flag is not set here, so
        /// m_chkWorldWrap_CheckedChanged also turns wrapping off in the view.
        /// </summary>
        void OnCommandRun(WorldBuilderEngine.CommandManager manager)
        {
            if (m_Map != null)
            {
                if (m_chkWorldWrap.Enabled != m_Map.WorldWrap)
                {
                    m_chkWorldWrap.Enabled = m_Map.WorldWrap;
                    if (!m_Map.WorldWrap &&
                        m_chkWorldWrap.Checked)
                    {
                        m_chkWorldWrap.Checked = false;
                    }
                }
            }
        }


        private void UpdateCheckBoxes()
        {
            m_bUpdatingCheckBoxes = true;

            if (m_MapView != null)
            {
                this.Enabled = true;

                if (m_Map != null)
                {
                    // Whether the box can be used depends on the map, but its checked state still
                    // comes from the view.
                    m_chkWorldWrap.Enabled = m_Map.WorldWrap;
                }

                WorldBuilderEngine.MapRenderFilter mrf = m_MapView.MapRenderFilter;

                m_chkGrid.Checked = mrf.RenderGrid;
                m_chkWorldWrap.Checked = m_MapView.WorldWrap;
                m_chkLargeIcons.Checked = m_MapView.LargeIcons;
                m_chkRivers.Checked = mrf.RenderRivers;
                m_chkMountains.Checked = mrf.RenderMountains;
                m_chkFeatures.Checked = mrf.RenderFeatures;
                m_chkResources.Checked = mrf.RenderResources;
                m_chkUnits.Checked = mrf.RenderUnits;
                m_chkCities.Checked = mrf.RenderCities;
                m_chkCultureBorders.Checked = mrf.RenderCultureBorders;
                m_chkImprovements.Checked = mrf.RenderImprovements;
                m_chkRoutes.Checked = mrf.RenderRoutes;
            }
            else
            {
                this.Enabled = false;
                m_chkGrid.Checked = false;
                m_chkWorldWrap.Checked = false;
                m_chkLargeIcons.Checked = false;
                m_chkRivers.Checked = false;
                m_chkMountains.Checked = false;
                m_chkFeatures.Checked = false;
                m_chkResources.Checked = false;
                m_chkUnits.Checked = false;
                m_chkCities.Checked = false;
                m_chkCultureBorders.Checked = false;
                m_chkImprovements.Checked = false;
                m_chkRoutes.Checked = false;
            }

            m_bUpdatingCheckBoxes = false;
        }

        /// <summary>
        /// Shared handler for the layer boxes. mrf is a struct local with no initializer, so every
        /// field is assigned before the whole value is handed to the view.
        /// </summary>
        private void OnCheckStateChanged(object sender, EventArgs args)
        {
            if (m_bUpdatingCheckBoxes ||
                m_MapView == null)
            {
                return;
            }

            WorldBuilderEngine.MapRenderFilter mrf;

            mrf.RenderGrid = m_chkGrid.Checked;
            mrf.RenderRivers = m_chkRivers.Checked;
            mrf.RenderMountains = m_chkMountains.Checked;
            mrf.RenderFeatures = m_chkFeatures.Checked;
            // No box controls these two layers, so every edit turns natural wonders on and
            // continent borders off.
            mrf.RenderNaturalWonders = true;
            mrf.RenderResources = m_chkResources.Checked;
            mrf.RenderContinentBorders = false;
            mrf.RenderUnits = m_chkUnits.Checked;
            mrf.RenderCities = m_chkCities.Checked;
            mrf.RenderCultureBorders = m_chkCultureBorders.Checked;
            mrf.RenderImprovements = m_chkImprovements.Checked;
            mrf.RenderRoutes = m_chkRoutes.Checked;

            m_MapView.MapRenderFilter = mrf;
        }

        /// <summary>
        /// World wrap and large icons are view properties outside the filter, so each has its own
        /// handler with the same guard.
        /// </summary>
        private void m_chkWorldWrap_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingCheckBoxes ||
                m_MapView == null)
            {
                return;
            }

            m_MapView.WorldWrap = m_chkWorldWrap.Checked;
        }

        private void m_chkLargeIcons_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingCheckBoxes ||
                m_MapView == null)
            {
                return;
            }

            m_MapView.LargeIcons = m_chkLargeIcons.Checked;
        }
    }
}
