namespace Telterex.Framework.Trigger
{
	/// <summary>Triggers by ID: Add gives a trigger without an ID, or with one in use, a new one.</summary>
	public class TriggerCollection : ListEventID<ITrigger>
	{
	}
}
