using System;

namespace Telterex.Nexus
{
    /// <summary>
    /// A script the launcher's Script Browser lists (by its DisplayName and Description); one that
    /// also implements INexusRunScript can be run. Each run creates and then disposes an instance.
    /// </summary>
    public interface INexusScript : IDisposable
    {
    }
}
