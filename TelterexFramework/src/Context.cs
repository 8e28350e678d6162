using System;
using System.Collections.Generic;

namespace Telterex.Framework
{
	/// <summary>
	/// Application-wide service registry. A lookup matches the registered object's own type,
	/// its base types and its interfaces; the most recently added match wins.
	/// </summary>
	public static class Context
	{
		static readonly List<object> services = new List<object>();

		public static void Add( object service )
		{
			if ( service == null )
				throw new ArgumentNullException( "service" );
			lock ( services )
				services.Add( service );
		}

		public static void Remove( object service )
		{
			lock ( services )
				services.Remove( service );
		}

		/// <summary>The registered service of type T, or default when there is none (callers test for null).</summary>
		public static T Get<T>()
		{
			object service = Find( typeof( T ) );
			return service == null ? default( T ) : (T)service;
		}

		/// <summary>The registered service of type T, or null when there is none.</summary>
		public static T GetService<T>() where T : class
		{
			return Find( typeof( T ) ) as T;
		}

		static object Find( Type type )
		{
			lock ( services )
			{
				for ( int i = services.Count - 1; i >= 0; i-- )
					if ( type.IsInstanceOfType( services[i] ) )
						return services[i];
			}
			return null;
		}
	}
}
