namespace Telterex.Framework.Granny
{
	/// <summary>Position (3), orientation quaternion (4) and 3x3 scale/shear (9, row by row); Flags says which are set.</summary>
	public interface IGrannyTransform
	{
		ETransformFlags Flags { get; }
		float[] Position { get; }
		float[] Orientation { get; }
		float[] ScaleShear { get; }
	}
}
