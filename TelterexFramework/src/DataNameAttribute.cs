using System;

namespace Telterex.Framework
{
	/// <summary>The name a type (or enum value) is stored and grouped under.</summary>
	[AttributeUsage( AttributeTargets.All )]
	public class DataNameAttribute : Attribute
	{
		public DataNameAttribute( string name )
		{
			Name = name;
		}

		public string Name { get; private set; }

		/// <summary>The [DataName] of the object (see ReflectionHelper.GetAttribute), or null.</summary>
		public static string GetDataName( object obj )
		{
			DataNameAttribute attr = ReflectionHelper.GetAttribute<DataNameAttribute>( obj );
			return attr != null ? attr.Name : null;
		}

		public static string GetDataName<T>( T value )
		{
			return GetDataName( (object)value );
		}
	}
}
