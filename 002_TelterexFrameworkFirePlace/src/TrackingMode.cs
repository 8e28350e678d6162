/*
 * Modes passed to SetTrackingMode on an asset directly or through IFireGraphics.
 */
namespace Telterex.Framework.FirePlace
{
	public enum TrackingMode
	{
		Forward,
		Animate,
		Action,
		TimeOnly
	}
}
