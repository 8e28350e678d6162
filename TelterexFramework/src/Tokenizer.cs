using System.Collections.Generic;
using System.Text;

namespace Telterex.Framework
{
	public static class Tokenizer
	{
		/// <summary>
		/// Splits a command line at white space. Double quotes group a token that holds spaces and
		/// are dropped; "" inside quotes is one quote character.
		/// </summary>
		public static IList<string> Tokenize( string text )
		{
			List<string> tokens = new List<string>();
			if ( text == null )
				return tokens;

			StringBuilder token = new StringBuilder();
			bool quoted = false, inToken = false;
			for ( int i = 0; i < text.Length; i++ )
			{
				char c = text[i];
				if ( c == '"' )
				{
					if ( quoted && i + 1 < text.Length && text[i + 1] == '"' )
					{
						token.Append( '"' );
						i++;
					}
					else
						quoted = !quoted;
					inToken = true;
				}
				else if ( char.IsWhiteSpace( c ) && !quoted )
				{
					if ( inToken )
						tokens.Add( token.ToString() );
					token.Length = 0;
					inToken = false;
				}
				else
				{
					token.Append( c );
					inToken = true;
				}
			}
			if ( inToken )
				tokens.Add( token.ToString() );
			return tokens;
		}
	}
}
