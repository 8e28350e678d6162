namespace Telterex.Framework.Granny
{
	/// <summary>
	/// Provides information to the trigger editor for the proper display of trigger action codes.
	/// </summary>
	public interface ITriggerAction
	{
		/// <summary>
		/// Exposed as a raw integer rather than as an ActionCode value.
		/// </summary>
		int ActionCodeValue { get; }
	}
}
