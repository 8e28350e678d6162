/*
 * The launcher's contract: closing, settings and idle events to subscribe to, observable lists of
 * categories and modules, a per-module settings registry key, the main form, a wait begin/end
 * pair, and category lookup by type.
 */
using System;
using System.Windows.Forms;
using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
    // ---------------------------------------------------------------------------
    // INexus
    // ---------------------------------------------------------------------------
    public interface INexusLauncher
    {
        event FormClosingEventHandler NexusLauncherClosing;
        event FormClosedEventHandler NexusLauncherClosed;
        event EventHandler NexusSaveSettings;
        event EventHandler NexusLoadSettings;
        event EventHandler IdleProcess;

        ListEvent<INexusCategory> Categories { get; }
        ListEvent<INexusModule> Modules { get; }

        /// <summary>
        /// ScriptBrowserForm passes the form itself as the module and uses the returned key to load
        /// and save its settings.
        /// </summary>
        string GetModuleSettingsRegkey(Object module);
        System.Windows.Forms.Form MainForm { get; }

        void BeginWait();
        void EndWait();

        T GetCategory<T>() where T : class, INexusCategory;
    }
}
