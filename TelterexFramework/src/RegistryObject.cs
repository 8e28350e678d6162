using System;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Win32;

namespace Telterex.Framework
{
	/// <summary>
	/// Stores the public read/write properties of an object as string values under a key of
	/// HKEY_CURRENT_USER, each converted with its type's TypeConverter (invariant culture).
	/// </summary>
	public static class RegistryObject
	{
		public static void Save( object obj, string keyPath )
		{
			using ( RegistryKey key = Registry.CurrentUser.CreateSubKey( keyPath ) )
			{
				foreach ( PropertyInfo property in Properties( obj ) )
				{
					TypeConverter converter = TypeDescriptor.GetConverter( property.PropertyType );
					object value = property.GetValue( obj, null );
					if ( value != null && converter.CanConvertTo( typeof( string ) ) )
						key.SetValue( property.Name, converter.ConvertToInvariantString( value ) );
				}
			}
		}

		/// <summary>Properties without a stored value (or with one that does not convert) keep their value.</summary>
		public static void Load( object obj, string keyPath )
		{
			using ( RegistryKey key = Registry.CurrentUser.OpenSubKey( keyPath ) )
			{
				if ( key == null )
					return;
				foreach ( PropertyInfo property in Properties( obj ) )
				{
					string text = key.GetValue( property.Name ) as string;
					if ( text == null )
						continue;
					try
					{
						property.SetValue( obj, TypeDescriptor.GetConverter( property.PropertyType ).ConvertFromInvariantString( text ), null );
					}
					catch ( Exception e )
					{
						ErrorHandling.Error( e, "Cannot read setting " + keyPath + "\\" + property.Name, ErrorLevel.Silent );
					}
				}
			}
		}

		static PropertyInfo[] Properties( object obj )
		{
			return Array.FindAll( obj.GetType().GetProperties( BindingFlags.Public | BindingFlags.Instance ),
				p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetSetMethod() != null );
		}
	}
}
