namespace Telterex.Framework
{
	/// <summary>An object with an ID unique within its ListEventID.</summary>
	public interface IUniqueID
	{
		int ID { get; set; }
	}
}
