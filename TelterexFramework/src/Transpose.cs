namespace Telterex.Framework
{
	/// <summary>Converts text to values with the invariant culture.</summary>
	public static class Transpose
	{
		public static T FromString<T>( string text )
		{
			return XmlDoc.Parse<T>( text.Trim() );
		}
	}
}
