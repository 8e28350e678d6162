/*
 * Adds the state graph editor to the launcher as a module. The constructor builds its button from
 * the module and its runtime type, and each click builds and shows a new StateGraphForm, so no
 * editor window is reused.
 */
using System.ComponentModel;

using Telterex.Framework;
using Telterex.Nexus.Launcher;

using Civ5NexusModes.Resources;

namespace Civ5NexusModes.GraphViewer
{
    [DisplayName("State Graph"), ImageProvider(typeof(ResourceTag), "stategraph.png"), Description("View and modify State Machines")]
    public class StateGraphModule : INexusModule
    {
        public StateGraphModule()
        {
            Button = new ModuleButton(this, this.GetType());
        }

        /// <summary>Each click opens a new editor, as the Anim Graph button does.</summary>
        public void OnClickedModule()
        {
            StateGraphForm form = new StateGraphForm();
            form.ShowIt();
        }

        public ModuleButton Button { get; private set; }
        public INexusCategory Category { get; set; }
    }
}
