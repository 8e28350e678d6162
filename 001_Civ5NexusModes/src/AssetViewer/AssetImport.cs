/*
 * An immutable record that pairs an asset file name with its import status and resource type, all
 * fixed when it is constructed, since the setters are private.
 */
using System;
using Telterex.Framework.Granny;
using Civ5NexusModes.AssetImporter;

namespace Civ5NexusModes.AssetViewer
{
    public class AssetImport
    {
        public AssetImport(string asset, AssetImportStatus status, AssetResourceType type)
        {
            Asset = asset;
            Status = status;
            Type = type;
        }
        public AssetResourceType Type { get; private set; }
        public AssetImportStatus Status { get; private set; }
        public string Asset { get; private set; }
    }
}
