/*
 * A launcher module that restarts the game through its category's Nexus framework, and keeps its
 * button enabled only while that framework reports a connected game.
 */
using System.ComponentModel;
using Telterex.Nexus;
using Telterex.Nexus.Launcher;

namespace Civ5NexusModes
{
    /// <summary>
    /// Restarts the game of its category. The button is enabled while the game is connected.
    /// </summary>
    [DisplayName("Restart Game")]
    [Description("Restarts the game")]
    public class Civ5RestartGame : INexusModule
    {
        INexusCategory category;

        public Civ5RestartGame()
        {
            Button = new ModuleButton(this, GetType());
            Button.Enabled = false;
        }

        public ModuleButton Button { get; private set; }

        public INexusCategory Category
        {
            get { return category; }
            set
            {
                category = value;
                // The category must also implement INexusFrameworkProvider, or this cast fails.
                // Connecting enables the button, and a lost connection, a crash or a shutdown
                // disables it.
                NexusFramework nexus = ((INexusFrameworkProvider)category).NexusFramework;
                nexus.ConnectionEstablished += (s, e) => Button.Enabled = true;
                nexus.ConnectionLost += (s, e) => Button.Enabled = false;
                nexus.GameCrashed += (s, e) => Button.Enabled = false;
                nexus.GameShutdown += (s, e) => Button.Enabled = false;
                // The current state is read here, so a game that connected before the category was
                // set still enables the button.
                Button.Enabled = nexus.GameConnected;
            }
        }

        public void OnClickedModule()
        {
            ((INexusFrameworkProvider)category).NexusFramework.ResetGame();
        }
    }
}
