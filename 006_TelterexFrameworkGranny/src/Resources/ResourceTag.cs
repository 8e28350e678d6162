/*
 * Defines ResourceTag, an internal class holding nothing but an empty constructor.
 */
namespace Telterex.Framework.Granny.Resources
{
	class ResourceTag
	{
		public ResourceTag()
		{
		}
	}
}
