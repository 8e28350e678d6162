namespace Telterex.Framework
{
	/// <summary>
	/// The service that turns XML into objects. The launcher registers it in Context; no code
	/// reads it yet, so it has no members.
	/// </summary>
	public class XmlObjectCreator
	{
	}
}
