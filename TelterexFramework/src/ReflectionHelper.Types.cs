using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Telterex.Framework
{
	public static partial class ReflectionHelper
	{
		/// <summary>Loads the assembly module.dll beside this one (or by name from the load path).</summary>
		public static Assembly ProxyAssembly( string module )
		{
			string file = Path.Combine( Path.GetDirectoryName( typeof( ReflectionHelper ).Assembly.Location ), module + ".dll" );
			return File.Exists( file ) ? Assembly.LoadFrom( file ) : Assembly.Load( module );
		}

		/// <summary>An instance of the first concrete type in the assembly that implements T.</summary>
		public static T TypeLoader<T>( Assembly assembly )
		{
			Type type = assembly.GetTypes().FirstOrDefault( t => typeof( T ).IsAssignableFrom( t ) && !t.IsAbstract && !t.IsInterface );
			if ( type == null )
				throw new TypeLoadException( "No " + typeof( T ).Name + " in " + assembly.GetName().Name );
			return (T)Activator.CreateInstance( type, true );
		}

		/// <summary>The [Stride] of an enum value, or 0 without one.</summary>
		public static int GetStride( Enum value )
		{
			StrideAttribute attr = GetAttribute<StrideAttribute>( value );
			return attr != null ? attr.Stride : 0;
		}

		/// <summary>Parses an enum value from its name or its number.</summary>
		public static T EnumType<T>( string text )
		{
			return (T)Enum.Parse( typeof( T ), text.Trim(), true );
		}

		public static bool ValidEnumValue<T>( int value )
		{
			return Enum.IsDefined( typeof( T ), value );
		}
	}
}
