using System;
using System.Collections.Generic;

namespace Telterex.Framework
{
	/// <summary>The validator types published under one data name.</summary>
	public class ValidatorSourceEntry
	{
		public ValidatorSourceEntry( string name, List<Type> types )
		{
			Name = name;
			Types = types;
		}

		public string Name { get; private set; }
		public List<Type> Types { get; private set; }
	}
}
