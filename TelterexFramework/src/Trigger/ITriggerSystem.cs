/*
 * Gives access to a trigger system's triggers, tracks and trigger factory.
 */
namespace Telterex.Framework.Trigger
{
	public interface ITriggerSystem
	{
		TriggerCollection Triggers { get; }
		TriggerTrackCollection Tracks { get; }
		Factory<ITrigger> TriggerFactory { get; }
	}
}
