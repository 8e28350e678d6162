namespace Telterex.Framework
{
	/// <summary>An object carrying user data.</summary>
	public interface ITagProvider
	{
		object Tag { get; set; }
	}
}
