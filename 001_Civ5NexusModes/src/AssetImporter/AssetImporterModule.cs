using System.ComponentModel;
using Telterex.Framework;
using Telterex.Nexus.Launcher;
using Civ5NexusModes.Resources;

namespace Civ5NexusModes.AssetImporter
{
    /// <summary>
    /// The Assets tab's button that opens a new importer window: FBX scene in, model files,
    /// per-animation files and asset descriptions out.
    /// </summary>
    [DisplayName("Asset Importer"), ImageProvider(typeof(ResourceTag), "assetimporter.png"), Description("Import an FBX scene as models, animations and asset files")]
    public class AssetImporterModule : INexusModule
    {
        public AssetImporterModule()
        {
            Button = new ModuleButton(this, GetType());
        }

        public void OnClickedModule()
        {
            new AssetImporterForm().Show();
        }

        public ModuleButton Button { get; private set; }
        public INexusCategory Category { get; set; }
    }
}
