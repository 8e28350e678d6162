/*
 * Swatch buttons sit in an array indexed by the integer value of each EColorType, one 27-pixel row
 * per type. A picked colour is stored in its swatch's BackColor before the event is raised, so the
 * swatches stay the form's only record of colours. ColorOptions only writes into them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FireGraphics.RenderView
{
    /// <summary>
    /// The bone display colours of a 3D View, one swatch per EColorType. Clicking a swatch picks a
    /// new colour and raises ColorTypeChanged; ColorOptions shows the colours the view holds.
    /// Closing hides the form so the view can show it again.
    /// </summary>
    public class BoneDisplayOptionsForm : Form
    {
        public event ColorTypeChangedEventHandler ColorTypeChanged;

        /// <summary>
        /// Its length, COLORTYPE_COUNT, sets the number of rows and the form height.
        /// </summary>
        Button[] swatches = new Button[(int)EColorType.COLORTYPE_COUNT];

        public BoneDisplayOptionsForm()
        {
            Text = "Bone Display Options";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            // For example, three colour types give a height of 8 + 27 * 3 = 89.
            ClientSize = new Size(260, 8 + 27 * swatches.Length);
            for (int i = 0; i < swatches.Length; i++)
            {
                // A fresh copy per pass, so each click handler captures its own type, not the
                // shared loop variable.
                EColorType type = (EColorType)i;
                Controls.Add(new Label { Text = type.ToString().Substring("COLORTYPE_".Length), Bounds = new Rectangle(8, 11 + 27 * i, 170, 20) });
                swatches[i] = new Button { Bounds = new Rectangle(182, 8 + 27 * i, 70, 23), FlatStyle = FlatStyle.Flat };
                swatches[i].Click += (s, e) => Pick(type);
                Controls.Add(swatches[i]);
            }
        }

        public Color[] ColorOptions
        {
            set
            {
                // Stops at the shorter array; rows past the end of value keep their colour.
                for (int i = 0; i < swatches.Length && i < value.Length; i++)
                {
                    swatches[i].BackColor = value[i];
                }
            }
        }

        void Pick(EColorType type)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = swatches[(int)type].BackColor;
                // On Cancel the swatch is unchanged and no event is raised.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    swatches[(int)type].BackColor = dialog.Color;
                    if (ColorTypeChanged != null) ColorTypeChanged(this, new ColorTypeChangedEventArgs(type, dialog.Color));
                }
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Other close reasons are not cancelled, so the form really closes then.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
