/*
 * Holds the registered validator providers in one list created with the registry.
 */
namespace Telterex.Framework
{
	public class ValidatorRegistry : IValidatorRegistry
	{
		public System.Collections.Generic.List<ValidatorProvider> Providers { get; } = new System.Collections.Generic.List<ValidatorProvider>();
	}
}
