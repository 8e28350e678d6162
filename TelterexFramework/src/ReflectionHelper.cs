using System;
using System.ComponentModel;
using System.Reflection;

namespace Telterex.Framework
{
	/// <summary>
	/// Attribute and type helpers. An object argument may be an instance (its type is read), a
	/// Type, a member or an enum value (the attributes of its field are read).
	/// </summary>
	public static partial class ReflectionHelper
	{
		/// <summary>[DisplayName] of the object, else the type (or enum value) name.</summary>
		public static string GetDisplayName( this object obj )
		{
			DisplayNameAttribute attr = GetAttribute<DisplayNameAttribute>( obj );
			if ( attr != null && !string.IsNullOrEmpty( attr.DisplayName ) )
				return attr.DisplayName;
			MemberInfo member = GetMember( obj );
			return member != null ? member.Name : null;
		}

		/// <summary>[Description] of the object, else an empty string.</summary>
		public static string GetDescription( this object obj )
		{
			DescriptionAttribute attr = GetAttribute<DescriptionAttribute>( obj );
			return attr != null ? attr.Description : string.Empty;
		}

		/// <summary>The first attribute of type T on the object, or null.</summary>
		public static T GetAttribute<T>( object obj ) where T : Attribute
		{
			MemberInfo member = GetMember( obj );
			if ( member == null )
				return null;
			object[] attrs = member.GetCustomAttributes( typeof( T ), true );
			return attrs.Length > 0 ? (T)attrs[0] : null;
		}

		/// <summary>[ColorProvider] colour of the object, else gray.</summary>
		public static System.Drawing.Color GetColor( object obj )
		{
			ColorProviderAttribute attr = GetAttribute<ColorProviderAttribute>( obj );
			return attr != null ? attr.Color : System.Drawing.Color.Gray;
		}

		/// <summary>True when type is, derives from or implements T.</summary>
		public static bool IsType<T>( Type type )
		{
			return type != null && typeof( T ).IsAssignableFrom( type );
		}

		/// <summary>Creates an instance with the parameterless constructor, public or not.</summary>
		public static object CreateInstance( this Type type )
		{
			return Activator.CreateInstance( type, true );
		}

		static MemberInfo GetMember( object obj )
		{
			if ( obj == null )
				return null;
			if ( obj is MemberInfo )
				return (MemberInfo)obj;
			Type type = obj.GetType();
			if ( type.IsEnum )
				return (MemberInfo)type.GetField( Enum.GetName( type, obj ) ?? obj.ToString() ) ?? type;
			return type;
		}
	}
}
