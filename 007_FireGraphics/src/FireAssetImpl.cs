using System;

using Telterex.Framework.FirePlace;

namespace FireGraphics
{
    /// <summary>
    /// An asset loaded in the viewer, known there by ID. Status follows the viewer's LoadedAsset
    /// reply; the playback calls go to the viewer through the graphics service; Dispose tells the
    /// owner to drop it.
    /// </summary>
    class FireAssetImpl : IFireAsset, IFireAssetPlayback
    {
        IFireGraphics graphics;
        AssetStatus status = AssetStatus.Pending;

        public FireAssetImpl(IFireGraphics graphics)
        {
            this.graphics = graphics;
        }

        public event EventHandler StatusChanged;
        public event EventHandler AssetDisposed;

        public int ID { get; set; }
        public string Name { get; set; }

        public AssetStatus Status
        {
            get { return status; }
            set
            {
                status = value;
                if (StatusChanged != null) StatusChanged(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            if (AssetDisposed != null) AssetDisposed(this, EventArgs.Empty);
            Status = AssetStatus.Disposed;
        }

        public void SetLocalClock(float time) { graphics.SetAssetLocalClock(this, time); }
        public void SetActionValue(int actionValue) { graphics.SetActionValue(this, actionValue); }
        public void SetPlaybackEventCode(int eventCode) { graphics.SetPlaybackEventCode(this, eventCode); }
        public void SetPlaybackTrackMask(string szTrackMask) { graphics.SetPlaybackTrackMask(this, szTrackMask); }
        public void SetPlaybackAnimationGraph(string szAssetName) { graphics.SetPlaybackAnimationGraph(this, szAssetName); }
        public void SetTrackingMode(TrackingMode mode) { graphics.SetTrackingMode(this, mode); }
        public void ResetPlayback() { graphics.ResetPlayback(this); }
    }
}
