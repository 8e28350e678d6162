/*
 * Lets the user pick a destination size and previews the source map resampled to it. Source and
 * Destination must both be set before anything is drawn. Setting either one, or changing either
 * number box, calls Rescale, which rewrites the destination map through MapScaler.Scale and resets
 * the view. The accept button only raises MapAccepted; the listener decides what to do with the
 * destination.
 */
using System;
using System.Windows.Forms;
using WorldBuilderEngine;

namespace WorldBuilder
{
    /// <summary>
    /// Scales a map: the destination map is the source resampled to the chosen width (20 to 128)
    /// and height (20 to 80), shown in a preview. "Accept Map" raises MapAccepted.
    /// </summary>
    public class MapScalerUI : UserControl
    {
        private NumericUpDown m_numWidth = new NumericUpDown();
        private NumericUpDown m_numHeight = new NumericUpDown();
        private Button m_btnAccept = new Button();
        private MapView m_MapView = new MapView();
        private Map m_Source;

        public event EventHandler MapAccepted;

        public MapScalerUI()
        {
            // The limits are GenerateMapScreen's constants, so this screen and that one accept the
            // same sizes.
            m_numWidth.Minimum = GenerateMapScreen.MinMapWidth;
            m_numWidth.Maximum = GenerateMapScreen.MaxMapWidth;
            m_numHeight.Minimum = GenerateMapScreen.MinMapHeight;
            m_numHeight.Maximum = GenerateMapScreen.MaxMapHeight;
            m_numWidth.SetBounds(12, 12, 80, 20);
            m_numHeight.SetBounds(100, 12, 80, 20);
            m_numWidth.ValueChanged += OnSizeChanged;
            m_numHeight.ValueChanged += OnSizeChanged;
            m_btnAccept.Text = "Accept Map";
            m_btnAccept.SetBounds(190, 10, 90, 24);
            m_btnAccept.Click += (sender, e) => { if (MapAccepted != null) MapAccepted(this, EventArgs.Empty); };
            m_MapView.SetBounds(12, 44, 400, 300);
            m_MapView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.AddRange(new Control[] { m_numWidth, m_numHeight, m_btnAccept, m_MapView });
        }

        /// <summary>
        /// Setting a source starts the chosen size at the source's size, within the limits.
        /// </summary>
        public Map Source
        {
            get { return m_Source; }
            set
            {
                m_Source = value;
                if (m_Source != null)
                {
                    // Clamped first because assigning a NumericUpDown value outside its range
                    // throws; a source narrower than MinMapWidth starts at MinMapWidth. Each
                    // assignment that changes a value fires ValueChanged and rescales, so one set
                    // of Source can rescale up to three times. The final Rescale covers the case
                    // where neither value changed.
                    DestinationWidth = Math.Min(Math.Max(m_Source.MapWidth, GenerateMapScreen.MinMapWidth), GenerateMapScreen.MaxMapWidth);
                    DestinationHeight = Math.Min(Math.Max(m_Source.MapHeight, GenerateMapScreen.MinMapHeight), GenerateMapScreen.MaxMapHeight);
                }
                Rescale();
            }
        }

        public Map Destination
        {
            get { return m_MapView.Map; }
            set
            {
                // Rescales at once, so the new map immediately shows the source at the current
                // size.
                m_MapView.Map = value;
                Rescale();
            }
        }

        public uint DestinationWidth
        {
            // DecimalPlaces is left at 0, so the box holds whole numbers and the cast drops no
            // fraction.
            get { return (uint)m_numWidth.Value; }
            set { m_numWidth.Value = value; }
        }

        public uint DestinationHeight
        {
            get { return (uint)m_numHeight.Value; }
            set { m_numHeight.Value = value; }
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            Rescale();
        }

        private void Rescale()
        {
            // Nothing happens until both maps exist, so Source and Destination may be set in
            // either order. The view is reset after the destination map has been rewritten.
            if (m_Source != null && Destination != null)
            {
                MapScaler.Scale(m_Source, Destination, DestinationWidth, DestinationHeight);
                m_MapView.ResetView();
            }
        }
    }
}
