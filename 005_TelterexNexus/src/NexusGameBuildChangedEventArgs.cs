/*
 * Event data for NexusFramework.GameBuildChanged, carrying the new GameBuild value (an executable
 * path or a Url) and the framework that raised the event.
 */
using System;

namespace Telterex.Nexus
{
    public class NexusGameBuildChangedEventArgs : EventArgs
    {
        public NexusGameBuildChangedEventArgs(string sGameBuild, NexusFramework framework)
        {
            Framework = framework;
            GameBuild = sGameBuild;
        }

        public string GameBuild
        {
            get;
            private set;
        }

        public NexusFramework Framework
        {
            get;
            private set;
        }
    }
}
