namespace Telterex.Framework.Trigger
{
	/// <summary>Acts on triggers as playback reaches them.</summary>
	public interface ITriggerHandler
	{
		void ActivateTrigger( ITrigger trigger );
	}
}
