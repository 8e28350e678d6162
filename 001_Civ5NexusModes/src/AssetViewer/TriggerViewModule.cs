/*
 * Puts a Trigger View button on the launcher; each click opens a new TriggerViewForm, and the
 * attributes give the button its name, image and description.
 */
using System.ComponentModel;

using Telterex.Framework;
using Telterex.Nexus.Launcher;

using Civ5NexusModes.Resources;

namespace Civ5NexusModes.AssetViewer
{
    [DisplayName("Trigger View"), ImageProvider(typeof(ResourceTag), "res_trigger.png"), Description("View and modify animation triggers")]
    public class TriggerViewModule : INexusModule
    {
        public TriggerViewModule()
        {
            Button = new ModuleButton(this, this.GetType());
        }

        public void OnClickedModule()
        {
            // Each click opens its own editor window.
            TriggerViewForm form = new TriggerViewForm();
            form.ShowIt();
        }

        public ModuleButton Button { get; private set; }
        public INexusCategory Category { get; set; }
    }
}
