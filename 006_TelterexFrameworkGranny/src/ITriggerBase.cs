namespace Telterex.Framework.Granny
{
	/// <summary>
	/// Provides trigger interpreting classes with key information regarding execution.
	/// </summary>
	public interface ITriggerBase
	{
		/// <summary>
		/// Both members are read-only strings, so interpreters cannot change them through this
		/// interface.
		/// </summary>
		string Event { get; }
		string Bone { get; }
	}
}
