/*
 * Playback controls applied to one asset; IFireGraphics offers the same calls, taking the target
 * asset as the first argument.
 */
namespace Telterex.Framework.FirePlace
{
	public interface IFireAssetPlayback
	{
		void SetLocalClock( float time );

		void SetActionValue( int actionValue );

		void SetPlaybackEventCode( int eventCode );

		void SetPlaybackTrackMask( string szTrackMask );

		void SetPlaybackAnimationGraph( string szAssetName );

		void SetTrackingMode( TrackingMode mode );

		void ResetPlayback();
	}
}
