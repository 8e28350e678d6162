using Telterex.Nexus.Launcher;

namespace FireGraphics.RenderView
{
    /// <summary>
    /// The "3D View" button: opens a RenderForm as a mode on the viewer.
    /// </summary>
    public class RenderFormModule : NexusModeModule
    {
        public RenderFormModule()
            : base(typeof(RenderForm))
        {
        }
    }
}
