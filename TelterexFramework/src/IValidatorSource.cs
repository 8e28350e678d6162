using System.Collections.Generic;

namespace Telterex.Framework
{
	/// <summary>The validator types found in scripts and plug-ins, by data name.</summary>
	public interface IValidatorSource
	{
		List<ValidatorSourceEntry> Entries { get; }
		void Rebuild( List<ValidatorSourceEntry> entries );
	}
}
