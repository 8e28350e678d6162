using System.Drawing;
using System.Windows.Forms;

namespace WorldBuilder
{
    /// <summary>
    /// Shown while the game reports its rule tables, until the main menu replaces it.
    /// </summary>
    public class LoadingModInfoScreen : UserControl
    {
        public LoadingModInfoScreen()
        {
            Label label = new Label();
            label.Text = "Loading mod information...";
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.ForeColor = Color.White;
            BackColor = Color.Black;
            Controls.Add(label);
        }
    }
}
