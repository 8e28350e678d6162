/*
 * Declares an empty class ResourceTag that has no members.
 */
namespace Telterex.Nexus.Launcher.Resources
{
    class ResourceTag
    {
    }
}
