namespace Telterex.Framework
{
	public static class StringHelper
	{
		public static bool IsNullEmptyOrWhiteSpace( string text )
		{
			return text == null || text.Trim().Length == 0;
		}
	}
}
