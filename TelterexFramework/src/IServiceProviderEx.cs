using System;

namespace Telterex.Framework
{
	/// <summary>A service provider with a typed lookup.</summary>
	public interface IServiceProviderEx : IServiceProvider
	{
		T GetService<T>();
	}
}
