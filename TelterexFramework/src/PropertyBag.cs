using System.Collections.Generic;

namespace Telterex.Framework
{
	/// <summary>Named values handed to validators; a key may hold several values.</summary>
	public class PropertyBag : Dictionary<string, List<object>>
	{
		public void Add( string key, object value )
		{
			List<object> values;
			if ( !TryGetValue( key, out values ) )
				base.Add( key, values = new List<object>() );
			values.Add( value );
		}
	}
}
