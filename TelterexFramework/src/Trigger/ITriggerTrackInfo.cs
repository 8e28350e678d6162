namespace Telterex.Framework.Trigger
{
	/// <summary>The track (an animation's event code) and sub-track a trigger lies on.</summary>
	public interface ITriggerTrackInfo
	{
		int TrackID { get; set; }
		int SubTrackID { get; set; }
	}
}
