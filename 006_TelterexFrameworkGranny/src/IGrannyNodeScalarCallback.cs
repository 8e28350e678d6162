/*
 * Gives a scalar callback node a settable string hint for its callback.
 */
namespace Telterex.Framework.Granny
{
	public interface IGrannyNodeScalarCallback
	{
		string CallbackHint { get; set; }
	}
}
