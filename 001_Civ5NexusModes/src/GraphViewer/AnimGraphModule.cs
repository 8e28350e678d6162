/*
 * Registers the animation graph viewer as a launcher module whose constructor builds its button,
 * and each click opens a new AnimGraphForm.
 */
using System.Windows.Forms;

using Telterex.Framework;
using Telterex.Nexus.Launcher;

using Civ5NexusModes.Resources;
using System.ComponentModel;


namespace Civ5NexusModes.GraphViewer
{
    [DisplayName("Anim Graph"), ImageProvider(typeof(ResourceTag), "animgraph.png"), Description("View and modify Animation Graphs")]
    public class AnimGraphModule : INexusModule
    {
        public AnimGraphModule()
        {
            // GetType() passes the runtime type, which may be a subclass rather than
            // AnimGraphModule.
            Button = new ModuleButton(this, this.GetType());
        }

        public void OnClickedModule()
        {
            // A fresh form is created per click, and the module keeps no reference to it.
            AnimGraphForm form = new AnimGraphForm();
            form.ShowIt();
            return;
        }

        public ModuleButton Button { get; private set; }
        public INexusCategory Category { get; set; }
    }
}
