/*
 * Makes instances of T by reflection. Make() can also use non-public parameterless constructors,
 * while Make(args) picks a public constructor that matches the arguments.
 */
using System;

namespace Telterex.Framework
{
	public class Maker<T> : IMaker
	{
		public object Make()
		{
			return Activator.CreateInstance( typeof( T ), true );
		}

		public object Make( params object[] args )
		{
			return Activator.CreateInstance( typeof( T ), args );
		}

		public string Name
		{
			get { return typeof( T ).Name; }
		}

		public Type Type
		{
			get { return typeof( T ); }
		}

		public override string ToString()
		{
			return typeof( T ).GetDisplayName();
		}
	}
}
