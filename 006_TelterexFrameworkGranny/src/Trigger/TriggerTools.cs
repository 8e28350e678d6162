
namespace Telterex.Framework.Granny.Trigger
{
	/// <summary>
	/// Levels to determine minimum tier thresholds.
	/// </summary>
	public enum TriggerTierLevel
	{
		Always = 0,
		/// <summary>
		/// Tier levels sit one above SoundTier: Small is 1 here but 0 in SoundTier.
		/// </summary>
		Small = 1,
		Medium = 2,
		Large = 3
	};

	/// <summary>
	/// SoundTier enumerations
	/// </summary>
	public enum SoundTier
	{
		None = -1,
		Small = 0,
		Medium = 1,
		Large = 2
	};

	/// <summary>
	/// State action codes
	/// </summary>
	public enum ActionCode
	{
		None = 0,
		/// <summary>
		/// Attack1 to Attack4 take implicit values 1 to 4, following None.
		/// </summary>
		Attack1,
		Attack2,
		Attack3,
		Attack4
	};
}
