namespace Civ5NexusModes.Resources
{
    /// <summary>
    /// Marks the namespace of the embedded images that [ImageProvider] reads.
    /// </summary>
    class ResourceTag
    {
    }
}
