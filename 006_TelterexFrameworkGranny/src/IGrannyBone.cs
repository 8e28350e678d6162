/*
 * Exposes a bone by its name alone.
 */
namespace Telterex.Framework.Granny
{
	public interface IGrannyBone
	{
		string Name { get; }
	}
}
