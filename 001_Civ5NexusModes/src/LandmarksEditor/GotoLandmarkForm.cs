/*
 * A fixed-size dialog with one number box. Its OK and Cancel buttons are the form's accept and
 * cancel buttons, and they set its DialogResult. The caller reads Index after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Civ5NexusModes.LandmarksEditor
{
    /// <summary>
    /// Asks for the number of a landmark entry (0 is the first entry of the file).
    /// </summary>
    public class GotoLandmarkForm : Form
    {
        private NumericUpDown number = new NumericUpDown();

        public GotoLandmarkForm()
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(140, 10), Size = new Size(60, 23) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(205, 10), Size = new Size(60, 23) };
            number.Location = new Point(10, 11);
            number.Size = new Size(120, 20);
            // Minimum keeps the control's default of 0. The maximum is raised from the default 100
            // to int.MaxValue so the cast in Index cannot overflow.
            number.Maximum = int.MaxValue;
            Controls.AddRange(new Control[] { number, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(275, 44);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            Text = "Goto Landmark";
        }

        public int Index
        {
            // The value is not checked against the number of entries here, so callers receive
            // anything from 0 to int.MaxValue.
            get { return (int)number.Value; }
        }
    }
}
