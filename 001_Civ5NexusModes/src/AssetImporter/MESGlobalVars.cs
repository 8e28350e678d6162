namespace Civ5NexusModes.AssetImporter
{
    /// <summary>
    /// Model export settings, by name; the first is what every new model group gets.
    /// </summary>
    class MESGlobalVars
    {
        internal static string[] ModelExportSettings = { "Default" };
    }
}
