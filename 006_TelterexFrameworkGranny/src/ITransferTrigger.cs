/*
 * Gives a trigger a readable and writable integer reference id.
 */
namespace Telterex.Framework.Granny
{
	public interface ITransferTrigger
	{
		int RefID { get; set; }
	}
}
