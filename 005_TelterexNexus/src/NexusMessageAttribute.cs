/*
 * Marks methods with an optional message name; the parameterless constructor leaves MessageName
 * null.
 */
using System;

namespace Telterex.Nexus
{
    [AttributeUsage(AttributeTargets.Method)]
    public class NexusMessageAttribute : Attribute
    {
        public NexusMessageAttribute()
        {
        }

        public NexusMessageAttribute(string messageName)
        {
            MessageName = messageName;
        }

        public string MessageName
        {
            get;
            private set;
        }
    }
}
