/*
 * Exposes an array of integer event codes through a read-only property.
 */
namespace Telterex.Framework.Granny
{
	public interface IGrannyEventCodeProvider
	{
		int[] GetEventCodes { get; }
	}
}
