using System.ComponentModel;
using Telterex.Framework;
using Telterex.Nexus.Launcher;

namespace Civ5NexusModes
{
    /// <summary>
    /// Opens the settings of its category in the launcher's settings form, as the tab's
    /// "Settings..." menu does.
    /// </summary>
    [DisplayName("Options")]
    [Description("Game build and other settings")]
    public class Civ5Options : INexusModule
    {
        public Civ5Options()
        {
            Button = new ModuleButton(this, GetType());
        }

        public ModuleButton Button { get; private set; }
        public INexusCategory Category { get; set; }

        public void OnClickedModule()
        {
            // The settings form registers itself in Context when it is created.
            NexusSettingsForm form = Context.Get<NexusSettingsForm>() ?? new NexusSettingsForm();
            form.SelectedObject(Category);
        }
    }
}
