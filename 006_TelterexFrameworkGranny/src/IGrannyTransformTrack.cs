/*
 * Exposes a track's position, orientation and scale-shear curves plus its integer flags.
 */
namespace Telterex.Framework.Granny
{
	public interface IGrannyTransformTrack
	{
		IGrannyCurve PositionCurve { get; }
		IGrannyCurve OrientationCurve { get; }
		IGrannyCurve ScaleShearCurve { get; }

		int Flags { get; }
	}
}
