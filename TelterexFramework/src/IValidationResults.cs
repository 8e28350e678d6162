namespace Telterex.Framework
{
	/// <summary>What a validator reports into while it evaluates Sender.</summary>
	public interface IValidationResults
	{
		object Sender { get; }
		void AddFailure( ValidationResultLevel level, string message, object context );
		void AddSuccess( string message, object context );
	}
}
