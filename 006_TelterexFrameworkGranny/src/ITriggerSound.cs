namespace Telterex.Framework.Granny
{
	/// <summary>A trigger that plays a sound script at a bone.</summary>
	public interface ITriggerSound : ITriggerBase
	{
	}
}
