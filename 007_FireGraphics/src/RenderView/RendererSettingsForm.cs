/*
 * Builds its layout in code with fixed bounds. Both combo boxes send SelectedIndexChanged through
 * Changed, which hands the chosen entry's text to AlphaModeChanged or ZModeChanged. The button
 * opens a colour dialog instead. Fill sets the filling flag around its clear-and-reselect steps.
 * Changed checks that flag, and this is what keeps SetAlphaModes and SetZModes from raising
 * events.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FireGraphics.RenderView
{
    /// <summary>
    /// The renderer settings of a 3D View: alpha mode, Z mode and background colour. A choice
    /// raises its event at once; lists filled by SetAlphaModes/SetZModes raise nothing. Closing
    /// hides the form so the view can show it again.
    /// </summary>
    public class RendererSettingsForm : Form
    {
        /// <summary>
        /// Setting events carry the chosen entry's text, not its index.
        /// </summary>
        public delegate void SettingChangedEventHandler(object sender, string szValue);
        public delegate void BGColorChangedEventHandler(object sender, Color kColor);

        public event SettingChangedEventHandler AlphaModeChanged;
        public event SettingChangedEventHandler ZModeChanged;
        public event BGColorChangedEventHandler BackgroundColorChanged;

        ComboBox cmbAlphaMode = new ComboBox();
        ComboBox cmbZMode = new ComboBox();
        Button btnBackground = new Button();
        /// <summary>
        /// True only while Fill runs.
        /// </summary>
        bool filling;

        public RendererSettingsForm()
        {
            Text = "Renderer Settings";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(260, 100);
            Controls.Add(new Label { Text = "Alpha mode", Bounds = new Rectangle(8, 11, 80, 20) });
            Controls.Add(new Label { Text = "Z mode", Bounds = new Rectangle(8, 40, 80, 20) });
            cmbAlphaMode.Bounds = new Rectangle(92, 8, 160, 21);
            cmbZMode.Bounds = new Rectangle(92, 37, 160, 21);
            // DropDownList blocks free text, so SelectedItem can only be one of the filled strings
            // or null.
            cmbAlphaMode.DropDownStyle = cmbZMode.DropDownStyle = ComboBoxStyle.DropDownList;
            btnBackground.Bounds = new Rectangle(92, 66, 160, 25);
            btnBackground.Text = "Background colour...";
            Controls.AddRange(new Control[] { cmbAlphaMode, cmbZMode, btnBackground });

            cmbAlphaMode.SelectedIndexChanged += (s, e) => Changed(cmbAlphaMode, AlphaModeChanged);
            cmbZMode.SelectedIndexChanged += (s, e) => Changed(cmbZMode, ZModeChanged);
            btnBackground.Click += btnBackground_Click;
        }

        public void SetAlphaModes(List<string> modes, int current)
        {
            Fill(cmbAlphaMode, modes, current);
        }

        public void SetZModes(List<string> modes, int current)
        {
            Fill(cmbZMode, modes, current);
        }

        void Fill(ComboBox combo, List<string> modes, int current)
        {
            filling = true;
            combo.Items.Clear();
            if (modes != null)
            {
                combo.Items.AddRange(modes.ToArray());
            }
            // Setting SelectedIndex out of range would throw. An out-of-range current, such as 5
            // with three modes or -1, therefore leaves nothing selected.
            combo.SelectedIndex = current >= 0 && current < combo.Items.Count ? current : -1;
            // Cleared only after the selection is set, because setting SelectedIndex raises
            // SelectedIndexChanged at once, while the flag still holds.
            filling = false;
        }

        void Changed(ComboBox combo, SettingChangedEventHandler handler)
        {
            // A null SelectedItem, as after Clear or with no selection, raises nothing.
            if (!filling && combo.SelectedItem != null && handler != null)
            {
                handler(this, (string)combo.SelectedItem);
            }
        }

        void btnBackground_Click(object sender, System.EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                // Only OK in the dialog reports a colour. Cancelling leaves the owner's background
                // untouched.
                if (dialog.ShowDialog(this) == DialogResult.OK && BackgroundColorChanged != null)
                {
                    BackgroundColorChanged(this, dialog.Color);
                }
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user is turned into Hide. Other close reasons, such as
            // application exit, still close the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
