/*
 * User control that shows one part of an IGrannyTransform at a time in numeric boxes. Setting
 * Value hides the menu entries for parts that the transform's Flags mark as absent. The click
 * handler copies the chosen part into the boxes: three components for position and for each
 * scale-shear row, four for orientation.
 */
using System;
using System.Windows.Forms;

namespace Telterex.Framework.Granny
{
    public partial class GrannyTransformEditor : UserControl
    {
        /// <summary>
        /// Transform being shown; replaced wholesale by the Value setter.
        /// </summary>
        private IGrannyTransform m_kTransform;

        public GrannyTransformEditor()
        {
            InitializeComponent();
        }

        #region Value

        public IGrannyTransform Value
        {
            get { return m_kTransform; }
            set
            {
                m_kTransform = value;

                // Each part is shown only when its flag bit is set; the three scale-shear rows
                // share the GrannyHasScaleShear bit.
                bool HasPosition = (m_kTransform.Flags & ETransformFlags.GrannyHasPosition) != 0;
                bool HasOrientation = (m_kTransform.Flags & ETransformFlags.GrannyHasOrientation) != 0;
                bool HasScaleShear = (m_kTransform.Flags & ETransformFlags.GrannyHasScaleShear) != 0;

                Position.Visibility = HasPosition ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Hidden;
                Orientation.Visibility = HasOrientation ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Hidden;

                ScaleShearR0.Visibility = ScaleShearR1.Visibility =
                    ScaleShearR2.Visibility = HasScaleShear ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Hidden;
            }
        }

        #endregion

        private void TransformSelection_Click(object sender, EventArgs e)
        {
            Telerik.WinControls.UI.RadMenuItem item = sender as Telerik.WinControls.UI.RadMenuItem;

            // Hidden by default and turned back on only for orientation, the only part with a
            // fourth component.
            Component3.Visible = false;

            if (item == Position)
            {
                // NumericUpDown.Value is decimal and must lie within the box's Minimum and
                // Maximum, or the assignment throws.
                Component0.Value = Convert.ToDecimal(Value.Position[0]);
                Component1.Value = Convert.ToDecimal(Value.Position[1]);
                Component2.Value = Convert.ToDecimal(Value.Position[2]);
            }
            else if (item == Orientation)
            {
                Component3.Visible = true;

                Component0.Value = Convert.ToDecimal(Value.Orientation[0]);
                Component1.Value = Convert.ToDecimal(Value.Orientation[1]);
                Component2.Value = Convert.ToDecimal(Value.Orientation[2]);
                Component3.Value = Convert.ToDecimal(Value.Orientation[3]);
            }
            else if (item == ScaleShearR0)
            {
                // ScaleShear is read as nine values, three per row: row 1 uses indexes 0 to 2, row
                // 2 uses 3 to 5 and row 3 uses 6 to 8.
                Component0.Value = Convert.ToDecimal(Value.ScaleShear[0]);
                Component1.Value = Convert.ToDecimal(Value.ScaleShear[1]);
                Component2.Value = Convert.ToDecimal(Value.ScaleShear[2]);
            }
            else if (item == ScaleShearR1)
            {
                Component0.Value = Convert.ToDecimal(Value.ScaleShear[3]);
                Component1.Value = Convert.ToDecimal(Value.ScaleShear[4]);
                Component2.Value = Convert.ToDecimal(Value.ScaleShear[5]);
            }
            else if (item == ScaleShearR2)
            {
                Component0.Value = Convert.ToDecimal(Value.ScaleShear[6]);
                Component1.Value = Convert.ToDecimal(Value.ScaleShear[7]);
                Component2.Value = Convert.ToDecimal(Value.ScaleShear[8]);
            }
        }
    }
}
