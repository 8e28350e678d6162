/*
 * A launcher module whose button asks the category's Nexus framework to reset the game. The button
 * is enabled only while that framework reports a connected game.
 */
using System;
using System.ComponentModel;

using Telterex.Framework;
using Telterex.Nexus;
using Telterex.Nexus.Launcher;

namespace FireGraphics
{
    /// <summary>
    /// Restarts the viewer of its category. The button is enabled while the viewer is connected.
    /// </summary>
    [DisplayName("Restart Viewer")]
    [Description("Restarts the viewer")]
    [ImageProvider(typeof(Resources.ResourceTag), "viewer.png")]
    public class RestartViewer : INexusModule
    {
        INexusCategory category;

        public RestartViewer()
        {
            Button = new ModuleButton(this, GetType());
            // Starts disabled until a category supplies the connection state.
            Button.Enabled = false;
        }

        public ModuleButton Button { get; private set; }

        /// <summary>
        /// Category must be set before OnClickedModule runs. Both the setter and OnClickedModule
        /// cast it to INexusFrameworkProvider.
        /// </summary>
        public INexusCategory Category
        {
            get { return category; }
            set
            {
                category = value;
                NexusFramework nexus = ((INexusFrameworkProvider)category).NexusFramework;
                // Connection established enables the button. Lost connection, a crash or a
                // shutdown disables it.
                nexus.ConnectionEstablished += (s, e) => Button.Enabled = true;
                nexus.ConnectionLost += (s, e) => Button.Enabled = false;
                nexus.GameCrashed += (s, e) => Button.Enabled = false;
                nexus.GameShutdown += (s, e) => Button.Enabled = false;
                // The current state is read after subscribing, so a game already connected before
                // the category was set still enables the button.
                Button.Enabled = nexus.GameConnected;
            }
        }

        public void OnClickedModule()
        {
            ((INexusFrameworkProvider)category).NexusFramework.ResetGame();
        }
    }
}
