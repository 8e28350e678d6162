using System.ComponentModel;
using Telterex.Framework;


namespace Telterex.Nexus.Launcher
{
    /// <summary>
    /// ScriptBrowserForm implements this by showing itself and reapplying its saved settings.
    /// </summary>
    public interface INexusModule
    {
        // -------------------------------------------------------------------------------
        // Called by the modules form when its flipped too
		void OnClickedModule();

        // -------------------------------------------------------------------------------
        // Required accessors

        ModuleButton Button { get; }

        /// <summary>
        /// ScriptBrowserForm only stores this value.
        /// </summary>
        INexusCategory Category { get; set; }

    }
}
