/*
 * Keeps the validator source entries; Rebuild stores the caller's list itself rather than a copy.
 */
using System.Collections.Generic;

namespace Telterex.Framework
{
	public class ValidatorSource : IValidatorSource
	{
		public ValidatorSource()
		{
			Entries = new List<ValidatorSourceEntry>();
		}

		public List<ValidatorSourceEntry> Entries { get; private set; }

		/// <summary>Replaces all entries.</summary>
		public void Rebuild( List<ValidatorSourceEntry> entries )
		{
			Entries = entries;
		}
	}
}
