/*
 * Gives an animation node a readable and writable integer event code.
 */
namespace Telterex.Framework.Granny
{
	public interface IGrannyNodeAnimation
	{
		int EventCode { get; set; }
	}
}
