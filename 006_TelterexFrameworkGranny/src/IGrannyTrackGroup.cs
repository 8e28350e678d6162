/*
 * Describes a named track group that holds its list of transform tracks.
 */
using System.Collections.Generic;


namespace Telterex.Framework.Granny
{
	public interface IGrannyTrackGroup
	{
		string Name { get; }
		List<IGrannyTransformTrack> TransformTracks { get; }
	}
}
