using System;
using System.Drawing;

using Telterex.Framework.Scrollables;
using Telterex.Framework.Trigger;

using Granny = Telterex.Framework.Granny;

namespace Civ5NexusModes.AssetViewer
{
	/// <summary>
	/// The timeline row of one event code, named by the linked asset; its children are the sub
	/// tracks of the code's trigger track.
	/// </summary>
	public class ScrollableItemTriggerAnimation : ScrollableItemTree
	{
		readonly TriggerViewForm form;

		public ScrollableItemTriggerAnimation( TriggerViewForm form, Font font, int eventCode )
			: base( form.GetEventCodeName( eventCode ), font )
		{
			this.form = form;
			EventCode = eventCode;
		}

		public int EventCode { get; private set; }

		/// <summary>The linked asset's animation of this event code; null when unlinked or it has none.</summary>
		public Granny.IGrannyAnimation Animation
		{
			get
			{
				AssetDocument asset = form.ParentAsset != null ? form.ParentAsset.AssetContents as AssetDocument : null;
				return asset != null ? asset.Find( EventCode ) : null;
			}
		}

		/// <summary>The animation's length; without an animation, the end of the last trigger of this event code.</summary>
		public float Duration
		{
			get
			{
				Granny.IGrannyAnimation animation = Animation;
				if ( animation != null )
					return animation.Duration;
				float end = 0;
				foreach ( ITrigger trigger in ( (ITriggerSystem)form.AssetContents ).Triggers )
					if ( trigger is ITriggerTrackInfo && ( (ITriggerTrackInfo)trigger ).TrackID == EventCode )
						end = Math.Max( end, trigger.Time + trigger.Duration );
				return end;
			}
		}
	}
}
