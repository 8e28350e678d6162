using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Civ5NexusModes
{
    /// <summary>
    /// The game category's settings, shown in its settings grid and kept in the registry under
    /// Properties.Resources.SettingsRegistryPath.
    /// </summary>
    public class Civ5Settings
    {
        private class GameBuildEditor : FileNameEditor
        {
            override protected void InitializeDialog(OpenFileDialog openFileDialog)
            {
                openFileDialog.Title = "Civ 5 Game Build";
                openFileDialog.Filter = "Executable (*.exe)|*.exe|All Files (*.*)|*.*";
            }
        }

        [Category("Game")]
        [Editor(typeof(GameBuildEditor), typeof(UITypeEditor))]
        [Description("Game executable that Nexus starts and links to")]
        [DisplayName("GameBuild")]
        public string GameBuild { get; set; }
    }
}
