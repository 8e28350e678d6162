/*
 * Holds an animation's trigger track: an integer ID and a list of sub-tracks, each with an ID and
 * a name, that can be searched by ID.
 */
using System.Collections.Generic;

namespace Telterex.Framework.Trigger
{
	/// <summary>The triggers of one animation (ID = its event code), split in named sub-tracks.</summary>
	public class TriggerTrack
	{
		public TriggerTrack()
		{
			SubTracks = new SubTrackCollection();
		}

		public TriggerTrack( int id ) : this()
		{
			ID = id;
		}

		public int ID { get; set; }
		public SubTrackCollection SubTracks { get; private set; }

		public class SubTrack
		{
			public SubTrack()
			{
				// The parameterless constructor leaves Name empty rather than null.
				Name = "";
			}

			public SubTrack( string name, int id )
			{
				Name = name;
				ID = id;
			}

			public int ID { get; set; }
			public string Name { get; set; }
		}

		public class SubTrackCollection : List<SubTrack>
		{
			public SubTrack Find( int id )
			{
				// Returns null when no sub-track has that ID; with duplicate IDs, the first in
				// list order wins.
				return Find( s => s.ID == id );
			}
		}
	}
}
