/*
 * Describes an update step: its name, its pages, whether it needs elevation or is due, and the
 * action that performs it.
 */
using System.Collections.Generic;

namespace Telterex.ModBuddy
{
    public interface IUpdateWizardTask
    {
        List<IUpdateWizardPage> Pages
        {
            get;
        }

        string Name
        {
            get;
        }

        bool NeedsElevatedPrivileges
        {
            get;
        }

        bool ShouldExecute
        {
            get;
        }

        bool ExecuteTask();
    }
}
