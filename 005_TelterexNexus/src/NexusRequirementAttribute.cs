/*
 * Declares how a mode class may be launched; with no argument the value is Multiple, while Unique
 * and GameExclusive are the values that CanAddClient restricts.
 */
using System;

namespace Telterex.Nexus
{
    [AttributeUsage(AttributeTargets.Class)]
    public class NexusRequirementAttribute : Attribute
    {
        public NexusRequirementAttribute()
            : this(NexusLaunch.Multiple)
        {
        }

        public NexusRequirementAttribute(NexusLaunch launch)
        {
            Launch = launch;
        }

        public NexusLaunch Launch
        {
            get;
            private set;
        }
    }
}
