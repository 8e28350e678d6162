using System;
using System.Linq;

using Telterex.Framework;
using Telterex.Framework.FirePlace;
using Telterex.Nexus;
using Telterex.Nexus.Launcher;

namespace FireGraphics
{
    /// <summary>
    /// The open 3D Views. LaunchViewer shows an asset in the first open view, or opens a new one
    /// on the viewer and hands it the asset once the viewer has accepted it.
    /// </summary>
    class AssetViewerManager : IAssetViewerManager
    {
        public AssetViewerManager()
        {
            AssetViewers = new ListEvent<IAssetViewerProvider>();
        }

        public ListEvent<IAssetViewerProvider> AssetViewers { get; private set; }

        public void LaunchViewer(IFireAsset asset, IAssetProvider parent)
        {
            RenderView.RenderForm open = AssetViewers.OfType<RenderView.RenderForm>().FirstOrDefault();
            if (open != null)
            {
                open.SetAsset(asset, parent);
                open.ShowIt();
                return;
            }

            NexusFramework nexus = Context.Get<INexusLauncher>().GetCategory<FGXCategory>().NexusFramework;
            INexusClientHandle handle = nexus.AddClient(typeof(RenderView.RenderForm));
            handle.ModeCreated += (sender, e) =>
            {
                if (e.Success)
                {
                    ((RenderView.RenderForm)e.Client.Mode).SetAsset(asset, parent);
                }
            };
        }
    }
}
