namespace Telterex.Framework
{
	/// <summary>A check run over an asset. Validator types are grouped by their [DataName].</summary>
	public interface IValidator
	{
		bool Enabled { get; set; }
		void Evaluate( IValidationResults results );
		void Inspect( IValidationResults results, object context );
	}
}
