namespace Telterex.Framework.Granny
{
	/// <summary>
	/// These are bit values, so they combine; 0x3 means position plus orientation.
	/// </summary>
	public enum ETransformFlags
	{
		GrannyHasPosition = 0x00000001,		//Transform has Position
		GrannyHasOrientation = 0x00000002,	//Transform has Orientation
		GrannyHasScaleShear = 0x00000004	//Transform has Scale or Shear
	};
}
