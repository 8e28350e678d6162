using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Telterex.Framework.Converters
{
	/// <summary>Shows a List&lt;T&gt; in a property grid as its items joined by commas.</summary>
	public class ListTypeConverter<T> : TypeConverter
	{
		public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
		{
			var list = value as IEnumerable<T>;
			if ( destinationType == typeof( string ) && list != null )
				return string.Join( ", ", list.Select( item => Convert.ToString( item, culture ) ) );
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}
}
