/*
 * Exposes a read-only track mask name for types that supply one.
 */
namespace Telterex.Framework.Granny
{
	public interface IGrannyTrackMaskProvider
	{
		string TrackMaskName { get; }
	}
}
