namespace Telterex.Framework.Granny
{
	/// <summary>An animation curve of a transform track.</summary>
	public interface IGrannyCurve
	{
	}
}
