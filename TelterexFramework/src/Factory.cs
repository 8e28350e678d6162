using System;
using System.Collections.Generic;

namespace Telterex.Framework
{
	/// <summary>A list of makers; objects are made by the maker's Name.</summary>
	public class Factory<T> : List<IMaker>
	{
		/// <summary>The maker with that name, or null.</summary>
		public IMaker Find( string name )
		{
			return Find( m => m.Name == name );
		}

		/// <summary>Makes an object with the named maker; null when no maker has that name.</summary>
		public T Make( string name, params object[] args )
		{
			IMaker maker = Find( name );
			if ( maker == null )
				return default( T );
			return (T)( args == null || args.Length == 0 ? maker.Make() : maker.Make( args ) );
		}
	}
}
