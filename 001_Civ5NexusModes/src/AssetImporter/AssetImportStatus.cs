namespace Civ5NexusModes.AssetImporter
{
    /// <summary>
    /// The import status an AssetImport record carries.
    /// </summary>
    public enum AssetImportStatus
    {
    }
}
