using System.Drawing;

using Telterex.Framework;
using Telterex.Framework.Scrollables;
using Telterex.Framework.Trigger;

namespace Civ5NexusModes.AssetViewer
{
	/// <summary>A sub track of an event code's row; its keys are the triggers on that sub track.</summary>
	public class ScrollableItemTriggerTrack : ScrollableItemTree
	{
		/// <summary>A trigger as a key of the track, in the colour of its trigger type.</summary>
		public class TriggerKey : IKey
		{
			public TriggerKey( ScrollableItemTriggerTrack track, ITrigger trigger )
			{
				Track = track;
				Trigger = trigger;
			}

			public ScrollableItemTriggerTrack Track { get; private set; }
			public ITrigger Trigger { get; private set; }

			public float Time
			{
				get { return Trigger.Time; }
				set { Trigger.Time = value; }
			}

			public Color Color
			{
				get { return ReflectionHelper.GetColor( Trigger ); }
			}
		}

		public ScrollableItemTriggerTrack( Font font, TriggerTrack.SubTrack subTrack, ScrollableItemTriggerAnimation animation, ITriggerSystem triggers )
			: base( subTrack.Name, font )
		{
			ID = subTrack.ID;
			Animation = animation;

			foreach ( ITrigger trigger in triggers.Triggers )
			{
				ITriggerTrackInfo info = trigger as ITriggerTrackInfo;
				if ( info != null && info.TrackID == EventCode && info.SubTrackID == ID )
					AddKey( trigger );
			}
		}

		public int ID { get; private set; }
		public ScrollableItemTriggerAnimation Animation { get; private set; }

		public int EventCode
		{
			get { return Animation.EventCode; }
		}

		public IKey AddKey( ITrigger trigger )
		{
			TriggerKey key = new TriggerKey( this, trigger );
			Keys.Add( key );
			return key;
		}
	}
}
