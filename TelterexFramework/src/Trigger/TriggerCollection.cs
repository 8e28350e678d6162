namespace Telterex.Framework.Trigger
{
	public class TriggerCollection : ListEvent<ITrigger>
	{
		/// <summary>The trigger with that ID, or null.</summary>
		public ITrigger Find( int id )
		{
			return Find( t => t.ID == id );
		}
	}
}
