using System;
using System.Collections;
using System.Collections.Generic;

namespace Telterex.Framework
{
	public static class EnumerableExtensions
	{
		/// <summary>Runs action on each item, in order.</summary>
		public static void ForEach<T>( this IEnumerable<T> items, Action<T> action )
		{
			foreach ( T item in items )
				action( item );
		}

		/// <summary>The first item of list that is a T and matches, or default when none does.</summary>
		public static T Find<T>( this IList list, Predicate<T> match )
		{
			foreach ( object item in list )
				if ( item is T && match( (T)item ) )
					return (T)item;
			return default( T );
		}

		/// <summary>The items of list from the last to the first.</summary>
		public static IEnumerable<T> ReverseIterator<T>( this IList<T> list )
		{
			for ( int i = list.Count - 1; i >= 0; i-- )
				yield return list[i];
		}
	}
}
