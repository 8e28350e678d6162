/*
 * Gives a state node a settable asset name and action value.
 */
using Telterex.Framework.Granny.State;


namespace Telterex.Framework.Granny
{
	public interface IGrannyStateNode
	{
		string Asset { get; set; }
		ActionValueProvider.ActionValue ActionValue { get; set; }
	}
}
