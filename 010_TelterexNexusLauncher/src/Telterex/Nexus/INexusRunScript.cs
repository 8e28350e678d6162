/*
 * Contract for scripts that the Script Browser can run directly.
 */
using System.Windows.Forms;
using Telterex.Framework;


namespace Telterex.Nexus
{
    public interface INexusRunScript
    {
        void RunScript();
    }
}
