namespace Telterex.Framework
{
	public static class StringHelper
	{
		public static bool IsNullEmptyOrWhiteSpace( string text )
		{
			return text == null || text.Trim().Length == 0;
		}

		/// <summary>A window title: "file.ext - tool", or the tool alone when there is no asset.</summary>
		public static string GetAssetTitle( string asset, string tool )
		{
			return string.IsNullOrEmpty( asset ) ? tool : System.IO.Path.GetFileName( asset ) + " - " + tool;
		}
	}
}
