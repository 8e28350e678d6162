using System;

namespace Telterex.Framework
{
	/// <summary>Creates objects of one type on demand.</summary>
	public interface IMaker
	{
		object Make();
		object Make( params object[] args );
		string Name { get; }
		Type Type { get; }
	}
}
