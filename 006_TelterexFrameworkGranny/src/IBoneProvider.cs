namespace Telterex.Framework.Granny
{
	/// <summary>
	/// Arbitrary nodes derive from this interface if they provide fixup data
	/// based on hierarchy position.
	/// </summary>
	public interface IBoneProvider
	{
		/// <summary>
		/// Name of the bone whose hierarchy position supplies the fixup data.
		/// </summary>
		string Bone { get; set; }
	}
}
