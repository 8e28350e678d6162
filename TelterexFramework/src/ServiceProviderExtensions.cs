using System;

namespace Telterex.Framework
{
	public static class ServiceProviderExtensions
	{
		/// <summary>The service of type T, or default(T) when the provider is null or has none.</summary>
		public static T GetService<T>( this IServiceProvider provider )
		{
			if ( provider == null )
				return default( T );
			object service = provider.GetService( typeof( T ) );
			return service is T ? (T)service : default( T );
		}
	}
}
