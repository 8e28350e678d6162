namespace Civ5NexusModes.AssetImporter
{
    /// <summary>
    /// Animation export settings, by name; the first is the default that the exporter is given.
    /// </summary>
    class AESGlobalVars
    {
        internal static string[] AnimExportSettings = { "Default" };
    }
}
