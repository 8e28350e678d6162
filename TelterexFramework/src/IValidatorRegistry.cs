namespace Telterex.Framework
{
	/// <summary>The registry of validator providers that plug-ins fill.</summary>
	public interface IValidatorRegistry
	{
		System.Collections.Generic.List<ValidatorProvider> Providers { get; }
	}
}
