using System.Collections.Generic;

namespace Telterex.Framework.Trigger
{
	public class TriggerTrackCollection : List<TriggerTrack>
	{
		/// <summary>The track with that ID (event code), or null.</summary>
		public TriggerTrack Find( int id )
		{
			return Find( t => t.ID == id );
		}
	}
}
