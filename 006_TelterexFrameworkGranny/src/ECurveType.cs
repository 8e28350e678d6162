/*
 * Names the kinds of animation curve: position, orientation, scale-shear, or other.
 */
namespace Telterex.Framework.Granny
{
	public enum ECurveType
	{
		Position,
		Orientation,
		ScaleShear,
		Other
	};
}
