/*
 * The graphics service the rest of the program works through. It loads assets, exposes shader
 * package definitions and a way to request shader state, and plays and stops sounds from script
 * strings. It controls playback of a given asset and lists the available alpha and Z modes.
 * Attach, detach and shader-definition events, along with the Initalized and
 * ShaderDefinitionsLoaded flags, tell callers when these parts can be used.
 */
using System;
using System.Collections.Generic;

namespace Telterex.Framework.FirePlace
{
	public interface IFireGraphics
    {
		event EventHandler GraphicsAttached;
		event EventHandler GraphicsDetached;
		event System.EventHandler ShadersDefinitionsAttached;

		bool Initalized { get; }
        bool ShaderDefinitionsLoaded { get; }
        IFireAsset LoadAsset( string file );
        /// <summary>
        /// ShaderDefinitionsLoaded and ShadersDefinitionsAttached let callers tell when
        /// ShaderDefinitions is ready to read.
        /// </summary>
        void RequestShaderState();

		void PlayScriptSound( string script );
		void Play2DSound( string script );
		void Play3DSound( string script );
		void StopTrackedSound( string script );
        void StopAllSounds();

		/// <summary>
		/// These per-asset calls mirror IFireAssetPlayback one for one, with the asset passed in
		/// explicitly.
		/// </summary>
		void SetAssetLocalClock( IFireAsset asset, float time );

		void SetActionValue( IFireAsset asset, int actionValue );

		void SetPlaybackEventCode( IFireAsset asset, int eventCode );

		void SetPlaybackTrackMask( IFireAsset asset, string szTrackMask );

		void SetPlaybackAnimationGraph( IFireAsset asset, string szAssetName );

		void SetTrackingMode( IFireAsset asset, TrackingMode mode );

		void ResetPlayback( IFireAsset asset );
		
		List<FSLShaderPackage> ShaderDefinitions { get; }
        /// <summary>
        /// Alpha and Z modes each come as an ordered list of names, a name-to-int dictionary and
        /// the current mode as an int.
        /// </summary>
        List<string> AlphaModes { get; }
        Dictionary<string, int> AlphaModesDict { get; }
        int CurrentAlphaMode { get; }
        List<string> ZModes { get; }
        Dictionary<string, int> ZModesDict { get; }
        int CurrentZMode { get; }
    }
}
