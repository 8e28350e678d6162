namespace Telterex.Framework
{
	/// <summary>
	/// How an error reported to ErrorHandling is presented. Info, Silent and HandleInternally are
	/// only logged; the others are logged and shown to the user.
	/// </summary>
	public enum ErrorLevel
	{
		Silent,
		HandleInternally,
		Info,
		Message,
		Normal,
		Warning,
		RECOVERABLE,
		Moderate,
		Error,
		Severe,
	}
}
