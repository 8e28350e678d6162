/*
 * Gives a node a readable and writable track mask name.
 */
namespace Telterex.Framework.Granny
{
	public interface IGrannyNodeTrackMask
	{
		string TrackMaskName { get; set; }
	}
}
