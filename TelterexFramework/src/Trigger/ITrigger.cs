namespace Telterex.Framework.Trigger
{
	/// <summary>An event at a time of an animation, lasting Duration.</summary>
	public interface ITrigger : IUniqueID
	{
		float Time { get; set; }
		float Duration { get; set; }
	}
}
