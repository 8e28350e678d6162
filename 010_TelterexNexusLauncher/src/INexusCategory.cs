using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
    /// <summary>
    /// A group of modules attached to the launcher. Its ModuleFactory supplies the modules, and
    /// OnNexusAttach and OnNexusDetach mark when it is added and removed.
    /// </summary>
    public interface INexusCategory
    {
        // -----------------------------------------------------------------------------
        // Called by the Nexus when the category is added
        void OnNexusAttach(NexusContextEventArgs e);

        // -----------------------------------------------------------------------------
        // Called by the Nexus when the category is removed
        void OnNexusDetach();

        // -----------------------------------------------------------------------------
        // Functions
        ModuleFactory ModuleFactory { get; }
    }
}
