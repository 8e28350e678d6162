/*
 * Holds the weight items for a random path condition and whether those weights are used.
 */
using System.Collections.Generic;

namespace Telterex.Framework.Granny.State
{
	public interface IConditionRandomPath
	{
		bool UseWeights { get; set; }
		List<WeightItem> Weights { get; }
	}
}
