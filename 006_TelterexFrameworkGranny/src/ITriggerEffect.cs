namespace Telterex.Framework.Granny
{
	/// <summary>A trigger that starts an effect at a bone.</summary>
	public interface ITriggerEffect : ITriggerBase
	{
	}
}
