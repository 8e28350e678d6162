namespace Telterex.Framework
{
	/// <summary>One line of a validation run; a success is kept as Info.</summary>
	public class ValidationResult
	{
		public ValidationResult( IValidator validator, object sender, ValidationResultLevel level, string message, object context )
		{
			Validator = validator;
			Sender = sender;
			Level = level;
			Message = message;
			Context = context;
		}

		public IValidator Validator { get; private set; }
		public object Sender { get; private set; }
		public ValidationResultLevel Level { get; private set; }
		public string Message { get; private set; }
		public object Context { get; private set; }
	}
}
